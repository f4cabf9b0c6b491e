/*
 * Root data contract for the app configuration. Each section is a nested contract object, and a
 * section missing from the input stays null. Preserve keeps all members from being stripped by the
 * Xamarin linker. Free-form values go into Custom and are read back through CustomValue.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Data
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigData
    {
        [DataMember]
        public ConfigDataApp App { get; set; }
        [DataMember]
        public ConfigDataAzureMobile AzureMobile { get; set; }

        /// <summary>
        /// Write-only alias: an input key MicrosoftAppCenter is stored into AzureMobile, so either
        /// key fills the same section. If both are present, whichever the serializer sets last
        /// wins.
        /// </summary>
        [System.Obsolete]
        [DataMember]
        public ConfigDataAzureMobile MicrosoftAppCenter
        {
            set => AzureMobile = value;
        }

        [DataMember]
        public ConfigDataGoogle Google { get; set; }
        [DataMember]
        public ConfigDataSecurity Security { get; set; }
        [DataMember]
        public ConfigDataServer Server { get; set; }
        [DataMember]
        public ConfigDataAnalytics Analytics { get; set; }
        [DataMember]
        public ConfigDataMessage Message { get; set; }
        [DataMember]
        public Dictionary<string, object> Custom { get; set; }

        /// <summary>
        /// Returns defaultValue when Custom is null or lacks the key. Otherwise it applies a direct
        /// cast of the stored object to T with no conversion, so a stored value of another type
        /// throws InvalidCastException instead of falling back.
        /// </summary>
        public T CustomValue<T>(string key, T defaultValue = default(T))
        {
            if (Custom != null && Custom.ContainsKey(key))
                return (T)Custom[key];
            return defaultValue;
        }
    }
}
