/*
 * Google section holding a single maps API key string, null when the input omits it.
 */
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Data
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataGoogle
    {
        [DataMember]
        public string MapsV2ApiKey { get; set; }
    }
}
