/*
 * Holds the options for importing data into a DB2 LUW table and exposes them as editable
 * properties, with PropertyFilter deciding which are offered and ForceReadOnly locking the
 * new-table name. The schema-and-name constructor seeds the source and message file paths from the
 * configured data directory, and AddTableColumn fills the Columns list with column entries. The
 * LOB and XML options form a chain: clearing LXUseDefault reveals a file-type choice, and that
 * type then decides which location, schema-validation and parsing options appear. A modal
 * file-picking editor serves both path properties, and a small export column type carries a name,
 * a rename and a data type.
 */
#region Auto generated code using T4\STOne\CodeGeneration.TT
using System.Collections;
using System.ComponentModel;
using Quest.Toad.DB2.Settings.LUW;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.DB2Specific;
using System.Drawing.Design;
using Quest.Toad.GlobalizedProperties;
using System.IO;

namespace Quest.Toad.DB2.Utilities.Import
{
	/// <summary>
	/// Import settings for one table, identified by the schema and name passed to the base
	/// constructor; column entries and every visibility rule below use that pair and this object's
	/// current option values.
	/// </summary>
	public class ImportObjPropLUW : DB2BaseUtilObject
    {
        #region Fields
        /// <summary>
        /// Starts as IXF, which matches the .ixf extension the constructor puts on the default
        /// source path.
        /// </summary>
        private ImpFileTypeEnum impFileType = ImpFileTypeEnum.IXF;
        /// <summary>
        /// Backs XParseData; PropertyFilter reads this field directly when deciding whether
        /// XWhiteSpace is offered.
        /// </summary>
        private bool xParseData;
        #endregion Fields

        #region	Constructors
        /// <summary>
        /// Reads no settings, so both paths keep their C:\temp initial values.
        /// </summary>
        public ImportObjPropLUW() { }

        [Browsable(false)]
		public ImportObjPropLUW(string objSchema, string objName) : base(objSchema, objName)
        {
            ExportImportSettingsLUW objImportSettings = DB2Settings.Instance.LUWSettings.ExportImportSettings;  // get the DB2 settings for import from the configuration file
            GeneralUtilSettingsLUW objGeneralSettings = DB2Settings.Instance.LUWSettings.GeneralUtilSettings;
            // The extension is fixed at .ixf whatever ImpFileType holds; for example a data
            // directory D:\data, schema S and name T give D:\data\S.T.ixf here and D:\data\S.T.txt
            // for the message file.
            ImportFilePath = objGeneralSettings.DataDirectory + "\\" + this.Schema + "." + this.Name + ".ixf";
            MessageFilePath = objGeneralSettings.DataDirectory + "\\" + this.Schema + "." + this.Name + ".txt";
        }
        #endregion Constructors
		
        #region Properties
        /// <summary>
        /// Holds the ImportColPropLUW entries that AddTableColumn creates; the list is untyped, so
        /// anything assigned through the setter is kept as it is.
        /// </summary>
        ArrayList columns = new ArrayList();

        [Browsable(false)]
        public ArrayList Columns
        {
            set { columns = value; }
            get { return columns; }
        }

        /// <summary>
        /// INSERT by default, so NewTableName starts read-only until the mode is switched to
        /// CREATE.
        /// </summary>
        private ImpModeEnum importMode = ImpModeEnum.INSERT;

        [Browsable(false)]
        [PropertyChange(true)]
        public ImpFileTypeEnum ImpFileType 
        {
            get { return impFileType; }
            set { impFileType = value; }
        }

        string importFilepath = @"C:\temp";

