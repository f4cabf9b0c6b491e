/*
 * Android renderer that shows an IconView as a tinted native ImageView. The image view is created
 * the first time an element is attached. The drawable is loaded from the element's Source and
 * recolored with its Foreground, and it is rebuilt when either property changes. A disposed flag
 * stops repeated disposal and stops redraws once the renderer is torn down.
 */
using Android.Content;
using Android.Graphics.Drawables;
using MobileFramework.Forms.Renderer;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Exception = System.Exception;
// ReSharper disable ArgumentsStyleLiteral

namespace MobileFramework.Droid.Forms.Renderer {

	public class IconViewRenderer : ViewRenderer<IconView, Android.Widget.ImageView> {

		public IconViewRenderer() : base(CrossCurrentActivity.Current.Activity) {
			this.AutoPackage = false;
		}

		public IconViewRenderer(Context context) : base(context) {
			this.AutoPackage = false;
		}

		/// <summary>
		/// Set on the first Dispose call. Later calls return at once, and UpdateBitmap does nothing
		/// once it is true.
		/// </summary>
		private bool _isDisposed;
		protected override void Dispose(bool disposing) {
			if(_isDisposed)
				return;

			_isDisposed = true;

			base.Dispose(disposing);
		}

		protected override void OnElementChanged(ElementChangedEventArgs<IconView> e) {
			base.OnElementChanged(e);

			// The native control is created only when no element was attached before, so it is
			// reused when one element replaces another.
			if(e.OldElement == null) {
				SetNativeControl(new Android.Widget.ImageView(Context));
			}

			if(e.NewElement != null)
				UpdateBitmap(e.OldElement);
		}

		protected override void OnElementPropertyChanged(object sender , System.ComponentModel.PropertyChangedEventArgs e) {
			base.OnElementPropertyChanged(sender , e);
			// Only changes to Source and Foreground trigger a redraw.
			if(e.PropertyName == IconView.SourceProperty.PropertyName)
				UpdateBitmap();
			else if(e.PropertyName == IconView.ForegroundProperty.PropertyName) 
				UpdateBitmap();
			
		}

		private void UpdateBitmap(IconView previous = null) {
			if(!_isDisposed) {
				// Mutate gives this drawable its own state, so the color filter does not tint
				// other users of the same resource.
				Drawable d = ResourceManager.GetDrawable(this.Context, this.Element.Source).Mutate();
				// LightingColorFilter multiplies each channel by the first color and adds the
				// second, here the same Foreground for both.
				d.SetColorFilter(new Android.Graphics.LightingColorFilter(this.Element.Foreground.ToAndroid(), 
					                                                          this.Element.Foreground.ToAndroid()));
				// Opacity follows the foreground's alpha. A fully opaque color gives 255, while a
				// half-transparent color gives about 128.
				d.Alpha = this.Element.Foreground.ToAndroid().A;

				this.Control.SetImageDrawable(d);
				((IVisualElementController)this.Element).NativeSizeChanged();
			}
		}
	}
}
