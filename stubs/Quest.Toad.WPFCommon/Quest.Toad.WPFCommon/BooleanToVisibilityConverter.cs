// Stand-in for the desktop host's WPF library: true shows, false collapses (a "Invert" parameter turns it round).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Quest.Toad.WPFCommon
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool visible = value is bool && (bool)value;
            if (string.Equals(parameter as string, "Invert", StringComparison.OrdinalIgnoreCase))
                visible = !visible;
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool visible = value is Visibility && (Visibility)value == Visibility.Visible;
            return string.Equals(parameter as string, "Invert", StringComparison.OrdinalIgnoreCase) ? !visible : visible;
        }
    }
}
