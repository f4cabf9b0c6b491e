using Android.Widget;
using MobileFramework.Core.Renderer;
using Plugin.CurrentActivity;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(EPicker), typeof(MobileFramework.Droid.Core.Renderer.EPickerRenderer))]

namespace MobileFramework.Droid.Core.Renderer
{
    /// <summary>
    /// Picker customized
    /// </summary>
    /// <seealso cref="Xamarin.Forms.Platform.Android.PickerRenderer" />
    public class EPickerRenderer : PickerRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EPickerRenderer"/> class.
        /// </summary>
        public EPickerRenderer() : base(CrossCurrentActivity.Current.Activity) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EPickerRenderer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public EPickerRenderer(Android.Content.Context context) : base(context) { }

        /// <summary>
        /// Raises the <see cref="E:ElementPropertyChanged" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        /// <inheritdoc/>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }

        /// <summary>
        /// Invoked when the target element for the <see cref="T:Xamarin.Forms.Platform.Android.ViewRenderer`2" /> has changed.
        /// </summary>
        /// <param name="e">The <see cref="ElementChangedEventArgs{TElement}" /> instance containing the event data.</param>
        /// <inheritdoc/>
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            // Only an EPicker gets this styling; a plain Picker keeps the base renderer's look.
            if (Control != null && e.NewElement is EPicker)
            {
                // Local vars
                var element = e.NewElement as EPicker;
                var edit = Control;

                // Write disabled color
                if (!Element.IsEnabled)
                {
                    // Don't work because is a bug in Forms: https://github.com/xamarin/Xamarin.Forms/issues/5827
                    if (element.DisabledColor != Color.Default)
                    {
                        // Color.Default means no disabled color was chosen, so the else branch
                        // falls back to the normal TextColor.
                        edit.SetTextColor(element.DisabledColor.ToAndroid());
                    }
                    else
                    {
                        edit.SetTextColor(element.TextColor.ToAndroid());
                    }
                }

                // Write placeholder to popup title
                if (!string.IsNullOrWhiteSpace(element.Placeholder))
                {
                    // A non-blank placeholder doubles as the popup title; a blank one leaves Title
                    // untouched.
                    element.Title = element.Placeholder;
                }

                // Change popup font size
                if (element.FontSize > 0)
                {
                    // Size is given in sp, so it follows the user's font scale; zero or negative
                    // keeps the native default.
                    edit.SetTextSize(Android.Util.ComplexUnitType.Sp, (float)element.FontSize);
                }

                // We cant write placeholder by the way nativelly, support on Android Picker placeholder directly. Need apply this dirty hack.
                Control.Hint = element.Placeholder;
                // Hint and hint color are applied only when the element changes;
                // OnElementPropertyChanged adds nothing beyond the base, so later placeholder
                // changes are not reflected here.
                Control.SetHintTextColor(element.PlaceholderColor.ToAndroid());
            }
        }
    }
}
