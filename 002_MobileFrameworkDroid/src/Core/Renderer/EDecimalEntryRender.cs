using MobileFramework.Core.Renderer;
using Xamarin.Forms;
using Android.Text;
using Android.Widget;

[assembly: ExportRenderer(typeof(EDecimalEntry), typeof(MobileFramework.Droid.Core.Renderer.EDecimalEntryRender))]

namespace MobileFramework.Droid.Core.Renderer
{
    public class EDecimalEntryRender : EEntryRenderer
    {

        /// <summary>
        /// Forza digitazione numerica decimale
        /// </summary>
        /// <param name="e">evento di cambiamento</param>
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                // & + - e in generale tutti i caratteri speciali validi dell'INT32 sono validi solo su prima posizione come segno, ma facendo
                // fare confusione su dove rendrerlo visibile: converilente solo il typofo.
                // & per il + - credo che aiuti rawtype simple

                // & morale: su java i default biogna dichiarare i decimali talrimenti 
                // '0' andrebbe considerato not empty https://stackoverflow.com/questions/23827940/editor-shows-decimal-even-though-inputtype-is-set-to-number
                // https://developer.android.com/reference/android/text/InputType
                
                InputTypes flags = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
                // Same flags as the integer entry; only the numeric keyboard with a decimal key is
                // requested here.
                Control.SetRawInputType(flags);
            }
        }
    }
}
