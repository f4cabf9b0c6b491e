/*
 * Accepts a main activity and a page through write-only setters; on Android SetTitle has no
 * effect.
 */
using Android.App;
using MobileFramework.Log;
using MobileFramework.OnPlatform;
using Xamarin.Forms;

namespace MobileFramework.Droid.OnPlatform
{
    public class PageHelper : IPageHelper
    {
        public static Activity MainActivity { private get; set; }

        public Page Page { private get; set; }

        public void SetTitle(string text)
        {
        }
    }
}
