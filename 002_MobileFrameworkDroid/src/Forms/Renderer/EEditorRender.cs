/*
 * Android editor renderer for EEditor elements. After the base creates the native multi-line
 * field, it sets the disabled text color, the hint text and hint color from the placeholder, and
 * fixed inner padding.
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
	public class EEditorRender : EditorRenderer {
		public EEditorRender() : base(CrossCurrentActivity.Current.Activity) { }
		public EEditorRender(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<Editor> e) {
			base.OnElementChanged(e);
			// The type check makes sure the cast below never yields null, so other Editor elements
			// keep the stock behavior.
			if(Control != null && e.NewElement is EEditor) {
				var eEditor = e.NewElement as EEditor;
				var editText = Control;
				// The else pairs with the inner if. A disabled editor shows DisabledColor, or
				// TextColor when DisabledColor is Color.Default.
				if(!eEditor.IsEnabled) if(eEditor.DisabledColor != Color.Default) editText.SetTextColor(eEditor.DisabledColor.ToAndroid());
					else editText.SetTextColor(eEditor.TextColor.ToAndroid());
				Control.Hint = eEditor.Placeholder;
				Control.SetHintTextColor(eEditor.PlaceholderColor.ToAndroid());
				// These are raw pixel values, 15 on each side.
				Control.SetPadding(15, 15, 15, 15);
			}
		}
	}
}
