/*
 * Lists the attributes of one DB2 structured type in a grid. Init must run before any instance is
 * built, because the constructor copies the static query into the instance and would otherwise
 * copy null. The constructor binds the type's schema and name from the trl as the two query
 * parameters. When the query completes, Done sets localized captions and turns the Y/N flag
 * columns into Yes/No before the inherited handling runs. Show reuses a grid control passed in, or
 * makes a new one.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.StructuredType
{
    /// <summary>
    /// Shows the Attribute of a DB2 Structured Type
    /// </summary>
    public sealed class StructuredTypeAttributeTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlHelpTopic
    {
        //A SQL sentence for retrieve the Attributes of a structured type
        static Sql sqlStructuredTypeAttribute;

        /// <summary>
        /// Keys are the upper-case column names, because DB2 folds the query's unquoted aliases to
        /// upper case; METATYPE gets no caption here and keeps its own name.
        /// </summary>
        private void setColumnCaptions()
        {
            FastTable.Columns[("ATTR_NAME")].Caption = Global.GetString("Name");
            FastTable.Columns[("ATTR_TYPESCHEMA")].Caption = Global.GetString("Type Schema");
            FastTable.Columns[("ATTR_TYPENAME")].Caption = Global.GetString("Type name");
            FastTable.Columns[("SOURCE_TYPESCHEMA")].Caption = Global.GetString("Source Schema");
            FastTable.Columns[("SOURCE_TYPENAME")].Caption = Global.GetString("Source Type");
            FastTable.Columns[("ORDINAL")].Caption = Global.GetString("Position");
            FastTable.Columns[("LENGTH")].Caption = Global.GetString("Length");
            FastTable.Columns[("SCALE")].Caption = Global.GetString("Scale");
            FastTable.Columns[("CODEPAGE")].Caption = Global.GetString("Code page");
            FastTable.Columns[("LOGGED")].Caption = Global.GetString("Logged");
            FastTable.Columns[("COMPACT")].Caption = Global.GetString("Compacted");
            FastTable.Columns[("TARGET_TYPESCHEMA")].Caption = Global.GetString("Target type schema");
            FastTable.Columns[("TARGET_TYPENAME")].Caption = Global.GetString("Target type name");
        }

        private void replaceRowValue()
        {
            foreach (FastRow row in FastTable.Rows)
            {
                // The flag is trimmed of trailing blanks before matching, and the two arrays pair
                // Y with Yes and N with No by position.
                row[("LOGGED")] = DBUtil.ReplaceColumnValue(row[("LOGGED")].ToString().TrimEnd(), new string[]{"Y","N"},
                    new string[]{"Yes","No"});

                row[("COMPACT")] = DBUtil.ReplaceColumnValue(row[("COMPACT")].ToString().TrimEnd(), new string[]{"Y","N"},
                    new string[]{"Yes","No"});

            }
        }

        public static void Init()
        {
            // Builds the shared query once and keeps it in the static field that every instance
            // reads.
            sqlStructuredTypeAttribute = new Sql(typeof(StructuredTypeAttributeTrl),
                "ShowStructuredTypeAttribute",
                "Structured Type Attribute",
                strStructuredTypeAttribute, "DB2",
                "8.1");
        }
        
        /// <summary>
        /// The join to SysCat.Datatypes on the attribute's own type classifies each attribute:
        /// MetaType 'S' gives Built-In, 'R' gives Structured, and any other value gives Distinct.
        /// Rows come back in Ordinal order, so the grid follows declaration position. The two
        /// markers take the owning type's schema and then its name.
        /// </summary>
        static string strStructuredTypeAttribute = @"
select A.Attr_Name, SYSIBM.RTRIM(A.Attr_TypeSchema) as Attr_TypeSchema, A.Attr_TypeName,
    SYSIBM.RTRIM(A.Source_TypeSchema) as Source_TypeSchema, A.Source_TypeName,
    A.Ordinal,
    A.Length, A.Scale,
    A.CodePage, A.Logged, A.Compact,
   
    case when D.MetaType='S' then 'Built-In'
        when D.MetaType='R' then 'Structured'
        else 'Distinct'
    end AS MetaType,

    SYSIBM.RTRIM(a.target_typeschema) AS target_typeschema,
    a.target_typename

from SysCat.Attributes A,
  SysCat.Datatypes  D
where (A.TypeSchema,A.TypeName)= ( ? , ? )
and (A.Attr_TypeSchema,A.Attr_TypeName)=(D.TypeSchema,D.TypeName)
order by A.Ordinal
for fetch only with ur";

        /// <summary>
        /// Constructor for the class
        /// </summary>
        public StructuredTypeAttributeTrl(string trl, IConnection conn)
            : base(trl, conn)
        {

            var parser = new TrlParser(trl);
            Sql = sqlStructuredTypeAttribute;
            Name = Global.GetString("Attribute");
            // The order must match the markers in the WHERE clause: schema first, then type name.
            Parameters = new[] { parser.Schema, parser.DatabaseObject };
        }

        protected override void Done(object sender, EventArgs args)
        {
            // Both adjustments run before base.Done, so the table is already renamed and rewritten
            // when the inherited handling continues.
            setColumnCaptions();
            replaceRowValue();
            base.Done(sender, args);
        }

        public override Control Show(Control previous)
        {
            // Reusing a grid that is passed in keeps the existing control and only swaps the trl
            // it displays.
            BaseGridViewControl result = previous is BaseGridViewControl ? (BaseGridViewControl) previous : new BaseGridViewControl();
            result.Trl = this;
            return result;
        }

        /// <summary>
        /// The explicit interface call always passes null, so it gets a new grid.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }

        /// <summary>
        /// Help topic index for the class
        /// </summary>
        public string HelpTopic
        {
            get
            {
                return "1003"; 
            }
        }

        /// <summary>
        /// Help file for the class
        /// </summary>
        public string HelpFile
        {
            get { return "Toad.chm"; }
        }
    }
}
