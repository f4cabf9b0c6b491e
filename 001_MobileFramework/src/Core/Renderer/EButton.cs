/*
 * Extends Button with three bindable properties carrying theme data for the button: a
 * ThemeDataButton design, a size and a shape. Each CLR property only wraps GetValue/SetValue on
 * its BindableProperty, so values can come from XAML, styles or bindings.
 */
using MobileFramework.Configuration.Design;
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
  public class EButton : Button
  {
    /// <summary>
    /// No default value is given, so Designer reads null until something sets it.
    /// </summary>
    public static readonly BindableProperty DesignerProperty =
      BindableProperty.Create(nameof(Designer), typeof(ThemeDataButton),
        typeof(EButton));

    public ThemeDataButton Designer
    {
      get => (ThemeDataButton) GetValue(DesignerProperty);
      set => SetValue(DesignerProperty, value);
    }

    /// <summary>
    /// Reads Standard when it has never been set.
    /// </summary>
    public static readonly BindableProperty DesignerSizeProperty =
      BindableProperty.Create(nameof(DesignerSize), typeof(ThemeDataButtonSize),
        typeof(EButton), ThemeDataButtonSize.Standard);

    public ThemeDataButtonSize DesignerSize
    {
      get => (ThemeDataButtonSize) GetValue(DesignerSizeProperty);
      set => SetValue(DesignerSizeProperty, value);
    }

    /// <summary>
    /// Reads Landscape when it has never been set.
    /// </summary>
    public static readonly BindableProperty DesignerShapeProperty =
      BindableProperty.Create(nameof(DesignerShape), typeof(ThemeDataButtonShape),
        typeof(EButton), ThemeDataButtonShape.Landscape);

    public ThemeDataButtonShape DesignerShape
    {
      get => (ThemeDataButtonShape) GetValue(DesignerShapeProperty);
      set => SetValue(DesignerShapeProperty, value);
    }
  }
}
