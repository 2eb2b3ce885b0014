/*
 * Lets the user choose which columns of a table form an index, and in what order, by moving
 * ColumnTrl items between two lists that serve as the data sources of the left and right grids.
 * Setting Table refills the left list from the table and empties the right one. SelectedColumns
 * reads or replaces the right list. Buttons, menu shortcuts, double-clicks and drag-and-drop each
 * move items between the lists inside BeginUpdate/EndUpdate pairs, then call EnableButtons to
 * refresh button states. Drag-and-drop state is shared across handlers: MouseDown records a hit
 * point, MouseMove starts the drag and remembers the source grid, and DragOver and DragDrop read
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Toad.Controls;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Postgres.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Utility;

namespace Quest.Toad.Postgres.Doe.Index
{
  public sealed partial class IndexColumnControl : BaseUserControl
  {
    /// <summary>
    /// Hit info from the last MouseDown on either grid. MouseMove measures the pointer's distance
    /// from its HitPoint to decide when a drag begins.
    /// </summary>
    GridHitInfo _hitInfo;
    /// <summary>
    /// Grid in which the current drag began. DragOver refuses drops back onto it, and DragDrop
    /// takes the item out of its data source.
    /// </summary>
    DevExpress.XtraGrid.GridControl _selectedGrid;

    TableTrl _table;
    /// <summary>
    /// Each move takes an item out of one of these lists and adds it to the other. Because the
    /// grids are bound to them, the rows change once EndUpdate runs.
    /// </summary>
    readonly List<ColumnTrl> _selectedColumns;
    readonly List<ColumnTrl> _sourceColumns;

    public IndexColumnControl()
    {
      InitializeComponent();

      _sourceColumns = new List<ColumnTrl>();
      _selectedColumns = new List<ColumnTrl>();

      // Bound once here; the lists are readonly, so every later change goes through these same
      // instances.
      gridControlUnselectedColumns.DataSource = _sourceColumns;
      gridControlSelectedColumns.DataSource = _selectedColumns;
    }


    public TableTrl Table
    {
      get
      {
        return _table;
      }
      set
      {
        // Only a different reference repopulates, and repopulating discards the current selection.
        if (_table != value)
        {
          _table = value;
          PopulateSourceColumns();
        }
      }
    }

    public TrlCollection SelectedColumns
    {
      // Built from ToArray, a copy of the list, so later moves in the control do not change a
      // collection already returned.
      get { return new TrlCollection(_selectedColumns.ToArray()); }
      set
      {
        gridControlUnselectedColumns.BeginUpdate();
        gridControlSelectedColumns.BeginUpdate();

        TrlCollection newCollection = value;

        // Every selected column first returns to the source list, then each given column moves
        // over in the given order. For example, with selected [a,b] and value [c], source gains a
        // and b and loses c, and selected becomes [c].
        _sourceColumns.AddRange(_selectedColumns);
        _selectedColumns.Clear();
        foreach (ColumnTrl destColumn in newCollection)
        {
          _selectedColumns.Add(destColumn);
          _sourceColumns.Remove(destColumn);
        }
        gridViewSelectedColumns.FocusedRowHandle = 0;

        gridControlUnselectedColumns.EndUpdate();
        gridControlSelectedColumns.EndUpdate();

        EnableButtons();
      }
    }


    void PopulateSourceColumns()
    {
      // A null table leaves both lists as they were.
      if (_table != null)
      {
        gridControlUnselectedColumns.BeginUpdate();
        gridControlSelectedColumns.BeginUpdate();

        _sourceColumns.Clear();
        _selectedColumns.Clear();

        foreach (ColumnTrl columnTrl in _table.GetColumnTrls())
          _sourceColumns.Add(columnTrl);

        gridViewUnselectedColumns.FocusedRowHandle = 0;

        gridControlUnselectedColumns.EndUpdate();
        gridControlSelectedColumns.EndUpdate();

        EnableButtons();
      }
    }

    /// <summary>
    /// Move Up needs a focused row above row 0, and Move Down needs the focused row to be before
    /// the last one. For example, with 3 selected columns and focus on row 2, Down is disabled and
    /// Up is enabled.
    /// </summary>
    void EnableButtons()
    {
      simpleButtonAddAll.Enabled = _sourceColumns.Count > 0;
      simpleButtonRemoveAll.Enabled = _selectedColumns.Count > 0;
      simpleButtonAdd.Enabled = gridViewUnselectedColumns.FocusedRowHandle >= 0;
      simpleButtonRemove.Enabled = gridViewSelectedColumns.FocusedRowHandle >= 0;
      simpleButtonMoveUp.Enabled = gridViewSelectedColumns.FocusedRowHandle > 0;
      simpleButtonMoveDown.Enabled = gridViewSelectedColumns.FocusedRowHandle < _selectedColumns.Count - 1;
    }

    void IndexColumnEnrolmentControl_Resize(object sender, EventArgs e)
    {
      // Keeps the left panel at half the control's width.
      panelControlLeft.Size = new Size(Size.Width / 2, 0);
    }

    /// <summary>
    /// A single handler serves all six buttons and dispatches by comparing sender. Menu items and
    /// double-clicks call it with the matching button as sender.
    /// </summary>
    void moveButtont_Click(object sender, EventArgs e)
    {
      gridControlUnselectedColumns.BeginUpdate();
      gridControlSelectedColumns.BeginUpdate();

      if (sender == simpleButtonRemove)
      {
        if (gridViewSelectedColumns.FocusedRowHandle >= 0 && _selectedColumns.Count > 0)
        {
          // The row handle is used directly as a list index; this relies on the grid showing the
          // list in its own order, since sorting is switched off on the grid views.
          ColumnTrl selectedItem = _selectedColumns[gridViewSelectedColumns.FocusedRowHandle];
          _selectedColumns.Remove((ColumnTrl)selectedItem);
          _sourceColumns.Add((ColumnTrl)selectedItem);

          // After the move, focus steps back one row in this grid, and the moved column becomes
          // the focused row in the other grid.
          gridViewSelectedColumns.FocusedRowHandle--;
          gridViewUnselectedColumns.FocusedRowHandle = _sourceColumns.IndexOf((ColumnTrl)selectedItem);
        }
      }
      else if (sender == simpleButtonAdd)
      {
        if (gridViewUnselectedColumns.FocusedRowHandle >= 0 && _sourceColumns.Count > 0)
        {
          ColumnTrl selectedItem = _sourceColumns[gridViewUnselectedColumns.FocusedRowHandle];
          _sourceColumns.Remove((ColumnTrl)selectedItem);
          _selectedColumns.Add((ColumnTrl)selectedItem);

          gridViewUnselectedColumns.FocusedRowHandle--;
          gridViewSelectedColumns.FocusedRowHandle = _selectedColumns.IndexOf((ColumnTrl)selectedItem);
        }
      }
      else if (sender == simpleButtonRemoveAll)
      {
        // Returned columns are appended after the existing source columns, keeping their relative
        // order.
        _sourceColumns.AddRange(_selectedColumns);
        _selectedColumns.Clear();
        gridViewSelectedColumns.FocusedRowHandle = 0;
      }
      else if (sender == simpleButtonAddAll)
      {
        _selectedColumns.AddRange(_sourceColumns);
        _sourceColumns.Clear();
        gridViewUnselectedColumns.FocusedRowHandle = 0;
      }
      else if (sender == simpleButtonMoveDown)
      {
        if (gridViewSelectedColumns.FocusedRowHandle >= 0 &&
            gridViewSelectedColumns.FocusedRowHandle < _selectedColumns.Count - 1)
        {
          // Moves by removing and reinserting one place later. For example, [a,b,c] with focus 0:
          // removing a gives [b,c], inserting at 1 gives [b,a,c], and focus becomes 1.
          ColumnTrl selectedItem = _selectedColumns[gridViewSelectedColumns.FocusedRowHandle];
          _selectedColumns.Remove(selectedItem);
          _selectedColumns.Insert(gridViewSelectedColumns.FocusedRowHandle + 1, selectedItem);
          gridViewSelectedColumns.FocusedRowHandle++;
        }
      }
      else if (sender == simpleButtonMoveUp)
      {
        if (gridViewSelectedColumns.FocusedRowHandle > 0)
        {
          // Mirror of Move Down. For example, [a,b,c] with focus 2: removing c gives [a,b],
          // inserting at 1 gives [a,c,b], and focus becomes 1.
          ColumnTrl selectedItem = _selectedColumns[gridViewSelectedColumns.FocusedRowHandle];
          _selectedColumns.Remove(selectedItem);
          _selectedColumns.Insert(gridViewSelectedColumns.FocusedRowHandle - 1, selectedItem);
          gridViewSelectedColumns.FocusedRowHandle--;
        }
      }

      gridControlUnselectedColumns.EndUpdate();
      gridControlSelectedColumns.EndUpdate();

      EnableButtons();
    }
    
    /// <summary>
    /// Keyboard shortcut and menu items reuse the button logic by passing the matching button as
    /// sender.
    /// </summary>
    void barButtonItemAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      moveButtont_Click(simpleButtonAdd, e);
    }

    void barButtonItemRemove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      moveButtont_Click(simpleButtonRemove, e);
    }

    void barButtonItemAddAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      moveButtont_Click(simpleButtonAddAll, e);
    }

    void barButtonItemRemoveAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      moveButtont_Click(simpleButtonRemoveAll, e);
    }

    void barButtonItemMoveUp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      moveButtont_Click(simpleButtonMoveUp, e);
    }

    void barButtonItemMoveDown_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      moveButtont_Click(simpleButtonMoveDown, e);
    }

    /// <summary>
    /// Button states depend on focused rows, so they are refreshed whenever focus changes in either
    /// grid.
    /// </summary>
    void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
    {
      EnableButtons();
    }

    /// <summary>
    /// Double-clicking the left grid adds its focused column, and double-clicking the right grid
    /// removes its focused column.
    /// </summary>
    void gridControl_DoubleClick(object sender, EventArgs e)
    {
      if (sender == gridControlUnselectedColumns)
        moveButtont_Click(simpleButtonAdd, new EventArgs());
      else if (sender == gridControlSelectedColumns)
        moveButtont_Click(simpleButtonRemove, new EventArgs());
    }

    void gridControl_MouseDown(object sender, MouseEventArgs e)
    {
      if (sender == gridControlUnselectedColumns)
        _hitInfo = gridViewUnselectedColumns.CalcHitInfo(new Point(e.X, e.Y));
      else if (sender == gridControlSelectedColumns)
        _hitInfo = gridViewSelectedColumns.CalcHitInfo(new Point(e.X, e.Y));
    }

    /// <summary>
    /// A drag starts only with the left button held and after the pointer moves more than 5 pixels
    /// on either axis from the MouseDown point. The dragged data is the focused row handle as an
    /// int.
    /// </summary>
    void gridContro_MouseMove(object sender, MouseEventArgs e)
    {
      if (_hitInfo == null) return;

      if (e.Button != MouseButtons.Left) return;

      DevExpress.XtraGrid.Views.Grid.GridView gridView;

      if (sender == gridControlUnselectedColumns)
        gridView = gridViewUnselectedColumns;
      else if (sender == gridControlSelectedColumns)
        gridView = gridViewSelectedColumns;
      else
        return;

      if (gridView.FocusedRowHandle < 0) return;

      DevExpress.XtraGrid.GridControl grid = (DevExpress.XtraGrid.GridControl) sender;

      Point dragPoint = new Point(e.X, e.Y);
      if (Math.Abs(dragPoint.X - _hitInfo.HitPoint.X) > 5 ||
          Math.Abs(dragPoint.Y - _hitInfo.HitPoint.Y) > 5)
      {
        _selectedGrid = grid;
        grid.DoDragDrop(gridView.FocusedRowHandle, DragDropEffects.Move);
      }
    }

    /// <summary>
    /// Move is offered only while the pointer is over the grid the drag did not start from.
    /// </summary>
    void gridControl_DragOver(object sender, DragEventArgs e)
    {
      if (sender != _selectedGrid &&
          ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move))
        e.Effect = DragDropEffects.Move;
      else
        e.Effect = DragDropEffects.None;
    }

    void gridControl_DragDrop(object sender, DragEventArgs e)
    {
      // Reads back the row index passed to DoDragDrop, takes that item from the source grid's
      // list, and appends it to the end of the target grid's list.
      int index = (int)e.Data.GetData(typeof(int));

      gridControlUnselectedColumns.BeginUpdate();
      gridControlSelectedColumns.BeginUpdate();

      List<ColumnTrl> originalItemList = (List<ColumnTrl>) _selectedGrid.DataSource;
      ColumnTrl transfereeItem = originalItemList[index];
      originalItemList.Remove(transfereeItem);

      DevExpress.XtraGrid.GridControl grid = (DevExpress.XtraGrid.GridControl)sender;
      List<ColumnTrl> newItemList = (List<ColumnTrl>) grid.DataSource;
      newItemList.Add(transfereeItem);

      gridControlUnselectedColumns.EndUpdate();
      gridControlSelectedColumns.EndUpdate();

      EnableButtons();
    }

    void IndexColumnEnrolmentControl_Enter(object sender, EventArgs e)
    {
      // On entering the control, focus goes to the first table column.
      gridViewUnselectedColumns.FocusedRowHandle = 0;
      gridControlUnselectedColumns.Select();
    }

    void barButtonItemTableColumns_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      gridControlUnselectedColumns.Select();
      if (gridViewUnselectedColumns.FocusedRowHandle < 0)
        gridViewUnselectedColumns.FocusedRowHandle = 0;
    }

    void barButtonItemIndexColumns_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      gridControlSelectedColumns.Select();
      if (gridViewSelectedColumns.FocusedRowHandle < 0)
        gridViewSelectedColumns.FocusedRowHandle = 0;
    }

    void gridViewSelectedColumns_GotFocus(object sender, EventArgs e)
    {
      // Guarantees a focused row when the index grid gains focus, so Remove and the move buttons
      // have a target.
      if (gridViewSelectedColumns.FocusedRowHandle < 0)
        gridViewSelectedColumns.FocusedRowHandle = 0;
    }

  }

}
