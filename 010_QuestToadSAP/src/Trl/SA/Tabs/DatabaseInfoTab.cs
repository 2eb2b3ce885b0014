/*
 * Builds the database properties tab. CreateTrl points a SybaseShowTrl at the database-information
 * SQL with the database name as its parameter, and CreateControl supplies a grid view bound to
 * that trl.
 */
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Database;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
	public static class DatabaseInfoTab
	{
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BaseGridViewControl baseGridViewControl = BaseGridViewControl.CheckControl(trl, oldControl, null);
			baseGridViewControl.Trl = trl;
			return baseGridViewControl;
		}

		public static ITrl CreateTrl(DatabaseTrl databaseTrl, Db.IConnection conn)
		{
			ShowTrl showTrl = new SybaseShowTrl(databaseTrl.Location +"/DATABASEINFO",conn, CreateControl);
			showTrl.QueryDone += trl_QueryDone;
			showTrl.Name = Global.GetString("Properties");
			showTrl.Sql = InitSql.DatabaseInformationSql;
			showTrl.Parameters = new object[] { databaseTrl.Name };
			return showTrl;
		}


		/// <summary>
		/// This handler is subscribed in CreateTrl but renames nothing, so the grid shows the
		/// column names exactly as the query returns them.
		/// </summary>
		public static void trl_QueryDone(object sender, System.EventArgs e)
		{

		}
	}
}
