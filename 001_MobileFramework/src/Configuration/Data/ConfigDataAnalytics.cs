/*
 * Analytics settings. On construction the initializers make Enabled and both flush flags true, and
 * Buffer starts at 0.
 */
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Data
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataAnalytics
    {
        [DataMember]
        public int Buffer { get; set; }
        [DataMember]
        public bool Enabled { get; set; } = true;
        [DataMember]
        public bool FlushOnStart { get; set; } = true;
        [DataMember]
        public bool FlushOnSleep { get; set; } = true;
    }
}
