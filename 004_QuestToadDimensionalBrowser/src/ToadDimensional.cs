/*
 * Keeps one dimensional-browser workspace: a DimEngine over a SQL query, the calculated columns,
 * the filter list controls and the resizable grids, and saves or restores all of it as a zipped
 * folder holding workspace.xml plus optional engine data. DoFileOpen unpacks the archive, rebuilds
 * the columns and the connection, and hands a CurrentDataForLoad to LoadDataFromEngine, which
 * installs the engine, rebuilds filters and grids and starts one thread per grid to fetch its
 * rows. If building the engine from the saved data throws VersionNotFoundException, the engine can
 * instead reload from the database, and engine_Completed repeats the load once it finishes. Filter
 * changes and refreshes go through ApplyCurrentFilters, which rewrites the engine's shared Filter
 * object and then refreshes every grid; Completed fires once every grid has reported back.
 */
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraNavBar;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.ImportExport;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Util;
using Quest.Toad.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace Quest.Toad.DimensionalBrowser
{
  using Filter = Quest.Analytics.Model.Filter;
  /// <summary>
  /// Holds the workspace state that save, open and refresh share: _engine, _calcCols, the
  /// connection strings and UiControls, whose grid and filter lists both serialization and
  /// filtering walk.
  /// </summary>
  public class ToadDimensional
  {
    /// <summary>
    /// Raised by OnComplete after every grid in UiControls.GridControls has finished a refresh,
    /// counted with _refreshedGridCount, not once per grid.
    /// </summary>
    public event EventHandler Completed;

    public const int MAX_LOCAL_STORAGE_TABLE_LENGHT = 64;
    private const String NEW_EXTENSION = ".tdm";
    /// <summary>
    /// Passed to each DimEngine this class creates.
    /// </summary>
    private readonly bool _isForAutomation;
    /// <summary>
    /// Handed to every ResizeableToadGridControl built on load; it stays null when the
    /// single-argument constructor is used.
    /// </summary>
    private readonly ToadDimensionalBrowser _browser;

    /// <summary>
    /// Calculated columns shared by save, load and refresh; InitializeEngine puts the engine's
    /// count-of-rows column here when the list is empty, and StartRefresh replaces the list with a
    /// filtered copy.
    /// </summary>
    private MirandaList<FactColumn> _calcCols = new MirandaList<FactColumn>();

    /// <summary>
    /// Connection text read from the Connection element on open; DoFileSave writes it back only
    /// when the engine has no ConnectMediator options.
    /// </summary>
    private string _xmlConnection;
    /// <summary>
    /// Mediator XML read on open and written back under the same fallback as _xmlConnection; null
    /// when the archive had no ConnectionMediator element.
    /// </summary>
    private string _xmlConnectionMediator;
    private IConnection _connection;

    /// <summary>
    /// Load inputs kept across the asynchronous reload path so engine_Completed can repeat
    /// LoadDataFromEngine with the finished engine.
    /// </summary>
    private CurrentDataForLoad _currentDataForLoad;
    /// <summary>
    /// Current engine; set only by InitializeEngine, and most members below dereference it, so they
    /// need a completed load first.
    /// </summary>
    private DimEngine _engine;

    /// <summary>
    /// Number of grids that have finished a refresh since Completed was last raised; OnComplete
    /// resets it to zero after firing.
    /// </summary>
    private int _refreshedGridCount;

    /// <summary>
    /// Builds an instance without a browser, so grids created on load get a null browser.
    /// </summary>
    public ToadDimensional(Boolean isForAutomation)
    {
      _isForAutomation = isForAutomation;
      UiControls = new UIControls();
      BindVariables = new List<BindVariable>();
    }

    /// <summary>
    /// Same as the other constructor but keeps the browser that each grid created on load receives.
    /// </summary>
    public ToadDimensional(ToadDimensionalBrowser browser, Boolean isForAutomation)
    {
      _isForAutomation = isForAutomation;
      _browser = browser;
      UiControls = new UIControls();
      BindVariables = new List<BindVariable>();
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual IConnection Connection
    {
      get { return _connection; }
      set { _connection = value; }
    }

    public string ConnectionMediator
    {
      get { return _xmlConnectionMediator; }
    }

    /// <summary>
    /// Cleared after a successful save and by CloseWithoutQuestionDialog, set by a refreshing
    /// InitializeEngine, and on load set from CurrentDataForLoad.EditedConnection.
    /// </summary>
    public Boolean IsModified { get; set; }

    /// <summary>
    /// Reads through _engine, so it throws NullReferenceException until an engine has been
    /// installed.
    /// </summary>
    public Workbook CurrentWorkBook
    {
      get { return _engine.Workbook; }
    }

    public String FileName { get; set; }

    internal UIControls UiControls { get; set; }
    

    public String Sql
    {
      get { return _engine.Sql; }
    }

    /// <summary>
    /// DoFileOpen appends the saved bind variables here without clearing the list first, so opening
    /// twice into one instance accumulates entries.
    /// </summary>
    public List<BindVariable> BindVariables { get; set; }
    /// <summary>
    /// Last exception reported by the engine created in DoFileOpen through its ExceptionCatched
    /// event.
    /// </summary>
    public Exception Exception { get; set; }

    /// <summary>
    /// Writes the workspace to a temp folder, zips the folder to the target file and deletes the
    /// folder; the result is always saved with a .tdm extension, and FileName is updated even when
    /// saving fails.
    /// </summary>
    public void DoFileSave(String file, Boolean withData)
    {
      // Any other extension is replaced, e.g. "report.tda" becomes "report.tdm", so the later
      // delete and zip act on the .tdm path.
      file = SetTdmExtension(file);

      // A fresh, uniquely numbered folder under the system temp path, so an earlier folder with
      // the same file name is never overwritten.
      string tempDirectory = GetTempDirectoryForSaveAndLoad(file);

      try
      {
        #region //Data
        // Engine data is written beside workspace.xml only on request; without it the archive
        // holds layout, columns and query only.
        if (withData)
        {
          _engine.DoIMDBSave(tempDirectory);
        }
        #endregion Data

        // All workspace settings hang under one Workspace root element, and DoFileOpen finds them
        // by the same element names.
        var doc = new XmlDocument();
        XmlElement ws = doc.CreateElement("Workspace");
        doc.AppendChild(ws);

        //SQL
        var sqlElement = doc.CreateElement("SQL");
        sqlElement.SetAttribute("value", _engine.Sql);
        ws.AppendChild(sqlElement);

        //Bind Variables
        if (_engine.Parameters != null)
        {
          XmlElement bindvars = doc.CreateElement("BindVariables");
          ws.AppendChild(bindvars);
          foreach (IDataParameter p in _engine.Parameters)
          {
            XmlElement bindvar = doc.CreateElement("BindVariable");
            bindvar.SetAttribute("name", p.SourceColumn);
            // The DbType enum is stored as its integer value, e.g. DbType.String is written as
            // "16".
            bindvar.SetAttribute("dbType", ((int)p.DbType).ToString());
            // A parameter whose Value is null is saved with an empty default value.
            bindvar.SetAttribute("defaultValue", Convert.ToString(p.Value));
            bindvars.AppendChild(bindvar);
          }
        }

        // Connection
        var connectionElement = doc.CreateElement("Connection");
        var connectionMediatorElement = doc.CreateElement("ConnectionMediator");
        ConnectMediator connectMediator = null;
        // The engine's connection options take priority; the strings read on open are used only
        // when there are no ConnectMediator options.
        if (_engine.Connection != null)
        {
          connectMediator = _engine.Connection.ConnectOptions as ConnectMediator;
        }
        // ConvertPassword is applied to a clone, and it is the clone's Xml that is written.
        if (connectMediator != null)
        {
          connectionElement.SetAttribute("value", Provider.ConnectionTrl(connectMediator));
          var conn = connectMediator.Clone();
          conn.ConvertPassword(null, null);
          connectionMediatorElement.SetAttribute("value", conn.Xml);
        }
        else
        {
          // Falls back to the values DoFileOpen kept, so a workspace opened without connecting
          // still saves the connection it came with.
          connectionElement.SetAttribute("value", _xmlConnection);
          connectionMediatorElement.SetAttribute("value", _xmlConnectionMediator);
        }

        ws.AppendChild(connectionElement);
        // The mediator element is skipped when its value is empty; DoFileOpen treats a missing
        // element as the signal to ask the user for a connection.
        if (!String.IsNullOrEmpty(connectionMediatorElement.Attributes["value"].InnerText))
          ws.AppendChild(connectionMediatorElement);

        // Name
        var name = doc.CreateElement("Name");
        name.SetAttribute("value", _engine.Name);
        ws.AppendChild(name);

        // Base columns
        var baseColumns = doc.CreateElement("BaseColumns");
        ws.AppendChild(baseColumns);
        // Base columns are stored with their full XML so DoFileOpen can rebuild the name-to-column
        // dictionary that grid and filter entries refer to by name.
        foreach (FactColumn fc in _engine.AvailableCols)
        {
          baseColumns.AppendChild(fc.GetXml(doc));
        }

        // Count of rows column
        var countOfRows = doc.CreateElement("CountColumn");
        ws.AppendChild(countOfRows);
        countOfRows.AppendChild(_engine.CountOfRows.GetXml(doc));

        // Calc columns
        XmlElement calcColumns = doc.CreateElement("CalcColumns");
        ws.AppendChild(calcColumns);
        // Calculated columns go into a separate list so DoFileOpen can reload value-group columns
        // with their own type.
        foreach (FactColumn calcCol in _calcCols)
        {
          calcColumns.AppendChild(calcCol.GetXml(doc));
        }

        // Tables
        var tables = doc.CreateElement("Tables");
        ws.AppendChild(tables);
        // Null entries in the grid list are skipped and leave no Table element behind.
        foreach (ResizeableToadGridControl grid in UiControls.GridControls)
        {
          if (grid != null)
          {
            int tx, ty, th, tw;
            tx = grid.Location.X;
            ty = grid.Location.Y;
            th = grid.Height;
            tw = grid.Width;

            var table = doc.CreateElement("Table");
            tables.AppendChild(table);
            table.SetAttribute("X", tx.ToString());
            table.SetAttribute("Y", ty.ToString());
            table.SetAttribute("Height", th.ToString());
            table.SetAttribute("Width", tw.ToString());
            // The grid's own column filter and its on/off state are saved so the view can be
            // restored before its data arrives.
            table.SetAttribute("ColumnFilterEnabled", grid.Grid.GridView.ActiveFilterEnabled.ToString());
            table.SetAttribute("ColumnFilterString", grid.Grid.GridView.ActiveFilterString);
            // Index is optional on load; if it is missing, DoFileOpen makes one from the clock.
            table.SetAttribute("Index", grid.Index.ToString());

            var mruFilters = doc.CreateElement("MRUFilters");
            table.AppendChild(mruFilters);
            foreach (ViewFilter mru in grid.Grid.GridView.MRUFilters)
            {
              var mruFilter = doc.CreateElement("MRUFilter");
              mruFilter.SetAttribute("value", mru.Expression);
              mruFilters.AppendChild(mruFilter);
            }

            var header = doc.CreateElement("Header");
            header.SetAttribute("value", grid.Header);
            table.AppendChild(header);
            var columns = doc.CreateElement("Columns");
            table.AppendChild(columns);
            
            var rules = doc.CreateElement("SortRules");
            table.AppendChild(rules);
            // Each sort rule is saved as a key plus the ColumnSortOrder name, which DoFileOpen
            // parses back with Enum.Parse.
            var sortRules = grid.GetSortRules();
            foreach (var rule in sortRules)
            {
              XmlElement ruleElement = doc.CreateElement("SortRule");
              ruleElement.SetAttribute("Key", rule.Key);
              ruleElement.SetAttribute("Value", Enum.GetName(typeof(ColumnSortOrder), rule.Value));
              rules.AppendChild(ruleElement);
            }

            var groupSettings = doc.CreateElement("GroupSettings");
            table.AppendChild(groupSettings);
            // The group panel visibility is the element's Value, and each grouping entry is a key
            // with an integer value, the form SetGroupPanel expects back.
            groupSettings.SetAttribute("Value", grid.GetGroupPanel().ToString());
            var groupPanelSettings = grid.GetGroupPanelSettings();
            foreach (var setting in groupPanelSettings)
            {
              XmlElement ruleElement = doc.CreateElement("GroupSetting");
              ruleElement.SetAttribute("Key", setting.Key);
              ruleElement.SetAttribute("Value", Convert.ToString(setting.Value));
              groupSettings.AppendChild(ruleElement);
            }

            var footerSettings = doc.CreateElement("FooterSettings");
            table.AppendChild(footerSettings);
            footerSettings.SetAttribute("Value", grid.GetSummaryPanel().ToString());
            var summaryPanelSettings = grid.GetSummaryPanelSettings();
            foreach (var setting in summaryPanelSettings)
            {
              XmlElement ruleElement = doc.CreateElement("FooterSetting");
              ruleElement.SetAttribute("Key", setting.Key);
              ruleElement.SetAttribute("Value", setting.Value);
              footerSettings.AppendChild(ruleElement);
            }

            foreach (FactColumn col in grid.DisplayColumns)
            {
              var column = doc.CreateElement("Column");
              column.SetAttribute("value", col.Name);
              // Aggregate, date part and time part are stored as enum names, so renaming an enum
              // member breaks reading older files.
              column.SetAttribute("aggregate", Enum.GetName(typeof (AggregateType), col.Aggregate));
              column.SetAttribute("EditableName", col.EditableName);
              // Date and time columns store their view option under different attribute names;
              // only the datepart one is read back for grid columns.
              if (col.DataType == DataType.Date)
              {
                column.SetAttribute("datepart", Enum.GetName(typeof (DateOptionView), col.DateViewOption));
              }
              if (col.DataType == DataType.Time)
              {
                column.SetAttribute("timepart", Enum.GetName(typeof(DateOptionView), col.DateViewOption));
              }

              // The display properties become the Column element's first child, which DoFileOpen
              // reads as ChildNodes[0].
              column.AppendChild(col.DisplayProperties.GetXml(doc));
              
              // Save info about unbound columns
              if (col.CalcType == CalculationTypes.UnBound)
              {
                // Unbound columns are not in the base or calculated lists, so their full
                // definition travels inside the grid column and DoFileOpen loads it from here
                // rather than looking it up by name.
                var unboundColumn = doc.CreateElement("Unbound");
                unboundColumn.AppendChild(col.GetXml(doc));
                column.AppendChild(unboundColumn);

              }

              columns.AppendChild(column);
            }
          }
        }

        // Filters
        var filters = doc.CreateElement("Filters");
        ws.AppendChild(filters);
        // Each filter control is saved with its column name, include/exclude text, date or time
        // part and one FilterValue element per checked value.
        foreach (DimFilterListControl filter in UiControls.Filters)
        {
          var f = doc.CreateElement("Filter");
          filters.AppendChild(f);
          f.SetAttribute("column", filter.Column.Name);
          // The include/exclude text is stored as-is; on load only whether it starts with
          // "include", ignoring case, matters.
          f.SetAttribute("incexc", filter.IncludeExclude);
          if (filter.Column.DataType == DataType.Date)
          {
            f.SetAttribute("datepart", Enum.GetName(typeof(DateOptionView), filter.Column.DateViewOption));
          }
          if (filter.Column.DataType == DataType.Time)
          {
            f.SetAttribute("timepart", Enum.GetName(typeof(DateOptionView), filter.Column.DateViewOption));
          }

          // Checked values are written unchanged; the "null" substitution used while filtering is
          // not saved.
          List<String> vals = filter.CheckedValues;
          foreach (String s in vals)
          {
            var fval = doc.CreateElement("FilterValue");
            f.AppendChild(fval);
            fval.SetAttribute("value", s);
          }
        }

        var dataset = doc.CreateElement("Datasheet");
        ws.AppendChild(dataset);
        // The data sheet XML is the Datasheet element's only child and is reloaded only when the
        // engine has no data sets yet.
        dataset.AppendChild(_engine.Workbook.DataSheet.GetXml(doc));

        //Save XML
        doc.Save(Path.Combine(tempDirectory, "workspace.xml"));

        // zip
        if (File.Exists(file))
        {
          // The existing archive is removed first so the zip writes a new file rather than adding
          // to the old one.
          File.Delete(file);
        }

        // The temp folder's content is packed at the archive root, so workspace.xml sits at the
        // top level where DoFileOpen expects it.
        Quest.Toad.Util.Compression.ZipFolder(
          new KeyValuePair<string, string>(tempDirectory, "/"),
          file);
        // Reached only when every step above succeeded; a failure leaves IsModified as it was
        // while the finally block still cleans up.
        IsModified = false;
      }
      finally
      {
        // The temp folder is deleted recursively whether or not the save succeeded.
        Directory.Delete(tempDirectory, true);
        // Runs in finally, so FileName takes the .tdm path even when the save threw.
        FileName = file;
      }
    }
    
    /// <summary>
    /// Unpacks a workspace archive into a temp folder, reads query, bind variables, connection and
    /// columns from workspace.xml, then builds a DimEngine and runs LoadDataFromEngine; the temp
    /// folder is deleted when this method returns, success or not.
    /// </summary>
    public void DoFileOpen(String file, Boolean withConnecting)
    {
      // A uniquely numbered folder named after the archive keeps two opens of same-named files
      // from clashing.
      string tempDirectory = GetTempDirectoryForSaveAndLoad(file);

      try
      {
        // After unzipping, workspace.xml and any saved engine data sit directly in the temp
        // folder.
        Quest.Toad.Util.Compression.UnzipArchive(file, tempDirectory);

        var doc = new XmlDocument();
        doc.Load(Path.Combine(tempDirectory, "workspace.xml"));

        // Name, SQL, Connection, BaseColumns, CountColumn, Filters and Tables are required: if any
        // is missing, a NullReferenceException is thrown here or below.
        var name = doc.SelectSingleNode("//Workspace/Name").Attributes["value"].Value;
        var sql = doc.SelectSingleNode("//Workspace/SQL").Attributes["value"].Value;

        var bindVariablesNode = doc.SelectSingleNode("//Workspace/BindVariables");
        if (bindVariablesNode != null)
        {
          // Each saved bind variable becomes a BindVariable whose DbType stays the integer text
          // written by DoFileSave.
          foreach (XmlElement el in bindVariablesNode.SelectNodes("BindVariable"))
          {
            var bv = new BindVariable()
            {
              SourceColumn = el.GetAttributeNode("name").Value,
              DbType = el.GetAttributeNode("dbType").Value,
              Value = el.GetAttributeNode("defaultValue").Value
            };
            // Appended to whatever the list already holds.
            BindVariables.Add(bv);
          }
        }

        // Kept so DoFileSave can write the same connection back when the engine has no mediator
        // options.
        string conn = doc.SelectSingleNode("//Workspace/Connection").Attributes["value"].Value;
        _xmlConnection = conn;
        IConnection resolvedConnection = null;

        // A present mediator lets the connection be rebuilt without asking the user; its absence
        // leads to the dialog branch below.
        if (doc.SelectSingleNode("//Workspace/ConnectionMediator") != null)
        {
          string xmlCn = doc.SelectSingleNode("//Workspace/ConnectionMediator").Attributes["value"].Value;
          _xmlConnectionMediator = xmlCn;

          if (withConnecting)
          {
            // CreateInstance may return null, and in that case the connection stays null with no
            // fallback.
            var connectMediator = ConnectMediator.CreateInstance(xmlCn);

            if (connectMediator !=null)
            {
              // The connection is requested before ConvertPassword is called on the mediator.
              resolvedConnection = ConnectionFacade.GetConnection(connectMediator);
              connectMediator.ConvertPassword(null, null);
            }
          }
        }
        else
        {
          if (withConnecting)
          {
            // With no mediator saved, the user is asked to pick a connection; if the dialog is
            // cancelled, the global current connection is used instead, which may itself be null.
            resolvedConnection = (askUserToResolveConnection(string.Empty) ??  Global.CurrentConnection);
          }
        }
        // The cast requires the concrete Connection type; a null passes through, leaving the
        // workspace without a connection.
        Connection = (Connection)resolvedConnection;

        var availableDictionary = new Dictionary<string, FactColumn>();
        var availableCols = new MirandaList<FactColumn>();
        // Base columns are indexed by Name; Dictionary.Add throws ArgumentException if two saved
        // columns share a name.
        foreach (XmlNode node in doc.SelectSingleNode("//Workspace/BaseColumns").ChildNodes)
        {
          var columnElement = node as XmlElement;
          if (columnElement != null)
          {
            var fc = new FactColumn();
            fc.Load(columnElement);
            // The dictionary is the lookup used later for filter columns and grid columns named in
            // the XML.
            availableDictionary.Add(fc.Name, fc);
            availableCols.Add(fc);
          }
        }

        // CalcColumns is optional, and its names share the same dictionary, so a calculated column
        // named like a base column throws on Add.
        if (doc.SelectSingleNode("//Workspace/CalcColumns") != null)
        {
          foreach (XmlNode node in doc.SelectSingleNode("//Workspace/CalcColumns").ChildNodes)
          {
            var element = node as XmlElement;
            if (element != null)
            {
              var fc = new FactColumn();
              fc.Load(element);
              // Each element is first read as a plain FactColumn to learn its type; value-group
              // columns are read again into the subclass so their extra data is kept.
              if (fc.CalcType == CalculationTypes.ValueGroup)
              {
                var fc2 = new ValueGroupFactColumn();
                fc2.Load(element);
                fc = fc2;
              }
              availableDictionary.Add(fc.Name, fc);
              _calcCols.Add(fc);
            }
          }
        }

        // Only the first child of CountColumn is read; an empty element makes the cast below fail.
        XmlNode countColNode = doc.SelectSingleNode("//Workspace/CountColumn").ChildNodes[0];
        var countCol = new FactColumn();
        countCol.Load((XmlElement)countColNode);

        // The engine is filled in once it is built; EditedConnection is false here, so a normal
        // open ends with IsModified false.
        _currentDataForLoad = new CurrentDataForLoad(file, null, availableCols, countCol, doc, availableDictionary, false);

        try
        {
          // This constructor is given the temp folder, so the engine works from the unpacked saved
          // data instead of re-running the query.
          var engine = new DimEngine(sql, name, Connection, tempDirectory, this._isForAutomation);
          engine.ExceptionCatched += DimEngine_ExceptionCatched;
          _currentDataForLoad.Engine = engine;
          this.LoadDataFromEngine(_currentDataForLoad);
        }
        catch (VersionNotFoundException)
        {
          if (Connection != null)
          {
            const string message = "Dimension View cannot access saved data\u00A0from the previous versions of Toad. Click Yes to allow Toad to connect to the database and collect data.";
              DialogResult dr = ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Asterisk, STRINGS.ToadDimensional.TOADDIMENSIONALBROWSER,
                  message);
            if (dr == DialogResult.Yes)
            {
              // This engine has no temp folder and loads asynchronously; engine_Completed finishes
              // the load, and _currentDataForLoad carries the inputs there.
              var engine = new DimEngine(sql, name, Connection, this._isForAutomation);
              _currentDataForLoad.Engine = engine;
              engine.Completed += this.engine_Completed;
              engine.StartLoad(false);
            }
            else
            {
              // Declining leaves no engine installed, so members that read _engine must not be
              // used afterwards.
              this.CloseWithoutQuestionDialog();
            }
          }
          else
          {
            this.CloseWithoutQuestionDialog();
          }
        }
      }
      finally
      {
        // Removes the unpacked archive whether loading succeeded, failed or moved to the
        // asynchronous path.
        Directory.Delete(tempDirectory, true);
      }
    }

    /// <summary>
    /// Keeps only the latest exception the engine reports; earlier ones are overwritten.
    /// </summary>
    private void DimEngine_ExceptionCatched(object sender, ExceptionEventArgs args)
    {
      Exception = args.Exception;
    }

    /// <summary>
    /// Exports every grid in the workspace through the export dialog.
    /// </summary>
    public void ExportToExcel()
    {
      ExportToExcel(UiControls.GridControls);
    }

    /// <summary>
    /// Collects the grids' FastTables and shows the export dialog modally.
    /// </summary>
    public void ExportToExcel(List<ResizeableToadGridControl> grids)
    {
      var emd = new AdvancedExportDialog(grids.GetFastTables());
      emd.ShowDialog();
    }

    /// <summary>
    /// Returns the FastTables behind the workspace grids, in grid-list order.
    /// </summary>
    public List<FastTable> GetFastTables()
    {
      return UiControls.GridControls.GetFastTables();
    }

    /// <summary>
    /// Re-runs the engine's query with new parameter values, prunes and relinks calculated columns,
    /// then queues a refreshing InitializeEngine on the UI thread to rebuild grid columns and
    /// reapply filters.
    /// </summary>
    public void StartRefresh(IDataParameter[] parameters)
    {
      // A false result means the engine did not reload, and nothing else changes.
      bool refreshed = _engine.DoRefreshLoad(parameters);
      if (!refreshed)
      {
        return;
      }

      var tmpcalccols = new MirandaList<FactColumn>();

      _engine.ValidateExpressions();

      // A calculated column survives when some fact column of the new data set has its ColumnName;
      // the "Count of rows" exception sits inside Any, so it only keeps that column when the data
      // set has at least one fact column.
      tmpcalccols.AddRange(_calcCols.Where(c1 => _engine.CurrentDataSet.FactColumns.Any(c2 => c2.Properties.ColumnName == c1.Properties.ColumnName || c1.Name == "Count of rows")));
      _calcCols = tmpcalccols;

      // Value-group columns must be rebuilt against the reloaded source column, matched by the
      // column's ColumnName against a base column's FriendlyName; only the first match is used.
      foreach (FactColumn factColumn in _calcCols)
      {
        var calcFactColumn = factColumn as ValueGroupFactColumn;
        if (calcFactColumn == null)
          continue;
        foreach (FactColumn availableCol in _engine.AvailableCols)
        {
          if (calcFactColumn.Properties.ColumnName == availableCol.FriendlyName)
          {
            _engine.Workbook.IMDDB.CreateGroupFactColumn(calcFactColumn, availableCol);
            calcFactColumn.SourceColumnGuid = availableCol.GUID;
            break;
          }
        }
      }
      // Queued rather than run, so the rebuild happens on the UI thread after this call returns.
      Global.BeginInvoke(() => InitializeEngine(_engine, true));
    }

    /// <summary>
    /// Clears the modified flag first so closing raises no save prompt.
    /// </summary>
    private void CloseWithoutQuestionDialog()
    {
      IsModified = false;
      this.Close();
    }

    private void Close(){}

    /// <summary>
    /// Runs the action on the UI thread through Global when the caller is on another thread,
    /// otherwise directly.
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
    /// Handles the asynchronous reload started when saved data could not be used: copies the
    /// engine's columns into the load state, repeats LoadDataFromEngine, registers the calculated
    /// columns with the data set and queues a refreshing InitializeEngine.
    /// </summary>
    private void engine_Completed(object sender, EventArgs e)
    {
      // The reloaded engine's column list replaces the one read from the file, so grid and filter
      // setup use what the database returned.
      _currentDataForLoad.AvailableCols = _currentDataForLoad.Engine.AvailableCols;
      _currentDataForLoad.CountCol = _currentDataForLoad.Engine.CountOfRows;

      // Stops LoadDataFromEngine from starting a refresh thread per grid; the queued
      // InitializeEngine below refreshes every grid after filters are reapplied.
      _currentDataForLoad.ManualRefresh = true;

      // Grid and filter controls are created on the UI thread because this handler is raised by
      // the engine.
      Invoke(() => LoadDataFromEngine(_currentDataForLoad));

      foreach (FactColumn col in _calcCols)
      {
        var calcFactColumn = col as ValueGroupFactColumn;
        // Calculated columns are added to the view-configured list only when no entry has the same
        // GUID, so the reload does not add duplicates.
        if (_currentDataForLoad.Engine.CurrentDataSet.FactColumnsViewConfigured.FirstOrDefault(x => x.GUID == col.GUID) == null)
        {
          _currentDataForLoad.Engine.CurrentDataSet.FactColumnsViewConfigured.Add(col);
        }
        if (calcFactColumn == null)
          continue;
        foreach (FactColumn availableCol in _currentDataForLoad.Engine.AvailableCols)
        {
          // Value groups are linked to their source by matching ColumnName against FriendlyName;
          // the IMDDB used is _engine's, installed by the LoadDataFromEngine call above.
          if (calcFactColumn.Properties.ColumnName == availableCol.FriendlyName)
          {
            _engine.Workbook.IMDDB.CreateGroupFactColumn(calcFactColumn, availableCol);
            calcFactColumn.SourceColumnGuid = availableCol.GUID;
            break;
          }
        }
      }
      // refresh is true, so _engine is replaced without being disposed, and grid columns are
      // rebuilt before the filters are applied.
      Global.BeginInvoke(() => InitializeEngine(_currentDataForLoad.Engine, true));
      // Runs right after queuing, before the queued rebuild has necessarily run.
      foreach (FactColumn col in _calcCols)
      {
        col.IsCalcualtionUpdated = false;
      }
    }

    /// <summary>
    /// Makes engine the current one, loads saved expressions into its workbook and, when refresh is
    /// true, rebuilds each grid's columns from the engine's column lists before reapplying filters.
    /// </summary>
    private void InitializeEngine(DimEngine engine, bool refresh)
    {
      // On the first install the previous engine is disposed; on refresh the same engine is often
      // passed back, so disposing it would break it.
      if (_engine != null && !refresh)
      {
        this._engine.Dispose();
      }
      this._engine = engine;
      this.Connection = engine.Connection;

      // The count-of-rows column is the default calculated column when no others exist.
      if (_calcCols.Count == 0)
      {
        _calcCols.Add(engine.CountOfRows);
      }

      this.CurrentWorkBook.SavedExpressions.Clear();
      var doc = new XmlDocument();

      // Saved expressions come from SavedExpressions.xml under the application data folder; when
      // the file is missing the empty document yields no nodes and the list stays empty.
      var filePath = Path.Combine(Global.ApplicationDataDirectory, "SavedExpressions.xml");
      if (System.IO.File.Exists(filePath))
      {
          doc.Load(filePath);
      }

      // Every Expression element anywhere in the file is read, and its Value attribute is
      // HTML-decoded before being added.
      var nodes = doc.SelectNodes("//Expression");
      foreach (XmlNode node in nodes)
      {
        var val = WebUtility.HtmlDecode(node.Attributes["Value"].Value);
        this.CurrentWorkBook.SavedExpressions.Add(val);
      }

     // Only refreshing rebuilds grid columns and sets IsModified; a first install leaves the grids
     // to LoadDataFromEngine.
     if (refresh)
      {
        foreach (ResizeableToadGridControl displayGrid in UiControls.GridControls)
        {
          if (displayGrid != null)
          {
            MirandaList<FactColumn> availableCols = new MirandaList<FactColumn>();
            // Visible positions are renumbered from 1 in the order columns are kept; dropped
            // columns leave no gaps, e.g. keeping the first and third of three gives 1 and 2.
            int i = 0;
            foreach (FactColumn existedColumn in displayGrid.DisplayColumns)
            {
              // Unbound columns have no source in the engine and keep their current object.
              if (existedColumn.CalcType == CalculationTypes.UnBound)
              {
                existedColumn.VisibleIndex = Convert.ToInt16(++i);
                availableCols.Add(existedColumn);
                continue;
              }
              // Calculated and value-group columns are cloned from _calcCols by name; a column
              // whose name is no longer in _calcCols is dropped from the grid.
              if (existedColumn.CalcType == CalculationTypes.Caclulation ||
                      existedColumn.CalcType == CalculationTypes.ValueGroup)
              {
                foreach (FactColumn col in _calcCols)
                {
                  if (col.Name == existedColumn.Name)
                  {
                    // The clone takes the new definition while the grid's aggregate, caption and
                    // display settings are carried over.
                    FactColumn factColumn = (FactColumn)col.Clone();
                    factColumn.Aggregate = existedColumn.Aggregate;
                    factColumn.VisibleIndex = Convert.ToInt16(++i);
                    factColumn.EditableName = existedColumn.EditableName;
                    factColumn.DisplayProperties = existedColumn.DisplayProperties;
                    availableCols.Add(factColumn);
                  }
                }
                continue;
              }
              // Base columns are matched by name against the engine's current columns; one no
              // longer present is dropped.
              foreach (FactColumn col in _engine.AvailableCols)
              {
                if (col.Name == existedColumn.Name)
                {
                  // A base column shown with a date part other than Value or Unset is dropped on
                  // refresh, since the loop breaks before adding it.
                  if (!(existedColumn.DateViewOption == DateOptionView.Value ||
                        existedColumn.DateViewOption == DateOptionView.Unset))
                  {
                    break;
                  }
                  FactColumn factColumn = (FactColumn)col.Clone();
                  factColumn.Aggregate = existedColumn.Aggregate;
                  factColumn.VisibleIndex = Convert.ToInt16(++i);
                  factColumn.EditableName = existedColumn.EditableName;
                  factColumn.DisplayProperties = existedColumn.DisplayProperties;
                  availableCols.Add(factColumn);
                  break;
                }
              }
            }
            // The grid gets a new list, not an edited one, so columns removed above disappear from
            // the grid.
            displayGrid.DisplayColumns = availableCols;
          }
        }
        
        // Filters are rebuilt against the new column set before the workspace is marked modified.
        this.ApplyCurrentFilters();
        this.IsModified = true;
      }
    }

    /// <summary>
    /// Rebuilds the engine's current Filter from every filter control, pushes it into IMDDB and
    /// then refreshes all grids on background threads.
    /// </summary>
    private void ApplyCurrentFilters()
    {
      // Without a data set there is no Filter object to rewrite, so nothing is applied or
      // refreshed.
      if (_engine.CurrentDataSet == null)
      {
        return;
      }

      Filter currentFilter = PrepareCurrentFilter();

      bool initial = true;
      var filterString = new StringBuilder();
      foreach (DimFilterListControl filterControl in UiControls.Filters)
      {
        FactColumn factColumn = filterControl.Column;
        // Include mode is recognised only by the exact text "Include selected"; any other text
        // counts as exclude.
        bool include = filterControl.IncludeExclude == "Include selected";
        List<string> checkedValues = filterControl.CheckedValues;
        bool allSelected = filterControl.AllSelected;
        if (factColumn.DataType == DataType.Text)
        {
          // Empty or null text values become the literal "null", e.g. ["", "East"] becomes
          // ["null", "East"].
          checkedValues = checkedValues.Select(c => string.IsNullOrEmpty(c) ? "null" : c).ToList();
        }
        // AddFilterParameter always returns false, so only the first filter's text starts without
        // " AND".
        initial = AddFilterParameter(filterString, initial, factColumn, include, checkedValues, allSelected, currentFilter);
      }

      // Called once after all columns have been added, so the view sees the complete filter at
      // once.
      _engine.Workbook.IMDDB.RefreshViewFilterFact(currentFilter.FilteringFactColumns, currentFilter);
      this.ManualRefreshAllGrids();
    }

    /// <summary>
    /// Starts one thread per non-null grid; each refresh fetches data and calls OnComplete when
    /// done.
    /// </summary>
    private void ManualRefreshAllGrids()
    {
      foreach (ResizeableToadGridControl displayGrid in UiControls.GridControls)
      {
        if (displayGrid != null)
        {
          // Each thread runs ManualRefreshGrid with the grid as its argument, so grid refreshes
          // run in parallel and may finish in any order.
          Thread thread = new Thread(ManualRefreshGrid);
          thread.Start(displayGrid);
        }
      }
    }

    /// <summary>
    /// Empties the data set's shared Filter in place and re-registers it with IMDDB so the caller
    /// can refill it column by column.
    /// </summary>
    private Filter PrepareCurrentFilter()
    {
      // The same Filter instance is reused, so code holding a reference to it sees the changes.
      Filter currentFilter = _engine.CurrentDataSet.objDataSourceFilter;
      ClearFilter(currentFilter);
      _engine.Workbook.IMDDB.SetFilterRemoveState(false);
      _engine.Workbook.IMDDB.SetObjClassFilter(currentFilter);
      return currentFilter;
    }

    /// <summary>
    /// Empties every dictionary and list in the Filter; AddFilterParameter uses Add on them, so
    /// skipping this throws on the second pass.
    /// </summary>
    private static void ClearFilter(Filter currentFilter)
    {
      currentFilter.FilterValue.Clear();
      currentFilter.FilterValueSelectionType.Clear();
      currentFilter.ExpressionValue.Clear();
      currentFilter.AggregationValue.Clear();
      currentFilter.IncludeExclude.Clear();
      currentFilter.FilteringFactColumns.Clear();
    }

    /// <summary>
    /// Adds one column's condition to the Filter and the IMDDB: a selection type, an expression,
    /// and the raw values only for numeric columns.
    /// </summary>
    private bool AddFilterParameter(StringBuilder filterString, bool initial, FactColumn factColumn, bool include, List<String> selectedValues, bool allSelected, Filter currentFilter)
    {
      AppendToFilterString(filterString, initial, factColumn.FriendlyName, include, selectedValues);
      var selectType = GetValueSelectionType(selectedValues, include, allSelected);
      DataType dataType = factColumn.DataType;
      // Key for every dictionary below; two filters with the same key make Dictionary.Add throw
      // ArgumentException.
      String name = factColumn.FilterKeyName();
      var expressionValue = CreateExpressionValue(dataType, include, selectedValues, name, selectType);
      // Non-numeric values travel only inside the expression text, so the value list passed on is
      // empty for them.
      selectedValues = dataType == DataType.Number ? selectedValues : new List<string>();
      List<String> aggregateValue = new List<String> { "None" };
      currentFilter.FilterValue.Add(name, selectedValues.ToArray());
      currentFilter.FilterValueSelectionType.Add(name, selectType);
      currentFilter.ExpressionValue.Add(name, expressionValue);
      currentFilter.AggregationValue.Add(name, aggregateValue);
      // The first entry is "False" for include and "True" for exclude; the second is always
      // "False".
      currentFilter.IncludeExclude.Add(name, new List<string> { include ? "False" : "True", "False" });
      currentFilter.FilteringFactColumns.Add(factColumn);

      // Include maps to "=" and exclude to "!=" for the IMDDB call.
      var oprStr = include ? "=" : "!=";
      _engine.Workbook.IMDDB.GetActiveFilterFact(factColumn, oprStr, selectedValues, expressionValue.GetExpressionList(), aggregateValue, selectType);
      // Constant false, which the caller stores as its initial flag so every later filter is
      // joined with " AND".
      return false;
    }

    /// <summary>
    /// Builds readable filter text showing at most three values, e.g. Region with [a, b, c, d]
    /// included gives " Region IN {a, b, c...}".
    /// </summary>
    private static void AppendToFilterString(StringBuilder filterString, bool initial, string friendlyName, bool include, List<String> checkedValues)
    {
      // Every filter after the first is joined with " AND".
      if (!initial)
        filterString.Append(" AND");
      filterString.Append(" " + friendlyName + (include ? " IN " : " NOT IN"));
      filterString.Append(" {");
      // Caps the values shown at three; the rest are replaced by "..." below.
      int countToAdd = Math.Min(checkedValues.Count, 3);
      if (checkedValues.Count != 0)
      {
        for (int i = 0; i < countToAdd; i++)
        {
          //Text
          filterString.Append(checkedValues[i] + ", ");
        }
        //remove last ", "
        filterString.Remove(filterString.Length - 2, 2);
      }
     
      // An ellipsis marks values left out, e.g. four values shown as three plus "...".
      if (checkedValues.Count > countToAdd)
      {
        filterString.Append("...");
      }
      filterString.Append("}");
    }

    /// <summary>
    /// Derives how selection is treated from mode and checks; the second test runs last and wins
    /// when both match.
    /// </summary>
    private static ValueSelectionType GetValueSelectionType(List<string> checkedValues, bool include, bool allSelected)
    {
      ValueSelectionType selectType = ValueSelectionType.Selected;
      // & binds tighter than ||: include with nothing checked, or exclude with everything checked,
      // selects none, e.g. excluding all values leaves nothing.
      if (checkedValues.Count == 0 & include || (!include & allSelected))
      {
        selectType = ValueSelectionType.NoneSelected;
      }
      // Include with everything checked, or exclude with nothing checked, selects all; exclude
      // with both all selected and zero checks ends as AllSelected.
      if ((include & allSelected) || (!include && checkedValues.Count == 0))
      {
        selectType = ValueSelectionType.AllSelected;
      }
      return selectType;
    }

    /// <summary>
    /// Wraps the single condition from CreateCondition in an ExpressionValue.
    /// </summary>
    private ExpressionValue CreateExpressionValue(DataType dataType, bool include, List<String> checkedValues, String name, ValueSelectionType selectType)
    {
      var exprs = CreateCondition(dataType, name, include, selectType, checkedValues);
      return new ExpressionValue(exprs);
    }

    #region FILTERS
    /// <summary>
    /// Returns a one-entry map from condition text to NoExpression; numeric columns and all-or-none
    /// selections use the key "All".
    /// </summary>
    public Dictionary<String, ExpressionType> CreateCondition(DataType dataType, String name, Boolean include,
                                                                      ValueSelectionType selectType,
                                                                      List<String> checkedValues)
    {
      Dictionary<String, ExpressionType> exprs = new Dictionary<String, ExpressionType>();
      // Numbers bypass text conditions because their values go through the filter's value list
      // instead.
      if (dataType == DataType.Number || selectType == ValueSelectionType.NoneSelected ||
           selectType == ValueSelectionType.AllSelected)
      {
        exprs.Add("All", ExpressionType.NoExpression);
      }
      else
      {
        // Builds e.g. "[Region] IN (East,West)" or "[Region] NOT IN (East)"; values are joined
        // with commas without quoting.
        var caption = new StringBuilder();
        caption.Append("[" + name + "]");
        caption.Append(include ? " IN (" : " NOT IN (");
        bool initial = true;
        foreach (String checkedValue in checkedValues)
        {
          if (initial)
            initial = false;
          else
            caption.Append(",");
          caption.Append(checkedValue);
        }
        caption.Append(")");
        exprs.Add(caption.ToString(), ExpressionType.NoExpression);
      }
      return exprs;
    }
    #endregion Filters

    /// <summary>
    /// Installs the engine and rebuilds the workspace from the XML held in currentDataForLoad: data
    /// sheet, filters, then grids, finally publishing the new grid and nav-bar lists to UiControls.
    /// </summary>
    private void LoadDataFromEngine(CurrentDataForLoad currentDataForLoad)
    {
      var displayGrids = new List<ResizeableToadGridControl>();
      var file = currentDataForLoad.File;
      var engine = currentDataForLoad.Engine;
      MirandaList<FactColumn> availableCols = currentDataForLoad.AvailableCols;
      FactColumn countCol = currentDataForLoad.CountCol;
      XmlDocument doc = currentDataForLoad.Doc;
      Dictionary<String, FactColumn> availableDictionary = currentDataForLoad.AvailableDictionary;
      bool editedConnection = currentDataForLoad.EditedConnection;

      // The engine gets the column lists from the file, or from itself on the reload path, before
      // anything reads them.
      engine.AvailableCols = availableCols;
      engine.CountOfRows = countCol;
      
      #region Datasheet Load
      var datasheet = doc.SelectSingleNode("//Workspace/Datasheet");
      if (datasheet != null)
      {
        // The saved data sheet is loaded only when the engine has no data sets, so an engine that
        // already holds data keeps its own.
        if (engine.Workbook.DataSheet.DataSets.Count == 0)
        {
          engine.Workbook.DataSheet.Load((XmlElement)doc.SelectSingleNode("//Workspace/Datasheet").ChildNodes[0]);
        }
      }
      // The current data set is selected before InitializeEngine so later filter and grid work
      // acts on it.
      engine.Workbook.DataSheet.DataSets.SetSelected(engine.CurrentDataSet, true, true);

      // refresh is false here, so any previous engine is disposed and grid columns are not rebuilt
      // yet.
      this.InitializeEngine(engine, false);
      // Every base and calculated column is registered with the storage connector before filters
      // or grids query data.
      foreach (FactColumn item in availableCols)
      {
        engine.Workbook.IMDDB.stsdbConnector.RegisterColumn(item);
      }
      foreach (FactColumn item in _calcCols)
      {
        engine.Workbook.IMDDB.stsdbConnector.RegisterColumn(item);
      }
      #endregion Datasheet

      var tmpNavBarGroups = new List<NavBarGroup>();

      #region FIlterLoad
      // Each saved filter becomes a nav-bar group holding a DimFilterListControl; the groups are
      // collected and published at the end.
      foreach (XmlNode filter in doc.SelectSingleNode("//Workspace/Filters").ChildNodes)
      {
        var group = new NavBarGroup();
        group.ControlContainer = new NavBarGroupControlContainer();
        tmpNavBarGroups.Add(group);
        group.Caption = group.Name = filter.Attributes["column"].Value;
        group.GroupStyle = NavBarGroupStyle.ControlContainer;
        // The filter's column must be in the dictionary built on open; an unknown name throws
        // KeyNotFoundException.
        FactColumn column = availableDictionary[group.Caption];
        // Date and time filters work on a clone so the shared dictionary column keeps its own view
        // option and name.
        if (column.DataType == DataType.Date && filter.Attributes["datepart"] != null)
        {
          // For a date part other than Value, the part name is added to both the caption and the
          // clone's FriendlyName, e.g. "Order Date Year".
          column = (FactColumn)column.Clone();
          column.DateViewOption = (DateOptionView)Enum.Parse(typeof(DateOptionView), filter.Attributes["datepart"].Value);
          if (column.DateViewOption != DateOptionView.Value)
          {
            group.Caption = (column.FriendlyName = column.FriendlyName + " " + filter.Attributes["datepart"].Value);
          }
        }
        // Time filters follow the same pattern, but no suffix is added when the part is Time.
        if (column.DataType == DataType.Time && filter.Attributes["timepart"] != null)
        {
          column = (FactColumn)column.Clone();
          column.DateViewOption = (DateOptionView)Enum.Parse(typeof(DateOptionView), filter.Attributes["timepart"].Value);
          if (column.DateViewOption != DateOptionView.Time)
          {
            group.Caption = (column.FriendlyName = column.FriendlyName + " " + filter.Attributes["timepart"].Value);
          }
        }
        // The list shows the distinct values the engine holds for the column, read with the date
        // or time part set above.
        List<object> data = engine.GetUniqueData(column);
        var filterControl = new DimFilterListControl(column, data);
        filterControl.Group = group;
        UiControls.Filters.Add(filterControl);
        group.ControlContainer.Controls.Add(filterControl);
        filterControl.Dock = DockStyle.Fill;
        group.Expanded = true;
        // Include is true when the saved text starts with "include", ignoring case, e.g. "Include
        // selected".
        filterControl.Include = filter.Attributes["incexc"].Value.StartsWith("include", StringComparison.InvariantCultureIgnoreCase);
        List<string> fValues = new List<string>();
        foreach (XmlNode node in filter.ChildNodes)
        {
          fValues.Add(node.Attributes["value"].Value);
        }
        // Checked values are restored only after the control has been filled with the column's
        // distinct values.
        filterControl.CheckedValues = fValues;
      }
      // All filters are pushed to the engine before grids are built, so grids that refresh here
      // see filtered data.
      this.ApplyCurrentFilters();
      #endregion FilterLoad

      #region displayGrids construction
      var tables = doc.SelectSingleNode("//Workspace/Tables");
      // Each Table element becomes one grid; position and size attributes are required and parsed
      // as integers.
      foreach (XmlNode tableNode in tables.ChildNodes)
      {
        var tx = int.Parse(tableNode.Attributes["X"].Value);
        var ty = int.Parse(tableNode.Attributes["Y"].Value);
        var th = int.Parse(tableNode.Attributes["Height"].Value);
        var tw = int.Parse(tableNode.Attributes["Width"].Value);
        
        bool columnFilterEnabled = false;
        String columnFilterString = String.Empty;
        // Older tables may lack column-filter attributes; then the grid starts with no filter and
        // filtering off.
        if (tableNode.Attributes["ColumnFilterEnabled"] != null)
        {
          columnFilterEnabled = bool.Parse(tableNode.Attributes["ColumnFilterEnabled"].Value);
          columnFilterString = tableNode.Attributes["ColumnFilterString"].Value;
        }

        var mruCollection = new List<String>();
        var mruFilters = tableNode.SelectSingleNode("MRUFilters");
        if (mruFilters != null)
        {
          foreach (XmlNode mru in mruFilters.ChildNodes)
          {
            mruCollection.Add(mru.Attributes["value"].Value);
          }
        }
        var indexAtt = tableNode.Attributes["Index"];
        // A missing Index is replaced by the absolute value of the current time's hash code, so it
        // is not stable between loads.
        int index = indexAtt != null ? Convert.ToInt32(indexAtt.Value) : Math.Abs(DateTime.Now.GetHashCode());
        // Built with the browser given to the constructor, which may be null.
        var displayGrid = new ResizeableToadGridControl(_browser);
        displayGrid.Grid.Connection = this.Connection as Connection;
        displayGrid.Grid.AllowSendToLocalStorage = true;
        displayGrid.Location = new Point(tx, ty);
        displayGrid.Height = th;
        displayGrid.Width = tw;
        displayGrid.Grid.GridView.ActiveFilterString = columnFilterString;
        displayGrid.Grid.GridView.ActiveFilterEnabled = columnFilterEnabled;
        displayGrid.Index = index;
        displayGrid.Workbook = engine.Workbook;
        // The MRU list is cleared before the saved expressions are parsed back into ViewFilters.
        displayGrid.Grid.GridView.MRUFilters.Clear();
        foreach (String mruFilter in mruCollection)
        {
          displayGrid.Grid.GridView.MRUFilters.Add(new ViewFilter(displayGrid.Grid.GridView,
                                                                                 CriteriaOperator.Parse(mruFilter)));
        }

        var columns = tableNode.SelectSingleNode("Columns");
        foreach (XmlNode columnNode in columns.ChildNodes)
        {
          // A column holding an Unbound element is rebuilt from its own definition, and the rest
          // of its attributes are skipped.
          var unboundNode = columnNode.SelectSingleNode("Unbound");
          if (unboundNode != null)
          {
              foreach (XmlNode fc in unboundNode.ChildNodes)
              {
                var initialUnboundFact = new FactColumn();
                initialUnboundFact.Load((XmlElement)fc);
                displayGrid.AddColumn(initialUnboundFact, true);
              }
            
              continue;
          }

          // Base and calculated columns are cloned from the dictionary, so per-grid aggregate,
          // name and date part do not change the shared column.
          var col = (FactColumn)availableDictionary[columnNode.Attributes["value"].Value].Clone();
          col.Aggregate = (AggregateType)Enum.Parse(typeof(AggregateType), columnNode.Attributes["aggregate"].Value);
          if (columnNode.Attributes["EditableName"] != null)
          {
            col.EditableName = columnNode.Attributes["EditableName"].Value;
          }
          
          var datepart = columnNode.Attributes["datepart"];
          if (datepart != null)
          {
            col.DateViewOption = (DateOptionView)Enum.Parse(typeof(DateOptionView), datepart.Value);
            if (col.DateViewOption != DateOptionView.Value)
            {
              col.FriendlyName = col.FriendlyName + " " + datepart.Value;
            }
          }
          // The first child, when there is one, is read as the column's display properties.
          if (columnNode.ChildNodes.Count != 0)
          {
            var visualPropertiesNode = columnNode.ChildNodes[0];
            FactColumnDisplayProperties props = new FactColumnDisplayProperties();
            props.Load((XmlElement)visualPropertiesNode);
            col.DisplayProperties = props;
          }
          displayGrid.AddColumn(col, true);
        }

        var headerNode = tableNode.SelectSingleNode("Header");
        if (headerNode != null)
        {
          displayGrid.Header = headerNode.Attributes["value"].Value;
        }

        // Sort, group and footer settings are each optional and restored only when their element
        // exists.
        if (tableNode.SelectSingleNode("SortRules") != null)
        {
          Dictionary<string, ColumnSortOrder> sortRules = new Dictionary<string, ColumnSortOrder>();
          foreach (XmlNode sortRuleNode in tableNode.SelectSingleNode("SortRules").ChildNodes)
          {
            string itemKey = sortRuleNode.Attributes["Key"].Value;
            ColumnSortOrder itemValue =
                (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), sortRuleNode.Attributes["Value"].Value);
            sortRules.Add(itemKey, itemValue);
          }
          displayGrid.SetSortRules(sortRules);
        }
        // The Value attribute gives panel visibility; children give integer grouping entries keyed
        // by column.
        if (tableNode.SelectSingleNode("GroupSettings") != null)
        {
          var groupSettings = new Dictionary<string, int>();
          bool isVisible = Boolean.Parse(tableNode.SelectSingleNode("GroupSettings").Attributes["Value"].Value);
          foreach (XmlNode groupSettingNode in tableNode.SelectSingleNode("GroupSettings").ChildNodes)
          {
            string itemKey = groupSettingNode.Attributes["Key"].Value;
            int itemValue = Int32.Parse(groupSettingNode.Attributes["Value"].Value);
            groupSettings.Add(itemKey, itemValue);
          }
          displayGrid.SetGroupPanel(isVisible,groupSettings);
        }
        if (tableNode.SelectSingleNode("FooterSettings") != null)
        {
          var footerSettings = new Dictionary<string, string>();
          bool isVisible = Boolean.Parse(tableNode.SelectSingleNode("FooterSettings").Attributes["Value"].Value);
          foreach (XmlNode footerSettingNode in tableNode.SelectSingleNode("FooterSettings").ChildNodes)
          {
            string itemKey = footerSettingNode.Attributes["Key"].Value;
            string itemValue = footerSettingNode.Attributes["Value"].Value;
            footerSettings.Add(itemKey, itemValue);
          }
          displayGrid.SetSummaryPanel(isVisible, footerSettings);
        }

        // On the normal open each grid fetches its data on its own thread; on the reload path the
        // later refresh does it instead.
        if (!currentDataForLoad.ManualRefresh)
        {
          Thread thread = new Thread(ManualRefreshGrid);
          thread.Start(displayGrid);
        }

        displayGrids.Add(displayGrid);
      }
      #endregion displayGrids construction

      // FileName takes the archive path the data came from.
      FileName = file;
      // False from DoFileOpen, so a freshly opened workspace is not marked modified.
      IsModified = editedConnection;
      // The grid list is swapped in whole at the end; refresh threads started above count against
      // it when they call OnComplete.
      UiControls.GridControls = displayGrids;
      UiControls.NavBarGroups = tmpNavBarGroups;
    }

    /// <summary>
    /// Thread entry point: refreshes one grid, then counts it toward the Completed event.
    /// </summary>
    private void ManualRefreshGrid(object grid)
    {
      this.RefreshGrid(grid, EventArgs.Empty);
      this.OnComplete();
    }

    /// <summary>
    /// Fires Completed only when the number of finished refreshes equals the number of grids, e.g.
    /// the third of three.
    /// </summary>
    private void OnComplete()
    {
      _refreshedGridCount++;
      if (_refreshedGridCount == UiControls.GridControls.Count)
      {
        if (Completed != null)
        {
          Completed(this, EventArgs.Empty);
        }
        // Reset after firing so the next round of refreshes counts from zero.
        _refreshedGridCount = 0;
      }
    }

    /// <summary>
    /// Reads the grid's column filter and MRU list first, fetches data for its non-unbound columns,
    /// then updates the grid on the UI thread; if anything fails, the grid is removed and disposed.
    /// </summary>
    private void RefreshGrid(object grid, EventArgs e)
    {
      var displayGrid = (ResizeableToadGridControl)grid;

      var view = displayGrid.Grid.GridView;
      // The filter state is captured before the data source changes so it can be reapplied to the
      // new table.
      bool columnFilterActive = view.ActiveFilterEnabled;
      string columnFilterString = view.ActiveFilterString;
      List<string> mruCollection = new List<string>();
      foreach (ViewFilter filter in view.MRUFilters)
      {
        mruCollection.Add(filter.Expression);
      }

      try
      {
        // The fetch runs inside a background-process scope labelled "Refreshing...".
        using (new BackgroundProcess(new SimpleBackgroundTask("Refreshing...")))
        {
          var cols = new MirandaList<FactColumn>();

          // Unbound columns are computed by the grid itself and are not requested from the engine.
          cols.AddRange(displayGrid.DisplayColumns.FindAll(f => f.CalcType != CalculationTypes.UnBound));

          FastTable table = _engine.GetDimensionalData(cols);

          // Control updates must run on the UI thread, so the new table is handed over through
          // Invoke.
          Invoke(() =>
          {
            RefreshDataInGrid(displayGrid, table, mruCollection, columnFilterString, columnFilterActive);
          });
        }
      }
      catch (Exception ex)
      {
        string strExc = ex.ToString();

        // Removal and disposal of a failed grid are queued to the UI thread.
        Global.BeginInvoke(() =>
        {
          UiControls.GridControls.Remove(displayGrid);
          displayGrid.Dispose();
        });
      }
    }

    /// <summary>
    /// Binds the table, rebuilds the MRU list and column filter without conditions on missing
    /// columns, applies the filter and refreshes the column aliases.
    /// </summary>
    private static void RefreshDataInGrid(ResizeableToadGridControl displayGrid, FastTable table,
                   List<string> mruCollection, string columnFilterString, bool columnFilterActive)
    {
      displayGrid.DataSource = table;
      var gridView = displayGrid.Grid.GridView;
      // The old MRU entries are dropped because they belong to the previous table.
      gridView.MRUFilters.Clear();
      // Filters naming columns the new table lacks are trimmed first, so parsing and applying them
      // does not refer to missing columns.
      UpdateFilters(table, ref mruCollection, ref columnFilterString);
      foreach (String mruFilter in mruCollection)
      {
        gridView.MRUFilters.Add(new ViewFilter(
          gridView, CriteriaOperator.Parse(mruFilter)));
      }
      gridView.ActiveFilterString = columnFilterString;
      gridView.ActiveFilterEnabled = columnFilterActive;
      // The filter is applied explicitly after the string and the enabled flag are set.
      gridView.ApplyColumnsFilter();

      displayGrid.SetAliases();
    }

    /// <summary>
    /// Trims each MRU expression and the active column filter, writing results back in place.
    /// </summary>
    private static void UpdateFilters(FastTable table, ref List<String> mruCollection, ref string columnFilterString)
    {
      for (int i = 0; i < mruCollection.Count; i++)
      {
        var filter = mruCollection[i];
        UpdateFilter(table, ref filter);
        mruCollection[i] = filter;
      }

      UpdateFilter(table, ref columnFilterString);
    }

    /// <summary>
    /// Parses filterString and removes any condition on a field that is not a column of the table,
    /// e.g. "[A] = 1 And [B] = 2" with only column A left keeps the A condition.
    /// </summary>
    private static void UpdateFilter(FastTable table, ref string filterString)
    {
      var columnNames = new List<string>();
      foreach (var column in table.Columns)
      {
        columnNames.Add(column.ColumnName);
      }

      // Each distinct operand name is checked once against the table's column names.
      CriteriaOperator criteria = CriteriaOperator.Parse(filterString);
      var operandNames = new List<string>(ToadDimensionalBrowser.CriteriaHelper.GetOperandNames(criteria).Distinct());
      foreach (string operandName in operandNames)
      {
        // Conditions on existing columns are kept unchanged.
        if (columnNames.Contains(operandName)) continue;

        criteria = ToadDimensionalBrowser.CriteriaHelper.RemoveCriteriaByFieldName(operandName, criteria);
      }

      // If every condition was removed, the criteria is null and the filter becomes an empty
      // string.
      filterString = criteria == null ? String.Empty : criteria.ToString();
    }

    /// <summary>
    /// Shows msg in a notice, then the connection dialog; returns the global current connection
    /// when the user confirms, otherwise null.
    /// </summary>
    private IConnection askUserToResolveConnection(String msg)
    {
      IConnection conn = null;
      ConfirmationForm.Show(ConfirmationButtons.OK, Global.GetString("Cannot Resolve Connection"), msg);
      var dr = ConnectionForm.ShowConnectionDialog(false);
      if (dr == DialogResult.OK)
      {
        conn = Global.CurrentConnection;
      }
      return conn;
    }

    #region Misc
    /// <summary>
    /// scaffolding - helps to resolve issue when SaveAs somefile.TDM should succeed even if *some others* file in the next location
    /// exists:/TDD/somefile.TDM
    /// </summary>
    /// <param name="file">path to file with .TDM </param>
    /// <returns></returns>
    internal static String GetTempDirectoryForSaveAndLoad(String file)
    {
      // Starts from the temp path plus the file name without extension; if taken, tries numeric
      // suffixes from 1 up, e.g. with "report" and "report1" taken, "report2" is created.
      String temp01 = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(file));
      int n = 1;
      if (Directory.Exists(temp01))
      {
        String temp02 = temp01 + n;
        while (Directory.Exists(temp02))
        {
          n++;
          temp02 = temp01 + n;
        }

        temp01 = temp02;
      }

      Directory.CreateDirectory(temp01);
      return temp01;
    }

    /// <summary>
    /// scaffolding - helps to resolve issue when SaveAs somefile.tda should not fail if the file exists
    /// </summary>
    /// <param name="file">path to same file with either .TDA or .TDM extenssion</param>
    /// <returns></returns>
    internal static String SetTdmExtension(String file)
    {
      // The comparison is case-sensitive, so ".TDM" is also replaced, e.g. "a.TDM" becomes
      // "a.tdm".
      string extenssion = Path.GetExtension(file);
      if (extenssion != NEW_EXTENSION) file = Path.ChangeExtension(file, NEW_EXTENSION);
      return file;
    }
    #endregion Misc

    #region CurrentDataForLoad
    /// <summary>
    /// Carries load inputs from DoFileOpen to LoadDataFromEngine, and on the reload path to
    /// engine_Completed, which swaps in the engine's columns before loading again.
    /// </summary>
    private sealed class CurrentDataForLoad
    {
      /// <summary>
      /// Replaced by the engine's columns on the reload path; read by LoadDataFromEngine.
      /// </summary>
      public MirandaList<FactColumn> AvailableCols;
      /// <summary>
      /// Name-to-column lookup for filter and grid entries; base and calculated columns share it.
      /// </summary>
      public readonly Dictionary<string, FactColumn> AvailableDictionary;
      public FactColumn CountCol;
      public readonly XmlDocument Doc;
      /// <summary>
      /// Becomes IsModified after loading; DoFileOpen passes false.
      /// </summary>
      public readonly bool EditedConnection;
      public readonly String File;
      /// <summary>
      /// Null at construction and set once the engine has been built.
      /// </summary>
      public DimEngine Engine;
      /// <summary>
      /// When true, LoadDataFromEngine does not start per-grid refresh threads.
      /// </summary>
      public bool ManualRefresh;

      public CurrentDataForLoad(string file, DimEngine engine, MirandaList<FactColumn> availableCols, FactColumn countCol,
                                XmlDocument doc, Dictionary<string, FactColumn> availableDictionary, bool editedConnection)
      {
        File = file;
        Engine = engine;
        AvailableCols = availableCols;
        CountCol = countCol;
        Doc = doc;
        AvailableDictionary = availableDictionary;
        EditedConnection = editedConnection;
      }
    }
    #endregion CurrentDataForLoad
  }
}
