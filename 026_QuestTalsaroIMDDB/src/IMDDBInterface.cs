/*
 * Serves as the single entry point to an in-memory column store: both constructors create one
 * connector and share it with a result manager, a catalog manager and a filter manager, and almost
 * every method forwards to one of these or to the static DataAccess helpers. Query methods follow
 * a fixed path: table-type results clone the requested columns with no aggregate,
 * UpdateCalculations makes sure every calculated column has stored values, DataAccess yields raw
 * object rows, and the rows are shaped into a DataTable, a FastTable or a lazily yielded FastRow
 * stream. Calculated and value-group columns are rebuilt by reading cached source columns,
 * evaluating expressions per distinct value or per row key, and writing the results back through a
 * freshly registered column. CurentWorkbook is never assigned here, but expression building,
 * calculation, case sensitivity and the StartOfYear getter all read it, so callers must set it
 * before using those paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.DataSession;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Talsaro.IMDDB.CatalogManager;
using Quest.Talsaro.IMDDB.Expressions;
using Quest.Talsaro.IMDDB.Extensions;
using Quest.Talsaro.IMDDB.LoadManager;
using Quest.Talsaro.IMDDB.ManageFastTable;
using Quest.Talsaro.IMDDB.MDV;
using Quest.Talsaro.IMDDB.OperationManager;
using Quest.Talsaro.IMDDB.QueryManager;
using Quest.Talsaro.IMDDB.ResultManager;
using Quest.Talsaro.Logger;
namespace Quest.Talsaro.IMDDB
{
    /// <summary>
    /// Represents IMDBTable interface
    /// </summary>
    public partial class IMDDBInterface : IIMDBInterface, IComponentXML
    {       
        /// <summary>
        /// Result manager object to get results from IMDDB
        /// </summary>
        private ResultManager.ResultManager _resultManager;

        /// <summary>
        /// Catalog manager object responsible for all catalog level operations
        /// </summary>
        private CatalogManager.CatalogManager _catalogManager;

        /// <summary>
        /// database connector that will allow to perform in memory dbase read write operations
        /// </summary>
        private STSDBConnector _imdbConnector;
        /// <summary>
        /// Built in both constructors over the same connector as the other managers. Its
        /// ObjFilterClass, RemoveFilter and SelectedColumns are set through the setter methods
        /// further down, so those values carry over into every later filter call made through this
        /// instance.
        /// </summary>
        private FilterManager _filterManager;

        /// <summary>
        /// Not assigned anywhere in this class. GetDBColumn, GetExpEvaluator, EvaluateExpression,
        /// CreateCalculatedFactColumn, CalcualateColumn and the StartOfYear getter all dereference
        /// it, so it has to be set before any of those run.
        /// </summary>
        public Workbook CurentWorkbook { get; set; }

        /// <summary>
        /// Returns the same connector object the managers were built with, typed as
        /// DataStoreEngine, so outside code that uses it works on the same store and sees the same
        /// registrations.
        /// </summary>
        public DataStoreEngine stsdbConnector { get { return _imdbConnector; } }

        /// <summary>
        /// Passes straight to the connector; SaveToDisk does the same call with debug logging
        /// around it.
        /// </summary>
        public void SaveDatabase(string location)
        {
            _imdbConnector.SaveDatabase(location);
        }

        /// <summary>
        /// Passes straight to the connector; ReadFromDisk does the same call, adds logging and then
        /// suppresses the connector's finalizer.
        /// </summary>
        public void OpenDatabase(string location)
        {
            _imdbConnector.OpenDatabase(location);
        }

        /// <summary>
        /// The two accessors use different storage. The setter writes a static field on
        /// CatalogManager, which every instance in the process shares, while the getter reads the
        /// workbook's own value, so a value assigned here is not what the getter returns unless the
        /// workbook holds the same value.
        /// </summary>
        public StartOfYear StartOfYear
        {
            set
            {
                CatalogManager.CatalogManager.START_OF_YEAR = (int)value;
            }
            get
            {
                return CurentWorkbook.StartOfYear;
            }
        }

        /// <summary>
        /// Looks the column up by its store column name inside its parent dataset; the result is
        /// null when no registered column matches.
        /// </summary>
        public IMDBObject GetRegisteredDBColumn(FactColumn fc)
        {
            return GetRegisteredDBColumn(fc.IMDBColumnName, fc.ParentFactName);
        }

        /// <summary>
        /// Case sensitivity is read from the active dataset fact only when the workbook holds at
        /// least one dataset; with none it stays false, so a column created before any dataset is
        /// loaded is always case-insensitive.
        /// </summary>
        public IMDBObject GetDBColumn(FactColumn fc)
        {
            bool isCaseSensitive = false;
            //To handle co-exist functionality 
            if (CurentWorkbook.DataSheet.DataSets.Count > 0)
            {
                isCaseSensitive = CurentWorkbook.ActiveDataSetFact.EnableCaseSensitivity;
            }
            return _imdbConnector.InitDBColumn(fc, isCaseSensitive);
        }

        /// <summary>
        /// Filters the dataset's registered columns with an exact, case-sensitive string comparison
        /// and returns the first match, or null when none matches.
        /// </summary>
        public IMDBObject GetRegisteredDBColumn(string imdbColumnName, string datasetName)
        {
            return _imdbConnector.RegisteredColumns(datasetName).Where(x => x.IMDBColumnName == imdbColumnName).FirstOrDefault();
        }

        /// <summary>
        /// InitDBFact builds the store-side fact for the dataset; GetRegisteredDBFact below asks
        /// for one that is already registered. Both pass LinkColumns through unchanged.
        /// </summary>
        public IMDBFact GetDBFact(DataSetFact dsf, bool LinkColumns)
        {
            return _imdbConnector.InitDBFact(dsf, LinkColumns);
        }

        public IMDBFact GetRegisteredDBFact(DataSetFact dsf, bool LinkColumns)
        {
            return _imdbConnector.GetRegisteredFact(dsf, LinkColumns);
        }

        public IEnumerable<string> DatabaseFiles()
        {
            return _imdbConnector.DatabaseFiles;
        }
          
        //IMDDB Should use QDS method to get Refiners details
        //Hence declaring this delegate variable
        //Which will be initialized to QDS's accumate method in IMDDBProvider or QVP plugin's INITIMDD       
        public ProcessOnHubRepository QDSEvaluateMethod
        {
            get;
            set;
        }

        /// <summary>
        /// Parameterized Construtor
        /// </summary>
        /// <param name="QueryHubRepository">Method used to evaluate on the hub repository</param>
        public IMDDBInterface(ProcessOnHubRepository QueryHubRepository)    
        {
            // The connector is created first because the result, catalog and filter managers all
            // receive this same instance; creating them in another order would hand them a null
            // connector.
            _resultManager = new ResultManager.ResultManager();
            _imdbConnector = new STSDBConnector();
               
            _resultManager.ConnectionObject = _imdbConnector;
            _catalogManager = new CatalogManager.CatalogManager(_imdbConnector);
            _filterManager = new FilterManager(_imdbConnector);

            QDSEvaluateMethod = QueryHubRepository;
        }

        /// <summary>
        /// Same wiring as the constructor above but leaves QDSEvaluateMethod null, so anything that
        /// reads that delegate gets null when this constructor was used.
        /// </summary>
        public IMDDBInterface()
        {
          
            _resultManager = new ResultManager.ResultManager();
            
            _imdbConnector = new STSDBConnector();

            _resultManager.ConnectionObject = _imdbConnector;
            _catalogManager = new CatalogManager.CatalogManager(_imdbConnector);
            _filterManager = new FilterManager(_imdbConnector);
          
        }
        /// <summary>
        /// Implement Load Interface - "It loads the data in IMDDB table"
        /// </summary>
        /// <returns>returns true if data loaded successfully otherwise returns false</returns>
        public bool LoadData(DataReader reader)
        {
            // A new LoadManager is created on every call, bound to this interface and the shared
            // connector, so no per-load state is kept between calls apart from the static cancel
            // flags set in SignalDataLoadIterator.
            LoadManager.LoadManager loadManager = new LoadManager.LoadManager(this, _imdbConnector);

            return loadManager.LoadDataInIMDDB(reader);
        }

        public bool PublishServiceLoadData(DataSetFact connectionFact, FastTable factData)
        {            
            LoadManager.LoadManager loadManager = new LoadManager.LoadManager(this, _imdbConnector);
            return loadManager.PublishDataLoadInIMDDB(connectionFact, factData);
        }
        public bool LoadValidateStepData(DataReader reader)
        {
            LoadManager.LoadManager loadManager = new LoadManager.LoadManager(this, _imdbConnector);
            // The validation-step expression evaluator is built from the reader's connection fact
            // before the load call that follows, so it already exists while the data goes into the
            // store.
            ValidationStepExpressionManager.CreateExpressionEvaluator(reader.ConnectionFact, this);
            return loadManager.LoadValidateStepDataInIMDDB(reader);
        }

        public void CreateDomain(DomainColumn domainColumn)
        {
            // Builds a throwaway column from the domain definition. Enum.Parse throws
            // ArgumentException when the stored data type text does not name a DataType member.
            // Numeric domains become FMRDim columns and every other type becomes Dim.
            FactColumn fc = new FactColumn()
                                {
                                    FriendlyName = domainColumn.Properties.ColumnName,
                                    InternalName = _catalogManager.GetValidName(domainColumn.Properties.ColumnName),
                                    DataType = (DataType)Enum.Parse(typeof(DataType), domainColumn.Properties.DataType),
                                    ColumnType =domainColumn.Properties.DataType == DataType.Numeric.ToString() ? ColumnType.FMRDim:ColumnType.Dim                   
                                };

            IMDBObject iMDBObject = _imdbConnector.InitDBColumn(fc);
            // When the connector counts no registered domain columns for this object the method
            // stops here and nothing is unregistered.
            if (_imdbConnector.RegisteredDomainColumnsCount(iMDBObject)==0)
            {
                return;
            }
            // Both the new object's dataset name and each registered object's name go through
            // SafeConvert, so the comparison is made on the same converted form; the first
            // registered object sharing the dimension table and dataset is unregistered.
            string dsName = StringExtensions.SafeConvert(iMDBObject.DataSetName);
            IMDBObject regIMDBObj = _imdbConnector.RegisteredDBObjects.FirstOrDefault(o => o.dimTableName == iMDBObject.dimTableName && StringExtensions.SafeConvert(o.DataSetName)==dsName);
                       
            if(regIMDBObj !=null)
                regIMDBObj.Unregister();
        }
        
        /// <summary>
        /// Returns false as soon as two groups both match at least one of the column's distinct
        /// values, otherwise true. Values matched by earlier groups are kept in one set and each
        /// later group's matches are tested against it. Example: groups 0–10 and 5–20 over values
        /// {3, 7, 12}: the first group adds {3, 7}, the second matches {7, 12}, the shared 7 makes
        /// the result false. An empty group list, or a type other than Numeric, Date or Time,
        /// returns true.
        /// </summary>
        public bool ValidateNumericDateGroupRules(FactColumn selectedCol, List<NumericDateGroup> groups)
        {
            bool valueCheckStatus = true;
            // The cached state is recorded before GetOrAddCachedColumn adds the column, so only a
            // cache entry this method created is released at the end and an entry that existed
            // before is left as it was.
            bool wasCached = _imdbConnector.GetCachedColumn(selectedCol) != null;
            STSDBColumn stsdbcol = _imdbConnector.GetOrAddCachedColumn(selectedCol) as STSDBColumn;
            // Dim mode fills t_dimbykey_buffer, the distinct-value buffer that every group
            // condition below is evaluated against.
            stsdbcol.Cache(ColumnCacheMode.Dim);
            switch (selectedCol.DataType)
            {
                case DataType.Numeric:
                    {
                        HashSet<double?> previousGroupsNumericValues = new HashSet<double?>();

                        // A direct cast: it throws InvalidCastException if the cached object for a
                        // Numeric column is not an STSDBNumericColumn.
                        STSDBNumericColumn stsdbNumericColumn = (STSDBNumericColumn)stsdbcol;
                        for (int i = 0; i < groups.Count; i++)
                        {
                            NumericDateGroup g = groups[i];
                            
                            // The first group only seeds the set, since there is nothing earlier
                            // to overlap with.
                            if (i == 0)
                            {
                                previousGroupsNumericValues.UnionWith(g.NumericGroupConditionResult(stsdbNumericColumn.t_dimbykey_buffer));
                            }
                            else
                            {
                                // Any value in the intersection means a value would belong to two
                                // groups; the loop stops at the first such group. Without an
                                // overlap the group's matches join the set before the next group
                                // is tested.
                                List<double?> commonValues = previousGroupsNumericValues.Intersect(g.NumericGroupConditionResult(stsdbNumericColumn.t_dimbykey_buffer)).ToList();
                                if (commonValues.Count > 0)
                                {
                                    valueCheckStatus = false;
                                    break;
                                }
                                else
                                {
                                    previousGroupsNumericValues.UnionWith(g.NumericGroupConditionResult(stsdbNumericColumn.t_dimbykey_buffer));
                                }
                            }
                        }
                    }
                    break;
                case DataType.Date:
                    {
                        HashSet<DateTime?> previousGroupsDateValues = new HashSet<DateTime?>();
                        STSDBDateColumn stsdbDateColumn = (STSDBDateColumn)stsdbcol;
                        for (int i = 0; i < groups.Count; i++)
                        {
                            NumericDateGroup g = groups[i];
                            if (i == 0)
                            {
                                previousGroupsDateValues.UnionWith(g.DateGroupConditionResult(stsdbDateColumn.t_dimbykey_buffer));
                            }
                            else
                            {                                
                                var currentDateValues = g.DateGroupConditionResult(stsdbDateColumn.t_dimbykey_buffer);
                                // Overlaps gives the same answer as the non-empty intersection
                                // test in the numeric branch, without building a list.
                                if (previousGroupsDateValues.Overlaps(currentDateValues))
                                {
                                    valueCheckStatus = false;
                                    break;
                                }
                                previousGroupsDateValues.UnionWith(currentDateValues);
                            }
                        }
                    }
                    break;
                case DataType.Time:
                    {
                        HashSet<DateTime?> previousGroupsTimeValues = new HashSet<DateTime?>();
                        STSDBTimeColumn stsdbTimeColumn = (STSDBTimeColumn)stsdbcol;
                        for (int i = 0; i < groups.Count; i++)
                        {
                            NumericDateGroup g = groups[i];
                            if (i == 0)
                            {
                                previousGroupsTimeValues.UnionWith(g.DateGroupConditionResult(stsdbTimeColumn.t_dimbykey_buffer));
                            }
                            else
                            {
                                var currentTimeValues = g.DateGroupConditionResult(stsdbTimeColumn.t_dimbykey_buffer);
                                if (previousGroupsTimeValues.Overlaps(currentTimeValues))
                                {
                                    valueCheckStatus = false;
                                    break;
                                }
                                previousGroupsTimeValues.UnionWith(currentTimeValues);
                            }
                        }
                    }
                    break;
                   
            }
            // Removal runs only after the switch completes; it undoes the cache entry added at the
            // start, matching the wasCached check.
            if (!wasCached)
                ColumnCacheRemoveColumn(selectedCol);
            return valueCheckStatus;
        }

        public void CreateGroupFactColumn(ValueGroupFactColumn groupFactColumn, FactColumn sourceFactColumn)
        {
            // Rewrites the target group column from scratch: each distinct source value is mapped
            // to a group name and the source rows holding that value are written under that name.
            // Whether the source was already cached is recorded first so the finally block
            // releases only a cache entry made by this call.
            bool wasCached = _imdbConnector.GetCachedColumn(sourceFactColumn) != null;
            try
            {
                var col = GetRegisteredDBColumn(groupFactColumn);
                // Both branches end with a newly registered column opened in WriteAll mode: an
                // unregistered column is initialised, a registered one is unregistered and
                // registered again before the values are written.
                if (col == null)
                {
                    col = GetDBColumn(groupFactColumn);
                }
                else
                {
                    col.Unregister();
                }
                col.Register();
                col.Open(OpenMode.WriteAll);

                var oldScol = _imdbConnector.GetOrAddCachedColumn(sourceFactColumn);

                // A null result means the source column could not be cached yet; its calculation
                // is run first and the lookup repeated, which lets a value group be built on a
                // calculated column that has not been materialised.
                if (oldScol == null)
                {
                    UpdateCalculation(sourceFactColumn, null);
                    oldScol = _imdbConnector.GetOrAddCachedColumn(sourceFactColumn);
                }
                // KeyswFmr mode fills the key-indexed buffers read below: the string branch takes
                // t_fmrbykey_buffer for row data and t_dimbykey_buffer for the text of each key.
                oldScol.Cache(ColumnCacheMode.KeyswFmr);
                //~MDB: for string type column
                if (sourceFactColumn.DataType == DataType.String)
                {
                    var isPlacedOther = groupFactColumn.IsPlacedOtherGroup;

                    STSDBStringColumn scol = (STSDBStringColumn)oldScol;
                    
                    // One pass per distinct key. The first group whose ColumnValues list contains
                    // the value supplies the name. Example with IsPlacedOtherGroup set and group A
                    // = [x, y]: "x" goes to A, "z" matches nothing and becomes "Other", and a
                    // value "A" listed in group A keeps "A" because IsPlacedInIsOther is set when
                    // the value equals its group name.
                    foreach (var key in scol.t_fmrbykey_buffer)
                    {
                        string value = Convert.ToString(scol.t_dimbykey_buffer[key.Key]);
                        string newgroupname = value;
                        bool IsPlacedInIsOther = false;
                        foreach (var g in groupFactColumn.ColumnStringGroupsList)
                        {
                            if (g.ColumnValues.IndexOf(value) != -1)
                            {
                                newgroupname = g.GroupName;
                                if (!value.Equals(g.GroupName))
                                {
                                    IsPlacedInIsOther = false;
                                    break;
                                }
                                IsPlacedInIsOther = true;
                                break;
                            }
                        }

                        // The Other rule fires only when no group renamed the value and the value
                        // was not its own group's name, per the flag set above.
                        if (isPlacedOther && newgroupname == value && !IsPlacedInIsOther)
                        {
                            newgroupname = "Other";
                        }
                        
                        // ReadRowsFromObject turns the key's row payload into row ids on the
                        // target column, and AddDimValue records those rows under the chosen group
                        // name.
                        var rowids = (col as STSDBColumn).ReadRowsFromObject(key.Value, key.Key.ToString());
                        col.AddDimValue(newgroupname, rowids);
                    }
                }
                else if (sourceFactColumn.DataType == DataType.Numeric)//For Numeric
                {
                    // Numeric conditions cannot be matched by list lookup, so each group's
                    // condition is parsed once into an evaluator and then run against a one-row
                    // scratch table holding the current value.
                    var scol = oldScol as STSDBNumericColumn;
                    var isPlacedOther = groupFactColumn.IsPlacedOtherGroup;
                    //read datatable
                    MirandaList<FactColumn> browseData = new MirandaList<FactColumn>();
                    browseData.Add(sourceFactColumn);
                    var browseDataTable = browseData.GetTypedDataTable();                    
                    browseData.Clear();

                    Dictionary<NumericDateGroup, ExpressionEvaluator> numericConditionExpressions = new Dictionary<NumericDateGroup, ExpressionEvaluator>();

                    foreach (var dr in groupFactColumn.ColumnNumericDateGroupsList)
                    {
                        // Groups without a column are pointed at the source column; this changes
                        // the caller's group objects, not copies.
                        if (dr.GroupFactColumn == null)
                        {
                            dr.GroupFactColumn = sourceFactColumn;
                        }
                        var expression = MakeExpresion(sourceFactColumn, dr);

                        var exp = GetExpEvaluator(expression, sourceFactColumn);
                        numericConditionExpressions.Add(dr, exp);
                    }

                    // The single row is added and accepted before BeginLoadData suspends
                    // notifications and index upkeep. DefaultView[0] wraps that same row, so each
                    // value written to drNew below is what the evaluator reads through dRow.
                    DataRow drNew = browseDataTable.NewRow();
                    browseDataTable.Rows.Add(drNew);
                    browseDataTable.AcceptChanges();
                    browseDataTable.BeginLoadData();
                    var dRow = browseDataTable.DefaultView[0];

                    foreach (var key in scol.GetKeys())
                    {
                        var value = key.Key;
                        // The default name is the value's text, or "{null}" for a null key;
                        // MakeExpresion turns "{null}" in a condition into "null", which is how a
                        // group can target null values.
                        string groupname = value.HasValue ? Convert.ToString(value) : "{null}";
                        
                        // The scratch row is refilled for every group before evaluation; the first
                        // group whose condition returns exactly 1 supplies the name and ends the
                        // scan.
                        foreach (KeyValuePair<NumericDateGroup, ExpressionEvaluator> dr in numericConditionExpressions)
                        {                            
                            if (value != null)
                            {
                                drNew[sourceFactColumn.FriendlyName] = value;
                            }
                            else
                            {                                
                                drNew[sourceFactColumn.FriendlyName] = DBNull.Value;
                            }
                            var expression = MakeExpresion(sourceFactColumn, dr.Key);
                            
                            var EvalRes = Convert.ToDouble(dr.Value.EvaluateExpressionRow(expression, dRow));
                            if (EvalRes == 1)
                            {
                                groupname = dr.Key.GroupName;                                
                                break;
                            }
                        }

                        // A match is detected by the name no longer equalling the value's text. A
                        // null value keeps "{null}" because Convert.ToString of a null gives an
                        // empty string, which never equals "{null}".
                        if (isPlacedOther && groupname == Convert.ToString(value))
                        {                            
                            groupname = "Other";
                        }
                      
                        var rowids = (col as STSDBColumn).ReadRowsFromObject(key.Value, key.ToString());
                        col.AddDimValue(groupname, rowids);
                    }
                }
                else if (sourceFactColumn.DataType == DataType.Date)
                {
                    // Date groups follow the numeric pattern with three differences: conditions
                    // substitute only :COLNAME, the scratch column is typed Int64 and receives the
                    // smart-key string of the date, and a FoundGroup flag, rather than a name
                    // comparison, decides the Other case.
                    var scol = oldScol as STSDBDateColumn;
                    var isPlacedOther = groupFactColumn.IsPlacedOtherGroup;
                    
                    Dictionary<NumericDateGroup, ExpressionEvaluator> dateConditionExpressions =
                        new Dictionary<NumericDateGroup, ExpressionEvaluator>();

                    foreach (var dr in groupFactColumn.ColumnNumericDateGroupsList)
                    {
                        if (dr.GroupFactColumn == null)
                        {
                            dr.GroupFactColumn = sourceFactColumn;
                        }
                        var expression = dr.IffExpressionCondition.Replace(":COLNAME", sourceFactColumn.FriendlyName);
                        var exp = GetExpEvaluator(expression, sourceFactColumn);                                               

                        dateConditionExpressions.Add(dr, exp);
                    }
                    
                    DataTable drTypTab = new DataTable();
                    drTypTab.Columns.Add(new DataColumn(sourceFactColumn.FriendlyName, typeof(Int64)));
                    drTypTab.AcceptChanges();
                    DataRow drNew = drTypTab.NewRow();
                    drTypTab.Rows.Add(drNew);
                    drTypTab.AcceptChanges();
                    drTypTab.BeginLoadData();

                    var dRow = drTypTab.DefaultView[0];
                    
                    var FoundGroup = false;
                    foreach (var dt in scol.t_Datetime_fmrbykey_buffer)
                    {
                        var key_customDateTime = dt.Key;
                        var value = key_customDateTime.Value;

                        var rowids = (col as STSDBColumn).ReadRowsFromObject(dt.Value, dt.Key.ToString());

                        // The default name is the date in the store's display format, used as the
                        // group name when no condition matches and Other placement is off.
                        string gpname = value.toIMDDBFormat();
                        FoundGroup = false;
                        foreach (KeyValuePair<NumericDateGroup, ExpressionEvaluator> dr in dateConditionExpressions)
                        {
                            if (key_customDateTime.HasValue)
                            {
                                drNew[sourceFactColumn.FriendlyName] = value.toSmartKeyString();
                            }
                            else
                            {
                                drNew[sourceFactColumn.FriendlyName] = DBNull.Value;
                            }
                            // Evaluation passes the group's condition text together with the
                            // scratch row; a result of exactly 1 selects that group.
                            var exp1 = Convert.ToDouble(dr.Value.EvaluateExpressionRow(dr.Key.IffExpressionCondition, dRow));
                            if (exp1 == 1)
                            {
                                FoundGroup = true;
                                gpname = dr.Key.GroupName;
                                break;
                            }
                        }

                        // Unlike the numeric branch this depends only on whether any condition
                        // matched, so a group whose name equals the date text still keeps that
                        // name.
                        if (isPlacedOther && !FoundGroup)
                        {
                            gpname = "Other";
                        }
                        
                        col.AddDimValue(gpname, rowids);
                    }
                }
                else if (sourceFactColumn.DataType == DataType.Time)
                {
                    // Identical to the Date branch except that the default group name comes from
                    // GetDisplayTime instead of the date format.
                    var scol = oldScol as STSDBTimeColumn;
                    var isPlacedOther = groupFactColumn.IsPlacedOtherGroup;
                    
                    Dictionary<NumericDateGroup, ExpressionEvaluator> dateConditionExpressions =
                        new Dictionary<NumericDateGroup, ExpressionEvaluator>();

                    foreach (var dr in groupFactColumn.ColumnNumericDateGroupsList)
                    {
                        if (dr.GroupFactColumn == null)
                        {
                            dr.GroupFactColumn = sourceFactColumn;
                        }
                        var expression = dr.IffExpressionCondition.Replace(":COLNAME", sourceFactColumn.FriendlyName);
                        var exp = GetExpEvaluator(expression, sourceFactColumn);
                        
                        dateConditionExpressions.Add(dr, exp);
                    }
                    
                    DataTable drTypTab = new DataTable();
                    drTypTab.Columns.Add(new DataColumn(sourceFactColumn.FriendlyName, typeof(Int64)));
                    drTypTab.AcceptChanges();
                    DataRow drNew = drTypTab.NewRow();
                    drTypTab.Rows.Add(drNew);
                    drTypTab.AcceptChanges();
                    drTypTab.BeginLoadData();

                    var dRow = drTypTab.DefaultView[0];
                    
                    var foundGroup = false;
                    foreach (var dt in scol.t_Datetime_fmrbykey_buffer)
                    {
                        var key_customDateTime = dt.Key;
                        var value = key_customDateTime.Value;

                        var rowids = (col as STSDBColumn).ReadRowsFromObject(dt.Value, dt.Key.ToString());

                        string gpname = value.GetDisplayTime();
                        foundGroup = false;
                        foreach (KeyValuePair<NumericDateGroup, ExpressionEvaluator> dr in dateConditionExpressions)
                        {
                            if (key_customDateTime.HasValue)
                            {
                                drNew[sourceFactColumn.FriendlyName] = value.toSmartKeyString();
                            }
                            else
                            {
                                drNew[sourceFactColumn.FriendlyName] = DBNull.Value;
                            }
                            var exp1 = Convert.ToDouble(dr.Value.EvaluateExpressionRow(dr.Key.IffExpressionCondition, dRow));
                            if (exp1 == 1)
                            {
                                foundGroup = true;
                                gpname = dr.Key.GroupName;
                                break;
                            }
                        }

                        if (isPlacedOther && !foundGroup)
                        {
                            gpname = "Other";
                        }
                        
                        col.AddDimValue(gpname, rowids);
                    }
                }

                // After grouping, the source column's fmr-by-key buffer is cleared and dropped to
                // free its memory; numeric columns also empty their own buffer through
                // ClearFmrByKeyBuffer. This happens on every successful path before the target
                // column is closed.
                var scache = oldScol as STSDBColumn;//~MDB: free t_fmrbykey_buffer memory
                if (scache.t_fmrbykey_buffer != null)
                    scache.t_fmrbykey_buffer.Clear();

                scache.t_fmrbykey_buffer = null;

                var nscol = scache as STSDBNumericColumn;
                if (nscol != null)
                {
                    nscol.ClearFmrByKeyBuffer();
                }

                col.Close(true);
            }
            finally
            {
                // Runs even when grouping throws, so a cache entry added by this call is always
                // released.
                if (!wasCached)
                    ColumnCacheRemoveColumn(sourceFactColumn);
            }
        }

        private static string MakeExpresion(FactColumn sourceFactColumn, NumericDateGroup numericDateGroup)
        {
            // Example: with FriendlyName "Sales" the condition ":COLNAME = {null}" becomes "Sales
            // = null"; a condition without these markers is returned unchanged.
            return numericDateGroup.IffExpressionCondition.Replace(":COLNAME", sourceFactColumn.FriendlyName).Replace("{null}", "null");
        }
       
        private ExpressionEvaluator GetExpEvaluator(string expression,FactColumn sourceFactColumn)
        {
            // The evaluator works in dataset context, is bound to this interface and to the source
            // column's parent dataset looked up in the workbook, and parses the expression only
            // after ConvertIfConstant and Parser.AdjustExpresion have rewritten it; the returned
            // evaluator is ready for row evaluation.
            var expEval = new ExpressionEvaluator(ExpressionContext.DataSet);                  
            expEval.IMDDB = this;
            expEval.Dataset = CurentWorkbook.DataSheet.GetDataSetFactByName(sourceFactColumn.ParentFactName);
            expression = expression.ConvertIfConstant();
            expression = Parser.AdjustExpresion(expression);
           
            expEval.ParseExpression(expression);
            
            return expEval;
        }

        /// <summary>
        /// Unregister column from IMDDB
        /// </summary>
        /// <param name="factColumn"></param>
        public void UnregisterFactColumn(FactColumn factColumn)
        {
            // A null column is ignored instead of being passed to the connector.
            if (factColumn != null)
                _imdbConnector.UnregisterColumn(factColumn);
        }

        /// <summary>
        /// Unregisters all the columns of DataSetFact
        /// </summary>
        /// <param name="facttable">Name of the facttable</param>
        public void UnregisterFactOnFactDelete(DataSetFact facttable)
        {
            _imdbConnector.UnregisterFactOnFactDelete(facttable);
        }

        /// <summary>
        /// Drops snapshot table
        /// </summary>
        /// <param name="tempFacttable">name of the table to drop</param>
        public void DropSnapshotTable(string tempFacttable)
        {
            _imdbConnector.DropSnapshotTable(tempFacttable);
        }

        /// <summary>
        /// Creates Temp Hyper cube Dataset
        /// </summary>
        /// <param name="ds"></param>
        public void CreateTempDataSet(DataSetFact ds, DataTable dt)
        {
            // Each DataRow is handed over as its ItemArray, so the DataTable's column order is
            // what pairs values with OriginalFactColumns; the flat table is named after the
            // dataset's data source.
            IEnumerable<object[]> rows = dt.AsEnumerable().Select(r => r.ItemArray);          
            _imdbConnector.CreateFlatTable(ds.OriginalFactColumns, ds.DataSource.Name, rows);
        }

        #region SharedRefiners

        public void CreateTempDataSet(DataSetFact ds, FastTable dt)
        {
            _imdbConnector.CreateFlatTable(ds.OriginalFactColumns, ds.DataSource.Name, dt.GetObjectArray());
        }

        public FastTable GetSnapshotTable(string tableName)
        {
            return _imdbConnector.GetSnapshotTable(tableName);
        }

        public bool IsSnapshotTablePresent(string tableName)
        {
            uint isTable = _imdbConnector.SnapshotTableExist(tableName);
            // Any non-zero result from SnapshotTableExist counts as present.
            return isTable == 0 ? false : true;
        }

        #endregion

        public void CreateTableForColumns(MirandaList<FactColumn> factColumns, ResultType resultType, string m_readOnlyDataTableName)
        {            
            // Reads every row with no filter fact and no row-id column and stores them as a flat
            // table under the name the caller supplies.
            var rows = DataAccess.GetDataReaderQTypeAllRows(_imdbConnector, factColumns,String.Empty, false);
            _imdbConnector.CreateFlatTable(factColumns, m_readOnlyDataTableName, rows);
        }

        public FastTable GetFastTable(MirandaList<FactColumn> factColumns, ResultType resultType, string m_readOnlyDataTableName)
        {
            // Graph results are read with a leading row-id value, which the row-based
            // CreateFastTable strips; every other result type goes through GetDataRows with its
            // aggregation and calculation steps.
            if (resultType == ResultType.Graph)
            {
                var rows = DataAccess.GetDataReaderQTypeAllRows(_imdbConnector, factColumns, String.Empty, true);
                return CreateFastTable(factColumns, m_readOnlyDataTableName, rows, true);
            }
            return this.CreateFastTable(factColumns, resultType, m_readOnlyDataTableName);
        }

        /// <summary>
        /// This method return raw data from database
        /// </summary>
        /// <param name="factColumns"></param>
        /// <param name="resultType"></param>
        /// <returns></returns>
        public IEnumerable<object[]> GetIMDBData( MirandaList<FactColumn> factColumns, ResultType resultType)
        {            
            // Unfiltered read of all rows without the row-id column; the other overload lets the
            // caller pick a view filter fact and whether row ids are included.
            return DataAccess.GetDataReaderQTypeAllRows(_imdbConnector, factColumns,String.Empty, false);
        }

        /// <summary>
        /// This method return raw data from database
        /// </summary>
        /// <param name="factColumns"></param>
        /// <param name="resultType"></param>
        /// <returns></returns>
        public IEnumerable<object[]> GetIMDBData( MirandaList<FactColumn> factColumns, ResultType resultType, string viewFilterFactName,bool getRowId)
        {
           
                return DataAccess.GetDataReaderQTypeAllRows(_imdbConnector, factColumns, viewFilterFactName, getRowId);
        }

        private FastTable CreateFastTable( MirandaList<FactColumn> factColumns, string flatTableName, IEnumerable<object[]> dtValues, bool isRowIDColumnPresent)
        {
            // Date and Time columns become DateTime, Numeric becomes double and all others string.
            // With isRowIDColumnPresent the first element of each row is dropped, e.g. {17,
            // "East", 4.5} is stored as {"East", 4.5}, so the remaining values line up with the
            // declared columns.
            FastTable fastTable = new FastTable();
            fastTable.TableName = flatTableName.ToUpper();
            foreach (FactColumn fc in factColumns)
            {
                if (fc.DataType == DataType.Date || fc.DataType == DataType.Time)
                {
                    fastTable.Columns.Add(fc.FriendlyName, typeof(System.DateTime));
                }
                else if (fc.DataType == DataType.Numeric)
                {
                    fastTable.Columns.Add(fc.FriendlyName, typeof(double));
                }
                else
                {
                    fastTable.Columns.Add(fc.FriendlyName, typeof(string));
                }
            }

            fastTable.BeginLoadData();
            foreach (object[] items in dtValues)
            {
                if (isRowIDColumnPresent)
                {
                    fastTable.Rows.Add(items.Skip(1).ToArray());
                }
                else
                {
                    fastTable.Rows.Add(items);
                }
            }
            fastTable.AcceptChanges();
            fastTable.EndLoadData();
            return fastTable;            
        }

        private FastTable CreateFastTable(MirandaList<FactColumn> factColumns, ResultType resType, string flatTableName)
        {
            // Column types follow the row-based overload, except that CountOfNulls and
            // CountOfNonNulls columns of any type are typed double because they hold counts. Each
            // row is cloned because GetDataRows yields the same FastRow instance every time;
            // without the copy every stored row would end up holding the last values.
            FastTable fastTable = new FastTable();
            fastTable.TableName = flatTableName.ToUpper();
            foreach (FactColumn fc in factColumns)
            {
                if (fc.DataType == DataType.Date || fc.DataType == DataType.Time)
                {
                    if (fc.Aggregate == AggregateType.CountOfNonNulls || fc.Aggregate == AggregateType.CountOfNulls)
                    {
                        fastTable.Columns.Add(fc.FriendlyName, typeof(double));
                    }
                    else
                    {
                        fastTable.Columns.Add(fc.FriendlyName, typeof(System.DateTime));
                    }
                }
                else if (fc.DataType == DataType.Numeric)
                {
                    fastTable.Columns.Add(fc.FriendlyName, typeof(double));
                }
                else if ( (fc.Aggregate == AggregateType.CountOfNonNulls || fc.Aggregate == AggregateType.CountOfNulls))                    
                {
                    fastTable.Columns.Add(fc.FriendlyName, typeof(double));
                }
                else
                {
                    fastTable.Columns.Add(fc.FriendlyName, typeof(string));
                }
            }

            fastTable.BeginLoadData();
            foreach (FastRow row in GetDataRows(factColumns, resType, flatTableName))
            {
                fastTable.AddRow(((object[])row.ItemArray).Clone() as object[]);
            }

            fastTable.AcceptChanges();
            fastTable.EndLoadData();
            
            return fastTable;            
        }
        public bool IsDimTablePresent(FactColumn fc)
        {
            // Resolves the column's dimension table name through InitDBColumn and asks whether
            // that table exists; the FMR check below does the same with the fmr table name.
            return _imdbConnector.IsDimTablePresent(_imdbConnector.InitDBColumn(fc).dimTableName);
        }
        public bool IsFMRTablePresent(FactColumn fc)
        {
            return _imdbConnector.IsFactTablePresent(_imdbConnector.InitDBColumn(fc).fmrTableName);
        }
        public bool IsViewFactTablePresent(string ViewFactName)
        {
            return _imdbConnector.IsViewTablePresent(ViewFactName);
        }
        /// <summary>
        /// Method to Get Facttable's Data
        /// </summary>
        /// <param name="datasetFact"></param>
        /// <returns></returns>
        public DataTable GetFactData(DataSetFact datasetFact)
        {
            // Uses the dataset's own fact column list, excluding OTHER-typed columns.
            return this.GetFactData(datasetFact, true);
        }

        public DataTable GetFactData(DataSetFact datasetFact, bool useDatasetFactColumns)
        {
            MirandaList<FactColumn> factColumns = new MirandaList<FactColumn>();

            // One source or the other: the dataset's fact columns without the OTHER type, or the
            // configured column list as it stands.
            if (useDatasetFactColumns)
            {
                //add columns without datatype as other type columns are not administered and cause Exception
                foreach (FactColumn factColumn in datasetFact.FactColumns)
                {
                    //Exclude only Other type to get correct visible columns count
                    //Since other type of columns only will be hidden
                    if (factColumn.DataType != DataType.OTHER)
                        factColumns.Add(factColumn);
                }

            }
            else
            {
                factColumns.AddRange(datasetFact.FactColumnsConfigured);
            }

            //~MDB: 15-Jun-11 (to resolve empty column problem)
            //Update Calculations of Calc Cols and Bins of STSDBTables 

            UpdateCalculations(factColumns, null);

            // Reads all rows of the columns after their calculations are brought up to date.
            var rows = DataAccess.GetDataQTypeAllRows(_imdbConnector, factColumns, null, -1);

            // The table built from the column aliases is emptied first, then filled so that
            // element 0 of each reader row goes to column 0 and the next factColumns.Count
            // elements follow; both the rows and the table therefore carry one leading column
            // ahead of the fact columns.
            var dt = factColumns.GetDataTableUsingDBAlias(true, false);
            dt.Rows.Clear();

            foreach (var row in rows)
            {
                var drNew = dt.NewRow();
                drNew[0] = row[0];
                for (int i = 1; i <= factColumns.Count; i++)
                {
                    drNew[i] = row[i];
                }
                dt.Rows.Add(drNew);
            }
            
            //otherwise mandatory column DateTypeFormat and ReferenceDate will be missing provided the same factColumns will be used to display all columns in browse tab
            DataAccess.RenameColumnsForTab(dt, factColumns);

            return dt;
        }

        /// <summary>
        /// Get the data for the Sent to Excel, Publish
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="filterFactName"></param>
        /// <returns></returns>
        public DataTable GetDataForSendTo(MirandaList<FactColumn> columns, ResultType resultType, String filterFactName)
        {     
            // Table results use clones with Aggregate set to None, so raw rows come back and the
            // caller's columns keep their aggregates; other result types use the caller's list
            // directly. An empty column list returns an empty DataTable before any calculation
            // runs.
            var factColumns=new MirandaList<FactColumn>();

            if (resultType == ResultType.Table)
            {
                foreach (var fc in columns)
                {
                    var newFc = (FactColumn)fc.Clone();
                    newFc.Aggregate = AggregateType.None;
                    factColumns.Add(newFc);
                }

            }
            else
            {
                factColumns = columns;                
            }

            if (columns.Count == 0)
            {
                return new DataTable();
            }

            UpdateCalculations(factColumns, filterFactName);
           
            var rows = DataAccess.GetAppropritateDataReader(_imdbConnector, factColumns, filterFactName, resultType);
           
            // The last argument is true only for Graph results, the same choice made in GetData
            // and GetFastDataTable.
            return DataAccess.GetDataTableFromReaderForSendTo(rows, factColumns, resultType == ResultType.Graph ? true : false);
        }
        
        /// <summary>
        /// Get the Data for the specified columns of the dataset
        /// </summary>
        /// <param name="viewfactColumns"></param>
        /// <param name="filterFactName"></param>
        /// <returns></returns>
        public DataTable GetData(MirandaList<FactColumn> viewfactColumns, ResultType resultType, String filterFactName = "")
        {
            // Same cloning rule as GetDataForSendTo, but here the empty check comes after
            // UpdateCalculations; cloning keeps the count, so the result is the same empty
            // DataTable.
            var factColumns=new MirandaList<FactColumn>();

            if (resultType == ResultType.Table)
            {
                foreach (var fc in viewfactColumns)
                {
                    var newFc = (FactColumn)fc.Clone();
                    newFc.Aggregate = AggregateType.None;
                    factColumns.Add(newFc);
                }

            }
            else
            {
                factColumns = viewfactColumns;                
            }

            UpdateCalculations(factColumns, filterFactName);

            if (factColumns.Count == 0)
            {
                return new DataTable();
            }

            var rows = DataAccess.GetAppropritateDataReader(_imdbConnector, factColumns, filterFactName, resultType);
           
            return DataAccess.GetDataTableFromReader(rows, factColumns, false, resultType == ResultType.Graph ? true : false);
        }
     
        public DataTable GetData(MirandaList<FactColumn> viewfactColumns, ResultType resultType, Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings)
        {
            
            // Multi-dataset variant: calculations run per dataset with each dataset's own filter
            // fact, and the rows always come from an inner join.
            if(viewfactColumns.Count==0)
            {
                return new DataTable();
            }

            MirandaList<FactColumn> cols = new MirandaList<FactColumn>();
            viewfactColumns.ForEach(f => cols.Add(f.Clone() as FactColumn));
            
            UpdateCalculations(viewfactColumns, filterFacts, joinSettings);
            // The query plan decides the Graph handling below: it applies only when the result is
            // a Graph and the plan is a single-dataset query.
            var queryType = DataAccess.GetQueryPlanMDV(viewfactColumns, resultType, joinSettings);

            var rows = DataAccess.GetAppropritateDataReader(_imdbConnector, viewfactColumns, filterFacts, joinSettings,
                                                            JoinType.InnerJoin, resultType);

            return DataAccess.GetDataTableFromReader(rows, viewfactColumns, true,
                                          resultType == ResultType.Graph && queryType == DataAccessQueryType.SingleDSQuery);
        }

        public FastTable GetFastDataTable(MirandaList<FactColumn> viewfactColumns, ResultType resultType, String filterFactName)
        {
            // FastTable counterpart of GetData with a single filter fact; aggregates are cleared
            // on clones for table results only.
            var factColumns = new MirandaList<FactColumn>();

            if (resultType == ResultType.Table)
            {
                foreach (var fc in viewfactColumns)
                {
                    var newFc = (FactColumn)fc.Clone();
                    newFc.Aggregate = AggregateType.None;
                    factColumns.Add(newFc);
                }

            }
            else
            {
                factColumns = viewfactColumns;
            }

            UpdateCalculations(factColumns, filterFactName);

            if (factColumns.Count == 0)
            {
                return new FastTable();
            }

            var rows = DataAccess.GetAppropritateDataReader(_imdbConnector, factColumns, filterFactName, resultType);
            
            return DataAccess.GetFastTableFromReader(rows, factColumns, false, resultType == ResultType.Graph ? true : false);
        }

        /// <summary>
        /// This method will be used for the MDV
        /// </summary>
        /// <param name="viewfactColumns">Columns for the </param>
        /// <param name="resultType"></param>
        /// <param name="filterFacts"></param>
        /// <param name="joinSettings"></param>
        /// <returns></returns>
        public FastTable GetFastDataTable(MirandaList<FactColumn> viewfactColumns, ResultType resultType, Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings, JoinType joinType)
        {
            #region if no datset are associated with the sessiondatasets
            // Multi-dataset FastTable read that, unlike the DataTable overload, lets the caller
            // choose the join type.
            if (viewfactColumns.Count == 0)
            {
                return new FastTable();
            }
            #endregion

            UpdateCalculations(viewfactColumns, filterFacts, joinSettings);
            var queryType = DataAccess.GetQueryPlanMDV(viewfactColumns, resultType, joinSettings);

            var rows = DataAccess.GetAppropritateDataReader(_imdbConnector, viewfactColumns, filterFacts, joinSettings,
                                                            joinType, resultType);
            return DataAccess.GetFastTableFromReader(rows, viewfactColumns, true,
                                                     resultType == ResultType.Graph && queryType == DataAccessQueryType.SingleDSQuery);
        }
               

        /// <summary>
        /// Get the Data for the specified columns of the dataset
        /// </summary>
        /// <param name="viewfactColumns"></param>
        /// <param name="filterFactName"></param>
        /// <returns></returns>
        public IEnumerable<FastRow> GetDataRows(MirandaList<FactColumn> viewfactColumns, ResultType resultType, String filterFactName)
        {
            // An iterator, so nothing here, UpdateCalculations included, runs until the caller
            // starts enumerating. One FastRow is reused and overwritten for every result row, so a
            // consumer that keeps rows must copy each one, as the aggregated CreateFastTable does.
            var factColumns=new MirandaList<FactColumn>();

            if (resultType == ResultType.Table)
            {
                foreach (var fc in viewfactColumns)
                {
                    var newFc = (FactColumn)fc.Clone();
                    newFc.Aggregate = AggregateType.None;
                    factColumns.Add(newFc);
                }

            }
            else
            {
                factColumns = viewfactColumns;
            }
            
            UpdateCalculations(factColumns, filterFactName);

            if (factColumns.Count == 0)
            {
                yield break;
            }
            
            var rows = DataAccess.GetAppropritateDataReader(_imdbConnector, factColumns, filterFactName, resultType);
            
            // The first argument is true for every result type except Graph; values are copied by
            // position for as many columns as the built table has.
            var ft = factColumns.GetFastTableUsingDBAlias(resultType != ResultType.Graph, false);
                    
            FastRow fr = ft.AddRowEmpty();
            foreach (var row in rows)
            {
                for (int i = 0; i < ft.Columns.Count; i++)
                {
                    fr[i] = row[i];
                }
                yield return fr;
            }
        }

        public IEnumerable<FastRow> GetDataRowsForLargeData(MirandaList<FactColumn> viewfactColumns, ResultType resultType, String filterFactName)
        {
            // Same flow as GetDataRows but the rows come from DataAccess.GetDataRowsForLargeData
            // and the table shape is always built with the first argument true. The yielded
            // FastRow is reused here as well.
            var factColumns = new MirandaList<FactColumn>();

            if (resultType == ResultType.Table)
            {
                foreach (var fc in viewfactColumns)
                {
                    var newFc = (FactColumn)fc.Clone();
                    newFc.Aggregate = AggregateType.None;
                    factColumns.Add(newFc);
                }

            }
            else
            {
                factColumns = viewfactColumns;
            }

            UpdateCalculations(factColumns, filterFactName);

            if (factColumns.Count == 0)
            {
                yield break;
            }

            var rows = DataAccess.GetDataRowsForLargeData(_imdbConnector, factColumns, filterFactName, resultType);

            var ft = factColumns.GetFastTableUsingDBAlias(true, false);

            FastRow fr = ft.AddRowEmpty();
            foreach (var row in rows)
            {
                for (int i = 0; i < ft.Columns.Count; i++)
                {
                    fr[i] = row[i];
                }
                yield return fr;
            }
        }
 
        /// <summary>
        /// This method will be used for the MDV
        /// </summary>
        /// <param name="viewfactColumns"></param>
        /// <param name="resultType"></param>
        /// <param name="filterFacts"></param>
        /// <param name="joinSettings"></param>
        /// <returns></returns>
        public IEnumerable<FastRow> GetDataRows(MirandaList<FactColumn> viewfactColumns, ResultType resultType, Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings,JoinType joinType)
        {
            #region if no datset are associated with the sessiondatasets
            // Multi-dataset row stream; it yields nothing for an empty column list and, like the
            // other iterators, overwrites one FastRow per result row.
            if (viewfactColumns.Count == 0)
            {
                yield break;
            }
            #endregion

            UpdateCalculations(viewfactColumns, filterFacts, joinSettings);
            var queryType = DataAccess.GetQueryPlanMDV(viewfactColumns, resultType, joinSettings);

            var rows = DataAccess.GetAppropritateDataReader(_imdbConnector, viewfactColumns, filterFacts, joinSettings,
                                                            joinType, resultType);

            // The first argument is false only for a single-dataset Graph query, mirroring the
            // Graph test used by GetFastDataTable.
            var ft = viewfactColumns.GetFastTableUsingDBAlias(!(resultType == ResultType.Graph && queryType == DataAccessQueryType.SingleDSQuery), true);
           
            FastRow fr = ft.AddRowEmpty();
            foreach (var row in rows)
            {
                for (int i = 0; i < ft.Columns.Count; i++)
                {
                    fr[i] = row[i];
                }
                yield return fr;
            }
        }

        /// <summary>
        /// Get in memory distinct values
        /// </summary>
        public int GetDistinctValuesCount(FactColumn factColumn, List<DataSetFact> DataSet)
        {
            return _resultManager.GetDistinctValuesCount(factColumn, DataSet);
        }

        /// <summary>
        /// Get in memory max data length
        /// </summary>
        public Dictionary<string, int> GetMaxDataLength(MirandaList<FactColumn> factColumns, ViewJoinCollection joinSettings)
        {
            return _resultManager.GetMaxDataLength(factColumns, joinSettings);
        }

        /// <summary>
        /// Get the Max Value of the Long Column
        /// </summary>
        /// <param name="fc"></param>
        /// <returns></returns>
        public long GetMaxDataLength(FactColumn fc)
        {
            // Caches the column (strings in KeyswFmr mode, other types in KeyswFmr_KeyswEmptyFmr)
            // and returns the number of entries in t_existing_fmrbyrow_buffer; 0 comes back when
            // the cached object is not an STSDBColumn.
            var col = _imdbConnector.GetOrAddCachedColumn(fc) as STSDBColumn;
            if (col != null)
            {
                col.Cache(col.DataType == DataType.String ? ColumnCacheMode.KeyswFmr : ColumnCacheMode.KeyswFmr_KeyswEmptyFmr);
                return col.t_existing_fmrbyrow_buffer.Count;
            }
            
            return 0;
        }
        
        /// <summary>
        /// Get in memory boundary values
        /// </summary>
        public List<string> GetBoundaryFactData(FactColumn fc, List<DataSetFact> DsNames)
        {
            // A null column gives an empty list without calling the result manager; otherwise its
            // calculation is refreshed first so a calculated column has values to read.
            var boundary = new List<string>();
            var MFC = new MirandaList<FactColumn>();
            MFC.Add(fc);
            if (fc != null)
            {
                UpdateCalculations(MFC, null);
                boundary = _resultManager.GetBoundaryFactData(fc, DsNames);
            }
            return boundary;
        }

        /// <summary>
        /// Fetches the distinct values of the column from the dimension table
        /// </summary>
        public DataTable GetDistinctValues(FactColumn factColumn, List<DataSetFact> DsNames)
        {
            // Brings a calculated column up to date before its distinct values are read from the
            // result manager.
            MirandaList<FactColumn> factcol = new MirandaList<FactColumn>();
            factcol.Add(factColumn);
            UpdateCalculations(factcol, null);
            return _resultManager.GetDistinctValues(factColumn, DsNames);            
        }

        public List<string> getDistinctStringValues(FactColumn objFactColumn)
        {
            // Passes an empty dataset list and stops collecting at 100000 values; null cells
            // become empty strings through Convert.ToString.
            List<DataSetFact> DsNames = new List<DataSetFact>();
            List<string> distinctStrValues = new List<string>();
            DataTable distinctDailyValues = GetDistinctValues(objFactColumn, DsNames);
            foreach (DataRow row in distinctDailyValues.Rows)
            {
                string colValue = Convert.ToString(row[0]);
                distinctStrValues.Add(colValue);
                if (distinctStrValues.Count == 100000)
                    break;
            }
            return distinctStrValues;
        }
        public List<string> GetSharedDimValuesByFilter(FactColumn FilteringFc, FactColumn filterDSFSharedFc, FactColumn otherDSFsharedFc, string filterfactTable)
        {
            // Values from the filter manager are turned into strings with ToString before being
            // returned.
            var dimValues = _filterManager.GetSharedDimValuesByFilter(FilteringFc, filterDSFSharedFc, otherDSFsharedFc, filterfactTable);
            return new List<string>(dimValues.Select(o => o.ToString()));
        }

        private void UpdateCalculations(MirandaList<FactColumn> viewfactColumns, Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings)
        {
            // Splits the columns by dataset and refreshes each group with that dataset's own
            // filter fact. filterFacts must hold a key for every dataset in the split, or the
            // indexer throws KeyNotFoundException.
            var datasets = DataAccess.GetRequiredDatasets(viewfactColumns, joinSettings);
            var colSplit = DataAccess.SplitColumnsOverDataset(datasets, viewfactColumns, joinSettings);

            foreach (var v in colSplit)
            {
                var mlist = new MirandaList<FactColumn>();
                v.Value.Select(c => c.Key).ToList().ForEach(c => mlist.Add(c));
                UpdateCalculations(mlist, filterFacts[v.Key]);
            }
        }

        public void SaveToDisk(String location)
        {
            MirandaLogger.LogDebug("LoadManager.SaveToDisk() [Start]");
            _imdbConnector.SaveDatabase(location);
            MirandaLogger.LogDebug("LoadManager.SaveToDisk() [End]");
        }
        public void ReadFromDisk(String location)
        {
            MirandaLogger.LogDebug("LoadManager.ReadFromDisk() [Start]");
            _imdbConnector.OpenDatabase(location);
            MirandaLogger.LogDebug("LoadManager.ReadFromDisk() [End]");
            // The connector is removed from the finalization queue after opening, so the runtime
            // will not run its finalizer; ReleaseConnection can still dispose it explicitly.
            GC.SuppressFinalize(_imdbConnector);
        }

        public XmlElement GetXml(XmlDocument xDoc)
        {
            // Catalog state alone is written and read as XML; Load below restores it through the
            // same catalog manager.
            return _catalogManager.GetXml(xDoc);
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            _catalogManager.Load(objXmlEleComponent);
        }

        public void ReleaseConnection()
        {
            // Disposes the connector that the result, catalog and filter managers all hold.
            _imdbConnector.Dispose();
        }

        public void PerformDimValEdit(FactColumn selectedCol, object oldValue, object newValue, HashSet<uint> rowIds, bool CaseSensitive)
        {
            // Case sensitivity is applied only to string columns before the value edit runs for
            // the given row ids.
            var imddbcol = _imdbConnector.InitDBColumn(selectedCol);

            if (imddbcol.DataType == DataType.String)
            {
                (imddbcol as STSDBStringColumn).EnableCaseSensitivity = CaseSensitive;
            }

            imddbcol.EditDimValue(oldValue, newValue, rowIds);
        }

        public HashSet<uint> GetFactRowId(string ViewFilterFact)
        {
            // Returns null when the view table does not exist; otherwise the row ids are copied
            // into a new set, so duplicates collapse and the caller's set is independent of the
            // store.
            if (_imdbConnector.IsViewTablePresent(ViewFilterFact))
            {
                HashSet<uint> rowsData = new HashSet<uint>();
                _imdbConnector.GetFilterFact(ViewFilterFact).ToList().ForEach(f => rowsData.Add(f));
                return rowsData;
            }
            
            return null;
        }
        public void DeleteRowsByFilterFact(string strDatasetName, HashSet<uint> filterFact)
        {
            // Passes true for keepRowIds.
            DeleteRowsByFilterFact(strDatasetName, filterFact, true);
        }
        public void DeleteRowsByFilterFact(string strDatasetName, HashSet<uint> filterFact,bool keepRowIds)
        {            
            // Every registered object whose dataset name exactly matches the given name has the
            // listed rows removed, so all columns of the dataset lose the same rows.
            IEnumerable<IMDBObject> mRegisteredDBObjectCriteria = from v in _imdbConnector.mRegisteredDBObjects
                                                                  where v.DataSetName == strDatasetName
                                                                  select v;
                       
           foreach (IMDBObject iMDBObject in mRegisteredDBObjectCriteria)
           {               
               iMDBObject.RemoveFMRRowsByRowIDs(filterFact,keepRowIds);
           }
        }
        public void UpdateViewFFTableOnRowDelete(string viewFF, HashSet<uint> rowIds)
        {
            _imdbConnector.UpdateViewFFTableOnRowDelete(viewFF, rowIds);
        }

        public bool CheckIfRowIdsExistsForStringAndDate(HashSet<uint> rowIds, FactColumn fc)
        {
            return _imdbConnector.CheckIfRowIdsExistsForStringAndDate(rowIds,fc);
        }

        public bool CheckIfRowIdsExistsForNumeric(HashSet<uint> rowIds, FactColumn fc)
        {
            return _imdbConnector.CheckIfRowIdsExistsForNumeric(rowIds,fc);
        }

        public List<string> GetAllVFFNameByDatasetName(string datasetFactName)
        {
            return _imdbConnector.GetAllVFFNameByDatasetName(datasetFactName);
        }

        public void SetObjClassFilter(Filter objClass)
        {
            // The three setters below store filter state on the shared filter manager, where later
            // filter calls read it.
            _filterManager.ObjFilterClass = objClass;
        }

        public void SetFilterRemoveState(bool Remove)
        {
            _filterManager.RemoveFilter = Remove;
        }

        public void SelectedColumns(MirandaList<FactColumn> factColumns)
        {
            _filterManager.SelectedColumns = factColumns;        
        }

        public void CreateFilterFactTableCopy(Filter oldFilter, Filter newFilter)
        {
            // For each entry in the old filter, the new filter must hold the same key, or the
            // indexer throws KeyNotFoundException. Column, shared and view filter facts are all
            // copied.
            foreach (var pair in oldFilter.ColumnFilterFacts)
            {
                    var oldCFF = pair.Value;
                    var newCFF = newFilter.ColumnFilterFacts[pair.Key];

                    _filterManager.CreateFilterFactTableCopy(oldCFF, newCFF);
            }

            foreach (var pair in oldFilter.SharedFilterFacts)
            {
                var oldSCFF = pair.Value;
                var newSCFF = newFilter.SharedFilterFacts[pair.Key];

                _filterManager.CreateFilterFactTableCopy(oldSCFF, newSCFF);
            }

            _filterManager.CreateFilterFactTableCopy(oldFilter.ViewFilterFact, newFilter.ViewFilterFact);
        }

        public void GetActiveFilterFact(FactColumn factColumn, string stringOperator, List<string> selectedValues, List<string> expressionValues, List<string> aggregationValues, ValueSelectionType valueType)
        {           
            // Columns with a valid expression are recalculated without a filter fact first. Event
            // subscriptions are then cleared for the whole filter build and restored in the
            // finally block, even when the build throws.
            if (factColumn.hasValidExpression)
            {
                UpdateCalculations(new MirandaList<FactColumn>() { factColumn },"");
            }

            factColumn.ClearAllEvents();

            try
            {                
                var exprEvalList = new List<string>();
                // Each expression value is resolved through GlobalVariableEvaluator before
                // reaching the filter manager.
                expressionValues.ForEach(f => exprEvalList.Add(GlobalVariableEvaluator.EvaluatedValue(f, this)));

                _filterManager.GetActiveFilterFact(factColumn, stringOperator, selectedValues, exprEvalList, aggregationValues, valueType);            }
            finally
            {
                factColumn.SubcribeAllEvents();
            }
        }
        
        private FactColumn FindColumnByName(MirandaList<FactColumn> fcList,string keyName)
        {
            //In case there was no filter for all factcols text was extra space included and ToUpperAssert Failed. Now Handled here
            keyName=keyName.Trim().ToUpper();  
        
            FactColumn factColumn=null;
            // Because && binds tighter than ||, the date test is one alternative among three: Date
            // or Time columns match on DateInternalName, any column matches on InternalName, and
            // any column matches on InternalName_AGGREGATE_VALUE, e.g. SALES with Sum gives
            // "SALES_SUM_VALUE". The first match is returned, or null.
            var fcCol = from F in fcList.Cast<FactColumn>()
                        where (F.DataType == DataType.Time || F.DataType == DataType.Date) && F.DateInternalName.ToUpper()==keyName ||
                        F.InternalName.ToUpper() == keyName || F.InternalName.ToUpper() + "_" + F.Aggregate.ToString().ToUpper() + "_" + DateOptionView.Value.ToString().ToUpper()==keyName 
                       select F;

            if (fcCol.Count() > 0)
            {
                factColumn = fcCol.First();
            }
            return factColumn;
        }

        public HashSet<uint> FetchFilterFact(MirandaList<FactColumn> factColumns, Filter FilterClass)
        {
            // Row ids are combined across filtered columns by intersection: the first matched
            // column seeds the set and each later one narrows it. Example: {1,2,3} then {2,3,4}
            // leaves {2,3}. Keys with no matching column are skipped; if none match, an empty set
            // goes to the second pass.
            HashSet<uint> secondPassFilterFact = new HashSet<uint>();
            bool isFilterFactSeeded = false;
            
            for (int i = 0; i < FilterClass.FilterValue.Count; i++)
            {
                var FilterColValue = FilterClass.FilterValue.ElementAt(i);
                var factColumn = FindColumnByName(factColumns, FilterColValue.Key);
              
                if (factColumn != null)
                {
                    string stringOperator = "IN";
                    // A first IncludeExclude entry of "TRUE", in any letter case, switches the
                    // operator to NOT IN; otherwise the filter is IN.
                    if (FilterClass.IncludeExclude.ContainsKey(FilterColValue.Key) && FilterClass.IncludeExclude[FilterColValue.Key][0].ToUpper() == "TRUE")
                        stringOperator = "NOT IN";
                    ValueSelectionType valueType=ValueSelectionType.GridSelection;
                    if (FilterClass.FilterValueSelectionType.ContainsKey(FilterColValue.Key))
                    {
                        valueType = FilterClass.FilterValueSelectionType[FilterColValue.Key];
                    }

                    // AggregationValue must contain the same key, or the indexer throws.
                    var filteredFact = _filterManager.FetchFilterFact(factColumn, stringOperator, FilterColValue.Value.ToList(), GetEvaluatedExp(FilterClass,factColumn), FilterClass.AggregationValue[FilterColValue.Key],valueType);
                    if (!isFilterFactSeeded)
                    {
                        secondPassFilterFact.UnionWith(filteredFact);  
                        isFilterFactSeeded = true;
                    }
                    else
                        secondPassFilterFact.IntersectWith(filteredFact);
                }
            }
          
            // The combined set is passed through the filter manager's second pass before being
            // returned.
            secondPassFilterFact = _filterManager.GetSecondPassFilterFact(secondPassFilterFact);

            return secondPassFilterFact;
        }

        public List<string> GetEvaluatedExp(Filter FilterClass,FactColumn FilteringFactCol)
        {
            // Turns each stored filter expression for this column into final text. Expression
            // entries have their operands evaluated, GlobalVariable entries are resolved and, for
            // between ranges, re-evaluated, and other entries are kept as written, with string
            // columns re-tokenised. An unfiltered column returns an empty list.
            List<string> listOfExps = new List<string>();
            if (FilterClass.ExpressionValue.ContainsKey(FilteringFactCol.FilterKeyName()))
            {
                var filterColValuesDictionary = FilterClass.ExpressionValue[FilteringFactCol.FilterKeyName()].ExpressionList;
                foreach (var kvPair in filterColValuesDictionary)
                {
                    string eval_exp = string.Empty;
                    if (kvPair.Value == Quest.Analytics.Model.Enums.ExpressionType.Expression)
                    {
                        if (FilteringFactCol.FilterDataType != DataType.String)
                        {
                            // Tokens are read by position: 0 and 1 are the leading part and
                            // operator, 2 the first operand and 3 the second operand of a BETWEEN.
                            // The literal "All" skips evaluation.
                            List<string> expParts = kvPair.Key.numericAndDateExpressionTokens();
                            if (kvPair.Key.ToString() != "All")
                            {
                                if (expParts[2] != null)
                                {
                                    expParts[2] = EvaluateExpression(expParts[2], FilteringFactCol, FilterClass);
                                }
                                // A BETWEEN is rebuilt as "p0 p1 p2 and p3" with both operands
                                // evaluated.
                                if (expParts[1].ToUpper().Contains("BETWEEN"))
                                {
                                    expParts[3] = EvaluateExpression(expParts[3], FilteringFactCol, FilterClass);
                                    
                                    eval_exp = expParts[0] + " " + expParts[1] + " " + expParts[2] + " and " + expParts[3];
                                    if (FilteringFactCol.DataType == DataType.Numeric)
                                    {
                                        var val1 = Convert.ToDouble(expParts[2]);
                                        var val2 = Convert.ToDouble(expParts[3]);
                                        if (val1 > val2)
                                        {
                                            throw new Exception("Invalid filtercondition where min value is greater than max value.");
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    eval_exp = expParts.joinListValues(" ");
                                }
                                if (eval_exp.Contains("BETWEEN"))
                                {                                    
                                    GlobalVariableEvaluator.EvaluatedValue(kvPair.Key, this);
                                }
                            }
                            else
                            {
                                eval_exp = kvPair.Key.ToString();
                            }
                        }
                        else //~MDB: To handle multiple and/or condition for contains/begin with we need to split expressiuon by start and and not eval directly
                        {
                            //get evaluated expression for each expression part
                            

                            string preOperator = string.Empty;
                            string txtOriginal = kvPair.Key;
                            List<string> theseParts = txtOriginal.Split(' ').ToList();
                            // String expressions may start with a chaining AND or OR. It is
                            // removed before tokenising and prefixed again after token 1, the
                            // operand, is evaluated. Example: "OR <op> <value>" is tokenised
                            // without OR, then rebuilt as "OR " plus the joined tokens.
                            if (theseParts[0].ToUpper() == "AND" || theseParts[0].ToUpper() == "OR")
                            {
                                preOperator = theseParts[0];
                                theseParts[0] = "";
                                txtOriginal = theseParts.joinListValues(" ");
                            }
                            
                            string[] stringOperands = txtOriginal.stringExpressionTokens().ToArray();
                            var evaluatedVal = EvaluateExpression(stringOperands[1], FilteringFactCol, FilterClass);
                            stringOperands[1] = evaluatedVal;

                            eval_exp = preOperator + " " + stringOperands.ToList().joinListValues(" ").Trim();
                        }
                        listOfExps.Add(eval_exp.Trim());
                    }
                    else if (kvPair.Value == Quest.Analytics.Model.Enums.ExpressionType.GlobalVariable)
                    {
                        // The global variable is resolved first; only text containing lowercase
                        // "between" (Contains is case-sensitive) is tokenised and has its operands
                        // evaluated and range-checked like a plain expression.
                        string evaluatedValue = GlobalVariableEvaluator.EvaluatedValue(kvPair.Key, this);
                        if (evaluatedValue.Contains("between"))
                        {
                            List<string> expParts = evaluatedValue.numericAndDateExpressionTokens();
                            expParts[2] = EvaluateExpression(expParts[2], FilteringFactCol, FilterClass);
                            if (expParts[1].ToUpper().Contains("BETWEEN"))
                            {
                                expParts[3] = EvaluateExpression(expParts[3], FilteringFactCol, FilterClass);
                                    
                                evaluatedValue = expParts[0] + " " + expParts[1] + " " + expParts[2] + " and " + expParts[3];
                                if (FilteringFactCol.DataType == DataType.Numeric)
                                {
                                    var val1 = Convert.ToDouble(expParts[2]);
                                    var val2 = Convert.ToDouble(expParts[3]);
                                    if (val1 > val2)
                                    {
                                        throw new Exception("Invalid filter condition where min value is greater than max value.");
                                    }
                                }
                            }
                            else
                            {
                                evaluatedValue = expParts.joinListValues(" ");
                            }

                        }
                        // Global variable results are added without trimming, unlike the other two
                        // kinds.
                        listOfExps.Add(evaluatedValue);
                    }
                    else
                    {
                        eval_exp = kvPair.Key;
                        string[] tokens = null;
                        // Literal entries are not evaluated. String columns still go through the
                        // AND/OR peel and tokenising so their text has the same shape as evaluated
                        // string expressions; other types are added trimmed.
                        if (FilteringFactCol.FilterDataType == DataType.String)
                        {
                            string preOperator = string.Empty;
                            string txtOriginal = kvPair.Key;
                            List<string> theseParts = txtOriginal.Split(' ').ToList();
                            if (theseParts[0].ToUpper() == "AND" || theseParts[0].ToUpper() == "OR")
                            {
                                preOperator = theseParts[0];
                                theseParts[0] = "";
                                txtOriginal = theseParts.joinListValues(" ");
                            }
                            
                            tokens = txtOriginal.stringExpressionTokens().ToArray();                      
                            
                            eval_exp = preOperator + " " + tokens.ToList().joinListValues(" ").Trim();
                            listOfExps.Add(eval_exp.Trim());
                        }
                        else
                        {
                            listOfExps.Add(eval_exp.Trim());
                        }
                       
                    }
                }
            }
            return listOfExps;
        }

        private string EvaluateExpression(string exp, FactColumn fc, Filter FilterClass)
        {
            // When the column's dataset is not in the workbook, the expression text comes back
            // unchanged.
            var dataSets = CurentWorkbook.DataSheet.DataSets.Keys;
            var dsFact = dataSets.getDatasetByName(fc.ParentFactName);
            string newExp = exp;
            if (dsFact != null)
            {
                var eval = new ExpressionEvaluator(ExpressionContext.DataSet);
                eval.Dataset = dsFact;
                eval.PrimaryDataset = dsFact.FriendlyName;
                eval.IMDDB = this;
                
                // The expression is parsed with the filter and column as context, then computed
                // over a DataTable built from the dataset's configured columns. The first
                // calculated value becomes the result; an empty result leaves the parsed text.
                newExp = eval.ParseExpression(exp,FilterClass,fc);
                var dt = dsFact.FactColumnsConfigured.GetDataTable(true);
                var eval_exp = eval.GetCalculatedData(dsFact, newExp, dt, this);
                if (eval_exp.Length != 0)
                {
                    newExp = eval_exp[0].ToString();
                }
            }

            return newExp;
        }
        
        public void RefreshViewFilterFact(MirandaList<FactColumn> factColumns, Filter filterClass)
        {
            // Only columns whose column filter fact key is missing are rebuilt, always as a grid
            // selection; existing filter facts are left untouched.
            if (filterClass.FilterValue.Count == 0)
                return;
            foreach (var FilterColValue in filterClass.FilterValue)
            {
                var factColumn = this.FindColumnByName(factColumns, FilterColValue.Key);
                if (factColumn != null)
                {
                    string stringOperator = "IN";
                    if (filterClass.IncludeExclude.ContainsKey(FilterColValue.Key) && filterClass.IncludeExclude[FilterColValue.Key][0].ToUpper() == "TRUE")
                        stringOperator = "NOT IN";

                    string keyCFF = filterClass.getCFFKey(factColumn);

                    if (!filterClass.ColumnFilterFacts.ContainsKey(keyCFF))                    
                    {
                        _filterManager.GetActiveFilterFact(factColumn, stringOperator, FilterColValue.Value.ToList(), GetEvaluatedExp(filterClass,factColumn), filterClass.AggregationValue[FilterColValue.Key], ValueSelectionType.GridSelection);
                    }

                }
            }
        }

        public void UpdateSharedFilterFacts(Filter objFilter, FactColumn sharedFc, List<string> filterValues, string keySharedCFF, bool IsRemoveFilter)
        {
            _filterManager.UpdateSharedFilterFacts(objFilter, sharedFc, filterValues, keySharedCFF,IsRemoveFilter);
        }
        public void RemoveSharedFilter(Filter removedFilter, Dictionary<string, Filter> existingFilters, List<string> removeSCFFTableList)
        {
            _filterManager.RemoveSharedFilter(removedFilter, existingFilters, removeSCFFTableList);
        }
        public void ClearAllFilterFactTables(Dictionary<String, Filter> existingFilters)
        {
            _filterManager.ClearAllFilterFactTables(existingFilters);
        }
        public void CreateFilterFactTableForChartSendToExcel(string filterFactTableName, HashSet<uint> FilterFact)
        {
            if (FilterFact!=null)
            {
                // A null row set is ignored, so no table is loaded.
                _filterManager.LoadIntoColumnFactTable(FilterFact, filterFactTableName);
            }

        }
        public void DropFilterFactTable(string sharedCFFTableName)
        {            
            _imdbConnector.DropViewTable(sharedCFFTableName);
        }

        /// <summary>
        /// Method used to join the two or more datsets using the regular SQL joins.
        /// </summary>
        public void FactMergeJoin(string primaryDataset, string friendlyNameOfSecDS, JoinType joinType, List<KeyValuePair<FactColumn, FactColumn>> factColPairs, List<KeyValuePair<FactColumn, FactColumn>> joinColPairs, MirandaList<FactColumn> preStepsFactColumns, bool caseSensitive)
        {
            // The caller's column objects are changed in place: any side mapped to a domain column
            // gets the catalog's valid name for that domain column as its internal name, so both
            // datasets refer to the same stored column before joining.
            foreach (var colPairs in factColPairs)
            {
                if (colPairs.Key.MappedDomainColumn != null)
                {
                    colPairs.Key.InternalName = _catalogManager.GetValidName(colPairs.Key.MappedDomainColumn.Properties.ColumnName);
                }

                if (colPairs.Value.MappedDomainColumn != null)
                {
                    colPairs.Value.InternalName = _catalogManager.GetValidName(colPairs.Value.MappedDomainColumn.Properties.ColumnName);

                }
            }

            foreach (var colPairs in joinColPairs)
            {
                if (colPairs.Key.MappedDomainColumn != null)
                {
                    colPairs.Key.InternalName = _catalogManager.GetValidName(colPairs.Key.MappedDomainColumn.Properties.ColumnName);
                }
                if (colPairs.Value.MappedDomainColumn != null)
                {
                    colPairs.Value.InternalName = _catalogManager.GetValidName(colPairs.Value.MappedDomainColumn.Properties.ColumnName);
                }
            }

            // The merged step's column list is taken before the join runs; afterwards any column
            // present before the step but missing from that list is unregistered.
            var mergeStepDSCols = factColPairs.GetMergeStepFactColumns(this, DataSetFactStepType.Join, primaryDataset, friendlyNameOfSecDS);

            MergeFacts.Join(this, joinType, factColPairs,joinColPairs, primaryDataset, friendlyNameOfSecDS,caseSensitive);

            this.UnRegisterStepsDeletedColsFromIMDDB(mergeStepDSCols,preStepsFactColumns);
        }

        /// <summary>
        /// Method used to join the two or more datsets using the stacked query union.
        /// </summary>
        /// <param name="primaryDataset"></param>
        /// <param name="friendlyNameOfSecDS"></param>
        /// <param name="unionType"></param>
        /// <param name="list"></param>
        public void FactMergeUnion(string primaryDataset, string friendlyNameOfSecDS, UnionType unionType, List<KeyValuePair<FactColumn, FactColumn>> list, MirandaList<FactColumn> previousStepFactColumns, bool caseSensitive)
        {
            // UnionAll has its own routine with no case-sensitivity option; the other four set
            // operations share MergeFacts.Union with the type and case flag. Any other value skips
            // the merge but still unregisters dropped columns.
            switch (unionType)            {

                case UnionType.UnionAll: MergeFacts.UnionAll(_imdbConnector, list);
                    break;           
               
                case UnionType.IntersectAll:
                case UnionType.Union:
                case UnionType.Except:
                case UnionType.Intersect:
                    MergeFacts.Union(_imdbConnector, list,unionType, caseSensitive);
                    break;

              
            }
            UnRegisterStepsDeletedColsFromIMDDB(list.GetMergeStepFactColumns(this, DataSetFactStepType.Union, primaryDataset, friendlyNameOfSecDS), previousStepFactColumns);
        }
               
        private void RegisterStepsNewColsInIMDDB(MirandaList<FactColumn> mergeStepDSCols, MirandaList<FactColumn> preStepsFactColumns)
        {
            // A column is new when its store column name is not found among the previous step's
            // columns; each such column is registered with the connector.
            var dsStepsNewCols = (from fc in mergeStepDSCols.Cast<FactColumn>()
                                    where (preStepsFactColumns.FindByIMDBColumnName(fc.IMDBColumnName) == null)
                                    select fc).ToList();

            foreach (FactColumn fc in dsStepsNewCols)
            {
                _imdbConnector.RegisterColumn(fc);
            }
        }

        private void UnRegisterStepsDeletedColsFromIMDDB(MirandaList<FactColumn> mergeStepDSCols, MirandaList<FactColumn> preStepsFactColumns)
        {
            // The reverse difference: previous-step columns whose store column name is absent from
            // the merged list are unregistered, so stored columns dropped by a merge do not stay
            // registered.
            var dsStepsNewCols = (from fc in preStepsFactColumns.Cast<FactColumn>()
                                    where (mergeStepDSCols.FindByIMDBColumnName(fc.IMDBColumnName) == null)
                                    select fc).ToList();

            foreach (FactColumn fc in dsStepsNewCols)
            {
                _imdbConnector.UnregisterColumn(fc);
            }
        }

        public Dictionary<string, int> CountExist(string masterDS, string targetDS, MirandaList<FactColumn> factColumns)
        {
            // The count is computed against targetDS alone, for the given columns.
            return DataAccess.GetCountExistIntermediateResult(this._imdbConnector, factColumns, targetDS);
        }

        /// <summary>
        /// Method used to group the DataRow against list of column names
        /// </summary>
        /// <param name="dataRow"></param>
        /// <param name="columnNames"></param>
        /// <returns></returns>
        public static string GroupData(DataRow dataRow, List<string> columnNames)
        {
            // Values are appended in column order with no separator, so the key for "NY" and 2020
            // is "NY2020"; a DBNull cell appends nothing. Join uses this key to count primary rows
            // per combination of join values.
            StringBuilder sb = new StringBuilder();

            sb.Remove(0,sb.Length);            
            foreach (string s in columnNames)
            {
                sb.Append(dataRow[s]);                
            }
                       
            return sb.ToString();
        }

        /// <summary>
        /// Provides you with a valid name that should be used internally.        
        /// </summary>
        /// <param name="aName"></param>
        /// <returns></returns>
        public string CatalogGetValidName(String aName)
        {
            return _catalogManager.GetValidName(aName);            
        }

        /// <summary>
        /// Set valid internal name to dataset's column using friendly name
        /// </summary>
        /// <param name="friendlyName"></param>
        /// <param name="internName"></param>
        public void SetValidName(String friendlyName, string internName)
        {
            _catalogManager.SetValidInternalName(friendlyName, internName);            
        }

        public bool IsDatasetPresent(string datasetname)
        {
            return _catalogManager.IsDataSetPresent(datasetname);
        }
        /// <summary>
        /// Confirm the calculated columns are correctly updated in Imdb.
        /// </summary>
        /// <param name="fcList"></param>
        /// <param name="filterfact"></param>
        public void UpdateCalculations(MirandaList<FactColumn> fcList, string filterfact)
        {
            // Shared count-of-rows columns and columns without a friendly name are skipped. An
            // exception whose message contains "Global variable named" is logged and swallowed;
            // because the catch wraps the whole loop, the remaining columns in the list are then
            // not processed. Any other exception is rethrown.
            try
            {            
                foreach (FactColumn fc in fcList.Where(fc => fc.IsSharedCountOfRows == false && fc.FriendlyName != null))
                {
                  
                   UpdateCalculation(fc,filterfact);
                }
            }
            catch(Exception ex)
            {
                if (ex.Message.Contains("Global variable named"))
                {
                    MirandaLogger.LogError("UpdateCalculations()", ex);
                } else
                {
                    throw;
                }
            }

        }

        private void UpdateCalculation(FactColumn fc,string filterfact)
        {
            

                // A column flagged as not updated is always recalculated. A flagged manual FMR
                // column is recalculated only when its fmr table no longer exists in the store.
                if (fc.IsCalcualtionUpdated == false)//now we have cached calcualted columns hence we want to make sure both are in sync
                {
                    CalcualateColumn(fc, filterfact);
                }
                else
                {
                    if (fc.ColumnType == ColumnType.FMR &&
                        fc.CalcType == CalculationTypes.Manual)
                    {
                        if (!_imdbConnector.IsFactTablePresent(_imdbConnector.InitDBColumn(fc).fmrTableName))
                        {
                            CalcualateColumn(fc, filterfact);
                        }
                    }
                }
        }

        private void UpdateCalulatedColumn(FactColumn fc, IEnumerable<KeyValuePair<uint,object>> calculatedData)
        {
            
            // The values are materialised into a list and written first; the updated flag is set
            // only when the write succeeded.
            CreateCalculatedFactColumn(fc,calculatedData.ToList());
            fc.IsCalcualtionUpdated = true;
        }

        public void CreateDomainLinkedFactColumn(FactColumn oldFC, FactColumn newFC)
        {
            // The registered object's column name is changed in memory first, then both tables are
            // renamed by name pattern. Example: "REGION" in dataset "SALESDS" renamed to "AREA"
            // moves "dim_REGION" to "dim_AREA" and "dim_REGION_SALESDS_fmr" to
            // "dim_AREA_SALESDS_fmr".
            IMDBObject iMDBObject = _imdbConnector.RegisteredDBObjects.FirstOrDefault(f => (f.IMDBColumnName == oldFC.IMDBColumnName) && f.DataSetName == oldFC.ParentFactName);
           
            if (iMDBObject != null)
            {
                //Updating oldFC with new FC as this is in-memory object with key
                iMDBObject.IMDBColumnName = newFC.IMDBColumnName;
            }
           
            _imdbConnector.RenameDimTable("dim_" + oldFC.IMDBColumnName, "dim_" + newFC.IMDBColumnName);
            _imdbConnector.RenameFactTable("dim_" + oldFC.IMDBColumnName + "_" + oldFC.ParentFactName + "_fmr", "dim_" + newFC.IMDBColumnName + "_" + newFC.ParentFactName + "_fmr");            
        }

        /// <summary>
        /// Rewrites a calculated column from precomputed row-key/value pairs: the column is
        /// unregistered and registered again, opened in WriteAll mode, and every value is loaded
        /// inside one transaction that commits on success, rolls back and rethrows on failure, and
        /// is always closed.
        /// </summary>
        private void CreateCalculatedFactColumn( FactColumn factColumn, List<KeyValuePair<uint, object>> calculatedData)
        {
            string expression = factColumn.Expression;

            // The pattern is (\[[^\[]*\]); as a capturing group, Regex.Split keeps the bracketed
            // tokens in the result, and vals[0] is the text before the first one. Example:
            // "PadLeft([Code],5)" gives vals[0] "PadLeft(", so string results are not trimmed;
            // "[A]+[B]" gives an empty vals[0], so they are.
            string groupPattern = "(" + Regex.Escape("[") + "[^" + Regex.Escape("[") + "]*" + Regex.Escape("]") + ")";

            string[] vals = Regex.Split(expression, groupPattern);

            //~MDB: Better use of the filter only for certain fields
            bool isTrimRequired = (!vals[0].Contains("PadLeft") && !vals[0].Contains("PadRight"));

            // Case sensitivity comes from the workbook's active dataset fact, not from the
            // column's own dataset.
            var col = (_imdbConnector.InitDBColumn(factColumn, this.CurentWorkbook.ActiveDataSetFact.EnableCaseSensitivity));

            col.Unregister();

            col.Register();
                    
            col.Open(OpenMode.WriteAll);
            
            try
            {
                col.StartTransaction();
                try
                {
                    int i = 0;

                    foreach (KeyValuePair<uint, object> key in calculatedData)
                    {
                        // Row key 0 is skipped entirely.
                        if (key.Key != 0) //@MDB: Key 0 was crash application for general data type
                        {
                            object loadValue;
                            // Strings are trimmed unless padding was detected above; for numeric
                            // columns the text "NaN" is stored as 0; every other value is stored
                            // as it is.
                            if (factColumn.DataType == DataType.String)
                            {
                                if (isTrimRequired)
                                {
                                    loadValue = key.Value.ToString().Trim();
                                }
                                else
                                {
                                    loadValue = key.Value.ToString();
                                }
                            }
                            else if (factColumn.DataType == DataType.Numeric  && (key.Value is string && ((string)key.Value)=="NaN"))
                            {
                                loadValue = 0;
                            }
                            else
                            {
                                loadValue = key.Value;
                            }

                            // i counts only loaded values, so SampleData holds the first value
                            // with a non-zero key.
                            if (i == 0)
                            {
                                factColumn.SampleData = loadValue.ToString();
                            }

                            // The row key is set before each LoadValue so the value lands on its
                            // source row.
                            col.NextFmrRowKey = Convert.ToUInt32(key.Key);

                            //~MDB: facing the same issue: Error loading nodes for the facttable 'calc_Status'. .Error converting value (Invalid class type.).to (System.Boolean)
                            col.LoadValue(loadValue);

                            i = i + 1;
                        }
                    }
                    col.CommitTransaction();
                }
                catch
                {
                    col.RollbackTransaction();
                    throw;
                }
            }
            finally
            { 
                col.Close(true);
            }
        }

        private void CreateCountOfRowsColumn(DataSetFact dsf, FactColumn countofRowsFc )
        {
            // The column is re-registered, then the first non-calculated or fact-configured column
            // of the dataset is used as the key source; the dimension table is created when
            // missing before the counts are filled in from that key column's fmr table.
            var initDBcol = _imdbConnector.InitDBColumn(countofRowsFc);
            initDBcol.Unregister();
            initDBcol.Register();

            var fcHelp = from fc in dsf.FactColumns
                         where fc.CalcType == CalculationTypes.None || fc.CalcType == CalculationTypes.FactConfiguredColumn
                         select fc;
            var FC = fcHelp.FirstOrDefault();

            var fmrKeyFC = _imdbConnector.GetRegisteredDBColumn(FC); //key column

            if (!_imdbConnector.IsDimTablePresent(initDBcol.dimTableName))
                initDBcol.CreateDimtable();

            _imdbConnector.PopulateCountOfRowsColumn(initDBcol.dimTableName, initDBcol.fmrTableName, fmrKeyFC.fmrTableName, fmrKeyFC.DataType);

            countofRowsFc.IsCalcualtionUpdated = true;
        }

        /// <summary>
        /// Produces and stores values for one calculated column. Count-of-rows columns take a
        /// dedicated path; otherwise the bracketed references in the expression decide the source
        /// columns, one of three branches (Join expressions, multi-dataset expressions, or
        /// single-dataset) reads the source rows, and the evaluator turns them into row-key/value
        /// pairs that UpdateCalulatedColumn writes.
        /// </summary>
        public void CalcualateColumn(FactColumn fc, String filterfact)
        {
            var dsfs = CurentWorkbook.DataSheet.DataSets.Keys;
            var gv = CurentWorkbook.GlobalVariables;
            ProcessOnHubRepository accumulate = QDSEvaluateMethod;

            MirandaList<FactColumn> fcs = new MirandaList<FactColumn>();
            
            var dsf = dsfs.getDatasetByName(fc.ParentFactName);
         
            // Any friendly name containing "Count of rows" or "count_of_rows" is built by
            // CreateCountOfRowsColumn instead of through expression evaluation.
            if (fc.FriendlyName.Contains("Count of rows") || fc.FriendlyName.Contains("count_of_rows"))
            {
                this.CreateCountOfRowsColumn(dsf,fc);
                return;
            }
            string expression = fc.Expression;

            Dictionary<string, List<string>> sharedCols = new Dictionary<string, List<string>>();
            MirandaList<FactColumn> joinedFactCols = new MirandaList<FactColumn>();

            //If the calculation is dependent on the join of the datasets then we should consider below things.
            //1. For recording the columns from the primary dataset we can use the above mentioned method itself.
            //2. But for secondary dataset we are considering the whole dataset and joining the records over the primary datsets record.
            string groupPattern = "(" + Regex.Escape("[") + "[^" + Regex.Escape("[") + "]*" + Regex.Escape("]") + ")";
            string[] vals = Regex.Split(expression, groupPattern);
            // Only the bracketed tokens remain. Example: "[Price]*[Qty]+1" leaves ["[Price]",
            // "[Qty]"].
            vals = vals.Where(s => s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase) || s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase)).ToArray();
            foreach (string key in vals)
            {
                // Strips the brackets, so "[Price]" becomes "Price".
                string tempkey = key.Remove(0, 1);
                tempkey = tempkey.Remove(tempkey.Length - 1, 1);
                try
                {
                    // SingleOrDefault throws InvalidOperationException when two columns share the
                    // friendly name; any exception in this block sends the token to the catch,
                    // where a matching global variable adds the dataset's first column and
                    // anything else is rethrown.
                    var col = (from colmn in dsf.FactColumns where colmn.FriendlyName == tempkey select colmn).SingleOrDefault();

                    if (col != null)
                    {
                        if (fcs.findColumnByName(col.InternalName) == null)
                        {
                            fcs.Add(col);
                        }
                    }
                    else if (dsf.FactColumns.FindByDomainName(tempkey) != null)
                    {
                        col = dsf.FactColumns.FindByDomainName(tempkey);
                        if (fcs.findColumnByName(col.InternalName) == null)
                        {
                            fcs.Add(col);
                        }
                    }

                    // A "Count of rows" reference adds the dataset's CountOfRows column unless a
                    // column with the catalog's valid name for it is already listed.
                    if (tempkey == "Count of rows" && fcs.findColumnByName(_catalogManager.GetValidName("Count of rows")) == null)
                    {
                        fcs.Add(dsf.CountOfRows);
                    }
                }
                catch
                {
                    GlobalVariable gloaVar = gv.SingleOrDefault(v => v.m_varName == tempkey);
                    if (gloaVar != null)
                    {
                        var col = dsf.FactColumns[0];

                        if (fcs.findColumnByName(col.InternalName) == null)
                        {
                            fcs.Add(col);
                        }
                    }
                    else
                    {
                        throw;
                    }

                }

            }
            var removevar = fcs.Find(v => v.Name == "row");
            if (removevar != null)
                fcs.Remove(removevar); 

            // An expression that references no columns, such as a constant, still gets the
            // dataset's first column so that rows are read and every row key receives a value.
            if (fcs.Count == 0 && dsf.FactColumns != null && dsf.FactColumns.Count > 0)
            {
                fcs.Add(dsf.FactColumns[0]);
            }
            using (ExpressionEvaluator exp = new ExpressionEvaluator(ExpressionContext.DataSet))
            {
                IEnumerable<object[]> rows = null;

                if (fc.IsJoinCalcualtedColumn)
                {
                    #region Join Calulation

                    // Join expressions rebuild the column list from scratch: primary columns into
                    // fcs and secondary columns into secFactColDict.
                    fcs.Clear();

                    //split on ; and check how many sets it has
                    //split them to get multiple dataset which has = there should be always two
                    //for each dataset extract its sets of fields which is valid as per Def there will always be two
                    //add Field2 for dataset2 to new lise

                    expression = expression.CustomRemoveWhiteSpaces();
                    // After whitespace is removed and "Join(" is normalised case-insensitively,
                    // the lazy pattern finds each "(...)Join(...)" segment. Example:
                    // "([B].[Sales])Join([Region])" matches as one segment.
                    expression = Regex.Replace(expression, "Join" + Regex.Escape("("), "Join(", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
                    string search = @"\(.*?\)Join\(.*?\)";
                    var regexMatches = Regex.Matches(expression, search);
                    List<string> sameDsExpr = new List<string>();
                    foreach (Match v in regexMatches)
                    {
                        if (v.Success)
                            sameDsExpr.Add(v.Groups[0].Value);
                    }

                    string sec_ds_name = string.Empty;
                    bool hasLeftJoin = false;
                    Dictionary<string, MirandaList<FactColumn>> secFactColDict = new Dictionary<string, MirandaList<FactColumn>>();
                    List<string> dslst = new List<string>();
                    string dsname = string.Empty;

                    foreach (string val in sameDsExpr)
                    {
                        string tempval = val;
                        // Finds "[dataset].[column]" references, e.g. "[B].[Sales]" gives dataset
                        // "B" and column "Sales".
                        string pattern = @"(\[[^\(]*?\]\.\[.*?\])";
                        var regex = Regex.Matches(tempval, pattern);
                        var ms = new List<string>();
                        foreach (Match v in regex)
                        {
                            if (v.Success)
                                ms.Add(v.Groups[0].Value);
                        }

                        string[] columnKeys = ms.Where(s => s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase) ||
                                                        s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase)).ToArray();

                        List<string> processed = new List<string>();
                        foreach (string key in columnKeys)
                        {
                            if (!processed.Contains(key))
                            {
                                processed.Add(key);

                                var tokens = key.CustomSplit('.');

                                var tokens_ds = tokens[0].CustomTrimBothEnds('[', ']');
                                var tokens_col = tokens[1].CustomTrimBothEnds('[', ']');

                                var fact = dsfs.getDatasetByFriendlyName(tokens_ds).FactColumns.FindByFriendlyName(tokens_col);

                                // References to another dataset are grouped by that dataset's
                                // friendly name, with dslst keeping first-seen order and dsname
                                // left on the last one seen; references to the column's own
                                // dataset are rewritten to "[column]" in the expression and the
                                // segment and added to fcs.
                                if (dsfs.getDatasetNameByFriendlyName(tokens_ds) != fc.ParentFactName)
                                {
                                    dsname = tokens_ds;
                                    if (!secFactColDict.ContainsKey(tokens_ds))
                                    {
                                        dslst.Add(tokens_ds);
                                        secFactColDict.Add(tokens_ds, new MirandaList<FactColumn>());
                                    }
                                    var fact2 = (from f in dsfs.getDatasetByFriendlyName(tokens_ds).FactColumns where f.FriendlyName == tokens_col select f).SingleOrDefault();

                                    if (fact2 != null && secFactColDict[tokens_ds].findColumnByName(fact2.InternalName) == null)
                                    {
                                        secFactColDict[tokens_ds].Add(fact2);
                                    }
                                    if (tokens_col == "Count of rows" && secFactColDict[tokens_ds].findColumnByName(_catalogManager.GetValidName("Count of rows")) == null)
                                    {
                                        secFactColDict[tokens_ds].Add(dsfs.getDatasetByFriendlyName(tokens_ds).CountOfRows);
                                    }
                                }
                                else
                                {

                                    FactColumn tempfc = null;
                                    if (tokens_col == "Count of rows")
                                    {
                                        tempfc = dsf.CountOfRows;
                                    }
                                    else
                                    {
                                        tempfc = dsf.FactColumns.FindByFriendlyName(tokens_col);
                                    }

                                    if (fcs.findColumnByName(tempfc.InternalName) == null)
                                    {
                                        fcs.Add(tempfc);
                                    }
                                    expression = expression.Replace(key, "[" + tokens_col + "]");
                                    tempval = tempval.Replace(key, ("[" + tokens_col + "]"));
                                }
                            }
                        }

                        List<string> lstNames = new List<string>();

                        expression = Regex.Replace(expression, "Join" + Regex.Escape("("), "Join(", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

                        tempval = Regex.Replace(tempval, "Join" + Regex.Escape("("), "Join(", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

                        // "Join" has four letters, so the substring starts at its "(" and the
                        // surrounding parentheses are trimmed. Example: "Join(B,[Region];[Year])"
                        // gives sec_ds_name "B", sets hasLeftJoin, and join columns "[Region]" and
                        // "[Year]"; without a comma all text is the join column list.
                        int indx = tempval.IndexOf("Join(");

                        if (indx != -1)
                        {
                            string substr = tempval.Substring(indx + 4).Trim().CustomTrimBothEnds('(', ')');

                            string[] substr_vals = substr.Split(',');

                            string[] lStr = null;

                            if (substr_vals.Count() == 2)
                            {
                                sec_ds_name = substr_vals[0];
                                hasLeftJoin = true;

                                lStr = (substr_vals[1].Split(';'));
                            }
                            else if (substr_vals.Count() == 1)
                            {
                                lStr = (substr_vals[0].Split(';'));
                            }

                            // Each join column is resolved in the secondary dataset by friendly
                            // name, then by domain column name or internal name. A clone without
                            // aggregate is added to the secondary list, the same-named primary
                            // column to fcs, and the key name (domain name when mapped) to
                            // sharedCols.
                            foreach (string str in lStr)
                            {
                                var col = dsfs.getDatasetByFriendlyName(dsname).FactColumns.FindByFriendlyName(str.CustomTrimBothEnds('[', ']'));

                                if (col == null)
                                {
                                    col = dsfs.getDatasetByFriendlyName(dsname).FactColumns.Find(f => (f.MappedDomainColumn != null) ? f.MappedDomainColumn.Properties.ColumnName == str.CustomTrimBothEnds('[', ']') : f.InternalName == str.CustomTrimBothEnds('[', ']'));
                                }

                                if (!sharedCols.ContainsKey(dsname))
                                {
                                    sharedCols.Add(dsname, new List<string>());
                                }
                                FactColumn colClone = col.Clone() as FactColumn;
                                colClone.Aggregate = AggregateType.None;
                                if (secFactColDict[dsname].findColumnByName(col.InternalName) == null)
                                {
                                    secFactColDict[dsname].Add(colClone);
                                }

                                var col2 = dsf.FactColumns.FindByFriendlyName(str.CustomTrimBothEnds('[', ']'));
                                if (col2 != null)
                                {
                                    if (fcs.findColumnByName(col2.InternalName) == null)
                                        fcs.Add(col2);
                                }
                                sharedCols[dsname].Add((colClone).MappedDomainColumn == null ? colClone.FriendlyName : (colClone).MappedDomainColumn.Properties.ColumnName);
                            }

                        }

                    }

                    MirandaList<FactColumn> fcList = new MirandaList<FactColumn>();

                    fcList.AddRange(fcs);

                    // Join returns the primary rows widened with the secondary values it looked up
                    // for each row.
                    rows = Join(fcList, secFactColDict, sharedCols, sec_ds_name, hasLeftJoin, dslst);

                    // dsfIndx walks dslst alongside the dictionary, so each added column gets the
                    // "<dataset>.<column>" name that Join gives its DataTable column; join keys
                    // are not added twice.
                    int dsfIndx = 0;
                    foreach (var sec in secFactColDict)
                    {
                        foreach (FactColumn fcc in sec.Value)
                        {
                            var prefixedColumn = fcc.Clone() as FactColumn;
                            prefixedColumn.FriendlyName = dslst[dsfIndx] + "." + fcc.FriendlyName;
                            if (fcs.FindByFriendlyName(prefixedColumn) == null)
                            {
                                if (!sharedCols[sec.Key].Contains((fcc).MappedDomainColumn == null ? fcc.FriendlyName : (fcc).MappedDomainColumn.Properties.ColumnName))
                                {
                                    fcs.Add(prefixedColumn);
                                }
                            }
                        }
                        dsfIndx++;
                    }

                    #endregion
                }
                else
                {
                    //setting flag to true so that only calulated field is parsed and checked .
                    //Making a copy of Expression while parsing becuase user has not saved the expression yet. and also user might hit x or cancel
                    //which then should not be persisted anywhere. If causes problem if condition and for some reason Validatevalue does not 
                    //gets called back. If PresetValue is populated then it is used.
                    exp.ischeck = true;
                    exp.SetExpression(expression, this);
                    exp.ischeck = false;

                    // Multi-dataset expressions list their columns in extraColumns. The primary
                    // dataset is moved to index 0 by swapping, or inserted there when absent.
                    // Example: ["B","A","C"] with primary "A" becomes ["A","B","C"].
                    if (exp.ExpMode == ExpressionMode.MultiDataset)
                    {
                        #region Cross DS Calc Field
                        var extraColumns = exp.extraColumns;
                        ViewJoinCollection joinSettings = new ViewJoinCollection();
                        List<string> datasetNames = extraColumns.Select(c => c.ParentFactName).Distinct().ToList();
                        Dictionary<string, string> filterFacts = new Dictionary<string, string>();
                        string primaryDs = fc.ParentFactName;

                        if (datasetNames[0] != primaryDs)
                        {
                            int primaryIndex = datasetNames.IndexOf(primaryDs);
                            if (primaryIndex == -1)
                            {
                                datasetNames.Insert(0, primaryDs);
                                primaryIndex = 0;
                            }
                            datasetNames[primaryIndex] = datasetNames[0];
                            datasetNames[0] = primaryDs;
                        }

                        int dsIndex = 0;
                        foreach (string dsName in datasetNames)
                        {
                            List<FactColumn> sharedColumns = new List<FactColumn>();
                            string currentDs = datasetNames[dsIndex];
                            string joinedDs = string.Empty;
                            // Every dataset after the first is left-joined to the previous one
                            // when they share columns, otherwise to the first other dataset that
                            // does; every dataset gets an empty filter fact.
                            if (dsIndex != 0)
                            {
                                sharedColumns = CurentWorkbook.DataSheet.GetSharedColumns(datasetNames[dsIndex], datasetNames[dsIndex - 1]);
                                if (sharedColumns.Count == 0)
                                {
                                    for (int j = 0; j < datasetNames.Count; j++)
                                    {
                                        if (j != dsIndex)
                                        {
                                            sharedColumns = CurentWorkbook.DataSheet.GetSharedColumns(datasetNames[dsIndex], datasetNames[j]);
                                            if (sharedColumns.Count != 0)
                                            {
                                                joinedDs = datasetNames[j];
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    joinedDs = datasetNames[dsIndex - 1];
                                }

                                DatasetJoinPair joinPair = new DatasetJoinPair(CurentWorkbook.DataSheet.GetDataSetFactByName(currentDs), CurentWorkbook.DataSheet.GetDataSetFactByName(joinedDs));
                                joinPair.JoinColumns = new MirandaList<FactColumn>();
                                foreach (FactColumn sharedColumn in sharedColumns)
                                {
                                    joinPair.JoinColumns.Add(sharedColumn);
                                }
                                joinPair.JoinType = ViewDatasetJoinType.LeftJoin;
                                joinSettings.ViewJoinList.Add(joinPair);
                            }
                            filterFacts[dsName] = string.Empty;
                            dsIndex++;
                        }

                        // Columns are rebuilt with primary-dataset columns first and the rest
                        // after, each clone named "<dataset friendly name>.<column>".
                        fcs.Clear();
                        foreach (FactColumn extraColumn in extraColumns)
                        {
                            if (extraColumn.ParentFactName == primaryDs)
                            {
                                FactColumn columnClone = (FactColumn)extraColumn.Clone();
                                columnClone.FriendlyName = CurentWorkbook.DataSheet.getDatasetFriendlyNameByName(columnClone.ParentFactName) + "." + columnClone.FriendlyName;
                                fcs.Add(columnClone);
                            }
                        }
                        foreach (FactColumn extraColumn in extraColumns)
                        {
                            if (extraColumn.ParentFactName != primaryDs)
                            {
                                FactColumn columnClone = (FactColumn)extraColumn.Clone();
                                columnClone.FriendlyName = CurentWorkbook.DataSheet.getDatasetFriendlyNameByName(columnClone.ParentFactName) + "." + columnClone.FriendlyName;
                                fcs.Add(columnClone);
                            }
                        }

                        // Only the primary dataset can lack columns here, when it was inserted
                        // above, since every other name came from extraColumns; its join columns
                        // from the pair with the first extra column's dataset are put at the
                        // front.
                        foreach (string dsName in datasetNames)
                        {
                            if (fcs.Find(c => c.ParentFactName == dsName) == null)
                            {
                                DatasetJoinPair joinPair = joinSettings.GetJoinPairByDatasets(dsName, extraColumns[0].ParentFactName);
                                foreach (FactColumn joinColumn in joinPair.JoinColumns)
                                {
                                    FactColumn joinColumnClone = (FactColumn)joinColumn.Clone();
                                    joinColumnClone.ParentFactName = dsName;
                                    fcs.Insert(0, joinColumnClone);
                                }
                            }
                        }

                        // All rows are read with a left outer join, and only each result's raw
                        // values are kept.
                        rows = DataAccess.GetDatafromMultipleDSWithAllRows(_imdbConnector, fcs, filterFacts, joinSettings, JoinType.LeftOuterJoin, true).Select(r => r.rawData);
                        #endregion
                    }
                    else
                    {
                        // Source columns are calculated first, so a column built on other
                        // calculated columns reads current values. Aggregated calculated fields
                        // read through the filter fact when its view table exists; all other reads
                        // are unfiltered, and both include row ids.
                        this.UpdateCalculations(fcs, filterfact);
                        if (fc.IsAggregatedCalcualtedField() && _imdbConnector.IsViewTablePresent(filterfact))
                        {
                            rows = DataAccess.GetDataReaderQTypeAllRows(_imdbConnector, fcs, filterfact, true);
                        }
                        else
                        {
                            rows = DataAccess.GetDataReaderQTypeAllRows(_imdbConnector, fcs, String.Empty, true);
                        }
                    }
                }

                exp.Dataset = dsf;
                exp.PrimaryDataset = dsf.FriendlyName;
                exp.IMDDB = this;
                // The evaluator receives the chosen columns and rows, and GetCalculatedData
                // returns one value per row key.
                exp.PrepareforCalculatedData(fcs, fc, rows, this);
                IEnumerable<KeyValuePair<uint, object>> valslist = exp.GetCalculatedData(true, true);
                // The dataset's own column object may be a different instance from fc, so it is
                // also marked updated, with its events suspended so the change raises nothing.
                var column = dsf.FactColumns.Find(f => f.InternalName == fc.InternalName);

                if (column != null)
                {
                    column.ClearAllEvents();
                    try
                    {
                        column.InternalName = fc.InternalName;
                        column.IsCalcualtionUpdated = true;
                    }
                    finally 
                    {
                        column.SubcribeAllEvents();
                    }
                }

                // fc was resolved through getDatasetByName, so this sets its parent to the
                // dataset's Name before the values are written.
                fc.ParentFactName = dsf.Name;
                UpdateCalulatedColumn(fc, valslist);
            }

        }

        /// <summary>
        /// Returns the count of rows in resultset 
        /// </summary>
        /// <returns></returns>
        public int GetCountofRowsinResultSet(MirandaList<FactColumn> factColumns, String filterFact)
        {
            // Column events are suspended for the whole count and restored in finally. No columns
            // gives 0; when every column is aggregated the result collapses to one row, so 1 is
            // returned. Otherwise the distinct rows of the non-aggregated columns are counted.
            // Example: Region (None) with Sales (Sum) counts distinct regions.
            factColumns.ClearColumnEvents();

            try
            {
                UpdateCalculations(factColumns, filterFact);
                MirandaList<FactColumn> ColumnSet = new MirandaList<FactColumn>();

                MirandaList<FactColumn> tempCols = new MirandaList<FactColumn>();

                foreach (FactColumn f in factColumns)
                {
                    ColumnSet.Add(f);
                }

                if (ColumnSet.Count == 0)
                {
                    return 0;
                }

                var areAllColsDim = factColumns.FindAll(f => f.Aggregate == AggregateType.None);
                if (areAllColsDim.Count == 0)
                {
                    return 1;
                }

                return DataAccess.GetCountOfDistinctRows(_imdbConnector, areAllColsDim, filterFact);
            }
            finally
            {
                factColumns.SubscribeColumnEvents();
            }
        }

        /// <summary>
        /// Join to Facttables
        /// </summary>
        /// <param name="primaryfc"></param>
        /// <param name="secondaryfc"></param>
        /// <param name="sharedCols"></param>
        /// <param name="leftColName"></param>
        /// <param name="hasleftjoin"></param>
        /// <param name="secondryDSName"> 
        /// </param>
        /// <returns></returns>
        private IEnumerable<object[]> Join(MirandaList<FactColumn> primaryfc, Dictionary<string, MirandaList<FactColumn>> secondaryfc, Dictionary<string, List<string>> sharedCols, string leftColName, bool hasleftjoin, List<string> secondryDSName)
        {
            //It computes all the calculated columns


            UpdateCalculations(primaryfc, null);

            // An iterator: nothing runs until enumeration. Primary columns mapped to a domain are
            // renamed to the domain column name so they carry the same names as the secondary join
            // keys.
            DataTable parent_dt = GetData(primaryfc, ResultType.Graph, String.Empty);
            foreach( var fc in primaryfc)
            {
                if (fc.MappedDomainColumn != null)
                {
                    parent_dt.Columns[fc.FriendlyName].ColumnName = fc.MappedDomainColumn.Properties.ColumnName;
                }
            }
            var indxSec = 0;

            foreach (var sec in secondaryfc)
            {
                // This list has the columns that primary have to get the aggregate value .
                var groupingFunction = new Func<DataRow, List<string>, string>(GroupData);
                // For this secondary dataset, counts primary rows per concatenated join key using
                // GroupData; the counts are later used to split secondary values across rows.
                List<g<string, int>> tmac = parent_dt.AsEnumerable()
                        .GroupBy(v => groupingFunction(v, sharedCols[sec.Key]))
                        .Select(gp => new g<string, int>(gp.Key.ToString(), gp.Count()))
                        .ToList();


                // Secondary non-key columns are renamed "<dataset>.<column>" and key columns keep
                // their friendly or domain name, so same-named columns in both tables become the
                // join columns.
                DataTable sec_dt = GetData(sec.Value, ResultType.GraphTable, String.Empty);

                int j = 0;
                foreach (DataColumn dc in sec_dt.Columns)
                {
                    var secondaryColumn = sec.Value[j];
                    if (!sharedCols[sec.Key].Contains((secondaryColumn).MappedDomainColumn == null ? secondaryColumn.FriendlyName : (secondaryColumn).MappedDomainColumn.Properties.ColumnName))
                    {
                        dc.ColumnName = secondryDSName[indxSec] + "." + secondaryColumn.FriendlyName; 
                    }
                    else
                    {
                        if(secondaryColumn.MappedDomainColumn==null)
                            dc.ColumnName = secondaryColumn.FriendlyName;
                        else
                            dc.ColumnName = secondaryColumn.MappedDomainColumn.Properties.ColumnName;
                    }
                    j++;
                }

                // Columns named in both tables become join columns and allow nulls on both sides;
                // the rest are cloned onto the primary table to receive looked-up values.
                List<string> joinCols = new List<string>();
                List<DataColumn> pendingCols = new List<DataColumn>();
                j = 0;
                foreach (DataColumn dc in sec_dt.Columns)
                {
                    bool found = false;
                    foreach (DataColumn dcPri in parent_dt.Columns)
                    {
                        if (dcPri.ColumnName == dc.ColumnName)
                        {
                            joinCols.Add(dcPri.ColumnName);
                            dcPri.AllowDBNull = true;
                            dc.AllowDBNull = true;
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        pendingCols.Add(dc);
                    }
                    j++;
                }




                foreach (DataColumn dc in pendingCols)
                {
                    parent_dt.Columns.Add((DataColumn)dc.Clone());
                }


                // Sorting the secondary view on the join columns is what lets DefaultView.Find
                // look up rows by key values.
                sec_dt.DefaultView.Sort = string.Join(",", joinCols.ToArray());

                foreach (DataRow dr in parent_dt.Rows)
                {
                    object[] vals = new object[joinCols.Count];
                    int i = 0;
                    foreach (String s in joinCols)
                    {
                        // Key values are searched as strings, with empty text replaced by DBNull;
                        // the same values are concatenated to match the keys counted above.
                        if (dr[s].ToString() != "")
                        {
                            vals[i] = dr[s].ToString();
                        }
                        else
                        {
                            vals[i] = DBNull.Value;
                        }
                        i++;
                    }


                    //Criteria for geting the percantage.
                    string strkey = string.Empty;
                    foreach (var v in vals)
                    {
                        strkey = strkey + v.ToString();
                    }

                    int idx = sec_dt.DefaultView.Find(vals);
                    if (idx != -1)
                    {
                        int rowIndex = sec_dt.Rows.IndexOf(sec_dt.DefaultView[idx].Row);
                        foreach (DataColumn dc in pendingCols)
                        {
                            object cellValue;
                            double val2 = 0;
                            //*Percentage porcessing by finding the aggregate value for the first set of shared cols for the count of rows
                            if (double.TryParse(sec_dt.Rows[rowIndex][dc].ToString(), out val2))
                            {
                                // Numeric secondary values are divided by the number of primary
                                // rows sharing the key. Example: East appears in 4 primary rows
                                // and the secondary East value is 100, so each East row gets 25.
                                // Non-numeric values are copied unchanged.
                                val2 = val2 / tmac.Find(k => k.keyCol == strkey).aggValue;
                                cellValue = val2;

                            }
                            else
                            {
                                cellValue = sec_dt.Rows[rowIndex][dc];
                            }

                            dr.SetField(dc.ColumnName, cellValue);
                        }
                    }
                    else
                    {
                        // Primary rows with no secondary match get 0 in every added column.
                        foreach (DataColumn dc in pendingCols)
                        {
                            dr.SetField(dc.ColumnName, 0d);
                        }
                    }
                }
                indxSec++;
            }
            foreach (DataRow dr in parent_dt.Rows)
            {
                yield return dr.ItemArray;
            }
        }

        /// <summary>
        /// Increases columns cache level including internalCol and its links in columnlinks if present 
        /// </summary>
        /// <param name="fc"></param>
        public void ColumnCacheAddColumn(FactColumn fc)
        {
            // Only columns whose fmr table exists are added to the connector's cache.
            if (IsFMRTablePresent(fc))
            {
                var col = _imdbConnector.GetRegisteredDBColumn(fc);
                _imdbConnector.ColumnCacheAddColumn(col);
            }
        }

        /// <summary>
        /// Flushes all the internal  Cached buffer for all the columns of the given datasetFact and its view
        /// </summary>
        /// <param name="dsf"></param>
        public void FlushAllCachedBuffers(DataSetFact dsf)
        {
            // Cached buffers are forced clear for both the configured and the view-configured
            // columns.
            foreach (var fc in dsf.FactColumnsConfigured)
            {
                ColumnCacheRemoveColumn(fc,true);
            }

            foreach (var fc in dsf.FactColumnsViewConfigured)
            {
                ColumnCacheRemoveColumn(fc, true);
            }
        }
        /// <summary>
        /// Decreases columns cache level including internalCol and its links in columnlinks if present 
        /// </summary>
        /// <param name="fc"></param>
        public void ColumnCacheRemoveColumn(FactColumn fc)
        {
            ColumnCacheRemoveColumn(fc, false); 
        }   

        /// <summary>
        /// Decreases columns cache level including internalCol and its links in columnlinks if present 
        /// </summary>
        /// <param name="fc"></param>
        /// <param name="forceCacheClear"></param>
        public void ColumnCacheRemoveColumn(FactColumn fc,bool forceCacheClear)
        {
            // A cached column has its cache level reduced, or cleared when forced, and a
            // collection runs at once to return buffer memory. A column of the "Shared"
            // pseudo-dataset is not cached itself, so each cached column the connector lists for
            // it is released instead.
            IMDBObject col = _imdbConnector.GetCachedColumn(fc);

            if (col != null)
            {
                _imdbConnector.ColumnCacheRemoveColumn(col, forceCacheClear);
                GC.Collect();
                return;
            }

            if (fc.ParentFactName == "Shared")
            {
                var listSharedCols = _imdbConnector.GetListOfCachedColumns(fc, true);

                foreach(IMDBObject oCol in listSharedCols)
                {
                    _imdbConnector.ColumnCacheRemoveColumn(oCol, forceCacheClear);
                    GC.Collect();
                }
            }
            
        }

        /// <summary>
        /// 1. Stops the row scan
        /// 2. On cancel, also cancels the data load
        /// </summary>
        /// <param name="SignalType"></param>
        public void SignalDataLoadIterator(DataScanSignalType SignalType)
        {
            // RowLimitIgnore stops only the row scan. DataLoadCancel also sets the static cancel
            // flags on LoadManager and IMDBFact, which every load in the process reads.
            switch (SignalType)
            {
                case DataScanSignalType.RowLimitIgnore:
                    LoadReaderIteraror.RowScanContinue = false;                    
                    break;

                case DataScanSignalType.DataLoadCancel:
                    LoadReaderIteraror.RowScanContinue = false;
                    LoadManager.LoadManager.CancelDataLoad = true;
                    IMDBFact.CancelDataLoad = true;
                    break;
            }
        }

        public void SaveSnapshotTable(string tableName, FastTable ft)
        {
            _imdbConnector.SaveSnapshotTable(tableName, ft);
        }

        #region Sort
        public FastTable SortData(FastTable dt, List<SortColumn> SortedColumns, List<FactColumn> SelectedColumns, DBSession session, List<UnboundColumn> unboundCols)
        {
            // After the pre-sort step, only non-aggregated or treat-as-dim columns are passed as
            // sort context.
            SortManager.PerformPreSortOperations(SortedColumns, SelectedColumns, session, unboundCols);
            var forSortCols = SelectedColumns.Where(v => (v.Aggregate == AggregateType.None || v.IsTreatAsDim == true)).ToList();
            return SortManager.SortData(dt, SortedColumns, forSortCols,session.DatasetCount);
        }
        #endregion

        #region UnboundColumns
        public FastTable AddColumn(UnboundColumn col, FastTable ft, ViewDataBase Currentview)
        {
            return UnboundColumnExtensions.AddColumn(col, ft, CurentWorkbook, Currentview);
        }

        public void SetNestedExpressionForUnboundColumn(UnboundColumn col, List<FactColumn> unboundColumns, List<FactColumn> selectedColumns)
        {
            UnboundColumnExtensions.SetNestedExpressionForUnboundColumn(col, unboundColumns, selectedColumns, this);
        }
        
        #endregion
        public FactColumn getSharedFCForMissingJoinValues(FactColumn FC, ViewDataBase view, MirandaList<FactColumn> SelectedColumns)
        {
            // If FC is itself a shared column of the view, the shared column is added to the
            // selection when absent and FC comes back unchanged. Otherwise a "Shared" selected
            // column with FC's key, or any other one, is mapped to FC's dataset. Failing that,
            // FC's dataset is scanned for its first shared column, which is added to the selection
            // and returned. SelectedColumns is changed in place.
            bool isSharedCol = view.SharedFactColumns().Any(p => p.FilterKeyName() == FC.FilterKeyName() && p.ParentFactName == FC.ParentFactName);
            if (isSharedCol)
            {
                var fc = SelectedColumns.Find(f => f.FilterKeyName() == FC.FilterKeyName());
                if (fc == null)
                {
                    SelectedColumns.Add(view.SharedFactColumns().Find(f => f.FilterKeyName() == FC.FilterKeyName()));
                }
            }
            else
            {
                var fc_col = SelectedColumns.Find(f => f.ParentFactName == "Shared" && f.FilterKeyName() == FC.FilterKeyName());
                if (fc_col == null)
                {
                    fc_col = SelectedColumns.Find(f => f.ParentFactName == "Shared" && f.FilterKeyName() != FC.FilterKeyName());
                }
                if (fc_col != null)
                {
                    fc_col = view.GetFactColumnsbyDatasetName(FC.ParentFactName).findColumnByName(fc_col.FilterKeyName());
                }
                if (fc_col == null)
                {
                    foreach (var item in view.GetFactColumnsbyDatasetName(FC.ParentFactName))
                    {
                        fc_col = view.SharedFactColumns().FirstOrDefault(f => f.FilterKeyName() == item.FilterKeyName());
                        if (fc_col != null)
                        {
                            if(!SelectedColumns.Contains(fc_col))
                                SelectedColumns.Add(fc_col);

                            if (fc_col.ParentFactName == "Shared")
                            {
                                fc_col = view.GetFactColumnsbyDatasetName(FC.ParentFactName).findColumnByName(fc_col.FilterKeyName());
                            }
                            FC = fc_col;
                            break;
                        }
                    }
                }
                else
                {
                    FC = fc_col;
                    if (!SelectedColumns.Contains(fc_col))
                        SelectedColumns.Add(fc_col);

                }
            }
            return FC;
        }
        public List<string> checkMissingJoinValues(FactColumn FC, List<string> FilterVal, ViewDataBase view, MirandaList<FactColumn> SelectedColumns, Dictionary<FactColumn, List<string>> ColVal)
        {
            // Resolves FC and the selection like getSharedFCForMissingJoinValues, except the scan
            // prefers a shared column with FC's own key and, when nothing is found, the view's
            // first shared column is added.
            bool isSharedCol = view.SharedFactColumns().Any(p => p.FilterKeyName() == FC.FilterKeyName() && p.ParentFactName == FC.ParentFactName);
            if (isSharedCol)
            {
                var fc = SelectedColumns.Find(f => f.FilterKeyName() == FC.FilterKeyName());
                if (fc == null)
                {
                    SelectedColumns.Add(view.SharedFactColumns().Find(f => f.FilterKeyName() == FC.FilterKeyName()));
                }

            }
            else
            {
                var fc_col = SelectedColumns.Find(f => f.ParentFactName == "Shared" && f.FilterKeyName() == FC.FilterKeyName());
                if (fc_col == null)
                {
                    fc_col = SelectedColumns.Find(f => f.ParentFactName == "Shared" && f.FilterKeyName() != FC.FilterKeyName());
                }
                if (fc_col != null)
                {
                    fc_col = view.GetFactColumnsbyDatasetName(FC.ParentFactName).findColumnByName(fc_col.FilterKeyName());
                }
                if (fc_col == null)
                {
                    foreach (var item in view.GetFactColumnsbyDatasetName(FC.ParentFactName))
                    {
                        fc_col = view.SharedFactColumns().FirstOrDefault(f => f.FilterKeyName() == item.FilterKeyName() && f.FilterKeyName()==FC.FilterKeyName());
                        if (fc_col == null)
                        {
                            fc_col = view.SharedFactColumns().FirstOrDefault(f => f.FilterKeyName() == item.FilterKeyName());
                        }
                        if (fc_col != null)
                        {
                            if(!SelectedColumns.Contains(fc_col))
                                SelectedColumns.Add(fc_col);

                            if (fc_col.ParentFactName == "Shared")
                            {
                                fc_col = view.GetFactColumnsbyDatasetName(FC.ParentFactName).findColumnByName(fc_col.FilterKeyName());
                            }
                            FC = fc_col;
                            break;
                        }
                    }
                }
                else
                {
                    FC = fc_col;
                    if (!SelectedColumns.Contains(fc_col))
                        SelectedColumns.Add(fc_col);

                }
                if (fc_col == null)
                {
                    SelectedColumns.Add(view.SharedFactColumns().FirstOrDefault());
                }
            }
            List<string> missingValList = new List<string>();
            AggregateType fcagg = AggregateType.None;
            // Chart views read filters and joins from their default session; other views use their
            // own filter and join settings, keyed by the primary dataset name.
            var filterClass = view is ChartViewBase ? view.DefaultDBSession.SessionFilters[view.DataSetFact.Name] : view.objFilterClass[view.DataSetFact.Name];
            // All returns true for an empty list, so no filter values at all also counts as
            // unfiltered.
            bool filterNull = FilterVal.All(s => string.IsNullOrEmpty(s));

            List<DataSetFact> DsNames = view is ChartViewBase ? view.DefaultDBSession.Datasets.Where(ds => ds.Name != view.DataSetFactName).ToList() : view.DataSets;

            var filterClByDs = view is ChartViewBase ? view.DefaultDBSession.SessionFilters : view.objFilterClass;
            var viewjoinSettings = view is ChartViewBase ? view.DefaultDBSession.JoinSettings : view.ViewJoinSettingColl;

            // The search runs only for an unfiltered, non-shared FC in a view with other datasets;
            // otherwise the returned list is empty.
            if (view != null && DsNames.Count > 0 && FC.ParentFactName != "Shared" && filterNull)
            {
                MirandaList<FactColumn> SelCol = new MirandaList<FactColumn>();
                DataTable filterDt = null;
                var dicViewFilterFact = new Dictionary<string, string>();
                dicViewFilterFact.Add(view.DataSetFactName, filterClass.ViewFilterFact);
                foreach (var ds in DsNames)
                {
                    dicViewFilterFact.Add(ds.Name, filterClByDs[ds.Name].ViewFilterFact);
                }
                if (SelectedColumns.Any(f => f.ParentFactName == "Shared"))
                {
                    var sharedFC = SelectedColumns.Find(f => f.ParentFactName == "Shared" && FC.FilterKeyName() == f.FilterKeyName());
                    if (sharedFC == null)
                        sharedFC = SelectedColumns.Find(f => f.ParentFactName == "Shared");

                    fcagg = sharedFC.Aggregate;

                    MirandaList<FactColumn> sharedFClist = new MirandaList<FactColumn>();
                    sharedFClist.AddRange(SelectedColumns.Where(f => f.ParentFactName == "Shared"));

                    MirandaList<FactColumn> facts1 = GetFactColumnsFromSameDataSet(SelectedColumns, sharedFC, view, FC, dicViewFilterFact);

                    // The dataset-specific query selects only columns mapped into FC's dataset,
                    // with each dataset's view filter fact applied.
                    DataTable dt = view.IMDDB.GetData(facts1, ResultType.GraphTable, dicViewFilterFact, viewjoinSettings);

                    var fcol = sharedFClist.FirstOrDefault(f => f.FilterKeyName() == FC.FilterKeyName());
                    if (fcol == null)
                        fcol = sharedFClist[0];

                    if (fcol != null)
                    {
                        IEnumerable<DataRow> missScnerio=null;
                        // Rows where FC is empty and the dataset's shared-key column equals a
                        // given key signal a missing join; the key is ColVal's first value (parsed
                        // as Int64 for numeric keys) or the shared column's alias.
                        if (ColVal != null && ColVal.Count > 0)
                        {
                            if (fcol.DataType != DataType.Numeric)
                            {
                                missScnerio = from r in dt.AsEnumerable() where r[FC.GetTypedDataColumn(true).ToString()].Equals(string.Empty) && r[fcol.GetTypedDataColumn(true).ToString() + FC.ParentFactName].Equals(ColVal[fcol][0]) select r;
                            }
                            else if (fcol.DataType == DataType.Numeric)
                            {
                                missScnerio = from r in dt.AsEnumerable() where r[FC.GetTypedDataColumn(true).ToString()].Equals(string.Empty) && r[fcol.GetTypedDataColumn(true).ToString() + FC.ParentFactName].Equals(Int64.Parse(ColVal[fcol][0])) select r;
                            }
                            
                        }
                        else
                        {
                            missScnerio = from r in dt.AsEnumerable() where r[FC.GetTypedDataColumn(true).ToString()].Equals(string.Empty) && r[fcol.GetTypedDataColumn(true).ToString() + FC.ParentFactName].Equals(sharedFC.DbAlias) select r;
                        }

                        //Difference operator identifies the values in secondList that are not in firstlist
                        filterDt = view.IMDDB.GetData(SelectedColumns, ResultType.GraphTable, dicViewFilterFact, viewjoinSettings );
                        // Without such rows, Except returns the distinct shared keys found in the
                        // full selection but absent from FC's dataset. Example: full {East, West,
                        // North}, dataset {East, West} gives ["North"]; DBNull becomes an empty
                        // string.
                        if (missScnerio.Count() == 0)
                        {
                            var firstIDs =dt.AsEnumerable().Select(t => t[sharedFC.DbAlias+FC.ParentFactName]);
                            var secondIDs = filterDt.AsEnumerable().Select(t => t[sharedFC.DbAlias]);
                            var thirdIDs = secondIDs.Except(firstIDs);

                            foreach (var v in thirdIDs)
                            {
                                if (v == System.DBNull.Value)
                                {
                                    missingValList.Add(string.Empty);
                                }
                                else
                                {
                                    missingValList.Add(Convert.ToString(v));
                                }
                            }
                        }
                    }
                    // GetFactColumnsFromSameDataSet may change this column's aggregate, so the
                    // value saved earlier is restored.
                    sharedFC.Aggregate = fcagg;
                }
            }
            return missingValList;
        }

        //method to get the factcolumns from same datsets
        public MirandaList<FactColumn> GetFactColumnsFromSameDataSet(MirandaList<FactColumn> SelectedColumns, FactColumn sharedFC, ViewDataBase view, FactColumn FC, Dictionary<string, string> filterFacts)
        {
            // Maps the selected columns onto FC's dataset. "Shared" columns are resolved to that
            // dataset's column with their aggregate copied, columns already in FC's dataset are
            // kept, and columns from other datasets are replaced by the dataset's shared columns
            // with their aggregate cleared. The returned objects are the view's own, so their
            // aggregate changes persist.
            MirandaList<FactColumn> facts1 = new MirandaList<FactColumn>();
            //here we are finding the factcolumns from same dataset
            foreach (var fc in SelectedColumns)
            {
                MirandaList<FactColumn> facts = new MirandaList<FactColumn>();
                if (!facts.Contains(fc))
                {
                    if (fc.ParentFactName == "Shared")
                    {
                        facts.Add(fc);
                        string col = string.Empty;
                        col = sharedFC.FilterKeyName();
                        if (FC.ParentFactName != "Shared")
                        {
                            FactColumn temp = (view.GetFactColumnByNameForDataset(FC.ParentFactName, col));
                            if (sharedFC.DataType == DataType.Date || sharedFC.DataType == DataType.Time)
                            {
                                if (sharedFC.DateComponents[fc.DateViewOption] != null && sharedFC.DateComponents[fc.DateViewOption].GUID == fc.GUID)
                                {
                                    temp.Aggregate = fc.Aggregate;
                                    temp = view.GetFactColumnByNameForDataset(FC.ParentFactName, fc.DateInternalName);
                                }
                            }
                            if (fc.Name == temp.Name)
                            {
                                temp.Aggregate = fc.Aggregate;
                                if (!facts1.Contains(temp))
                                {
                                    facts1.Add(temp);

                                }
                            }
                            else
                            {
                                FactColumn secFc = facts1.Find(f => f.FilterKeyName() == fc.FilterKeyName());
                                if (secFc == null)
                                {
                                    if (fc.DataType == DataType.Date || fc.DataType == DataType.Time)
                                    {
                                        secFc = (view.GetFactColumnByNameForDataset(FC.ParentFactName, fc.DateInternalName));
                                    }
                                    else
                                    {
                                        secFc = (view.GetFactColumnByNameForDataset(FC.ParentFactName, fc.InternalName));
                                    }

                                    if (secFc != null)
                                    {
                                        if (!(facts1.Contains(secFc)))
                                        {
                                            secFc.Aggregate = fc.Aggregate;
                                            facts1.Add(secFc);
                                        }
                                    }
                                }


                            }

                        }
                    }
                    else if (fc.ParentFactName == FC.ParentFactName)
                    {
                        var vfilterFacts = new Dictionary<string, string>();
                        vfilterFacts.Add(FC.ParentFactName, filterFacts[FC.ParentFactName]);
                        if (sharedFC.Name == fc.Name)
                        {
                            sharedFC.Aggregate = fc.Aggregate;
                        }
                        if (!facts1.Contains(fc))
                        {
                            facts1.Add(fc);
                        }
                    }
                    else
                    {
                        foreach (var item in view.GetFactColumnsbyDatasetName(FC.ParentFactName))
                        {
                            FactColumn fact = view.SharedFactColumns().FirstOrDefault(f => f.FilterKeyName() == item.FilterKeyName());
                            if (fact != null)
                            {
                                item.Aggregate = AggregateType.None;
                                if (!(facts1.Contains(item)))
                                {
                                    facts1.Add(item);
                                }
                            }
                        }
                    }

                }
            }
            return facts1;
        }

        public void ValidateExpressions(DataSetFact currentDataSet)
        {
            // Manual calculated columns whose expression validates to an empty string are removed,
            // as are domain columns whose domain name is not the Name of any column in the
            // dataset. After each removal i is decreased, so the element that moved into the freed
            // position is checked next.
            for (int i = 0; i < currentDataSet.FactColumns.Count;i++ )
            {
                var factColumn = currentDataSet.FactColumns[i];
                if (factColumn.CalcType == CalculationTypes.Manual)
                {
                    var eval = GetExpEvaluator(factColumn.Expression, factColumn);
                    var exp = eval.ValidateExpression(factColumn.Expression);                   
                    if (String.IsNullOrEmpty(exp))
                    {
                        currentDataSet.FactColumns.Remove(factColumn);
                        i--;
                    }
                }
                else if(factColumn.CalcType == CalculationTypes.Domain)
                {
                    var name = factColumn.Properties.ColumnName;
                    if(!currentDataSet.FactColumns.Any(column=>column.Name==name))
                    {
                        currentDataSet.FactColumns.Remove(factColumn); 
                        i--;
                    }
                }
            }
        }
    }
}
