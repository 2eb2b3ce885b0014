/*
 * Provides two row type pieces: RowTypeFieldTrl lists a row type's fields in a grid, and
 * RowTypeFieldTypeListTrl builds the list of data types a field can be given. RowTypeFieldTrl runs
 * a catalog query that joins each field to its data type, then sets the grid captions on
 * completion before handing control to the base class. RowTypeFieldTypeListTrl returns a Distinct
 * Type entry followed by the built-in types, each carrying a dictionary of the attributes it
 * accepts and a default length or precision. Both classes depend on their static Init having run,
 * because the query and the attribute dictionaries are created there.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.RowType
{
    /// <summary>
    /// Lists a RowType field.
    /// </summary>
    public sealed class RowTypeFieldTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
    {
        /// <summary>
        /// Looks up each column by its alias in strRowTypeField, so renaming a column in the query
        /// requires changing the matching line here.
        /// </summary>
        void setColumnCaptions()
        {
            //Be sure the column captions on the Matrix are maintained as DOV does
            //not maintain them.  DataTables loses the info.
            FastTable.Columns["FIELDNAME"].Caption = Global.GetString("Field Name");
            FastTable.Columns["ORDINAL"].Caption = Global.GetString("Position");
            FastTable.Columns["FIELDTYPENAME"].Caption = Global.GetString("Data Type");
            FastTable.Columns["LENGTH"].Caption = Global.GetString("Length");
            FastTable.Columns["SCALE"].Caption = Global.GetString("Scale");
            FastTable.Columns["FIELDTYPESCHEMA"].Caption = Global.GetString("Type Schema");
            FastTable.Columns["SOURCESCHEMA"].Caption = Global.GetString("Source Schema");
            FastTable.Columns["SOURCENAME"].Caption = Global.GetString("Source Name");
            // METATYPE holds the Built-In, Structured or Distinct label produced by the query's
            // CASE, which is why it gets the Source Type caption.
            FastTable.Columns["METATYPE"].Caption = Global.GetString("Source Type");
            FastTable.Columns["CODEPAGE"].Caption = Global.GetString("Code page");
            FastTable.Columns["COLLATIONSCHEMA"].Caption = Global.GetString("Collation Schema");
            FastTable.Columns["COLLATIONNAME"].Caption = Global.GetString("Collation Type");
        }

        /// <summary>
        /// Joins ROWFIELDS to DATATYPES on the field's type schema and name, so a field whose type
        /// has no DATATYPES row is left out. The CASE maps METATYPE 'S' to Built-In, 'R' to
        /// Structured and anything else to Distinct, and ORDER BY F.ORDINAL lists fields by
        /// position.
        /// </summary>
        static string strRowTypeField = "SELECT F.FIELDNAME, F.ORDINAL, F.FIELDTYPENAME, F.LENGTH, F.SCALE,\r\n" +
                                        "      F.FIELDTYPESCHEMA, D.SOURCESCHEMA, D.SOURCENAME,\r\n" +
                                        "      sysibm.rtrim(CASE WHEN D.METATYPE='S' THEN 'Built-In'\r\n" +
                                        "           WHEN D.METATYPE='R' THEN 'Structured'\r\n" +
                                        "           ELSE 'Distinct'\r\n" +
                                        "            END) METATYPE,\r\n" +
                                        "      F.CODEPAGE, F.COLLATIONSCHEMA, F.COLLATIONNAME\r\n" +
                                        "      FROM SYSCAT.ROWFIELDS F, SYSCAT.DATATYPES D\r\n" +
                                        "      WHERE F.TYPESCHEMA = ? and F.TYPENAME = ?\r\n" +
                                        "        AND F.FIELDTYPESCHEMA = D.TYPESCHEMA and F.FIELDTYPENAME = D.TYPENAME\r\n" +
                                        "      ORDER BY F.ORDINAL\r\n" +
                                        "      FOR FETCH ONLY WITH UR ";

        static Sql sqlRowTypeField;
        /// <summary>
        /// Initializes resources used by RowTypeFieldTrl.
        /// </summary>
        public static void Init()
        {
            // Unlike the dependency Init, this has no null check, so each call replaces the shared
            // Sql; instances built earlier keep the object they were given.
            sqlRowTypeField = new Sql(typeof(RowTypeFieldTrl),
            "ShowRowTypeField", "Row Type Field",
            strRowTypeField,
            "DB2", "9.7");
        }
        /// <summary>
        /// Initializes an instance of a RowTypeFieldTrl class.
        /// </summary>
        /// <param name="trl">Translator string that identifies the row type associated with this instance.</param>
        /// <param name="conn">IConnection associated with this instance.</param>
        public RowTypeFieldTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser p = new TrlParser(trl);
            // Reads the static query here, so Init must have run first or Sql is left null.
            Sql = sqlRowTypeField;
            Name = Global.GetString("Fields");
            // Passes the schema and then the type name, in the order of the two placeholders in
            // the WHERE clause.
            Parameters = new object[] { p.Schema, p.DatabaseObject };
        }

        protected override void Done(object sender, EventArgs args)
        {
            // Captions are set before base.Done runs, so they are already in place for whatever
            // the base completion does.
            setColumnCaptions();
            base.Done(sender, args);
        }

        public override Control Show(Control previous)
        {
            // Reuses the caller's control when it is a BaseGridViewControl; anything else,
            // including null, gets a new grid control.
            BaseGridViewControl ctlMatrix = previous is BaseGridViewControl ? previous as BaseGridViewControl : new BaseGridViewControl();
            ctlMatrix.Trl = this;
            return ctlMatrix;
        }

        Control ITrlShow.Show()
        {
            // Passes null, so this path always builds a new grid control.
            return Show(null);
        }

        /// <summary>
        /// Gets Help topic for this instance.
        /// </summary>
        public string HelpTopic
        {
            // Uses the same help file and topic as the row type dependency node.
            get { return "1003"; }
        }

        /// <summary>
        /// Gets Help file for this instance.
        /// </summary>
        public string HelpFile
        {
            get { return "Toad.chm"; }
        }
    }

    #region RowTypeFieldTypeListTrl

    /// <summary>
    /// Supplies the types a row type field can be given; each entry carries its attribute
    /// dictionary and its default size values.
    /// </summary>
    public sealed class RowTypeFieldTypeListTrl : BaseTrl, ITrlList
    {
        /// <summary>
        /// Each dictionary is a set of attribute keys from RowTypeFieldTypeTrl, all with null
        /// values, shared by every entry that accepts the same attributes; all of them stay null
        /// until Init runs.
        /// </summary>
        static System.Collections.Specialized.StringDictionary supportsNone;
        static System.Collections.Specialized.StringDictionary blobSupports;
        static System.Collections.Specialized.StringDictionary charSupports;
        static System.Collections.Specialized.StringDictionary binSupports;
        static System.Collections.Specialized.StringDictionary clobSupports;
        static System.Collections.Specialized.StringDictionary dbclobSupports;
        static System.Collections.Specialized.StringDictionary decimalSupports;
        static System.Collections.Specialized.StringDictionary graphicSupports;
        static System.Collections.Specialized.StringDictionary DFSupports;
        static System.Collections.Specialized.StringDictionary tableLikeSupports;
        static System.Collections.Specialized.StringDictionary TSSupports;

        /// <summary>
        /// Initializes a RowTypeFieldTypeListTrl.
        /// </summary>
        /// <param name="uri">The resource locator.</param>
        /// <param name="conn">The connection.</param>
        public RowTypeFieldTypeListTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
        }

        /// <summary>
        /// Builds new entries on every call, so changes to one entry's defaults do not carry over
        /// to a later call, although the attribute dictionaries are shared.
        /// </summary>
        public TrlCollection GetTrls()
        {
            IConnection c = Connection;
            // basic collects the built-in types and their defaults; all receives the final order,
            // with Distinct Type first.
            TrlCollection all = new TrlCollection();
            TrlCollection basic = new TrlCollection();

            //Add ones that are the same as a data type name
            basic.AddRange(new RowTypeFieldTypeTrl[] {
                new RowTypeFieldTypeTrl(supportsNone, Location+"/BIGINT", c),
                new RowTypeFieldTypeTrl(blobSupports, Location+"/BLOB", c),
                new RowTypeFieldTypeTrl(charSupports, Location+"/CHARACTER", c),
                new RowTypeFieldTypeTrl(clobSupports, Location+"/CLOB", c),
                new RowTypeFieldTypeTrl(supportsNone, Location+"/DATE", c),
                new RowTypeFieldTypeTrl(dbclobSupports, Location+"/DBCLOB", c),
                new RowTypeFieldTypeTrl(DFSupports, Location+"/DECFLOAT", c),
                new RowTypeFieldTypeTrl(decimalSupports, Location+"/DECIMAL", c),
                new RowTypeFieldTypeTrl(supportsNone, Location+"/DOUBLE", c),
                new RowTypeFieldTypeTrl(graphicSupports, Location+"/GRAPHIC", c),
                new RowTypeFieldTypeTrl(supportsNone, Location+"/INTEGER", c),
                new RowTypeFieldTypeTrl(supportsNone, Location+"/REAL", c),
                new RowTypeFieldTypeTrl(supportsNone, Location+"/SMALLINT", c),
                new RowTypeFieldTypeTrl(supportsNone, Location+"/TIME", c),
                new RowTypeFieldTypeTrl(TSSupports, Location+"/TIMESTAMP", c),
                new RowTypeFieldTypeTrl(charSupports, Location+"/VARCHAR", c),
                new RowTypeFieldTypeTrl(graphicSupports, Location+"/VARGRAPHIC", c),
            });

            //Give each a default length type
            foreach (RowTypeFieldTypeTrl r in basic)
            {
                // DTName is set before DTPrecision, whose writes are clamped by type name.
                r.DTName = r.Name;

                // Each case sets the length type and either a length or a precision; the precision
                // cases go through DTPrecision, which also sets DTLength.
                switch (r.Name)
                {
                    case "BLOB":
                    case "CLOB":
                    case "DBCLOB":
                        // Large-object types default to a length of 1048576.
                        r.DTLengthType = RowTypeFieldTypeTrl.LengthType.Large;
                        r.DTLength = 1048576;
                        break;
                    case "BINARY":
                    case "CHARACTER":
                    case "GRAPHIC":
                    case "VARBINARY":
                    case "VARCHAR":
                    case "VARGRAPHIC":
                        r.DTLengthType = RowTypeFieldTypeTrl.LengthType.Variable;
                        r.DTLength = 1;
                        break;
                    case "DATE":
                    case "TIME":
                        r.DTLengthType = RowTypeFieldTypeTrl.LengthType.Fixed;
                        r.DTLength = 3;
                        break;
                    case "DECFLOAT":
                        // The DECFLOAT setter keeps 34 as the precision and sets the length to 16;
                        // any value of 16 or less would give precision 16 and length 8.
                        r.DTLengthType = RowTypeFieldTypeTrl.LengthType.PrecisionBased;
                        r.DTPrecision = 34;
                        break;
                    case "DECIMAL":
                        r.DTLengthType = RowTypeFieldTypeTrl.LengthType.PrecisionBased;
                        // For DECIMAL the setter caps precision at 31 and copies it to the length,
                        // so 5 gives a length of 5.
                        r.DTPrecision = 5;
                        break;
                    case "BIGINT":
                    case "DOUBLE":
                        r.DTLengthType = RowTypeFieldTypeTrl.LengthType.Fixed;
                        r.DTLength = 8;
                        break;
                    case "INTEGER":
                    case "REAL":
                        r.DTLengthType = RowTypeFieldTypeTrl.LengthType.Fixed;
                        r.DTLength = 4;
                        break;
                    case "ROWID":
                        r.DTLengthType = RowTypeFieldTypeTrl.LengthType.Fixed;
                        r.DTLength = 17;
                        break;
                    case "SMALLINT":
                        r.DTLengthType = RowTypeFieldTypeTrl.LengthType.Fixed;
                        r.DTLength = 2;
                        break;
                    case "TIMESTAMP":
                        r.DTLengthType = RowTypeFieldTypeTrl.LengthType.PrecisionBased;
                        // The TIMESTAMP setter clamps precision to the range 0 to 12 and sets
                        // length to 7 + (precision + 1) / 2, so 6 gives 7 + 3 = 10.
                        r.DTPrecision = 6;
                        break;
                    default:
                        // Reached only by an entry whose Name matches none of the cases; DTLength
                        // then keeps its default of 0.
                        r.DTLengthType = RowTypeFieldTypeTrl.LengthType.NA;
                        break;

                }
            }

            //Distinct type group
            RowTypeFieldTypeTrl ddt = new RowTypeFieldTypeTrl(supportsNone,
                Location + "/" + TrlParser.Encode("Distinct Type"), c);
            // The distinct type entry has no data type name and no length handling, and its empty
            // supportsNone dictionary makes SupportsAttribute return false for every attribute.
            ddt.DTName = string.Empty;
            ddt.DTLengthType = RowTypeFieldTypeTrl.LengthType.NA;
            //Distinct types first.
            all.Add(ddt);

            // Appends the built-in types after the distinct entry, in the order they were listed.
            foreach (RowTypeFieldTypeTrl ro in basic)
                all.Add(ro);

            return all;

        }

        /// <summary>
        /// Each call creates new dictionaries, so repeating Init does not hit StringDictionary's
        /// exception on duplicate keys; entries already built keep references to the old
        /// dictionaries.
        /// </summary>
        public static void Init()
        {
            supportsNone = new System.Collections.Specialized.StringDictionary();

            blobSupports = new System.Collections.Specialized.StringDictionary();
            // Only the presence of a key matters to SupportsAttribute, so the values are null;
            // StringDictionary also matches keys without regard to case.
            blobSupports.Add(RowTypeFieldTypeTrl.attribLength, null);
            blobSupports.Add(RowTypeFieldTypeTrl.attribUnit, null);
            blobSupports.Add(RowTypeFieldTypeTrl.attribAslocator, null);

            charSupports = new System.Collections.Specialized.StringDictionary();
            charSupports.Add(RowTypeFieldTypeTrl.attribLength, null);
            charSupports.Add(RowTypeFieldTypeTrl.attribSubtype, null);
            charSupports.Add(RowTypeFieldTypeTrl.attribCCSID, null);

            binSupports = new System.Collections.Specialized.StringDictionary();
            binSupports.Add(RowTypeFieldTypeTrl.attribLength, null);

            // CLOB accepts every attribute BLOB does, plus subtype and CCSID.
            clobSupports = new System.Collections.Specialized.StringDictionary();
            clobSupports.Add(RowTypeFieldTypeTrl.attribLength, null);
            clobSupports.Add(RowTypeFieldTypeTrl.attribUnit, null);
            clobSupports.Add(RowTypeFieldTypeTrl.attribSubtype, null);
            clobSupports.Add(RowTypeFieldTypeTrl.attribCCSID, null);
            clobSupports.Add(RowTypeFieldTypeTrl.attribAslocator, null);

            dbclobSupports = new System.Collections.Specialized.StringDictionary();
            dbclobSupports.Add(RowTypeFieldTypeTrl.attribLength, null);
            dbclobSupports.Add(RowTypeFieldTypeTrl.attribUnit, null);
            dbclobSupports.Add(RowTypeFieldTypeTrl.attribCCSID, null);
            dbclobSupports.Add(RowTypeFieldTypeTrl.attribAslocator, null);

            decimalSupports = new System.Collections.Specialized.StringDictionary();
            decimalSupports.Add(RowTypeFieldTypeTrl.attribPrecision, null);
            decimalSupports.Add(RowTypeFieldTypeTrl.attribScale, null);

            graphicSupports = new System.Collections.Specialized.StringDictionary();
            graphicSupports.Add(RowTypeFieldTypeTrl.attribLength, null);
            graphicSupports.Add(RowTypeFieldTypeTrl.attribCCSID, null);

            // DECFLOAT and TIMESTAMP each accept only a precision, matching their PrecisionBased
            // defaults in GetTrls.
            DFSupports = new System.Collections.Specialized.StringDictionary();
            DFSupports.Add(RowTypeFieldTypeTrl.attribPrecision, null);

            TSSupports = new System.Collections.Specialized.StringDictionary();
            TSSupports.Add(RowTypeFieldTypeTrl.attribPrecision, null);

            tableLikeSupports = new System.Collections.Specialized.StringDictionary();
            tableLikeSupports.Add(RowTypeFieldTypeTrl.attribAslocator, null);

        }
    }

    #endregion //RowTypeFieldTypeListTrl
}
