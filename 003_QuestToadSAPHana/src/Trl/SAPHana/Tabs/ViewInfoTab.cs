/*
 * Builds the properties tab for a view node. CreateTrl makes a SAPHanaShowTrl at the view's
 * location plus "/VIEWINFO", querying by schema and view name, and CreateControl supplies the
 * property control. After the query completes, trl_QueryDone gives the result columns readable
 * captions.
 */
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Common;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.User;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    public static class ViewInfoTab
    {
        /// <summary>
        /// Create the control.
        /// </summary>
        /// <param name="trl">The trl.</param>
        /// <param name="oldControl">The old control.</param>
        /// <returns></returns>
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            // Same pattern as the user tab: CheckControl receives the trl and the old control, and
            // the returned control is then bound to this trl.
            BasePropertyViewControl infoControl = BasePropertyViewControl.CheckControl(trl, oldControl);
            infoControl.Trl = trl;
            return infoControl;
        }

        public static ITrl CreateTrl(ViewTrl viewTrl, Db.IConnection conn)
        {
            SAPHanaShowTrl trl = new SAPHanaShowTrl(viewTrl.Location + "/VIEWINFO", conn, new ShowTrlCallback(CreateControl))
            {
                Name = Global.GetString("Properties"),
                Sql = InitSql.ViewInformationSql,
                Parameters = new object[] { viewTrl.Parser.Schema, viewTrl.Name }
            };
            trl.QueryDone += trl_QueryDone;
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            // The cast relies on this handler being attached only in CreateTrl, to a
            // SAPHanaShowTrl.
            SAPHanaShowTrl showTrl = (SAPHanaShowTrl)sender;
            // Each call replaces one raw column name with a caption from Global.GetString.
            // OWNER_NAME is shown simply as Owner.
            FastUtil.RenameCaption(showTrl.FastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
            FastUtil.RenameCaption(showTrl.FastTable, "VIEW_NAME", Global.GetString("View Name"));
            FastUtil.RenameCaption(showTrl.FastTable, "VIEW_OID", Global.GetString("View ID"));
            FastUtil.RenameCaption(showTrl.FastTable, "VIEW_TYPE", Global.GetString("View Type"));
            FastUtil.RenameCaption(showTrl.FastTable, "OWNER_NAME", Global.GetString("Owner"));
            FastUtil.RenameCaption(showTrl.FastTable, "IS_COLUMN_VIEW", Global.GetString("Is Column View"));
            FastUtil.RenameCaption(showTrl.FastTable, "HAS_STRUCTURED_PRIVILEGE_CHECK", Global.GetString("With sturctured privilege check"));
            FastUtil.RenameCaption(showTrl.FastTable, "HAS_CACHE", Global.GetString("Has Cache"));
            FastUtil.RenameCaption(showTrl.FastTable, "CACHE_RETENTION", Global.GetString("Cache retention"));
            FastUtil.RenameCaption(showTrl.FastTable, "CACHE_FILTER", Global.GetString("Cache filter"));
        }
    }
}
