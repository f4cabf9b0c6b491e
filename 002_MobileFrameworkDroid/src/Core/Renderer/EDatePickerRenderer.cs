/*
 * Restyles the native Android date picker for EDatePicker once, when the element is attached. A
 * disabled picker gets its DisabledColor, or its TextColor when no DisabledColor is set, and a
 * positive FontSize is applied in scaled pixels. Later changes to these properties are not handled
 * here.
 */
using Android.Content;
using MobileFramework.Core.Renderer;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(EDatePicker), typeof(MobileFramework.Droid.Core.Renderer.EDatePickerRenderer))]

namespace MobileFramework.Droid.Core.Renderer
{
    /// <summary>
    /// Renderer personalizzato del datapicker
    /// </summary>
    public class EDatePickerRenderer : DatePickerRenderer
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public EDatePickerRenderer()
            : base(CrossCurrentActivity.Current.Activity)
        {
        }

        /// <summary>
        /// Costruttore da Context
        /// </summary>
        /// <param name="context">Il contesto</param>
        public EDatePickerRenderer(Context context)
            : base(context)
        {           
        }

        /// <summary>
        /// Gestisce l'inizializzazione grafica del DatePicker
        /// </summary>
        /// <param name="e">Argomenti della callback</param>
        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
            if ((Control != null) && (Element != null))
            {
                EDatePicker EKBElement = e.NewElement as EDatePicker;
                var textView = Control;
                // An enabled picker keeps the text color chosen by the base renderer.
                if (!Element.IsEnabled)
                {
                    // Color.Default marks DisabledColor as unset.
                    if (EKBElement.DisabledColor != Color.Default)
                        textView.SetTextColor(EKBElement.DisabledColor.ToAndroid());
                    else
                        textView.SetTextColor(Element.TextColor.ToAndroid());
                }
                // Zero or a negative FontSize leaves the native size as it is; 14, for example,
                // becomes 14 sp, which Android scales by the user's font setting.
                if (Element.FontSize > 0)
                    textView.SetTextSize(Android.Util.ComplexUnitType.Sp, (float)Element.FontSize);
            }
        }
    }
}
