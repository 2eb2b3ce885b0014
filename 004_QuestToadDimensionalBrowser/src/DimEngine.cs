/*
 * Loads a SQL query, data table or partially fetched adapter into an in-memory database and keeps
 * the resulting workbook for a dimensional browser view. The Start methods run a Do method, most
 * of them on a new thread; each Do method gets a data set from ToadSTSdbDataHandler, stores its
 * columns, and calls PrepareData. PrepareData runs the calculation tasks, registers the data set,
 * and can open the browser on the UI thread. The refresh methods flush the database buffers,
 * rebuild the data set, and update the column cache to match the new column list. Errors either go
 * to the user's notifications or are raised as ExceptionCatched events in automation mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quest.Analytics.Application;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB;
using Quest.Talsaro.ToadSTSdb;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.SimplifyWorkflow;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Generic;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.SupportBundle;
using Quest.Toad.Util;

namespace Quest.Toad.DimensionalBrowser {
  /// <summary>
  /// Every instance opens its own in-memory database in the constructor, and Dispose releases only
  /// that database's connector.
  /// </summary>
  public class DimEngine : IDisposable {
    private readonly bool _isForAutomation;
    private readonly IMDDBInterface _imdb;
    /// <summary>
    /// Thread.Start passes a single object, so the adapter and table for a partial load are bundled
    /// here.
    /// </summary>
    private class PartialParams {
      public readonly ToadDataAdapter Adapter;
      public readonly FastData.FastTable Table;
      public PartialParams(ToadDataAdapter adapter, FastData.FastTable table) {
        Adapter = adapter;
        Table = table;
      }
    }
    public event ExceptionHandler ExceptionCatched;

    public string Sql {
      get;
      set;
    }

    public string Name {
      get;
      set;
    }

    public IConnection Connection {
      get;
      set;
    }

    public Workbook Workbook {
      get;
      set;
    }

    public FactColumn CountOfRows {
      get;
      set;
    }

    /// <summary>
    /// Keys columns by ColumnCacheKey, so two columns with the same key cannot both be held.
    /// </summary>
    readonly MirandaDictionary<string, FactColumn> _availableDic=new MirandaDictionary<string, FactColumn>();

    /// <summary>
    /// The getter builds a new list on each call, so adding to or removing from the result does not
    /// change the engine's columns. The setter replaces the whole set.
    /// </summary>
    public MirandaList<FactColumn> AvailableCols {
      get {
        var ret = new MirandaList<FactColumn>();
        ret.AddRange(_availableDic.Values);
        return ret;
      }
      set {
        _availableDic.Clear();
        foreach (FactColumn column in (List<FactColumn>)value) {
          _availableDic.Add(column.ColumnCacheKey(), column);
        }
      }
    }

    /// <summary>
    /// Takes the first data set on the sheet, so it can only be used after PrepareData has added
    /// one; on an empty sheet First() throws.
    /// </summary>
    public DataSetFact CurrentDataSet {
      get {
        return Workbook.DataSheet.DataSets.Keys.First();
      }
    }
    
    public IDataParameter[] Parameters { get; set; }

    /// <summary>
    /// Opens the database in the application data directory; the overload below takes the folder
    /// from the caller.
    /// </summary>
    public DimEngine(string sql, string name, IConnection conn, bool isForAutomation=false) {
      _isForAutomation=isForAutomation;
      Sql = sql;
      Name = name;
      Connection = conn;
      _imdb=new IMDDBInterface();
      _imdb.OpenDatabase(Global.ApplicationDataDirectory);
      Workbook=new Workbook(_imdb);
      Workbook.DataSheet=new DataSheet(Workbook);
    }

    public DimEngine(string sql, string name, IConnection conn, string location, bool isForAutomation=false)
    {
      _isForAutomation=isForAutomation;
      Sql = sql;
      Name = name;
      Connection = conn;
      _imdb=new IMDDBInterface();
      _imdb.OpenDatabase(location);
      Workbook=new Workbook(_imdb);
      Workbook.DataSheet=new DataSheet(Workbook);
    }

    /// <summary>
    /// Each Start method runs its Do method on a new thread, returns at once, and the caller is not
    /// told when loading ends unless it listens to Completed, which only DoLoad raises.
    /// </summary>
    public void StartLoad(bool openDimBrowser = true) {
      Thread thr = new Thread(DoLoad);
      thr.Start(openDimBrowser);
    }

    public void StartFullLoad(FastData.FastTable table) {
      Thread thr = new Thread(DoFullLoad);
      thr.Start(table);
    }

    public void StartPartialLoad(ToadDataAdapter adapter, FastData.FastTable table)
    {
      Thread thr = new Thread(DoPartialLoad);
      thr.Start(new PartialParams(adapter, table));
    }
  
    /// <summary>
    /// Runs on the calling thread, not on a new one, and opens no browser unless asked.
    /// </summary>
    public void StartTableLoad(FastData.FastTable table, bool openDimBrowser = false)
    {
    DoTableLoad(table, openDimBrowser);
    }
    
    /// <summary>
    /// Loads only the rows the adapter has fetched so far, then always opens the browser.
    /// </summary>
    public void DoPartialLoad(object param) {
      try {
        using (new BackgroundProcess(new SimpleBackgroundTask("Loading Dimensional View"))) {

          var handler=new ToadSTSdbDataHandler();
          var dsf=handler.GetPartiallyLoadedDatasetFact(_imdb, Connection, Name, Sql, ((PartialParams)param).Adapter, ((PartialParams)param).Table,  out var availableCols);
          AvailableCols= availableCols;
          PrepareData(dsf, true);
        }
      } catch(Exception ex) {
        LogException(ex.Message, ex);
      }
    }

    /// <summary>
    /// Shows no background progress, unlike the other loads, and uses no connection or SQL, only
    /// the given table.
    /// </summary>
    public void DoTableLoad(object param, bool openDimBrowser = false) {
      try {
        {

          var table=(FastData.FastTable)param;
          var handler=new ToadSTSdbDataHandler();
          var dsf=handler.GetFullyLoadedDatasetFact(_imdb, Name, table, out var availableCols);
          AvailableCols= availableCols;
          PrepareData(dsf, openDimBrowser);
        }
      } catch(Exception ex) {
        LogException(ex.Message, ex);
      }
    }

    public void DoFullLoad(object param) {
      try {
        using (new BackgroundProcess(new SimpleBackgroundTask("Loading Dimensional View"))) {
          var table=(FastData.FastTable)param;
          var handler=new ToadSTSdbDataHandler();
          var dsf=handler.GetFullyLoadedDatasetFact(_imdb, Connection, Name, Sql, table, out var availableCols);
          AvailableCols= availableCols;
          PrepareData(dsf, true);
        }
      } catch(Exception ex) {
        LogException(ex.Message, ex);
      }
    }
    public event EventHandler Completed;

    /// <summary>
    /// The finally block raises Completed whether the load succeeds or fails.
    /// </summary>
    public void DoLoad(object openDimBrowser) {
      
      try {
          
        using (new BackgroundProcess(new SimpleBackgroundTask("Loading Dimensional View"))) {
          var handler=new ToadSTSdbDataHandler();
          var dsf=handler.GetDatasetFact(_imdb, Connection, Name, Sql, out var availableCols);
          AvailableCols = availableCols;
          PrepareData(dsf, Convert.ToBoolean(openDimBrowser));
        }

      } catch(Exception ex) {
        LogException(ex.Message, ex);
      }
      finally {
           
        OnCompleted();
      }
    }

    /// <summary>
    /// The data set must be linked to the sheet before its tasks run. The loop polls every 100 ms
    /// and pumps the calling thread's messages until all tasks are done, and only then is the data
    /// set added, selected and given its row count.
    /// </summary>
    private void  PrepareData(DataSetFact dsf, bool openDimBrowser) {
      dsf.ParentDataSheet=Workbook.DataSheet;
      var engine=new TaskRunEngine {CurrentWorkbook=Workbook};
      engine.AddTasks(dsf);
      engine.RunAll();
      Thread.Sleep(10);
      while(!engine.allTaskDone)
      {
        System.Windows.Forms.Application.DoEvents();
        Thread.Sleep(100);
      }
      dsf.OnPostRefresh();
      Workbook.DataSheet.DataSets.Add(dsf, new MirandaItemProperties {selected=true});
      CountOfRows = dsf.CountOfRows;
      CountOfRows.ParentFactName = dsf.Name;
      CountOfRows.IsCalcualtionUpdated = false;
      // Gives the data set a new view filter ID so later GetDimensionalData calls read through
      // that filter.
      dsf.objDataSourceFilter.SetViewFilterFact(Guid.NewGuid(), dsf.Name);

      if(openDimBrowser) {
        // The browser is a form, so it is created and docked on the UI thread through
        // Global.Invoke.
        Global.Invoke(() => {
          var browser=new ToadDimensionalBrowser(this);
          Global.MainForm.AddDocument(browser);
        });
      }
    }

    public bool DoRefreshLoad() {
      return DoRefreshLoad(null);
    }
    
    /// <summary>
    /// With null parameters the SQL is checked for bind variables and the user is asked for values.
    /// If the SQL has variables but no values come back, the refresh ends with "Aborted execution."
    /// and returns false. Parameters passed in are used as they are.
    /// </summary>
    public bool DoRefreshLoad(IDataParameter[] parameters)
    {
      if (Connection == null)
      {
        ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Asterisk, string.Empty, "Connection is not valid.", null, null);
        return false;
      }
      
      try {
        using (new BackgroundProcess(new SimpleBackgroundTask("Refreshing Dimensional View"))) {
          IDataParameter[] dataParameters=null;
          if(parameters == null)
          {
            var sqlParameters=SqlFunction.EvaluateParameters(Connection, Sql, false);
            if (sqlParameters.Length != 0)
            {
              dataParameters=Global.CheckForBindVariables(Connection, sqlParameters, Sql);
            }
            if(sqlParameters.Length != 0 && (dataParameters == null || dataParameters.Length == 0))
            {
              throw new InformationException(Confirmations.Yes, SystemIcons.Warning, Global.GetString("Aborted execution."));
            }
          }
          else
          {
            dataParameters = parameters;
          }

          Parameters = dataParameters;
          
          var handler = new ToadSTSdbDataHandler();
          var psDsf = CurrentDataSet as PreloadedDataSetFact;
          // Cached buffers are flushed before the data set is rebuilt from the database.
          _imdb.FlushAllCachedBuffers(psDsf);

          var resultDsf = handler.GetRefreshDatasetFact(psDsf, _imdb, Connection, Name, Sql, out var cols, dataParameters);
          AfterDatasetUpdated(resultDsf, cols);
        }
      }
      catch (InformationException ex)
      {
        Console.WriteLine(ex.Message);
        LogException(ex.Message, new InformationException(Confirmations.Yes, SystemIcons.Warning, Global.GetString("Aborted execution.")));
        return false;
      }
      catch (Exception ex)
      {
        LogException(ex.Message,
          new InformationException(MessageBoxIcon.Error,
            "Error when refreshing. Underlying sql may be invalid", ex));
        return false;
      }
      return true;
    }

    /// <summary>
    /// UpdateColumnCache must run before AvailableCols is set, because the setter clears the
    /// dictionary that the new columns are compared against.
    /// </summary>
    private void AfterDatasetUpdated(DataSetFact dsf, MirandaList<FactColumn> cols) {
      UpdateColumnCache(cols);
      AvailableCols = cols;
      dsf.ParentDataSheet = Workbook.DataSheet;
      var engine = new TaskRunEngine();
      engine.CurrentWorkbook = Workbook;
      engine.AddTasks(dsf);
      engine.RunAll();
      Thread.Sleep(10);
      while (!engine.allTaskDone) {
        System.Windows.Forms.Application.DoEvents();
        Thread.Sleep(100);
      }

      dsf.OnPostRefresh();
      CountOfRows = dsf.CountOfRows;
    }

    /// <summary>
    /// Refreshes from a new table with no connection or parameters; errors are handled the same way
    /// as in DoRefreshLoad.
    /// </summary>
    public bool DoRefreshTableLoad(FastData.FastTable table)
    {
      try
      {
        using (new BackgroundProcess(new SimpleBackgroundTask("Refreshing Dimensional View")))
        {
          var handler=new ToadSTSdbDataHandler();
          var psDsf = CurrentDataSet as PreloadedDataSetFact;
          _imdb.FlushAllCachedBuffers(psDsf);
          var resultDsf = handler.GetRefreshDatasetFact(psDsf, _imdb, Name, table, out var cols);
          AfterDatasetUpdated(resultDsf, cols);
        }
      }
      catch (InformationException ex)
      {
        Console.WriteLine(ex.Message); 
        LogException(ex.Message, new InformationException(Confirmations.Yes, SystemIcons.Warning, Global.GetString("Aborted execution.")));
        return false;
      }
      catch (Exception ex)
      {
        LogException(ex.Message, new InformationException(MessageBoxIcon.Error,"Error when refreshing. Underlying sql may be invalid", ex));
        return false;
      }
      return true;
    }

    /// <summary>
    /// In automation mode nothing is shown or logged here; the exception only reaches
    /// ExceptionCatched listeners, and is dropped if there are none.
    /// </summary>
    private void LogException(string debugMessage, Exception ex)
    {
      if (!_isForAutomation)
      {
        NotificationManager.Exception(this, ex);
        DebugLogging.Error("DimensionalViewer", debugMessage);
      }
      else
      {
        OnExceptionCatched(ex);
      }
    }

    protected virtual void OnExceptionCatched(Exception ex)
    {
      ExceptionCatched?.Invoke(this, new ExceptionEventArgs(ex));
    }
    
    /// <summary>
    /// Builds the SELECT from the given objects but takes the name and connection from the first
    /// one only. One trailing semicolon is removed, so "select 1;" becomes "select 1".
    /// </summary>
    public static void StartLoad(object sender, ITrl[] trls) {
      string name = trls[0].DisplayName();
      var sb = new System.Text.StringBuilder();
      BrowserCallbackActions.GenerateSelectStatement(sb, trls);
      var sql = sb.ToString();
      sql = sql.Trim();
      if (sql.EndsWith(";")) {
        sql = sql.Substring(0, sql.Length - 1);
      }
      Connection conn = (Connection)trls[0].Connection;
      StartLoad(sql, name, conn);
    }

    public static void StartLoad(object sender, FastData.FastTable table) {
      StartLoad(table);
    }

    /// <summary>
    /// Passes null SQL, name and connection, so this engine can load the table but DoRefreshLoad
    /// will report an invalid connection.
    /// </summary>
    public static void StartLoad(FastData.FastTable table)
    {
      DimEngine engine = new DimEngine(null, null, null);
      engine.StartTableLoad(table, true);
    }

    public static void StartLoad(string sql, string name, Connection conn) {
      DimEngine engine = new DimEngine(sql, name, conn);
      engine.StartLoad();
    }
    
    public static void StartFullLoad(string sql, string name, Connection conn, FastData.FastTable table) {
      DimEngine engine = new DimEngine(sql, name, conn);
      engine.StartFullLoad(table);
    }

    /// <summary>
    /// Uses the adapter's original SQL when it has one, and otherwise the command text of its
    /// select command.
    /// </summary>
    public static void StartPartialLoad(string name, Connection conn, FastData.FastTable table, ToadDataAdapter adapter)
    {
      var sql = !string.IsNullOrEmpty(adapter.OriginalSql) ? adapter.OriginalSql : adapter.DbDataAdapter.SelectCommand.CommandText;
      DimEngine engine = new DimEngine(sql, name, conn);
      engine.StartPartialLoad(adapter, table);
    }

    /// <summary>
    /// A table together with an adapter means a partial fetch: ContinueFetch(-1) is called before
    /// the partial load starts. SQL alone leads to a full load if a table exists, or to a plain
    /// load otherwise. Anything else shows an error. The view name is the SQL's hash code as text.
    /// </summary>
    public static void MenuLoad()
    {
      var form=new SimplifyWorkflowForm {Text = Global.GetString("Dimensional Viewer"), Title = Global.GetString("Pick a Source for Dimensional Viewer"),
        Summary = Global.GetString("Dimensional viewer datasource summary"), FinishText = Global.GetString("View")};

      using (var dlg=form)
      {
        if(dlg.ShowDialog(Global.MainForm) == DialogResult.OK)
        {
          if(dlg.CurrentTable!=null && dlg.CurrentAdapter!=null)
          {
            dlg.ContinueFetch(-1);
            StartPartialLoad(dlg.CurrentSQL.GetHashCode().ToString(), (Connection)dlg.Connection, dlg.CurrentTable, dlg.CurrentAdapter);
          }
          else if (!string.IsNullOrEmpty(dlg.CurrentSQL)) {
            if(dlg.CurrentTable!=null)
              StartFullLoad(dlg.CurrentSQL, dlg.CurrentSQL.GetHashCode().ToString(), (Connection)dlg.Connection, dlg.CurrentTable);
            else
              StartLoad(dlg.CurrentSQL, dlg.CurrentSQL.GetHashCode().ToString(), (Connection)dlg.Connection);
          } else {
            ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error, Global.GetString("Cannot view"), Global.GetString("The data source cannot be sent to dimensional viewer."), null, null);
          }
        }
    }
    }

    public FastData.FastTable GetDimensionalData(MirandaList<FactColumn> colsToFetch) {
      // Each grid refreshes on a thread of its own, and the in-memory database is not safe for calls at once: the grids
      // of a reopened view each calculated its Count of rows, and a grid whose calculation failed left the canvas.
      lock (_imdb) {
        var table = new FastData.FastTable(_imdb.GetData(colsToFetch, ResultType.Dimensional, CurrentDataSet.objDataSourceFilter.ViewFilterFact));
        return table;
      }
    }

    /// <summary>
    /// Returns the first column of each row of the unique-values result, in the order the database
    /// gives them.
    /// </summary>
    public List<object> GetUniqueData(FactColumn col) {
      var table = new FastData.FastTable(_imdb.GetData(new MirandaList<FactColumn> { col }, ResultType.UniqueValues));
      var ret = new List<object>();
      foreach(FastData.FastRow row in table) {
        ret.Add(row[0]);
      }
      return ret;
    }

    public void DoIMDBSave(string folderPath) {
      _imdb.SaveDatabase(folderPath);
    }

    public void Dispose() {
      _imdb.stsdbConnector.Dispose();
    }

    /// <summary>
    /// Compares the incoming columns with the cache by key, removing missing columns and adding new
    /// ones as clones. The result is 0 if nothing changes, -1 if only columns are removed, 1 if
    /// only columns are added, and -2 if both. For example, cache {A,B} and incoming {B,C}: A is
    /// removed, giving -1, then C is added, giving -2.
    /// </summary>
    private int UpdateColumnCache(List<FactColumn> lstFactColumn) {
      int ret = 0;
      List<FactColumn> newList = new List<FactColumn>();
      List<FactColumn> removeList = new List<FactColumn>();
      foreach (FactColumn fc in lstFactColumn) {
        String key = fc.ColumnCacheKey();
        if (!_availableDic.ContainsKey(key)) {
          newList.Add(fc);
        }
      }

      foreach (var fc in _availableDic) {
        var l = lstFactColumn.Where(v => v.ColumnCacheKey() == fc.Key);
        if (l.Any()) continue;
        removeList.Add(fc.Value);
      }

      foreach (var remove in removeList) {
        ColumnCacheRemoveColumn(remove);
        _availableDic.Remove(remove.ColumnCacheKey());
        ret = -1;
      }

      foreach (var add in newList) {
        if(_imdb!=null)
          ColumnCacheAddColumn(add);
        _availableDic[add.ColumnCacheKey()] = (FactColumn)add.Clone();
        if (ret == -1)
        {
          ret = -2;
        }

        else
        {
          ret = 1;
        }
      }
      return ret;
    }

    /// <summary>
    /// Null columns, SimpleAggregate columns and the "Count of rows" column are never put in the
    /// database column cache. ColumnCacheRemoveColumn skips the same cases.
    /// </summary>
    private void ColumnCacheAddColumn(FactColumn fc) {
      if (fc == null || fc.CalcType==CalculationTypes.SimpleAggregate || fc.FriendlyName == "Count of rows") {
        return;
      }
      _imdb.ColumnCacheAddColumn(fc);
    }

    private void ColumnCacheRemoveColumn(FactColumn fc, bool forceCachecClear=false) {
      if(fc == null || fc.CalcType==CalculationTypes.SimpleAggregate || fc.FriendlyName == "Count of rows") {
        return;
      }
      _imdb.ColumnCacheRemoveColumn(fc, forceCachecClear);
    }
    
    protected virtual void OnCompleted()
    {
      Completed?.Invoke(this, EventArgs.Empty);
    }

    public void ValidateExpressions()
    {
      _imdb.ValidateExpressions(CurrentDataSet);
    }
  }
}
