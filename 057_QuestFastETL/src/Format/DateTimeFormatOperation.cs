/*
 * Formats date, time and date-time values through a DateTimeFormatInfo that is either assigned,
 * for example after being read back from XML, or built on first use from the en-US or current
 * culture. Setting FormatType picks a default standard specifier, and GetDotNetFormatString
 * expands such a specifier into the provider's full pattern. AddFormatInfoAttribute writes the
 * provider into an XML attribute and GetDateTimeFormatInfoFromXML reads it back, both through one
 * serializer shared by all instances.
 */
namespace Quest.FastETL.Format
{
    using System;
    using System.Globalization;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using System.IO;
    using System.Xml;

    public class DateTimeFormatOperation : BaseFormatOperation
    {
        /// <summary>
        /// Stays null until FormatProvider is first read or assigned. Once built it is reused, so
        /// later changes to UseUSEnglishLocale do not affect it.
        /// </summary>
        private DateTimeFormatInfo dateTimeFormatInfo = null;

        /// <summary>
        /// Created once by GetSerializer and then shared by every instance for both writing and
        /// reading.
        /// </summary>
        private static XmlSerializer cachedSerializer = null;

        public override IFormatProvider FormatProvider
        {
            get
            {
                if (dateTimeFormatInfo == null)
                {
                    // Clones the format data so that edits to the returned object leave the
                    // culture's own data untouched.
                    dateTimeFormatInfo = UseUSEnglishLocale ? (DateTimeFormatInfo)CultureInfo.CreateSpecificCulture("en-US").DateTimeFormat.Clone() : (DateTimeFormatInfo)CultureInfo.CurrentCulture.DateTimeFormat.Clone();
                }
                return dateTimeFormatInfo;
            }
            set
            {
                // A value that is not a DateTimeFormatInfo throws InvalidCastException. Null
                // clears the field, so the next read builds a fresh provider; this happens when
                // GetFormatInfoFromXML finds no DateTimeFormatInfo attribute.
                dateTimeFormatInfo = (DateTimeFormatInfo)value;
            }
        }

        protected static XmlSerializer GetSerializer() 
        {
            if (cachedSerializer == null)
            {
                // GregorianCalendar is passed as an extra known type so the serializer can handle
                // the format info's Calendar property.
                Type[] xmlTypes = { typeof(GregorianCalendar) };
                cachedSerializer = new XmlSerializer(typeof(DateTimeFormatInfo), xmlTypes);
            }
            return cachedSerializer;
        }

        public override void AddFormatInfoAttribute(XElement ret)
        {
            base.AddFormatInfoAttribute(ret);
            XmlSerializer serializer = GetSerializer();
            using (StringWriter writer = new StringWriter())
            {
                // Reading FormatProvider here builds the provider if it does not exist yet, so the
                // attribute is always written.
                serializer.Serialize(writer, this.FormatProvider);
                ret.Add(new XAttribute("DateTimeFormatInfo",writer.ToString()));
            }
            
        }

        public static DateTimeFormatInfo GetDateTimeFormatInfoFromXML(string xml) 
        {
            XmlSerializer serializer = GetSerializer();
            using (StringReader reader = new StringReader(xml))
            {
                // DTDs are refused and no resolver is set, so reading the text pulls in no
                // external resources.
                using (XmlReader xmlReader = new XmlTextReader(reader) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })
                {
                    return (DateTimeFormatInfo)serializer.Deserialize(xmlReader);
                }
            }
        }

        /// <summary>
        /// Overrides the format phrovider to setup the format string to FormatString
        /// </summary>
        public override FormatType FormatType
        {
            get
            {
                return base.FormatType;
            }
            set
            {
                base.FormatType = value;
                // Setting FormatType overwrites FormatString with a default: "d" for DateOnly, "T"
                // for TimeOnly and "G" for DateTime. A caller that wants another string must set
                // FormatString afterwards, which is the order the factory uses.
                switch (this.FormatType)
                {
                    case FormatType.DateOnly:
                        this.FormatString = string.Format("d");
                        break;
                    case FormatType.TimeOnly:
                        this.FormatString = string.Format("T");
                        break;
                    case FormatType.DateTime:
                        this.FormatString = string.Format("G");
                        break;
                }
            }
        }

