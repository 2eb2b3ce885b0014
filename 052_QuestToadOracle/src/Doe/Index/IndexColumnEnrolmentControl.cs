/*
 * A two-list picker for choosing and ordering a table's columns, plus typed-in function
 * expressions, as index columns. Setting Table fills the source list with the table's columns and
 * empties the selection, and SelectedColumns reads or preloads the ordered selection. Buttons,
 * shortcut bar items, double-clicks and drag-and-drop all funnel into moveButtont_Click or the
 * drop handler. These move ColumnTrl objects between two List fields that are the grids' data
 * sources. After each change EnableButtons works out from list counts and focused rows which
 * buttons apply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Quest.Toad.Controls;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Index
{
	public sealed partial class IndexColumnEnrolmentControl : BaseUserControl
	{
		#region Constructors
		public IndexColumnEnrolmentControl()
		{
			InitializeComponent();

			// The lists are bound once here, so later code changes these same instances in place
			// rather than replacing them.
			sourceColumns = new List<ColumnTrl>();
			selectedColumns = new List<ColumnTrl>();
			gridControlUnselectedColumns.DataSource = sourceColumns;
			gridControlSelectedColumns.DataSource = selectedColumns;
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets/sets the table
		/// </summary>
		public TableTrl Table
		{
			get { return table; }

			// Assigning the same table again does nothing; assigning null keeps the current list
			// contents because PopulateSourceColumns skips a null table.
			set
			{
				if(table != value)
				{
					table = value;
					PopulateSourceColumns();
				}
			}
		}

		/// <summary>
		/// Gets/sets the selected columns
		/// </summary>
		public TrlCollection SelectedColumns
		{
			// Returns a snapshot built from an array copy, so changing the returned collection
			// does not touch the grid lists.
			get { return new TrlCollection(selectedColumns.ToArray()); }

			set
			{
				gridControlUnselectedColumns.BeginUpdate();
				gridControlSelectedColumns.BeginUpdate();

				// Entries cleared here are not returned to the source list; each incoming column
				// is instead removed from the source list by equality, so it appears in only one
				// grid.
				selectedColumns.Clear();

				foreach(var trl in value)
				{
					// Every item must be a ColumnTrl or the cast throws partway through, with both
					// grids still inside BeginUpdate.
					var columnTrl = (ColumnTrl) trl;
					selectedColumns.Add(columnTrl);
					sourceColumns.Remove(columnTrl);
				}

				var gridView = (GridView) gridControlSelectedColumns.FocusedView;
				gridView.FocusedRowHandle = 0;

				gridControlUnselectedColumns.EndUpdate();
				gridControlSelectedColumns.EndUpdate();

				EnableButtons();
			}
		}
		#endregion

		#region PopulateSourceColumns
		//***************************************************************************
		// Custom code
		//***************************************************************************

		/// <summary>
		/// Populates the source (unselected) columns
		/// </summary>
		private void PopulateSourceColumns()
		{
			if(table != null)
			{
				gridControlUnselectedColumns.BeginUpdate();
				gridControlSelectedColumns.BeginUpdate();

				sourceColumns.Clear();
				selectedColumns.Clear();

				foreach(var trl in table.GetColumnTrls())
					sourceColumns.Add((ColumnTrl) trl);

				var gridView = (GridView) gridControlUnselectedColumns.FocusedView;
				gridView.FocusedRowHandle = 0;

				gridControlUnselectedColumns.EndUpdate();
				gridControlSelectedColumns.EndUpdate();

				EnableButtons();
			}
		}

		/// <summary>
		/// Called to enable or disable the buttons based on the state of the source and destination lists
		/// </summary>
		private void EnableButtons()
		{
			// Negative focused row handles mean no data row is focused, so Add, Remove and Move Up
			// need a handle of at least 0 or 1.
			simpleButtonAddAll.Enabled = sourceColumns.Count > 0;
			simpleButtonRemoveAll.Enabled = selectedColumns.Count > 0;

			simpleButtonAdd.Enabled = gridViewUnselectedColumns.FocusedRowHandle >= 0;
			simpleButtonRemove.Enabled = gridViewSelectedColumns.FocusedRowHandle >= 0;

			simpleButtonMoveUp.Enabled = gridViewSelectedColumns.FocusedRowHandle > 0;
			// Move Down needs a row below the focused one: with 3 selected columns, handle 1
			// enables it and handle 2 does not.
			simpleButtonMoveDown.Enabled = gridViewSelectedColumns.FocusedRowHandle < (selectedColumns.Count - 1);

			simpleButtonAddFunction.Enabled = table != null;
		}

		/// <summary>
		/// Adds a function 
		/// </summary>
		private void AddFunction()
		{
			// A null result adds nothing; otherwise the text becomes the Name of a new ColumnTrl
			// appended to the end of the selection, not taken from the source list.
			var function = LineInputForm.Show(Global.GetString("Function-Based Index"), Global.GetString("Enter function"), null);
			if(function != null)
			{
				// FunctionColumn, passed as the second argument, marks the entry as a function
				// rather than a table column.
				var functionTrl = new ColumnTrl("", FunctionColumn, "", false, null, "User entered function");
				functionTrl.Name = function;
				selectedColumns.Add(functionTrl);
			}
		}
		#endregion

		#region Event handlers
		private void IndexColumnEnrolmentControl_Resize(object sender, EventArgs e)
		{
			// Gives the left panel half the control's width, for example 300 pixels of a 600 pixel
			// control.
			panelControlLeft.Size = new Size(Size.Width / 2, 0);
		}

		/// <summary>
		/// Single handler for every move action, chosen by comparing sender with the buttons; bar
		/// items and double-clicks call it with the matching button as sender. List edits sit
		/// between BeginUpdate and EndUpdate so each grid redraws once after the lists change.
		/// </summary>
		private void moveButtont_Click(object sender, EventArgs e)
		{
			gridControlUnselectedColumns.BeginUpdate();
			gridControlSelectedColumns.BeginUpdate();

			if(sender == simpleButtonRemove)
			{
				if(gridViewSelectedColumns.FocusedRowHandle >= 0 && selectedColumns.Count > 0)
				{
					// The focused row handle is used directly as a list index, which holds because
					// sorting, grouping and filtering are turned off on both views.
					var trl = selectedColumns[gridViewSelectedColumns.FocusedRowHandle];
					selectedColumns.Remove(trl);
					sourceColumns.Add(trl);
	
					// Focus steps up one row in the selected grid, and the source grid focuses the
					// moved column at its new place at the end of the source list.
					gridViewSelectedColumns.FocusedRowHandle--;
					gridViewUnselectedColumns.FocusedRowHandle = sourceColumns.IndexOf(trl);
				}
			}
			else if(sender == simpleButtonAdd)
			{
				if(gridViewUnselectedColumns.FocusedRowHandle >= 0 && sourceColumns.Count > 0)
				{
					var trl = sourceColumns[gridViewUnselectedColumns.FocusedRowHandle];
					sourceColumns.Remove(trl);
					selectedColumns.Add(trl);

					gridViewUnselectedColumns.FocusedRowHandle--;
					gridViewSelectedColumns.FocusedRowHandle = selectedColumns.IndexOf(trl);
				}
			}
			else if(sender == simpleButtonRemoveAll)
			{
				// Selected columns are appended to the source list in their current order.
				sourceColumns.AddRange(selectedColumns);
				selectedColumns.Clear();

				gridViewSelectedColumns.FocusedRowHandle = 0;
			}
			else if(sender == simpleButtonAddAll)
			{
				selectedColumns.AddRange(sourceColumns);
				sourceColumns.Clear();

				gridViewUnselectedColumns.FocusedRowHandle = 0;
			}
			else if(sender == simpleButtonMoveDown)
			{
				if(gridViewSelectedColumns.FocusedRowHandle >= 0 && gridViewSelectedColumns.FocusedRowHandle < (selectedColumns.Count - 1))
				{
					var trl = selectedColumns[gridViewSelectedColumns.FocusedRowHandle];
					selectedColumns.Remove(trl);
					// Example: [A,B,C] with focus 0 becomes [B,C] after removal, then [B,A,C]
					// after inserting at 1, and focus follows to row 1.
					selectedColumns.Insert(gridViewSelectedColumns.FocusedRowHandle + 1, trl);
	
					gridViewSelectedColumns.FocusedRowHandle++;
				}
			}
			else if(sender == simpleButtonMoveUp)
			{
				if(gridViewSelectedColumns.FocusedRowHandle > 0)
				{
					var trl = selectedColumns[gridViewSelectedColumns.FocusedRowHandle];
					selectedColumns.Remove(trl);
					// Example: [A,B,C] with focus 2 becomes [A,B], then [A,C,B] after inserting at
					// 1, and focus follows to row 1.
					selectedColumns.Insert(gridViewSelectedColumns.FocusedRowHandle - 1, trl);

					gridViewSelectedColumns.FocusedRowHandle--;
				}
			}
			else if(sender == simpleButtonAddFunction)
			{
				AddFunction();
			}

			gridControlUnselectedColumns.EndUpdate();
			gridControlSelectedColumns.EndUpdate();

			EnableButtons();
		}

		private void barButtonItemAddFunction_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			moveButtont_Click(simpleButtonAddFunction, e);
		}

		private void barButtonItemAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			moveButtont_Click(simpleButtonAdd, e);
		}

		private void barButtonItemRemove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			moveButtont_Click(simpleButtonRemove, e);
		}

		private void barButtonItemAddAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			moveButtont_Click(simpleButtonAddAll, e);
		}

		private void barButtonItemRemoveAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			moveButtont_Click(simpleButtonRemoveAll, e);
		}

		private void barButtonItemMoveUp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			moveButtont_Click(simpleButtonMoveUp, e);
		}

		private void barButtonItemMoveDown_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			moveButtont_Click(simpleButtonMoveDown, e);
		}

		private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			EnableButtons();
		}

		private void gridControl_DoubleClick(object sender, EventArgs e)
		{
			if(sender == gridControlUnselectedColumns)
				moveButtont_Click(simpleButtonAdd, new EventArgs());
			else if(sender == gridControlSelectedColumns)
				moveButtont_Click(simpleButtonRemove, new EventArgs());
		}

		/// <summary>
		/// Stores where the press landed so MouseMove can measure the drag distance from that
		/// point.
		/// </summary>
		private void gridControl_MouseDown(object sender, MouseEventArgs e)
		{
			if(sender == gridControlUnselectedColumns)
				hitInfo = gridViewUnselectedColumns.CalcHitInfo(new Point(e.X, e.Y));
			else if(sender == gridControlSelectedColumns)
				hitInfo = gridViewSelectedColumns.CalcHitInfo(new Point(e.X, e.Y));
		}

		private void gridContro_MouseMove(object sender, MouseEventArgs e)
		{
			// Dragging only starts after a press has been recorded, with the left button held and
			// a row focused.
			if(hitInfo == null) return;
			if(e.Button != MouseButtons.Left) return;

			GridView gridView;
			if(sender == gridControlUnselectedColumns)
				gridView = gridViewUnselectedColumns;
			else if(sender == gridControlSelectedColumns)
				gridView = gridViewSelectedColumns;
			else
				return;

			if(gridView.FocusedRowHandle < 0) return;

			var gridControl = sender as GridControl;
			var newHitPoint = new Point(e.X, e.Y);

			// Begin drag if we have moved the cursor by more than 5 pixels in either direction
			if(Math.Abs(newHitPoint.X - hitInfo.HitPoint.X) > 5 || Math.Abs(newHitPoint.Y - hitInfo.HitPoint.Y) > 5)
			{
				// DoDragDrop blocks until the drop finishes, so selectedGrid names the grid being
				// dragged from for exactly the duration of the drag and is then cleared.
				selectedGrid = gridControl;
				gridControl.DoDragDrop(gridView.FocusedRowHandle, DragDropEffects.Move);
				selectedGrid = null;
			}
		}

		private void gridControl_DragOver(object sender, DragEventArgs e)
		{
			// Only allow drops on a different grid
			if(selectedGrid != null && sender != selectedGrid && e.Data.GetDataPresent(typeof(int)) && ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move))
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DragDropEffects.None;
		}

		private void gridControl_DragDrop(object sender, DragEventArgs e)
		{
			// The drag data is the focused row handle from the source grid, used as an index into
			// that grid's list.
			var rowHandle = (int) e.Data.GetData(typeof(int));

			gridControlUnselectedColumns.BeginUpdate();
			gridControlSelectedColumns.BeginUpdate();

			// Remove trl from source
			var sourceTrls = selectedGrid.DataSource as List<ColumnTrl>;
			var trl = sourceTrls[rowHandle];
			sourceTrls.Remove(trl);

			// Add trl to target
			var gridControl = sender as GridControl;
			var targetTrls = gridControl.DataSource as List<ColumnTrl>;
			targetTrls.Add(trl);

			gridControlUnselectedColumns.EndUpdate();
			gridControlSelectedColumns.EndUpdate();

			EnableButtons();
		}

		private void IndexColumnEnrolmentControl_Enter(object sender, EventArgs e)
		{
			// Set the initial focus on the table columns grid
			gridViewUnselectedColumns.FocusedRowHandle = 0;
			// Focus lands on the table columns grid at its first row whenever the control is
			// entered.
			gridControlUnselectedColumns.Select();
		}

		private void barButtonItemTableColumns_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Reached through the Alt+T shortcut; moves keyboard focus to the table columns grid
			// and ensures a row is focused.
			gridControlUnselectedColumns.Select();

			if(gridViewUnselectedColumns.FocusedRowHandle < 0)
				gridViewUnselectedColumns.FocusedRowHandle = 0;
		}

		private void barButtonItemIndexColumns_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			gridControlSelectedColumns.Select();

			if(gridViewSelectedColumns.FocusedRowHandle < 0)
				gridViewSelectedColumns.FocusedRowHandle = 0;
		}

		private void gridViewSelectedColumns_GotFocus(object sender, EventArgs e)
		{
			// Ensures a focused row whenever the index columns grid gains focus, so Remove and the
			// move buttons have a row to act on.
			if(gridViewSelectedColumns.FocusedRowHandle < 0)
				gridViewSelectedColumns.FocusedRowHandle = 0;
		}
		#endregion

		#region Class varables
		/// <summary>
		/// Hit information from the last mouse press in either grid; stays null until the first
		/// press.
		/// </summary>
		private GridHitInfo hitInfo;
		/// <summary>
		/// Non-null only while a drag started in this control is in progress.
		/// </summary>
		private GridControl selectedGrid;
		private TableTrl table;
		/// <summary>
		/// Ordered index columns; this order is what SelectedColumns returns.
		/// </summary>
		private List<ColumnTrl> selectedColumns;
		private List<ColumnTrl> sourceColumns;

		/// <summary>
		/// Marker passed to ColumnTrl for user-entered function expressions.
		/// </summary>
		public const string FunctionColumn = "{0ED01A31-ECC3-4e69-A282-DE57466EE3EE}";
		#endregion
	}
}
