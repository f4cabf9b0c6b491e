/*
 * Adds a bindable DisabledColor to DatePicker, stored through GetValue/SetValue and reading
 * Color.LightGray when unset.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
  public class EDatePicker : DatePicker
  {
    public static readonly BindableProperty DisabledColorProperty =
      BindableProperty.Create(nameof(DisabledColor), typeof(Color),
        typeof(EDatePicker), Color.LightGray);

    public Color DisabledColor
    {
      get => (Color) GetValue(DisabledColorProperty);
      set => SetValue(DisabledColorProperty, value);
    }
  }
}
