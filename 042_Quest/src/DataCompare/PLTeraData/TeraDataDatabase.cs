/*
 * Loads the schema of one Teradata database into the object tree used for comparison. FillSchema
 * connects if needed and runs a fixed series of catalog queries in this order: tables, views,
 * columns, indexes, foreign keys, triggers. Each row becomes an entity object. The table and view
 * collections created in OnCreated are the shared state: later stages look up parents by name in
 * them, so tables and views must be read before columns, and columns before indexes and foreign
 * keys. Each row has its own try/catch, so a bad row is logged and skipped, while a failure
 * outside a row is logged and rethrown.
 */
using Quest.DataCompare.PL;
using Quest.DataCompare.PL.Enumerators;
using Quest.DataCompare.PL.Helpers;
using Quest.DataCompare.PL.Progress;
using Quest.Toad.Teradata.Settings;
using System;
using System.Collections.Generic;
using System.Data;
using Teradata.Client.Provider;

namespace Quest.DataCompare.PLTeraData
{
    
    public class TeraDataDatabase : Database
    {

        /// <summary>
        /// Creates the table and view collections that FillSchema fills and that later stages index
        /// into by object name. This must run before FillSchema, which calls Add on both and looks
        /// parents up in them.
        /// </summary>
        public override void OnCreated()
        {
            m_itreecollTables = new DictionaryList(SQLObject.TTABLE, true);
            m_itreecollViews = new DictionaryList(SQLObject.TVIEWS, true);
        }


