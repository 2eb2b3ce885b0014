/*
 * Builds the Properties tab of a data statistics object. A SAPHanaShowTrl located under VIEWINFO
 * runs InitSql.StatisticInformationSql with the object's schema and name and is shown as a
 * property view. Once the query completes, trl_QueryDone relabels the columns and picks which
 * source-column field to rename from the server version.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.Statistic;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using System;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    #region Overview

    public static class StatisticInfoTab
    {
        #region Control/Trl

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);
            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(StatisticTrl statisticTrl, IConnection conn)
        {
            SAPHanaShowTrl showTrl = new SAPHanaShowTrl(statisticTrl.Location + @"/VIEWINFO", conn, CreateControl);
            showTrl.Name = Global.GetString("Properties");
            showTrl.Sql = InitSql.StatisticInformationSql;
            // Schema first, then name, in the same order as the other schema-scoped tabs.
            showTrl.Parameters = new object[] { statisticTrl.Parser.Schema, statisticTrl.Name };
            showTrl.QueryDone += new EventHandler(trl_QueryDone);
            return showTrl;
        }

        #endregion

        /// <summary>
        /// The sender must be a SAPHanaShowTrl. Besides FastTable, the version check below also
        /// reads its Connection.
        /// </summary>
        private static void trl_QueryDone(object sender, EventArgs e)
        {
            SAPHanaShowTrl trl = sender as SAPHanaShowTrl;
            FastUtil.RenameCaption(trl.FastTable, "DATA_STATISTICS_NAME", Global.GetString("Statistic Name"));
            FastUtil.RenameCaption(trl.FastTable, "DATA_SOURCE_SCHEMA_NAME", Global.GetString("Schema Name"));
            FastUtil.RenameCaption(trl.FastTable, "DATA_STATISTICS_TYPE", Global.GetString("Type"));
            FastUtil.RenameCaption(trl.FastTable, "DATA_SOURCE_OBJECT_NAME", Global.GetString("Data Source Object Name"));
            FastUtil.RenameCaption(trl.FastTable, "DATA_SOURCE_OBJECT_TYPE", Global.GetString("Data Source Type"));
            // On servers at 1.0.110 or later the caption goes on DATA_SOURCE_COLUMN_NAMES; on
            // older servers it goes on DATA_SOURCE_COLUMN_NAME. For example, a connection
            // reporting 1.0.100 compares below 1.0.110 and takes the else branch, so only the
            // singular column is renamed.
            if (trl.Connection.Version >= new DatabaseVersion("1.0.110"))
            {
                FastUtil.RenameCaption(trl.FastTable, "DATA_SOURCE_COLUMN_NAMES", Global.GetString("Data Source Column Name(s)"));
            }
            else
            {
                FastUtil.RenameCaption(trl.FastTable, "DATA_SOURCE_COLUMN_NAME", Global.GetString("Data Source Column Name"));
            }
            // The remaining captions apply whatever the server version.
            FastUtil.RenameCaption(trl.FastTable, "CREATE_TIME", Global.GetString("Create Time"));
            FastUtil.RenameCaption(trl.FastTable, "LAST_REFRESH_TIME", Global.GetString("Last Refresh Time"));
            FastUtil.RenameCaption(trl.FastTable, "COUNT", Global.GetString("Count"));
            FastUtil.RenameCaption(trl.FastTable, "CREATE_BUCKETS", Global.GetString("Buckets"));
            FastUtil.RenameCaption(trl.FastTable, "CREATE_MEMORY", Global.GetString("Memory"));
            FastUtil.RenameCaption(trl.FastTable, "CREATE_MEMORY_PERCENT", Global.GetString("Memory Percent"));
            FastUtil.RenameCaption(trl.FastTable, "CREATE_QERROR", Global.GetString("QError"));
            FastUtil.RenameCaption(trl.FastTable, "CREATE_QTHETA", Global.GetString("QTheta"));
            FastUtil.RenameCaption(trl.FastTable, "CONSTRAINT", Global.GetString("Constraint"));
            FastUtil.RenameCaption(trl.FastTable, "IS_PERSISTENT", Global.GetString("Is Persistent"));
        }
    }

    #endregion
}
