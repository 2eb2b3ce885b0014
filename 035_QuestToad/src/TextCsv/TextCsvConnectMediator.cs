/*
 * Holds the settings for an ODBC connection to a folder of delimited text files: the delimiter
 * kind, a custom delimiter string used only when the kind is Customer, and whether the first row
 * holds column names. The XML save and load, equality check and copy each call the base mediator
 * and then handle these three values. CreateSchemaFile lists the files in the data source's folder
 * that match each extension in FileExtensions. It writes a Schema.ini there with one section per
 * file, giving its format, its header setting and, for files reported as Unicode, its character
 * set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Editor;
using Quest.Toad.Odbc;
using Quest.Toad.Util;

namespace Quest.Toad.TextCsv
{
    public sealed class TextCsvConnectMediator : OdbcConnectMediator
    {
        /// <summary>
        /// Comma-separated list used in two ways: GetFiles splits it into the search patterns
        /// "*.csv", "*.tab" and "*.txt", and TextCsvProvider.ConnectString passes it unchanged as
        /// the Extensions value of the connect string.
        /// </summary>
        internal static string FileExtensions = "csv,tab,txt";

        /// <summary>
        /// Cache for DescriptionLong; empty until a read finds a non-empty DataSourceName.
        /// </summary>
        string descriptionLong = String.Empty;
        public TextCsvConnectMediator()
        {
            ReadOnly = true;
        }

        public override string ProviderType
        {
            get { return "TextCsv"; }
        }

        public override bool UsesPassword
        {
            get { return false; }
        }

        public bool ReadOnly { get; set; }

        public override string DescriptionLong
        {
            get
            {
                // Computed on the first read where DataSourceName is non-empty and then kept. For
                // example, "C:\data\sales.csv" gives "sales". While DataSourceName is empty the
                // result stays empty and is tried again on the next read.
                if (String.IsNullOrEmpty(this.descriptionLong))
                {
                    this.descriptionLong = this.DataSourceName;
                    if (!String.IsNullOrEmpty(this.descriptionLong))
                    { 
                        this.descriptionLong = Path.GetFileNameWithoutExtension(this.descriptionLong);
                    }
                }
                return this.descriptionLong;
            }
        }

        public CsvDelimiter Delimeter { get; set; }

        public String CustomerDelimeter { get; set; }

        public Boolean ColNameHeader { get; set; }

        public override Type GetInternalType()
        {
            return typeof(TextCsvConnectMediator);
        }

        protected override Boolean CanConnectInternal
        {
            get
            {
                var baseConnect = base.CanConnectInternal;
                // A Customer delimiter needs non-empty text; every other kind passes. For example,
                // Customer with "" fails, Customer with ";" passes, and Tab always passes.
                var delimConnect = (this.Delimeter == CsvDelimiter.Customer && !String.IsNullOrEmpty(this.CustomerDelimeter)) ||
                                   this.Delimeter != CsvDelimiter.Customer;
                return baseConnect && delimConnect;
            }
        }

#region ConnectMediatorOverrides
        protected override XmlDocument GenerateXmlDocument()
        {
            XmlDocument doc = base.GenerateXmlDocument();
            // The enum is stored by name, for example "Tab". The CustomerDelimeter element is
            // written only for Customer, so loading must not expect it otherwise.
            XmlUtil.SetElement(doc.DocumentElement, "Delimeter", this.Delimeter.ToString());
            if (this.Delimeter == CsvDelimiter.Customer)
            {
                XmlUtil.SetElement(doc.DocumentElement, "CustomerDelimeter", this.CustomerDelimeter);
            }
            XmlUtil.SetElement(doc.DocumentElement, "ColNameHeader", this.ColNameHeader.ToString());

            return doc;
        }

        protected override void InitFromXmlDocument(XmlDocument doc)
        {
            base.InitFromXmlDocument(doc);
            string s = null;
            // The XPath "//Delimeter" matches the element at any depth. If it is missing or does
            // not parse (names are matched ignoring case), Delimeter keeps its current value.
            bool foundNode = XmlUtil.TryGetElement(doc, "//Delimeter", ref s);
            CsvDelimiter delim;
            if (foundNode && Enum.TryParse(s, true, out delim))
            {
                this.Delimeter = delim;
            }

            // Cleared before reading, so a value from an earlier load or copy does not survive
            // when the document has a non-Customer kind or an empty custom delimiter.
            this.CustomerDelimeter = null;
            if (this.Delimeter == CsvDelimiter.Customer)
            {
                foundNode = XmlUtil.TryGetElement(doc, "//CustomerDelimeter", ref s);
                if (foundNode && !String.IsNullOrEmpty(s))
                {
                    this.CustomerDelimeter = s;
                }
            }

            foundNode = XmlUtil.TryGetElement(doc, "//ColNameHeader", ref s);
            // Boolean.Parse accepts only "True" or "False" (case-insensitive) and throws on other
            // text. GenerateXmlDocument writes exactly these through bool.ToString.
            if (foundNode) 
                this.ColNameHeader = Boolean.Parse(s);
        }

        protected override bool IsEqualInternal(ConnectMediator mediator)
        {
            bool ret = base.IsEqualInternal(mediator);
            var other = mediator as TextCsvConnectMediator;
            // The custom delimiter strings are compared only when both sides use Customer, so
            // stale strings on other kinds do not affect equality. A null or other mediator type
            // gives false.
            ret = ret && other != null &&
                  this.Delimeter == other.Delimeter &&
                  (this.Delimeter != CsvDelimiter.Customer || String.Equals(this.CustomerDelimeter, other.CustomerDelimeter)) &&
                  this.ColNameHeader == other.ColNameHeader;

            return ret;
        }

        protected override void CopyInternal(ConnectMediator source)
        {
            // Throws InvalidCastException if the source is not a TextCsvConnectMediator. The three
            // CSV settings are copied before the base fields.
            var textCsvSource = (TextCsvConnectMediator)(object)source;
            this.Delimeter = textCsvSource.Delimeter;
            this.CustomerDelimeter = textCsvSource.CustomerDelimeter;
            this.ColNameHeader = textCsvSource.ColNameHeader;
            base.CopyInternal(source);
        }
#endregion ConnectMediatorOverrides

        public void CreateSchemaFile()
        {
            var files = this.GetFiles();
            var content = new System.Text.StringBuilder();
            foreach (var fileName in files)
            {
                var file = Path.GetFileName(fileName);
                content.AppendFormat("[{0}]", file);
                content.AppendLine();
                string delim = null;
                // Maps the delimiter to a Schema.ini Format line. For example, Customer with "|"
                // gives "Format=Delimited(|)". Any other enum value leaves delim null, and
                // AppendLine then writes an empty line.
                switch (this.Delimeter)
                {
                    case CsvDelimiter.Comma:
                        delim = "Format=CSVDelimited";
                        break;
                    case CsvDelimiter.Tab:
                        delim = "Format=TabDelimited";
                        break;
                    case CsvDelimiter.Customer:
                        delim = String.Format("Format=Delimited({0})",this.CustomerDelimeter);
                        break;
                }
                content.AppendLine(delim);

                if (this.ColNameHeader)
                {
                    content.AppendLine("ColNameHeader=True");
                }
                else
                {
                    content.AppendLine("ColNameHeader=False");
                }
                var encoding = EditorControl.FileEncoding(fileName);
                // The CharacterSet line is added only when the reported encoding name equals
                // "UNICODE", ignoring case. Other encodings get no CharacterSet entry.
                if (encoding.EncodingName.Equals("UNICODE", StringComparison.InvariantCultureIgnoreCase))
                {
                    content.AppendLine("CharacterSet=UNICODE");
                }

                content.AppendLine();
            }

            // The file is written only when DataSourceName yields a directory. File.WriteAllText
            // replaces any Schema.ini already in that folder.
            if (!String.IsNullOrEmpty(this.DataSourceName))
            {
                var dir = Path.GetDirectoryName(this.DataSourceName);
                if (!String.IsNullOrEmpty(dir))
                {
                    var destFile = Path.Combine(dir, "Schema.ini");
                    File.WriteAllText(destFile, content.ToString());
                }
            }
        }

        /// <summary>
        /// Collects matches extension by extension, in the order listed in FileExtensions.
        /// </summary>
        IEnumerable<string> GetFiles()
        {
            var ret = new List<String>();
            var exts = FileExtensions.Split(',');
            foreach (var ext in exts)
            {
                ret.AddRange(this.GetFiles(ext));
            }
            return ret;
        }

        string[] GetFiles(string ext)
        {
            // Searches only the top level of the folder holding the data source file, not its
            // subfolders.
            var dir = Path.GetDirectoryName(this.DataSourceName);
            var searchStr = String.Format("*.{0}", ext);
            return Directory.GetFiles(dir, searchStr);
        }
    }
}
