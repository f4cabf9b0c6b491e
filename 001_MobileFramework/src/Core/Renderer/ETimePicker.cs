/*
 * TimePicker that adds a bindable DisabledColor property, light gray by default, with one-way as
 * the default binding mode.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
    public class ETimePicker : TimePicker
    {
        public static readonly BindableProperty DisabledColorProperty =
           BindableProperty.Create("DisabledColor", typeof(Color), typeof(ETimePicker), Color.LightGray, BindingMode.OneWay);

        public Color DisabledColor
        {
            get { return (Color)GetValue(DisabledColorProperty); }
            set { SetValue(DisabledColorProperty, value); }
        }
    }
}
