/*
 * Builds the Properties tab of a remote source: a SAPHanaShowTrl that runs
 * InitSql.RemoteSourceInformationSql for the source's name and shows the result in a property
 * view. After the query completes, trl_QueryDone replaces the raw column names with localized
 * captions.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;

using System;


namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    #region Overview

    public static class RemoteSourceInfoTab
    {
        #region Control

        /// <summary>
        /// Binds the property view to the node by setting Trl on the control that CheckControl
        /// returns.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);
            control.Trl = trl;
            return control;
        }

        #endregion

        public static ITrl CreateTrl(RemoteSourceTrl remoteSourceTrl, IConnection conn)
        {
            SAPHanaShowTrl showTrl = new SAPHanaShowTrl(remoteSourceTrl.Location + @"/REMOTESOURCEINFO", conn, CreateControl);
            showTrl.Name = Global.GetString("Properties");
            showTrl.Sql = InitSql.RemoteSourceInformationSql;
            // Only the name is passed, because no schema takes part in the lookup.
            showTrl.Parameters = new object[] { remoteSourceTrl.Name };
            showTrl.QueryDone += new EventHandler(trl_QueryDone);
            return showTrl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            // Subscribed only to the node built in CreateTrl, so the sender is a SAPHanaShowTrl.
            // Any other sender makes the cast return null, and the next line throws.
            SAPHanaShowTrl showTrl = sender as SAPHanaShowTrl;
            FastUtil.RenameCaption(showTrl.FastTable, "REMOTE_SOURCE_NAME", Global.GetString("Remote Source Name"));
            FastUtil.RenameCaption(showTrl.FastTable, "ADAPTER_NAME", Global.GetString("Adapter Name"));
            FastUtil.RenameCaption(showTrl.FastTable, "CONNECTION_INFO", Global.GetString("Connection Info"));
            FastUtil.RenameCaption(showTrl.FastTable, "LOCATION", Global.GetString("Location"));
            FastUtil.RenameCaption(showTrl.FastTable, "AGENT_NAME", Global.GetString("Agent Name"));
            FastUtil.RenameCaption(showTrl.FastTable, "IS_CDC_SUPPORTED", Global.GetString("Is CDC Supported"));
        }
    }

    #endregion
}
