// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.Utils
{
    public partial class FormatInfo
    {
        public IFormatProvider Format { get; set; }
        public string GetDisplayText(object value)
        {
            if (value == null) return string.Empty;
            // A custom formatter formats every value (as string.Format hands any value to it); a pattern like
            // "{0} MB" is a composite format.
            var formatter = Format as ICustomFormatter;
            if (formatter != null) return formatter.Format(FormatString, value, Format);
            if (!string.IsNullOrEmpty(FormatString) && FormatString.Contains("{0")) return string.Format(Format, FormatString, value);
            var formattable = value as IFormattable;
            if (formattable != null && (!string.IsNullOrEmpty(FormatString) || Format != null))
                return formattable.ToString(FormatString, Format);
            return Convert.ToString(value);
        }
    }
}
