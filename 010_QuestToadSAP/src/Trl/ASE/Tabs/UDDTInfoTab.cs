/*
 * Builds the Properties tab for a user-defined datatype as a one-category property grid. CreateTrl
 * queries the type's details by name and hooks trl_QueryDone. CreateControl lays out nine fields
 * in General. trl_QueryDone gives those same nine result columns readable captions. The field
 * names in CreateControl and the column names in trl_QueryDone are the result column names, so
 * they must match what the InitSql.UserDatatypeInfo query returns.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.UDDT;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class UDDTInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl result = null;

            // The result is rebuilt on every call by clearing categories and fields, so reusing a
            // control never duplicates rows.
            result = BasePropertyViewControl.CheckControl(trl, oldControl);

            result.Categories.Clear();
            result.Fields.Clear();

            VerticalGridCategory generalCategory = result.Categories.Add(Global.GetString("General"));

            result.DefaultCategory = generalCategory;
            // Field order here is the display order in the grid; prec and scale sit next to each
            // other, and length follows variable.
            result.Fields.Add("name", generalCategory);
            result.Fields.Add("owner", generalCategory);
            result.Fields.Add("basetype", generalCategory);
            result.Fields.Add("prec", generalCategory);
            result.Fields.Add("scale", generalCategory);
            result.Fields.Add("variable",generalCategory);
            result.Fields.Add("length",generalCategory);
            result.Fields.Add("ident",generalCategory);
            result.Fields.Add("allownulls",generalCategory);
            
            result.Trl = trl;
            return result;
        }

        public static ITrl CreateTrl(UserDefinedDatatypeTrl uddtTrl, IConnection conn)
        {
            // "/UDDTINFO" places this tab under the datatype's own location.
            ShowTrl trl = new ShowTrl(uddtTrl.Location + "/UDDTINFO", conn, CreateControl);
            trl.QueryDone += new EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Properties");
            trl.Sql = InitSql.UserDatatypeInfo;
            // The only parameter is the datatype name; no owner or database qualifier is passed.
            trl.Parameters = new object[] { uddtTrl.Name };
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = sender as ShowTrl;

            // Each call pairs a raw column name with a localized caption looked up through
            // Global.GetString.
            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Name"));
            FastUtil.RenameCaption(trl.FastTable, "owner", Global.GetString("Owner"));
            FastUtil.RenameCaption(trl.FastTable, "basetype", Global.GetString("Base type"));
            FastUtil.RenameCaption(trl.FastTable, "prec", Global.GetString("Precision"));
            FastUtil.RenameCaption(trl.FastTable, "scale", Global.GetString("Scale"));
            FastUtil.RenameCaption(trl.FastTable, "variable", Global.GetString("Variable length"));
            FastUtil.RenameCaption(trl.FastTable, "length", Global.GetString("Length"));
            FastUtil.RenameCaption(trl.FastTable, "ident", Global.GetString("Identity"));
            FastUtil.RenameCaption(trl.FastTable, "allownulls", Global.GetString("Allow nulls"));

        }
    }
}
