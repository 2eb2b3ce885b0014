/*
 * A control that lists schema names, each with a checkbox, plus a "Script full database" option.
 * ApplySchemaList builds ScriptedSchemas rows, binds them to the grid and subscribes to each row's
 * CheckChanged. Edits in the check column are written into the row object while the value is
 * changing. Toggling the full-database option disables or enables the grid, and both that toggle
 * and row check changes raise DataChanged. IsFilled and SelectedSchemas enumerate the bound
 * ArrayList, so ApplySchemaList must have run first.
 */
using System;
using System.Collections;

using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using DorleRia.General.UI.Base;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.DevExHelpers;


namespace DorleRia.General.UI.DB2ConnectDlg
{
	public class DB2SchemasScriptList : UCBaseDC
	{
		#region Control's Instances
		private System.Windows.Forms.Panel pnlOptions;
		private System.Windows.Forms.Panel pnlMain;
		private DevExpress.XtraGrid.GridControl					gcSchemas;
		private DevExpress.XtraGrid.Views.Grid.GridView			gvMain;
		private DevExpress.XtraGrid.Columns.GridColumn			gcChecked;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit		rCheckEdit;
		private DevExpress.XtraGrid.Columns.GridColumn			gcSchema;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit		rTextEdit;
        private DevExpress.XtraEditors.CheckEdit ceScriptDatabase;
		#endregion Control's Instances

		#region Class's Fields

		private System.ComponentModel.IContainer components;

		#endregion Class's Fields

		#region Class's Constructors


		/// <summary>
		/// Constructor.
		/// </summary>
		public DB2SchemasScriptList()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because it subscribes to gvMain, which that method
			// creates.
			MyInitializeComponent();
		}

		#endregion Class's Constructors

