// Stand-in for the desktop host's WPF library: a count above zero (or a non-empty collection) shows, otherwise collapses.
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Quest.Toad.WPFCommon
{
    public class CountToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int count = 0;
            if (value is int)
                count = (int)value;
            else if (value is ICollection)
                count = ((ICollection)value).Count;
            return count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
