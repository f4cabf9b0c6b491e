using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(MobileFramework.Core.Renderer.IconView), typeof(MobileFramework.Droid.Core.Renderer.IconViewRenderer))]

namespace MobileFramework.Droid.Core.Renderer
{
    /// <summary>
    /// Icon view renderer
    /// </summary>
    public class IconViewRenderer : ViewRenderer<MobileFramework.Core.Renderer.IconView, Android.Widget.ImageView>
    {
        /// <summary>
        /// The is disposed
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:MobileFramework.Droid.Core.Renderer.IconViewRenderer"/> class.
        /// </summary>
        public IconViewRenderer() : base(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity)
        {
            // AutoPackage is off so the base renderer does not package child renderers into this
            // view; the only native content is the ImageView set in OnElementChanged.
            AutoPackage = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:MobileFramework.Droid.Core.Renderer.IconViewRenderer"/> class.
        /// </summary>
        public IconViewRenderer(Context context) : base(context)
        {
            AutoPackage = false;
        }

        /// <summary>
        /// Releases the unmanaged resources allocated by the object and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true" /> to release both managed and unmanaged resources; <see langword="false" /> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Dispose may be called more than once. The flag is set before base.Dispose, so
            // UpdateBitmap does nothing during or after disposal.
            if (_isDisposed)
                return;

            _isDisposed = true;

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Called when [element changed].
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnElementChanged(ElementChangedEventArgs<MobileFramework.Core.Renderer.IconView> e)
        {
            // dispose old
            base.OnElementChanged(e);

            // check old element is equal to null
            if (e.OldElement == null)
            {
                // create control
                SetNativeControl(new Android.Widget.ImageView(Context));
            }

            // update bitmap
            if (e.NewElement != null)
                UpdateBitmap(e.OldElement);
        }
        
        /// <summary>
        /// Called when [element property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // propagation
            base.OnElementPropertyChanged(sender, e);

            // check if changed property is source or foreground to update bitmap again
            if (e.PropertyName == MobileFramework.Core.Renderer.IconView.SourceProperty.PropertyName) UpdateBitmap();
            else if (e.PropertyName == MobileFramework.Core.Renderer.IconView.ForegroundProperty.PropertyName) UpdateBitmap();
        }

        /// <summary>
        /// Updates the bitmap.
        /// </summary>
        /// <param name="previous">The previous.</param>
        private void UpdateBitmap(MobileFramework.Core.Renderer.IconView previous = null)
        {
            // check if controls is disposed
            if (!_isDisposed)
            {
                // get mutate
                var s = ResourceManager.GetDrawable(Context, Element.Source).Mutate();

                // The drawable was mutated so the filter and alpha stay off other users of the
                // same resource. LightingColorFilter computes src*mul/255 + add per channel; with
                // 128 for both, a black pixel becomes 128 and a white one clamps to 255.
                s.SetColorFilter(new LightingColorFilter((int)Element.Foreground.ToAndroid(), (int)Element.Foreground.ToAndroid()));
                // LightingColorFilter ignores alpha, so the foreground alpha is applied to the
                // whole drawable here.
                s.Alpha = Element.Foreground.ToAndroid().A;

                // Assign drawer
                Control.SetImageDrawable(s);

                // tell skia client size changed
                ((IVisualElementController)Element).NativeSizeChanged();
            }
        }
    }
}
