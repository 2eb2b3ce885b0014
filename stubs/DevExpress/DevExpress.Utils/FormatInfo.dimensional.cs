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
            var formattable = value as IFormattable;
            if (formattable != null && (!string.IsNullOrEmpty(FormatString) || Format != null))
            {
                var formatter = Format as ICustomFormatter;
                if (formatter != null) return formatter.Format(FormatString, value, Format);
                return formattable.ToString(FormatString, Format);
            }
            return Convert.ToString(value);
        }
    }
}
