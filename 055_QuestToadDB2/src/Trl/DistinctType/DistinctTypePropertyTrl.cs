namespace Quest.Toad.DB2.Trl.DistinctType
{
    using Common;
    using Db;
    using DB;
    using Dov;
    using FastData;
    using System;
    using System.Windows.Forms;
    using Toad;
    using Toad.Dov;
    using Toad.Trl;

    public sealed class DistinctTypePropertyTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        private const string StrDistinctTypePropertyV97 = "select TYPEID, TYPESCHEMA, TYPENAME,\r\n    SOURCESCHEMA,\r\n    SOURCENAME, DEFINER,\r\n    LENGTH, SCALE,\r\n    CODEPAGE, CREATE_TIME, REMARKS, METATYPE, SOURCETYPEID, ARRAY_LENGTH, ARRAYINDEXTYPENAME, ARRAYINDEXTYPELENGTH,\r\n    PUBLISHED\r\nFROM SysCat.Datatypes\r\nWHERE TYPESCHEMA = ?\r\n    AND TYPENAME = ?\r\n    AND COALESCE(TYPEMODULENAME, '`') =  COALESCE(CAST(? AS VARCHAR(150)),'`')\r\n\r\n\r\norder by TYPENAME \r\nfor fetch only with UR";
        private const string StrDistinctTypePropertyV105 = "select TYPEID, TYPESCHEMA, TYPENAME,\r\n    SOURCESCHEMA,\r\n    SOURCENAME, DEFINER,\r\n    LENGTH, SCALE,\r\n    CODEPAGE, CREATE_TIME, REMARKS, METATYPE, SOURCETYPEID, ARRAY_LENGTH, ARRAYINDEXTYPENAME, ARRAYINDEXTYPELENGTH,\r\n    PUBLISHED,\r\n    TYPERULES, NULLS, CONSTRAINT_TEXT \r\nFROM SysCat.Datatypes\r\nWHERE TYPESCHEMA = ?\r\n    AND TYPENAME = ?\r\n    AND COALESCE(TYPEMODULENAME, '`') =  COALESCE(CAST(? AS VARCHAR(150)),'`')\r\n\r\n\r\norder by TYPENAME \r\nfor fetch only with UR";

        /// <summary>Topic id for help</summary>
        private readonly string m_HelpId;

        /// <summary>Sql for distinct type</summary>
        private static Sql sqlDistinctTypeProperty;

        /// <summary>Schema</summary>
        private readonly string m_schema;

        /// <summary>Object name</summary>
        private readonly string m_name;

        /// <summary>Sql statement for distinct type property.</summary>
        private static readonly string strDistinctTypeProperty = "select TYPEID, TYPESCHEMA, TYPENAME, SOURCESCHEMA, SOURCENAME, DEFINER, " +
                                                                 "LENGTH, SCALE, CODEPAGE, Create_Time, REMARKS, METATYPE, SOURCETYPEID" +
                                                                 "  from SysCat.Datatypes where TYPESCHEMA = ? and TYPENAME = ? order by TYPENAME " +
                                                                 " for fetch only with UR";

        /// <summary>Sql statement for distinct type for V95.</summary>
        private static readonly string strDistinctTypePropertyV95 =
            "select TYPEID, TYPESCHEMA, TYPENAME, SOURCESCHEMA, SOURCENAME, DEFINER, LENGTH, SCALE, CODEPAGE, " +
            "Create_Time, REMARKS, METATYPE, SOURCETYPEID, "
            + " ARRAY_LENGTH" +
            " from SysCat.Datatypes where TYPESCHEMA = ? and TYPENAME = ? order by TYPENAME " +
            " for fetch only with UR";

        /// <summary>Sql statement for distinct type for z/OS.</summary>
        private static readonly string strZ_OSDistinctTypeProperty =
            "\r\n\t\t\tSELECT DATATYPEID, SYSIBM.RTRIM(SCHEMA) as SCHEMA, SYSIBM.RTRIM(NAME) as NAME,\r\n        SYSIBM.RTRIM(OWNER) as OWNER, SYSIBM.RTRIM(CREATEDBY) as CREATEDBY, \r\n\t\t\t\tSOURCETYPEID, SYSIBM.RTRIM(SOURCESCHEMA) as SOURCESCHEMA,\r\n        SYSIBM.RTRIM(SOURCETYPE) as SOURCETYPE, LENGTH,\tSCALE, SUBTYPE, ENCODING_SCHEME, \r\n\t\t\t\tCREATEDTS, REMARKS, METATYPE\r\n\t\t\t\tFROM SYSIBM.SYSDATATYPES \r\n\t\t\tWHERE SCHEMA = ? and\r\n\t\t\t\tNAME = ?\r\n\t\t\tFOR FETCH ONLY WITH UR";

        /// <summary>Sql statement for distinct type for z/OS V 11.0</summary>
        private static readonly string strZ_OSDistinctTypePropertyV11 =
            "\r\n\t\t\tSELECT DATATYPEID, SYSIBM.RTRIM(SCHEMA) as SCHEMA, SYSIBM.RTRIM(NAME) as NAME,\r\n        SYSIBM.RTRIM(OWNER) as OWNER, SYSIBM.RTRIM(CREATEDBY) as CREATEDBY, \r\n\t\t\t\tSOURCETYPEID, SYSIBM.RTRIM(SOURCESCHEMA) as SOURCESCHEMA,\r\n        SYSIBM.RTRIM(SOURCETYPE) as SOURCETYPE, LENGTH,\tSCALE, SUBTYPE, ENCODING_SCHEME, \r\n\t\t\t\tCREATEDTS, REMARKS, ARRAYLENGTH, METATYPE, \r\n        ARRAYINDEXTYPELEN as ARRAYINDEXTYPELENGTH, \r\n        ARRAYINDEXTYPEID as ARRAYINDEXTYPENAME\r\n\t\t\t\tFROM SYSIBM.SYSDATATYPES \r\n\t\t\tWHERE SCHEMA = ? and\r\n\t\t\t\tNAME = ?\r\n\t\t\tFOR FETCH ONLY WITH UR";

        /// <summary>Display name of the array meta type.</summary>
        public static readonly string ArrayMetaName = "Array";

        /// <summary>Display name of the distinct meta type.</summary>
        public static readonly string DistinctMetaName = "Distinct";

        /// <summary>Display name of the associative array meta type.</summary>
        public static readonly string AssociatedMetaName = "Associative Array";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="trl">String with location of Distinct Type in DB2 Explorer.</param>
        /// <param name="conn">DB2 connection.</param>
        public DistinctTypePropertyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);
            // This holds the static Sql built by Init, so Init must run before any instance is
            // created.
            Sql = sqlDistinctTypeProperty;
            Name = DB.DB2Captions.Properties;
            m_HelpId = "1003";

            // The third parameter is the module name from the first extra segment. It fills the
            // COALESCE(TYPEMODULENAME, '`') match in the 9.7 and later workstation queries, so
            // types outside a module compare equal on the backtick.
            Parameters = new object[] { parser.Schema, parser.DatabaseObject, parser.TryGetNotEmptyExtra(0) };

            m_schema = parser.Schema;
            m_name = parser.DatabaseObject;
        } //DistinctTypePropertyTrl

        /// <summary>
        /// Initialize.
        /// </summary>
        public static void Init()
        {
            // Registers one statement per edition and minimum version. The 8.1 base query has no
            // array columns, 9.5 adds ARRAY_LENGTH, 9.7 adds module filtering and array index
            // columns, and 10.5 adds TYPERULES, NULLS and CONSTRAINT_TEXT. On the mainframe, 11.0
            // adds array columns aliased to the workstation names.
            sqlDistinctTypeProperty = new Sql(typeof(DistinctTypePropertyTrl), "ShowDistinctTypeProperty", "Distinct Type Property", strDistinctTypeProperty, "DB2", "8.1");
            sqlDistinctTypeProperty.Add(strZ_OSDistinctTypeProperty, "DB2ZOS", "8.1");
            sqlDistinctTypeProperty.Add(strZ_OSDistinctTypePropertyV11, "DB2ZOS", "11.0");
            sqlDistinctTypeProperty.Add(strDistinctTypePropertyV95, "DB2", "9.5");
            sqlDistinctTypeProperty.Add(StrDistinctTypePropertyV97, "DB2", "9.7");
            sqlDistinctTypeProperty.Add(StrDistinctTypePropertyV105, "DB2", "10.5");
        } //Init

        /// <summary>
        /// Create Distinct Type Property Trl.
        /// </summary>
        /// <param name="uri">String with location of Distinct Type in DB2 Explorer.</param>
        /// <param name="conn">DB2 connection.</param>
        /// <param name="description">Description.</param>
        /// <returns>ShowListTrl.</returns>
        public static ITrl CreateDistinctTypePropertiesTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl retVal = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl);
            TrlParser parser = new TrlParser(uri);
            retVal.Sql = sqlDistinctTypeProperty;
            retVal.Name = GlobalString.Properties;
            // This list view passes schema, name and the module parameter, like the
            // constructor.
            retVal.Parameters = new object[] { parser.Schema, parser.DatabaseObject, parser.TryGetNotEmptyExtra(0) };
            return retVal;
        } //CreateDistinctTypePropertiesTrl

        /// <summary>
        /// Get the <see cref="T:System.Windows.Forms.Control" /> used to display the trl.
        /// </summary>
        /// <param name="previous">
        /// The previous <see cref="T:System.Windows.Forms.Control" />, if any, that was being
        /// used to display another <see cref="T:Quest.Toad.Trl.ITrl" />.
        /// </param>
        /// <returns>Returns the <see cref="T:System.Windows.Forms.Control" /> to display.</returns>
        protected override Control GetControl(Control previous)
        {
            // Reuses the previous property view when CheckControl allows it, and points it at this
            // Trl.
            BasePropertyViewControl retVal = BasePropertyViewControl.CheckControl(this, previous);
            retVal.Trl = this;
            return retVal;
        } //GetControl

        /// <summary>
        /// Change column caption.
        /// </summary>
        /// <param name="table">FastTable</param>
        protected override void SetColumnCaptions(FastTable table)
        {
            if (table == null)
            {
                return;
            }

            // TYPEID appears only in the workstation queries, so its presence picks the
            // workstation caption set. The mainframe queries return DATATYPEID instead.
            if (table.Columns.Contains("TYPEID"))
            {
                TrlUtil.SetColumnCaption(table, "TYPEID", DB2Captions.TypeID);
                TrlUtil.SetColumnCaption(table, "TYPESCHEMA", DB2Captions.TypeSchema);
                TrlUtil.SetColumnCaption(table, "TYPENAME", DB2Captions.TypeName);
                TrlUtil.SetColumnCaption(table, "SOURCESCHEMA", DB2Captions.SourceSchema);
                TrlUtil.SetColumnCaption(table, "SOURCENAME", DB2Captions.SourceName);
                TrlUtil.SetColumnCaption(table, "DEFINER", DB2Captions.Definer);
                TrlUtil.SetColumnCaption(table, "LENGTH", DB2Captions.Length);
                TrlUtil.SetColumnCaption(table, "SCALE", DB2Captions.Scale);
                TrlUtil.SetColumnCaption(table, "CODEPAGE", DB2Captions.CodePage);
                TrlUtil.SetColumnCaption(table, "CREATE_TIME", DB2Captions.Created);
                TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Remarks);
                TrlUtil.SetColumnCaption(table, "METATYPE", DB2Captions.Metatype);
                // On the workstation edition the array index captions are set only when the first
                // row's raw METATYPE code is "A". This runs before ReplaceRowValue turns the code
                // into a display name.
                if (FastTable.Rows.Count > 0 && (FastTable.Rows[0]["METATYPE"]).ToString().TrimEnd() == "A")
                {
                    TrlUtil.SetColumnCaption(table, "ARRAY_LENGTH", DB2Captions.ArrayLength);
                    TrlUtil.SetColumnCaption(table, "ARRAYINDEXTYPENAME", DB2Captions.ArrayIndexTypeName);
                    TrlUtil.SetColumnCaption(table, "ARRAYINDEXTYPELENGTH", DB2Captions.ArrayIndexTypeLength);
                }

                TrlUtil.SetColumnCaption(table, "SOURCETYPEID", DB2Captions.SourceDataTypeID);
                TrlUtil.SetColumnCaption(table, "TYPERULES", DB2Captions.TypeRules);
                TrlUtil.SetColumnCaption(table, "NULLS", DB2Captions.Nulls);
                TrlUtil.SetColumnCaption(table, "CONSTRAINT_TEXT", DB2Captions.ConstraintText);
            }
            else
            {
                TrlUtil.SetColumnCaption(table, "DATATYPEID", DB2Captions.DataTypeID);
                TrlUtil.SetColumnCaption(table, "SCHEMA", DB2Captions.Schema);
                TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(table, "OWNER", DB2Captions.Owner);
                TrlUtil.SetColumnCaption(table, "CREATEDBY", DB2Captions.Creator);
                TrlUtil.SetColumnCaption(table, "SOURCETYPEID", DB2Captions.SourceDataTypeID);
                TrlUtil.SetColumnCaption(table, "SOURCESCHEMA", DB2Captions.SourceSchema);
                TrlUtil.SetColumnCaption(table, "METATYPE", DB2Captions.Metatype);
                TrlUtil.SetColumnCaption(table, "SOURCETYPE", DB2Captions.SourceType);
                TrlUtil.SetColumnCaption(table, "ARRAYLENGTH", DB2Captions.ArrayLength);
                TrlUtil.SetColumnCaption(table, "LENGTH", DB2Captions.Length);
                TrlUtil.SetColumnCaption(table, "SCALE", DB2Captions.Scale);
                TrlUtil.SetColumnCaption(table, "SUBTYPE", DB2Captions.SubType);
                TrlUtil.SetColumnCaption(table, "ENCODING_SCHEME", DB2Captions.EncodingScheme);
                TrlUtil.SetColumnCaption(table, "CREATEDTS", DB2Captions.Created);
                TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Remarks);
            }

            // PUBLISHED is read by the Published property, but it is kept out of the displayed
            // grid.
            TrlUtil.HideColumn(table, "PUBLISHED");
        } //SetColumnCaptions

        /// <summary>
        /// Replace column value.
        /// </summary>
        /// <param name="table">FastTable</param>
        protected override void ReplaceRowValue(FastTable table)
        {
            // All replacements below work on the first row only, so an empty result leaves the
            // table untouched.
            if (FastTable.Rows.Count == 0)
            {
                return;
            }

            //if DB2ZOS, change value
            if (Connection.Type == Constants.DB2ZOS)
            {
                // The empty SUBTYPE code becomes "not char type". The SubType property does not
                // recognise that text and falls through to its default.
                FastTable.Rows[0]["SUBTYPE"] = DBUtil.ReplaceColumnValue((FastTable.Rows[0]["SUBTYPE"]).ToString().TrimEnd(), new[] { "B", "S", "M", "" }, new[] { "FOR BIT DATA", "FOR SBCS DATA", "FOR MIXED DATA", "not char type" });
                FastTable.Rows[0]["ENCODING_SCHEME"] = DBUtil.ReplaceColumnValue((FastTable.Rows[0]["ENCODING_SCHEME"]).ToString().TrimEnd(), new[] { "A", "E", "U" }, new[] { "ASCII", "EBCDIC", "UNICODE" });
                if ((FastTable.Rows[0]["METATYPE"]).ToString().TrimEnd() == "T")
                {
                    TrlUtil.HideColumn(table, "ARRAYLENGTH");
                }
            }
            //otherwise DB2 LUW, change value
            else
            {
                // The array columns exist only from 9.5 on, so hiding them on older servers would
                // name columns that are not there.
                if (Connection.Version >= Constants.Versions.V95)
                {
                    if ((FastTable.Rows[0]["METATYPE"]).ToString().TrimEnd() == "T")
                    {
                        //if METATYPE is 'T' hide ARRAY_LENGTH, ARRAYINDEXTYPENAME and ARRAYINDEXTYPELENGTH
                        TrlUtil.HideColumn(table, "ARRAY_LENGTH");
                        TrlUtil.HideColumn(table, "ARRAYINDEXTYPENAME");
                        TrlUtil.HideColumn(table, "ARRAYINDEXTYPELENGTH");
                    }
                }
                // TYPERULES is selected only by the 10.5 query. An empty code is shown as the
                // associative array label.
                if (Connection.Version >= Constants.Versions.V105)
                {
                    FastTable.Rows[0]["TYPERULES"] = DBUtil.ReplaceColumnValue((FastTable.Rows[0]["TYPERULES"]).ToString().TrimEnd(), new[] { "S", "W", "" }, new[] { "Strong", "Weak", AssociatedMetaName });
                }
            }

            // This runs after the branches above because they compare METATYPE against the raw "T"
            // code. Once replaced with a display name such as "Distinct", those checks would no
            // longer match. Codes other than T, A and L are passed to DBUtil.ReplaceColumnValue
            // unchanged.
            FastTable.Rows[0]["METATYPE"] = DBUtil.ReplaceColumnValue((FastTable.Rows[0]["METATYPE"]).ToString().TrimEnd(), new[] { "T", "A", "L" },
                new[] { DistinctMetaName, ArrayMetaName, AssociatedMetaName });
        }
 
        /// <summary>Gets the Trl for type rules.</summary>
        /// <value>The Trl for type rules.</value>
        public Quest.Toad.DB2.Doe.UDDT.UDDTProperty.TypeRulesInd TypeRules
        {
            get
            {
                // Expects the display text written by ReplaceRowValue ("Strong" or "Weak"). Any
                // other value, including the associative array label given to an empty code, maps
                // to Default.
                string type_rules = (FastTable.Rows[0]["TYPERULES"]).ToString().Trim();
                switch (type_rules)
                {
                    case "Strong":
                        return Quest.Toad.DB2.Doe.UDDT.UDDTProperty.TypeRulesInd.Strong;
                    case "Weak":
                        return Quest.Toad.DB2.Doe.UDDT.UDDTProperty.TypeRulesInd.Weak;
                    default:
                        return Quest.Toad.DB2.Doe.UDDT.UDDTProperty.TypeRulesInd.Default;
                }
            }
        } //TypeRules
 
        /// <summary>Gets the Trl for nulls.</summary>
        /// <value>The Trl for nulls.</value>
        public bool Nulls
        {
            get
            {
                return (FastTable.Rows[0]["NULLS"]).ToString().Trim() == "Y";
            }
        } //Nulls
 
        /// <summary>Gets the Trl for constraint text.</summary>
        /// <value>The Trl for constraint text.</value>
        public string ConstraintText
        {
            get
            {
                return (FastTable.Rows[0]["CONSTRAINT_TEXT"]).ToString().Trim();
            }
        } //ConstraintText
 
        /// <summary>Gets the Trl for comment.</summary>
        /// <value>The Trl for comment.</value>
        public string Comment
        {
            get
            {
                return (FastTable.Rows[0]["REMARKS"]).ToString().Trim();
            }
        } //Comment

        /// <summary>Gets a value indicating whether published.</summary>
        /// <value>The published value.</value>
        public bool Published
        {
            get
            {
                // PUBLISHED is selected only by the 9.7 and later workstation queries. Results
                // without that column report false.
                if (FastTable.Columns.Contains("PUBLISHED"))
                {
                    return (FastTable.Rows[0]["PUBLISHED"]).ToString().Trim() == "Y";
                }
                return false;
            }
        } //Published

        /// <summary>Gets the type of the meta.</summary>
        /// <value>The type of the meta.</value>
        public string MetaType
        {
            get
            {
                if (FastTable.Rows.Count > 0)
                {
                    return (FastTable.Rows[0]["METATYPE"]).ToString().Trim();
                }
                // With no row, the distinct meta code "T" is returned as the default.
                return "T";
            } //MetaType
        }

        /// <summary>Gets the length of the array.</summary>
        /// <value>The length of the array.</value>
        public int ArrayLength
        {
            get
            {
                // Compares against the display name, so this only gives a length after
                // ReplaceRowValue has rewritten METATYPE from "A" to "Array". Before that it
                // returns 0.
                string meta_type = (FastTable.Rows[0]["METATYPE"]).ToString().Trim().ToUpperInvariant();
                if (meta_type == "ARRAY")
                {
                    // Workstation queries name the column ARRAY_LENGTH, while the mainframe
                    // queries name it ARRAYLENGTH. Any connection type other than DB2 reads the
                    // mainframe name.
                    if (Connection.Type == Constants.DB2)
                    {
                        return int.Parse((FastTable.Rows[0]["ARRAY_LENGTH"]).ToString().Trim());
                    }
                    else
                    {
                        return int.Parse((FastTable.Rows[0]["ARRAYLENGTH"]).ToString().Trim());
                    }
                }
                return 0;
            } //ArrayLength
        }

        /// <summary>Return true if for bit data.</summary>
        /// <value>True if for bit data.</value>
        public bool ForBitData
        {
            get
            {
                if (Connection.Type == Constants.DB2)
                {
                    if (SourceDataType == "CHARACTER" || SourceDataType == "VARCHAR" || SourceDataType == "LONG VARCHAR")
                    {
                        // On the workstation edition a code page of 0 on a character source type
                        // is read as FOR BIT DATA. Other source types always give false, and so
                        // does any other connection type.
                        return int.Parse((FastTable.Rows[0]["CODEPAGE"]).ToString().Trim()) == 0;
                    }
                }
                return false;
            } //ForBitData
        }

        /// <summary>Gets the Trl for length.</summary>
        /// <value>The Trl for length.</value>
        public string Length
        {
            get
            {
                return (FastTable.Rows[0]["LENGTH"]).ToString().Trim();
            } //Length
        }

        /// <summary>Gets the Trl for source type id.</summary>
        /// <value>The Trl for source type id.</value>
        public int SourceTypeID
        {
            get
            {
                // Throws if the row has no SOURCETYPEID or its text is not an integer.
                return System.Convert.ToInt32((FastTable.Rows[0]["SOURCETYPEID"]).ToString().Trim());
            } //SourceTypeID
        }

        /// <summary>Gets the name of the array index type.</summary>
        /// <value>The name of the array index type.</value>
        public string ArrayIndexTypeName
        {
            get
            {
                string type_name = (FastTable.Rows[0]["ARRAYINDEXTYPENAME"]).ToString().Trim();
                if (type_name.ToUpperInvariant() != "INTEGER" || type_name.ToUpperInvariant() != "VARCHAR")
                {
                    if (type_name == "496")
                    {
                        type_name = "INTEGER";
                    }
                    else if (type_name == "448")
                    {
                        type_name = "VARCHAR";
                    }
                }
                return type_name;
            }
        } //ArrayIndexTypeName

        /// <summary>Gets the length of the array index type.</summary>
        /// <value>The length of the array index type.</value>
        public int ArrayIndexTypeLength
        {
            get
            {
                string meta_type = (FastTable.Rows[0]["METATYPE"]).ToString().Trim().ToUpperInvariant();
                // Matches the display name set by ReplaceRowValue, so only a row whose METATYPE
                // code was "L" reaches the parse. Every other meta type returns 0.
                if (meta_type == "ASSOCIATIVE ARRAY")
                {
                    return int.Parse((FastTable.Rows[0]["ARRAYINDEXTYPELENGTH"]).ToString().Trim());
                }
                return 0;
            } //ArrayIndexTypeLength
        }

        /// <summary>Gets the Trl for scale.</summary>
        /// <value>The Trl for scale.</value>
        public string Scale
        {
            get
            {
                return (FastTable.Rows[0]["SCALE"]).ToString().Trim();
            } //Scale
        }

        /// <summary>Gets the Trl for source data type.</summary>
        /// <value>The Trl for source data type.</value>
        public string SourceDataType
        {
            get
            {
                // The source type name comes from SOURCENAME on the workstation edition and
                // SOURCETYPE on the mainframe. Other connection types give null.
                switch (Connection.Type)
                {
                    case Constants.DB2:
                        return (FastTable.Rows[0]["SOURCENAME"]).ToString().Trim();
                    case Constants.DB2ZOS:
                        return (FastTable.Rows[0]["SOURCETYPE"]).ToString().Trim();
                    default:
                        return null;
                }
            } //SourceDataType
        }

        /// <summary>Gets the table schema.</summary>
        /// <value>The table schema.</value>
        public string Schema
        {
            get
            {
                return m_schema;
            }
        } //Schema

        /// <summary>Gets the distinct type name.</summary>
        /// <value>The distinct type name.</value>
        public string DistinctTypeName
        {
            get
            {
                return m_name;
            }
        } //DistinctTypeName

        /// <summary>Gets the type of the sub.</summary>
        /// <value>The type of the sub.</value>
        public string SubType
        {
            get
            {
                string subType = (FastTable.Rows[0]["SUBTYPE"]).ToString().Trim();

                // Accepts both the raw one-letter code and the text written by ReplaceRowValue, so
                // the result is the same whether or not the row has already been rewritten.
                switch (subType)
                {
                    case "B":
                    case "FOR BIT DATA":
                        return "FOR BIT DATA";

                    case "S":
                    case "FOR SBCS DATA":
                        return "FOR SBCS DATA";

                    case "M":
                    case "FOR MIXED DATA":
                        return "FOR MIXED DATA";
                }

                return "dammy";
            }
        } //SubType

        /// <summary>
        /// Gets the encoding scheme.
        /// </summary>
        /// <value>The encoding scheme.</value>
        public string EncodingScheme
        {
            get
            {
                string encodingScheme = (FastTable.Rows[0]["ENCODING_SCHEME"]).ToString().Trim();

                // Like SubType, this accepts either the raw code or its replaced text.
                switch (encodingScheme)
                {
                    case "A":
                    case "ASCII":
                        return "ASCII";

                    case "E":
                    case "EBCDIC":
                        return "EBCDIC";

                    case "U":
                    case "UNICODE":
                        return "UNICODE";
                }

                return "dammy";
            }
        } //EncodingScheme

        /// <summary>Gets the help topic.</summary>
        /// <value>The help topic.</value>
        public string HelpTopic
        {
            get { return m_HelpId; } //HelpTopic
        }

        /// <summary>Gets the help file.</summary>
        /// <value>The help file.</value>
        public string HelpFile
        {
            get { return "Toad.chm"; } //HelpFile
        }
    } //DistinctTypePropertyTrl
} //Quest.Toad.DB2.Trl.DistinctType
