/*
 * Builds the Properties tab for a view. CreateTrl sets up a SybaseShowTrl at the view's Location
 * plus "/VIEWINFO". It runs ViewInformationSql with the view name and the first parser extra
 * value. When the query completes, trl_QueryDone gives captions to the four columns that
 * CreateControl lists in the General category.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.SAP.Dov.ASE.User;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Args; 
using Quest.Toad.Trl.Args.Tab;
using Quest.Toad.Trl.Args.TrlCallback;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.ASE.View;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    /// <summary>
    /// Functions for building the view info tab.
    /// </summary>
    public static class ViewInfoTab
    {
        /// <summary>
        /// Creates a control for the passed in <see cref="ShowTrl" /> object.
        /// </summary>
        /// <param name="trl"><see cref="ShowTrl" /> to create a control for.</param>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);
            control.Categories.Clear();
            control.Fields.Clear();
            VerticalGridCategory general = control.Categories.Add(Global.GetString("General"));
            control.DefaultCategory = general;
            // These four keys must match the column names renamed in trl_QueryDone.
            control.Fields.Add("ViewName", general);
            control.Fields.Add("ViewOwner", general);
            control.Fields.Add("ViewType", general);
            control.Fields.Add("CreateDate", general);
            control.Trl = trl;

            return control;
        }

        #region Trl Creation
        /// <summary> Creates a view info trl object. </summary>
        public static ITrl CreateTrl(ViewTrl viewTrl, IConnection conn)
        {
            SybaseShowTrl result = new SybaseShowTrl(
               viewTrl.Location + "/VIEWINFO",
               conn,
               CreateControl);
            // The handler is attached before the query runs, so the captions are set once the
            // result arrives.
            result.QueryDone += trl_QueryDone;

            result.Name = Global.GetString("Properties");
            result.Sql = InitSql.ViewInformationSql;
            // The second parameter comes from Parser.Extra[0], so building this tab throws if
            // Extra has no elements.
            result.Parameters = new object[] { viewTrl.Name, viewTrl.Parser.Extra[0] };

            return result as ITrl;
        }
        /// <summary>
        /// Sets a readable caption on each of the four result columns that the property view
        /// displays.
        /// </summary>
        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;

            FastUtil.RenameCaption(trl.FastTable, "ViewName", Global.GetString("View name"));
            FastUtil.RenameCaption(trl.FastTable, "ViewOwner", Global.GetString("View owner"));
            FastUtil.RenameCaption(trl.FastTable, "ViewType", Global.GetString("View type"));
            FastUtil.RenameCaption(trl.FastTable, "CreateDate", Global.GetString("View creation date"));
        }
        #endregion
    }
}