        /// <summary>
        /// Both path properties open FilteredFileNameEditor, which offers the DB2 data-file
        /// extensions and falls back to the current value when the dialog is cancelled.
        /// </summary>
        [Editor(typeof(FilteredFileNameEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" Source and Message Files")]
        [GlobalizedName("Source file ")]
        public string ImportFilePath
        {
            set { importFilepath = value; }
            get { return importFilepath; }
        }

        string messageFilePath = @"C:\temp";

        [Editor(typeof(FilteredFileNameEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" Source and Message Files")]
        [GlobalizedName("Message file ")]
        public string MessageFilePath
        {
            set { messageFilePath = value; }
            get { return messageFilePath; }
        }


        [Browsable(false)]
        [PropertyChange(true)]
        public ImpModeEnum ImportMode
        {
            set { importMode = value; }
            get { return importMode; }
        }

        /// <summary>
        /// The first member, X, is the zero value and therefore the default of any field of this
        /// type.
        /// </summary>
        public enum ColIdentityEnum
        {
            [GlobalizedNameAttribute("None exist in target table")]X,
            [GlobalizedNameAttribute("Ignore input data")]IDENTITYIGNORE,
            [GlobalizedNameAttribute("Missing input data")]IDENTITYMISSING,
            // names the DB2 plug-in uses
            Default,
        }

        public enum ImpFileTypeEnum
        {
            [GlobalizedNameAttribute("IXF")]IXF,
            [GlobalizedNameAttribute("Delimited ASCII format")]DEL,
            [GlobalizedNameAttribute("Non-delimited ASCII format")]ASC,
            [GlobalizedNameAttribute("Work sheet format")]WSF,
        }

        public enum ImpModeEnum
        {
            [GlobalizedNameAttribute("Create")]CREATE,
            [GlobalizedNameAttribute("Insert")]INSERT,
            [GlobalizedNameAttribute("Insert update")]INSERT_UPDATE,
            [GlobalizedNameAttribute("Replace")]REPLACE,
            [GlobalizedNameAttribute("Replace create")]REPLACE_CREATE,
        }
        

        /// <summary>
        /// PropertyFilter compares LXFileType.ToString() against the strings "XML", "LOB" and
        /// "BOTH", so renaming a member here changes which dependent options are shown.
        /// </summary>
        public enum LXFileTypeEnum
        {
            [GlobalizedNameAttribute("XML")]XML,
            [GlobalizedNameAttribute("LOB")]LOB,
            [GlobalizedNameAttribute("Both")]BOTH
        }

        #region "GRANT LABEL"
        //"GRANT LABEL" PROPERTIES
        //#SECLABELCHARS: boolean: {Y|N}
        // Describes the type of inputs in indicated labels contain SQL-encoded security labels in a base64 encoding.
        //#SECLABELNAMES: boolean: {Y|N}
        // Indicates whether the column contents represent security labels in a character string format. True (Y) , False(N)

        public enum SecurityLabelEnum
        {
            /// <summary>
            /// X is the zero value, so an unset label choice means the default encoded format.
            /// </summary>
            [GlobalizedNameAttribute("Default encoded numeric format")]X,
            [GlobalizedNameAttribute("Indicated by string format ")]SECLABELCHAR,
            [GlobalizedNameAttribute("Indicated by name")]SECLABELNAME
        }
        #endregion "GRANT LABEL"

        #region "LOB & XML" Function/Setter/Getter

        /// <summary>
        /// LOB by default, so once LXUseDefault is cleared the LOB location is offered and the XML
        /// options are not.
        /// </summary>
        LXFileTypeEnum lxFileType = LXFileTypeEnum.LOB;
        private bool lxUseDefault = true;
        /// <summary>
        /// Fixed text with a getter only; it stands in for the LXFileType choice on older databases
        /// and cannot be changed from the grid.
        /// </summary>
        private string lxFileType1 = "LOB";  //** added for database version less than 9, you must have LOB as xml


        /// <summary>
        /// Starts true, and while it is true PropertyFilter hides every LOB and XML option that
        /// tests it.
        /// </summary>
        [GlobalizedCategory(" LOB and XML file")]
        [GlobalizedName("Use default ")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public bool LXUseDefault
        {
            get
            {
                return lxUseDefault;
            }
            set
            {
                lxUseDefault = value;
            }
        }

        [GlobalizedCategory(" LOB and XML file")]
        [GlobalizedName("  File type")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public LXFileTypeEnum LXFileType
        {
            set { lxFileType = value; }
            get { return lxFileType; }
        }

        /// <summary>
        /// Shares the display name and order of LXFileType; PropertyFilter never offers both,
        /// showing this one only for a connection whose major version is below 9.
        /// </summary>
        [GlobalizedCategory(" LOB and XML file")]
        [GlobalizedName("  File type")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public string LXFileType1
        {
            get { return lxFileType1; }
        }

        [GlobalizedCategory(" LOB and XML file")]
        [GlobalizedName("  XML file location")]
        [PropertyOrder(4)]
        public string XFileLocation
        {
            set;
            get;
        }


        /// <summary>
        /// Turning this on reveals XSchema, but only while the file type is XML or BOTH.
        /// </summary>
        [GlobalizedCategory(" LOB and XML file")]
        [GlobalizedName("  Validate with XML schema")]
        [PropertyChange(true)]
        [PropertyOrder(5)]
        public bool XValidateSchema
        {
            set;
            get;
        }

        [GlobalizedCategory(" LOB and XML file")]
        [GlobalizedName("    XML schema file")]
        [PropertyOrder(6)]
        public string XSchema
        {
            set;
            get;
        }

        /// <summary>
        /// Turning this on reveals XWhiteSpace under the same file-type condition.
        /// </summary>
        [GlobalizedCategory(" LOB and XML file")]
        [GlobalizedName("  Parse data")]
        [PropertyChange(true)]
        [PropertyOrder(7)]
        public bool XParseData
        {
            get { return xParseData; }
            set { xParseData = value; }
        }

        public enum XWhiteSpaceEnum
        {
            [GlobalizedNameAttribute("PRESERVE")]PRESERVE,
            [GlobalizedNameAttribute("STRIP")]STRIP
        }

        [GlobalizedCategory(" LOB and XML file")]
        [GlobalizedName("    White space parsing")]
        [PropertyOrder(8)]
        public XWhiteSpaceEnum XWhiteSpace
        {
            set;
            get;
        }

        [GlobalizedCategory(" LOB and XML file")]
        [GlobalizedName("  LOB file location")]
        [PropertyOrder(9)]
        public string LFileLocation
        {
            set;
            get;
        }
        #endregion "LOB & XML" Function/Setter/Getter

        #region NEW TABLE
        // create a brand new table
        string newTableName = "";

        /// <summary>
        /// Used only in CREATE mode; ForceReadOnly keeps it locked for every other import mode.
        /// </summary>
        [GlobalizedCategory(" New Table Specification")]
        [GlobalizedName("New table name")]
        [PropertyChange(true)]
        public string NewTableName
        {
            set { newTableName = value; }
            get { return newTableName; }
        }
        #endregion NEW TABLE

        /// <summary>
        /// ColumnDelimiterEnum, DecimalPointEnum and StringDelimiterEnum list the same eighteen
        /// members with the same display characters in the same order, so equal numeric values mean
        /// the same character in all three.
        /// </summary>
        public enum ColumnDelimiterEnum
        {
			[GlobalizedNameAttribute("\"")]One ,
			[GlobalizedNameAttribute("%")]Two ,
			[GlobalizedNameAttribute("&")]Three ,
			[GlobalizedNameAttribute("'")]Four ,
			[GlobalizedNameAttribute("(")]Five ,
			[GlobalizedNameAttribute(")")]Six ,
			[GlobalizedNameAttribute("*")]Seven ,
			[GlobalizedNameAttribute(",")]Eight ,
			[GlobalizedNameAttribute("/")]Nine ,
			[GlobalizedNameAttribute(":")]Ten ,
			[GlobalizedNameAttribute(";")]Eleven ,
			[GlobalizedNameAttribute("<")]Twelve ,
			[GlobalizedNameAttribute("=")]Thirteen ,
			[GlobalizedNameAttribute(">")]Fourteen ,
			[GlobalizedNameAttribute("?")]Fifteen ,
			[GlobalizedNameAttribute("|")]Sixteen ,
			[GlobalizedNameAttribute("_")]Seventeen ,
			[GlobalizedNameAttribute(".")]Eighteen   ,
        }

        /// <summary>
        /// Z shows as "(none)" and is the zero value, so an unset date format means no format; the
        /// time and timestamp enums follow the same pattern.
        /// </summary>
        public enum DateFormatEnum
        {
            [GlobalizedNameAttribute("(none)")]Z,
            [GlobalizedNameAttribute("dd/mm/yyyy")]ddxmmxyyyy,
            [GlobalizedNameAttribute("d-m-yyyy")]dXmXyyyy,
            [GlobalizedNameAttribute("dddyyyy")]dddyyyy,
            [GlobalizedNameAttribute("mm/dd/yyyy")]mmxddxyyyy,
            [GlobalizedNameAttribute("mm/yyyy")]mmxyyyy,
            [GlobalizedNameAttribute("mm.dd.yyyy")]mmWddWyyyy,
            [GlobalizedNameAttribute("mm-dd")]mmXdd,
            [GlobalizedNameAttribute("yyyy.mm.dd")]yyyyWmmWdd,
            [GlobalizedNameAttribute("yyyyddd")]yyyyddd,
        }

        public enum DecimalPointEnum
        {
			[GlobalizedNameAttribute("\"")]One ,
			[GlobalizedNameAttribute("%")]Two ,
			[GlobalizedNameAttribute("&")]Three ,
			[GlobalizedNameAttribute("'")]Four ,
			[GlobalizedNameAttribute("(")]Five ,
			[GlobalizedNameAttribute(")")]Six ,
			[GlobalizedNameAttribute("*")]Seven ,
			[GlobalizedNameAttribute(",")]Eight ,
			[GlobalizedNameAttribute("/")]Nine ,
			[GlobalizedNameAttribute(":")]Ten ,
			[GlobalizedNameAttribute(";")]Eleven ,
			[GlobalizedNameAttribute("<")]Twelve ,
			[GlobalizedNameAttribute("=")]Thirteen ,
			[GlobalizedNameAttribute(">")]Fourteen ,
			[GlobalizedNameAttribute("?")]Fifteen ,
			[GlobalizedNameAttribute("|")]Sixteen ,
			[GlobalizedNameAttribute("_")]Seventeen ,
			[GlobalizedNameAttribute(".")]Eighteen   ,
        }

        public enum StringDelimiterEnum
        {
			[GlobalizedNameAttribute("\"")]One ,
			[GlobalizedNameAttribute("%")]Two ,
			[GlobalizedNameAttribute("&")]Three ,
			[GlobalizedNameAttribute("'")]Four ,
			[GlobalizedNameAttribute("(")]Five ,
			[GlobalizedNameAttribute(")")]Six ,
			[GlobalizedNameAttribute("*")]Seven ,
			[GlobalizedNameAttribute(",")]Eight ,
			[GlobalizedNameAttribute("/")]Nine ,
			[GlobalizedNameAttribute(":")]Ten ,
			[GlobalizedNameAttribute(";")]Eleven ,
			[GlobalizedNameAttribute("<")]Twelve ,
			[GlobalizedNameAttribute("=")]Thirteen ,
			[GlobalizedNameAttribute(">")]Fourteen ,
			[GlobalizedNameAttribute("?")]Fifteen ,
			[GlobalizedNameAttribute("|")]Sixteen ,
			[GlobalizedNameAttribute("_")]Seventeen ,
			[GlobalizedNameAttribute(".")]Eighteen   ,
        }

        public enum TimeFormatEnum
        {
            [GlobalizedNameAttribute("(none)")]Z,
            [GlobalizedNameAttribute("h:m:s")]hTmTs,
            [GlobalizedNameAttribute("hh:mm:ss")]hhTmmTss,
            [GlobalizedNameAttribute("hh:mm:ss tt")]hhTmmTss_tt,
            [GlobalizedNameAttribute("hh:mm tt")]hhTmm_tt,
            [GlobalizedNameAttribute("sssss")]sssss,
        }

        public enum TimeStampFormatEnum
        {
            [GlobalizedNameAttribute("(none)")]Z,
            [GlobalizedNameAttribute("yyyy/mm/dd hh:mm:ss.uuuuuu")]yyyyxmmxdd_hhTmmTssWuuuuuu,
            [GlobalizedNameAttribute("yyyy-mm-dd hh:mm:ss tt")]yyyyXmmXdd_hhTmmTss_tt,
            [GlobalizedNameAttribute("yyyy.mm.dd hh:mm tt")]yyyyWmmWdd_hhTmm_tt,
            [GlobalizedNameAttribute("yyyy/mm/dd hh")]yyyyxmmxdd_hh,
        }
		#endregion Properties


		#region Methods
		/// <summary>
		/// Builds a column entry under this object's schema and name and appends it; duplicate
		/// names are not checked, so calling twice with the same name adds two entries.
		/// </summary>
		public void AddTableColumn(string colName, int colStartPos, int colLength)
		{
			ImportColPropLUW objCol = new ImportColPropLUW(Schema, Name);
			objCol.ColName = colName;
			objCol.ColStartPos = colStartPos;
			objCol.ColLength = colLength;
			this.Columns.Add(objCol);

			// Set after the Add, which is fine because the list holds this same object, so the
			// flag is visible through Columns.
			objCol.Selected = true;
		}

        /// <summary>
        /// Uses only the descriptor's name, so the rules below apply by property name alone.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return PropertyFilter(oProp.Name);
        }

        #region PROPERTY FILTER
        /// <summary>
        /// Returns whether a property is offered, and any name not listed passes. For example, with
        /// LXUseDefault false on a version 8 connection, LXFileType is hidden, LXFileType1 is shown
        /// and the type is forced to LOB, so the three XML options are hidden while LFileLocation
        /// is shown.
        /// </summary>
        private bool PropertyFilter(string name)
        {
            switch (name)
            {
                case "XSchema":
                    // XSchema depends on XValidateSchema and the file type, not on LXUseDefault.
                    if (this.XValidateSchema && (this.LXFileType.ToString() == "XML" || this.LXFileType.ToString() == "BOTH"))
                        return true;
                    else
                        return false;
                case "XWhiteSpace":
                    if (this.xParseData && (this.LXFileType.ToString() == "XML" || this.LXFileType.ToString() == "BOTH"))
                        return true;
                    else
                        return false;
                case "LXFileType":
                    // Reads the connection's version each time the filter runs, so the connection
                    // must be available whenever properties are listed.
                    return !this.LXUseDefault && (this.Connection.Version.Major >= 9);  //** visible only if version is >= 9 database
                case "LXFileType1":
                    if (!this.LXUseDefault && this.Connection.Version.Major < 9)
                    {
                        // Evaluating the filter also changes state: on an older server it resets
                        // the type to LOB each time, which keeps the XML-only options hidden
                        // there.
                        this.LXFileType = LXFileTypeEnum.LOB; 
                        return true; // **added for version < 9 
                    }
                    else
                        return false;
                case "XFileLocation":
                    // XFileLocation, XValidateSchema and XParseData share this condition: defaults
                    // turned off and a type that includes XML.
                    if (!this.LXUseDefault && (this.LXFileType.ToString() == "XML" || this.LXFileType.ToString() == "BOTH"))
                        return true;
                    else
                        return false;
                case "XValidateSchema":
                    if (!this.LXUseDefault && (this.LXFileType.ToString() == "XML" || this.LXFileType.ToString() == "BOTH"))
                        return true;
                    else
                        return false;
                case "XParseData":
                    if (!this.LXUseDefault && (this.LXFileType.ToString() == "XML" || this.LXFileType.ToString() == "BOTH"))
                        return true;
                    else
                        return false;
                case "LFileLocation":
                    // The LOB location is offered for LOB or BOTH, which mirrors the XML rule
                    // above.
                    if (!this.LXUseDefault && (this.LXFileType.ToString() == "LOB" || this.LXFileType.ToString() == "BOTH"))
                        return true;
                    else
                        return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Only NewTableName can be locked, and it is locked in every import mode except CREATE.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            bool force = false;

            switch (oProp.Name)
            {
                case "NewTableName":
                    if (this.ImportMode == ImportObjPropLUW.ImpModeEnum.CREATE)
                        force = false;
                    else
                        force = true;
                    break;
                default:
                    force = false;
                    break;
            }
            return force;
        }
        #endregion PROPERTY FILTER
        #endregion Methods

    
    }

    /// <summary>
    /// Property editor that lets the user choose a file for a path property through a standard
    /// open-file dialog.
    /// </summary>
    class FilteredFileNameEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// One dialog instance per editor, reused on every EditValue call.
        /// </summary>
        private readonly System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();

        #region Properties
        /// <summary>
        /// Pairs of label and pattern separated by bars, giving five choices; the last pattern
        /// accepts any file.
        /// </summary>
        private string filterString = "Delimited ASCII Format|*.del|Non-delimited ASCII Format|*.asc|Work Sheet Format|*.wsf|Integrated Exchange Format|*.ixf|All Formats|*.*";
        public string FilterString
        {
            get { return filterString; }
            set { filterString = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Modal makes the grid show a button that opens EditValue's dialog instead of a drop-down.
        /// </summary>
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// The value must be non-null, since ToString is called on it; an empty value starts the
        /// dialog on a default file name, and OK returns the chosen path while cancel returns the
        /// base editor's result, which is normally the unchanged value.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {

            //Populate the file name from the PropertyGrid
            if (string.IsNullOrEmpty(value.ToString()))
            {
                ofd.FileName = @"C:\Import.txt";
            }
            else
            {
                ofd.FileName = value.ToString();
            }

            //Set the Filter to the value provided by the Consumer.
            ofd.Filter = filterString;

            //If the user selects a file make the FileName the value of the parameter.
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return ofd.FileName;
            }

            return base.EditValue(context, provider, value);
        }
        #endregion Methods
    }
}

namespace Quest.Toad.DB2.Utilities.Export
{
    /// <summary>
    /// Sealed holder for one exported column's name, new name and data type, tied to the schema and
    /// table passed to the base constructor; the three properties are hidden from the property
    /// grid.
    /// </summary>
    public sealed class ExportColPropLUW : DB2BaseUtilObject
    {
        [Browsable(false)]
        public ExportColPropLUW(string objSchema, string objName) : base(objSchema, objName)
        {
        }

        [Browsable(false)]
        public string ColName { set; get; }

        [Browsable(false)]
        public string ColRename { set; get; }

        [Browsable(false)]
        public string ColDatatype { set; get; }
    }
}
#endregion Auto generated code using T4\STOne\CodeGeneration.TT
