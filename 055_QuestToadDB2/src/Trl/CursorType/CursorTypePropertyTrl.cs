/*
 * Shows the properties of one DB2 cursor type from SYSCAT.DATATYPES, with joins that report its
 * base object, whether it is anchored, and the kind of any global variable it refers to. The
 * constructor and CreateCursorTypePropertiesTrl bind schema, name and module to the same static
 * query, which Init has to build first. SetColumnCaptions relabels the result columns. The typed
 * properties read single values from the first result row.
 */
using System;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.CursorType
{
    public sealed class CursorTypePropertyTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        /// <summary>
        /// Set only for DB2 connections. Otherwise it stays null, and HelpTopic returns null.
        /// </summary>
        readonly string m_HelpId;

        static Sql sqlCursorTypeProperty;

        /// <summary>
        /// Schema and name are kept from the path, so CursorTypeSchema and CursorTypeName are
        /// available without any query result.
        /// </summary>
        readonly string m_schema;

        readonly string m_name;

        public CursorTypePropertyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);

            Sql = sqlCursorTypeProperty;

            this.Name = DB2Captions.Properties;

            if (Connection.Type == "DB2")
                this.m_HelpId = "1003";

            // The module name comes from the first non-empty extra segment. The order matches the
            // schema, name and module placeholders.
            Parameters = new object[] { parser.Schema, parser.DatabaseObject, parser.TryGetNotEmptyExtra(0) };
            m_schema = parser.Schema;
            m_name = parser.DatabaseObject;
        }

        /// <summary>
        /// Builds a list-style node rather than this class, with the same query and parameter
        /// order. Its view comes from ObjectInfoViewControl.CreateControl.
        /// </summary>
        public static ITrl CreateCursorTypePropertiesTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl newTrl = new ShowListTrl(uri, conn, new ShowTrlCallback(ObjectInfoViewControl.CreateControl),
                                            null);
            TrlParser parser = new TrlParser(uri);
            newTrl.Sql = sqlCursorTypeProperty;
            newTrl.Name = Common.GlobalString.Properties;

            newTrl.Parameters = new object[] { parser.Schema, parser.DatabaseObject, parser.TryGetNotEmptyExtra(0) };
            return newTrl;
        }

        public static void Init()
        {
            // Only a DB2 text tagged 9.7 is registered; there is no DB2ZOS form.
            sqlCursorTypeProperty = new Sql(typeof(CursorTypePropertyTrl), "ShowCursorTypeProperty", "Cursor Type Property", strCursorTypeProperty, "DB2", "9.7");
        }

        protected override System.Windows.Forms.Control GetControl(System.Windows.Forms.Control previous)
        {
            // Trl is reassigned every time, so a control reused from the previous view shows this
            // node's data.
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
            control.Trl = this;
            return control;
        }


        protected override void SetColumnCaptions(FastTable table)
        {
            if (table == null)
                return;
            TrlUtil.SetColumnCaption(table, "TYPEID", DB2Captions.TypeID);
            TrlUtil.SetColumnCaption(table, "TYPESCHEMA", DB2Captions.TypeSchema);
            TrlUtil.SetColumnCaption(table, "TYPENAME", DB2Captions.TypeName);
            TrlUtil.SetColumnCaption(table, "DEFINER", DB2Captions.Definer);
            TrlUtil.SetColumnCaption(table, "LENGTH", DB2Captions.Length);
            TrlUtil.SetColumnCaption(table, "BASETYPE", DB2Captions.BaseObjectType);
            TrlUtil.SetColumnCaption(table, "BASESCHEMA", DB2Captions.BaseObjectSchema);
            TrlUtil.SetColumnCaption(table, "BASENAME", DB2Captions.BaseObjectName);
            TrlUtil.SetColumnCaption(table, "ANCHORED", DB2Captions.Anchored);
            TrlUtil.SetColumnCaption(table, "VALID", DB2Captions.Valid);
            TrlUtil.SetColumnCaption(table, "GLOBAL_VAR_TYPE", DB2Captions.GlobalVariableType);
            TrlUtil.SetColumnCaption(table, "CREATE_TIME", DB2Captions.Created);
            TrlUtil.SetColumnCaption(table, "ALTER_TIME", DB2Captions.Altered);
            TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Remarks);
            // PUBLISHED is hidden from the grid, but the Published property still reads it.
            TrlUtil.HideColumn(table, "PUBLISHED");

        }

        public string Comment
        {
            // This and the other row-based properties read only Rows[0]. The query is filtered to
            // one schema, name and module, so they need a row to have been fetched.
            get { return this.FastTable.Rows[0]["REMARKS"].ToString().Trim(); }
        }

        public bool Published
        {
            // Only an exact "Y" after trimming counts as published.
            get { return this.FastTable.Rows[0]["PUBLISHED"].ToString().Trim() == "Y"; }
        }

        public string Length
        {
            get { return this.FastTable.Rows[0]["LENGTH"].ToString().Trim(); }
        }

        public string CursorTypeSchema
        {
            get { return m_schema; }
        }

        public string CursorTypeName
        {
            get { return m_name; }
        }


        public string BaseSchema
        {
            get
            {
                return this.FastTable.Rows[0]["BASESCHEMA"].ToString().Trim();
            }
        }

        public string BaseName
        {
            get
            {
                return this.FastTable.Rows[0]["BASENAME"].ToString().Trim();
            }
        }

        public string BaseType
        {
            get { return this.FastTable.Rows[0]["BASETYPE"].ToString().Trim(); }
        }

        public bool Anchored
        {
            get
            {
                // Compares against the query's own 'Yes' and 'No' labels. ANCHORED is 'Yes' for a
                // '*' dependency row or a base type of 'v' or 'V'.
                string anStr = this.FastTable.Rows[0]["ANCHORED"].ToString().Trim();

                if (anStr == "Yes")
                    return true;

                return false;
            }
        }


        #region ITrlHelpTopic

        public string HelpTopic
        {
            get
            {
                return this.m_HelpId;
            }
        }

        public string HelpFile
        {
            get { return "Toad.chm"; }
        }

        #endregion

        /// <summary>
        /// Static field initializers run before any static method, so Init can use this string
        /// although it is declared later. COALESCE maps a null module on both sides to the same
        /// backtick, so a null parameter matches types with no TYPEMODULENAME.
        /// </summary>
        static string strCursorTypeProperty =
            "\r\nSELECT T.TYPEID, SYSIBM.RTRIM(T.TYPESCHEMA) AS TYPESCHEMA, T.TYPENAME, T.DEFINER, T.LENGTH," +
      "      \r\n      SYSIBM.RTRIM(D.BSCHEMA) AS BASESCHEMA, D.BNAME AS BASENAME," +
      "\r\n      CASE D.BTYPE WHEN 'A' THEN 'Alias'" +
           "\r\n                   WHEN 'R' THEN 'Row type'  " +
           "\r\n                   WHEN 'T' THEN 'Table'" +
      "\r\n                   WHEN 'U' THEN 'Typed table'" +
           "\r\n                   WHEN 'V' THEN 'View'" +
      "\r\n                   WHEN 'W' THEN 'Typed view'" +
      "\r\n                   WHEN 'v' THEN 'Global variable'" +

      "\r\n              ELSE D.BTYPE END AS BASETYPE," +
      "\r\n      CASE WHEN A.BNAME <> '' THEN 'Yes'" +
      "\r\n           WHEN (D.BTYPE = 'v') THEN 'Yes'" +
      "\r\n           WHEN (D.BTYPE = 'V') THEN 'Yes'" +
      "\r\n           ELSE 'No' END AS ANCHORED," +
      "\r\n      CASE WHEN C.METATYPE = 'C' THEN 'Cursor'" +
      "\r\n           WHEN (C.METATYPE = 'S' AND C.TYPENAME = 'CURSOR') THEN 'Cursor'" +
      "\r\n           WHEN C.METATYPE = 'F' THEN 'Row'" +
      "\r\n           WHEN (C.METATYPE = 'S' AND C.TYPENAME = 'ROW') THEN 'Row'           " +
      "\r\n           ELSE '' END AS GLOBAL_VAR_TYPE," +
      "\r\n      CASE T.VALID WHEN 'Y' THEN 'Yes'" +
      "\r\n                   ELSE 'No' END AS VALID,      " +
      "\r\n      T.CREATE_TIME, T.ALTER_TIME, T.REMARKS,\r\n      T.PUBLISHED" +
      "\r\n" +
      "\r\nFROM SYSCAT.DATATYPES T" +
      "\r\nLEFT OUTER JOIN SYSCAT.DATATYPEDEP D ON D.TYPEMODULENAME is NULL AND T.TYPESCHEMA = D.TYPESCHEMA AND T.TYPENAME = D.TYPENAME AND D.BTYPE <> '*'" +
      "\r\nLEFT OUTER JOIN SYSCAT.DATATYPEDEP A ON A.TYPEMODULENAME is NULL AND T.TYPESCHEMA = A.TYPESCHEMA AND T.TYPENAME = A.TYPENAME AND A.BTYPE = '*'" +
      "\r\nLEFT OUTER JOIN SYSCAT.VARIABLES V ON D.BSCHEMA = V.VARSCHEMA AND D.BNAME = V.VARNAME" +
      "\r\nLEFT OUTER JOIN SYSCAT.DATATYPES C ON V.TYPESCHEMA = C.TYPESCHEMA AND V.TYPENAME = C.TYPENAME" +
      "\r\n" +
      "\r\nWHERE T.METATYPE = 'C' " +
      "\r\n    AND T.TYPESCHEMA = ?" +
      "\r\n    AND T.TYPENAME = ?" +
      "\r\n    AND COALESCE(T.TYPEMODULENAME, '`') =  COALESCE(CAST(? AS VARCHAR(150)),'`')" +
      "\r\n" +
      "\r\nORDER BY T.TYPENAME" +
      "\r\nFOR FETCH ONLY WITH UR";

    }

}
