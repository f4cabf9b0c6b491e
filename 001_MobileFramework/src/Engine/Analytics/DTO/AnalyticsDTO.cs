/*
 * Defines the request bodies for the analytics endpoints: a batch of statistic records for the
 * upload, and a device, user and display description for the user information trace. DataContract
 * and DataMember mark which members are serialized, and Preserve keeps all members when the
 * Xamarin linker trims the build.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Xamarin.Forms.Internals;

namespace MobileFramework.Engine.Analytics.DTO {

	/// <summary>
	/// Serves as a container for the nested request types, which the manager brings in with a using
	/// static directive.
	/// </summary>
	public class AnalyticsDTO {

		#region TraceStatisticInputDTO

		[Preserve(AllMembers = true)]
		[DataContract]
		public class TraceStatisticInputDTO {
			/// <summary>
			/// Serialized under the name Stats. The readonly field is created with the object, so
			/// callers add to it and never see null.
			/// </summary>
			[DataMember(Name = "Stats")]
			public readonly List<StatisticData> Statistic = new List<StatisticData>();
		}

		[Preserve(AllMembers = true)]
		[DataContract]
		public class StatisticData {
			/// <summary>
			/// Excluded from the payload; it carries the local database row id so the upload
			/// response can delete or mark the same rows.
			/// </summary>
			[IgnoreDataMember]
			internal long Id { get; set; }

			[DataMember]
			public int Type { get; set; }

			[DataMember]
			public string SubTypeCode { get; set; }

			[DataMember]
			public Dictionary<string, string> Metadata { get; set; }

			/// <summary>
			/// Filled with the event's insert time as an ISO 8601 string.
			/// </summary>
			[DataMember]
			public string DateTime { get; set; }

			[DataMember]
			public string EventUUId { get; set; }

			[DataMember]
			public string Username { get; set; }

			[DataMember]
			public string AppVersion { get; set; }

			[DataMember]
			public int? AppVersionNumber { get; set; }

			[DataMember]
			public string OSVersion { get; set; }
		}

		#endregion

		#region TraceUserInformation

		[Preserve(AllMembers = true)]
		[DataContract]
		public class TraceUserInformationInputDTO {
			[DataMember]
			public DeviceData Device { get; set; }

			/// <summary>
			/// Left null when no user is logged in.
			/// </summary>
			[DataMember]
			public UserData User { get; set; }

			[DataMember]
			public DisplayData Display { get; set; }
		}

		[Preserve(AllMembers = true)]
		[DataContract]
		public class DeviceData {
			[DataMember]
			public string DeviceUUID { get; set; }

			[DataMember]
			public int Technology { get; set; }

			[DataMember]
			public string RuntimePlatform { get; set; }

			[DataMember]
			public int Idiom { get; set; }

			[DataMember]
			public int Scenario { get; set; }

			[DataMember]
			public bool Simulator { get; set; }

			[DataMember]
			public string Manufacturer { get; set; }

			[DataMember]
			public string DeviceModel { get; set; }

			[DataMember]
			public string DeviceName { get; set; }

			[DataMember]
			public string OSVersion { get; set; }

			[DataMember]
			public string AppVersion { get; set; }

			[DataMember]
			public int AppVersionNumber { get; set; }

			[DataMember]
			public DateTime Registration { get; set; }
		}

		[Preserve(AllMembers = true)]
		[DataContract]
		public class UserData {
			[DataMember]
			public string Username { get; set; }

			[DataMember]
			public string LastLogin { get; set; }
		}

		[Preserve(AllMembers = true)]
		[DataContract]
		public class DisplayData {
			[DataMember]
			public int Height { get; set; }

			[DataMember]
			public int Width { get; set; }

			/// <summary>
			/// Null when the device reported a DPI of zero or less; the same holds for Ydpi.
			/// </summary>
			[DataMember]
			public double? Xdpi { get; set; }

			[DataMember]
			public double? Ydpi { get; set; }

			[DataMember]
			public double Scale { get; set; }
		}
		#endregion
	}
}
