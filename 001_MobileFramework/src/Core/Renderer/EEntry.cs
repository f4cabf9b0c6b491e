/*
 * Extends Entry with bindable styling properties: a disabled color, a border color, a border
 * radius and width, and a ThemeDataEntry design record. EDecimalEntry and EInt32Entry derive from
 * it and so carry the same properties. Each CLR property wraps GetValue/SetValue, so values can
 * come from XAML, styles or bindings.
 */
using MobileFramework.Configuration.Design;
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
  public class EEntry : Entry
  {
    #region DisabledColor

    /// <summary>
    /// Reads Color.LightGray when unset.
    /// </summary>
    public static readonly BindableProperty DisabledColorProperty =
      BindableProperty.Create(nameof(DisabledColor), typeof(Color), typeof(EEntry),
        Color.LightGray);

    public Color DisabledColor
    {
      get => (Color) GetValue(DisabledColorProperty);
      set => SetValue(DisabledColorProperty, value);
    }

    #endregion

    #region BorderColor

    /// <summary>
    /// No default, so BorderColor reads null until set.
    /// </summary>
    public static readonly BindableProperty BorderColorProperty =
      BindableProperty.Create(nameof(BorderColor), typeof(Color?), typeof(EEntry));

    public Color? BorderColor
    {
      get => (Color?) GetValue(BorderColorProperty);
      set => SetValue(BorderColorProperty, value);
    }

    #endregion

    #region BorderRadius

    /// <summary>
    /// Reads 5 even if never set; null can still be assigned explicitly.
    /// </summary>
    public static readonly BindableProperty BorderRadiusProperty =
      BindableProperty.Create(nameof(BorderRadius), typeof(int?), typeof(EEntry), 5);

    public int? BorderRadius
    {
      get => (int?) GetValue(BorderRadiusProperty);
      set => SetValue(BorderRadiusProperty, value);
    }

    #endregion

    #region BorderWidthProperty

    /// <summary>
    /// Reads 0.0 when unset; the literal is a double to match the property type.
    /// </summary>
    public static readonly BindableProperty BorderWidthProperty =
      BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(EEntry), 0.0);

    public double BorderWidth
    {
      get => (double) GetValue(BorderWidthProperty);
      set => SetValue(BorderWidthProperty, value);
    }

    #endregion

    #region DesignerProperty

    public static readonly BindableProperty DesignerProperty =
      BindableProperty.Create(nameof(Designer), typeof(ThemeDataEntry),
        typeof(EButton));

    public ThemeDataEntry Designer
    {
      get => (ThemeDataEntry) GetValue(DesignerProperty);
      set => SetValue(DesignerProperty, value);
    }

    #endregion
  }
}
