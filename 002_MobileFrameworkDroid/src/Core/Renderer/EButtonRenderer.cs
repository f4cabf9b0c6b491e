/*
 * Hooks EButton into the Android button renderer and styles it through ButtonDesigner. When an
 * element is attached, its Designer shape and size are applied first and then its colors. Later, a
 * change of the Designer property repeats the design step, and a change of IsEnabled repeats only
 * the color step. Colors always go through SetColors, which lets ButtonDesigner pick them from the
 * enabled state and then copies the element's TextColor onto the native view.
 */
using MobileFramework.Core.Utility.Designer;
using MobileFramework.Core.Renderer;
using Android.Widget;
using Android.Content;
using Plugin.CurrentActivity;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(EButton), typeof(MobileFramework.Droid.Core.Renderer.EButtonRenderer))]

namespace MobileFramework.Droid.Core.Renderer
{
    public class EButtonRenderer : Xamarin.Forms.Platform.Android.ButtonRenderer
    {
        /// <summary>
        /// The parameterless constructor uses the activity tracked by CrossCurrentActivity as its
        /// context.
        /// </summary>
        public EButtonRenderer() : this(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity)
        {
        }

        public EButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                ApplyDesigner();
                // alla prima apertura gli eventi no sono ancora arrivati quindi non entra mai nello SWITCH della OnElementPropertyChanged SetColors();
                SetColors();
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == "Designer")
            {
                ApplyDesigner();
            }
            if (e.PropertyName == Xamarin.Forms.Button.IsEnabledProperty.PropertyName)
            {
                SetColors();
            }

        }


        void ApplyDesigner()
        {
            EButton el = Element as EButton;
            if (el == null)
                return;
            // Nothing is styled while Designer is null; when a Designer is set, the colors are
            // also applied here, not only by the caller.
            if (el.Designer != null)
            {
                ButtonDesigner.Instance.ApplyShapeSize(el, el.Designer, el.DesignerSize, el.DesignerShape, true);
                SetColors();
            }
        }

        void SetColors()
        {
            EButton el = Element as EButton;
            if (el == null)
                return;
            ButtonDesigner.Instance.ApplyColor(Element.IsEnabled, el, el.Designer, el.DesignerSize, true);
            // TextColor is read after ApplyColor has run, so the native text shows the element's
            // value as it stands at that point.
            Control.SetTextColor(el.TextColor.ToAndroid());
        }
    }
}
