namespace Quest.FastETL.Format
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Static factory to create format operations
    /// </summary>
    public static class FormatOperationFactory
    {

        /// <summary>
        /// Gets the format operation, given the name of a FormatType and the standart format string for that data type
        /// </summary>
        public static BaseFormatOperation GetFormatOperation(string formatType, string formatString)
        {
            // Enum.Parse is case-sensitive here and throws on an unknown name, so a corrupt
            // FormatType attribute stops loading.
            FormatType type = (FormatType)Enum.Parse(typeof(FormatType), formatType);
            return GetFormatOperation(type, formatString);
        }

        /// <summary>
        /// Gets the format operation, given a FormatType and the standart format string for that data type
        /// </summary>
        public static BaseFormatOperation GetFormatOperation(FormatType formatType, string formatString)
        {
            BaseFormatOperation ret = null;
            switch (formatType)
            { 
                case FormatType.Currency:
                case FormatType.Number:
                case FormatType.Percentage:
                    ret = new NumberFormatOperation();
                    break;
                case FormatType.DateOnly:
                case FormatType.DateTime:
                case FormatType.TimeOnly:
                    ret = new DateTimeFormatOperation();
                    break;
            }

            if (ret != null)
            {
                // FormatType comes first because its setter overwrites FormatString, which is then
                // replaced by the given string.
                ret.FormatType = formatType;
                ret.FormatString = formatString;
            }
            return ret;
        }

        /// <summary>
        /// Gets the format operation, given a FormatType and the format provider for that data type
        /// </summary>
        public static BaseFormatOperation GetFormatOperation(FormatType formatType, IFormatProvider provider)
        {
            BaseFormatOperation ret = null;
            switch (formatType)
            {
                case FormatType.Currency:
                case FormatType.Number:
                case FormatType.Percentage:
                    ret = new NumberFormatOperation();
                    break;
                case FormatType.DateOnly:
                case FormatType.DateTime:
                case FormatType.TimeOnly:
                    ret = new DateTimeFormatOperation();
                    break;
            }

            if (ret != null)
            {
                ret.FormatType = formatType;
                ret.FormatProvider = provider;
            }
            return ret;
        }

        /// <summary>
        /// Gets the format operation, given a FormatType and whether the US English locale is to be used
        /// </summary>
        public static BaseFormatOperation GetFormatOperation(FormatType formatType, bool UseUSEnglishLocale)
        {
            BaseFormatOperation ret = null;
            switch (formatType)
            {
                case FormatType.Currency:
                case FormatType.Number:
                case FormatType.Percentage:
                    ret = new NumberFormatOperation();
                    ret.FormatProvider = UseUSEnglishLocale ? (NumberFormatInfo)CultureInfo.CreateSpecificCulture("en-US").NumberFormat.Clone() : (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
                    ret.FormatType = formatType;
                    ret.UseUSEnglishLocale = UseUSEnglishLocale;
                    break;
                case FormatType.DateOnly:
                case FormatType.DateTime:
                case FormatType.TimeOnly:
                    ret = new DateTimeFormatOperation();
                    ret.FormatProvider = UseUSEnglishLocale ? (DateTimeFormatInfo)CultureInfo.CreateSpecificCulture("en-US").DateTimeFormat.Clone() : (DateTimeFormatInfo)CultureInfo.CurrentCulture.DateTimeFormat.Clone();
                    ret.FormatType = formatType;
                    ret.UseUSEnglishLocale = UseUSEnglishLocale;
                    break;
            }

            return ret;
        }
       
    }
}
