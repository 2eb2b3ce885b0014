/*
 * Backs the Properties page of a row type. A single catalog query, keyed on schema and type name,
 * returns the type's attributes, and a property view control bound to this node displays them.
 * Init must run before the constructor or CreateRowTypePropertiesTrl, because both copy the static
 * query it builds. SetColumnCaptions relabels the result columns, while Comment and Length read
 * the first result row. CreateRowTypePropertiesTrl offers the same query through a generic
 * ShowListTrl instead.
 */
using System;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Loading;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.RowType
{
    public sealed class RowTypePropertyTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        private readonly string m_HelpId;
        private static Sql sqlRowTypeProperty;

        private readonly string m_schema;
        private readonly string m_name;

        public RowTypePropertyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);

            Sql = sqlRowTypeProperty;
            Name = DB2Captions.Properties;
            m_HelpId = "1003";
            // Schema, then type name, matching the order of TYPESCHEMA = ? and TYPENAME = ? in the
            // query.
            Parameters = new object[] { parser.Schema, parser.DatabaseObject };

            m_schema = parser.Schema;
            m_name = parser.DatabaseObject;
        }

        public static ITrl CreateRowTypePropertiesTrl(String uri, IConnection conn, string description)
        {
            // ObjectInfoViewControl.CreateControl is the control factory here, in place of the
            // property view used by GetControl.
            ShowListTrl trl = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null);

            TrlParser parser = new TrlParser(uri);

            trl.Sql = sqlRowTypeProperty;
            trl.Name = Common.GlobalString.Properties;
            trl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };

            return trl;
        }

        public static new void Init()
        {
            // strRowTypeProperty is set by a static field initializer, so it already holds its
            // text when this static method runs, even though it is declared further down.
            sqlRowTypeProperty = new Sql(typeof(RowTypePropertyTrl), "ShowRowTypeProperty", "Row Type Property", strRowTypeProperty, "DB2", "9.7");
        }

        protected override void SetColumnCaptions(FastTable table)
        {
            if (null == table)
                return;

            TrlUtil.SetColumnCaption(table, "TYPEID", DB2Captions.TypeID);
            TrlUtil.SetColumnCaption(table, "TYPESCHEMA", DB2Captions.TypeSchema);
            TrlUtil.SetColumnCaption(table, "TYPENAME", DB2Captions.TypeName);
            TrlUtil.SetColumnCaption(table, "DEFINER", DB2Captions.Definer);
            TrlUtil.SetColumnCaption(table, "ATTRCOUNT", DB2Captions.Fields);
            TrlUtil.SetColumnCaption(table, "ANCHORED", DB2Captions.Anchored);
            TrlUtil.SetColumnCaption(table, "VALID", DB2Captions.Valid);
            TrlUtil.SetColumnCaption(table, "CREATE_TIME", DB2Captions.Created);
            TrlUtil.SetColumnCaption(table, "ALTER_TIME", DB2Captions.Altered);
            TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Remarks);
            TrlUtil.SetColumnCaption(table, "LENGTH", DB2Captions.Length);
        }

        protected override Control GetControl(Control previous)
        {
            // The previous control is passed to CheckControl, and the control it returns is
            // rebound to this node.
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
            control.Trl = this;
            return control;
        }

        /// <summary>
        /// Comment and Length both index row 0, so they need a loaded table with at least one row.
        /// Both trim the text they return.
        /// </summary>
        public string Comment => FastTable.Rows[0]["REMARKS"].ToString().Trim();
        /// <summary>
        /// The property query selects the LENGTH column of the data type, which this lookup reads.
        /// </summary>
        public string Length => FastTable.Rows[0]["LENGTH"].ToString().Trim();
        public string Schema => m_schema;
        public string RowTypeName => m_name;
        public string HelpTopic => m_HelpId;
        public string HelpFile => "Toad.chm";

        /// <summary>
        /// Uses the same anchoring rule as the row type list query, but module-level dependency
        /// rows are excluded with TYPEMODULENAME IS NULL instead of being matched with COALESCE.
        /// </summary>
        private static string strRowTypeProperty = @"SELECT DISTINCT {{Count(Start)}} T.TYPEID, SYSIBM.RTRIM(T.TYPESCHEMA) AS TYPESCHEMA, T.TYPENAME, T.DEFINER, T.ATTRCOUNT,
      CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN 'Yes'
           ELSE 'No' END AS ANCHORED,
      CASE T.VALID WHEN 'Y' THEN 'Yes'
                   ELSE 'No' END AS VALID,      
      T.CREATE_TIME, T.ALTER_TIME, T.REMARKS, T.LENGTH
      FROM SYSCAT.DATATYPES T
      LEFT OUTER JOIN SYSCAT.DATATYPEDEP D ON D.TYPEMODULENAME is NULL AND T.TYPESCHEMA = D.TYPESCHEMA AND T.TYPENAME = D.TYPENAME AND D.BTYPE <> '*'
      LEFT OUTER JOIN SYSCAT.DATATYPEDEP A ON A.TYPEMODULENAME is NULL AND T.TYPESCHEMA = A.TYPESCHEMA AND T.TYPENAME = A.TYPENAME AND A.BTYPE = '*'
      LEFT OUTER JOIN SYSCAT.VARIABLES V ON D.BSCHEMA = V.VARSCHEMA AND D.BNAME = V.VARNAME
      LEFT OUTER JOIN SYSCAT.DATATYPES C ON V.TYPESCHEMA = C.TYPESCHEMA AND V.TYPENAME = C.TYPENAME      
      WHERE T.METATYPE IN ('F') AND T.TYPEMODULENAME IS NULL AND T.TYPESCHEMA = ? and T.TYPENAME = ?
      ORDER BY T.TYPENAME
      FOR FETCH ONLY WITH UR";
    }
}
