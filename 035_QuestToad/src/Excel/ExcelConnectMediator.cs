/*
 * Holds the settings for an Excel connection on top of the ODBC connection settings: import mode,
 * automatic range creation, hidden range names and a read-only flag. The constructor sets their
 * defaults. GenerateXmlDocument and InitFromXmlDocument extend the base XML form with one element
 * per setting, so the two must use the same element names. IsEqualInternal and CopyInternal also
 * involve the base class and then handle the Excel settings. Both cast their argument to this
 * type.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Quest.Toad.Util;
using System.IO;

namespace Quest.Toad.Excel
{
    public sealed class ExcelConnectMediator : Odbc.OdbcConnectMediator
    {
        /// <summary>
        /// Cache for DescriptionLong. An empty value means it has not been worked out yet.
        /// </summary>
        string descriptionLong = string.Empty;

        public ExcelConnectMediator()
        {
            // Defaults for a new mediator. InitFromXmlDocument only overwrites settings whose
            // elements it finds, so these remain for older saved documents.
            ImportMode = true;
            AutoCreateRanges = true;
            HiddenRanges = new List<string>();
            ReadOnly = true;
        }

        public override string ProviderType
        {
            get
            {
                return "Excel";
            }
        }

        public override bool UsesPassword
        {
            get
            {
                return false;
            }
        }

        public bool ImportMode { get; set; }
        public bool AutoCreateRanges { get; set; }
        public List<string> HiddenRanges { get; set; }

        public bool ReadOnly { get; set; }

        public override string DescriptionLong
        {
            get
            {
                // Worked out from DataSourceName on first read: "C:\data\sales.xlsx" gives
                // "sales". A null or empty DataSourceName leaves the cache empty, so the next read
                // tries again.
                if (string.IsNullOrEmpty(descriptionLong))
                {
                    descriptionLong = DataSourceName;
                    if (!String.IsNullOrEmpty(descriptionLong))
                    {
                        descriptionLong = Path.GetFileNameWithoutExtension(descriptionLong);
                    }
                }

                return descriptionLong;
            }
        }

        /// <summary>
        /// Reports the base ODBC mediator type, not this class.
        /// </summary>
        public override Type GetInternalType() { return typeof(Odbc.OdbcConnectMediator); }

        protected override XmlDocument GenerateXmlDocument()
        {
            var doc = base.GenerateXmlDocument();
            // Booleans are written as "True" or "False", which Boolean.Parse reads back in
            // InitFromXmlDocument.
            XmlUtil.SetElement(doc.DocumentElement, "ImportMode", ImportMode.ToString());
            XmlUtil.SetElement(doc.DocumentElement, "AutoCreateRanges", AutoCreateRanges.ToString());
            // Stored as one comma-joined string: ["A","B"] becomes "A,B", and an empty list
            // becomes "".
            XmlUtil.SetElement(doc.DocumentElement, "HiddenRanges", string.Join(",", HiddenRanges.ToArray()));
            XmlUtil.SetElement(doc.DocumentElement, "ReadOnly", ReadOnly.ToString());

            return doc;
        }

        protected override void InitFromXmlDocument(XmlDocument doc)
        {
            base.InitFromXmlDocument(doc);
            string value = null;
            // The XPath "//ImportMode" matches the element anywhere in the document. If it is not
            // found, the current value stays. Boolean.Parse throws on anything other than true or
            // false.
            var found = XmlUtil.TryGetElement(doc, "//ImportMode", ref value);
            if(found)
            {
                ImportMode = Boolean.Parse(value);
            }
            found = XmlUtil.TryGetElement(doc, "//AutoCreateRanges", ref value);
            if(found)
            {
                AutoCreateRanges = Boolean.Parse(value);
            }
            found = XmlUtil.TryGetElement(doc, "//HiddenRanges", ref value);
            // An empty stored value is skipped, so loading it does not clear a list that already
            // holds names.
            if(found && ! string.IsNullOrEmpty(value))
            {
                // Cleared first so the loaded names replace the list instead of being appended to
                // it.
                HiddenRanges.Clear();
                HiddenRanges.AddRange(value.Split(','));
            }
            found = XmlUtil.TryGetElement(doc, "//ReadOnly", ref value);
            if (found)
            {
                ReadOnly = Boolean.Parse(value);
            }
        }

        protected override bool IsEqualInternal(ConnectionManager.ConnectMediator mediator)
        {
            // The cast throws InvalidCastException if the mediator is of another type.
            ExcelConnectMediator other = (ExcelConnectMediator)mediator;
            bool equalHiddenRanges = true;
            // Hidden ranges are compared position by position, so the same names in a different
            // order count as unequal.
            if (other.HiddenRanges.Count == 0 && HiddenRanges.Count == 0)
            {
                equalHiddenRanges = true;
            }
            else if (other.HiddenRanges.Count != HiddenRanges.Count)
            {
                equalHiddenRanges = false;
            }
            else
            {
                for (int i = 0; i < other.HiddenRanges.Count; i++)
                {
                    if (!other.HiddenRanges[i].Equals(HiddenRanges[i]))
                    {
                        equalHiddenRanges = false;
                        break;
                    }
                }
            }
            bool baseEqual = base.IsEqualInternal(mediator);

            // IncludeSystemTables comes from the base class but is also compared here.
            bool excelEqual = other.ImportMode.Equals(ImportMode)
                && other.AutoCreateRanges.Equals(AutoCreateRanges)
                && other.ReadOnly.Equals(ReadOnly)
                && other.IncludeSystemTables.Equals(IncludeSystemTables);

            return baseEqual && equalHiddenRanges && excelEqual;
        }

        protected override void CopyInternal(ConnectionManager.ConnectMediator source)
        {
            // Same cast as in IsEqualInternal. A mediator of another type throws before anything
            // is copied.
            ExcelConnectMediator mediator = (ExcelConnectMediator)source;
            base.CopyInternal(source);
            ImportMode = mediator.ImportMode;
            AutoCreateRanges = mediator.AutoCreateRanges;
            IncludeSystemTables = mediator.IncludeSystemTables;
            // The list is copied, not shared, so later changes to either mediator's
            // hidden ranges do not show in the other.
            HiddenRanges = new List<string>(mediator.HiddenRanges);
            ReadOnly = mediator.ReadOnly;
        }
    }
}
