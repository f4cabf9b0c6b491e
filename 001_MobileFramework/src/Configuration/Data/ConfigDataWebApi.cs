/*
 * Web API section with a fixed set of system endpoint paths under dotted keys plus a free-form
 * key-to-path map. BuildUrl logs the key, tries Custom, then the caller's default, and alerts the
 * user through the dialog service when neither gives text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MobileFramework.Engine.Service;
using MobileFramework.Log;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration.Data
{
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataWebApi
    {
        [DataMember]
        public ConfigDataWebApiSystem System { get; set; }
        [DataMember]
        public Dictionary<string, string> Custom { get; set; }

        /// <summary>
        /// Returns the path exactly as stored or supplied; no address is joined to it here. Returns
        /// null when nothing usable is found.
        /// </summary>
        public string BuildUrl(string key, string defaultValue = null)
        {
            Logger.Instance.Debug(() => $"BuildUrl => \"{key}\"");
            string path = null;
            // TryGetValue leaves path null for an absent key. A null Custom skips the lookup
            // entirely.
            if (Custom != null)
                Custom.TryGetValue(key, out path);
            // Whitespace-only entries count as missing, e.g. Custom["Home"] = " " with
            // defaultValue "/home" returns "/home".
            if (string.IsNullOrWhiteSpace(path))
                path = defaultValue;
            if (string.IsNullOrWhiteSpace(path))
            {
                // Both sources are empty: it shows an alert naming the key and returns null, so
                // callers must handle a null result.
                DialogService.Instance.Alert("ServerConfig", $"Not found navigation url with key '{key}', check Config.json");
                return null;
            }
            return path;
        }
    }
    
    [Preserve(AllMembers = true)]
    [DataContract]
    public class ConfigDataWebApiSystem
    {
        /// <summary>
        /// These keys contain dots and match literally, e.g. "Auth.Session.Verify", not as nested
        /// objects.
        /// </summary>
        [DataMember(Name = "Auth.Session.Verify")]
        public string SessionVerify { get; set; }
        [DataMember(Name = "Auth.Session.LogOff")]
        public string SessionLogOff { get; set; }
        [DataMember(Name = "Auth.Password.Recovery")]
        public string RecoveryPassword { get; set; }
        [DataMember(Name = "Auth.Password.Update")]
        public string UpdatePassword { get; set; }
        [DataMember(Name = "Analytics.AppBestVersion")]
        public string AppBestVersion { get; set; }
        [DataMember(Name = "Analytics.TraceDeviceAndUserInformation")]
        public string TraceDeviceAndUserInformation { get; set; }
        [DataMember(Name = "Analytics.TraceStatistics")]
        public string TraceStatistics { get; set; }
        [DataMember(Name = "Push.Notification.UpdateRegistration")]
        public string NotificationUpdateRegistration { get; set; }
        [DataMember(Name = "Push.Notification.GetMessages")]
        public string NotificationGetMessages { get; set; }
        [DataMember(Name = "Push.Notification.UpdateMessageStatusToRead")]
        public string NotificationUpdateMessageStatusToRead { get; set; }
        [DataMember(Name = "Push.Notification.UpdateMessageImageToView")]
        public string NotificationUpdateMessageImageToView { get; set; }
    }
}
