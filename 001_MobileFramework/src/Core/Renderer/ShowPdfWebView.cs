/*
 * WebView that adds a bindable Uri string, null by default, and a bindable UriType that defaults
 * to UriType.File.
 */
using System;
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
    public class ShowPdfWebView : WebView
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(
            propertyName: "Uri",
            returnType: typeof(string),
            declaringType: typeof(ShowPdfWebView),
            defaultValue: default(string));

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }

        /// <summary>
        /// This property is registered under the name "Type", while its CLR wrapper below is called
        /// UriType.
        /// </summary>
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(
            propertyName: "Type",
            returnType: typeof(UriType),
            declaringType: typeof(ShowPdfWebView),
            defaultValue: UriType.File);

        public UriType UriType
        {
            get { return (UriType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }
    }
}
