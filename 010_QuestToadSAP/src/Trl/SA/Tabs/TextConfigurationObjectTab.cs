/*
 * Builds the Properties tab for a text configuration object. CreateTrl runs
 * SqlTextConfigurationObjectInfo with the object's name and its owner from
 * ConfigurationObjectData. CreateControl sets up a property grid with only an empty General
 * category. Once data arrives, trl_QueryDone hides six columns and relabels seven others.
 */
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl.SA.ConfigurationObject;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public static class TextConfigurationObjectTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl ctl = BasePropertyViewControl.CheckControl(trl, oldControl);
            ctl.Categories.Clear();
            ctl.Fields.Clear();

            // No fields are added here, unlike in the table and procedure tabs; only the default
            // category is set.
            var catGeneral = ctl.Categories.Add(Global.GetString("General"));
            ctl.DefaultCategory = catGeneral;

            ctl.Trl = trl;
            return ctl;
        }

        public static ITrl CreateTrl(ConfigurationObjectTrl pTrl, Toad.Db.IConnection conn)
        {
            var trl = new SybaseShowTrl(pTrl.Location + "/CONFIGURATIONOBJECTINFO", conn, new ShowTrlCallback(CreateControl));
            trl.QueryDone += new System.EventHandler(trl_QueryDone);

            trl.Name = Global.GetString("Properties");
            trl.Sql = ConfigurationObjectTrl.SqlTextConfigurationObjectInfo;
            // The owner comes from ConfigurationObjectData, not from the parser's Extra[0] as in
            // the other tabs.
            trl.Parameters = new object[] {pTrl.Name, pTrl.ConfigurationObjectData.ConfigurationObjectOwner };
            return trl;
        }

        private static void trl_QueryDone(object sender, System.EventArgs e)
        {
            var trl = (BaseSqlTrl)sender;

            // The six hidden columns, such as object_id and creator, get no caption; only the
            // seven columns below are relabelled for display.
            FastUtil.HideColumn(trl.FastTable, "object_id");
            FastUtil.HideColumn(trl.FastTable, "creator");
            FastUtil.HideColumn(trl.FastTable, "external_term_breaker");
            FastUtil.HideColumn(trl.FastTable, "prefilter");
            FastUtil.HideColumn(trl.FastTable, "char_stoplist");
            FastUtil.HideColumn(trl.FastTable, "nchar_stoplist");

            FastUtil.RenameCaption(trl.FastTable, "text_config_name", Global.GetString("Name"));
            FastUtil.RenameCaption(trl.FastTable, "user_name", Global.GetString("Owner"));
            FastUtil.RenameCaption(trl.FastTable, "term_breaker", Global.GetString("Term Breaker"));
            FastUtil.RenameCaption(trl.FastTable, "min_term_length", Global.GetString("Mini. Term Length"));
            FastUtil.RenameCaption(trl.FastTable, "max_term_length", Global.GetString("Max. Term Length"));
            FastUtil.RenameCaption(trl.FastTable, "collation", Global.GetString("Collation"));
            FastUtil.RenameCaption(trl.FastTable, "remarks", Global.GetString("Comment"));
        }
    }
}
