/*
 * Data contracts for the best-version service: an input body describing this app and device, and
 * an output carrying the latest version, its release flags and its store URL.
 */
using MobileFramework.Database.Controller;
using System;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.App.Version.DTO
{
    /// <summary>
    /// Preserve(AllMembers = true) stops the linker from stripping members that are reached only
    /// through serialization.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class AppVersionDTO
    {
        [Preserve(AllMembers = true)]
        [DataContract]
        public class AppVersionInputDTO
        {
            [DataMember]
            public string AppId { get; set; }

            /// <summary>
            /// Filled from DeviceService.PlatformId, while RuntimePlatform holds the platform's
            /// name as text.
            /// </summary>
            [DataMember]
            public int Technology { get; set; }

            [DataMember]
            public int AppVersionNumber { get; set; }

            [DataMember]
            public string AppVersion { get; set; }

            [DataMember]
            public string RuntimePlatform { get; set; }

            [DataMember]
            public int Idiom { get; set; }

            [DataMember]
            public string OSVersion { get; set; }
        }

        [Preserve(AllMembers = true)]
        [DataContract]
        public class AppVersionOutputDTO
        {
            [DataMember]
            public string LastAppVersion { get; set; }

            /// <summary>
            /// Compared with the stored alert preference, so each distinct number triggers the
            /// alert dialog once.
            /// </summary>
            [DataMember]
            public int LastAppVersionNumber { get; set; }

            [DataMember]
            public bool Released { get; set; }

            [DataMember]
            public bool Alert { get; set; }

            [DataMember]
            public bool Mandatory { get; set; }

            [DataMember]
            public DateTime DateUpdate { get; set; }

            [DataMember]
            public string StoreUrl { get; set; }
        }
    }
}
