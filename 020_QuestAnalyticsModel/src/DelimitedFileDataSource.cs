/*
 * Adds the delimiter, quote character and quote-stripping flag of a delimited text file to the
 * base DataSource settings. Each override calls the DataSource version first and then handles
 * these three fields. They are stored as attributes on the DataSource element itself rather than
 * on its File child.
 */
using System;
using System.Linq;
using System.Xml;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public class DelimitedFileDataSource : DataSource, ICloneable
    {
        /// <summary>
        /// Public fields with defaults of comma, double quote and stripping enabled. Load restores
        /// these same values when the attributes are empty.
        /// </summary>
        public Char Delimiter = ',';
        public char QuoteCharacter = '\"';
        public bool StripQuotes = true;

        /// <summary>
        /// The base constructor runs first. StartRow changes from -1 to 1 here, so GetXml writes
        /// StartRow even for a fresh instance.
        /// </summary>
        public DelimitedFileDataSource()
        {
            AllRows = true;
            IsContainsHeading = true;
            StartRow = 1;
            Name = "";
        }

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement root = base.GetXml(xDoc);

            root.setStringAttributeValue("Delimiter", Delimiter.ToString());
            root.setStringAttributeValue("QuoteCharacter", QuoteCharacter.ToString());
            root.setStringAttributeValue("StripQuotes", StripQuotes.ToString());
            return root;
        }

        public override void Load(XmlElement xml)
        {
            base.Load(xml);

            // FirstOrDefault keeps only the first character of the attribute text, so ";|" gives
            // ';'. Empty text yields '\0', which the next check replaces.
            Delimiter = xml.getStringAttributeValue("Delimiter").FirstOrDefault();
            if (Delimiter == '\0')//if Delimiter is null ---this condition is true when load occurs using old model - then we use the default value ','
            {
                Delimiter = ',';
            }

            // Same first-character rule as Delimiter, with '\0' falling back to a double quote.
            QuoteCharacter = xml.getStringAttributeValue("QuoteCharacter").FirstOrDefault();
            if (QuoteCharacter == '\0')
            {
                QuoteCharacter = '\"';//default value
            }
            // Defaults to true, the same as the field initializer.
            StripQuotes = xml.getBoolAttributeValue("StripQuotes", true);
        }

        public override void Copy(DataSource sourceDS)
        {
            base.Copy(sourceDS);

            // sourceDS is expected to be a DelimitedFileDataSource, since its three fields are
            // read directly.
            DelimitedFileDataSource sourDFDS = sourceDS as DelimitedFileDataSource;
            Delimiter = sourDFDS.Delimiter;
            QuoteCharacter = sourDFDS.QuoteCharacter;
            StripQuotes = sourDFDS.StripQuotes;
        }

        public override bool Compare(DataSource ds2)
        {
            // The extra fields are checked only when the base comparison is equal, and the first
            // mismatch ends the checks.
            bool isEqual = base.Compare(ds2);
            DelimitedFileDataSource dfds2 = ds2 as DelimitedFileDataSource;
            if (isEqual)
            {
                if (QuoteCharacter != dfds2.QuoteCharacter)
                {
                    isEqual = false;
                }
                else if (Delimiter != dfds2.Delimiter)
                {
                    isEqual = false;
                }
                else if (QueryString != dfds2.QueryString)
                {
                    isEqual = false;
                }
            }

            return isEqual;
        }

        override public object Clone()
        {
            DelimitedFileDataSource clone = new DelimitedFileDataSource();
            // MemberwiseClone copies the delimiter, quote and strip fields along with the base
            // settings, as a shallow copy.
            clone = (DelimitedFileDataSource)this.MemberwiseClone();
            return clone;
        }
    }
}
