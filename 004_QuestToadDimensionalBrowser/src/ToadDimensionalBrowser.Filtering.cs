/*
 * Restores a saved workspace from XML into the analysis engine and its grids, and keeps the list
 * of filter controls in step with the engine's filter. Adding a filter starts a worker thread that
 * reads the column's unique values under _lockObj, then passes the building of the control to the
 * UI thread through Global.BeginInvoke. Every filter change runs ApplyCurrentFilters, which
 * empties and refills the current data set's shared Filter under the same lock, updates the
 * summary label, pushes the filter to the in-memory database and refreshes every grid on its own
 * thread. A reload from the data source runs on a worker guarded by _refreshing and then
 * re-initialises the engine on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Nodes;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Module;
using Quest.Toad.Notification;
using Quest.Toad.Util;

namespace Quest.Toad.DimensionalBrowser
{
    using Filter = Quest.Analytics.Model.Filter;
    public partial class ToadDimensionalBrowser : ActionDocument, IDimensionViewerForm
    {

        /// <summary>
        /// Loads the workspace data into the engine and the grids.
        /// </summary>
        /// <param name="currentDataForLoad">The data to load.</param>
        private void LoadDataFromEngine(CurrentDataForLoad currentDataForLoad)
        {
            // Everything the load needs arrives in one bundle; engine here is the parameter, while
            // the filter section below reads the _engine field.
            var file = currentDataForLoad.File;
            var engine = currentDataForLoad.Engine;
            var availableCols = currentDataForLoad.AvailableCols;
            var countCol = currentDataForLoad.CountCol;
            var doc = currentDataForLoad.Doc;
            var availableDictionary = currentDataForLoad.AvailableDictionary;

            // TryGetValue leaves the dictionary untouched when the count column's name is absent,
            // so a missing entry is skipped rather than throwing.
            if (countCol != null && availableDictionary.TryGetValue(countCol.Name, out var countFileCol))
            {
                countFileCol.Aggregate = AggregateType.CountRows;
            }

            var editedConnection = currentDataForLoad.EditedConnection;
            engine.AvailableCols = availableCols;

            engine.CountOfRows = countCol;

            // The saved data sheet is read only when the workspace has one and the engine holds no
            // data sets yet, so an engine that already has data sets keeps them.
            var workspaceNode = doc.SelectSingleNode("//Workspace/Datasheet");
            if (workspaceNode != null && engine.Workbook.DataSheet.DataSets.Count == 0)
            {
                // Only the first child node of Datasheet is read as the workbook, and it must be
                // an XmlElement for the cast to succeed.
                engine.Workbook.DataSheet.Load((XmlElement)doc.SelectSingleNode("//Workspace/Datasheet").ChildNodes[0]); //workbook
            }

            // The current data set is marked selected before InitializeEngine runs, so
            // initialisation sees the loaded sheet and selection.
            engine.Workbook.DataSheet.DataSets.SetSelected(engine.CurrentDataSet, true);

            InitializeEngine(engine);

            //Att: Engine cannot return full list of fields so we have to provide the unchanged list of fields from original query
            foreach (FactColumn col in availableCols)
            {
                // Each fact column of the original query is registered with the connector, since
                // the engine cannot list the full field set itself.
                engine.Workbook.IMDDB.stsdbConnector.RegisterColumn(col);
            }

            foreach (FactColumn col in _calcCols)
            {
                // Calculated columns from _calcCols are registered with the same connector after
                // the query columns.
                engine.Workbook.IMDDB.stsdbConnector.RegisterColumn(col);
            }

            //first apply all the filters
            foreach (XmlNode filterNode in doc.SelectSingleNode("//Workspace/Filters").ChildNodes)
            {
                // The column attribute is required; datepart and timepart are optional, and when
                // both are present timepart wins because it is parsed second into the same
                // variable.
                var colName = filterNode.Attributes["column"].Value;
                var datepart = DateOptionView.None;
                if (filterNode.Attributes["datepart"] != null)
                {
                    datepart = (DateOptionView)Enum.Parse(typeof(DateOptionView), filterNode.Attributes["datepart"].Value);
                }
                if (filterNode.Attributes["timepart"] != null)
                {
                    datepart = (DateOptionView)Enum.Parse(typeof(DateOptionView), filterNode.Attributes["timepart"].Value);
                }

                // Without an aggregate attribute the filter column is matched with
                // AggregateType.None.
                var aggType = AggregateType.None;
                if (filterNode.Attributes["aggregate"] != null)
                {
                    aggType = (AggregateType)Enum.Parse(typeof(AggregateType), filterNode.Attributes["aggregate"].Value);
                }

                //find the col in the col dictionary
                var col = _colNode.GetNodesRecursive().Select(UIDimentionalExtensions.GetFactColumn).FirstOrDefault(c => c.Name == colName && c.DateViewOption == datepart && c.Aggregate == aggType);

                // The column is the first tree node whose name, date view and aggregate all match
                // the saved filter; FirstOrDefault yields null when none matches.
                var values = _engine.GetUniqueData(col);
                //xml doesn't unescape automatically for the value attribute in ChildNodes
                var include = filterNode.Attributes["incexc"].Value;
                // The saved checked values are collected from each child's value attribute, in
                // document order.
                var checkedNodeValues = new List<string>();
                foreach (XmlNode checkedNode in filterNode.ChildNodes)
                {
                    checkedNodeValues.Add(checkedNode.Attributes["value"].Value);
                }
                // Include is chosen when incexc starts with "include" ignoring case, so "Include
                // selected" gives true and any other text gives an exclude filter.
                AddFilter(values, col, include.StartsWith("include", StringComparison.InvariantCultureIgnoreCase), checkedNodeValues);
            }

            // The filter panel is a UI control, so when loading runs off the UI thread the update
            // is marshalled with Invoke, which waits until it is done.
            if (Global.InvokeRequired)
            {
                Global.Invoke(new Action(() =>
                {
                    UpdateFilterPanelVisibility(false);
                }));
            }
            else
            {
                UpdateFilterPanelVisibility(false);
            }

            // Filters are applied once after all saved filters are added, not once per filter.
            ApplyCurrentFilters();

            // Grids are gathered here and refreshed together after every table is built.
            var grids = new List<ResizeableToadGridControl>();
            //load the tables
            foreach (XmlNode tableNode in doc.SelectSingleNode("//Workspace/Tables").ChildNodes)
            {
                // Position and size are required; int.Parse throws when an attribute is missing or
                // not a whole number.
                var x = int.Parse(tableNode.Attributes["X"].Value);
                var y = int.Parse(tableNode.Attributes["Y"].Value);
                var height = int.Parse(tableNode.Attributes["Height"].Value);
                var width = int.Parse(tableNode.Attributes["Width"].Value);

                // Defaults for workspaces without column filter settings: filtering off and an
                // empty filter string.
                var columnFilterEnabled = false;
                var columnFilterString = string.Empty;

                //for backward compatibility with workspaces saved without column filter settings
                if (tableNode.Attributes["ColumnFilterEnabled"] != null)
                {
                    // ColumnFilterString is read whenever ColumnFilterEnabled is present, so both
                    // are expected together.
                    columnFilterEnabled = bool.Parse(tableNode.Attributes["ColumnFilterEnabled"].Value);
                    columnFilterString = tableNode.Attributes["ColumnFilterString"].Value;
                }

                var indexAttribute = tableNode.Attributes["Index"];
                // Without a saved Index the grid gets a non-negative number taken from the hash
                // code of the current time.
                var index = indexAttribute != null ? Convert.ToInt32(indexAttribute.Value) : Math.Abs(DateTime.Now.GetHashCode());

                var grid = CreateResizeableToadGridControl(index, new Point(x, y));
                grid.Height = height;
                grid.Width = width;
                // The saved filter string is assigned before the enabled flag.
                grid.Grid.GridView.ActiveFilterString = columnFilterString;
                grid.Grid.GridView.ActiveFilterEnabled = columnFilterEnabled;
                // The header comes from the Header child's value attribute; when the node or
                // attribute is missing the grid keeps the header it was created with.
                grid.Header = tableNode.SelectSingleNode("Header")?.Attributes["value"]?.Value ?? grid.Header;

                //We can have both regular and unbound columns here
                foreach (XmlNode n in tableNode.SelectSingleNode("Columns").ChildNodes)
                {
                    //check for unbound columns first...
                    var unboundNode = n.SelectSingleNode("Unbound");
                    // A column entry holding an Unbound child is loaded entirely from that child's
                    // elements, each becoming its own FactColumn, and the rest of the loop body is
                    // skipped.
                    if (unboundNode != null)
                    {
                        foreach (XmlNode e in unboundNode.ChildNodes)
                        {
                            var c = new FactColumn();
                            c.Load((XmlElement)e);
                            grid.AddColumn(c);
                        }
                        continue;
                    }

                    //else search by friendly name
                    var col = (FactColumn)availableDictionary[n.Attributes["value"].Value].Clone();

                    // The column was looked up by its value attribute in availableDictionary,
                    // where a missing key throws; the aggregate attribute is required and parsed
                    // by enum name.
                    col.Aggregate = (AggregateType)Enum.Parse(typeof(AggregateType), n.Attributes["aggregate"].Value);

                    // EditableName is optional and only overrides the clone when present.
                    if (n.Attributes["EditableName"] != null)
                    {
                        col.EditableName = n.Attributes["EditableName"].Value;
                    }

                    var datepart = n.Attributes["datepart"];
                    if (datepart != null)
                    {
                        // A date part other than NoAggregation is appended to the friendly name,
                        // so a datepart value V turns the name N into "N V".
                        col.DateViewOption = (DateOptionView)Enum.Parse(typeof(DateOptionView), datepart.Value);
                        if (col.DateViewOption != DateOptionView.NoAggregation)
                        {
                            col.FriendlyName += " " + datepart.Value;
                        }
                    }

                    // For regular columns the first child element, when there is one, holds the
                    // display properties.
                    if (n.ChildNodes.Count != 0)
                    {
                        var prop = n.ChildNodes[0];
                        var p = new FactColumnDisplayProperties();
                        p.Load((XmlElement)prop);
                        col.DisplayProperties = p;
                    }
                    grid.AddColumn(col);
                }

                // Existing MRU filters are cleared so the list holds only the entries saved with
                // this table.
                grid.Grid.GridView.MRUFilters.Clear();
                var mruFilters = tableNode.SelectSingleNode("MRUFilters");
                if (mruFilters != null)
                {
                    // Each saved MRU entry is a criteria string, parsed back with
                    // CriteriaOperator.Parse against this grid's view.
                    var mruFiltersString = mruFilters.ChildNodes.Cast<XmlNode>().Select(mruFilter => mruFilter.Attributes["value"].Value).ToList();
                    foreach (var mruFilterString in mruFiltersString)
                    {
                        grid.Grid.GridView.MRUFilters.Add(new ViewFilter(grid.Grid.GridView, CriteriaOperator.Parse(mruFilterString)));
                    }
                }

                if (tableNode.SelectSingleNode("SortRules") != null)
                {
                    // Sort rules map a column key to a ColumnSortOrder parsed by name;
                    // ToDictionary throws if a key repeats.
                    var sortRules = new Dictionary<string, ColumnSortOrder>(tableNode.SelectSingleNode("SortRules").ChildNodes.Cast<XmlNode>()
                        .ToDictionary(node => node.Attributes["Key"].Value, node => (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), node.Attributes["Value"].Value)));
                    grid.SetSortRules(sortRules);
                }

                if (tableNode.SelectSingleNode("GroupSettings") != null)
                {
                    // GroupSettings' own Value attribute is the group panel visibility; its
                    // children map column keys to integer group positions.
                    var groupsPanelVisible = bool.Parse(tableNode.SelectSingleNode("GroupSettings").Attributes["Value"].Value);
                    var groupColumnsInfo = new Dictionary<string, int>(tableNode.SelectSingleNode("GroupSettings").ChildNodes.Cast<XmlNode>()
                        .ToDictionary(node => node.Attributes["Key"].Value, node => int.Parse(node.Attributes["Value"].Value)));
                    grid.SetGroupPanel(groupsPanelVisible, groupColumnsInfo);
                }

                if (tableNode.SelectSingleNode("FooterSettings") != null)
                {
                    // FooterSettings follows the same shape: its Value is panel visibility and its
                    // children map column keys to summary strings.
                    var isSummaryPanelVisible = bool.Parse(tableNode.SelectSingleNode("FooterSettings").Attributes["Value"].Value);
                    var columnInfoForSummary = new Dictionary<string, string>(tableNode.SelectSingleNode("FooterSettings").ChildNodes.Cast<XmlNode>()
                        .ToDictionary(node => node.Attributes["Key"].Value, node => node.Attributes["Value"].Value));
                    grid.SetSummaryPanel(isSummaryPanelVisible, columnInfoForSummary);
                }

                grids.Add(grid);
            }

            // Passing false skips UpdateCalcColumns for this first refresh of the loaded grids.
            RefreshGrids(grids,false);

            // IsModified takes editedConnection, so a workspace loaded with an edited connection
            // starts out as modified.
            FileName = file;
            IsModified = editedConnection;
            // The intro background and panel are hidden once the workspace content is in place.
            xtraScrollableControl1.BackgroundImage = null;
            panelControl2.Visible = false;
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The context menu item adds a filter for the tree's focused node.
            FilterAdd(toadTreeList1.FocusedNode);
        }

        private void FilterAdd(TreeListNode node)
        {
            // A new thread per request keeps the unique-value query off the UI thread; the node is
            // passed as the thread argument.
            var thread = new Thread(AddFilterGroup);
            thread.Start(node);
        }

        private void AddFilterGroup(object o)
        {
            List<object> values;
            FactColumn focusedColumn;

            // The lock serialises the workers. The add itself runs later on the UI thread, which
            // checks again for a duplicate, so two quick clicks cannot add the same filter twice.
            lock (_lockObj)
            {
                // The argument may be a tree node or another object; a node's Tag is used,
                // otherwise the object itself.
                var node = o as TreeListNode;
                //filtering doesn't work on the group fields.
                if (node == _calcNode || node == _colNode)
                {
                    // The two group nodes hold no column of their own and are ignored.
                    return;
                }

                var value = node?.Tag ?? o;

                focusedColumn = UIDimentionalExtensions.GetFactColumn(value);

                if (focusedColumn == null)
                {
                    // Objects that do not resolve to a fact column add nothing.
                    return;
                }

                // A column counts as already filtered when both IMDBColumnName and DateViewOption
                // match, so one column can be filtered separately by different date parts.
                if (_filters.Any(filter => filter.Column.IMDBColumnName == focusedColumn.IMDBColumnName && filter.Column.DateViewOption == focusedColumn.DateViewOption))
                {
                    return;
                }

                // The row count column is never offered as a filter.
                if (focusedColumn.FriendlyName.Equals("Count of rows"))
                {
                    return;
                }

                // The unique values are read while holding _lockObj, so they come from a state no
                // filter change can alter meanwhile.
                values = _engine.GetUniqueData(focusedColumn);
                // The filter control has to be built on the UI thread. BeginInvoke does not wait for
                // it, as the UI thread takes this lock too (closing a filter). The UI thread repeats
                // the duplicate check under the lock, since another click may have queued the same
                // filter meanwhile, and applies the filters once the new one is in _filters.
                Global.BeginInvoke((Action)(() =>
                {
                    lock (_lockObj)
                    {
                        if (DoesFilterExist(focusedColumn))
                        {
                            return;
                        }

                        // New filters start in include mode.
                        AddFilter(values, focusedColumn, true, null);
                        UpdateFilterPanelVisibility(true);
                        ApplyCurrentFilters();
                    }
                }));
            }
        }

        /// <summary>
        /// Filter_s the filter closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void filter_FilterClosed(object sender, EventArgs e)
        {
            // Closing a filter from its own control always re-applies the remaining filters.
            DoFilterClose((DimFilterListControl)sender, true);
        }

        private void DoFilterClose(DimFilterListControl control, bool applyFilters)
        {
            // Under the lock the control leaves the nav bar, the list and the engine before it is
            // disposed, and only then are the remaining filters applied.
            lock (_lockObj)
            {
                RemoveFilterControl(control);
                _filters.Remove(control);
                RemoveFilterFromEngine(control.Column);
                control.Dispose();
                if (applyFilters)
                {
                    ApplyCurrentFilters();
                }
            }
        }

        private void RemoveFilterControl(DimFilterListControl control)
        {
            // Each filter control sits in a group container, so removing its owner group takes the
            // whole filter group out of the nav bar.
            var navbar = (NavBarGroupControlContainer)control.Parent;
            var group = navbar.OwnerGroup;
            navBarControl1.Groups.Remove(group);
        }

        private void RemoveFilterFromEngine(FactColumn column)
        {
            var value = new List<string> { "All" };
            var inc = new List<string> { "All" };
            var agg = new List<string> { "None" };
            // The engine is put into remove state and given the "All" placeholders with
            // NoneOfTheValues for this column; PrepareCurrentFilter clears that state on the next
            // pass.
            _engine.Workbook.IMDDB.SetFilterRemoveState(true);
            _engine.Workbook.IMDDB.GetActiveFilterFact(column, "IN", value, inc, agg, ValueSelectionType.NoneOfTheValues);
        }

        /// <summary>
        /// Filter_s the quick filter changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void filter_QuickFilterChanged(object sender, EventArgs e)
        {
            // Any quick filter change rebuilds the whole filter from every control.
            ApplyCurrentFilters();
        }

        /// <summary>
        /// Trees the list_ after check node.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NodeEventArgs" /> instance containing the event data.</param>
        private void TreeList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // Checking a tree node re-applies filters and marks the document modified.
            ApplyCurrentFilters();
            IsModified = true;
        }


        private void ApplyCurrentFilters()
        {
            // Without a current data set there is no filter object to fill, so nothing happens.
            if (_engine.CurrentDataSet == null)
            {
                return;
            }

            Filter currentFilter;
            // initial stays true only until the first clause is written, so the first clause gets
            // no leading AND.
            var initial = true;
            var filterString = new StringBuilder();

            // The shared filter is emptied and refilled under the lock, so two passes on different
            // threads cannot interleave. The label update below waits for the UI thread and stays
            // outside it.
            lock (_lockObj)
            {
                currentFilter = PrepareCurrentFilter();

                foreach (var filterControl in _filters)
                {
                    var factColumn = filterControl.Column;
                    // Only the exact text "Include selected" means include; any other text makes
                    // the filter exclude its values.
                    var include = filterControl.IncludeExclude == "Include selected";
                    var checkedValues = filterControl.CheckedValues;
                    var allSelected = filterControl.AllSelected;

                    //Test if column is DateTime. If so, replace empty values with "null" to batch them into one record when IMDB aggregates filter
                    if (factColumn.DataType == DataType.DateTimeName)
                    {
                        // For a DateTime column, checked values ["", "x"] become ["null", "x"].
                        checkedValues = checkedValues.Select(c => string.IsNullOrEmpty(c) ? "null" : c).ToList();
                    }

                    // Each call returns false, so every clause after the first is joined with AND.
                    initial = AddFilterParameter(filterString, initial, factColumn, include, checkedValues, allSelected, currentFilter);
                }
            }

            // The text is captured under the lock, but the label update uses Invoke, which waits
            // for the UI thread, and so runs after the lock is released.
            var filterTextString = filterString.ToString();
            Invoke((Action)(() => { SetFilterTextInUI(filterTextString); }));

            // The filled filter is pushed to the in-memory database before the grids refresh, so
            // they read the filtered data.
            _engine.Workbook.IMDDB.RefreshViewFilterFact(currentFilter.FilteringFactColumns, currentFilter);
            ManualRefreshAllGrids();
        }

        private Filter PrepareCurrentFilter()
        {
            // The same filter object belonging to the data set is reused on every pass.
            var currentFilter = _engine.CurrentDataSet.objDataSourceFilter;

            // Clearing first drops entries from the previous pass, since AddFilterParameter adds
            // every key again from the current controls.
            ClearFilter(currentFilter);

            // Remove state is switched off before the filter is set, undoing the state
            // RemoveFilterFromEngine leaves behind.
            _engine.Workbook.IMDDB.SetFilterRemoveState(false);
            _engine.Workbook.IMDDB.SetObjClassFilter(currentFilter);

            return currentFilter;
        }

        private bool AddFilterParameter(StringBuilder filterString, bool initial, FactColumn factColumn, bool include, List<string> selectedValues, bool allSelected, Filter currentFilter)
        {
            // The summary text uses the full selected list before the list is narrowed below.
            initial = AppendToFilterString(filterString, initial, factColumn.FriendlyName, include, selectedValues);

            var valueSelectionType = GetValueSelectionType(selectedValues, include, allSelected);

            var dataType = factColumn.DataType;
            var filterKeyName = factColumn.FilterKeyName();
            // The expression is built from the full selected values; the narrowed list only feeds
            // FilterValue and GetActiveFilterFact.
            var expressionValue = CreateExpressionValue(dataType, include, selectedValues, filterKeyName, valueSelectionType);

            // The engine gets the raw value list only for numeric columns, other types an empty
            // value list; all are filtered through the expression built above.
            selectedValues = dataType == DataType.NumberName ? selectedValues : new List<string>();
            var aggs = new List<string> { "None" };

            // Every collection of the filter is keyed by the column's filter key name.
            currentFilter.FilterValue.Add(filterKeyName, selectedValues.ToArray());
            currentFilter.FilterValueSelectionType.Add(filterKeyName, valueSelectionType);
            currentFilter.ExpressionValue.Add(filterKeyName, expressionValue);
            currentFilter.AggregationValue.Add(filterKeyName, aggs);
            // The first flag is "False" for include and "True" for exclude; the second is always
            // "False".
            currentFilter.IncludeExclude.Add(filterKeyName, new List<string> { (include ? "False" : "True"), "False" });
            currentFilter.FilteringFactColumns.Add(factColumn);

            // The engine call takes "=" or "!=", while the summary text shows IN or NOT IN.
            var includeOrExclude = include ? "=" : "!=";
            _engine.Workbook.IMDDB.GetActiveFilterFact(factColumn, includeOrExclude, selectedValues, expressionValue.GetExpressionList(), aggs, valueSelectionType);

            return initial;
        }

        private static ValueSelectionType GetValueSelectionType(List<string> checkedValues, bool include, bool allSelected)
        {
            // NoneOfTheValues is left for a partial selection, such as include with two of five
            // values checked.
            var valueSelectionType = ValueSelectionType.NoneOfTheValues;

            // Include with nothing checked, or exclude with all selected, gives AllTheValues
            // unless the next test also matches.
            if (checkedValues.Count == 0 && include || (!include && allSelected))
            {
                valueSelectionType = ValueSelectionType.AllTheValues;
            }

            // This test runs last and overrides: include with all selected, or exclude with
            // nothing checked, gives AllOtherValues, so include with an empty list that is also
            // all-selected ends as AllOtherValues.
            if ((include && allSelected) || (!include && checkedValues.Count == 0))
            {
                valueSelectionType = ValueSelectionType.AllOtherValues;
            }

            return valueSelectionType;
        }

        public void RefreshAllGridsFromEdit(string query, Connection connection = null)
        {
            // The query is stored before DoRefresh, which reads _engine.Sql and _engine.Connection
            // in its guard.
            _engine.Sql = query;

            // A null connection keeps the engine's and document's current connection.
            if (connection != null)
            {
                _engine.Connection = connection;
                Connection = connection;
            }

            // If a refresh is already running, DoRefresh returns at once and this call starts no
            // new load.
            DoRefresh();
        }

        /// <summary>
        /// Refreshes all grids.
        /// </summary>
        private void ManualRefreshAllGrids()
        {
            // The grids are the ResizeableToadGridControl children of the scrollable area.
            var grids = xtraScrollableControl1.Controls.OfType<ResizeableToadGridControl>().ToList();
            if (grids.Count == 0)
            {
                // With no grids there is nothing to refresh, so the after-engine event is raised
                // here, except while a file is loading.
                if (!_isLoadingFile)
                {
                    RaiseAfterEngineCompletedEvent();
                }
            }
            else
            {
                RefreshGrids(grids);
            }
        }

        private void RefreshGrids(IReadOnlyCollection<ResizeableToadGridControl> grids, bool updateCalcColumns = true)
        {
            if (updateCalcColumns)
            {
                // Calculated columns are updated before the grid threads start, unless the caller
                // passes false.
                UpdateCalcColumns();
            }

            lock (_lockObj)
            {
                // The pending grid count is set under the lock before any worker starts, so each
                // worker sees the full count.
                _countOfGridsForRefresh = grids.Count;
            }

            foreach (var grid in grids)
            {
                // Each grid refreshes on its own thread, with the grid passed as the thread
                // argument.
                var thread = new Thread(ManualRefreshGrid);
                thread.Start(grid);
            }
        }

        private void SetFilterTextInUI(string filterTextString)
        {
            filterLabel.Text = filterTextString;
            // The summary control is shown only when some filter text exists, so it hides when no
            // filters remain.
            filterSummaryControl.Visible = !string.IsNullOrEmpty(filterTextString);
        }

        private static void ClearFilter(Filter currentFilter)
        {
            // All six collections are emptied so the next pass starts from nothing.
            currentFilter.FilterValue.Clear();
            currentFilter.FilterValueSelectionType.Clear();
            currentFilter.ExpressionValue.Clear();
            currentFilter.AggregationValue.Clear();
            currentFilter.IncludeExclude.Clear();
            currentFilter.FilteringFactColumns.Clear();
        }

        private static bool AppendToFilterString(StringBuilder filterString, bool initial, string friendlyName, bool include, List<string> checkedValues)
        {
            if (!initial)
            {
                // Every clause after the first is joined with " AND".
                filterString.Append(" AND");
            }

            // For include, name "Region" and values [a, b, c, d] this builds " Region IN  {a, b,
            // c...}"; exclude gives " Region NOT IN {".
            filterString.Append(" " + friendlyName + (include ? " IN " : " NOT IN"));
            filterString.Append(" {");
            // At most three values are written, followed by "..." when more exist.
            var maxValues = Math.Min(checkedValues.Count, 3);
            if (checkedValues.Count != 0)
            {
                for (var i = 0; i < maxValues; i++)
                {
                    filterString.Append(checkedValues[i] + ", ");
                }

                // The last ", " separator is removed after the loop.
                filterString.Remove(filterString.Length - 2, 2);
            }

            if (checkedValues.Count > maxValues)
            {
                filterString.Append("...");
            }

            filterString.Append("}");
            // Always false, so the caller's next clause starts with AND.
            return false;
        }

        private ExpressionValue CreateExpressionValue(DataType dataType, bool include, List<string> checkedValues,
            string name, ValueSelectionType selectType)
        {
            var expressionDimFilters = CreateCondition(dataType, name, include, selectType, checkedValues);
            var expressionValue = new ExpressionValue(expressionDimFilters);
            return expressionValue;
        }

        /// <summary>
        /// Creates the condition.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="name">The name.</param>
        /// <param name="include">The include.</param>
        /// <param name="selectType">The select type.</param>
        /// <param name="checkedValues">The checked values.</param>
        /// <returns></returns>
        public Dictionary<string, ExpressionType> CreateCondition(DataType dataType, string name, bool include, ValueSelectionType selectType, List<string> checkedValues)
        {
            // Each key is an expression string and every value is ExpressionType.NotSet.
            Dictionary<string, ExpressionType> list = new Dictionary<string, ExpressionType>();
            // Selections that keep all rows or none get the "All" placeholder and no expression. Other
            // selections, numeric columns' too, are an IN expression: the in-memory database filters
            // a number column only by its expressions.
            if (selectType == ValueSelectionType.AllTheValues || selectType == ValueSelectionType.AllOtherValues)
            {
                // AllTheValues and AllOtherValues carry the "All" placeholder instead of an
                // expression.
                list.Add("All", ExpressionType.NotSet);
            }
            else
            {
                // Only NoneOfTheValues reaches here, and GetValueSelectionType never gives it for
                // an empty list, so the IN list always holds at least one value.
                StringBuilder sb = new StringBuilder();
                // Name "K", include, values [1, 2] gives "[K] IN (1,2)"; values are joined by
                // commas exactly as given.
                sb.Append("[" + name + "]");
                sb.Append(include ? " IN (" : " NOT IN (");
                bool first = true;
                foreach (var sCheckValue in checkedValues)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        sb.Append(",");
                    }

                    sb.Append(sCheckValue);
                }
                sb.Append(")");

                list.Add(sb.ToString(), ExpressionType.NotSet);
            }

            return list;
        }

        /// <summary>
        /// Closes the document when its connection is closed.
        /// </summary>
        public override void ConnectionClosedHandler(object sender, ConnectionEventArgs e)
        {
            // Closing any other connection leaves this document open.
            if (e.Connection == Connection)
            {
                Close();
            }
        }

        private void filterPanel_ClosingPanel(object sender, DevExpress.XtraBars.Docking.DockPanelCancelEventArgs e)
        {
            // Under the lock every filter is removed from the nav bar and the engine and disposed,
            // then the filters are applied once; the nested lock in ApplyCurrentFilters is on the
            // same thread and so does not block.
            lock (_lockObj)
            {
                foreach (var dimFilterListControl in _filters)
                {
                    RemoveFilterControl(dimFilterListControl);
                    RemoveFilterFromEngine(dimFilterListControl.Column);
                    dimFilterListControl.Dispose();

                }
                _filters.Clear();
                UpdateFilterPanelVisibility(false);
                ApplyCurrentFilters();
            }
            // The dock panel's own close is cancelled; hiding it is left to
            // UpdateFilterPanelVisibility above.
            e.Cancel = true;
        }

        private void summaryClose_Click(object sender, EventArgs e)
        {
            // The summary's close button closes the filter panel.
            filterPanel.Close();
        }


        private void popupMenu1_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // To Support the keyboard operations
            if (toadTreeList1.FocusedNode == null)
            {
                // Without a focused node the first tree node is focused, so the menu also works
                // from the keyboard.
                toadTreeList1.SetFocusedNode(toadTreeList1.Nodes[0]);
            }

            var focusedFact = GetFocusedFactColumn();

            if (focusedFact == null)
            {
                // The menu is cancelled when the focused node has no fact column.
                e.Cancel = true;
                return;
            }

            // The refresh item is hidden when _useTable is set.
            refreshButton.Visibility = _useTable ? BarItemVisibility.Never : BarItemVisibility.Always;

            if (_aggregatesAsNodes)
            {
                // When aggregates are shown as tree nodes, the aggregate submenu is not offered.
                barAggregateTypeGroupItem.Visibility = BarItemVisibility.Never;
            }
            else
            {
                barAggregateTypeGroupItem.SetAggregate(focusedFact);
                barAggregateTypeGroupItem.Visibility = focusedFact.IsColumnHasAggregates()
                            ? BarItemVisibility.Always
                            : BarItemVisibility.Never;
            }


            displayItem.Visibility = focusedFact.IsColumnHasDisplayFormat() ? BarItemVisibility.Always : BarItemVisibility.Never;

            // Manual calculations get edit and delete; other columns get add, with delete only for
            // BasicCalc; the row count column gets none of the three.
            if (focusedFact.CalcType == CalculationTypes.ManualCalc && !focusedFact.FriendlyName.Equals("Count of rows"))
            {
                calcFieldButton.Visibility = BarItemVisibility.Never;
                editCalcButton.Visibility = BarItemVisibility.Always;
                deleteCalcButton.Visibility = BarItemVisibility.Always;
            }
            else if (!focusedFact.FriendlyName.Equals("Count of rows"))
            {
                calcFieldButton.Visibility = BarItemVisibility.Always;
                editCalcButton.Visibility = BarItemVisibility.Never;
                deleteCalcButton.Visibility = focusedFact.CalcType == CalculationTypes.BasicCalc ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
            else
            {
                calcFieldButton.Visibility = deleteCalcButton.Visibility = editCalcButton.Visibility = BarItemVisibility.Never;
            }

            //The rollup options are only offered for columns that are not
            //already split into date parts.
            if (!focusedFact.FriendlyName.Equals("Count of rows")
                && (focusedFact.DateViewOption == DateOptionView.None
                || focusedFact.DateViewOption == DateOptionView.NoAggregation
                || focusedFact.DateViewOption == DateOptionView.Timestamp))
            {
                // A BasicCalc column, or one with a group value column found by GUID in _calcCols,
                // already has a rollup, so edit is offered instead of create.
                if (focusedFact.CalcType == CalculationTypes.BasicCalc
                    || _calcCols.FindGroupValueColumn(focusedFact.GUID) != null)
                {
                    rollupButton.Visibility = BarItemVisibility.Never;
                    editRollupButton.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    rollupButton.Visibility = BarItemVisibility.Always;
                    editRollupButton.Visibility = BarItemVisibility.Never;
                }
            }
            else
            {
                rollupButton.Visibility = editRollupButton.Visibility = BarItemVisibility.Never;
            }
        }

        private void barButtonItem1_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            // The focused node exists here, since the menu's BeforePopup focuses the first node
            // when none is focused.
            var focusedFact = toadTreeList1.FocusedNode.GetFactColumn();
            // The dialog is disposed when the method ends.
            using var frm = new ViewDisplayProperties(focusedFact);
            frm.ShowDialog(Global.MainForm);
        }

        private void panelControl1_DragOver(object sender, DragEventArgs e)
        {
            // The intro panel shows a hover image while something is dragged over it and the
            // normal image once the drag leaves.
            panelControl1.ContentImage = Properties.Resources.TDP_New_Style_Intro___Filter_hover;
        }

        private void panelControl1_DragLeave(object sender, EventArgs e)
        {
            panelControl1.ContentImage = Properties.Resources.TDP_New_Style_Intro___Filter;
        }

        public override void DoRefresh()
        {
            // Nothing happens while a refresh is running or when there is neither a query nor a
            // connection.
            if (_refreshing || (string.IsNullOrEmpty(_engine.Sql) && _engine.Connection == null))
            {
                return;
            }

            // The flag is set before the thread starts, so a second call returns at once;
            // StartRefresh clears it in finally.
            _refreshing = true;
            var thread = new Thread(StartRefresh);
            thread.Start();
        }

        public void CheckRefreshButtonIdle(BarItem item)
        {
            // Without an engine the button state is left as it is.
            if (_engine != null)
            {
                // Disable the Refresh button if no connection has been specified
                refreshButton.Enabled = item.Enabled = !(string.IsNullOrEmpty(_engine.Sql) || _engine.Connection == null);
            }
        }

        private void StartRefresh()
        {
            try
            {
                // A failed load skips the UI updates, and the finally block still clears the flag.
                var success = _engine.DoRefreshLoad();
                if (!success)
                {
                    return;
                }

                RefreshUI();

                // BeginInvoke does not wait, so the flag may be cleared before InitializeEngine
                // runs on the UI thread.
                Global.BeginInvoke(new Action(() =>
                {
                     //Call InitializeEngine (refreshes the fields) on a later action on the UI thread.
                     InitializeEngine(_engine, true);
                }));
            }
            finally
            {
                _refreshing = false;
            }
        }

        public void RefreshUI()
        {
            // Refreshing the UI here only updates the calculated columns.
            UpdateCalcColumns();
        }
    }
}
