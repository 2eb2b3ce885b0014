/*
 * Manages the browser's grid canvas and its filter side panel. Tree nodes dropped on the
 * scrollable area either extend the grid under the mouse or create a new grid at that point.
 * Refreshing a grid queries the engine, possibly on a worker thread, and applies the table on the
 * UI thread, keeping only column filters whose fields still exist. Filter lists live in the shared
 * _filters list as nav bar groups, driven from the grids through include/exclude, add and remove
 * events. The detail dialog applies the clicked values as a temporary filter, then restores the
 * saved checked values once the dialog closes.
 */
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Toad.DimensionalBrowser.Extension;
using Quest.Toad.DimensionalBrowser.UserControls;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Module;
using Quest.Toad.Processing;
using Quest.Toad.SupportBundle;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Quest.Toad.DimensionalBrowser
{
    using Filter = Quest.Analytics.Model.Filter;
   public partial class ToadDimensionalBrowser : ActionDocument, IDimensionViewerForm
   {
      /// <summary>
      /// Snapshots the view's filter state before the data source is replaced, because binding a
      /// new table would otherwise lose it.
      /// </summary>
      private void RefreshGrid(ResizeableToadGridControl displayGrid)
      {
         ColumnView cv = displayGrid.Grid.GridView;

         // Copy from Grid
         bool columnFilterActive = cv.ActiveFilterEnabled;
         // Only the active filter string and MRU expression strings are kept, so they can be
         // re-parsed and pruned against the new table's columns.
         string columnFilterString = cv.ActiveFilterString;

         List<string> mruCollection = new List<string>();
         foreach (ViewFilter filter in cv.MRUFilters)
         {
            mruCollection.Add(filter.Expression);
         }

         try
         {
            // GridView - Refresh data for table
            using (new BackgroundProcess(new Processing.SimpleBackgroundTask("Refreshing...")))
            {
               MirandaList<FactColumn> displayCols = new MirandaList<FactColumn>();
               // Collection calculation columns are left out of the query; a grid showing three
               // columns where one is a Collection asks the engine for two.
               displayCols.AddRange(displayGrid.DisplayColumns.FindAll(f => f.CalcType != CalculationTypes.Collection));

               FastTable table = _engine.GetDimensionalData(displayCols);

               // The engine call may run on a worker thread, while grid binding must happen on the
               // UI thread, so the result is marshalled through the Invoke helper.
               Invoke(() => RefreshDataInGrid(displayGrid, table, mruCollection, columnFilterString, columnFilterActive));
            }
         }
         catch (Exception ex)
         {
            // On failure the grid is logged, then removed and disposed on the UI thread; removal
            // comes first so the container never holds a disposed control.
            DebugLogging.Error("DimensionalViewer",ex.Message);
            //Closing current tab to avoid runtime exceptions;
            Global.BeginInvoke(() =>
                                       {
                                          xtraScrollableControl1.Controls.Remove(displayGrid);
                                          displayGrid.Dispose();
                                       }
                                    );
         }
      }

      /// <summary>
      /// Runs the action directly when already on the UI thread, otherwise hands it to
      /// Global.Invoke.
      /// </summary>
      private void Invoke(Action action)
      {
         if (Global.InvokeRequired)
         {
            Global.Invoke(action);
         }
         else
         {
            action();
         }
      }
      
      /// <summary>
      /// Thread start entry point; the argument arrives as object, and only the grid inside the
      /// DetailInfo is used.
      /// </summary>
      private void LoadDetailGrid(object info)
      {
         ResizeableToadGridControl grid = (info as DetailInfo)?.Grid;
         RefreshGrid(grid);
      }

      /// <summary>
      /// Drops every condition that names a field the new table lacks. Example: "[Region] = 'East'
      /// And [Year] = 2020" against a table without Year keeps only the Region condition; if every
      /// condition is removed the parsed criteria become null and the string becomes empty.
      /// </summary>
      private static void UpdateFilter(FastTable table, ref string filterString)
      {
         List<string> tableColumns = new List<string>();

         foreach (FastColumn col in table.Columns)
         {
            tableColumns.Add(col.ColumnName);
         }
            
         var columnfilterParsed = CriteriaOperator.Parse(filterString);
         // Distinct so each missing field is removed from the criteria once.
         List<string> filterOperandNames = new List<string>(CriteriaHelper.GetOperandNames(columnfilterParsed).Distinct());
            
         foreach (string operand in filterOperandNames)
         {
            if (!tableColumns.Contains(operand))
            {
               columnfilterParsed = CriteriaHelper.RemoveCriteriaByFieldName(operand, columnfilterParsed);
            }
         }
            
         filterString = columnfilterParsed == null ? string.Empty : columnfilterParsed.ToString();
      }

      /// <summary>
      /// Rewrites each MRU entry in place by index, then the active filter string, using the same
      /// pruning rule.
      /// </summary>
      private static void UpdateFilters(FastTable table, ref List<string> mruCollection, ref string columnFilterString)
      {
         for (int i = 0; i < mruCollection.Count; i++)
         {
            string filter = mruCollection[i];
            UpdateFilter(table, ref filter);
            mruCollection[i] = filter;
         }

         UpdateFilter(table, ref columnFilterString);
      }

      /// <summary>
      /// Must run on the UI thread, since it rebinds the grid and rebuilds its filters from the
      /// values captured before the refresh.
      /// </summary>
      private static void RefreshDataInGrid(ResizeableToadGridControl displayGrid, FastTable table, List<string> mruCollection, string columnFilterString, bool columnFilterActive)
      {
         // Add new table in DataSource
         displayGrid.DataSource = table;

         ColumnView cv = displayGrid.Grid.GridView;
         // Make important in this order -  MruFilters - ActiveFilterEnabled - ActiveFilterString ("Otherwise result will be wrong" - supporter from DevExpress)
         cv.MRUFilters.Clear();
         // Pruning happens before the MRU list is refilled so no stored filter references a column
         // absent from the new table.
         UpdateFilters(table, ref mruCollection, ref columnFilterString);
         foreach (string filter in mruCollection)
         {
            cv.MRUFilters.Add(new ViewFilter(cv, CriteriaOperator.Parse(filter)));
         }

         cv.ActiveFilterString = columnFilterString;
         cv.ActiveFilterEnabled = columnFilterActive;
         // Applies the restored filter immediately rather than waiting for the view to pick it up.
         cv.ApplyColumnsFilter();

         // Aliases are reapplied because the new data source brings fresh column captions.
         displayGrid.SetAliases();
      }

      /// <summary>
      /// Drops back onto the column tree list are refused.
      /// </summary>
      private void toadTreeList1_DragDrop(object sender, DragEventArgs e)
      {
         e.Effect = DragDropEffects.None;
      }

      private void toadGridControl1_DragEnter(object sender, DragEventArgs e)
      {
         e.Effect = DragDropEffects.Move;
      }

      /// <summary>
      /// Serialised by _lockObj. A node without a Tag carries no column and is ignored.
      /// </summary>
      private void toadGridControl1_DragDrop(object sender, DragEventArgs e)
      {
         lock(_lockObj)
         {
            TreeListNode tln = (TreeListNode)e.Data.GetData(typeof(TreeListNode));
            if (tln == null || tln.Tag == null)
            {
               return;
            }

            Point p = xtraScrollableControl1.PointToClient(Control.MousePosition);
            //Add new child grid or find existing container under the current point
            ResizeableToadGridControl grid = xtraScrollableControl1.GetChildAtPoint(p) as ResizeableToadGridControl;
            //add new child container on click point
            if (grid == null)
            {
               // The new grid's index is taken from the current time's hash code.
               int index = Math.Abs(DateTime.Now.GetHashCode());
               grid = CreateResizeableToadGridControl(index, p);
               //hide controls and abbility to drag'n'drop over grid - see handling of IControlLocation.MouseDown/Move events
               xtraScrollableControl1.Invalidate();
               // Once the first grid exists, the intro background and panelControl2 are hidden.
               xtraScrollableControl1.BackgroundImage = null;
               panelControl2.Visible = false;
               DebugLogging.Info("DimensionalViewer", "Add new container with first column " + tln.GetFactColumn()?.InternalName);
            }
            else
            {
               DebugLogging.Info("DimensionalViewer", "Add Column " + tln.GetFactColumn()?.InternalName + " to existing container");
            }

            // AddColumn also brings in the node's preceding linked columns, then only this grid is
            // refreshed.
            AddColumn(grid, tln);
            RefreshGrids(new[] { grid }, false);
            IsModified = true;
         }
      }

      /// <summary>
      /// Wires every grid event to this browser, adds the grid to the scrollable area, then clamps
      /// negative coordinates to zero; a drop at (-20, 35) places the grid at (0, 35).
      /// </summary>
      private ResizeableToadGridControl CreateResizeableToadGridControl(int index, Point point)
      {
         ResizeableToadGridControl grid = new ResizeableToadGridControl(this)
         {
            Index = index,
            Location = point,
            Workbook = _engine.Workbook
         };

         grid.Grid.Connection = Connection as Quest.Toad.Db.Connection;
         grid.Grid.AllowSendToLocalStorage = true;
         grid.Modified += currentControl_Modified;
         // The grid's own refresh request goes straight to RefreshGrid.
         grid.RefreshCustom += RefreshGrid;
         grid.ClearCols += currentControl_ClearCols;
         grid.IncludeExclude += includeExcludeItems;
         grid.AddFilter += grid_AddFilter;
         grid.RemoveFilter += grid_RemoveFilter;
         grid.ShowDetail += grid_ShowDetail;
         grid.Move += CurrentControl_Move;
         grid.MouseDown += CurrentControl_MouseDown;
         grid.MouseUp += CurrentControl_MouseUp;

         AddNewTable(grid);

         //correct grid position for using free space on TOP - LEFT corners of the control
         if (grid.Location.X < 0 || grid.Location.Y < 0)
         {
            grid.Location = new Point(grid.Location.X < 0 ? 0 : grid.Location.X, grid.Location.Y < 0 ? 0 : grid.Location.Y);
         }
         return grid;
      }

      private void AddNewTable(ResizeableToadGridControl grid)
      {
         xtraScrollableControl1.Controls.Add(grid);
         // BringToFront keeps the newest grid above any grid it overlaps.
         grid.BringToFront();
      }

      /// <summary>
      /// Clears the flag that CurrentControl_Move reads to tell a user drag from other moves.
      /// </summary>
      private void CurrentControl_MouseUp(object sender, MouseEventArgs e)
      {
         if (e.Button == MouseButtons.Left)
         {
            _pressLeftMouseButton = false;
         }
      }

      /// <summary>
      /// Records that a left-button drag may be in progress.
      /// </summary>
      private void CurrentControl_MouseDown(object sender, MouseEventArgs e)
      {
         if (e.Button == MouseButtons.Left)
         {
            _pressLeftMouseButton =true;
         }
      }

      /// <summary>
      /// Negative coordinates are first offset by the current scroll values; if the result is still
      /// negative during a left-button drag, the grid is pinned to the content origin. Example:
      /// horizontal scroll 100 and X of -150 gives -50, so X becomes -100; the Move that assignment
      /// raises sees -100 + 100 = 0 and changes nothing.
      /// </summary>
      private void CurrentControl_Move(object sender, EventArgs e)
      {
         ResizeableToadGridControl grid = (ResizeableToadGridControl)sender;
         //restore original position of the grid if user moved is sing hidden scrolling locations
         var pointOfNewLocation = new Point(grid.Location.X < 0 ? grid.Location.X + xtraScrollableControl1.HorizontalScroll.Value : grid.Location.X,
                                            grid.Location.Y < 0 ? grid.Location.Y + xtraScrollableControl1.VerticalScroll.Value : grid.Location.Y);
         if (pointOfNewLocation.X < 0 || pointOfNewLocation.Y < 0)
         {
            if (_pressLeftMouseButton)
            {
               grid.Location = new Point(pointOfNewLocation.X < 0 ? -xtraScrollableControl1.HorizontalScroll.Value : pointOfNewLocation.X,
                                         pointOfNewLocation.Y < 0 ? -xtraScrollableControl1.VerticalScroll.Value : pointOfNewLocation.Y);
            }
         }
      }

      /// <summary>
      /// Builds a temporary filter from the selected cell values, loads a DetailGrid with it, shows
      /// it modally, then removes those filters and restores the saved checked values.
      /// </summary>
      private void grid_ShowDetail(object sender, Dictionary<FactColumn, List<string>> columnsAndValues)
      {
         if (_engine.CurrentDataSet == null)
            return;
         var savedFilter = SaveActualFilter();
         var sb = new System.Text.StringBuilder();
         // The current filter is extended in place by AddFilterParameter, with first tracking
         // whether a parameter has already been written to sb.
         Filter currentFilter = PrepareCurrentFilter();
         bool first = true;

         foreach (var item in columnsAndValues)
         {
            var fc = item.Key;

            // Only non-aggregate columns contribute filter values; aggregated measures are
            // skipped.
            if (fc.Aggregate == AggregateType.None)
            {
               first = AddFilterParameter(sb, first, fc, true, item.Value, false, currentFilter);
            }
         }

         // The IMDDB view filter must be refreshed before the detail grid queries data, or the new
         // values would not apply.
         _engine.Workbook.IMDDB.RefreshViewFilterFact(currentFilter.FilteringFactColumns, currentFilter);

         var grdFrm = new DetailGrid(_engine.AvailableCols, this);
         grdFrm.WorkBook = CurrentWorkBook;
         var grid = grdFrm.Grid;
         grid.VisibleCloseButton = false;
         var t = new Thread(LoadDetailGrid);

         // Loading starts on a separate thread before the dialog opens, so the dialog shows while
         // RefreshGrid fetches and marshals the data back.
         t.Start(new DetailInfo(grid, null));

         // ShowDialog blocks until the dialog closes, so the cleanup below runs only afterwards.
         grdFrm.ShowDialog(Global.MainForm);

         foreach (var item in columnsAndValues)
         {
            RemoveFilterFromEngine(item.Key);
         }

         LoadActualFilter(savedFilter);
         ApplyCurrentFilters();
      }

      /// <summary>
      /// Expects each current filter column to be a key in the saved dictionary; the dictionary
      /// indexer throws for a missing key.
      /// </summary>
      private void LoadActualFilter(Dictionary<FactColumn, List<string>> savedFilter)
      {
         if (savedFilter.Any())
         {
            foreach (DimFilterListControl filter in _filters)
            {
               List<string> checkedValues = savedFilter[filter.Column];
               filter.SetFilter(checkedValues);
            }
         }
      }

      /// <summary>
      /// Returns an empty dictionary when no filters exist, which makes LoadActualFilter do
      /// nothing.
      /// </summary>
      private Dictionary<FactColumn, List<string>> SaveActualFilter()
      {
         bool anyFilter = _filters.Any();
         var savedFilter = new Dictionary<FactColumn, List<string>>();
         if (anyFilter)
         {
            foreach (DimFilterListControl filter in _filters)
            {
               List<string> includedValues = filter.CheckedValues;
               savedFilter.Add(filter.Column, includedValues);
            }
         }

         return savedFilter;

      }

      /// <summary>
      /// Filters match on IMDBColumnName plus DateViewOption. For an existing filter the handlers
      /// are detached while Include and CheckedValues change, so filters are applied once rather
      /// than per property. Otherwise a new filter is built from the engine's unique values.
      /// </summary>
      private void includeExcludeItems(object sender, ResizeableToadGridControl.IncludeExcludeFilterEventArgs e)
      {
         foreach (DimFilterListControl filter in _filters)
         {
            if (filter.Column.IMDBColumnName == e.Column.IMDBColumnName && filter.Column.DateViewOption == e.Column.DateViewOption)
            {
               filter.QuickFilterChanged -= filter_QuickFilterChanged;
               filter.TreeList.AfterCheckNode -= TreeList_AfterCheckNode;
               filter.Include = e.Include;
               filter.CheckedValues = e.Values;
               filter.QuickFilterChanged += filter_QuickFilterChanged;
               filter.TreeList.AfterCheckNode += TreeList_AfterCheckNode;
               ApplyCurrentFilters();
               IsModified = true;
               return;
            }
         }

         var values = _engine.GetUniqueData(e.Column);
         AddFilter(values, e.Column, e.Include, e.Values);
         UpdateFilterPanelVisibility(false);
         ApplyCurrentFilters();
      }

      /// <summary>
      /// Does nothing until the dock manager is initialised; with filters present the panel shows
      /// and the panelControl1 placeholder hides, otherwise the reverse.
      /// </summary>
      private void UpdateFilterPanelVisibility(bool focus)
      {
         if (dockManager1.IsInitialized)
         {
            if (_filters.Count > 0)
            {
               if (focus && filterPanel.IsTab)
                  filterPanel.ParentPanel.ActiveChild = filterPanel;
               filterPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
               panelControl1.Visible = false;
            }
            else
            {
               filterPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
               panelControl1.Visible = true;
            }
         }
      }

      /// <summary>
      /// Each filter gets its own nav bar group captioned by the column's friendly name. A null
      /// selectedValues keeps the control's default checks. The filter is registered in _filters
      /// before its handlers are attached.
      /// </summary>
      private void AddFilter(List<object> values, FactColumn column, bool include, List<string> selectedValues, bool expandFilter = true)
      {
         
         DevExpress.XtraNavBar.NavBarGroup navGroup = navBarControl1.Groups.Add();
         navGroup.Caption = navGroup.Name = column.FriendlyName;
         navGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;

         // create new tab & filter list
         DimFilterListControl filter = new DimFilterListControl(column, values);
         if (selectedValues != null)
            filter.CheckedValues = selectedValues;
         filter.Include = include;
         filter.Group = navGroup;
         _filters.Add(filter);

         filter.QuickFilterChanged += filter_QuickFilterChanged;
         filter.TreeList.AfterCheckNode += TreeList_AfterCheckNode;
         filter.FilterClosed += filter_FilterClosed;
         filter.Dock = DockStyle.Fill;
         navGroup.ControlContainer.Controls.Add(filter);
         navGroup.Expanded = expandFilter;
      }

      /// <summary>
      /// Uses the same column matching as includeExcludeItems; only the first match is closed, and
      /// DoFilterClose receives null when none matches.
      /// </summary>
      private void grid_RemoveFilter(object sender, ResizeableToadGridControl.IncludeExcludeFilterEventArgs e)
      {
         FactColumn column = e.Column;
         DimFilterListControl filter = null;

         foreach (DimFilterListControl dimFilter in _filters)
         {
            if (dimFilter.Column.IMDBColumnName == column.IMDBColumnName && dimFilter.Column.DateViewOption == column.DateViewOption)
            {
               filter = dimFilter;
               break;
            }
         }

         DoFilterClose(filter, true);
      }

      /// <summary>
      /// AddFilterGroup runs on a new thread with the column passed as object.
      /// </summary>
      private void grid_AddFilter(object sender, ResizeableToadGridControl.IncludeExcludeFilterEventArgs e)
      {
         FactColumn column = e.Column;
         Thread loadFilters = new Thread(AddFilterGroup);
         loadFilters.Start(column);
      }

      /// <summary>
      /// Finds the linked node for the removed column among the grandchildren of _colNode by
      /// friendly name, then walks NextNode to report every later column in that chain for removal
      /// too. Example: removing Quarter from Year, Quarter, Month also removes Month.
      /// </summary>
      private void currentControl_ClearCols(object sender, ResizeableToadGridControl.ClearColsEventArgs e)
      {
         FactColumn removedColumn = e.RemovedObject as FactColumn;
         if (removedColumn == null) return;
         //last col belongs to search the parent column
         LinkedNode colRemote = null;
         foreach (TreeListNode parentcol in _colNode.Nodes)
         {
            if (parentcol.Nodes.Count > 0)
            {
               foreach (TreeListNode col in parentcol.Nodes)
               {
                  LinkedNode lnn = col.Tag as LinkedNode;
                  if (lnn != null)
                  {
                     if (lnn.CurrentColumn.FriendlyName == removedColumn.FriendlyName)
                     {
                        colRemote = lnn;
                        break;
                     }
                  }
               }

               if (colRemote != null) break;
            }
         }

         if (colRemote == null) return;

         //iterate all last cols to get all objects to remove list
         List<object> removeObjects = new List<object>();
         // Starts from the next node because the removed column itself is already being removed by
         // the grid.
         colRemote = colRemote.NextNode?.Tag as LinkedNode; //skip removed item in the list
         while (colRemote != null)
         {
            removeObjects.Add(colRemote.CurrentColumn);
            colRemote = colRemote.NextNode?.Tag as LinkedNode;
         }

         e.AdditionalObjectsToRemove = removeObjects;
      }

      /// <summary>
      /// Restores the placeholder image, then forwards a dropped tree node to FilterAdd.
      /// </summary>
      private void filterPanel_DragDrop(object sender, DragEventArgs e)
      {
         panelControl1.ContentImage = Properties.Resources.TDP_New_Style_Intro___Filter;

         if (e.Data.GetDataPresent(typeof(TreeListNode)))
         {
            TreeListNode tln = (TreeListNode)e.Data.GetData(typeof(TreeListNode));
            FilterAdd(tln);
         }
      }

      /// <summary>
      /// Any change a grid reports marks the document as modified.
      /// </summary>
      private void currentControl_Modified(object sender, EventArgs e)
      {
         IsModified = true;
      }

      /// <summary>
      /// Recurses through PreviousNode first, so ancestors are added before the node; dropping
      /// Month in Year, Quarter, Month adds Year, Quarter, then Month. Existing columns are
      /// skipped, and a clone rather than the node's own column object goes to the grid.
      /// </summary>
      private void AddColumn(ResizeableToadGridControl grid, TreeListNode node)
      {
         LinkedNode lnode = node.Tag as LinkedNode;
         if (lnode?.PreviousNode != null)
         {
            AddColumn(grid, lnode.PreviousNode);
         }

         FactColumn column = node.GetFactColumn();
         if (grid.DoesColumnExist(column))
         {
            return;
         }
         grid.AddColumn((FactColumn)column.Clone(), false);
      }

      /// <summary>
      /// Uses the same IMDBColumnName and DateViewOption match as the filter handlers.
      /// </summary>
      internal bool DoesFilterExist(FactColumn col)
      {
         return _filters.Any(filter => filter.Column.IMDBColumnName == col.IMDBColumnName && filter.Column.DateViewOption == col.DateViewOption);
      }

      /// <summary>
      /// Forwards straight to DimEngine.StartFullLoad.
      /// </summary>
      public static void StartFullLoad(string sql, string name, Toad.Db.Connection conn, FastTable table)
      {
         DimEngine.StartFullLoad(sql,name,conn,table);
      }

      /// <summary>
      /// Acts only when the main form's active document is a dimensional browser.
      /// </summary>
      public static new void ToadDimSave()
      {
         if (Global.MainForm.ActiveDocument is ToadDimensionalBrowser browser)
         {
            Global.MainForm.SaveFileAs(browser);
         }
      }

      /// <summary>
      /// Save As saves straight to the chosen file through DoFileSave.
      /// </summary>
      public override void DoFileSaveAs(string file)
      {
         DoFileSave(file);
      }
   }
}
