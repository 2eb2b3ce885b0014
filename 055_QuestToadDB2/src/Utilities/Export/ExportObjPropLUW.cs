/*
 * Collects the options of a DB2 LUW export as editable properties: output type, output and message
 * file names, and file type modifiers grouped by format. The constructors derive default file
 * names from the general utility data directory. The OutputType setter rewrites the output file
 * extension whenever the type changes. PropertyFilter shows each modifier only for the matching
 * output type and for the server versions it checks, and ForceReadOnly locks options that exclude
 * each other once one of them is set. AddTableColumn fills Columns with per-column entries.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Settings.LUW;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Export
{
    public sealed class ExportObjPropLUW : DB2BaseUtilObject
    {
        /// <summary>
        /// Holds the ExportColPropLUW entries added by AddTableColumn; the public setter can
        /// replace the whole list.
        /// </summary>
        private ArrayList columns = new ArrayList();
        /// <summary>
        /// Starts as IXF. This initializer runs before either constructor body, so the
        /// schema-and-name constructor gives its output file the .ixf extension.
        /// </summary>
        private OutputTypeEnum outputType = OutputTypeEnum.IXF;

        public ExportObjPropLUW()
        {
            var oSettings = DB2Settings.Instance.LUWSettings.ExportImportSettings;

            var oGeneralSettings = DB2Settings.Instance.LUWSettings.GeneralUtilSettings;
            // No object is known here, so a {table-name.type} placeholder stands in for the name.
            // It contains no .IXF, so a later OutputType change only appends the new extension,
            // giving for example ...\{table-name.type}.del.
            OutputFile = oGeneralSettings.DataDirectory + @"\{table-name.type}";
            MessageFile = oGeneralSettings.DataDirectory + @"\Messages.txt";
        }

        [Browsable(false)]
        public ExportObjPropLUW(string objSchema, string objName) : base(objSchema, objName)
        {
            var oSettings = DB2Settings.Instance.LUWSettings.ExportImportSettings;

            var oGeneralSettings = DB2Settings.Instance.LUWSettings.GeneralUtilSettings;
            // For schema ADMIN and name EMP this yields <DataDirectory>\ADMIN.EMP.ixf, because
            // OutputType is still IXF at this point; the message file becomes
            // <DataDirectory>\ADMIN.EMP.MESSAGES.txt.
            OutputFile = oGeneralSettings.DataDirectory + @"\" + objSchema + "." + objName + "." + OutputType.ToString().ToLowerInvariant();
            MessageFile = oGeneralSettings.DataDirectory + @"\" + objSchema + "." + objName + ".MESSAGES.txt";
        }

        [Browsable(false)]
        public ArrayList Columns
        {
            get { return columns; }
            set { columns = value; }
        }

        [Browsable(false)]
        public string Query { get; set; }

        [Browsable(false)]
        public int QueryType { get; set; }


        #region properties of Export utility     

        /// <summary>
        /// The extra leading tab makes this category name sort before the File Type Modifiers
        /// categories in an ordinal comparison, because at the sixth character a tab is lower than
        /// the letter F.
        /// </summary>
        [GlobalizedCategory(" \t\t\t\t\tGeneral")]
        [GlobalizedName("Output file type")]
        [PropertyChange]
        [PropertyOrder(1)]
        public OutputTypeEnum OutputType
        {
            get { return outputType; }
            // Assigning the current type does nothing. Otherwise the setter strips the old type's
            // extension from OutputFile and appends the new one in lower case, so OutputFile must
            // be non-null whenever the type changes.
            set
            {
                int index = 0;
                string tempStr = null;

                if (outputType != value)
                {
                    // Searches an upper-cased copy, so .ixf, .IXF and .Ixf are all found, and
                    // takes the last match.
                    switch (outputType)
                    {
                        case OutputTypeEnum.DEL:
                            tempStr = OutputFile.ToUpper();
                            index = tempStr.LastIndexOf(".DEL");
                            break;

                        case OutputTypeEnum.IXF:
                            tempStr = OutputFile.ToUpper();
                            index = tempStr.LastIndexOf(".IXF");
                            break;

                        case OutputTypeEnum.WSF:
                            tempStr = OutputFile.ToUpper();
                            index = tempStr.LastIndexOf(".WSF");
                            break;
                    }

                    // Truncates only when the old extension was found after the first character;
                    // with no match (-1) the whole name is kept. For example,
                    // C:\data\ADMIN.EMP.ixf going from IXF to DEL becomes C:\data\ADMIN.EMP and
                    // then C:\data\ADMIN.EMP.del.
                    if (index > 0)
                    {
                        OutputFile = OutputFile.Substring(0, index);
                    }

                    // The field must change before the append, because the appended extension is
                    // read from outputType.
                    outputType = value;
                    OutputFile = OutputFile + "." + outputType.ToString().ToLowerInvariant();
                }
            }
        }

        [Editor(typeof(FilteredFileNameEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" \t\t\t\t\tGeneral")]
        [GlobalizedName("Output file")]
        [PropertyChange]
        [PropertyOrder(2)]
        public string OutputFile { get; set; }

        [Editor(typeof(FilteredFileNameEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" \t\t\t\t\tGeneral")]
        [GlobalizedName("Message file")]
        [PropertyOrder(3)]
        public string MessageFile { get; set; }

        #region File Type Modifiers (Common)

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Common)")]
        [GlobalizedName("Write LOBS to a file")]
        [PropertyChange]
        [PropertyOrder(1)]
        public bool LobsInFile { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Common)")]
        [GlobalizedName("Write each QDM to a separate file")]
        [PropertyOrder(2)]
        public bool XmlInSepFiles { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Common)")]
        [GlobalizedName("Write each LOB to a separate file")]
        [PropertyOrder(3)]
        public bool LobsInSepFiles { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Common)")]
        [GlobalizedName("Write QDM without XML tag")]
        [PropertyOrder(4)]
        public bool XmlNoDeclaration { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Common)")]
        [GlobalizedName("Character codepage for writing QDM")]
        [PropertyChange]
        [PropertyOrder(5)]
        public bool XmlChar { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Common)")]
        [GlobalizedName("Graphic codepage for writing QDM")]
        [PropertyChange]
        [PropertyOrder(6)]
        public bool XmlGraphic { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Common)")]
        [GlobalizedName("Include hidden columns")]
        [PropertyChange]
        [PropertyOrder(6)]
        public bool IncludeHiddenColumns { get; set; }

        #endregion

        #region File Type Modifiers (Delimited)   

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Delimited)")]
        [GlobalizedName("String delimiter")]
        [PropertyChange]
        [PropertyOrder(1)]
        public char CharDel { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Delimited)")]
        [GlobalizedName("Codepage")]
        [PropertyChange]
        [PropertyOrder(2)]
        public string CodePageDel { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Delimited)")]
        [GlobalizedName("Column delimiter")]
        [PropertyChange]
        [PropertyOrder(3)]
        public char ColDel { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Delimited)")]
        [GlobalizedName("Export date values in ISO format")]
        [PropertyChange]
        [PropertyOrder(4)]
        public string DatesISO { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Delimited)")]
        [GlobalizedName("Prefix positive decimal values with blank ")]
        [PropertyChange]
        [PropertyOrder(5)]
        public bool DecPlusBlank { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Delimited)")]
        [GlobalizedName("Decimal point")]
        [PropertyChange]
        [PropertyOrder(6)]
        public char DecPt { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Delimited)")]
        [GlobalizedName("DATALINK delimiter")]
        [PropertyChange]
        [PropertyOrder(7)]
        public char DlDel { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Delimited)")]
        [GlobalizedName("No character delimiters")]
        [PropertyChange]
        [PropertyOrder(8)]
        public bool NoCharDel { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Delimited)")]
        [GlobalizedName("Ignore double characters delimiters")]
        [PropertyChange]
        [PropertyOrder(9)]
        public bool NoDoubleDel { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Delimited)")]
        [GlobalizedName("Strip leading zeroes")]
        [PropertyChange]
        [PropertyOrder(10)]
        public bool StripLZeros { get; set; }

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Delimited)")]
        [GlobalizedName("Timestamp")]
        [PropertyChange]
        [PropertyOrder(11)]
        public string TimestampFormat { get; set; }

        #endregion

        #region File Type Modifiers (Worksheet)

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (Worksheet)")]
        [GlobalizedName("Compatibility")]
        [PropertyChange]
        [PropertyOrder(1)]
        public CompatibilityEnum Compatibility { get; set; }

        #endregion

        #region File Type Modifiers (IXF)

        [GlobalizedCategory(" \t\t\t\tFile Type Modifiers (IXF)")]
        [GlobalizedName("Codepage")]
        [PropertyChange]
        [PropertyOrder(1)]
        public string CodePageIXF { get; set; }
        #endregion

        /// <summary>
        /// Choices for the worksheet Compatibility option. The member zero has a blank display name
        /// and is also the value an unset Compatibility property holds.
        /// </summary>
        public enum CompatibilityEnum
        {
            [GlobalizedName(" ")]
            zero = 0,
            [GlobalizedName("Lotus 1-2-3 Rel 1/1a")]
            one = 1,
            [GlobalizedName("Lotus Symphony Rel 1.0")]
            two = 2,
            [GlobalizedName("Lotus 1-2-3 Ver 2 or Lotus Symphony Rel 1.1")]
            three = 3,
            [GlobalizedName("DBCS")]
            four = 4
        }

        /// <summary>
        /// Member names are lower-cased to form the output file extension; for example, DEL gives
        /// .del. The OutputType setter's switch handles all three members.
        /// </summary>
        public enum OutputTypeEnum
        {
            [GlobalizedName("Delimited ASCII format")]DEL = 0,
            [GlobalizedName("Work sheet format")]WSF = 1,
            [GlobalizedName("IXF")]IXF = 2
        }

        #endregion

        /// <summary>
        /// Creates a column entry for this object's Schema and Name, appends it to Columns and
        /// marks it selected. Names are not checked, so adding the same column twice gives two
        /// entries.
        /// </summary>
        public void AddTableColumn(string colName, string colRename, string colDatatype)
        {
            var oColProp = new ExportColPropLUW(this.Schema, this.Name);
            oColProp.ColName = colName;
            oColProp.ColRename = colRename;
            oColProp.ColDatatype = colDatatype;
            Columns.Add(oColProp);
            oColProp.Selected = true;
        }

        /// <summary>
        /// Decides visibility by property name from the server version and the current OutputType.
        /// Names not listed, such as OutputFile and MessageFile, are always shown.
        /// </summary>
        private bool PropertyFilter(string name)
        {
            switch (name)
            {
                case "IncludeHiddenColumns":
                    // Shown from version 9.7 onward. For example, 9.7 and 10.1 pass, 9.5 fails the
                    // minor check, and 8.x fails both checks.
                    if (Connection.Version.Major > 9 || (Connection.Version.Major == 9 && Connection.Version.Minor >= 7))
                        return true;
                    return false;
                case "LobsInFile":
                    return true;
                case "XmlInSepFiles":
                case "LobsInSepFiles":
                case "XmlNoDeclaration":
                case "XmlChar":
                case "XmlGraphic":
                    if (Connection.Version.Major >= 9)
                        return true;
                    return false;
                case "DatesISO":
                case "DlDel":
                    // Shown only for servers up to major version 8 and only with DEL output, so
                    // these stay hidden for a 9.x server even when the output is DEL.
                    return (Connection.Version.Major <= 8 && OutputType == OutputTypeEnum.DEL);
                case "CharDel":
                case "CodePageDel":
                case "ColDel":
                case "DecPlusBlank":
                case "DecPt":
                case "NoCharDel":
                case "NoDoubleDel":
                case "StripLZeros":
                case "TimestampFormat":
                    // The delimited-format modifiers appear only with DEL output. Switching
                    // OutputType to IXF or WSF hides them but keeps whatever values they already
                    // hold.
                    return (OutputType == OutputTypeEnum.DEL);
                case "CodePageIXF":
                    return (OutputType == OutputTypeEnum.IXF);
                case "Compatibility":
                    return (OutputType == OutputTypeEnum.WSF);
            }
            return true;
        }
        /// <summary>
        /// Applies the name-based rules above to each property descriptor.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return PropertyFilter(oProp.Name);
        }
        /// <summary>
        /// Once one option of a conflicting pair is set, the other becomes read-only. The pairs are
        /// LobsInFile against a non-empty CodePageDel or CodePageIXF, NoCharDel against NoDoubleDel
        /// or a nonzero CharDel, and XmlChar against XmlGraphic. A null or empty codepage, and a
        /// CharDel of (char)0, count as unset. Anything not locked here falls through to the base
        /// rule.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "LobsInFile":
                    if (CodePageDel != null && CodePageDel.Length > 0)
                        return true;

                    if (CodePageIXF != null && CodePageIXF.Length > 0)
                        return true;
                    break;

                case "CodePageDel":
                    if (LobsInFile)
                        return true;
                    break;

                case "CodePageIXF":
                    if (LobsInFile)
                        return true;
                    break;

                case "NoCharDel":
                    // NoCharDel is locked by either NoDoubleDel or an explicit CharDel, while each
                    // of those two is locked only by NoCharDel.
                    if (NoDoubleDel || CharDel != (char)0)
                        return true;
                    break;

                case "NoDoubleDel":
                    if (NoCharDel)
                        return true;
                    break;

                case "CharDel":
                    if (NoCharDel)
                        return true;
                    break;

                case "XmlChar":
                    if (XmlGraphic)
                        return true;
                    break;

                case "XmlGraphic":
                    if (XmlChar)
                        return true;
                    break;
            }

            return base.ForceReadOnly(oProp);
        }
    }
}
