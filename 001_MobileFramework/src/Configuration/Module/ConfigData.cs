using System.Collections.Generic;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Module
{
    /// <summary> Configurator data's </summary>
    [Preserve(AllMembers = true)]
    public class ConfigData
    {
        /// <summary> Module configuration values grouped by app name </summary>
        public Dictionary<string, Dictionary<string, object>> Module { get; set; }
    }
}
