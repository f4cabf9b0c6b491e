/*
 * Gives shared code the proxy URI that WebRequest.DefaultWebProxy selects for a destination on
 * Android.
 */
using System;
using System.Net;

namespace MobileFramework.Droid.OnPlatform
{
    using Xamarin.Forms.Internals;

    using IDefaultProxy = MobileFramework.OnPlatform.IDefaultProxy;

    [Preserve]
    public class DefaultProxy : IDefaultProxy
    {
        [Preserve]
        public DefaultProxy()
        {
        }

        public Uri GetDefaultProxy(Uri destination)
            => WebRequest.DefaultWebProxy.GetProxy(destination);
    }
}
