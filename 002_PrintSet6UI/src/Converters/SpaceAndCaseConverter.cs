using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace PrintSet6.UI.Converters
{
    /// <summary>
    /// ConverterParameter must be "spacing,case", for example "true,upper". The spacing part
    /// inserts a space between every character, and the case part is upper, lower, or anything else
    /// to leave case as is.
    /// </summary>
    public class SpaceAndCaseConverter : IValueConverter
    {

        private static readonly Dictionary<string, Func<string, string>> CaseConverters =
                    new(StringComparer.InvariantCultureIgnoreCase)
                    {
                        { "upper", (text) => text.ToUpper() },
                        { "lower", (text) => text.ToLower() }
                    };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-string value becomes empty, so the result is empty text rather than an
            // error.
            string originalString = value as string ?? string.Empty;
            string[] parameters = (parameter as string ?? string.Empty).Split(',');

            // A missing parameter, or anything other than exactly one comma, throws. Spaces around
            // the parts are not trimmed, so "true, upper" does not match.
            if (parameters.Length != 2)
            {
                throw new ArgumentException("Invalid number of parameters. Expected two parameters: [spacing, case]");
            }

            // Example: "ABC" with "true" becomes "A B C".
            originalString = string.Equals(parameters[0], bool.TrueString, StringComparison.InvariantCultureIgnoreCase) ?
                string.Join(" ", originalString.ToCharArray()) : originalString;

            // ToUpper and ToLower use the current thread culture, not the binding's culture
            // argument.
            return CaseConverters.TryGetValue(parameters[1].ToLowerInvariant(), out var converter) ?
                converter(originalString) : originalString;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
