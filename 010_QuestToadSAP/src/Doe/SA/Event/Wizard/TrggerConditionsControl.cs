/*
 * Editable grid of event trigger conditions, where each row holds a condition, an operator and a
 * value, and Condtion joins the rows into one expression string. The backing DataTable is created
 * by the first Add click, so the grid has no data source until then. Add is switched on only from
 * outside through AddEnable, while Delete follows the row count through UpdateUIStatus.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Grid;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
	public partial class TrggerConditionsControl : Toad.Controls.BaseUserControl
	{
		public TrggerConditionsControl()
		{
			InitializeComponent();
        }

		public bool AddEnable
		{
			set
			{
				this.sbAdd.Enabled = value;
			}
		}

		/// <summary>
		/// Setting true does not force Delete on; it re-derives it from the row count, so an empty
		/// grid keeps Delete disabled.
		/// </summary>
		public bool DeleteEnable
		{
			set
			{
				if (value)
				{
					this.UpdateUIStatus();
					return;
				}
				this.sbDelete.Enabled = false;
			}
		}

		public string Condtion
		{
			get
			{

				// Before the first Add there is no table, so the expression is an empty string.
				if (this.gridControl1.DataSource == null)
					return string.Empty;

				DataTable dataTable = (DataTable)this.gridControl1.DataSource;
				string result = "";
				int whereIndex = 0;
				
				foreach (DataRow row in dataTable.Rows)
				{
					string condition = row["condition"].ToString();
					string oprator = row["operator"].ToString();
					string value = row["value"].ToString();

					// Two rows (Interval, =, 5) and (Interval, >, 2) give
					// "event_condition(Interval) = 5 and event_condition(Interval) > 2". The index
					// check keeps " and " off the last row.
					result += string.Format("event_condition({0}) {1} {2}", condition, oprator, value);
					if (whereIndex < dataTable.Rows.Count - 1)
						result += " and ";
					whereIndex++;
				}

				return result;
			}
		}

		private void sbAdd_Click(object sender, EventArgs e)
		{
			DataTable dataTable = (DataTable)this.gridControl1.DataSource;
			if (dataTable == null)
			{
				dataTable = new DataTable();
				// These column names must match the FieldName values the designer binds to the
				// grid columns.
				dataTable.Columns.Add("condition");
				dataTable.Columns.Add("operator");
				dataTable.Columns.Add("value");
				this.gridControl1.DataSource = dataTable;
			}

			DataRow newRow = dataTable.NewRow();
			// New rows default to Interval and "=", and the value is left for the user to fill in.
			newRow["condition"] = "Interval";
			newRow["operator"] = "=";
			dataTable.Rows.Add(newRow);

			this.UpdateUIStatus();
		}

		private void sbDelete_Click(object sender, EventArgs e)
		{

			int idx = this.gridView1.FocusedRowHandle;
			// A negative handle means no data row has focus, so nothing is deleted.
			if (idx < 0)
				return;
			this.gridView1.DeleteRow(idx);
			this.UpdateUIStatus();
		}

		private void UpdateUIStatus()
		{
			this.sbDelete.Enabled = this.gridView1.RowCount > 0;
		}
	}
}
