using MobileFramework.Core.Renderer;
using MobileFramework.Log;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ETimePicker), typeof(MobileFramework.Droid.Core.Renderer.ETimePickerRenderer))]

namespace MobileFramework.Droid.Core.Renderer
{
    /// <summary>
    /// Time picker
    /// </summary>
    /// <seealso cref="Xamarin.Forms.Platform.Android.TimePickerRenderer" />
    public class ETimePickerRenderer : TimePickerRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ETimePickerRenderer"/> class.
        /// </summary>
        public ETimePickerRenderer() : base(CrossCurrentActivity.Current.Activity) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ETimePickerRenderer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public ETimePickerRenderer(Android.Content.Context context) : base(context) { }

        /// <summary>
        /// Invoked when the target element for the <see cref="T:Xamarin.Forms.Platform.Android.ViewRenderer`2" /> has changed.
        /// </summary>
        /// <param name="e">The <see cref="ElementChangedEventArgs{TElement}" /> instance containing the event data.</param>
        /// <inheritdoc/>
        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            // Execute base method
            base.OnElementChanged(e);

            // Only if control and element is not null
            if (Control != null && Element != null)
            {
                // Local vars
                var element = e.NewElement as ETimePicker;
                // This runs only when the element changes; later IsEnabled or FontSize changes are
                // not applied by this renderer.
                var edit = Control;

                // Write disabled color
                if (!Element.IsEnabled)
                {
                    // Don't work because is a bug in Forms: https://github.com/xamarin/Xamarin.Forms/issues/5827
                    if (element.DisabledColor != Color.Default)
                    {
                        // Color.Default counts as no disabled color chosen, so the regular
                        // TextColor is used instead.
                        edit.SetTextColor(element.DisabledColor.ToAndroid());
                    }
                    else
                    {
                        edit.SetTextColor(element.TextColor.ToAndroid());
                    }
                }

                // Change popup font size
                if (element.FontSize > 0)
                {
                    // FontSize is taken as sp and follows the user's font scale; a value of zero
                    // or less keeps the native default size.
                    edit.SetTextSize(Android.Util.ComplexUnitType.Sp, (float)element.FontSize);
                }
            }
        }
    }
}
