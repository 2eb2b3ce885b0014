/*
 * Maps true to Visible and anything else, null and non-bool values included, to Collapsed, and
 * back again.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Quest.WorkflowUI.Converters
{
    /// <summary>true shows the element, false (or no value) collapses it.</summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Hidden converts back to false just as Collapsed does; only Visible gives true.
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }
    }
}
