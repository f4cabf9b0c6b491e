/*
 * Exposes device and display facts through a lazily created singleton. Most values are read live
 * from Xamarin.Essentials DeviceInfo and DeviceDisplay on each access. The platform display
 * service and the OS checker are resolved once, through DependencyService, in the private
 * constructor. CheckIOS and CheckAndroid compare the running OS version against a major.minor
 * threshold by way of the singleton.
 */
using MobileFramework.OnPlatform;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileFramework.Engine.Service
{
    public class DeviceService
    {
        /// <summary>
        /// Lazy&lt;T&gt; runs the private constructor once, on the first Instance access, and by
        /// default does so thread-safely, so DependencyService must already have its
        /// implementations registered by then.
        /// </summary>
        private static readonly Lazy<DeviceService> lazy = new Lazy<DeviceService>(() => new DeviceService());
        public static DeviceService Instance { get { return lazy.Value; } }

        /// <summary>
        /// Pixels divided by density give device-independent units: 2400 px at density 3 gives 800.
        /// Convert.ToInt32 rounds to the nearest integer rather than truncating.
        /// </summary>
        public int FullDrawableGridHeight => Convert.ToInt32(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density);
        public int FullDrawableGridWidth => Convert.ToInt32(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density);
        /// <summary>
        /// These delegate to the IDisplay implementation resolved at construction, unlike the two
        /// Full* values above, which are computed from Essentials on each read.
        /// </summary>
        public int DrawableGridWidth => Display.DrawableGridWidth;
        public int DrawableGridHeight => Display.DrawableGridHeight;

        public DisplayOrientation Orientation => DeviceDisplay.MainDisplayInfo.Orientation;
        public DisplayRotation Rotation => DeviceDisplay.MainDisplayInfo.Rotation;

        public IDisplay Display { get; private set; }
        /// <summary>
        /// A snapshot taken once in the constructor, so it does not follow later rotation, while
        /// Orientation and Rotation above are read fresh each time.
        /// </summary>
        public DisplayInfo MainDisplay { get; private set; }
        public IOperatingSystemChecker Check { get; private set; }

        /// <summary>
        /// True for every DeviceType other than Physical, including Unknown as well as Virtual.
        /// </summary>
        public bool Simulator => !(DeviceInfo.DeviceType == DeviceType.Physical);
        public DeviceType DeviceType => DeviceInfo.DeviceType;
        public string Name => DeviceInfo.Name;
        public string Manufacturer => DeviceInfo.Manufacturer;
        public string Model => DeviceInfo.Model;

        [Obsolete("Utilizzare AppPlatform.Android")]
        public static bool IsPlatformAndroid => DeviceInfo.Platform.Equals(DevicePlatform.Android);
        [Obsolete("Utilizzare AppPlatform.iOS")]
        public static bool IsPlatformIOS => DeviceInfo.Platform.Equals(DevicePlatform.iOS);

        public Version OSVersion => DeviceInfo.Version;
        public DevicePlatform Platform => DeviceInfo.Platform;
        /// <summary>
        /// Maps the platform to a small code: iOS 1, Android 2, UWP 3, and any other platform 0.
        /// </summary>
        public int PlatformId
        {
            get
            {
                if (DeviceInfo.Platform.Equals(DevicePlatform.iOS))
                    return 1;
                if (DeviceInfo.Platform.Equals(DevicePlatform.Android))
                    return 2;
                if (DeviceInfo.Platform.Equals(DevicePlatform.UWP))
                    return 3;
                return 0;
            }
        }
        public DeviceIdiom Idiom => DeviceInfo.Idiom;
        /// <summary>
        /// Parses the Essentials idiom's name into the Xamarin.Forms TargetIdiom enum. Enum.Parse
        /// throws ArgumentException if a name has no member of the same name there.
        /// </summary>
        public int IdiomId => (int)Enum.Parse(typeof(TargetIdiom), DeviceInfo.Idiom.ToString());

        private DeviceService()
        {
            Display = DependencyService.Get<IDisplay>();
            MainDisplay = DeviceDisplay.MainDisplayInfo;
            Check = DependencyService.Get<IOperatingSystemChecker>();
        }

    }

    public class CheckIOS
    {
        public bool CheckSystemVersion(int major, int minor)
        {
            var version = DeviceService.Instance.OSVersion;
            // True when the OS version is at least major.minor: 14.2 against (14,0) is true, 15.0
            // against (14,5) is true, and 13.7 against (14,0) is false.
            return version.Major > major || (version.Major == major && version.Minor >= minor);
        }
    }
    public class CheckAndroid
    {
        public bool CheckSystemVersion(int major, int minor)
        {
            var version = DeviceService.Instance.OSVersion;
            // Same comparison as CheckIOS. Neither class looks at which platform is actually
            // running.
            return version.Major > major || (version.Major == major && version.Minor >= minor);
        }
    }
}
