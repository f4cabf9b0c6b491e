/*
 * Defines a serializable label for a culture that pairs its culture name with a native-language
 * description whose first letter is capitalized.
 */
using System.Globalization;
using System.Runtime.Serialization;
using MobileFramework.Extension;

namespace MobileFramework.Core.StandardPage.Settings{
    public class LocalizationSetupDTO{
        [DataContract]
        public class LocalizationLabelDTO{
            public LocalizationLabelDTO() { }
            public LocalizationLabelDTO(string name){
                // An unknown culture name makes this constructor throw. Name is read back from
                // CultureInfo, so it holds the normalized form, not the raw input.
                CultureInfo = new CultureInfo(name);
                Name = CultureInfo.Name;
                Description = CultureInfo.NativeName.ToUpperFirst();
            }
            [DataMember]
            public string Name { get; set; }
            [DataMember]
            public string Description { get; set; }

            /// <summary>
            /// Excluded from serialization, so a deserialized label carries only Name and
            /// Description.
            /// </summary>
            [IgnoreDataMember]
            public CultureInfo CultureInfo { get; set; }
        }
    }
}
