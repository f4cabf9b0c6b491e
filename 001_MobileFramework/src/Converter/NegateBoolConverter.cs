using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobileFramework.Converter
{
    /// <summary>
    /// Turns true into false and false into true, both ways; a value that is not a bool counts as
    /// false, so it gives true.
    /// </summary>
    public class NegateBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }
    }
}
