/*
 * Android picker renderer for EPicker elements. Once the base renderer has made the native field,
 * it sets the disabled text color and font size, and maps the placeholder onto the picker's Title
 * and the field's hint.
 */
using Android.Content;
using MobileFramework.Forms.Renderer;
using Plugin.CurrentActivity;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;
using View = Android.Views.View;
using ViewGroup = Android.Views.ViewGroup;

namespace MobileFramework.Droid.Forms.Renderer {
	public class EPickerRenderer : PickerRenderer {
		public EPickerRenderer() : base( CrossCurrentActivity.Current.Activity ) { }

		public EPickerRenderer(Context context) : base(context) { }

		/// <summary>
		/// Forwards to the base handler with no extra work.
		/// </summary>
		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			base.OnElementPropertyChanged(sender, e);
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Picker> e) {
			base.OnElementChanged(e);
			if(Control != null) {
				var ePicker = e.NewElement as EPicker;
				// Non-EPicker pickers get only the base rendering.
				if(ePicker == null) return;
				var editText = Control;
				// The else pairs with the inner if. When disabled, DisabledColor is used unless it
				// is Color.Default, then TextColor.
				if(!ePicker.IsEnabled) if(ePicker.DisabledColor != Color.Default) editText.SetTextColor(ePicker.DisabledColor.ToAndroid());
					else editText.SetTextColor(ePicker.TextColor.ToAndroid());
				// Copies a non-blank placeholder into Title. A blank or whitespace placeholder
				// leaves Title unchanged.
				if(!string.IsNullOrWhiteSpace(ePicker.Placeholder)) ePicker.Title = ePicker.Placeholder;
				if(ePicker.FontSize > 0) editText.SetTextSize(Android.Util.ComplexUnitType.Sp, (float)ePicker.FontSize);
				// The hint text and its color come from the same placeholder, whether or not it is
				// blank.
				Control.Hint = ePicker.Placeholder;
				Control.SetHintTextColor(ePicker.PlaceholderColor.ToAndroid());
			}
		}
	}
}
