using Android.OS;
using MobileFramework.Design.Xamarin;
using MobileFramework.OnPlatform;
using Xamarin.Forms.Internals;

namespace MobileFramework.Droid
{
	/// <summary>
	/// Preserve stops the linker from stripping these members, since callers may reach them only
	/// through the interface.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class OperatingSystemChecker : IOperatingSystemChecker
	{
		/// <summary>
		/// major is compared with the device API level, so pass a value like 29, not a release
		/// number like 10.
		/// </summary>
		public bool CheckSystemVersion(int major, int? minor = 0)
		{
			return (int) Build.VERSION.SdkInt >= major;
		}

		public const BuildVersionCodes T = BuildVersionCodes.Tiramisu; // Android 13, API 33
		public const BuildVersionCodes S = BuildVersionCodes.S;

		public const BuildVersionCodes R = BuildVersionCodes.R; // Android 11, API 30 
		public const BuildVersionCodes Q = BuildVersionCodes.Q; // Android 10, API 29 
		public const BuildVersionCodes P = BuildVersionCodes.P; // Android 9 Pie, API 28 
		public const BuildVersionCodes OMr1 = BuildVersionCodes.OMr1; // Android 8.1 Oreo, API 27 
		public const BuildVersionCodes O = BuildVersionCodes.O; // Android 8.0 Oreo, API 26 
		public const BuildVersionCodes NMr1 = BuildVersionCodes.NMr1; // Android 7.1 Nougat, API 25 
		public const BuildVersionCodes N = BuildVersionCodes.N; // Android 7.0 Nougat, API 24 
		public const BuildVersionCodes M = BuildVersionCodes.M; // Android 6.0 Marshmallow, API 23 
		public const BuildVersionCodes LollipopMr1 = BuildVersionCodes.LollipopMr1; // Android 5.1 Lollipop, API 22
		public const BuildVersionCodes Lollipop = BuildVersionCodes.Lollipop; // Android 5 Lollipop, API 21 
		public const BuildVersionCodes KitkatWatch = BuildVersionCodes.KitkatWatch; // Android 4.4W Kitkat for Watches, API 20 
		public const BuildVersionCodes K4 = BuildVersionCodes.Kitkat; // Android 4.4 KitKat, API 19 
		/// <summary>
		/// The cast value of version must be an API level; a device at API 30 checking 30 gets
		/// true.
		/// </summary>
		public static bool CheckSystemVersion(BuildVersion version)
		{
			return (int) Build.VERSION.SdkInt >= (int) version;
		}

		/// <summary>
		/// True only when strictly below; a device at exactly the given level gets false.
		/// </summary>
		public static bool CheckSystemVersionInverse(BuildVersion version)
		{
			return (int) Build.VERSION.SdkInt < (int) version;
		}
	}
}
