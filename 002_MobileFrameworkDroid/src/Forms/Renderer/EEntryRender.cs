/*
 * Android entry renderer that only changes the text color of a disabled EEntry. It uses
 * DisabledColor when one is set and TextColor otherwise.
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
	public class EEntryRender : EntryRenderer {
		public EEntryRender() : base(CrossCurrentActivity.Current.Activity) { }
		public EEntryRender(Context context) : base(context) { }

		protected override void OnElementChanged(ElementChangedEventArgs<Entry> e) {
			base.OnElementChanged(e);
			// Plain Entry elements pass the check and keep the base rendering unchanged.
			if(Control != null && e.NewElement is EEntry) {
				var eEntry = e.NewElement as EEntry;
				var editText = Control;
				// The else binds to the inner if, so it applies only while the entry is disabled.
				if(!eEntry.IsEnabled) if(eEntry.DisabledColor != Color.Default) editText.SetTextColor(eEntry.DisabledColor.ToAndroid());
					else editText.SetTextColor(eEntry.TextColor.ToAndroid());
			}
		}
	}
}
