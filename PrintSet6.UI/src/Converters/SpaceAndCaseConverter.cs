/*
 * Optionally spaces out a string's characters and then changes its case, driven by a
 * comma-separated converter parameter of exactly two parts; converting back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace PrintSet6.UI.Converters
{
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
            string originalString = value as string ?? string.Empty;
            // A null parameter splits into one empty part, so it fails the count check below.
            string[] parameters = (parameter as string ?? string.Empty).Split(',');

            if (parameters.Length != 2)
            {
                throw new ArgumentException("Invalid number of parameters. Expected two parameters: [spacing, case]");
            }

            // Only a first part equal to "true", in any case, inserts spaces: "abc" with
            // "true,upper" becomes "a b c", then "A B C".
            originalString = string.Equals(parameters[0], bool.TrueString, StringComparison.InvariantCultureIgnoreCase) ?
                string.Join(" ", originalString.ToCharArray()) : originalString;

            // An unknown or empty case name leaves the text as it is.
            return CaseConverters.TryGetValue(parameters[1].ToLowerInvariant(), out var converter) ?
                converter(originalString) : originalString;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
