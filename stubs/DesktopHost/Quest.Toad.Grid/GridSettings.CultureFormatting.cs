// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using DevExpress.XtraEditors.Repository;

namespace Quest.Toad.Grid
{
    public partial class GridSettings
    {
        /// <summary>Show bit/boolean values as numbers (1/0) rather than check boxes.</summary>
        public bool BitAsNumberFormat { get; set; }

        public string DateToDisplay(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            return value is DateTime ? ((DateTime)value).ToString(DateFormat, DateTimeCulture) : value.ToString();
        }

        public string DateToDisplay(DateTime value, string format)
        {
            return value.ToString(string.IsNullOrEmpty(format) ? DateFormat : format, DateTimeCulture);
        }

        public string TimeToDisplay(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            if (value is TimeSpan) return TimeToDisplay((TimeSpan)value, null);
            return value is DateTime ? ((DateTime)value).ToString(TimeFormat, DateTimeCulture) : value.ToString();
        }

        public string TimeToDisplay(TimeSpan value, string format)
        {
            return DateTime.Today.Add(value).ToString(string.IsNullOrEmpty(format) ? TimeFormat : format, DateTimeCulture);
        }

        public string IntegerToDisplay(object value)
        {
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value, NumberCulture);
        }

        public long StringToLong(string value) { return long.Parse(value, System.Globalization.NumberStyles.Any, NumberCulture); }
        public double StringToDouble(string value) { return double.Parse(value, System.Globalization.NumberStyles.Any, NumberCulture); }

        public void SetTimeRepository(RepositoryItem item) { if (item != null) item.NullText = NullText; }
        public void SetIntegerRepository(RepositoryItem item) { if (item != null) item.NullText = NullText; }
    }
}
