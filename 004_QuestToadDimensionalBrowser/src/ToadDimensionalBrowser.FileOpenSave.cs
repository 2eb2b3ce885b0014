/*
 * Saves a dimensional workspace as a zip of a temporary folder and loads it back. The folder holds
 * the engine's own data, written by DoIMDBSave, and a workspace.xml that records the SQL, bind
 * variables, connection, columns, grid layouts, filters and datasheet. When loading, the file is
 * unzipped and a connection is resolved, falling back to a saved connection mediator, the user or
 * the current global connection. Column objects are rebuilt and passed to a new DimEngine through
 * _currentDataForLoad. If the saved data cannot be read, the database can be queried again, and
 * engine_Completed finishes the load. LoadTableData loads a FastTable into the engine on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Gui.Module;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DimensionalBrowser
{
    public partial class ToadDimensionalBrowser : ActionDocument, IDimensionViewerForm
    {
        #region Save
        public override void DoFileSave(string file)
        {
            // The normalized path is used both to derive the temporary folder and as the final
            // archive path, so every later step sees the same name.
            file = ToadDimensional.SetTdmExtension(file);
            string tempDir = ToadDimensional.GetTempDirectoryForSaveAndLoad(file);
            try
            {
                // With nothing loaded yet, an empty engine is created so that DoIMDBSave and the
                // property reads below have an object to work on.
                if (_engine == null)
                {
                    this._engine = new DimEngine(null, null, null, false);
                }
                // The engine writes its data into tempDir before workspace.xml is added there, so
                // both end up in the same archive.
                _engine.DoIMDBSave(tempDir);
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("Workspace");
                doc.AppendChild(root);

                XmlElement sql = doc.CreateElement("SQL");
                sql.SetAttribute("value", _engine.Sql);
                root.AppendChild(sql);

                // BindVariables is written only when Parameters is non-null; LoadFile treats a
                // missing element as having no saved parameters.
                if (_engine.Parameters != null)
                {
                    XmlElement bindVariables = doc.CreateElement("BindVariables");
                    root.AppendChild(bindVariables);

                    foreach (var param in _engine.Parameters)
                    {
                        XmlElement bindVariable = doc.CreateElement("BindVariable");
                        bindVariable.SetAttribute("name", param.SourceColumn);
                        // The DbType is stored as its numeric enum value rather than its name,
                        // while LoadFile reads it back as a plain string.
                        bindVariable.SetAttribute("dbType", ((int)param.DbType).ToString());
                        // A null parameter value is saved as an empty default value.
                        bindVariable.SetAttribute("defaultValue", Convert.ToString(param.Value));

                        bindVariables.AppendChild(bindVariable);
                    }
                }

                XmlElement con = doc.CreateElement("Connection");
                var connMediator = doc.CreateElement("ConnectionMediator");
                // With a ConnectMediator, its Trl string and mediator XML are written.
                // ConvertPassword is applied to the result of Clone, not to the mediator in use.
                // Otherwise the strings remembered in LoadFile are written back, so a workspace
                // opened without a live mediator keeps its connection details on re-save.
                if (_engine.Connection != null)
                {
                    var mediator = _engine.Connection.ConnectOptions as ConnectMediator;
                    if (mediator != null)
                    {
                        con.SetAttribute("value", Quest.Toad.Db.Provider.ConnectionTrl(mediator));

                        var m = mediator.Clone();
                        m.ConvertPassword(null, null);

                        connMediator.SetAttribute("value", m.Xml);
                    }
                    else
                    {
                        con.SetAttribute("value", this._xmlConnection);
                        connMediator.SetAttribute("value", this._xmlConnectionMediator);
                    }
                }
                else
                {
                    con.SetAttribute("value", this._xmlConnection);
                    connMediator.SetAttribute("value", this._xmlConnectionMediator);
                }

                root.AppendChild(con);

                // An empty mediator value means the element is left out; LoadFile checks that the
                // node exists before using it.
                if (!string.IsNullOrEmpty(connMediator.Attributes["value"].InnerText))
                {
                    root.AppendChild(connMediator);
                }

                XmlElement name = doc.CreateElement("Name");
                name.SetAttribute("value", _engine.Name);
                root.AppendChild(name);

                XmlElement baseCols = doc.CreateElement("BaseColumns");
                root.AppendChild(baseCols);
                // Base columns come from the engine's available columns; LoadFile rebuilds them by
                // name into its column dictionary.
                foreach (FactColumn baseCol in (List<FactColumn>)_engine.AvailableCols)
                {
                    baseCols.AppendChild(baseCol.GetXml(doc));
                }

                // CountColumn is always appended because LoadFile reads its child list without a
                // null check.
                XmlElement countCol = doc.CreateElement("CountColumn");
                root.AppendChild(countCol);
                if (_engine.CountOfRows != null)
                {
                    countCol.AppendChild(_engine.CountOfRows.GetXml(doc));
                }

                XmlElement calcCols = doc.CreateElement("CalcColumns");
                root.AppendChild(calcCols);
                // Calculated columns are saved separately from base columns; LoadFile turns
                // GroupValue ones back into ValueGroupFactColumn.
                foreach (FactColumn calcCol in (List<FactColumn>)this._calcCols)
                {
                    calcCols.AppendChild(calcCol.GetXml(doc));
                }

                XmlElement tables = doc.CreateElement("Tables");
                root.AppendChild(tables);

                // Only ResizeableToadGridControl children of the scroll control are saved, each
                // with its position, size, active filter state, index and layout settings.
                foreach (ResizeableToadGridControl table in xtraScrollableControl1.Controls.OfType<ResizeableToadGridControl>())
                {
                    int x = table.Location.X;
                    int y = table.Location.Y;
                    int height = table.Height;
                    int width = table.Width;

                    XmlElement tbl = doc.CreateElement("Table");
                    tables.AppendChild(tbl);
                    tbl.SetAttribute("X", x.ToString());
                    tbl.SetAttribute("Y", y.ToString());
                    tbl.SetAttribute("Height", height.ToString());
                    tbl.SetAttribute("Width", width.ToString());
                    tbl.SetAttribute("ColumnFilterEnabled", table.Grid.GridView.ActiveFilterEnabled.ToString());
                    tbl.SetAttribute("ColumnFilterString", table.Grid.GridView.ActiveFilterString);
                    tbl.SetAttribute("Index", table.Index.ToString());

                    XmlElement filters = doc.CreateElement("MRUFilters");
                    tbl.AppendChild(filters);
                    // Each most-recently-used filter is stored by its expression only.
                    foreach (DevExpress.XtraGrid.Views.Base.ViewFilter filterString in table.Grid.GridView.MRUFilters)
                    {
                        XmlElement xe = doc.CreateElement("MRUFilter");
                        xe.SetAttribute("value", filterString.Expression);
                        filters.AppendChild(xe);
                    }

                    XmlElement header = doc.CreateElement("Header");
                    header.SetAttribute("value", table.Header);
                    tbl.AppendChild(header);

                    XmlElement cols = doc.CreateElement("Columns");
                    tbl.AppendChild(cols);

                    XmlElement sortRules = doc.CreateElement("SortRules");
                    tbl.AppendChild(sortRules);

                    // Sort rules are saved as a key plus the ColumnSortOrder name, so they reload
                    // by name rather than by number.
                    var rules = table.GetSortRules();
                    foreach (var rule in rules)
                    {
                        var xe = doc.CreateElement("SortRule");
                        xe.SetAttribute("Key", rule.Key);
                        xe.SetAttribute("Value", Enum.GetName(typeof(DevExpress.Data.ColumnSortOrder), rule.Value));

                        sortRules.AppendChild(xe);
                    }

                    var groupSettings = doc.CreateElement("GroupSettings");
                    tbl.AppendChild(groupSettings);

                    // The group panel and the summary footer each store an overall Value attribute
                    // plus one child per keyed setting.
                    groupSettings.SetAttribute("Value", table.GetGroupPanel().ToString());

                    var panelSettings = table.GetGroupPanelSettings();
                    foreach (var setting in panelSettings)
                    {
                        var xe = doc.CreateElement("GroupSetting");
                        xe.SetAttribute("Key", setting.Key);
                        xe.SetAttribute("Value", setting.Value.ToString());

                        groupSettings.AppendChild(xe);
                    }

                    var footerSettings = doc.CreateElement("FooterSettings");
                    tbl.AppendChild(footerSettings);

                    footerSettings.SetAttribute("Value", table.GetSummaryPanel().ToString());

                    var footerPanelSettings = table.GetSummaryPanelSettings();
                    foreach (var setting in footerPanelSettings)
                    {
                        var xe = doc.CreateElement("FooterSetting");
                        xe.SetAttribute("Key", setting.Key);
                        xe.SetAttribute("Value", setting.Value);

                        footerSettings.AppendChild(xe);
                    }

                    // Each display column is saved by name with its aggregate and editable name.
                    // Date and DateTime columns add a datepart, and Time columns a timepart, both
                    // taken from DateViewOption. Unbound calculated columns also embed their full
                    // column XML under Unbound.
                    foreach (FactColumn column in (List<FactColumn>)table.DisplayColumns)
                    {
                        XmlElement col = doc.CreateElement("Column");
                        col.SetAttribute("value", column.Name);
                        col.SetAttribute("aggregate", Enum.GetName(typeof(AggregateType), column.Aggregate));
                        col.SetAttribute("EditableName", column.EditableName);

                        if (column.DataType == DataType.Date || column.DataType == DataType.DateTime)
                        {
                            col.SetAttribute("datepart", Enum.GetName(typeof(DateOptionView), column.DateViewOption));
                        }

                        if (column.DataType == DataType.Time)
                        {
                            col.SetAttribute("timepart", Enum.GetName(typeof(DateOptionView), column.DateViewOption));
                        }

                        col.AppendChild(column.DisplayProperties.GetXml(doc));

                        if (column.CalcType == CalculationTypes.Unbound)
                        {
                            var unboundCol = doc.CreateElement("Unbound");
                            unboundCol.AppendChild(column.GetXml(doc));
                            col.AppendChild(unboundCol);
                        }

                        cols.AppendChild(col);
                    }
                }

                XmlElement filterCmd = doc.CreateElement("Filters");
                root.AppendChild(filterCmd);

                // One Filter element per filter control holds the column name, the include/exclude
                // value and any date or time part. It also holds the aggregate, only when it is
                // not None, and one FilterValue per checked value.
                foreach (DimFilterListControl filter in this._filters)
                {
                    XmlElement fltr = doc.CreateElement("Filter");
                    filterCmd.AppendChild(fltr);
                    var column = filter.Column;
                    fltr.SetAttribute("column", column.Name);
                    fltr.SetAttribute("incexc", filter.IncludeExclude);

                    switch (column.DataType)
                    {
                        case DataType.Date:
                        case DataType.DateTime:
                            fltr.SetAttribute("datepart", Enum.GetName(typeof(DateOptionView), column.DateViewOption));
                            break;
                        case DataType.Time:
                            fltr.SetAttribute("timepart", Enum.GetName(typeof(DateOptionView), column.DateViewOption));
                            break;
                    }

                    if (column.Aggregate != AggregateType.None)
                    {
                        fltr.SetAttribute("aggregate", Enum.GetName(typeof(AggregateType), column.Aggregate));
                    }

                    var values = filter.CheckedValues;
                    foreach (string value in values)
                    {
                        XmlElement val = doc.CreateElement("FilterValue");
                        fltr.AppendChild(val);
                        val.SetAttribute("value", value);
                    }
                }

                XmlElement dataSheet = doc.CreateElement("Datasheet");
                root.AppendChild(dataSheet);

                dataSheet.AppendChild(_engine.Workbook.DataSheet.GetXml(doc));

                // workspace.xml is written into tempDir so the zip below packs it together with
                // the engine data.
                doc.Save(System.IO.Path.Combine(tempDir, "workspace.xml"));

                // Any existing target is deleted first, then the whole temporary folder is zipped
                // to the archive root. IsModified is cleared only after the zip succeeds.
                if (System.IO.File.Exists(file)) { System.IO.File.Delete(file); }
                Compression.ZipFolder(new KeyValuePair<string, string>(tempDir, "/"), file);
                this.IsModified = false;
            }
            finally
            {
                // Whether or not saving succeeded, the temporary folder is removed and FileName is
                // set to the normalized path.
                System.IO.Directory.Delete(tempDir, true);
                this.FileName = file;
            }
        }
        #endregion Save

        /// <summary>
        /// Shows msg, then the connection dialog; returns Global.CurrentConnection on OK and null
        /// otherwise, leaving the fallback to the caller.
        /// </summary>
        private IConnection askUserToResolveConnection(string msg)
        {
            IConnection conn = null;
            ConfirmationForm.Show(ConfirmationButtons.OK, Global.GetString("Cannot Resolve Connection"), msg);

            var result = ConnectionForm.ShowConnectionDialog();

            if (result == DialogResult.OK)
            {
                conn = Global.CurrentConnection;
            }
            return conn;
        }

        #region Load
        /// <summary>
        /// Before the document is loaded the path is only stored in _fileForLoad and nothing is
        /// read; LoadFile runs only once IsLoaded is true.
        /// </summary>
        public override void DoFileOpen(string file)
        {
            if (!base.IsLoaded)
            {
                _fileForLoad = file;
                return;
            }

            LoadFile(file);
        }

        private void LoadFile(string file)
        {
            string tempDir = ToadDimensional.GetTempDirectoryForSaveAndLoad(file);
            try
            {
                // The archive is unpacked into the same per-file temporary folder that DoFileSave
                // zipped, so workspace.xml is at its root.
                Compression.UnzipArchive(file, tempDir);
                var doc = new XmlDocument();
                doc.Load(System.IO.Path.Combine(tempDir, "workspace.xml"));

                // Name, SQL and Connection are required; a missing node throws here, and the
                // finally block still deletes the folder.
                string name = doc.SelectSingleNode("//Workspace/Name").Attributes["value"].Value;
                string sql = doc.SelectSingleNode("//Workspace/SQL").Attributes["value"].Value;
                string xmlConn = doc.SelectSingleNode("//Workspace/Connection").Attributes["value"].Value;
                // Kept so that a later save without a live ConnectMediator can write the same
                // connection string back.
                _xmlConnection = xmlConn;

                IConnection conn = null;
                var connectionFailed = false;
                // Connection lookup is skipped when _useTable is set or no connection string was
                // saved, and a scheme that needs no connection yields null.
                if (!_useTable && !string.IsNullOrEmpty(xmlConn))
                {
                    try
                    {
                        var scheme = TrlScheme.SchemeHandler(TrlParser.GetScheme(xmlConn));
                        conn = scheme.NeedConnection ? TrlScheme.ResolveConnection(xmlConn, true) : null;
                    }
                    catch (Exception ex)
                    {
                        // connectionFailed is carried into CurrentDataForLoad. If a mediator was
                        // saved, it is recreated and opened through AddConnectionsAndOpen. A null
                        // result falls back to the current global connection, and a matching entry
                        // becomes the new global connection. An empty or non-matching result
                        // leaves conn null.
                        connectionFailed = true;
                        if (doc.SelectSingleNode("//Workspace/ConnectionMediator") != null)
                        {
                            string xmlConnMediator = doc.SelectSingleNode("//Workspace/ConnectionMediator").Attributes["value"].Value;
                            _xmlConnectionMediator = xmlConnMediator;

                            var mediator = ConnectMediator.CreateInstance(xmlConnMediator);
                            mediator.ConvertPassword(null, null);
                            var conns = Quest.Toad.ConnectionManager.AddConnections.AddConnectionsAndOpen(new List<IConnectMediator> { mediator });
                            if (conns == null)
                            {
                                conn = Global.CurrentConnection;
                            }
                            else if (conns.Count > 0)
                            {
                                if (conns.TryGetValue(mediator, out conn))
                                {
                                    Quest.Toad.Util.Global.CurrentConnection = conn as Connection;
                                }

                            }
                        }
                        else
                        {
                            // Without a saved mediator the user sees the error text and may pick a
                            // connection; on cancel the current global connection is used.
                            conn = (Connection)askUserToResolveConnection(ex.Message);
                            conn = conn ?? Global.CurrentConnection;
                        }
                    }
                }

                // Connection is assigned even when it is null, which later disables parameter
                // evaluation.
                this.Connection = conn;

                // Base and calculated columns share one dictionary keyed by name, so a duplicate
                // name makes Dictionary.Add throw. Non-element children such as whitespace are
                // skipped.
                var baseCols = new Dictionary<string, FactColumn>();
                var availCols = new MirandaList<FactColumn>();

                XmlNodeList baseColNodes = doc.SelectSingleNode("//Workspace/BaseColumns").ChildNodes;

                foreach (XmlNode colNode in baseColNodes)
                {
                    var colElement = colNode as XmlElement;
                    if (colElement != null)
                    {
                        var col = new FactColumn();
                        col.Load(colElement);
                        baseCols.Add(col.Name, col);
                        availCols.Add(col);
                    }
                }

                // CalcColumns is optional on load. Each column is first read as a plain FactColumn
                // to learn its CalcType. A GroupValue column is then re-read from the same element
                // as a ValueGroupFactColumn, which replaces it.
                if (doc.SelectSingleNode("//Workspace/CalcColumns") != null)
                {
                    XmlNodeList calcColNodes = doc.SelectSingleNode("//Workspace/CalcColumns").ChildNodes;
                    foreach (XmlNode colNode in calcColNodes)
                    {
                        var colElement = colNode as XmlElement;
                        if (colElement != null)
                        {
                            var col = new FactColumn();
                            col.Load(colElement);

                            if (col.CalcType == CalculationTypes.GroupValue)
                            {
                                var valGroupCol = new ValueGroupFactColumn();
                                valGroupCol.Load(colElement);
                                col = valGroupCol;
                            }
                            baseCols.Add(col.Name, col);
                            // Loaded calculated columns are appended to _calcCols, which
                            // engine_Completed later walks.
                            this._calcCols.Add(col);
                        }
                    }
                }

                // Save always writes a CountColumn element but leaves it empty when there is no
                // count column; reading its first child then yields null and no count column is loaded.
                var countColNodes = doc.SelectSingleNode("//Workspace/CountColumn").ChildNodes[0];
                FactColumn countCol = null;
                if (countColNodes is XmlElement)
                {
                    countCol = new FactColumn();
                    countCol.Load((XmlElement)countColNodes);
                    // The count column's aggregate is forced to Count whatever was stored in the
                    // file.
                    countCol.Aggregate = AggregateType.Count;
                }

                // This bundle is filled with the engine below and read again by engine_Completed
                // if the data has to be re-queried.
                this._currentDataForLoad = new CurrentDataForLoad(file, null, availCols, countCol, doc, baseCols,
                    connectionFailed);

                DimEngine loadEngine = null;
                try
                {
                    // This engine reads the saved data from tempDir, so it must be built before
                    // the finally block deletes the folder.
                    loadEngine = new DimEngine(sql, name, conn, tempDir, false);
                    this._currentDataForLoad.Engine = loadEngine;
                    LoadDataFromEngine(_currentDataForLoad);
                }
                catch (VersionNotFoundException)
                {

                    // Reached when the saved data cannot be read. With a connection the user may
                    // re-query: a new engine without tempDir is created, and Completed is hooked
                    // before StartLoad so engine_Completed applies the result. Without a
                    // connection, or on No, the document closes without the save prompt.
                    if (conn != null)
                    {
                        string q = "Dimension View cannot access saved data\u00A0from the previous versions of Toad. Click Yes to allow Toad to connect to the database and collect data.";

                        var result = ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Asterisk, string.Empty, q, null, null, "", "");
                        if (result == DialogResult.Yes)
                        {
                            loadEngine = new DimEngine(sql, name, conn, false);
                            this._currentDataForLoad.Engine = loadEngine;
                            loadEngine.Completed += engine_Completed;
                            loadEngine.StartLoad(false);
                        }
                        else
                        {
                            CloseWithoutQuestionDialog();
                        }
                    }
                    else
                    {
                        CloseWithoutQuestionDialog();
                    }
                }

                // Saved bind variables are read as strings; a BindVariable missing any of its
                // three attributes throws on .Value.
                XmlNode bindVariables = doc.SelectSingleNode("//Workspace/BindVariables");
                var parameters = new List<BindVariable>();
                if (bindVariables != null)
                {
                    var bindVars = bindVariables.SelectNodes("BindVariable");
                    foreach (XmlElement bindVariable in bindVars)
                    {

                        var attrNameNode = bindVariable.GetAttributeNode("name");
                        var attrTypeNode = bindVariable.GetAttributeNode("dbType");
                        var attrValueNode = bindVariable.GetAttributeNode("defaultValue");
                        var parameter = new BindVariable()
                        {
                            SourceColumn = attrNameNode.Value,
                            DbType = attrTypeNode.Value,
                            Value = attrValueNode.Value
                        };
                        parameters.Add(parameter);
                    }
                }

                // The SQL's parameters are evaluated again from the live connection, and saved
                // values are copied over by SourceColumn. For example, if the SQL yields A and B
                // and the file holds only A, A takes its saved value and B keeps its evaluated
                // one. Saved names absent from the SQL are dropped.
                if (this.Connection != null && parameters.Any() && loadEngine != null)
                {
                    var setParams = SqlFunction.EvaluateParameters(this.Connection, loadEngine.Sql, false);
                    foreach (var parameter in setParams)
                    {
                        var matchingParam = parameters.FirstOrDefault(v => v.SourceColumn == parameter.SourceColumn);
                        if (matchingParam != null) parameter.Value = matchingParam.Value;
                    }
                    loadEngine.Parameters = setParams;
                }
            }

            finally
            {
                // The folder is deleted and AfterEngineCompleted is raised even if loading threw,
                // closed the document or restarted the load.
                System.IO.Directory.Delete(tempDir, true);

                this.RaiseAfterEngineCompletedEvent();
            }
        }
        #endregion Load

        /// <summary>
        /// Marshals itself onto the UI thread first. A false result from the before-execute event
        /// cancels without raising the completion event, while a null table raises it and returns.
        /// </summary>
        public void LoadTableData(FastTable table)
        {
            if (Global.InvokeRequired)
            {
                Global.Invoke(new Action(() => LoadTableData(table)));
                return;
            }

            if (!this.RaiseBeforeEngineExecuteEvent())
            {
                return;
            }

            if (table == null)
            {
                this.RaiseAfterEngineCompletedEvent();
                return;
            }

            this._isLoadingData = true;
            if (_engine == null)
            {
                this._engine = new DimEngine(null, null, null, false);
            }

            // With exactly one data set the engine refreshes it from the table; any other count
            // starts a new table load. The UI and engine are initialized afterwards, while
            // _isLoadingData is still true.
            if (this._engine.Workbook.DataSheet.DataSets.Count == 1)
            {
                _engine.DoRefreshTableLoad(table);
            }
            else
            {
                _engine.StartTableLoad(table);
            }

            RefreshUI();
            InitializeEngine();

            this._isLoadingData = false;
        }

        private void CloseWithoutQuestionDialog()
        {
            // IsModified is cleared before Close so the document closes as unchanged.
            this.IsModified = false;
            base.Close();
        }

        private void engine_Completed(object sender, EventArgs e)
        {
            // After a re-query, the new engine's columns replace those read from the file, and
            // ManualRefresh is set before they are applied on the UI thread.
            _currentDataForLoad.AvailableCols = _currentDataForLoad.Engine.AvailableCols;
            _currentDataForLoad.CountCol = _currentDataForLoad.Engine.CountOfRows;
            _currentDataForLoad.ManualRefresh = true;
            Invoke(new Action(() => LoadDataFromEngine(_currentDataForLoad)));
            foreach (var col in this._calcCols)
            {
                var valGroupCol = col as ValueGroupFactColumn;
                // Each calculated column is added to the configured view columns unless one with
                // the same GUID is already there, so repeated completions add no duplicates.
                if (_currentDataForLoad.Engine.CurrentDataSet.FactColumnsViewConfigured.FirstOrDefault(x => x.GUID == col.GUID) == null)
                {
                    _currentDataForLoad.Engine.CurrentDataSet.FactColumnsViewConfigured.Add(col);
                }

                if (valGroupCol == null) { continue; }

                // A value-group column is linked to the first available column whose FriendlyName
                // equals its Properties.ColumnName. For example, "Region" links to the column
                // named "Region" and takes that column's GUID as SourceColumnGuid; with no match
                // it stays unlinked.
                foreach (var availCol in _currentDataForLoad.Engine.AvailableCols)
                {
                    if (valGroupCol.Properties.ColumnName == availCol.FriendlyName)
                    {
                        _engine.Workbook.IMDDB.CreateGroupFactColumn(valGroupCol, availCol);
                        valGroupCol.SourceColumnGuid = availCol.GUID;
                        break;
                    }
                }
            }

            // Initialization of the loaded engine is queued with BeginInvoke and true as its
            // second argument, after which the calculation flags on all calculated columns are
            // cleared.
            Global.BeginInvoke(new Action(() => this.InitializeEngine(_currentDataForLoad.Engine,
                                                                      true)));

            foreach (var col in this._calcCols)
            {
                col.IsCalcualtionUpdated = false;
            }
        }
    }
}
