/*
 * Underlines the native Android TextView behind a Forms element. Attaching the effect sets the
 * underline paint flag, detaching clears it, and a Text or FormattedText change sets it again;
 * SetUnderline does the cast and flag change for all three paths.
 */
using MobileFramework.Log;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName(MobileFramework.Core.Renderer.UnderlineEffect.EffectNamespace)]
[assembly: ExportEffect(typeof(MobileFramework.Droid.Core.Renderer.UnderlineEffect), "UnderlineEffect")]

namespace MobileFramework.Droid.Core.Renderer
{
    public class UnderlineEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            // Called when the Effect is attached to its control
            SetUnderline(true);
        }

        protected override void OnDetached()
        {
            // Called when the Effect is detached from its control
            SetUnderline(false);
        }

        // Sets the appropriate flag in the Android.Widget.TextView
        private void SetUnderline(bool underlined)
        {
            try
            {
                // A control that is not a TextView makes this cast throw, and the catch below logs
                // the error instead of propagating it.
                var label = (Android.Widget.TextView)Control;

                // OR-ing sets only the underline bit and AND-ing with its complement clears only
                // that bit, so other paint flags such as strike-through keep their values.
                if (underlined)
                    label.PaintFlags |= Android.Graphics.PaintFlags.UnderlineText;
                else
                    label.PaintFlags &= ~Android.Graphics
                        .PaintFlags.UnderlineText;
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(() => "Cannot underline Label. Error: ", ex);
            }
        }

        protected override void OnElementPropertyChanged(PropertyChangedEventArgs args)
        {
            base.OnElementPropertyChanged(args);

            // Only Text and FormattedText changes re-apply the underline, and always with true;
            // other property changes leave the flag as it is.
            if (args.PropertyName == Label.TextProperty.PropertyName ||
                args.PropertyName == Label.FormattedTextProperty.PropertyName)
                SetUnderline(true);
        }
    }
}
