/*
 * Filters an entry's text down to a signed whole number as it changes. The constructor sets a
 * numeric keyboard on both branches of AppPlatform.Switch and hooks InnerOnTextChangedOnlyNumber
 * to TextChanged. That handler rebuilds the text under the MaxInt limit and writes it back, while
 * OnTextChanged turns blank text into null before the base class sees it.
 */
using System;
using MobileFramework.Engine;
using MobileFramework.Utility;
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
  public class EInt32Entry : EEntry
  {
    /// <summary>
    /// Fixed at 0, so no digits after a separator are ever kept.
    /// </summary>
    private const int MaxDecimal = 0;

    public EInt32Entry()
    {
      AppPlatform.Switch(
        () => { Keyboard = Keyboard.Numeric; },
        () => { Keyboard = Keyboard.Numeric; });

      TextChanged += InnerOnTextChangedOnlyNumber;
    }

    #region MaxInt

    /// <summary>
    /// Only values above 0 limit length, and the count includes a leading minus, so MaxInt 3 turns
    /// "-123" into "-12".
    /// </summary>
    public static readonly BindableProperty MaxIntProperty =
      BindableProperty.Create(nameof(MaxInt), typeof(int), typeof(EInt32Entry), 0);

    public int MaxInt
    {
      get => (int) GetValue(MaxIntProperty);
      set => SetValue(MaxIntProperty, value);
    }

    #endregion

    protected override void OnTextChanged(string oldValue, string newValue)
    {
      if (string.IsNullOrWhiteSpace(newValue))
      {
        oldValue = null;
        newValue = null;
      }

      base.OnTextChanged(oldValue, newValue);
    }

    private void InnerOnTextChangedOnlyNumber(object sender, TextChangedEventArgs args)
    {
      var entry = sender as Entry;
      var value = entry.Text;
      if (string.IsNullOrWhiteSpace(value))
        return;

      if (value == "00")
        return;

      var cantInt = 0;
      var cantDecimals = 0;
      var result = "";
      var lastChar = '_';
      foreach (var ch in value.ToCharArray())
      {
        // A dot or comma ends scanning, so "12.7" becomes "12"; a minus is kept only as the first
        // character.
        if ("-1234567890,.".IndexOf(ch) >= 0)
        {
          //Jump the repeat character dot/comma.
          if (ch == '.' || ch == ',')
            break;

          //Jump character minus if it's not in the first position.
          if (ch == '-' && result.Length > 0)
            continue;

          if (result.Contains(".") || result.Contains(","))
          {
            if (MaxDecimal >= 0 && cantDecimals >= MaxDecimal)
              continue;
            cantDecimals++;
          }
          else if (ch != '.' && ch != ',')
          {
            cantInt = result.Length;
            if (MaxInt > 0 && cantInt >= MaxInt)
              continue;
          }

          result += ch;
          lastChar = ch;
        }
      }

      // Since no separator is ever kept, cantDecimals stays 0 and the filtered text is written
      // back as is.
      if (cantDecimals > 0 && lastChar != '0')
      {
        var d = FormatHelper.ConvertInvariant(result, 0);
        if (d != null)
          entry.Text = Convert.ToString(d);
        else
          entry.Text = "";
      }
      else
        entry.Text = result;
    }
  }
}
