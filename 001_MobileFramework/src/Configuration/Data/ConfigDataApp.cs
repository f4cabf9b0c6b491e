/*
 * Application section holding SQLite database settings, the localization list and startup flags.
 * DataMember names map dotted keys such as AppStartAsyncAction.Delay onto plain property names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Data
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataApp
    {
        [DataMember(Name = "SQLite")]
        public ConfigDataSQLite SQLite { get; set; }
        [DataMember(Name = "Bootcamp")]
        public bool Bootcamp { get; set; }
        [DataMember(Name = "Localizations")]
        public List<string> Localizations { get; set; }
        [DataMember(Name = "UseDatetimeFrameworkConvention")]
        public bool UseDatetimeFrameworkConvention { get; set; }
        [DataMember]
        public bool ConfigDesignIdiomSplit { get; set; }
        /// <summary>
        /// The key is literally "AppStartAsyncAction.Delay", with the dot as part of the name, not
        /// a nested object. Initializers give Delay 5 and Duration 3 when the key is absent.
        /// </summary>
        [DataMember(Name = "AppStartAsyncAction.Delay")]
        public int AppStartAsyncActionDelay { get; set; } = 5;
        [DataMember(Name = "AppStartAsyncAction.Duration")]
        public int AppStartAsyncActionDuration { get; set; } = 3;
    }
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataSQLite
    {
        [DataMember(Name = "AppDatabase")]
        public string AppDatabase { get; set; }
        [DataMember(Name = "Recovery")]
        public bool Recovery { get; set; }
        /// <summary>
        /// Both database versions start at 1 on construction unless the input sets them.
        /// </summary>
        [DataMember(Name = "AppDatabase.Version")]
        public int AppDatabaseVersion { get; set; } = 1;
        [DataMember(Name = "UserDatabase.Version")]
        public int UserDatabaseVersion { get; set; } = 1;
    }
}