        public override string GetFormatedString(object obj) {
            // A TimeSpan is added to today's date so that time patterns can be applied, and only
            // the time part is printed. For example, 1.02:00:00 prints as "2:00:00 AM" with the
            // en-US "T" pattern. Every other value goes to the base formatting.
            if (obj != null && this.FormatType == FormatType.TimeOnly && obj is TimeSpan) {
                DateTimeFormatInfo dateTimeFormatInfo = (DateTimeFormatInfo)this.FormatProvider;
                switch (this.FormatString) { 
                    case "T":
                        // The provider is read through FormatProvider, so it is built first if
                        // it has not been set or read beforehand.
                        return (DateTime.Today + ((TimeSpan)obj)).ToString(dateTimeFormatInfo.LongTimePattern, dateTimeFormatInfo);
                    case "t":
                        return (DateTime.Today + ((TimeSpan)obj)).ToString(dateTimeFormatInfo.ShortTimePattern, dateTimeFormatInfo);
                    default:
                        return (DateTime.Today + ((TimeSpan)obj)).ToString(this.FormatString, dateTimeFormatInfo);
                }
            }
            return base.GetFormatedString(obj);
        }

        /// <summary>
        /// Converts the format string into the collpased format string
        /// </summary>
        public override string GetDotNetFormatString()
        {
            // Expands a one-letter standard specifier into the provider's pattern for the current
            // FormatType; for example, "G" with en-US gives "M/d/yyyy h:mm:ss tt". Letters that do
            // not belong to the type, and custom strings, are returned unchanged.
            DateTimeFormatInfo dateTimeFormatInfo = (DateTimeFormatInfo)this.FormatProvider;
            switch (this.FormatType)
            {
                case FormatType.DateOnly:
                    switch (this.FormatString)
                    {
                        case "D":
                            return dateTimeFormatInfo.LongDatePattern;
                        case "d":
                            return dateTimeFormatInfo.ShortDatePattern;
                        case "M":
                        case "m":
                            return dateTimeFormatInfo.MonthDayPattern;
                        case "Y":
                        case "y":
                            return dateTimeFormatInfo.YearMonthPattern;
                        default:
                            return this.FormatString;
                    }
                case FormatType.TimeOnly:
                    switch (this.FormatString)
                    {
                        case "t":
                            return dateTimeFormatInfo.ShortTimePattern;
                        case "T":
                            return dateTimeFormatInfo.LongTimePattern;
                        default:
                            return this.FormatString;
                    }
                case FormatType.DateTime:
                    switch (this.FormatString)
                    {
                        case "F":
                            return dateTimeFormatInfo.LongDatePattern + " " + dateTimeFormatInfo.LongTimePattern;
                        case "f":
                            return dateTimeFormatInfo.LongDatePattern + " " + dateTimeFormatInfo.ShortTimePattern;
                        case "G":
                            return dateTimeFormatInfo.ShortDatePattern + " " + dateTimeFormatInfo.LongTimePattern;
                        case "g":
                            return dateTimeFormatInfo.ShortDatePattern + " " + dateTimeFormatInfo.ShortTimePattern;
                        case "s":
                            return dateTimeFormatInfo.SortableDateTimePattern;
                        case "U":
                            return dateTimeFormatInfo.FullDateTimePattern;
                        case "u":
                            return dateTimeFormatInfo.UniversalSortableDateTimePattern;
                        default:
                            return this.FormatString;
                    }
                default:
                    return this.FormatString;
            }
        }
    }
}
