// Stand-in helper (no Xamarin.Essentials counterpart): the device's text screen that the stand-ins write to.
using System;

namespace Xamarin.Essentials
{
    /// <summary>What the stand-ins show on the phone (browser, email, dialer, share, clipboard, toasts, loading) arrives here as one line.</summary>
    public static class DeviceScreen
    {
        public static Action<string> Output { get; set; } = Console.WriteLine;
    }
}
