// Stands in for Xamarin.Essentials DeviceInfo and DeviceDisplay: an Android phone with a 1080x1920 screen.
using System;

namespace Xamarin.Essentials
{
    /// <summary>
    /// DeviceInfo gives fixed values here. Xamarin.Essentials reads the platform, idiom, device
    /// type, manufacturer, model and OS version from the running device.
    /// </summary>
    public enum DevicePlatform
    {
        Android,
        iOS,
        UWP
    }

    public enum DeviceIdiom
    {
        Phone
    }

    public enum DeviceType
    {
        Physical
    }

    public enum DisplayOrientation
    {
        Portrait
    }

    public enum DisplayRotation
    {
        Rotation0
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
        public static DeviceType DeviceType => DeviceType.Physical;
        /// <summary>The name the owner gave the device: here the machine's name.</summary>
        public static string Name => Environment.MachineName;
        public static string Manufacturer => "Google";
        public static string Model => "Pixel 5";
        public static Version Version => new Version(13, 0);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation, DisplayRotation rotation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
            Rotation = rotation;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
        public DisplayRotation Rotation { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// This is always the same portrait 1080x1920 display, where Xamarin.Essentials measures
        /// the real screen.
        /// </summary>
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 1920, 2.625, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
    }
}
