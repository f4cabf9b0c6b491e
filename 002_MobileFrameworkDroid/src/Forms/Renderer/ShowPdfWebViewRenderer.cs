/*
 * Android web view renderer that shows a PDF in the bundled pdf.js viewer. It builds a source URI
 * from the element's Uri and UriType, adjusts the WebView's file access settings, and loads the
 * viewer page with that URI as its file parameter.
 */
using Android.Content;
using MobileFramework.Forms.Renderer;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace MobileFramework.Droid.Forms.Renderer {
	public class ShowPdfWebViewRenderer : WebViewRenderer {
		public ShowPdfWebViewRenderer() : base(CrossCurrentActivity.Current.Activity) { }
		
		public ShowPdfWebViewRenderer(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<WebView> e) {
			base.OnElementChanged(e);
			if (e.NewElement != null) {
				var element = Element as ShowPdfWebView;
				string uri = null;
				if (element.UriType == UriType.File) {
					uri = string.Format("file:///{0}", element.Uri);
				} else if (element.UriType == UriType.Link) {
					uri = element.Uri;
				} else {
					uri = string.Format("file:///android_asset/{0}", element.Uri);
				}
				// Links allow universal access from file URLs. File and asset sources turn that
				// off and allow only file-to-file access.
				if (element.UriType == UriType.Link) {
					Control.Settings.AllowUniversalAccessFromFileURLs = true;
				} else {
					Control.Settings.AllowUniversalAccessFromFileURLs = false;
					Control.Settings.AllowFileAccessFromFileURLs = true;
				}
				Control.LoadUrl(string.Format ("file:///android_asset/pdfjs/web/viewer.html?file={0}", System.Uri.EscapeDataString(uri ?? string.Empty)));
			}
		}
	}
}
