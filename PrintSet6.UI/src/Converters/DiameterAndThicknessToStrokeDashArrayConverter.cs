/*
 * Turns a diameter and stroke thickness into a two-entry dash pattern that draws about two thirds
 * of a circle's outline and leaves the rest as a gap; converting back yields null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace PrintSet6.UI.Converters
{
    public class DiameterAndThicknessToStrokeDashArrayConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length < 2 || !double.TryParse(values[0].ToString(), out double diameter) || !double.TryParse(values[1].ToString(), out double thickness))
            {
                return new DoubleCollection { 0 }; // Default dash array
            }

            // Calculate circumference
            double circumference = Math.PI * diameter;
            // Dash entries count in stroke-thickness units, hence the division below: diameter 20
            // and thickness 2 give circumference 62.83, then 42.10 and 20.73, so {21.05, 10.37}.
            double visibleLength = circumference * 0.67; // 67% visible
            double gapLength = circumference - visibleLength; // 33% gap

            // Adjust dash array for visibility and thickness
            return new DoubleCollection
            {
                visibleLength / thickness, // Visible part (scaled)
                gapLength / thickness // Gap part (scaled)
            };
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
