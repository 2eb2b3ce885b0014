/*
 * Lists the rows of sysusers from the current connection in a grid with a check column, and
 * pre-checks each name found in the connection options' Filter list. The grid is filled when the
 * form is shown. The select, clear and restore buttons rewrite the check column of every row. OK
 * replaces the contents of that same Filter list with the checked names and then clears the cache
 * manager, so the list is edited in place rather than reassigned.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.SAP;
using Quest.Toad.Gui;
using Quest.Toad.Cache;
using Quest.FastData;

namespace Quest.Toad.SAP.Dialogs
{
	public class SystemFilterForm : Quest.Toad.Gui.BaseDialogForm
	{
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraGrid.GridControl griViewUsersGroups;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn colCheckBox;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraGrid.Columns.GridColumn UserName;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.SimpleButton btnClearAll;
		private DevExpress.XtraEditors.SimpleButton btnRestore;
		private DevExpress.XtraEditors.SimpleButton btnSelectAll;
		private DevExpress.XtraEditors.SimpleButton sbOk;
		private DevExpress.XtraEditors.SimpleButton sbCancel;

		public SystemFilterForm()
		{
            InitializeComponent();
		}
		private void BindFilterGridViewData()
		{
			IConnection conn = Global.CurrentConnection;
			if (conn == null)
				return;
			Quest.FastData.FastTable dataTable = new FastTable();
			Quest.FastData.FastTable sourceTable = new FastTable();
			conn.Adapter(@"select * from sysusers").Fill(sourceTable);
			if (sourceTable.Rows.Count > 0)
			{
				// These column names must match the FieldName of colCheckBox and UserName and the
				// keys read in sbOk_Click.
				dataTable.Columns.Add("Select", System.Type.GetType("System.Boolean"));
				dataTable.Columns.Add("UserName", System.Type.GetType("System.String"));
				bool bl = false;
				List<string> filter = null;
				if (Global.CurrentConnection.ConnectOptions is SybaseConnectMediator)
				{
					filter = ((SybaseConnectMediator)Global.CurrentConnection.ConnectOptions).Filter;
				}
				// If the connect options are not a SybaseConnectMediator, Filter is null and the
				// grid gets no data source, so it stays empty.
				if (filter != null)
				{
					for (int i = 0; i < sourceTable.Rows.Count; i++)
					{
						bl = false;
						// List.Contains compares exact strings, so "dbo" in the filter does not
						// check a row named "DBO".
						if (filter.Contains(sourceTable.Rows[i]["name"].ToString()))
						{
							bl = true;
						}
						dataTable.Rows.Add(new object[] { bl, sourceTable.Rows[i]["name"].ToString() });
					}
					this.griViewUsersGroups.DataSource = dataTable;
				}
			}
		}

		private void sbOk_Click(object sender, EventArgs e)
		{
            // With no rows, OK returns here before the cache is cleared, and the filter is left
            // untouched.
            if (this.griViewUsersGroups.Views[0].RowCount < 1)
                return;
			if (Global.CurrentConnection != null)
			{
				List<string> filter = null;
				if (Global.CurrentConnection.ConnectOptions is SybaseConnectMediator)
				{
					filter = ((SybaseConnectMediator)Global.CurrentConnection.ConnectOptions).Filter;
				}
				if (filter != null)
				{
					// The list object belongs to the connection options, so it is emptied and
					// refilled rather than replaced; unchecked names drop out of it.
					filter.Clear();
					for (int index = 0; index < this.griViewUsersGroups.Views[0].RowCount; index++)
					{
						// The cast relies on the data source being the FastTable bound in
						// BindFilterGridViewData.
						FastRow dataRow=(FastRow)this.griViewUsersGroups.DefaultView.GetRow(index);
						if ((bool)dataRow["Select"])
						{
							filter.Add(dataRow["UserName"].ToString());
						}
					}
				}
			}
			// This runs even when there is no current connection.
			CacheManager.Instance.ClearCache(true);
		}

		private void SystemFilterForm_Shown(object sender, EventArgs e)
		{
			BindFilterGridViewData();
		}

		private void btnSelectAll_Click(object sender, EventArgs e)
		{
            for (int index = 0; index < this.griViewUsersGroups.Views[0].RowCount; index++)
            {
                FastRow dataRow=(FastRow)this.griViewUsersGroups.DefaultView.GetRow(index);
                dataRow["Select"] = true;
            }
			// RefreshDataSource makes the grid show values written directly into the bound rows.
			this.griViewUsersGroups.RefreshDataSource();
		}

		private void btnClearAll_Click(object sender, EventArgs e)
		{
            for (int index = 0; index < this.griViewUsersGroups.Views[0].RowCount; index++)
			{
				FastRow dataRow=(FastRow)this.griViewUsersGroups.DefaultView.GetRow(index);
                dataRow["Select"] = false;
			}
			this.griViewUsersGroups.RefreshDataSource();
		}

		private void btnRestore_Click(object sender, EventArgs e)
		{
            for (int index = 0; index < this.griViewUsersGroups.Views[0].RowCount; index++)
            {
                FastRow dataRow=(FastRow)this.griViewUsersGroups.DefaultView.GetRow(index);
                // Restore marks every row checked; it does not re-read the Filter list.
                dataRow["Select"] = true;
            }
			this.griViewUsersGroups.RefreshDataSource();
		}

		private void sbCancel_Click(object sender, EventArgs e)
		{
			// Closing here, with the button's Cancel DialogResult, leaves the Filter list
			// unchanged.
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Wires the three list buttons, OK and Cancel to their Click handlers, and Shown to the
		/// handler that loads the grid data.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemFilterForm));
			this.griViewUsersGroups = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colCheckBox = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.UserName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.btnClearAll = new DevExpress.XtraEditors.SimpleButton();
			this.btnRestore = new DevExpress.XtraEditors.SimpleButton();
			this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
			this.sbOk = new DevExpress.XtraEditors.SimpleButton();
			this.sbCancel = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.griViewUsersGroups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			this.SuspendLayout();
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// griViewUsersGroups
			// 
			resources.ApplyResources(this.griViewUsersGroups, "griViewUsersGroups");
			this.helpTopicProvider.SetHelpFile(this.griViewUsersGroups, "");
			this.helpTopicProvider.SetHelpTopic(this.griViewUsersGroups, "");
			this.griViewUsersGroups.MainView = this.gridView1;
			this.griViewUsersGroups.Name = "griViewUsersGroups";
			this.griViewUsersGroups.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemCheckEdit1});
			this.griViewUsersGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colCheckBox,
			this.UserName});
			this.globalImageListManager.SetGlobalImages(this.gridView1, null);
			this.gridView1.GridControl = this.griViewUsersGroups;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsFilter.AllowFilterEditor = false;
			this.gridView1.OptionsSelection.MultiSelect = true;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			// 
			// colCheckBox
			// 
			this.colCheckBox.ColumnEdit = this.repositoryItemCheckEdit1;
			this.colCheckBox.FieldName = "Select";
			this.colCheckBox.Name = "colCheckBox";
			this.colCheckBox.OptionsColumn.AllowMove = false;
			this.colCheckBox.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.colCheckBox.OptionsFilter.AllowFilter = false;
			resources.ApplyResources(this.colCheckBox, "colCheckBox");
			// 
			// repositoryItemCheckEdit1
			// 
			resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
			this.globalImageListManager.SetGlobalImages(this.repositoryItemCheckEdit1, null);
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// UserName
			// 
			resources.ApplyResources(this.UserName, "UserName");
			this.UserName.FieldName = "UserName";
			this.UserName.Name = "UserName";
			this.UserName.OptionsColumn.AllowEdit = false;
			this.UserName.OptionsColumn.AllowMove = false;
			this.UserName.OptionsFilter.AllowFilter = false;
			// 
			// labelControl2
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// btnClearAll
			// 
			resources.ApplyResources(this.btnClearAll, "btnClearAll");
			this.globalImageListManager.SetGlobalImages(this.btnClearAll, null);
			this.helpTopicProvider.SetHelpFile(this.btnClearAll, "");
			this.helpTopicProvider.SetHelpTopic(this.btnClearAll, "");
			this.btnClearAll.Name = "btnClearAll";
			this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
			// 
			// btnRestore
			// 
			resources.ApplyResources(this.btnRestore, "btnRestore");
			this.globalImageListManager.SetGlobalImages(this.btnRestore, null);
			this.helpTopicProvider.SetHelpFile(this.btnRestore, "");
			this.helpTopicProvider.SetHelpTopic(this.btnRestore, "");
			this.btnRestore.Name = "btnRestore";
			this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
			// 
			// btnSelectAll
			// 
			resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
			this.globalImageListManager.SetGlobalImages(this.btnSelectAll, null);
			this.helpTopicProvider.SetHelpFile(this.btnSelectAll, "");
			this.helpTopicProvider.SetHelpTopic(this.btnSelectAll, "");
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// sbOk
			// 
			resources.ApplyResources(this.sbOk, "sbOk");
			this.sbOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.globalImageListManager.SetGlobalImages(this.sbOk, null);
			this.helpTopicProvider.SetHelpFile(this.sbOk, "");
			this.helpTopicProvider.SetHelpTopic(this.sbOk, "");
			this.sbOk.Name = "sbOk";
			this.sbOk.Click += new System.EventHandler(this.sbOk_Click);
			// 
			// sbCancel
			// 
			resources.ApplyResources(this.sbCancel, "sbCancel");
			this.sbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.globalImageListManager.SetGlobalImages(this.sbCancel, null);
			this.helpTopicProvider.SetHelpFile(this.sbCancel, "");
			this.helpTopicProvider.SetHelpTopic(this.sbCancel, "");
			this.sbCancel.Name = "sbCancel";
			this.sbCancel.Click += new System.EventHandler(this.sbCancel_Click);
			// 
			// SystemFilterForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.sbCancel);
			this.Controls.Add(this.sbOk);
			this.Controls.Add(this.griViewUsersGroups);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.btnClearAll);
			this.Controls.Add(this.btnRestore);
			this.Controls.Add(this.btnSelectAll);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "SystemFilterForm";
			this.Shown += new System.EventHandler(this.SystemFilterForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.griViewUsersGroups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
