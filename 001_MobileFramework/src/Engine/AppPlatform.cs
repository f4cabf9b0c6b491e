using System;
using Xamarin.Forms;

namespace MobileFramework.Engine
{
    /// <summary>
    /// Thin wrappers over Device.RuntimePlatform, so every check reflects the platform at call
    /// time.
    /// </summary>
    public static class AppPlatform
    {
        /// <summary>
        /// Return true if app is android platform.
        /// </summary>
        public static bool Android => Device.RuntimePlatform == Device.Android;

        /// <summary>
        /// Return true if app is iOS platform.
        /// </summary>
        public static bool iOS => Device.RuntimePlatform == Device.iOS;
        
        /// <summary>
        /// Swith for runtime platform. Default is execute _default method
        /// </summary>
        /// <param name="iOS"></param>
        /// <param name="android"></param>
        /// <param name="_default"></param>
        public static void Switch(Action iOS = null, Action android = null, Action _default = null)
        {
            // The literals "iOS" and "Android" are the values of Device.iOS and Device.Android.
            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case "iOS":
                    // A null delegate for the matched platform does nothing. _default is never
                    // used as a fallback for iOS or Android.
                    if (iOS == null)
                        break;
                    iOS();
                    break;
                case "Android":
                    if (android == null)
                        break;
                    android();
                    break;
                default:
                    _default?.Invoke();
                    break;
            }
        }

        /// <summary>
        /// Switch for runtime platform. Default is execute Android method.
        /// </summary>
        /// <param name="iOS"></param>
        /// <param name="android"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T Switch<T>(T iOS, T android)
        {
            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case "iOS":
                    return iOS;
                case "Android":
                    return android;
                default:
                    // Any other platform gets the Android value.
                    return android;
            }
        }

        /// <summary>
        /// Swith for runtime platform. Default is execute Android method.
        /// </summary>
        /// <param name="iOS"></param>
        /// <param name="android"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T Switch<T>(Func<T> iOS, Func<T> android)
        {
            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case "iOS":
                    return iOS();
                case "Android":
                    return android();
                default:
                    // Only the selected delegate is invoked; the other is never evaluated.
                    return android();
            }
        }

        public static string Runtime => Device.RuntimePlatform;
    }
}
