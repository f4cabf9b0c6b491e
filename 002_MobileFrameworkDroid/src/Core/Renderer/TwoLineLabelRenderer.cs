using Android.Content;
using Android.Text;
using Android.Views;
using android = Android.Widget.TextView;
using MobileFramework.Core.Renderer;
using Plugin.CurrentActivity;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(TwoLineLabel), typeof(MobileFramework.Droid.Core.Renderer.TwoLineLabelRenderer))]

namespace MobileFramework.Droid.Core.Renderer
{
    /// <summary>
    /// TwoLineLabelRenderer <see cref="TwoLineLabel"/>
    /// </summary>
    public class TwoLineLabelRenderer : LabelRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TwoLineLabelRenderer"/> class.
        /// </summary>
        public TwoLineLabelRenderer() : base(CrossCurrentActivity.Current.Activity) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TwoLineLabelRenderer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public TwoLineLabelRenderer(Context context) : base(context) { }

        /// <summary>
        /// Invoked when the target element for the <see cref="T:Xamarin.Forms.Platform.Android.LabelRenderer" /> has changed.
        /// </summary>
        /// <param name="e">The <see cref="ElementChangedEventArgs{TElement}" /> instance containing the event data.</param>
        /// <inheritdoc/>
        protected override void OnElementChanged(global::Xamarin.Forms.Platform.Android.ElementChangedEventArgs<global::Xamarin.Forms.Label> e)
        {
            // The handler is attached only when the native TextView exists.
            base.OnElementChanged(e);

            // Ellipsize at the end and set maximum lines to 2 on layout change
            if (Control != null)
            {
                // The limits are written inside LayoutChange, so they are set again after each
                // layout and not only once when the element is created.
                Control.LayoutChange += (s, args) =>
                {
                    Control.Ellipsize = TextUtils.TruncateAt.End;
                    // Text longer than two lines is cut at the end with an ellipsis.
                    Control.SetMaxLines(2);
                };
            }
        }
    }
}
