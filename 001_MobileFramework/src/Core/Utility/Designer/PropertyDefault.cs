/*
 * Runs only the fallback action, in exactly the cases where PropertyCheck treats a value as unset:
 * null, a negative Int or Double, or a blank font family. Unlike PropertyCheck, it needs no
 * useDefaultIfNull flag.
 */
using System;
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.Designer
{
    public class PropertyDefault
    {
        public static void Color(Color? value, Action actionElse = null)
        {
            if (value == null)
                actionElse();
        }

        public static void Int(int? value, Action actionElse = null)
        {
            // For example, Int(-3) and Int(null) run the action, while Int(0) does not.
            if (value == null || value < 0)
                actionElse();
        }

        public static void Double(double? value, Action actionElse = null)
        {
            if (value == null || value < 0d)
                actionElse();
        }

        public static void Font(Font? value, Action actionElse = null)
        {
            if (value == null)
                actionElse();
        }

        public static void FontAttributes(FontAttributes? value, Action actionElse = null)
        {
            if (value == null)
                actionElse();
        }

        public static void FontFamily(string value, Action actionElse = null)
        {
            // Whitespace-only text triggers the action, just as in PropertyCheck.FontFamily.
            if (string.IsNullOrWhiteSpace(value))
                actionElse();
        }

        public static void Thickness(Thickness? value, Action actionElse = null)
        {
            if (value == null)
                actionElse();
        }
    }
}
