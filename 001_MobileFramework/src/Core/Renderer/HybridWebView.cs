/*
 * WebView that holds a bindable Uri and a single string callback, which RegisterAction replaces,
 * Cleanup clears and InvokeAction calls.
 */
using System;
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
    public class HybridWebView : WebView
    {
        /// <summary>
        /// Only one callback is held at a time, and registering again overwrites the previous one.
        /// </summary>
        Action<string> action;

        public static readonly BindableProperty UriProperty = BindableProperty.Create(
            propertyName: "Uri",
            returnType: typeof(string),
            declaringType: typeof(HybridWebView),
            defaultValue: default(string));

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }

        public void RegisterAction(Action<string> callback)
        {
            action = callback;
        }

        public void Cleanup()
        {
            action = null;
        }

        public void InvokeAction(string data)
        {
            // Calls are dropped without effect when no callback is registered or the data is null.
            if (action == null || data == null) { return; }

            action.Invoke(data);
        }
    }
}
