using System;
using System.Data;
using System.Collections.Generic;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
using Quest.FastData;
using Quest.Analytics.Model.DataSession;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// 5.2 ALL CHANGES
    /// </summary>
    public delegate void IMDBRefreshHandler(IIMDBInterface IMDB);

    /// <summary>
    /// Runs a query against the hub repository and returns the resulting strings.
    /// </summary>
    public delegate IEnumerable<string> ProcessOnHubRepository(string query);
    
    /// <summary>
    /// Contract for the in-memory data store holding data set tables, filter fact tables and
    /// snapshots.
    /// </summary>
    public interface IIMDBInterface : Quest.Analytics.Utils.IComponentXML
	{
        Workbook CurentWorkbook { get; set; }
        StartOfYear StartOfYear { get; set; }
        /// <summary>
        /// Lower-level engine behind this store, given out read-only.
        /// </summary>
        DataStoreEngine stsdbConnector { get; }
        /// <summary>
        /// Gets a unique table name that can be used as a factName or dataTable string.
        /// </summary>
        /// <param name="aName"></param>
        /// <returns></returns>
        string CatalogGetValidName(string aName);

        /// <summary>
        /// Sets the table name inside the DB
        /// </summary>
        /// <param name="friendlyName">factName that the shell OM uses to reference the DB table.</param>
        /// <param name="internName">physical SQlite table name of this object</param>
       void SetValidName(string friendlyName, string internName);


        /// <summary>
        /// Builds a value-group column from the values of the source column.
        /// </summary>
        void CreateGroupFactColumn(ValueGroupFactColumn groupFactColumn, FactColumn sourcefactColumn);
        bool ValidateNumericDateGroupRules(FactColumn selectedCol, List<NumericDateGroup> groups);
        /// <summary>
        /// Loads rows from the reader into the store; the result reports success.
        /// </summary>
        bool LoadData(DataReader reader);
        bool PublishServiceLoadData(DataSetFact connectionFact, FastData.FastTable factData);
        bool LoadValidateStepData(DataReader reader);
		void ReleaseConnection();
		void SaveDatabase(string location);
		void OpenDatabase(string location);
        IEnumerable<string> DatabaseFiles();
		/// <summary>
		/// Returns data for the columns, limited to rows listed in the named filter fact table.
		/// </summary>
		DataTable GetData(MirandaList<FactColumn> factColumns, ResultType resultType, string filterFactName = "");
        /// <summary>
        /// Data Reader for SendTo Excel to get Rowid along with Data.
        /// </summary>
        /// <param name="datasetFact"></param>
        /// <returns></returns>
        DataTable GetFactData(DataSetFact datasetFact);
        DataTable GetFactData(DataSetFact datasetFact, bool useDatasetFactColumns);
        /// <summary>
        /// Overload for views that join several data sets, each with its own filter fact given in
        /// filterFacts.
        /// </summary>
        DataTable GetData(MirandaList<FactColumn> viewfactColumns, ResultType resultType,
          Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings);
        DataTable GetDataForSendTo(MirandaList<FactColumn> columns, ResultType resultType, string filterFactName);
        FastData.FastTable GetFastDataTable(MirandaList<FactColumn> factColumns, ResultType resultType, string filterFactName);
        /// <summary>
        /// Same as GetData, but returns the store's own table type instead of a DataTable.
        /// </summary>
        FastData.FastTable GetFastDataTable(MirandaList<FactColumn> viewfactColumns, ResultType resultType, Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings, JoinType joinType);
        IEnumerable<FastRow> GetDataRows(MirandaList<FactColumn> factColumns, ResultType resultType, string filterFactName);
        IEnumerable<FastRow> GetDataRows(MirandaList<FactColumn> viewfactColumns, ResultType resultType, Dictionary<string, string> filterFacts, ViewJoinCollection joinSettings, JoinType joinType);
        /// <summary>
        /// Gives rows one at a time for data sets too large to read into one table.
        /// </summary>
        IEnumerable<FastRow> GetDataRowsForLargeData(MirandaList<FactColumn> viewfactColumns, ResultType resultType, string filterFactName);

        long GetMaxDataLength(FactColumn fc);
        /// <summary>
        /// Longest value length per column, keyed by column name.
        /// </summary>
        Dictionary<string, int> GetMaxDataLength(MirandaList<FactColumn> factColumns, ViewJoinCollection joinSettings);
        List<string> GetBoundaryFactData(FactColumn fc, List<DataSetFact> DsNames);
        int GetDistinctValuesCount(FactColumn factColumn, List<DataSetFact> DataSet);
        List<string> getDistinctStringValues(FactColumn objFactColumn);
        DataTable GetDistinctValues(FactColumn factColumn, List<DataSetFact> DsNames);
        /// <summary>
        /// Values of a column shared between data sets that remain after filtering by another
        /// column.
        /// </summary>
        List<String> GetSharedDimValuesByFilter(FactColumn FilteringFc, FactColumn filterDSFSharedFc, FactColumn otherDSFsharedFc, string filterfactTable);
        #region QDSCODE

        /// <summary>
        /// Callback used to evaluate queries against the hub repository.
        /// </summary>
        ProcessOnHubRepository QDSEvaluateMethod { get; set; }

        #endregion


        /// <summary>
        /// Method to remove the rows from the respective FF as per FFs which are being deleted.
        /// 
        /// </summary>
        /// <param name="strDatasetName"></param>
        /// <param name="filterFact"></param>
        void DeleteRowsByFilterFact(String strDatasetName, HashSet<uint> filterFact);
        /// <summary>
        /// Method to Remove rows from FF as per deleted  Rowids
        /// </summary>
        /// <param name="strDatasetName"></param>
        /// <param name="filterFact"></param>
        /// <param name="keepRowIds"></param> true if we want to keep all the Rowids i.e false for deletion
        void DeleteRowsByFilterFact(String strDatasetName, HashSet<uint> filterFact, bool keepRowIds);
        /// <summary>
        /// Method to Get Filter Fact Names by fact name
        /// </summary>
        /// <param name="datasetFactName"></param>
        /// <returns></returns>
        List<string> GetAllVFFNameByDatasetName(string datasetFactName);


        /// <summary>
        /// Method to update the respective view filter fact tables as per deleted Rowids
        /// </summary>
        /// <param name="viewFF"></param>
        /// <param name="rowIds"></param>
        void UpdateViewFFTableOnRowDelete(string viewFF,HashSet<uint> rowIds);

        /// <summary>
        /// checks if rowids exist for numeric column
        /// </summary>
        /// <param name="deletedRowIDs"></param>
        /// <param name="fc"></param>
        /// <returns></returns>
        /// 
        bool CheckIfRowIdsExistsForNumeric(HashSet<uint> deletedRowIDs, FactColumn fc);
        /// <summary>
        /// checks if rowids exist for String or Date column
        /// </summary>
        /// <param name="rowIds"></param>
        /// <param name="fc"></param>
        /// <returns></returns>
        /// 
        bool CheckIfRowIdsExistsForStringAndDate(HashSet<uint> rowIds, FactColumn fc);
		/// <summary>
		/// Builds the filter fact for a column from the chosen operator, selected values,
		/// expressions and aggregate values.
		/// </summary>
		void GetActiveFilterFact(FactColumn factColumn, string stringOperator, List<string> SelectedValues, List<string> ExpValues, List<string> AggValues, ValueSelectionType valueType);
		/// <summary>
		/// Returns the row ids that pass the filter over the given columns.
		/// </summary>
		HashSet<uint> FetchFilterFact(MirandaList<FactColumn> factColumns, Filter FilterClass);
        void RefreshViewFilterFact(MirandaList<FactColumn> factColumns, Filter filterClass);
        List<String> GetEvaluatedExp(Filter FilterClass, FactColumn FilteringFactCol);
        /// <summary>
        /// Lists the filter values of a join column that have no match in the other data sets of
        /// the view.
        /// </summary>
        List<String> checkMissingJoinValues(FactColumn FC, List<string> FilterVal, ViewDataBase view, MirandaList<FactColumn> SelectedColumns, Dictionary<FactColumn, List<string>> ColVal);
        FactColumn getSharedFCForMissingJoinValues(FactColumn FC, ViewDataBase view, MirandaList<FactColumn> SelectedColumns);
        MirandaList<FactColumn> GetFactColumnsFromSameDataSet(MirandaList<FactColumn> SelectedColumns, FactColumn sharedFC, ViewDataBase view, FactColumn FC, Dictionary<string, string> filterFacts);

		/// <summary>
		/// Get the DB column that represents the FactColumn.
		/// </summary>
		/// <param name="fc"></param>
		/// <returns></returns>
		IMDBObject GetDBColumn(FactColumn fc);


        /// <summary>
        /// Get the DB fact that represents a Datasetfact.
        /// </summary>
        /// <param name="dsf"></param>
        /// <returns></returns>
        IMDBFact GetDBFact(DataSetFact dsf, bool LinkColumns);

        /// <summary>
        /// Pass DBName of IMDB column to get column information from cache in memory
        /// </summary>
        /// <param name="imdbColumnName"></param>
        /// <returns></returns>
        IMDBObject GetRegisteredDBColumn(string imdbColumnName, string datasetName);

        /// <summary>
        /// Pass factcolumn to get the column information from cache in memory
        /// </summary>
        /// <param name="fc"></param>
        /// <returns></returns>
        IMDBObject GetRegisteredDBColumn(FactColumn fc);

        /// <summary>
        /// Pass DSF to  get the table information from cache in memory
        /// </summary>
        /// <param name="dsf"></param>
        /// <returns></returns>
        IMDBFact GetRegisteredDBFact(DataSetFact dsf, bool LinkColumns);


        /// <summary>
        /// Used when we have config DS changes data type
        /// Create temp dataset to store
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="dt"></param>
        void CreateTempDataSet(DataSetFact ds, DataTable dt);
        void CreateTempDataSet(DataSetFact ds, FastData.FastTable dt);


        /// <summary>
        /// Makes a read-only table under the given name holding the chosen columns.
        /// </summary>
        void CreateTableForColumns(MirandaList<FactColumn> factColumns, ResultType resultType, string m_readOnlyDataTableName);

        FastData.FastTable GetFastTable(MirandaList<FactColumn> factColumns, ResultType resultType, string m_readOnlyDataTableName);

        IEnumerable<Object[]> GetIMDBData(MirandaList<FactColumn> factColumns, ResultType resultType);

        /// <summary>
        /// Can limit the rows by a view filter fact and add each row's row id to the output.
        /// </summary>
        IEnumerable<Object[]> GetIMDBData(MirandaList<FactColumn> factColumns, ResultType resultType, string ViewFilterFactName, bool getRowId);

        /// <summary>
        /// Joins a second data set into the primary one on the given column pairs; new columns from
        /// the step are registered in the store.
        /// </summary>
        void FactMergeJoin(string primaryDataset, string friendlyNameOfSecDS, JoinType joinType, List<KeyValuePair<FactColumn, FactColumn>> factColPairs,
           List<KeyValuePair<FactColumn, FactColumn>> joinColPairs, MirandaList<FactColumn> stepsNewColsToRegister, bool caseSensitive);

        /// <summary>
        /// Appends the rows of a second data set to the primary one, matching columns by the given
        /// pairs.
        /// </summary>
        void FactMergeUnion(string primaryDataset, string friendlyNameOfSecDS, UnionType unionType, List<KeyValuePair<FactColumn, FactColumn>> list,
            MirandaList<FactColumn> previousStepFactColumns, bool caseSensitive);

        /// <summary>
        /// Removes the store's registration for a data set that is being deleted.
        /// </summary>
        void UnregisterFactOnFactDelete(DataSetFact facttable);
        void DropSnapshotTable(string tempFactTable);
        bool IsDatasetPresent(string datasetname);
        bool IsSnapshotTablePresent(string tableName);
        FastData.FastTable GetSnapshotTable(string tableName);
        bool IsDimTablePresent(FactColumn fc);
        bool IsFMRTablePresent(FactColumn fc);

        bool IsViewFactTablePresent(string ViewFactName);
        void CreateDomain(DomainColumn domainColumn);

        /// <summary>
        /// Function to update the is selcted status of factcolumns in the SQLite database 
        /// </summary>
        /// <param name="factColumns"></param>
        void SelectedColumns(MirandaList<FactColumn> factColumns);
        void UnregisterFactColumn(FactColumn column);
        void SetFilterRemoveState(bool Remove);
        /// <summary>
        /// Row counts from matching the given columns between two data sets, keyed by name.
        /// </summary>
        Dictionary<string, int> CountExist(string masterDS, string targetDS, MirandaList<FactColumn> factColumns);
        void SetObjClassFilter(Filter objFilter);
        int GetCountofRowsinResultSet(MirandaList<FactColumn> factColumns, string filterFact);
        void CreateFilterFactTableCopy(Filter oldFilter, Filter newFilter);
        /// <summary>
        /// Updates the shared filter facts for a column used by several data sets; IsRemoveFilter
        /// selects removal instead of update.
        /// </summary>
        void UpdateSharedFilterFacts(Filter objFilter, FactColumn sharedFc, List<String> filterValues, string keySharedCFF, bool IsRemoveFilter);
        void RemoveSharedFilter(Filter removedFilter, Dictionary<string, Filter> existingFilters, List<string> removeSCFFTableList);
        /// <summary>
        /// Replaces oldValue with newValue in the given rows; CaseSensitive controls how the old
        /// value is matched.
        /// </summary>
        void PerformDimValEdit(FactColumn selectedCol, object oldValue, object newValue, HashSet<uint> rowIds, bool CaseSensitive);

		/// <summary>
		/// Row ids stored in the named view filter fact table.
		/// </summary>
		HashSet<uint> GetFactRowId(string ViewFilterFact);
        void CreateFilterFactTableForChartSendToExcel(string filterFactTableName, HashSet<uint> FilterFact);
        void ClearAllFilterFactTables(Dictionary<string, Filter> existingFilters);
        void CalcualateColumn(FactColumn fc, String filterfact);
        void CreateDomainLinkedFactColumn(FactColumn oldFC, FactColumn newFC);

		#region Calculation
		void UpdateCalculations(MirandaList<FactColumn> fcList, String filterfact);
		#endregion


        #region Issue_fix_for_stack_overflow_18559:1_FE_Context_Menu_Total_value_in_Percentage


        void ColumnCacheAddColumn(FactColumn fc);


        void ColumnCacheRemoveColumn(FactColumn fc);


        /// <summary>
        /// forceCacheClear asks for the cache entry to be cleared even where it would otherwise be
        /// kept.
        /// </summary>
        void ColumnCacheRemoveColumn(FactColumn fc, Boolean forceCacheClear);

        #endregion

        /// <summary>
        /// calls STSDB's flush() function to write all unsaved data to the disk.
        /// </summary>
        /// <param name="dsf"></param>
        void FlushAllCachedBuffers(DataSetFact dsf);//May_Issue_Fix_Dashboard_Refresh

        /// <summary>
        /// The inner content has a tolerance to Refresh function .
        /// Method to Signal Dataset load iterator when new datset task is started or finished
        /// </summary>
        /// <param name="SignalType"></param>
        void SignalDataLoadIterator(DataScanSignalType SignalType);
        /// <summary>
        /// Sorts the table by the sort columns, with dimension and unbound columns used in the
        /// order.
        /// </summary>
        FastData.FastTable SortData(FastData.FastTable dt, List<SortColumn> SortedColumns, List<FactColumn> DimColumn, DBSession session, List<UnboundColumn> unboundCols);
        /// <summary>
        /// Adds a computed unbound column to the table and returns the table holding it.
        /// </summary>
        FastData.FastTable AddColumn(UnboundColumn col, FastData.FastTable ft, ViewDataBase view);
        void SetNestedExpressionForUnboundColumn(UnboundColumn col,List<FactColumn> unboundColumns,List<FactColumn> selectedColumns);
        void SaveSnapshotTable(string tableName, FastData.FastTable ft);
        void DropFilterFactTable(string sharedCFFTableName);
    }
}
