/*
 * Filters an entry's text down to a signed decimal number each time it changes. The constructor
 * picks a keyboard through AppPlatform.Switch and hooks InnerOnTextChangedOnlyNumber to
 * TextChanged. That handler rebuilds the text character by character under the MaxInt and
 * MaxDecimal limits and writes it back. The OnTextChanged override turns blank text into null
 * before the base class sees it.
 */
using System;
using MobileFramework.Engine;
using MobileFramework.Utility;
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
  public class EDecimalEntry : EEntry
  {
    #region MaxDecimal

    /// <summary>
    /// 0 stops input at the first dot or comma; a negative value lifts the limit on decimal digits.
    /// </summary>
    public static readonly BindableProperty MaxDecimalProperty =
      BindableProperty.Create(nameof(MaxDecimal), typeof(int), typeof(EDecimalEntry), 0);

    public int MaxDecimal
    {
      get => (int) GetValue(MaxDecimalProperty);
      set => SetValue(MaxDecimalProperty, value);
    }

    #endregion

    #region MaxInt

    /// <summary>
    /// Only values above 0 limit the integer part; 0 or less allows any length.
    /// </summary>
    public static readonly BindableProperty MaxIntProperty =
      BindableProperty.Create(nameof(MaxInt), typeof(int), typeof(EDecimalEntry), 0);

    public int MaxInt
    {
      get => (int) GetValue(MaxIntProperty);
      set => SetValue(MaxIntProperty, value);
    }

    #endregion

    public EDecimalEntry()
    {
      AppPlatform.Switch(
        () => { Keyboard = Keyboard.Numeric; },
        () => { Keyboard = Keyboard.Default; });

      TextChanged += InnerOnTextChangedOnlyNumber;
    }

    protected override void OnTextChanged(string oldValue, string newValue)
    {
      if (string.IsNullOrWhiteSpace(newValue))
      {
        newValue = null;
        oldValue = null;
      }

      base.OnTextChanged(oldValue, newValue);
    }

    private void InnerOnTextChangedOnlyNumber(object sender, TextChangedEventArgs args)
    {
      var entry = sender as Entry;
      var value = entry.Text;
      if (string.IsNullOrWhiteSpace(value))
        return;

      // "00" is left exactly as typed and is not filtered.
      if (value == "00")
        return;

      var cantInt = 0;
      var cantDecimals = 0;
      var result = "";
      var lastChar = '_';
      foreach (var ch in value.ToCharArray())
      {
        if ("-1234567890,.".IndexOf(ch) >= 0)
        {
          //Jump the repeat character dot/comma.
          if (ch == '.' || ch == ',')
          {
            if (MaxDecimal == 0)
              break;

            // A leading separator gets a 0 in front, so ".5" becomes "0.5".
            if (result.Length == 0)
            {
              result = "0" + ch;
              cantInt++;
              continue;
            }

            if (result.Contains(".") || result.Contains(","))
              continue;
          }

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
            // Counts everything kept so far, minus sign included: with MaxInt 3, "-123" becomes
            // "-12".
            cantInt = result.Length;
            if (MaxInt > 0 && cantInt >= MaxInt)
              continue;
          }

          result += ch;
          lastChar = ch;
        }
      }

      // Text ending in 0, or with no decimals, is written back as filtered; otherwise it goes
      // through FormatHelper.ConvertInvariant. For example, "12.345" with MaxDecimal 2 is filtered
      // to "12.34" before that conversion.
      if (cantDecimals > 0 && lastChar != '0')
      {
        var d = FormatHelper.ConvertInvariant(result, MaxDecimal);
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
