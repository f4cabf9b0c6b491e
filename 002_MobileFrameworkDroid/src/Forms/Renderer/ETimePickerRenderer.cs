/*
 * Android time picker renderer for ETimePicker elements. After base setup it sets the text color
 * when the picker is disabled and applies a positive FontSize in scaled pixels.
 */
using Android.Content;
using MobileFramework.Forms.Renderer;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ETimePicker = MobileFramework.Forms.Renderer.ETimePicker;
using Color = Xamarin.Forms.Color;
using View = Android.Views.View;
using ViewGroup = Android.Views.ViewGroup;

namespace MobileFramework.Droid.Forms.Renderer {
	public class ETimePickerRenderer : TimePickerRenderer {
		public ETimePickerRenderer() : base(CrossCurrentActivity.Current.Activity) { }

		public ETimePickerRenderer(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e) {
			base.OnElementChanged(e);
			if(Control != null && Element != null) {
				var eTimePicker = e.NewElement as ETimePicker;
				var editText = Control;
				// The nested else belongs to the inner if. A disabled picker falls back to
				// TextColor only when DisabledColor is Color.Default.
				if(!eTimePicker.IsEnabled)
					if(eTimePicker.DisabledColor != Color.Default) editText.SetTextColor(eTimePicker.DisabledColor.ToAndroid());
					else editText.SetTextColor(eTimePicker.TextColor.ToAndroid());
				// A FontSize of zero or less keeps the native default size.
				if(eTimePicker.FontSize > 0) editText.SetTextSize(Android.Util.ComplexUnitType.Sp, (float)eTimePicker.FontSize);
			}
		}
	}
}
