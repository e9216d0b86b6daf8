using System;
using System.Windows;
using System.Windows.Data;

namespace PrintSet6.UI.Converters
{
    /// <summary>
    /// Class used for converting from bool to visibility enumerator.
    /// </summary>
    public class InverseBooleanToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert function. 
        /// </summary>
        /// <param name="value">Boolean value to be converted to visibility enumerator.</param>
        /// <param name="targetType">use it only when convert to string is required</param>
        /// <param name="parameter">use it only when convert to string is required</param>
        /// <param name="culture">use it only when convert to string is required</param>
        /// <returns>Visibility enumerator</returns>
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Only an actual false shows the element. True, null and non-bool values all collapse
            // it.
            return value is bool and false ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// ConvertBack function. Normally we won't use it, but this is just a counter part for convert function.
        /// </summary>
        /// <param name="value">Visibility enumerator to be converted to boolean value.</param>
        /// <param name="targetType">use it only when convert to string is required</param>
        /// <param name="parameter">use it only when convert to string is required</param>
        /// <param name="culture">use it only when convert to string is required</param>
        /// <returns>Boolean value</returns>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The inverse of Convert: Visible maps back to false, and anything else to true.
            return value is not Visibility.Visible;
        }
    }
}
