/*
 * Switch that adds a bindable SwitchColor property, green by default, with one-way as the default
 * binding mode.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
    public class ESwitch : Switch
    {
        public static readonly BindableProperty SwitchColorProperty =
           BindableProperty.Create("SwitchColor", typeof(Color), typeof(ESwitch), Color.Green, BindingMode.OneWay);

        public Color SwitchColor
        {
            get { return (Color)GetValue(SwitchColorProperty); }
            set { SetValue(SwitchColorProperty, value); }
        }
    }
}
