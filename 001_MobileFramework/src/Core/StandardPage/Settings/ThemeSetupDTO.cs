/*
 * Defines a serializable data contract that pairs a numeric theme id with its description, nested
 * in a container class.
 */
using System.Runtime.Serialization;

namespace MobileFramework.Core.StandardPage.Settings
{
    public class ThemeSetupDTO
    {
        #region "DTO Class"

        [DataContract]
        public class ThemeValueDTO
        {
            [DataMember]
            public int ThemeId { get; set; }

            [DataMember]
            public string Description { get; set; }
        }

        #endregion
    }
}
