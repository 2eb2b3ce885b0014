/*
 * A user control that shows filter items in a three-column grid of image, name and check box. The
 * user toggles items with a click, the space key or a check-all button. UpdateControl unbinds the
 * grid, raises ChangeSourceList so a handler can fill the shared list, then rebinds and refreshes.
 * ApplyChanges, IsFilterChanged and GetFilterState work on visible items only. The Ok button
 * reports the current state through OnButtonClick. ChangeCheckState fires when the database
 * indicator changes or a difference from a FilterObjects is found.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.Base;
using DorleRia.General.UI.SchemaCompareBase;
using DorleRia.Schema.Common.PlInterfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

namespace DorleRia.General.UI.Filter
{
	/// <summary>
	/// User control for filter of Compare window.
	/// </summary>
	public class FilterPanel : UCBaseDC, IFilterPanel
	{
		private Panel pnlBottom;
		private SimpleButton btnCheckAll;
		private Panel pnlMain;
		private DevExpress.XtraGrid.GridControl gcFilter;
		private DevExpress.XtraGrid.Views.Grid.GridView gvFilter;
		private DevExpress.XtraGrid.Columns.GridColumn gcolImage;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
		private DevExpress.XtraGrid.Columns.GridColumn gcolName;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		private DevExpress.XtraGrid.Columns.GridColumn gcolCheck;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DBInd m_FilledForDB;
		private ArrayList m_SourceList;
		/// <summary>
		/// Drives the check-all button as a toggle; it starts false, so the first press checks
		/// every visible item and the next press unchecks them.
		/// </summary>
		private bool m_AllChecked;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Handlers are wired after InitializeComponent because the grid and buttons are created
		/// there.
		/// </summary>
		public FilterPanel()
			: base()
		{
			InitializeComponent ();
			
            m_SourceList = new ArrayList ();
			m_FilledForDB = 0;

            gvFilter.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gvFilter_CellValueChanging);
			gvFilter.Click +=new EventHandler(gvFilter_Click);
			gvFilter.KeyPress +=new KeyPressEventHandler(gvFilter_KeyPress);
			btnCheckAll.Click +=new EventHandler(btnCheckAll_Click);
			btnOk.Click += new EventHandler(btnOk_Click);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FilterPanel));
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.btnCheckAll = new DevExpress.XtraEditors.SimpleButton();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.gcFilter = new DevExpress.XtraGrid.GridControl();
			this.gvFilter = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcolImage = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.gcolName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.gcolCheck = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.pnlBottom.SuspendLayout();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcFilter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvFilter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.btnOk);
			this.pnlBottom.Controls.Add(this.btnCheckAll);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 288);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(360, 32);
			this.pnlBottom.TabIndex = 2;
			// 
			// btnCheckAll
			// 
			this.btnCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAll.Image")));
			this.btnCheckAll.Location = new System.Drawing.Point(200, 5);
			this.btnCheckAll.Name = "btnCheckAll";
			this.btnCheckAll.TabIndex = 0;
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.gcFilter);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(360, 288);
			this.pnlMain.TabIndex = 3;
			// 
			// gcFilter
			// 
			this.gcFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcFilter.EmbeddedNavigator.Name = "";
			this.gcFilter.Location = new System.Drawing.Point(0, 0);
			this.gcFilter.MainView = this.gvFilter;
			this.gcFilter.Name = "gcFilter";
			this.gcFilter.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																											this.repositoryItemTextEdit1,
																											this.repositoryItemPictureEdit1,
																											this.repositoryItemCheckEdit1});
			this.gcFilter.Size = new System.Drawing.Size(360, 288);
			this.gcFilter.TabIndex = 1;
			this.gcFilter.Text = "gridControl1";
			// 
			// gvFilter
			// 
			this.gvFilter.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.gvFilter.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																							this.gcolImage,
																							this.gcolName,
																							this.gcolCheck});
			this.gvFilter.FocusRectStyle = DrawFocusRectStyle.CellFocus;
			this.gvFilter.GridControl = this.gcFilter;
			this.gvFilter.Name = "gvFilter";
            this.gvFilter.OptionsBehavior.Editable = false;
			this.gvFilter.OptionsSelection.InvertSelection = true;
			this.gvFilter.OptionsView.ShowColumnHeaders = false;
			this.gvFilter.OptionsView.ShowDetailButtons = false;
            this.gvFilter.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gvFilter.OptionsView.ShowGroupPanel = false;
			this.gvFilter.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
			this.gvFilter.OptionsView.ShowIndicator = false;
			this.gvFilter.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			// 
			// gcolImage
			// 
			this.gcolImage.Caption = "Image";
			this.gcolImage.ColumnEdit = this.repositoryItemPictureEdit1;
			this.gcolImage.FieldName = "FilterImage";
			this.gcolImage.Name = "gcolImage";
			this.gcolImage.VisibleIndex = 0;
			this.gcolImage.Width = 68;
			// 
			// repositoryItemPictureEdit1
			// 
			this.repositoryItemPictureEdit1.AllowFocused = false;
			this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
			this.repositoryItemPictureEdit1.ReadOnly = true;
			this.repositoryItemPictureEdit1.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
			// 
			// gcolName
			// 
			this.gcolName.Caption = "Name";
			this.gcolName.ColumnEdit = this.repositoryItemTextEdit1;
			this.gcolName.FieldName = "FilterName";
			this.gcolName.Name = "gcolName";
			this.gcolName.VisibleIndex = 1;
			this.gcolName.Width = 166;
			// 
			// repositoryItemTextEdit1
			// 
			this.repositoryItemTextEdit1.AutoHeight = false;
			this.repositoryItemTextEdit1.Enabled = false;
			this.repositoryItemTextEdit1.HideSelection = false;
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			this.repositoryItemTextEdit1.ReadOnly = true;
			// 
			// gcolCheck
			// 
			this.gcolCheck.Caption = "Check state";
			this.gcolCheck.ColumnEdit = this.repositoryItemCheckEdit1;
			this.gcolCheck.FieldName = "IsItemChecked";
			this.gcolCheck.Name = "gcolCheck";
			this.gcolCheck.VisibleIndex = 2;
			this.gcolCheck.Width = 114;
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AutoHeight = false;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(280, 5);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			// 
			// FilterPanel
			// 
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.pnlBottom);
			this.Name = "FilterPanel";
			this.Size = new System.Drawing.Size(360, 320);
			this.pnlBottom.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcFilter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvFilter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		#region IFilterPanel member
		
		public ArrayList DataSource
		{
			get{return m_SourceList;}
			set{}
		}

		public void UpdateControl()
		{
			if (ChangeSourceList != null)
			{
				FilterEventArgs args = new FilterEventArgs();
				args.Tag = DataSource;
				args.FilledForDB = FilledForDB;

				// The grid is not bound to the list while the handler changes it; rebinding and
				// RefreshDataSource then pick up the items now in the same list object.
				gcFilter.DataSource = null;
				
				ChangeSourceList(this, args);

				gcFilter.DataSource = m_SourceList;
				gcFilter.RefreshDataSource();
			}
		}

		public void ApplyChanges(FilterObjects fItems)
		{
			foreach (IFilterItem item in DataSource)
			{
				if (item.IsItemVisible)
					fItems.SetStatus(item.ObjectType, item.IsItemChecked);
			}
		}

		/// <summary>
		/// Stops at the first visible item whose check mark differs from fItems and then raises
		/// ChangeCheckState; returns false for an empty list or one with no visible items.
		/// </summary>
		public bool IsFilterChanged(FilterObjects fItems)
		{
			bool isFilterChanged = false;

			foreach (IFilterItem item in DataSource)
			{
				if (item.IsItemVisible)
				{
					isFilterChanged |= (!(fItems.GetStatus(item.ObjectType) == item.IsItemChecked));

					if (isFilterChanged)
						break;
				}
			}

			if (isFilterChanged)
				SendCheckedChangedEvent();

			return isFilterChanged;
		}

		public event EventHandlerAdv ChangeSourceList;
		public event EventHandlerAdv ChangeCheckState;
		public event EventHandlerAdv OnButtonClick;

		/// <summary>
		/// Example over visible items: checked plus unchecked gives Mixed, all checked gives
		/// Checked, all unchecked gives Unchecked, and none gives Empty.
		/// </summary>
		public FilterFilledState GetFilterState()
		{
			FilterFilledState resultFilterState;
			
			bool anythingOn = false;
			bool anythingOff = false;
			
			if (DataSource == null)
				return FilterFilledState.Empty;
			
			foreach (IFilterItem item in DataSource)
			{
				if (item.IsItemVisible)
				{
					anythingOn = anythingOn || item.IsItemChecked;
					anythingOff = anythingOff || (!item.IsItemChecked);
				}
			}

			if (anythingOn)
				resultFilterState = anythingOff ? FilterFilledState.Mixed : FilterFilledState.Checked;
			else 
				resultFilterState = anythingOff ? FilterFilledState.Unchecked : FilterFilledState.Empty;

			return resultFilterState;
		}

		/// <summary>
		/// Writes the check editor's new value straight into the row's item, matched by comparing
		/// the column with gcolCheck.
		/// </summary>
		private void gvFilter_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e) 
		{
		    if (e.Column == gcolCheck)
				((IFilterItem)gvFilter.GetRow(e.RowHandle)).IsItemChecked = (bool)e.Value;
		}

		private void gvFilter_Click(object sender, EventArgs e) 
		{
			CheckFocusedRow();
		}

		public DBInd FilledForDB
		{
			get{return m_FilledForDB;}
			set
			{
				if (m_FilledForDB != value)
				{
					m_FilledForDB = value;
					SendCheckedChangedEvent();
				}	
			}
		}
		#endregion

		#region Private Methods
		private void CheckFocusedRow()
		{
			// The as cast leaves item null when the focused row is not an IFilterItem, and then
			// nothing changes.
			IFilterItem item = gvFilter.GetRow(gvFilter.FocusedRowHandle) as IFilterItem;
			
			if (item != null)
			{
				item.IsItemChecked = !item.IsItemChecked;
				// The items raise no change notification, so the grid is refreshed to redraw the
				// new check mark.
				gcFilter.RefreshDataSource();
			}
		}

		private void SendCheckedChangedEvent()
		{
			if (ChangeCheckState != null)
			{
				EventArgsAdv args = new EventArgsAdv();
				args.Tag = this.GetFilterState();
				this.ChangeCheckState(this, args);
			}
		}

		private void gvFilter_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only the space character toggles the focused row; other keys change nothing here.
			if (e.KeyChar.ToString() == " ")
				CheckFocusedRow();
		}

		/// <summary>
		/// Sets each visible item to the opposite of the flag rather than reading the items, so
		/// after manual toggles the result follows the flag. For example, with the flag false every
		/// visible item becomes checked and the flag becomes true.
		/// </summary>
		private void btnCheckAll_Click(object sender, EventArgs e)
		{
			foreach (IFilterItem item in DataSource)
			{
				if (item.IsItemVisible)
					item.IsItemChecked = !m_AllChecked;
			}

			m_AllChecked = !m_AllChecked;

			gcFilter.RefreshDataSource();
		}

		/// <summary>
		/// Reports the current state to OnButtonClick; the button's DialogResult of OK is set in
		/// InitializeComponent.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			if (OnButtonClick != null)
			{
				EventArgsAdv args = new EventArgsAdv();
				args.Tag = GetFilterState();
				OnButtonClick(this, args);
			}
		}
		#endregion

        /// <summary>
        /// Disposes the component container when disposing from code, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
