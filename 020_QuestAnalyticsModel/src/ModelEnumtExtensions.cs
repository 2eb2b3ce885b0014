/*
 * Maps a DataType to the value that stands in for a missing entry, and maps a description string
 * back to a ChartSizeOptions member, falling back to FitWorkArea when no description matches.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;

namespace Quest.Analytics.Model
{
    public static class ModelEnumtExtensions
    {
        public static object NullValue(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.String:
                    return "";
                case DataType.Numeric:
                    return 0;
                case DataType.Date:
                case DataType.Time:
                    return DateTime.MinValue;
            }
            return "";
        }

        public static ChartSizeOptions GetEnumValue(this string value)
        {
            ChartSizeOptions returnValue = ChartSizeOptions.FitWorkArea;
            // Members are checked in declared order, and the first whose description equals the
            // text exactly, case included, wins.
            foreach (ChartSizeOptions opt in Enum.GetValues(typeof(ChartSizeOptions)))
            {
                if (opt.description() == value)
                {
                    returnValue = opt;
                    break;
                }
            }
            return returnValue;
        }
    }
}
