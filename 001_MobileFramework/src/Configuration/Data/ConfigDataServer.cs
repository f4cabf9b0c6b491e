/*
 * Server section: an address, three request path strings and the Web API endpoint map, plus a
 * second address set under LOCALHOST.
 */
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Data
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataServer
    {
        /// <summary>
        /// Holds its own copy of the four address fields as a separate object under the key
        /// LOCALHOST.
        /// </summary>
        [DataMember]
        public ConfigDataServerDebug LOCALHOST { get; set; }
        
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string RequestRoot { get; set; }
        [DataMember]
        public string RequestAuth { get; set; }
        [DataMember]
        public string RequestService { get; set; }

        [DataMember]
        public ConfigDataWebApi WebApi { get; set; }
    }

    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataServerDebug
    {
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string RequestRoot { get; set; }
        [DataMember]
        public string RequestAuth { get; set; }
        [DataMember]
        public string RequestService { get; set; }
    }
}
