using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobileFramework.Converter
{
    /// <summary>
    /// True when the value is null or its text is empty or white space.
    /// </summary>
    public class IsNullOrWhiteSpaceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrWhiteSpace(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
