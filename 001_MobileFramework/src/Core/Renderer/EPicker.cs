/*
 * Extends Picker with bindable properties for a disabled color, placeholder text and a placeholder
 * color. Each property wraps GetValue/SetValue on its BindableProperty.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
  public class EPicker : Picker
  {
    #region DisabledColor

    public static readonly BindableProperty DisabledColorProperty =
      BindableProperty.Create(nameof(DisabledColor), typeof(Color), typeof(EPicker),
        Color.LightGray);

    public Color DisabledColor
    {
      get => (Color) GetValue(DisabledColorProperty);
      set => SetValue(DisabledColorProperty, value);
    }

    #endregion

    #region Placeholder

    /// <summary>
    /// No default, so Placeholder reads null until set.
    /// </summary>
    public static readonly BindableProperty PlaceholderProperty =
      BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(EPicker));

    public string Placeholder
    {
      get => (string) GetValue(PlaceholderProperty);
      set => SetValue(PlaceholderProperty, value);
    }

    #endregion

    #region PlaceholderColor

    /// <summary>
    /// Reads Color.LightGray when unset, the same default as DisabledColor.
    /// </summary>
    public static readonly BindableProperty PlaceholderColorProperty =
      BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(EPicker),
        Color.LightGray);

    public Color PlaceholderColor
    {
      get => (Color) GetValue(PlaceholderColorProperty);
      set => SetValue(PlaceholderColorProperty, value);
    }

    #endregion
  }
}
