/*
 * Azure mobile settings: a key plus two feature switches, with Active derived from them.
 */
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Data
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataAzureMobile
    {
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public bool Analytics { get; set; }
        [DataMember]
        public bool Crashes { get; set; }

        /// <summary>
        /// Computed and never serialized. It is true only when at least one switch is on and Key
        /// has non-whitespace text, e.g. Crashes true with Key " " gives false.
        /// </summary>
        [IgnoreDataMember]
        public bool Active => (Analytics || Crashes) && !string.IsNullOrWhiteSpace(Key);
    }
}
