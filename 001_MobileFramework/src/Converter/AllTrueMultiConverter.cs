using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace MobileFramework.Converter
{
    /// <summary>
    /// Logical AND of the bound values: true only when every value is the bool true.
    /// </summary>
    public class AllTrueMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values != null && values.All(x => x is bool b && b);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
