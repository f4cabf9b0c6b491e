/*
 * Messaging settings: push and pull switches, with Active derived from them, and the Azure hub
 * connection details.
 */
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Data
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataMessage
    {
        /// <summary>
        /// Both flags start true, so a new instance is active until both are set false.
        /// </summary>
        [IgnoreDataMember]
        public bool Active => PushEnabled || PullEnabled;
        [DataMember(Name = "PushEnabled")]
        public bool PushEnabled { get; set; } = true;
        [DataMember(Name = "PullEnabled")]
        public bool PullEnabled { get; set; } = true;
        /// <summary>
        /// The input key is "Azure", not the property name AzureHub.
        /// </summary>
        [DataMember(Name = "Azure")]
        public ConfigDataAzureHub AzureHub { get; set; }
    }

    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataAzureHub
    {
        [DataMember]
        public bool UseServerRegistration { get; set; }
        [DataMember]
        public string Endpoint { get; set; }
        [DataMember]
        public string AccessKey { get; set; }
        [DataMember]
        public string HubName { get; set; }
    }
}
