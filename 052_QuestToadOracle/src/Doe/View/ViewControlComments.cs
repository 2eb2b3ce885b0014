/*
 * Edits a view's own comment and its per-column comments, both held in a ViewAttributes object.
 * Assigning ViewAttributes enables the control and calls Reload. Reload commits any open grid
 * edit, harmonizes the column comments and binds the grid to them. It then copies the view comment
 * into the memo box and restores the focused row if it still exists. Memo edits go straight back
 * to ViewAttributes.Comment, and CustomInit builds a hidden three-column template that InitGrid
 * applies after each rebind.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.View
{
	public sealed partial class ViewControlComments : BaseUserControl
	{
		public ViewControlComments()
		{
			this.InitializeComponent();
			this.CustomInit();
		}

		private ViewAttributes _viewAttributes;
		private GridView _baseView;

		public GridView gridView
		{
			// Read on every access, so it always reflects the grid's current main view.
			get { return (GridView) this.grid.GridControl.MainView; }
		}

		public ViewAttributes ViewAttributes
		{
			get { return _viewAttributes; }
			set
			{
				_viewAttributes = value;
				// Enabled before Reload so the freshly bound grid and memo box are usable.
				this.Enabled = true;
				this.Reload();
			}
		}

		public void Reload()
		{
			try
			{
				// A non-null editing value means a cell editor is open: PostEditor pushes it into
				// the data source, and AcceptChanges marks the rows unchanged before rebinding.
				if (gridView.EditingValue != null)
				{
					this.gridView.PostEditor();
					ViewAttributes.ColumnComments.AcceptChanges();
				}
				// Captured before rebinding because assigning DataSource can move the focus.
				int activeRowHandle = this.gridView.FocusedRowHandle;
				this.Refresh();
				if ((this.ViewAttributes != null))
				{
					this._viewAttributes.HarmonizeColumnComments();
				}
				if (this.ViewAttributes != null)
				{
					this.grid.DataSource = this.ViewAttributes.ColumnComments;
					this.InitGrid();
				}
				if (this.ViewAttributes != null)
				{
					this.textBoxViewComment.Text = this.ViewAttributes.Comment;
				}
				// If the source is neither an ArrayList nor a DataTable, rowCount stays -1 and
				// focus is not restored. Example: focus was on row 5 and a restore cleared the
				// table, so 5 < 0 fails and focus stays where the rebind left it.
				if (activeRowHandle >= 0 && grid.DataSource != null)
				{
					//handel for deleted comment for particular row
					int rowCount = -1;
					ArrayList _drawArr = (this.grid.DataSource as ArrayList);
					DataTable dtDataSource = (this.grid.DataSource as DataTable);
					if (_drawArr != null)
						rowCount = _drawArr.Count;
					if (dtDataSource != null)
						rowCount = dtDataSource.Rows.Count;
					if (activeRowHandle < rowCount)//requested to save the handling when grid refreshed with its updated values
					this.gridView.FocusedRowHandle = activeRowHandle;
				}
			}
			catch (Exception ex)
			{
				NotificationManager.Exception(this, ex, true);
			}
		}


		private void textBoxViewComment_TextChanged(object sender, EventArgs e)
		{
			if (this.ViewAttributes != null)
			{
				this.ViewAttributes.Comment = this.textBoxViewComment.Text;
			}
		}

		private void buttonRestoreOriginalComment_Click(object sender, EventArgs e)
		{
			DialogResult result = DialogResult.No;
			// With a null or empty table no confirmation is shown, result stays No and nothing is
			// restored.
			if ((_viewAttributes.ColumnComments != null) && (_viewAttributes.ColumnComments.Rows.Count > 0))
			{
				result = ConfirmationForm.Show(ConfirmationButtons.YesNo, Global.GetString("Confirm"), Global.GetString("This will clear any comments previously entered, continue?"));
			}
			if (result == DialogResult.Yes)
			{
				// A new view has no stored comments to re-read, so clearing the table is its
				// restore.
				if (this._viewAttributes.NewView)
				{
					if (_viewAttributes.ColumnComments != null)
					{
						this._viewAttributes.ColumnComments.Clear();
					}
				}
				else
				{
					this._viewAttributes.ReReadColumnComments();
				}
				// Re-populate Grid
				this.Reload();
			}
		}

		private void CustomInit()
		{
			this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.Default;
			// This view is never displayed; it only supplies column definitions that InitGrid
			// synchronizes onto the live view.
			this._baseView = new GridView();
			this._baseView.Columns.AddRange(new[] {new GridColumn(), new GridColumn(), new GridColumn()});
			GridColumn column;
			column = this._baseView.Columns[0];
			column.FieldName = "COLUMN_ID";
			column.Caption = Global.GetString("ID");
			column.VisibleIndex = 0;
			// ID and Name are read-only, leaving COLUMN_COMMENT as the only editable column.
			column.OptionsColumn.AllowEdit = false;
			column.OptionsColumn.ReadOnly = true;
			column.OptionsColumn.FixedWidth = true;
			column = this._baseView.Columns[1];
			column.FieldName = "COLUMN_NAME";
			column.Caption = Global.GetString("Name");
			column.VisibleIndex = 1;
			column.OptionsColumn.AllowEdit = false;
			column.OptionsColumn.ReadOnly = true;
			column.OptionsColumn.FixedWidth = true;
			column = this._baseView.Columns[2];
			column.FieldName = "COLUMN_COMMENT";
			column.Caption = Global.GetString("Comment");
			column.VisibleIndex = 2;

			// Turn off all that Extra crap.
			this.gridView.OptionsMenu.EnableColumnMenu = false;
			this.gridView.OptionsMenu.EnableFooterMenu = false;
			this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
			this.gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
			this.gridView.OptionsCustomization.AllowFilter = false;
			this.gridView.OptionsBehavior.Editable = true;
			this.gridView.OptionsSelection.MultiSelect = false;
			this.gridView.OptionsView.ShowFooter = false;
			this.gridView.FocusRectStyle = DrawFocusRectStyle.CellFocus;
		}

		private void InitGrid()
		{
			// Runs after every DataSource assignment in Reload, because the auto-populated columns
			// replace the template layout.
			this.gridView.Synchronize(this._baseView, SynchronizationMode.Data);
		}
	}
}
