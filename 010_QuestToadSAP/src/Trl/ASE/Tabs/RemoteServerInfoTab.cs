/*
 * Sets up a properties tab for one remote server. CreateTrl builds a SybaseShowTrl that runs the
 * remote server information SQL with the server's name as its only parameter. CreateControl
 * supplies the grid bound to that node. When the query finishes, trl_QueryDone gives the raw
 * result columns readable, localized captions.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.ASE.RemoteServer;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
	public static class RemoteServerInfoTab
	{
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			var grid = BaseGridViewControl.CheckControl(trl, oldControl);
			grid.Trl = trl;
			return grid;
		}

		public static ITrl CreateTrl(RemoteServerTrl remoteServerTrl, IConnection conn)
		{
			var result = new SybaseShowTrl(remoteServerTrl.Location + "/REMOTESERVERINFO", conn, CreateControl);
			// The handler is attached before the node is returned, so it is in place before any
			// query finishes.
			result.QueryDone += trl_QueryDone;
			result.Name = Global.GetString("Properties");
			result.Sql = InitSql.RemoteServerInformationSql;
			result.Parameters = new object[] { remoteServerTrl.Name };
			return result;
		}

		private static void trl_QueryDone(object sender, EventArgs e)
		{
			// The sender is the SybaseShowTrl built in CreateTrl, which derives from ShowTrl, so
			// the cast holds for queries from this tab.
			var trl = (ShowTrl)sender;
			FastUtil.RenameCaption(trl.FastTable, "servername", Global.GetString("Server Name"));
			FastUtil.RenameCaption(trl.FastTable, "networkname", Global.GetString("Network Name"));
			FastUtil.RenameCaption(trl.FastTable, "classname", Global.GetString("Class Name"));
		}
	}
}
