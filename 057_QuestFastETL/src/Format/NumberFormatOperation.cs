/*
 * Formats numeric values as number, currency or percentage text through a NumberFormatInfo. The
 * provider is assigned, built by the four-argument constructor, or derived on demand from the
 * en-US or current culture. Setting FormatType picks a default specifier, and the provider is
 * written to and read back from an XML attribute next to the base attributes.
 */
namespace Quest.FastETL.Format
{
    using System;
    using System.Globalization;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using System.IO;
    using System.Xml;

    public class NumberFormatOperation : BaseFormatOperation
    {
        /// <summary>
        /// Null means no provider has been assigned, and the getter then derives one on each read.
        /// </summary>
        private NumberFormatInfo numberFormat = null;

        public override IFormatProvider FormatProvider
        {
            get
            {
                // While the field is null, each read returns a new clone without storing it, so
                // changes made to a returned object are not kept between reads.
                return numberFormat == null ? UseUSEnglishLocale ? (NumberFormatInfo)CultureInfo.CreateSpecificCulture("en-US").NumberFormat.Clone() : (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone() : numberFormat;
            }
            set
            {
                numberFormat = (NumberFormatInfo)value;
            }
        }

        public override void AddFormatInfoAttribute(XElement ret)
        {
            base.AddFormatInfoAttribute(ret);
            // A new serializer is created on every call and is not cached.
            XmlSerializer serializer = new XmlSerializer(typeof(NumberFormatInfo));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this.FormatProvider);
                ret.Add(new XAttribute("NumberFormatInfo", writer.ToString()));
            }
        }

        public static NumberFormatInfo GetNumberFormatInfoFromXML(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(NumberFormatInfo));
            using (StringReader reader = new StringReader(xml))
            {
                using (XmlReader xmlReader = new XmlTextReader(reader) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })
                {
                    return (NumberFormatInfo)serializer.Deserialize(xmlReader);
                }
            }
        }
        
        public override FormatType FormatType
        {
            get
            {
                return base.FormatType;
            }
            set
            {
                base.FormatType = value;
                // Setting FormatType overwrites FormatString with "N" for Number, "C" for Currency
                // or "P" for Percentage. Any other type keeps the current string.
                switch (this.FormatType)
                {
                    case FormatType.Number:
                        this.FormatString = string.Format("N");
                        break;
                    case FormatType.Currency:
                        this.FormatString = string.Format("C");
                        break;
                    case FormatType.Percentage:
                        this.FormatString = string.Format("P");
                        break;
                }
            }
        }


        /// <summary>
        /// Numeric specifiers are returned as they are, with no expansion into a pattern.
        /// </summary>
        public override string  GetDotNetFormatString()
        {
            return this.FormatString;
        }

        public NumberFormatOperation() { 
        }

        /// <summary>
        /// With useCurrentLocale, the current culture's own NumberFormat object is kept rather than
        /// a clone, and the other arguments are ignored. Otherwise a new NumberFormatInfo gets only
        /// these three settings, and everything else keeps its defaults.
        /// </summary>
        public NumberFormatOperation(string decimalSymbol, int percisionDigits, string groupSeparator, bool useCurrentLocale) { 
            if (useCurrentLocale) {
                this.numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            } else
            {
                this.numberFormat = new NumberFormatInfo();
                this.numberFormat.NumberDecimalSeparator = decimalSymbol;
                this.numberFormat.NumberDecimalDigits = percisionDigits;
                this.numberFormat.NumberGroupSeparator = groupSeparator;
            }
        }
    }
}
