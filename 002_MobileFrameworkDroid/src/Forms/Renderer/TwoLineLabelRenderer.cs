/*
 * Android label renderer that limits a label to two lines and ends overflowing text with an
 * ellipsis.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using MobileFramework.Forms.Renderer;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace MobileFramework.Droid.Forms.Renderer {
	public class TwoLineLabelRenderer : LabelRenderer {
		public TwoLineLabelRenderer() : base(CrossCurrentActivity.Current.Activity) { }
		public TwoLineLabelRenderer(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<Label> e) {
			base.OnElementChanged(e);
			if(Control != null) {
                // The limit is set again on every layout change of the native view, not once. This
                // keeps it in force after the base renderer updates the view. A handler is added
                // each time a native control is present when the element changes.
                Control.LayoutChange += (object s , Android.Views.View.LayoutChangeEventArgs args) => {
                                                        Control.Ellipsize = Android.Text.TextUtils.TruncateAt.End;
                                                        Control.SetMaxLines(2);
                                                    };
			}
		}
	}
}
