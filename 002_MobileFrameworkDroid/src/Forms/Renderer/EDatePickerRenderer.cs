/*
 * Android date picker renderer for EDatePicker elements. It lets the base renderer build the
 * native text field, then sets the text color for disabled pickers and applies a custom font size.
 */
using Android.Content;
using MobileFramework.Forms.Renderer;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;
using View = Android.Views.View;
using ViewGroup = Android.Views.ViewGroup;

namespace MobileFramework.Droid.Forms.Renderer {
	public class EDatePickerRenderer : DatePickerRenderer {
		public EDatePickerRenderer() : base(CrossCurrentActivity.Current.Activity) { }

		public EDatePickerRenderer(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e) {
			base.OnElementChanged(e);
			if(Control != null && Element != null) {
				var eDatePicker = e.NewElement as EDatePicker;
				var editText = Control;
				// The else binds to the inner if. A disabled picker uses DisabledColor when it is
				// set and falls back to TextColor when it is Color.Default. Enabled pickers keep
				// the base renderer's color.
				if(!eDatePicker.IsEnabled) 
					if (eDatePicker.DisabledColor != Color.Default) editText.SetTextColor(eDatePicker.DisabledColor.ToAndroid()); 
					else editText.SetTextColor(eDatePicker.TextColor.ToAndroid());
				// Size is in scaled pixels and is applied only when positive, so a FontSize of 0
				// keeps the default size.
				if(eDatePicker.FontSize > 0) editText.SetTextSize(Android.Util.ComplexUnitType.Sp, (float)eDatePicker.FontSize );
			}
		}
	}
}
