using MobileFramework.Core.Renderer;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ShowPdfWebView), typeof(MobileFramework.Droid.Core.Renderer.ShowPdfWebViewRenderer))]

namespace MobileFramework.Droid.Core.Renderer
{
    /// <summary>
    /// Renderer ShowPDF
    /// </summary>
    /// <seealso cref="WebViewRenderer" />
    public class ShowPdfWebViewRenderer : WebViewRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShowPdfWebViewRenderer"/> class.
        /// </summary>
        public ShowPdfWebViewRenderer() : base(CrossCurrentActivity.Current.Activity) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowPdfWebViewRenderer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public ShowPdfWebViewRenderer(Android.Content.Context context) : base(context) { }

        /// <summary>
        /// Invoked when the target element for the <see cref="T:Xamarin.Forms.Platform.Android.ViewRenderer`2" /> has changed.
        /// </summary>
        /// <param name="e">The <see cref="ElementChangedEventArgs{TElement}" /> instance containing the event data.</param>
        /// <inheritdoc/>
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                ShowPdfWebView element = Element as ShowPdfWebView;

                // Adapt route
                string doc = null;
                if (element.UriType == UriType.File)
                {
                    doc = string.Format("file:///{0}", element.Uri);
                }
                else if (element.UriType == UriType.Uri)
                {
                    doc = element.Uri;
                }
                else
                {
                    doc = string.Format("file:///android_asset/{0}", element.Uri);
                }

                // load pdfjs for android native rendering; cross-origin access from file URLs is only needed for remote documents
                Control.Settings.AllowFileAccessFromFileURLs = true;
                Control.Settings.AllowUniversalAccessFromFileURLs = element.UriType == UriType.Uri;
                Control.LoadUrl(string.Format("file:///android_asset/pdfjs/web/viewer.html?file={0}", System.Uri.EscapeDataString(doc)));
            }
        }
    }
}
