/*
 * Static helpers that apply an optional design value through a callback only when the value counts
 * as set, and otherwise optionally run a fallback. Nullable values count as set when they have a
 * value; Int and Double also reject negatives, and FontFamily rejects blank strings.
 */
using System;
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.Designer
{
    public class PropertyCheck
    {
        /// <summary>
        /// The fallback runs only when useDefaultIfNull is true and actionElse is given, so passing
        /// actionElse alone does nothing.
        /// </summary>
        public static void Color(Color? value, Action<Color> actionThen, bool useDefaultIfNull = false, Action actionElse = null)
        {
            if (value.HasValue)
            {
                Color palette = value.Value;
                actionThen(palette);
            }
            else
            {
                if (useDefaultIfNull && actionElse != null)
                    actionElse();
            }
        }

        public static void Int(int? value, Action<int> actionThen, bool useDefaultIfNull = false, Action actionElse = null)
        {
            // A negative value is treated like a missing one: for example, Int(-1, ...) skips
            // actionThen and may run the fallback, while Int(0, ...) applies 0.
            if (value.HasValue && value >= 0)
            {
                int thickness = value.Value;
                actionThen(thickness);
            }
            else
            {
                if (useDefaultIfNull && actionElse != null)
                    actionElse();
            }
        }

        public static void Double(double? value, Action<double> actionThen, bool useDefaultIfNull = false, Action actionElse = null)
        {
            // Same rule as Int: 0.0 is applied, and -0.5 is treated as unset.
            if (value.HasValue && value >= 0d)
            {
                double thickness = (double)value.Value;
                actionThen(thickness);
            }
            else
            {
                if (useDefaultIfNull && actionElse != null)
                    actionElse();
            }
        }

        public static void Font(Font? value, Action<Font> actionThen, bool useDefaultIfNull = false, Action actionElse = null)
        {

            if (value != null)
            {
                Font font = value.Value;
                actionThen(font);
            }
            else
            {
                if (useDefaultIfNull && actionElse != null)
                    actionElse();
            }
        }

        public static void FontAttributes(FontAttributes? value, Action<FontAttributes> actionThen, bool useDefaultIfNull = false, Action actionElse = null)
        {
            if (value != null)
            {
                FontAttributes fontAttribute = value.Value;
                actionThen(fontAttribute);
            }
            else
            {
                if (useDefaultIfNull && actionElse != null)
                    actionElse();
            }
        }

        public static void FontFamily(string value, Action<string> actionThen, bool useDefaultIfNull = false, Action actionElse = null)
        {
            // An empty or whitespace-only family name counts as unset.
            if (!string.IsNullOrWhiteSpace(value))
            {
                string fontFamily = value;
                actionThen(fontFamily);
            }
            else
            {
                if (useDefaultIfNull && actionElse != null)
                    actionElse();
            }
        }

        public static void Thickness(Thickness? value, Action<Thickness> actionThen, bool useDefaultIfNull = false, Action actionElse = null)
        {
            if (value != null)
            {
                Thickness thickness = value.Value;
                actionThen(thickness);
            }
            else
            {
                if (useDefaultIfNull && actionElse != null)
                    actionElse();
            }
        }
    }
}