        /// <summary>
        /// Maps a catalog flag to a bool. Only the exact string "Y" gives true; "N", "y", "Y " with
        /// a trailing blank, an empty string and null all give false, because == on strings is
        /// ordinal and case-sensitive.
        /// </summary>
        private bool GetBoolValue(string c)
        {
            if (c == "Y")
                return (true);
            else
                return (false);
        }


        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example
        /// a'b becomes a''b. Null passes through as null, which string.Format then writes as an
        /// empty string.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Reads the database in six stages. Each stage advances the progress, runs one catalog
        /// query and turns each row into an entity attached to this database or to a table or view
        /// already loaded. Cancellation is checked before every row and returns at once, leaving
        /// whatever was already added in the collections and skipping the final completion log.
        /// </summary>
        protected override void FillSchema(ICommandProgress plProgress, List<DatabaseObject> objectList)
        {
            // Built once from the requested objects. Of the queries below, only the column query
            // uses it directly; the other stages pass their name column to CombineQuery instead.
            string nameFilterTemplate = this.GetFilterTemplate(objectList);
            Settings.LogInfo(Settings.Log__ReadingStarted);
            // Logs which parent and database this read belongs to, in the form >>> Parent.Database
            // <<<.
            Settings.LogInfo(string.Format(">>> {0}.{1} <<<", this.Parent.Name, this.Name));
            try
            {
                // An existing connection is reused; only when there is none yet is one opened, so
                // that ServerVersion below can be read from it.
                if (this.Connection.Connection == null)
                {
                    this.Connection.Connect();
                }
                // If the underlying connection is not a TdConnection the cast throws, which the
                // outer catch logs and rethrows before any catalog query runs.
                this.ServerVersion.Value = ((TdConnection)this.Connection.Connection).ServerVersion;
                // Each stage moves CurrentIndex by a fixed amount and sets CurrentStep for the
                // stage about to run. The increments across all stages are 2, 12, 7, 52, 3 and 5,
                // which add up to 81.
                plProgress.CurrentIndex += 2;
                plProgress.SetCaption(ResStrHelper.GetResString("Loader_msg_Reading_Tables"));
                plProgress.CurrentStep = 10;
                Settings.LogInfo(Settings.Log__ReadingTables);
                // Escaped once and reused in every query below, because the database name is
                // written into a quoted literal rather than passed as a command parameter.
                string databaseName = EscapeLiteral(Name);
                string query = string.Empty;
                // UseNonXView picks the catalog view. The TablesV branch keeps only TableKind 'T',
                // while the TablesVX branch keeps 'T' and 'O'. The same switch is applied to the
                // view query and to the column join, so all three stages read the same view
                // family.
                if (TeradataSettings.Instance.UseNonXView)
                {
                    query = string.Format("select tabs.DatabaseName, tabs.TableName, tabs.TableKind\r\n" +
                              "              from DBC.TablesV tabs\r\n" +
                              "              where tabs.TableKind = 'T' and tabs.DatabaseName = '{0}'\r\n" +
                              "              order by tabs.TableName ", databaseName);
                }
                else
                {
                    query = string.Format("Select tabs.DatabaseName, tabs.TableName, tabs.TableKind\r\n" +
                              "          from DBC.TablesVX tabs\r\n" +
                              "          where tabs.DatabaseName = '{0}'         \r\n" +
                              "          and (tabs.TableKind = 'T' or tabs.TableKind = 'O' )\r\n" +
                              "          order by tabs.TableName", databaseName);
                }
                // CombineQuery receives the column that holds the object name. The table and view
                // stages pass true here, while the index, foreign key and trigger stages pass
                // false.
                query = this.CombineQuery(query, new object[]
                {
                    "TableName"
                }, true);
                // The command is assigned to the CurrentCommand member rather than a local, which
                // exposes the running command outside this method. The using disposes it when the
                // stage ends, and the next stage assigns a new one.
                using (this.CurrentCommand = this.Connection.CreateDbCommand(query, null))
                {
                    using (IDataReader dataReader = this.CurrentCommand.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            if (plProgress.IsCancellationRequested)
                            {
                                return;
                            }
                            // A failing row is logged as a warning and skipped, and reading
                            // continues with the next row. One example is a DBNull TableName,
                            // which the (string) cast cannot convert.
                            try
                            {
                                TeraDataTable teraDataTable = new TeraDataTable();
                                this.InitEntity(teraDataTable, (string)dataReader["TableName"]);
                                // The parent is set before the table is added, so the stored table
                                // already points back to this database.
                                teraDataTable.Parent = this;
                                this.m_itreecollTables.Add(teraDataTable);
                            }
                            catch (Exception ex)
                            {
                                Settings.LogWarning(Settings.Log__ExtractionError);
                                Settings.LogException(ex);
                            }
                        }
                    }
                }
                plProgress.CurrentIndex += 12;
                plProgress.SetCaption(ResStrHelper.GetResString("Loader_msg_Reading_Views"));
                plProgress.CurrentStep = 8;
                Settings.LogInfo(Settings.Log__ReadingViews);
                // Both branches keep only TableKind 'V' here, so the view collection never
                // receives table rows.
                if (TeradataSettings.Instance.UseNonXView)
                {
                    query = string.Format("select tabs.DatabaseName, tabs.TableName, tabs.TableKind\r\n" +
                              "              from DBC.TablesV tabs\r\n" +
                              "              where tabs.TableKind = 'V' and tabs.DatabaseName = '{0}'  \r\n" +
                              "              order by tabs.TableName ", databaseName);
                }
                else
                {
                    query = string.Format("Select tabs.DatabaseName, tabs.TableName, tabs.TableKind\r\n" +
                              "        from DBC.TablesVX tabs\r\n" +
                              "        where tabs.DatabaseName = '{0}' \r\n" +
                              "        and tabs.TableKind = 'V'   \r\n" +
                              "        order by tabs.TableName", databaseName);
                }
                query = this.CombineQuery(query, new object[]
                {
                    "TableName"
                }, true);
                using (this.CurrentCommand = this.Connection.CreateDbCommand(query, null))
                {
                    using (IDataReader dataReader = this.CurrentCommand.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            if (plProgress.IsCancellationRequested)
                            {
                                return;
                            }
                            try
                            {
                                TeraDataView teraDataView = new TeraDataView();
                                this.InitEntity(teraDataView, (string)dataReader["TableName"]);
                                teraDataView.Parent = this;
                                this.m_itreecollViews.Add(teraDataView);
                            }
                            catch (Exception ex2)
                            {
                                Settings.LogWarning(Settings.Log__ExtractionError);
                                Settings.LogException(ex2);
                            }
                        }
                    }
                }
                plProgress.CurrentIndex += 7;
                plProgress.SetCaption(ResStrHelper.GetResString("Loader_msg_Reading_Columns"));
                plProgress.CurrentStep = 29;
                Settings.LogInfo(Settings.Log__ReadingColumns);
                // Table columns come from one joined query, while view columns are fetched
                // afterwards with HELP COLUMN. The join still uses the same TablesV/TablesVX
                // choice as the earlier stages.
                string tablesViewName;
                if (TeradataSettings.Instance.UseNonXView)
                {
                    tablesViewName = "DBC.TablesV";
                }
                else
                {
                    tablesViewName = "DBC.TablesVX";
                }
                // The join to the tables view gives every column row its TableKind, which
                // processColumnRecord uses to choose the table or view collection. The left join
                // to IndicesV adds the index type, so a column in several indexes comes back once
                // per index row. The quoted aliases, such as "Column Name" and "Max Length", are
                // the exact names processColumnRecord reads.
                query = "select \r\n                Cols.TableName,\r\n                Tab.TableKind,\r\n" +
                          "                Cols.ColumnId , \r\n                Cols.ColumnName as \"Column Name\",  \r\n                Ind.IndexType as \"IdCol Type\",\r\n                Cols.ColumnType as ColumnType,\r\n                Cols.CharType as \"Char Type\",   \r\n                Cols.ColumnFormat as ColumnFormat, \r\n                Cols.ColumnTitle ColumnTitle, \r\n                Cols.Nullable,\r\n                Cols.IdColType as IsPrimary,       \r\n                COALESCE(Cols.DefaultValue, '') as \"DefaultValue\",\r\n                Cols.DecimalTotalDigits as \"Decimal Total Digits\", \r\n                Cols.DecimalFractionalDigits  as \"Decimal Fractional Digits\",\r\n                Cols.ColumnLength as \"Max Length\", \r\n                UpperCaseFlag             \r\n" +
                          string.Format("           from (dbc.columnsV Cols inner join {0} Tab on Cols.DatabaseName = Tab.DataBaseName and Cols.TableName = Tab.TableName)\r\n            left outer join  dbc.IndicesV Ind on Cols.ColumnName = Ind.ColumnName and Cols.DatabaseName = Ind.DatabaseName and Cols.TableName = Ind.TableName\r\n           where Tab.DatabaseName = '{1}'", tablesViewName, databaseName);
                // {0} in the template is replaced by Tab.TableName. The ordering by ColumnId is
                // appended together with this filter, so both apply only when a template exists.
                if (!string.IsNullOrEmpty(nameFilterTemplate))
                {
                    query = query + " and " + string.Format(nameFilterTemplate, "Tab.TableName") + " order by Cols.ColumnId";
                }
                using (this.CurrentCommand = this.Connection.CreateDbCommand(query, null))
                {
                    using (IDataReader dataReader = this.CurrentCommand.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            if (plProgress.IsCancellationRequested)
                            {
                                return;
                            }
                            // View rows returned by the join are passed over here, because view
                            // columns are loaded below through HELP COLUMN.
                            if (dataReader["TableKind"].ToString() != "V")
                            {
                                this.processColumnRecord(dataReader);
                            }
                        }
                    }
                }
                // The foreach casts every item of base.Views to TeraDataView, so an item of
                // another type would throw and end the load through the outer catch.
                foreach (TeraDataView teraDataView2 in base.Views)
                {
                    // One HELP COLUMN request runs per view, named by its FullName. Its rows go
                    // through the same processColumnRecord as table columns, so they are read by
                    // the same field names.
                    using (this.CurrentCommand = this.Connection.CreateDbCommand(string.Format("HELP COLUMN * From {0}", teraDataView2.FullName), null))
                    {
                        using (IDataReader dataReader = this.CurrentCommand.ExecuteReader())
                        {
                            // Every row returned by HELP COLUMN is read for each view.
                            while (dataReader.Read())
                            {
                                if (plProgress.IsCancellationRequested)
                                {
                                    return;
                                }
                                this.processColumnRecord(dataReader);
                            }
                        }
                    }
                }
                plProgress.CurrentIndex += 52;
                plProgress.SetCaption(ResStrHelper.GetResString("Loader_msg_Reading_Indexes"));
                plProgress.CurrentStep = 28;
                Settings.LogInfo(Settings.Log__ReadingIndexes);
                // Only index types P, Q, K and U are read. Each row describes one column of one
                // index, so an index over several columns arrives as several rows that are merged
                // below.
                query = "select DatabaseName \r\n" +
                          "          , TableName as parent\r\n          , IndexType\r\n          , IndexName as index_name\r\n          , ColumnName as column_name\r\n        from dbc.IndicesV  \r\n        where IndexType in ('P', 'Q', 'K', 'U') \r\n" +
                          string.Format("          and DatabaseName = '{0}'", databaseName);
                query = this.CombineQuery(query, new object[]
                {
                    "parent"
                }, false);
                using (this.CurrentCommand = this.Connection.CreateDbCommand(query, null))
                {
                    using (IDataReader dataReader = this.CurrentCommand.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            if (plProgress.IsCancellationRequested)
                            {
                                return;
                            }
                            try
                            {
                                TeraDataIndex teraDataIndex = new TeraDataIndex();
                                string indexName = string.Empty;
                                // A row without an IndexName gets a name built from table, index
                                // type and column; for example table ORD, type P, column ID gives
                                // noNamePK_ORD_P_ID. Because the column is part of that name, each
                                // column of an unnamed multi-column index becomes an index of its
                                // own.
                                if (dataReader["index_name"] is DBNull)
                                {
                                    indexName = "noNamePK_" + dataReader["parent"].ToString() + "_" + dataReader["indextype"].ToString() + "_" + dataReader["column_name"].ToString();
                                }
                                else
                                {
                                    indexName = dataReader["index_name"].ToString();
                                }
                                this.InitEntity(teraDataIndex, indexName);
                                string indexType = dataReader["indextype"].ToString();
                                // P, Q and K mark the index as being on the primary key; U marks
                                // it as unique and on a unique constraint. Case is ignored in
                                // these comparisons. Only the U branch sets IsUnique, so only U
                                // rows make their columns Unique below.
                                if (indexType.Equals("P", StringComparison.InvariantCultureIgnoreCase) || indexType.Equals("Q", StringComparison.InvariantCultureIgnoreCase) || indexType.Equals("K", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    teraDataIndex.OnPrimaryKey = true;
                                }
                                else if (indexType.Equals("U", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    teraDataIndex.OnUniqueConstraint = true;
                                    teraDataIndex.IsUnique = true;
                                }
                                // The (string) cast throws for a DBNull parent, which skips the
                                // row through the catch.
                                string parentName = (string)dataReader["parent"];
                                // An empty parent name leaves the index unattached. Parents are
                                // looked up only in the table collection, so an index whose table
                                // lookup returns null is not kept.
                                if (parentName != string.Empty)
                                {
                                    TeraDataObjectWithColumns teraDataObjectWithColumns = null;
                                    teraDataObjectWithColumns = (TeraDataObjectWithColumns)
                                       this.m_itreecollTables[parentName];
                                    if (teraDataObjectWithColumns != null)
                                    {
                                        teraDataIndex.Parent = teraDataObjectWithColumns;
                                        // This is the merge step for multi-column indexes. For
                                        // example, index IX arrives with column A and then column
                                        // B. The first row adds IX with A. The second row finds IX
                                        // by FullName (the bare Name), takes the existing object,
                                        // removes it, adds B and re-adds it holding A and B. The
                                        // new object built for that row is discarded together with
                                        // its flags, so the first row decides them.
                                        if (teraDataObjectWithColumns.Indexes.ContainsKey(teraDataIndex.FullName))
                                        {
                                            teraDataIndex = (TeraDataIndex)teraDataObjectWithColumns.Indexes[teraDataIndex.FullName];
                                            teraDataObjectWithColumns.Indexes.Remove(teraDataIndex.FullName);
                                        }
                                        // A null column name still keeps the index, only without
                                        // an indexed column from this row.
                                        if (dataReader["column_name"] != DBNull.Value)
                                        {
                                            string columnName = (string)dataReader["column_name"];
                                            TeraDataColumn teraDataColumn = (TeraDataColumn)teraDataObjectWithColumns.Columns[columnName];
                                            // A column missing from the parent leaves the index
                                            // without that column, but the index is still added.
                                            if (teraDataColumn != null)
                                            {
                                                teraDataColumn.HasIndex = true;
                                                if (teraDataIndex.IsUnique)
                                                {
                                                    teraDataColumn.Unique = true;
                                                }
                                                // IndexedColumns is a SortedList, so adding the same
                                                // column name twice to one index throws
                                                // ArgumentException. That exception reaches the row
                                                // catch, which logs it.
                                                teraDataIndex.IndexedColumns.Add(columnName, teraDataColumn);
                                            }
                                        }
                                        // Re-adding here pairs with the Remove above, so a merged
                                        // index is present again with every column collected so
                                        // far.
                                        teraDataObjectWithColumns.Indexes.Add(teraDataIndex);
                                    }
                                }
                            }
                            catch (Exception ex3)
                            {
                                Settings.LogWarning(Settings.Log__ExtractionError);
                                Settings.LogException(ex3);
                            }
                        }
                    }
                }
                plProgress.CurrentIndex += 3;
                plProgress.SetCaption(ResStrHelper.GetResString("Loader_msg_Reading_ForeignKeys"));
                plProgress.CurrentStep = 33;
                Settings.LogInfo(Settings.Log__ReadingForeignKeys);
                // Each row of All_RI_ChildrenV is one child/parent column pair. This stage does no
                // merging: every row builds a new foreign key holding one referencing column and
                // one referenced column.
                query = "SELECT IndexID,\r\n            IndexName ,\r\n            ChildDB,\r\n            ChildTable ,\r\n            ChildKeyColumn ,\r\n            ParentDB ,\r\n            ParentTable ,\r\n            ParentKeyColumn,\r\n            InconsistencyFlag,\r\n            CreatorName,\r\n            CreateTimeStamp\r\n        FROM DBC.All_RI_ChildrenV\r\n" +
                          string.Format("        WHERE ChildDB = '{0}'", databaseName);
                query = this.CombineQuery(query, new object[]
                {
                    "ChildTable"
                }, false);
                using (this.CurrentCommand = this.Connection.CreateDbCommand(query, null))
                {
                    using (IDataReader dataReader = this.CurrentCommand.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            if (plProgress.IsCancellationRequested)
                            {
                                return;
                            }
                            try
                            {
                                TeraDataForeignKey teraDataForeignKey = new TeraDataForeignKey();
                                string foreignKeyName = string.Empty;
                                // An unnamed key gets a name built from child table, child column,
                                // parent table and parent column. For example, ORD, CUST_ID, CUST
                                // and ID give noNameFK_ORD_CUST_ID_CUST_ID.
                                if (dataReader["IndexName"] is DBNull)
                                {
                                    foreignKeyName = "noNameFK_" + dataReader["ChildTable"].ToString() + "_" + dataReader["ChildKeyColumn"].ToString() + "_" + dataReader["ParentTable"].ToString() + "_" + dataReader["ParentKeyColumn"].ToString();
                                }
                                else
                                {
                                    foreignKeyName = dataReader["IndexName"].ToString();
                                }
                                this.InitEntity(teraDataForeignKey, foreignKeyName);
                                teraDataForeignKey.ReferencingTableName = (string)dataReader["ChildTable"];
                                // The referencing side is this database, matching the ChildDB
                                // filter. The referenced database is taken from the row and may be
                                // a different database.
                                teraDataForeignKey.ReferencingDatabaseName = this.Name;
                                teraDataForeignKey.ReferencingColumns.Add((string)dataReader["ChildKeyColumn"]);
                                teraDataForeignKey.ReferencedColumns.Add((string)dataReader["ParentKeyColumn"]);
                                teraDataForeignKey.ReferencedDatabaseName = (string)dataReader["ParentDB"];
                                teraDataForeignKey.ReferencedTableName = (string)dataReader["ParentTable"];
                                // The key is attached to its child table; if that table is not in
                                // the collection, the key is dropped.
                                TeraDataTable teraDataTable = (TeraDataTable)
                                   this.m_itreecollTables[teraDataForeignKey.ReferencingTableName];
                                if (teraDataTable != null)
                                {
                                    // Flags each child column as part of a foreign key. This
                                    // relies on the column stage having already filled the table's
                                    // Columns.
                                    foreach (string referencingColumn in teraDataForeignKey.ReferencingColumns)
                                    {
                                        TeraDataColumn childColumn = (TeraDataColumn)teraDataTable.Columns[referencingColumn];
                                        childColumn.IsInForeignKey = true;
                                    }
                                    teraDataTable.ForeignKeys.Add(teraDataForeignKey);
                                }
                            }
                            catch (Exception ex4)
                            {
                                Settings.LogWarning(Settings.Log__ExtractionError);
                                Settings.LogException(ex4);
                            }
                        }
                    }
                }
                plProgress.CurrentIndex += 5;
                plProgress.SetCaption(ResStrHelper.GetResString("Loader_msg_Reading_Triggers"));
                plProgress.CurrentStep = 11;
                Settings.LogInfo(Settings.Log__ReadingTriggers);
                // Triggers are selected by SubjectTableDataBaseName, yet each trigger stores the
                // row's own DataBaseName. The query does not restrict that value to this database.
                query = string.Format("SELECT DataBaseName,\r\n                 SubjectTableDataBaseName,\r\n                 TableName,\r\n                 TriggerName,\r\n                 EnabledFlag,\r\n                 ActionTime,\r\n                 Event,\r\n                 Kind,\r\n                 OrderNumber,\r\n                 TriggerComment,\r\n                 RequestText  \r\n            FROM DBC.TriggersV \r\n            WHERE SubjectTableDataBaseName = '{0}' ", databaseName);
                query = this.CombineQuery(query, new object[]
                {
                    "TableName"
                }, false);
                using (this.CurrentCommand = this.Connection.CreateDbCommand(query, null))
                {
                    using (IDataReader dataReader = this.CurrentCommand.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            if (plProgress.IsCancellationRequested)
                            {
                                return;
                            }
                            try
                            {
                                TeraDataTrigger teraDataTrigger = new TeraDataTrigger();
                                this.InitEntity(teraDataTrigger, (string)dataReader["TriggerName"]);
                                // A trigger whose subject table is not found is not kept. A DBNull
                                // TriggerName or TableName makes the string cast throw, and the
                                // row is skipped.
                                TeraDataTable teraDataTable2 = (TeraDataTable)
                                   base.Tables[(string)dataReader["TableName"]];
                                if (teraDataTable2 != null)
                                {
                                    teraDataTrigger.Parent = teraDataTable2;
                                    teraDataTrigger.DatabaseName = (string)dataReader["DataBaseName"];
                                    teraDataTable2.Triggers.Add(teraDataTrigger);
                                }
                            }
                            catch (Exception ex5)
                            {
                                Settings.LogWarning(Settings.Log__ExtractionError);
                                Settings.LogException(ex5);
                            }
                        }
                    }
                }
                Settings.LogInfo(Settings.Log__ExtractingCompleted);
            }
            catch (Exception ex6)
            {
                // This catch handles any failure outside a row's own try/catch, such as
                // connecting, creating a command or reading from the reader. It sets CurrentStep
                // to 1, logs the error and rethrows the original exception with its stack trace.
                // The ReadingCompleted log below is then skipped.
                plProgress.CurrentStep = 1;
                Settings.LogError(Settings.Log__FatalReadingError);
                Settings.LogException(ex6);
                throw;
            }
            Settings.LogInfo(Settings.Log__ReadingCompleted);
        }


        /// <summary>
        /// Builds one column from a catalog row and attaches it to its table or view. The row is
        /// read by the aliases given in the column query, so any reader passed in must expose those
        /// names, including TableName and TableKind. Fields are copied only when not DBNull,
        /// leaving the column's defaults otherwise. Errors are logged and the row is skipped rather
        /// than rethrown, so one bad column does not stop the load.
        /// </summary>
        private void processColumnRecord(IDataReader reader)
        {
            try
            {
                TeraDataColumn teraDataColumn = new TeraDataColumn();
                this.InitEntity(teraDataColumn, (string)reader["Column Name"]);
                teraDataColumn.Name = (string)reader["Column Name"];
                // ColumnId has no DBNull check, so a null id makes Convert.ToInt32 throw and the
                // catch skips the row. The same holds for a null "Column Name" above.
                teraDataColumn.ColID = Convert.ToInt32(reader["ColumnId"]);
                if (reader["ColumnType"] != DBNull.Value)
                {
                    // Trimmed so that a padded code such as "CV " becomes "CV", the exact form the
                    // switch in TeraDataDatatypes matches.
                    teraDataColumn.DataType = ((string)reader["ColumnType"]).Trim();
                }
                if (reader["Char Type"] != DBNull.Value)
                {
                    teraDataColumn.CharacterType = Convert.ToInt32(reader["Char Type"]);
                }
                if (reader["Max Length"] != DBNull.Value)
                {
                    teraDataColumn.Length = Convert.ToInt32(reader["Max Length"]);
                }
                if (reader["Decimal Total Digits"] != DBNull.Value)
                {
                    teraDataColumn.Precision = Convert.ToInt32(reader["Decimal Total Digits"]);
                }
                if (reader["Decimal Fractional Digits"] != DBNull.Value)
                {
                    teraDataColumn.Scale = Convert.ToInt32(reader["Decimal Fractional Digits"]);
                }
                if (reader["Nullable"] != DBNull.Value)
                {
                    teraDataColumn.IsNullable = this.GetBoolValue((string)reader["Nullable"]);
                }
                if (reader["DefaultValue"] != DBNull.Value)
                {
                    // For table rows the query's COALESCE turns a missing default into '', so
                    // DataDefault becomes an empty string rather than staying unset.
                    teraDataColumn.DataDefault = ((string)reader["DefaultValue"]).Trim();
                }
                if (reader["IsPrimary"] != DBNull.Value)
                {
                    // Any non-null IsPrimary value, which the query takes from IdColType, sets
                    // IsIdentity. The value itself is kept as IdentityType.
                    teraDataColumn.IdentityType = (string)reader["IsPrimary"];
                    teraDataColumn.IsIdentity = true;
                }
                // Only P, Q or K from the joined IndicesV row mark the column as part of the
                // primary key; the value is trimmed and compared without case. A column in several
                // indexes arrives once per index, and the merge below keeps this flag if any of
                // its rows set it.
                if (reader["IdCol Type"] != DBNull.Value && (reader["IdCol Type"].ToString().Trim().Equals("P", StringComparison.InvariantCultureIgnoreCase) || reader["IdCol Type"].ToString().Trim().Equals("Q", StringComparison.InvariantCultureIgnoreCase) || reader["IdCol Type"].ToString().Trim().Equals("K", StringComparison.InvariantCultureIgnoreCase)))
                {
                    teraDataColumn.IsInPrimaryKey = true;
                }
                if (reader["ColumnFormat"] != DBNull.Value)
                {
                    teraDataColumn.ColumnFormat = (string)reader["ColumnFormat"];
                }
                string key = (string)reader["TableName"];
                TeraDataObjectWithColumns teraDataObjectWithColumns = null;
                // TableKind chooses the collection: "V" goes to views, while "T" or "O" go to
                // tables. Any other kind leaves the column with no parent, so it is built but
                // discarded.
                string tableKind = reader["TableKind"].ToString().Trim();
                if (tableKind == "V")
                {
                    teraDataObjectWithColumns = (TeraDataObjectWithColumns)
                       this.m_itreecollViews[key];
                }
                else if (tableKind == "T" || tableKind == "O")
                {
                    teraDataObjectWithColumns = (TeraDataObjectWithColumns)
                       this.m_itreecollTables[key];
                }
                else
                {
                    teraDataObjectWithColumns = null;
                }
                if (teraDataObjectWithColumns != null)
                {
                    teraDataColumn.Parent = teraDataObjectWithColumns;
                    // Columns are keyed by name, so a row repeated by the index join is merged
                    // into the column already added instead of being added again.
                    TeraDataColumn existingColumn = (TeraDataColumn)teraDataObjectWithColumns.Columns[teraDataColumn.Name];
                    // Only IsInPrimaryKey is merged into the existing column. Every other value
                    // from a later row is dropped, so the first row seen for a column decides its
                    // type, length and other fields.
                    if (existingColumn != null)
                    {
                        if (teraDataColumn.IsInPrimaryKey)
                        {
                            existingColumn.IsInPrimaryKey = true;
                        }
                    }
                    else
                    {
                        teraDataObjectWithColumns.Columns.Add(teraDataColumn.Name, teraDataColumn);
                    }
                }
            }
            catch (Exception ex)
            {
                Settings.LogWarning(Settings.Log__ExtractionError);
                Settings.LogException(ex);
            }
        }


        private System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(",");
    }

}
