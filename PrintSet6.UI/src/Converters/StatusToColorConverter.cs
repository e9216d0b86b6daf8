/*
 * Maps a printer connection status to a fixed brush for one-way bindings; any value that is not a
 * mapped status, including null, shows as transparent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Media;
using PrintSet6.Data.Object.Enums;

namespace PrintSet6.UI.Converters
{
    public class StatusToColorConverter : IValueConverter
    {
        /// <summary>
        /// One table shared by all instances; a status without an entry here gets the transparent
        /// fallback.
        /// </summary>
        private static readonly Dictionary<ConnectionStatus, SolidColorBrush> StatusColorMapping = new Dictionary<ConnectionStatus, SolidColorBrush>
        {
            { ConnectionStatus.Connected, Brushes.Green },
            { ConnectionStatus.MultipleJobs, Brushes.DarkOrange },
            { ConnectionStatus.Printing, Brushes.Blue },
            { ConnectionStatus.Disconnected, Brushes.Gray },
            { ConnectionStatus.Unknown, Brushes.Black },
            { ConnectionStatus.Error, Brushes.Brown },
            { ConnectionStatus.Warning, Brushes.Yellow },
            { ConnectionStatus.Retry, Brushes.Violet }
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The type test also rejects boxed values of other enums and plain integers.
            if (value is ConnectionStatus connectionStatus && StatusColorMapping.TryGetValue(connectionStatus, out var color))
            {
                return color;
            }
            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way use is supported; converting back throws.
            throw new NotImplementedException();
        }
    }
}
