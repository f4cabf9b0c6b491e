/*
 * Platform effect that underlines text in the native view by toggling its underline paint flag.
 * The flag is set on attach, set again after text changes, and cleared on detach.
 */
using System;
using System.ComponentModel;
using Android.Graphics;
using MobileFramework.Forms.Renderer;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TextView = Android.Widget.TextView;

namespace MobileFramework.Droid.Forms.Renderer {
	public class UnderlineEffect : PlatformEffect {
		protected override void OnAttached() {
			SetUnderline(true);
		}

		protected override void OnDetached() {
			SetUnderline(false);
		}

		protected override void OnElementPropertyChanged(PropertyChangedEventArgs args) {
			base.OnElementPropertyChanged(args);
			// A new Text or FormattedText value can reset the native paint flags, so the underline
			// is applied again.
			if(args.PropertyName == Label.TextProperty.PropertyName ||
			   args.PropertyName == Label.FormattedTextProperty.PropertyName) {
				SetUnderline(true);
			}
		}

		/// <summary>
		/// OR-ing sets only the underline bit, and AND-ing with its complement clears only that
		/// bit; other paint flags are kept.
		/// </summary>
		private void SetUnderline(bool underlined) {
			try {
				// If the control is not a TextView, the cast throws, and the error is written to
				// the console without underlining.
				var label = (TextView)Control;

				if(underlined) {
					label.PaintFlags |= PaintFlags.UnderlineText;
				} else {
					label.PaintFlags &= ~PaintFlags.UnderlineText;
				}
			}
			catch(Exception ex) {
				Console.WriteLine("Cannot underline Label. Error: {0}", ex.Message);
			}
		}
	}
}
