namespace Quest.FastETL.Format
{
    using System;
    using System.Reflection;
    using System.Xml.Linq;

    /// <summary>
    /// Abstract class format
    /// </summary>
    public abstract class BaseFormatOperation : IFormatInfo
    {
        /// <summary>
        /// Abstract method to return the collapsed dot net format string for this format
        /// </summary>
        public abstract string GetDotNetFormatString();

        /// <summary>
        /// Get and sets the name of column associated with this format
        /// </summary>
        public string ColumnName { get; set; }
        public abstract IFormatProvider FormatProvider { get; set; }

        /// <summary>
        /// Gets and sets the type of format operation
        /// </summary>
        public virtual FormatType FormatType { get; set; }

        public bool UseUSEnglishLocale { get; set; }
        public bool CustomFormat { get; set; }      
        /// <summary>
        /// Gets and sets the format string to be used
        /// </summary>
        public virtual string FormatString { get; set; }

        /// <summary>
        /// Gets the formatted string from the object given
        /// </summary>
        public virtual string GetFormatedString(object obj)
        {
            string ret = string.Empty;
            // A SqlTypes value such as SqlInt32.Null counts as empty here and yields an empty
            // string, while null and DBNull yield null.
            var x = obj as global::System.Data.SqlTypes.INullable;
            if (obj == null || obj is DBNull) {
                return null;
            }
            if (obj != null && (x == null || !x.IsNull))
            {
                // A value that is not IFormattable gives null here and takes the else branch.
                var v = obj as IFormattable;
                if (v != null)
                {
                    ret = v.ToString(FormatString, FormatProvider);
                }
                else
                {
                    PropertyInfo valueProp = obj.GetType().GetProperty("Value");
                    if (valueProp != null)
                    {
                        obj = valueProp.GetValue(obj, null);
                        // The unwrapped "Value" is formatted again by the same rules.
                        return GetFormatedString(obj);
                    }
                    ret = obj.ToString();
                }
            }

            return ret;
        }

        public virtual void AddFormatInfoAttribute(XElement ret) 
        {
            // Attribute names must match the case labels in GetFormatInfoFromXML, or a saved
            // format loses its settings when read back.
            ret.Add(new XAttribute("FormatType",this.FormatType));
            ret.Add(new XAttribute("FormatString",this.FormatString));
            ret.Add(new XAttribute("UseUSEnglishLocale", this.UseUSEnglishLocale));
            ret.Add(new XAttribute("CustomFormat", this.CustomFormat));
        }

        /// <summary>
        /// Builds a format from attributes written by AddFormatInfoAttribute. Attributes it does
        /// not know are ignored, and a missing or unparsable boolean stays false.
        /// </summary>
        public static IFormatInfo GetFormatInfoFromXML(XElement xml) 
        {
            string formatType = string.Empty;
            string formatString = string.Empty;
            bool useUSEnglish = false,customFormat=false;
            IFormatProvider provider = null;
            
            foreach (XAttribute att in xml.Attributes()) 
            { 
                switch(att.Name.LocalName)
                {
                    case "FormatType":
                        formatType = att.Value;
                        break;
                    case "FormatString":
                        formatString = att.Value;
                        break;
                    case "UseUSEnglishLocale":
                        bool.TryParse(att.Value, out useUSEnglish);
                        break;
                    case "CustomFormat":
                        bool.TryParse(att.Value, out customFormat);
                        break;
                    case "NumberFormatInfo":
                        provider=NumberFormatOperation.GetNumberFormatInfoFromXML(att.Value);
                        break;                        
                    case "DateTimeFormatInfo":
                        provider=DateTimeFormatOperation.GetDateTimeFormatInfoFromXML(att.Value);
                        break;
                }
            }
            // Setting FormatType in the factory resets FormatString to the type's default, and the
            // factory sets FormatString afterwards, so the saved string is kept.
            IFormatInfo ret = FormatOperationFactory.GetFormatOperation(formatType, formatString);
            ret.UseUSEnglishLocale = useUSEnglish;
            // The provider is assigned even when no provider attribute was present, so it may be
            // null; both operations then fall back to the locale chosen by UseUSEnglishLocale.
            ret.FormatProvider = provider;
            ret.CustomFormat = customFormat;
            return ret;
        }
    }
}
