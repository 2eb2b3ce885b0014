/*
 * Shows the properties of one DB2 structured type. It queries SysCat.Datatypes for metatype 'R',
 * left-joined to SysCat.hierarchies for the direct supertype, bound to the schema and type name
 * parsed from the TRL. Done hides four columns, gives the rest readable captions and rewrites Y/N
 * flags as Yes/No before the base class finishes. Show puts the TRL into a
 * BasePropertyViewControl. CreateStructuredTypePropertiesTrl builds a ShowListTrl on the same
 * statement, so Init must run before either path.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

#endregion

namespace Quest.Toad.DB2.Trl.StructuredType
{
    public sealed class StructuredTypePropertyTrl : DB2BaseSqlTrl, ITrlShowExtended
    {
        static Sql sqlStructuredTypeProperty;

        /// <summary>
        /// Columns are looked up by upper-case names because DB2 returns unquoted aliases such as
        /// dt.TypeSchema or ParentSchema in upper case.
        /// </summary>
        void setColumnCaptions()
        {
            this.FastTable.Columns["TYPESCHEMA"].Caption = Global.GetString("Schema");
            this.FastTable.Columns["TYPENAME"].Caption = Global.GetString("Name");
            this.FastTable.Columns["PARENTSCHEMA"].Caption = Global.GetString("Schema of the source type");
            this.FastTable.Columns["PARENTTYPENAME"].Caption = Global.GetString("Name of the source type");
            this.FastTable.Columns["REMARKS"].Caption = Global.GetString("Comment");
            this.FastTable.Columns["LENGTH"].Caption = Global.GetString("Length of the reference representation");
            this.FastTable.Columns["CREATE_TIME"].Caption = Global.GetString("Created");
            this.FastTable.Columns["DEFINER"].Caption = Global.GetString("Definer");
            this.FastTable.Columns["INSTANTIABLE"].Caption = Global.GetString("Type can be instantiated");
            this.FastTable.Columns["WITH_FUNC_ACCESS"].Caption =
                Global.GetString("Methods can be invoked using function notation");
            // This caption asks the opposite of the catalog flag, so replaceRowValue maps FINAL's
            // Y to No.
            this.FastTable.Columns["FINAL"].Caption = Global.GetString("Type can have subtypes");
            this.FastTable.Columns["INLINE_LENGTH"].Caption =
                Global.GetString("Length of type that can be kept with base table row");
            this.FastTable.Columns["NATURAL_INLINE_LENGTH"].Caption = Global.GetString("System-calculated inline length");
        }

        /// <summary>
        /// Rows are updated in place after the query has filled the table.
        /// </summary>
        void replaceRowValue()
        {
            foreach (FastRow row in this.FastTable.Rows)
            {
                // Trimming first lets a blank-padded flag still match 'Y' or 'N'.
                row["INSTANTIABLE"] = DBUtil.ReplaceColumnValue(row["INSTANTIABLE"].ToString().TrimEnd(),
                    new string[2]{"Y", "N"}, new string[2]{"Yes", "No"});

                row["WITH_FUNC_ACCESS"] = DBUtil.ReplaceColumnValue(row["WITH_FUNC_ACCESS"].ToString().TrimEnd(),
                    new string[2]{"Y", "N"}, new string[2]{"Yes", "No"});

                // The mapping is inverted here, so 'Y' shows as 'No' under the caption "Type can
                // have subtypes".
                row["FINAL"] = DBUtil.ReplaceColumnValue(row["FINAL"].ToString().TrimEnd(),
                    new string[2]{"Y", "N"}, new string[2]{"No", "Yes"});
            }
        }

        public static void Init()
        {
            sqlStructuredTypeProperty = new Sql(typeof(StructuredTypePropertyTrl),
                "ShowStructuredTypeProperty", "Structured Type Property",
                strStructuredTypeProperty, "DB2", "8.1");
        }

        public StructuredTypePropertyTrl(string trl, IConnection conn) : base(trl, conn)
        {
            TrlParser pmsLex = new TrlParser(trl);
            Sql = sqlStructuredTypeProperty;
            this.Name = DB2Captions.Properties;
            this.Parameters = new object[] { pmsLex.Schema, pmsLex.DatabaseObject };
        }

        /// <summary>
        /// Builds a generic ShowListTrl, not an instance of this class, with
        /// ObjectInfoViewControl.CreateControl as its view factory. It binds the same statement and
        /// parameters but gets none of the column hiding, captions or value rewriting in this
        /// class's Done.
        /// </summary>
        public static ITrl CreateStructuredTypePropertiesTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl showListTrl = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null);
            TrlParser pmsLex = new TrlParser(uri);
            showListTrl.Sql = sqlStructuredTypeProperty;
            showListTrl.Name = DB2Captions.Properties;
            showListTrl.Parameters = new object[] { pmsLex.Schema, pmsLex.DatabaseObject };
            return (ITrl) showListTrl;
        }

        /// <summary>
        /// Order: hide, caption, rewrite, then base.Done, so the base class sees the final captions
        /// and values.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            TrlUtil.HideColumn(this.FastTable, "SOURCESCHEMA");
            TrlUtil.HideColumn(this.FastTable, "SOURCENAME");
            TrlUtil.HideColumn(this.FastTable, "SCALE");
            TrlUtil.HideColumn(this.FastTable, "CODEPAGE");
            setColumnCaptions();
            replaceRowValue();
            base.Done(sender, args);
        }

        public override Control Show(Control previous)
        {
            // CheckControl receives the previous control. Whatever control it returns is pointed
            // at this TRL before being shown.
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl((ITrl) this, previous);
            control.Trl = (ITrl) this;
            return (Control) control;
        }

        /// <summary>
        /// Passes null as the previous control, so CheckControl has no control to reuse.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }

        public string HelpTopic
        {
            get { return "1003"; }
        }

        public string HelpFile
        {
            get { return "Toad.chm"; }
        }

        /// <summary>
        /// The parameters bind to dt.TypeSchema, then dt.TypeName. dt2.metatype='R' sits in the
        /// join condition, so a type without a supertype row still appears, with null ParentSchema
        /// and ParentTypeName.
        /// </summary>
        private static string strStructuredTypeProperty =
                    "select dt.TypeSchema, dt.TypeName, dt.Definer, dt.Create_Time, dt2.super_schema as ParentSchema, dt2.super_name as ParentTypeName, dt.Length, dt.Instantiable, dt.With_Func_Access, dt.Final, dt.Inline_Length, dt.sourceschema, dt.sourcename, dt.scale, dt.codepage, dt.Natural_Inline_Length, dt.Remarks from SysCat.Datatypes dt left outer join SysCat.hierarchies dt2 on dt2.sub_schema = dt.typeschema and dt2.sub_name = dt.typename and dt2.metatype='R' where dt.Metatype = 'R'  and dt.TypeSchema = ? and dt.TypeName = ? for fetch only with ur";

    }
}