		#region Methods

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
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.ceScriptDatabase = new DevExpress.XtraEditors.CheckEdit();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.gcSchemas = new DevExpress.XtraGrid.GridControl();
            this.gvMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.pnlOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceScriptDatabase.Properties)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSchemas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTextEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.ceScriptDatabase);
            this.pnlOptions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOptions.Location = new System.Drawing.Point(0, 248);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(432, 40);
            this.pnlOptions.TabIndex = 2;
            // 
            // ceScriptDatabase
            // 
            this.ceScriptDatabase.Location = new System.Drawing.Point(0, 11);
            this.ceScriptDatabase.Name = "ceScriptDatabase";
            this.ceScriptDatabase.Properties.Caption = "Script full database";
            this.ceScriptDatabase.Size = new System.Drawing.Size(384, 18);
            this.ceScriptDatabase.TabIndex = 0;
            this.ceScriptDatabase.CheckedChanged += new System.EventHandler(this.ceScriptDatabase_CheckedChanged);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.gcSchemas);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(432, 248);
            this.pnlMain.TabIndex = 3;
            // 
            // gcSchemas
            // 
            this.gcSchemas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSchemas.EmbeddedNavigator.Name = "";
            this.gcSchemas.Location = new System.Drawing.Point(0, 0);
            this.gcSchemas.MainView = this.gvMain;
            this.gcSchemas.Name = "gcSchemas";
            this.gcSchemas.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rCheckEdit,
            this.rTextEdit});
            this.gcSchemas.Size = new System.Drawing.Size(432, 248);
            this.gcSchemas.TabIndex = 1;
            this.gcSchemas.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMain});
            // 
            // gvMain
            // 
            this.gvMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcChecked,
            this.gcSchema});
            this.gvMain.GridControl = this.gcSchemas;
            this.gvMain.Name = "gvMain";
            this.gvMain.OptionsSelection.InvertSelection = true;
            this.gvMain.OptionsView.ShowDetailButtons = false;
            this.gvMain.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvMain.OptionsView.ShowGroupPanel = false;
            this.gvMain.OptionsView.ShowIndicator = false;
            // 
            // gcChecked
            // 
            this.gcChecked.ColumnEdit = this.rCheckEdit;
            this.gcChecked.FieldName = "IsChecked";
            this.gcChecked.Name = "gcChecked";
            this.gcChecked.Visible = true;
            this.gcChecked.VisibleIndex = 0;
            this.gcChecked.Width = 58;
            // 
            // rCheckEdit
            // 
            this.rCheckEdit.AutoHeight = false;
            this.rCheckEdit.Name = "rCheckEdit";
            // 
            // gcSchema
            // 
            this.gcSchema.Caption = "Schema";
            this.gcSchema.ColumnEdit = this.rTextEdit;
            this.gcSchema.FieldName = "SchemaName";
            this.gcSchema.Name = "gcSchema";
            this.gcSchema.OptionsColumn.ReadOnly = true;
            this.gcSchema.Visible = true;
            this.gcSchema.VisibleIndex = 1;
            this.gcSchema.Width = 340;
            // 
            // rTextEdit
            // 
            this.rTextEdit.AllowFocused = false;
            this.rTextEdit.AutoHeight = false;
            this.rTextEdit.Name = "rTextEdit";
            this.rTextEdit.ReadOnly = true;
            // 
            // DB2SchemasScriptList
            // 
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlOptions);
            this.Name = "DB2SchemasScriptList";
            this.Size = new System.Drawing.Size(432, 288);
            this.pnlOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceScriptDatabase.Properties)).EndInit();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcSchemas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTextEdit)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		public event ServerEventHandler DataChanged;

		#endregion Methods

		#region Private Methods

		private void MyInitializeComponent()
		{
			gvMain.CellValueChanging += new CellValueChangedEventHandler(gvMain_CellValueChanging);
		}

		private void gvMain_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			// Copies the new check state into the row at once instead of waiting for the grid to
			// commit the edit.
			if(e.Column == gcChecked)
			{
				((ScriptedSchemas)gvMain.GetRow(e.RowHandle)).IsChecked= (bool)e.Value;
			}
		}

		/// <summary>
		/// The expression reduces to IsDatebaseScripting || hasSelectedSchema: full database
		/// checked gives true; otherwise at least one checked schema is needed.
		/// </summary>
		private bool GetIsFilledState()
		{
			bool hasSelectedSchema= false;
			// foreach over a null DataSource throws, so this requires a bound list.
			foreach(ScriptedSchemas schema in (ArrayList)gcSchemas.DataSource)
			{
				if(schema.IsChecked)
				{
					hasSelectedSchema= true;
					break;
				}
			}
			return (IsDatebaseScripting || (!IsDatebaseScripting && hasSelectedSchema));
		}

		#endregion Private Methods

		private void ceScriptDatabase_CheckedChanged(object sender, EventArgs e)
		{
			// The sender is always ceScriptDatabase, the only control wired to this handler.
			if(((CheckEdit)sender).Checked)
			{
				GridState.Disable(gcSchemas);
			}
			else
			{
				GridState.Enable(gcSchemas);
			}
			// The null check covers the case where nothing is subscribed yet.
			if(DataChanged!=null)
			{
				ServerEventArgs args= new ServerEventArgs();

				DataChanged(this, args);
			}
		}

		private void schema_CheckChanged(object sender, EventArgsAdv e)
		{
			if(DataChanged!=null)
			{
				ServerEventArgs args= new ServerEventArgs();

				DataChanged(this, args);
			}
		}

		/// <summary>
		/// Returns a new list of checked names in grid order, regardless of the full-database
		/// option.
		/// </summary>
		public ArrayList SelectedSchemas
		{
			get
			{
				ArrayList scripted= new ArrayList();

				foreach(ScriptedSchemas schema in (ArrayList)gcSchemas.DataSource)
				{
					if(schema.IsChecked)
					{
						scripted.Add(schema.SchemaName);
					}
				}
				return scripted;
			}
		}

		public bool IsDatebaseScripting
		{
			get{	return ceScriptDatabase.Checked;}
			set{	ceScriptDatabase.Checked= value;}
		}

		public bool IsFilled
		{
			get { return GetIsFilledState(); }
		}

		public void ApplySchemaList(string[] list)
		{
			ArrayList schemaCol= new ArrayList();

			// Every row starts unchecked; an empty array leaves the grid empty, so IsFilled
			// depends only on the full-database option.
			foreach(string name in list)
			{
				ScriptedSchemas schema= new ScriptedSchemas();
				schema.SchemaName = name;
				schema.IsChecked= false;
				schemaCol.Add(schema);
				schema.CheckChanged += new EventHandlerAdv(schema_CheckChanged);
			}
			// Replaces any earlier list; previous row objects are no longer bound to the grid.
			gcSchemas.DataSource = schemaCol;
			gcSchemas.RefreshDataSource();
		}


	}	//end of DB2SchemasScriptList

}	//end of namespace DorleRia.General.UI.DB2ConnectDlg
