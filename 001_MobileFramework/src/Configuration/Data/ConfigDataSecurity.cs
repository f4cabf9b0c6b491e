/*
 * Security section holding two strings read from configuration; neither is checked or parsed here.
 */
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Data
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataSecurity
    {
        [DataMember]
        public string SecureAppKey { get; set; }
        [DataMember]
        public string DebugControl { get; set; }
    }
}
