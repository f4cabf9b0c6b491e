using MobileFramework.Core.Renderer;
using Xamarin.Forms;
using Android.Text;
using Android.Widget;

[assembly: ExportRenderer(typeof(EInt32Entry), typeof(MobileFramework.Droid.Core.Renderer.EInt32EntryRender))]

namespace MobileFramework.Droid.Core.Renderer
{
    public class EInt32EntryRender : EEntryRenderer
    {
        /// <summary>
        /// Forza digitazione numerica
        /// </summary>
        /// <param name="e">evento di cambiamento</param>
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                // & + - e in generale tutti i caratteri speciali validi dell'INT32 sono validi solo su prima posizione come segno, ma facendo
                // fare confusione su dove rendrerlo visibile: converilente solo il typofo.

                // & morale: https://stackoverflow.com/questions/23827940/editor-shows-decimal-even-though-inputtype-is-set-to-number

                InputTypes flags = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
                // The raw input type only picks the numeric keyboard; the decimal flag lets the
                // key show, while other input is left to the entry's own checks.
                Control.SetRawInputType(flags);
            }
        }
    }
}
