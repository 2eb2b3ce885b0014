/*
 * Shows database registry variables in an editable grid bound to a DBRegistryTrl's FastTable.
 * Setting Trl moves the Updated subscription to the new source and binds its table at once. Later
 * updates rebind the grid unless the source reports Processing. For each cell, CustomRowCellEdit
 * picks the editor: only the REG_VAR_VALUE cell of the DB2_COMPATIBILITY_VECTOR row gets a button
 * editor, and every other cell gets the read-only text editor. Pressing that button opens a dialog
 * with the value, then closes any open editor and ends the row edit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting.Export.Text;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Export.Imaging;
using DevExpress.XtraPrinting.Localization;
using DevExpress.XtraPrinting.Export;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.DXErrorProvider;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Em.Agent.CommandLib;
using Quest.Toad.Grid;
using Quest.Toad.Util;
using Quest.Toad.Trl;

using Quest.Toad.DB2.Trl.LUWDatabase;

namespace Quest.Toad.DB2.Dov
{
	/// <summary>
	/// DBRegistryViewControl - View of the database registry variables.
	/// </summary>
	public sealed class DBRegistryViewControl : BaseObjectViewControl
	{
		#region Private Fields

		private ToadGridControl grid;
		/// <summary>
		/// Read-only editor handed to every cell that must not be edited.
		/// </summary>
		private RepositoryItemTextEdit emptyRepository;
		/// <summary>
		/// Button editor with its text box disabled, so the cell's only action is the button that
		/// opens the value dialog.
		/// </summary>
		private RepositoryItemButtonEdit valueRepositoryItemCompat;

		#endregion Private Fields

		#region Private Fields

		/// <summary>
		/// Kept so its Updated handler can be detached when another source replaces it.
		/// </summary>
		private DBRegistryTrl m_Trl;

		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DBRegistryViewControl"/> class.
		/// </summary>
		public DBRegistryViewControl()
		{
			InitializeComponent();
			GridView grid1 = grid.GridView as GridView;
			// Hooked after InitializeComponent, because the grid exists only from then on.
			grid1.CustomRowCellEdit += gridView_CustomRowCellEdit;
			grid.Editable = true;
			grid.ShowNotNullIndicator = false;
			// Registering both editors with the grid lets the view assign them per cell in
			// CustomRowCellEdit.
			grid.RegisterRepository(emptyRepository);
			grid.RegisterRepository(valueRepositoryItemCompat);
		}

		#endregion Public Constructors

		#region Protected Methods

		/// <summary>
		/// Release of resources.
		/// </summary>
		/// <param name="disposing">true - if you want to initiate a release of resources </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (emptyRepository != null)
				{
					emptyRepository.Dispose();
					emptyRepository = null;
				}
				if (valueRepositoryItemCompat != null)
				{
					valueRepositoryItemCompat.Dispose();
					valueRepositoryItemCompat = null;
				}
			}
			base.Dispose(disposing);
		}

		#endregion Protected Methods

		#region Private Methods

		/// <summary>
		/// Rebinds the grid when the data source has been updated.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">e</param>
		private void TrlUpdated(object sender, EventArgs e)
		{
			// Skips rebinding while no source is set or while the source reports Processing.
			if (m_Trl == null || m_Trl.Processing)
			{
				return;
			}
			Grid.DataSource = m_Trl.FastTable;

		}

		/// <summary>
		/// Инициализация компоненентов.
		/// Initialization components.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBRegistryViewControl));
			this.emptyRepository = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.valueRepositoryItemCompat = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.grid = new ToadGridControl();
			((System.ComponentModel.ISupportInitialize)(this.emptyRepository)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.valueRepositoryItemCompat)).BeginInit();
			this.SuspendLayout();
			// 
			// emptyRepository
			// 
			this.emptyRepository.Name = "emptyRepository";
			this.emptyRepository.ReadOnly = true;
			// 
			// valueRepositoryItemCompat
			// 
			this.valueRepositoryItemCompat.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.valueRepositoryItemCompat.Name = "valueRepositoryItemCompat";
			this.valueRepositoryItemCompat.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.valueRepositoryItemCompat.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.valueRepositoryItemCompat_ButtonClick);
			// 
			// grid
			// 
			this.grid.AllowCardView = false;
			this.grid.AllowDeleteRow = false;
			this.grid.AllowInsertRow = false;
			this.grid.AllowOpenInReportDesigner = true;
			this.grid.AllowOpenInTableBrowser = true;
			resources.ApplyResources(this.grid, "grid");
			this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.grid.ConfirmationRowDeletion = true;
			this.grid.Connection = null;
			helpTopicProvider.SetHelpFile(this.grid, "");
			helpTopicProvider.SetHelpTopic(this.grid, "");
			this.grid.Name = "grid";
			this.grid.ShowContextMenu = false;
			this.grid.ShowNavigatorPanelEditButtons = true;
			this.grid.UseEmbeddedNavigator = false;
			// 
			// DBRegistryViewControl
			// 
			this.Controls.Add(this.grid);
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "DBRegistryViewControl";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.emptyRepository)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.valueRepositoryItemCompat)).EndInit();
			this.ResumeLayout(false);

		}

		private void gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			GridView view = sender as GridView;

			// Columns already marked non-editable get the read-only editor.
			if (!e.Column.OptionsColumn.AllowEdit)
			{
				e.RepositoryItem = emptyRepository;
				return;
			}

			if (e.Column.Name != "colREG_VAR_VALUE")
			{
				// Any other column is locked by clearing AllowEdit, so later calls for it stop at
				// the first check.
				e.Column.OptionsColumn.AllowEdit = false;
				e.RepositoryItem = emptyRepository;
				return;
			}

			FastRow row = ToadGridControl.GetFastRow(grid.GridView, e.RowHandle);
			// Only the compatibility vector row gets the button; a handle with no FastRow falls
			// back to read-only.
			if (row == null || row["REG_VAR_NAME"].ToString() != "DB2_COMPATIBILITY_VECTOR")
			{
				e.RepositoryItem = emptyRepository;
				return;
			}

			e.RepositoryItem = valueRepositoryItemCompat;
		}

		/// <summary>
		/// Shows the value of the compatibility vector and commits a pending edit.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">e</param>
		private void valueRepositoryItemCompat_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			int rowIndex = -1;
			int columnIndex = -1;
			string varName = string.Empty; ;
			string varValue = string.Empty;

			GridView view = grid.GridView as GridView;
			// The assignments inside the conditions capture the focused row and column; a negative
			// row handle skips the dialog.
			if ((rowIndex = view.FocusedRowHandle) >= 0)
			{
				if ((columnIndex = view.FocusedColumn.AbsoluteIndex) >= 0)
				{
					FastRow row = (FastRow)view.GetRow(rowIndex);
					varName = row["REG_VAR_NAME"].ToString();
					// The button exists only in the value column, so the focused column holds the
					// variable's value.
					varValue = row[columnIndex].ToString();

					if (varName != null && varName == "DB2_COMPATIBILITY_VECTOR")
					{
						using (DBRegistryValueViewControl viewForm = new DBRegistryValueViewControl(varValue))
						{
							// The dialog icon is built from an entry in the shared image list.
							Image img = Global.ImageList.Images[272];
							Bitmap bmp = new Bitmap(img);
							viewForm.Icon = Icon.FromHandle(bmp.GetHicon());
							viewForm.Text = varName;
							viewForm.ShowDialog();
						}

					}
				}
			}

			// Closing the editor and then calling EndEdit on the focused row commits a pending
			// cell change.
			if (view.IsEditing)
			{
				view.CloseEditor();

				if ((rowIndex = view.FocusedRowHandle) >= 0)
				{
					FastRow row = (FastRow)view.GetRow(rowIndex);
					row.EndEdit();
				}
			}
		}

		#endregion Private Methods

		#region Public Properties

		public ToadGridControl Grid
		{
			get { return grid; }
		}

		public DBRegistryTrl Trl
		{
			set
			{
				// Unsubscribing the old source first keeps a replaced source from rebinding this
				// grid.
				if (m_Trl != null)
				{
					m_Trl.Updated -= TrlUpdated;
				}

				m_Trl = value;

				if (m_Trl != null)
				{
					m_Trl.Updated += TrlUpdated;
					// Binds at once without waiting for Updated, and without the Processing check
					// that TrlUpdated applies.
					Grid.DataSource = m_Trl.FastTable;
				}
			}
		}

		#endregion Public Properties
	}
}
