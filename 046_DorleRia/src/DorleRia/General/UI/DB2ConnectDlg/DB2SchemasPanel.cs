/*
 * A panel where the user picks a source and a target schema in a DB2SourceTargetList and collects
 * such pairs in a grid bound to m_ChoosenList. ApplyNewSchemas loads the list from
 * ConnectedSchemaItems and, in main mode, resets the grid to the single SchemaPairItem. The Add
 * and Remove buttons edit m_ChoosenList directly and refresh the grid. UpdateButtonStates
 * recomputes both buttons after every list change, schema selection change and focused-row change,
 * but does nothing while m_IsUpdating is set.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DorleRia.General.UI.Base;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI;
using DorleRia.General.UI.DevExHelpers;


namespace DorleRia.General.UI.DB2ConnectDlg
{
	public class DB2SchemasPanel : UCBaseDC
	{
		#region Control's Instances

		private System.Windows.Forms.Panel pnl_Filled;
		private System.Windows.Forms.Panel pnl_Bottom;
		private System.Windows.Forms.Panel pnl_top;
		private System.Windows.Forms.Panel pnlSourceTargetButtons;
		private DB2SourceTargetList dB2SourceTargetList1;
		private System.Windows.Forms.Panel pnlButtons;
		private DevExpress.XtraEditors.SimpleButton btnAdd;
		private DevExpress.XtraEditors.SimpleButton btnRemove;
		private GridControl gcSchemas;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		#endregion Control's Instances

		#region Class's Fields

		private System.ComponentModel.IContainer components;
		private ConnectedSchemas m_ConnectedSchemaItems;
		private DevExpress.XtraGrid.Columns.GridColumn gcolSource;
		private DevExpress.XtraGrid.Columns.GridColumn gcolTarget;

		/// <summary>
		/// Holds ChoosenSchemaPair rows; it becomes the grid's DataSource the first time
		/// ApplyNewSchemas runs in main mode.
		/// </summary>
		private ArrayList		m_ChoosenList;
		/// <summary>
		/// True while ApplyNewSchemas runs, so selection events raised by the list update do not
		/// recompute button states halfway through.
		/// </summary>
		private bool			m_IsUpdating;

		#endregion Class's Fields

		#region Class's Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public DB2SchemasPanel()
		{
			InitializeComponent();
			
			m_ChoosenList= new ArrayList();

			dB2SourceTargetList1.SelectedSchemaChanged += new EventHandlerAdv(dB2SourceTargetList1_SelectedSchemaChanged);
			gridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
			btnRemove.Click += new EventHandler(btnRemove_Click);
			btnAdd.Click += new EventHandler(btnAdd_Click);
		}
		#endregion Class's Constructors


		#region Dispose
		/// <summary>
		/// Free any allocated resources.
		/// </summary>
		/// <param name="disposing">is the parameter, which points if the 
		/// function is invoked by class's destructor or function Dispose.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Dispose

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.pnl_Filled = new System.Windows.Forms.Panel();
			this.pnl_top = new System.Windows.Forms.Panel();
			this.pnlSourceTargetButtons = new System.Windows.Forms.Panel();
			this.dB2SourceTargetList1 = new DorleRia.General.UI.DB2ConnectDlg.DB2SourceTargetList();
			this.pnl_Bottom = new System.Windows.Forms.Panel();
			this.gcSchemas = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcolSource = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcolTarget = new DevExpress.XtraGrid.Columns.GridColumn();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
			this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
			this.pnl_Filled.SuspendLayout();
			this.pnl_top.SuspendLayout();
			this.pnlSourceTargetButtons.SuspendLayout();
			this.pnl_Bottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcSchemas)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_Filled
			// 
			this.pnl_Filled.Controls.Add(this.pnl_top);
			this.pnl_Filled.Controls.Add(this.pnl_Bottom);
			this.pnl_Filled.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_Filled.Location = new System.Drawing.Point(0, 0);
			this.pnl_Filled.Name = "pnl_Filled";
			this.pnl_Filled.Size = new System.Drawing.Size(384, 344);
			this.pnl_Filled.TabIndex = 0;
			// 
			// pnl_top
			// 
			this.pnl_top.Controls.Add(this.pnlSourceTargetButtons);
			this.pnl_top.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_top.Location = new System.Drawing.Point(0, 0);
			this.pnl_top.Name = "pnl_top";
			this.pnl_top.Size = new System.Drawing.Size(384, 192);
			this.pnl_top.TabIndex = 6;
			// 
			// pnlSourceTargetButtons
			// 
			this.pnlSourceTargetButtons.Controls.Add(this.dB2SourceTargetList1);
			this.pnlSourceTargetButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSourceTargetButtons.Location = new System.Drawing.Point(0, 0);
			this.pnlSourceTargetButtons.Name = "pnlSourceTargetButtons";
			this.pnlSourceTargetButtons.Size = new System.Drawing.Size(384, 192);
			this.pnlSourceTargetButtons.TabIndex = 2;
			// 
			// dB2SourceTargetList1
			// 
			this.dB2SourceTargetList1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dB2SourceTargetList1.GUID = null;
			this.dB2SourceTargetList1.Location = new System.Drawing.Point(0, 0);
			this.dB2SourceTargetList1.Name = "dB2SourceTargetList1";
			this.dB2SourceTargetList1.Size = new System.Drawing.Size(384, 192);
			this.dB2SourceTargetList1.TabIndex = 2;
			// 
			// pnl_Bottom
			// 
			this.pnl_Bottom.Controls.Add(this.gcSchemas);
			this.pnl_Bottom.Controls.Add(this.pnlButtons);
			this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnl_Bottom.Location = new System.Drawing.Point(0, 192);
			this.pnl_Bottom.Name = "pnl_Bottom";
			this.pnl_Bottom.Size = new System.Drawing.Size(384, 152);
			this.pnl_Bottom.TabIndex = 5;
			// 
			// gcSchemas
			// 
			this.gcSchemas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcSchemas.EmbeddedNavigator.Name = "";
			this.gcSchemas.Location = new System.Drawing.Point(0, 32);
			this.gcSchemas.MainView = this.gridView1;
			this.gcSchemas.Name = "gcSchemas";
			this.gcSchemas.Size = new System.Drawing.Size(384, 120);
			this.gcSchemas.TabIndex = 5;
			this.gcSchemas.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolSource,
            this.gcolTarget});
			this.gridView1.GridControl = this.gcSchemas;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsView.ShowDetailButtons = false;
			this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			// 
			// gcolSource
			// 
			this.gcolSource.Caption = "Source";
			this.gcolSource.FieldName = "SourceItem";
			this.gcolSource.Name = "gcolSource";
			this.gcolSource.OptionsColumn.AllowEdit = false;
			this.gcolSource.OptionsColumn.AllowFocus = false;
			this.gcolSource.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gcolSource.OptionsColumn.AllowMove = false;
			this.gcolSource.OptionsColumn.ReadOnly = true;
			this.gcolSource.OptionsFilter.AllowFilter = false;
			this.gcolSource.Visible = true;
			this.gcolSource.VisibleIndex = 0;
			this.gcolSource.Width = 193;
			// 
			// gcolTarget
			// 
			this.gcolTarget.Caption = "Target";
			this.gcolTarget.FieldName = "TargetItem";
			this.gcolTarget.Name = "gcolTarget";
			this.gcolTarget.OptionsColumn.AllowEdit = false;
			this.gcolTarget.OptionsColumn.AllowFocus = false;
			this.gcolTarget.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gcolTarget.OptionsColumn.AllowMove = false;
			this.gcolTarget.OptionsColumn.ReadOnly = true;
			this.gcolTarget.OptionsFilter.AllowFilter = false;
			this.gcolTarget.Visible = true;
			this.gcolTarget.VisibleIndex = 1;
			this.gcolTarget.Width = 189;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnAdd);
			this.pnlButtons.Controls.Add(this.btnRemove);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlButtons.Location = new System.Drawing.Point(0, 0);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(384, 32);
			this.pnlButtons.TabIndex = 4;
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdd.Location = new System.Drawing.Point(228, 5);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 0;
			this.btnAdd.Text = "Add";
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRemove.Location = new System.Drawing.Point(308, 5);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(75, 23);
			this.btnRemove.TabIndex = 0;
			this.btnRemove.Text = "Remove";
			// 
			// DB2SchemasPanel
			// 
			this.Controls.Add(this.pnl_Filled);
			this.Name = "DB2SchemasPanel";
			this.Size = new System.Drawing.Size(384, 344);
			this.pnl_Filled.ResumeLayout(false);
			this.pnl_top.ResumeLayout(false);
			this.pnlSourceTargetButtons.ResumeLayout(false);
			this.pnl_Bottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcSchemas)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Class's Properties

		/// <summary>
		/// Gets or sets the ConnectedSchemaItems object, which contains
		/// source and target schema items.
		/// </summary>
		public ConnectedSchemas ConnectedSchemaItems
		{
			get { return m_ConnectedSchemaItems; }
			set { m_ConnectedSchemaItems = value; }
		}

		#endregion Class's Properties


		#region Class's Methods

		public void ApplyNewSchemas(bool isMainMode)
		{
			// The finally block clears the flag even if the update throws, otherwise buttons would
			// stay frozen.
			this.m_IsUpdating= true;
			try
			{
				dB2SourceTargetList1.UpdateSourceTargetList(this.m_ConnectedSchemaItems, isMainMode);

				if(isMainMode)
				{
					m_ChoosenList.Clear();
					m_ChoosenList.Add(this.ConnectedSchemaItems.SchemaPairItem);
					// Binds only once; RefreshDataSource then makes the grid show the cleared and
					// refilled list.
					if(gcSchemas.DataSource != m_ChoosenList)
					{
						gcSchemas.DataSource= m_ChoosenList;
					}
					gcSchemas.RefreshDataSource();
				}
				
			}
			finally
			{
				this.m_IsUpdating= false;
			}
			// Called after the flag is cleared, otherwise UpdateButtonStates would return at once.
			UpdateButtonStates();
		}

		#endregion Class's Methods

		#region Event Handler

		private void dB2SourceTargetList1_SelectedSchemaChanged(object sender, EventArgsAdv e)
		{
			UpdateButtonStates();
		}

		#endregion Event Handler

		#region Private Methods

		private void UpdateButtonStates()
		{
			if(m_IsUpdating)
			{
				return;
			}

			// Add needs both schemas chosen and the pair not yet listed: with source "A" and
			// target "B" and a row (A, B) already present, Add is disabled.
			this.btnAdd.Enabled= 
				(this.dB2SourceTargetList1.SourceItem!=""
				&& this.dB2SourceTargetList1.TargetItem!=""
				&& !InPairList(dB2SourceTargetList1.SourceItem, dB2SourceTargetList1.TargetItem));

			// GetRow returns null when no row is focused, which disables Remove.
			ChoosenSchemaPair row= this.gridView1.GetRow(this.gridView1.FocusedRowHandle) as ChoosenSchemaPair;
			this.btnRemove.Enabled= (row!=null && row.AllowRemove);
		}

		/// <summary>
		/// Linear scan with exact, case-sensitive string comparison of both members of each pair.
		/// </summary>
		private bool InPairList(string sourceSchema, string targetSchema)
		{
			ChoosenSchemaPair item;

			for(int i=0; i< m_ChoosenList.Count; i++)
			{
				item= (ChoosenSchemaPair)m_ChoosenList[i];
				if(item.SourceItem==sourceSchema && item.TargetItem== targetSchema)
				{
					return true;
				}
			}
			return false;
		}
		private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			UpdateButtonStates();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Rows added here are always removable; duplicates are kept out only because Add is
			// disabled for a pair already listed.
			ChoosenSchemaPair newRow= new ChoosenSchemaPair();
			newRow.AllowRemove =true;
			newRow.SourceItem= dB2SourceTargetList1.SourceItem;
			newRow.TargetItem= dB2SourceTargetList1.TargetItem;
			m_ChoosenList.Add(newRow);
			gcSchemas.RefreshDataSource();
			UpdateButtonStates();
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			
			// Remove is reached only while enabled, that is, with a focused removable row.
			ChoosenSchemaPair row= this.gridView1.GetRow(this.gridView1.FocusedRowHandle) as ChoosenSchemaPair;
			m_ChoosenList.Remove(row);
			gcSchemas.RefreshDataSource();
			UpdateButtonStates();
		}

		#endregion Private Methods

	}	//end of DB2SchemasPanel

}	//end of namespace DorleRia.General.UI.DB2ConnectDlg
