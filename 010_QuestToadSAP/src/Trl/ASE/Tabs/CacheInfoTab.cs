/*
 * Builds the read-only "Properties" tab for a single cache. CreateTrl makes a ShowTrl under the
 * cache's location that runs the cache-information query for the cache's name, and it attaches
 * trl_QueryDone. That handler rescales the first row's two size values and labels every column,
 * putting the chosen unit into the size captions. CreateControl is the callback that lays the
 * columns out in one "General" category of a vertical property grid. CreateDeviceCacheTrl builds a
 * separate device-cache tab with no control callback and no post-query handling.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Shared;
using Quest.Toad.SAP.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    static public class CacheInfoTab
    {

        /// <summary>
        /// Gets a property view from CheckControl, which may hand back oldControl. It then rebuilds
        /// the layout, and the field keys are the same column names that trl_QueryDone relabels.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);

            // Clearing comes first because a reused control still holds the previous layout, and
            // adding the fields again would duplicate them.
            control.Categories.Clear();
            control.Fields.Clear();

            VerticalGridCategory general = control.Categories.Add(Global.GetString("General"));

            control.DefaultCategory = general;
            control.Fields.Add("name", general);
            control.Fields.Add("status", general);
            control.Fields.Add("runningSize", general);
            control.Fields.Add("configuredSize", general);
            control.Fields.Add("cache_type", general);

            control.Trl = trl;
            return control;
        }


        public static ITrl CreateTrl(Quest.Toad.SAP.Trl.ASE.Cache.CacheTrl cacheTrl, IConnection conn)
        {
            var trl = new ShowTrl(cacheTrl.Location + "/CACHEINFO", conn, new ShowTrlCallback(CreateControl));
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Properties");
            trl.Sql = Quest.Toad.SAP.Trl.ASE.Cache.CacheListTrl.CacheInformation;
            // The cache name is the only query parameter.
            trl.Parameters = new object[] { cacheTrl.Name };
            return trl;
        }

        static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = sender as ShowTrl;

            // Both units start at B. If no row comes back, the captions read "in B".
            Util.HelperFunctions.FileSizeUoM runningUoM = Util.HelperFunctions.FileSizeUoM.B;
            Util.HelperFunctions.FileSizeUoM configuredUoM = Util.HelperFunctions.FileSizeUoM.B;

            FastTable results = trl.Data as FastTable;
            if (results != null && results.Rows.Count > 0)
            {
                double configured = 0;
                double running = 0;
                // A null cell leaves the value at 0. Text that fails to parse also gives 0,
                // because TryParse sets its out value to 0 on failure.
                if (results.Rows[0]["runningSize"] != null)
                {
                    double.TryParse(results.Rows[0]["runningSize"].ToString(), out running);
                }
                if (results.Rows[0]["configuredSize"] != null)
                {
                    double.TryParse(results.Rows[0]["configuredSize"].ToString(), out configured);
                }
                // AutoConvertKB returns the rescaled number and reports its unit through the out
                // parameter. That unit is used in the captions below.
                running = Util.HelperFunctions.AutoConvertKB(running, out runningUoM);
                configured = Util.HelperFunctions.AutoConvertKB(configured, out configuredUoM);

                // The converted numbers are written back into row 0 so the grid shows them in the
                // same unit as the caption. Only the first row is touched.
                results.Rows[0]["runningSize"] = running;
                results.Rows[0]["configuredSize"] = configured;
            }

            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Cache name"));
            FastUtil.RenameCaption(trl.FastTable, "status", Global.GetString("Status"));
            FastUtil.RenameCaption(trl.FastTable, "runningSize", Global.GetString("Running size in {0}", Enum.GetName(typeof(Util.HelperFunctions.FileSizeUoM), runningUoM)));
            FastUtil.RenameCaption(trl.FastTable, "configuredSize", Global.GetString("Configured size in {0}", Enum.GetName(typeof(Util.HelperFunctions.FileSizeUoM), configuredUoM)));
            FastUtil.RenameCaption(trl.FastTable, "cache_type", Global.GetString("Cache Type"));
        }

        /// <summary>
        /// Accepts any ITrl as parent. No callback, parameters or QueryDone handler are set, so the
        /// columns keep the names the query returns.
        /// </summary>
        public static ITrl CreateDeviceCacheTrl(ITrl trl, IConnection conn)
        {
            var showTrl = new ShowTrl(trl.Location + "/DEVICECACHE", conn, null);
            showTrl.Name = Global.GetString("Properties");
            showTrl.Sql = Quest.Toad.SAP.SQL.InitSql.DeviceCacheSql;
            return showTrl;
        }
    }
}
