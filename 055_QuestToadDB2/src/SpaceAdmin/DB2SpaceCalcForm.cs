using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.SpaceAdmin
{
	/// <summary>
	/// Space calculation for the chosen tablespaces: their page size, total, used, free and usable
	/// pages as the server reports them, and the used share.
	/// </summary>
	public sealed class DB2SpaceCalcForm : Form
	{
		private const string sqlTablespaceUtilization =
			"SELECT TBSP_NAME, TBSP_TYPE, TBSP_PAGE_SIZE, TBSP_TOTAL_PAGES, TBSP_USED_PAGES, TBSP_FREE_PAGES, TBSP_USABLE_PAGES, TBSP_UTILIZATION_PERCENT\n" +
			"FROM SYSIBMADM.TBSP_UTILIZATION WHERE TBSP_NAME = ?";

		private DB2SpaceCalcForm(FastTable table)
		{
			Text = Global.GetString("Space Calculation");
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(900, 400);
			DataGridView grid = new DataGridView
			{
				Dock = DockStyle.Fill,
				ReadOnly = true,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
				DataSource = table.ToDataTable()
			};
			Controls.Add(grid);
		}

		/// <summary>Reads the figures of each tablespace and shows them in one table.</summary>
		public static void CreateForm(object sender, ITrl[] trls)
		{
			if (trls == null || trls.Length == 0)
				return;
			try
			{
				FastTable all = null;
				foreach (ITrl trl in trls)
				{
					FastTable rows = trl.Connection.ExecuteQuery(sqlTablespaceUtilization, trl.Name);
					if (all == null)
						all = rows;
					else
						foreach (FastRow row in rows.Rows)
							all.AddRowAccepted(row.ItemArray);
				}
				DB2SpaceCalcForm form = new DB2SpaceCalcForm(all);
				form.Show(sender as IWin32Window);
			}
			catch (Exception ex)
			{
				NotificationManager.Exception(sender, ex);
			}
		}
	}
}
