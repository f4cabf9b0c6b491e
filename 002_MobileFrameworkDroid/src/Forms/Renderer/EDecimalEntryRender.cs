/*
 * Android entry renderer that turns the native field into a decimal number input. For
 * EDecimalEntry elements it also picks the text color when the entry is disabled.
 */
using Android.Content;
using MobileFramework.Forms.Renderer;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

namespace MobileFramework.Droid.Forms.Renderer {
	public class EDecimalEntryRender : EntryRenderer {
		public EDecimalEntryRender() : base(CrossCurrentActivity.Current.Activity) { }
		public EDecimalEntryRender(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<Entry> e) {
			base.OnElementChanged(e);
			if(Control != null) {
				var eEntry = e.NewElement as EDecimalEntry;
				var editText = Control;
				// Runs only for a disabled EDecimalEntry. DisabledColor wins unless it is
				// Color.Default, in which case TextColor is used.
				if(eEntry != null && !eEntry.IsEnabled) if(eEntry.DisabledColor != Color.Default) editText.SetTextColor(eEntry.DisabledColor.ToAndroid());
					else editText.SetTextColor(eEntry.TextColor.ToAndroid());

				// The numeric class combined with the decimal flag gives a number keyboard that
				// accepts a decimal separator. It is applied even when the element is a plain
				// Entry.
				Android.Text.InputTypes flags = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;
				Control.SetRawInputType(flags);
			}
		}
	}
}
