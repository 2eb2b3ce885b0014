/*
 * Finds the rows of a Sybase table that occur more than once and shows them in an editable grid.
 * ShowForm calls GetDuplicateRows, which resolves the quoted database and table names and builds
 * column lists and join clauses. It then copies the duplicated groups into tempdb..duptable and
 * the matching rows, under "_"-suffixed names and with an identity key DupPrimaryID, into
 * tempdb..duptable2. The grid is loaded from duptable2 with generated insert and update commands.
 * Posting grid edits writes them to duptable2, deletes every copy of the duplicated rows from the
 * source table, reinserts duptable2's rows and refreshes.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Grid;
using Quest.Toad.Gui;

namespace Quest.Toad.SAP.Doe
{
    // Document listing and editing the duplicate rows of a table.

    public sealed class SybaseDuplicatesEditForm : Quest.Toad.Db.TableDuplicatesEditForm
    {
        /// <summary>
        /// Filled once by GetColumnLists and spliced into SQL on every rebuild and post; they are
        /// only appended to, never cleared.
        /// </summary>
        private readonly StringBuilder _aliasColumnList;
        private readonly StringBuilder _allColumnList;
        private readonly StringBuilder _revertAllColumnList;
        private readonly StringBuilder _groupColumnList;
        private readonly StringBuilder _groupSelectColumnList;
        private readonly StringBuilder _whereClause;
        private readonly StringBuilder _whereClauseAlt;

        /// <summary>
        /// Adapter over tempdb..duptable2. It is replaced on each RetrieveDupTempRows call and
        /// carries the generated insert and update commands.
        /// </summary>
        private ToadDataAdapter _dupsAdapter;
        private FastTable _resultTable;
        private string _dbName;
        private string _dupsTable;
        private SybaseConnection _connection;

        /// <summary>
        /// Row count from the last load of duptable2. ResultTableRowChanged also uses it as a
        /// counter that hands out DupPrimaryID values to new grid rows.
        /// </summary>
        private int _rowCount;

        public SybaseDuplicatesEditForm()
        {
            _aliasColumnList = new StringBuilder();
            _allColumnList = new StringBuilder();
            _revertAllColumnList = new StringBuilder();
            _groupColumnList = new StringBuilder();
            _groupSelectColumnList = new StringBuilder();
            _whereClause = new StringBuilder();
            _whereClauseAlt = new StringBuilder();

            // Hiding Append and Remove leaves the grid able to edit existing rows but not to add
            // or delete them from the navigator.
            toadGridControl1.CustomPostChanges +=
                toadGridControl1_CustomPostChanges;
            toadGridControl1.Navigator.Buttons.Append.Visible = toadGridControl1.Navigator.Buttons.Remove.Visible =
                                                                false;
        }


        /// <summary>
        /// Only the first object is used, so an empty targetTrls throws IndexOutOfRangeException.
        /// </summary>
        public static void ShowForm(object sender, Quest.Toad.Trl.ITrl[] targetTrls)
        {
            var tableSwitch = new SybaseDuplicatesEditForm();

            tableSwitch.GetDuplicateRows(targetTrls[0]);


            // The document is added only when at least one duplicate row was loaded; otherwise a
            // message is shown and the form never opens.
            if (tableSwitch._rowCount > 0) {
                Quest.Toad.Util.Global.MainForm.AddDocument(tableSwitch);
            } else {
                Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Util.Global.GetString("No duplicate records found"));
            }
        }

        protected override int GetDuplicateRows(Quest.Toad.Trl.ITrl table)
        {
            _connection = Quest.Toad.Util.Global.CurrentConnection as SybaseConnection;
            if (_connection != null)
            {
                var scheme = _connection.Scheme;
                // _dbName is the Parser.Schema part, quoted only when the scheme requires it;
                // BuildTempTable issues a USE on it.
                _dbName = (scheme.NeedsQuoteInSql(_connection, table.Parser.Schema))
                              ? scheme.Quote(_connection, table.Parser.Schema, false)
                              : table.Parser.Schema;
                // Quoting is decided by the object name alone; when it needs quotes, both Extra[0]
                // and the object name are quoted before being joined with a dot.
                bool quoted = scheme.NeedsQuoteInSql(_connection, table.Parser.DatabaseObject);
                // define our final owner.table string to use in SQL
                _dupsTable = quoted
                                  ? String.Format("{0}.{1}", scheme.Quote(_connection, table.Parser.Extra[0], true),
                                                  scheme.Quote(_connection, table.Parser.DatabaseObject, true))
                                  : String.Format("{0}.{1}", table.Parser.Extra[0], table.Parser.DatabaseObject);
            }

            // key column added to the temp table
            KeyColumn = "DupPrimaryID";
            // build our tab title
            Caption = Quest.Toad.Util.Global.GetString("{0} - {1}", Caption, table.Parser.DatabaseObject);

            // GetColumnLists must run before BuildTempTable, because every SELECT INTO there
            // splices in the lists it builds.
            GetColumnLists(table);
            BuildTempTable();

            _rowCount = RetrieveDupTempRows();

            return _rowCount;
        }


        /// <summary>
        /// Runs a statement that returns no rows by executing the adapter's select command; the
        /// param values are passed through to Adapter.
        /// </summary>
        private void ExecuteNonQuery(string sql, params object[] param)
        {
            ToadDataAdapter adapter = _connection.Adapter(sql, param);
            adapter.DbDataAdapter.SelectCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// On post: pending edits go to duptable2 first, then the source table is rewritten from
        /// duptable2 and the grid is reloaded.
        /// </summary>
        protected override void toadGridControl1_CustomPostChanges(object sender,
                                                                   ToadGridControl.CustomPostChangesEventArgs args)
        {
            var tableSwitch = toadGridControl1.DataSource as FastTable;
            try
            {
                // Nothing is sent unless the grid's table has pending changes and an adapter from
                // RetrieveDupTempRows exists.
                if (tableSwitch != null && tableSwitch.HasChanges && _dupsAdapter != null)
                {
                    // Sends the pending rows to duptable2 through the insert and update commands
                    // built in CreateInsertCommand and CreateUpdateCommand.
                    _dupsAdapter.Update(tableSwitch);
                    // The changed rows are copied into a DataTable before AcceptChanges clears
                    // their row states, so the loop below can still see which rows were added or
                    // modified.
                    var dataTable = tableSwitch.GetChanges(new DefaultFastConversion());
                    tableSwitch.AcceptChanges();

                    if (dataTable != null)
                    {
                        foreach (DataRow dr in dataTable.Rows)
                        {
                            // Each added or modified row is removed from the grid table by its
                            // DupPrimaryID, and AcceptChanges runs after each removal so the
                            // removals are not left pending.
                            if (dr.RowState == DataRowState.Added || dr.RowState == DataRowState.Modified)
                            {
                                FastRow FastRow = tableSwitch.FindFirstRow("DupPrimaryID", dr["DupPrimaryID"]);
                                if (FastRow != null)
                                {
                                    tableSwitch.Rows.Remove(FastRow);
                                    tableSwitch.AcceptChanges();
                                }
                            }
                        }
                    }

                    IDbConnection conn = _connection.Db(ConnectionType.Trl);
                    //create the backup temp table
                    ExecuteNonQuery(
                        "IF EXISTS (SELECT name from tempdb..sysobjects WHERE name = 'duptable' AND type = 'U') DROP TABLE tempdb..duptable");
                    // duptable is rebuilt from the table's current contents so that the DELETE
                    // below can find every duplicated group.
                    ExecuteNonQuery("SELECT * INTO tempdb..duptable FROM " + _dupsTable + " GROUP BY " + _groupColumnList +
                                    " HAVING count(*) > 1");
                    ExecuteNonQuery("COMMIT");

                    // Deletes every source row whose columns all equal, or are both null in, a row
                    // of duptable. This removes all copies of each duplicated row, not just the
                    // surplus ones.
                    ExecuteNonQuery("DELETE " + _dupsTable + " FROM " + _dupsTable +
                                    " INNER JOIN tempdb..duptable ON " + _whereClauseAlt);

                    ExecuteNonQuery(
                        "IF EXISTS (SELECT name from tempdb..sysobjects WHERE name = 'duptable' AND type = 'U') DROP TABLE tempdb..duptable");
                    // Reinserts duptable2's rows under their original column names;
                    // _revertAllColumnList maps each alias back (for column name it reads "name_
                    // name"). DupPrimaryID is not in the list, so the identity key is not copied.
                    ExecuteNonQuery("INSERT INTO " + _dupsTable + " SELECT " + _revertAllColumnList +
                                    " FROM tempdb..duptable2");

                    // After the commit, the refresh rebuilds both temp tables from the rewritten
                    // table and reloads the grid.
                    _connection.CommitConnection(conn);
                    btnRefresh_click(null, null);
                }
            }
            catch (Exception ex)
            {
                // On any failure the grid's pending edits are discarded and the exception is
                // reported through the notification manager.
                if (tableSwitch != null)
                {
                    tableSwitch.RejectChanges();
                }
                Notification.NotificationManager.Exception(this, ex);
            }
            // Both the success path and the failure path re-enable Refresh and mark the post as
            // handled.
            btnRefresh.Enabled = true;
            args.Handled = true;
        }

        /// <summary>
        /// Rebuilds both temp tables from the table's current data and reloads the grid, reusing
        /// the column lists built earlier.
        /// </summary>
        protected override void btnRefresh_click(object sender, EventArgs e)
        {
            BuildTempTable();
            _rowCount = RetrieveDupTempRows();
        }

        /// <summary>
        /// Refresh stays disabled while the grid table has unsaved changes. A newly added row
        /// without a DupPrimaryID gets the next counter value; with _rowCount 5, for example, the
        /// new row gets 6 and _rowCount becomes 6.
        /// </summary>
        private void ResultTableRowChanged(object sender, FastRowChangedArgs e)
        {
            btnRefresh.Enabled = !_resultTable.HasChanges;
            if (e.Operation == FastRowChangedArgs.RowOperation.Add && (e.OldRow == null) &&
                (e.NewRow.GetValue(_resultTable.Columns.IndexOf("DupPrimaryID")) == null))
            {
                e.NewRow.SetValue((long)(++_rowCount), _resultTable.Columns.IndexOf("DupPrimaryID"));
            }
        }

        /// <summary>
        /// Builds every SQL fragment from the table's columns. For a varchar(30) column called name
        /// it appends "a.name name_", "name name_", "name_ name", "name", "substring(name,1,20)"
        /// and "(a.name = b.name or (b.name is null and a.name is null))", plus the same comparison
        /// between duptable and the source table.
        /// </summary>
        private void GetColumnLists(Quest.Toad.Trl.ITrl table)
        {
            // get columns for table
            var scheme = _connection.Scheme;
            SAP.Trl.ASE.Table.TableTrl tableSwitch = new SAP.Trl.ASE.Table.TableTrl(table.Parser.Schema,
                                                                  table.Parser.DatabaseObject, table.Parser.Extra[0],
                                                                  null, _connection);
            var columns = tableSwitch.GetColumnTrls();

            foreach (SAP.Trl.ASE.Column.ColumnTrl columnTrl in columns)
            {
                string quotedColumn;
                if (scheme.NeedsQuoteInSql(_connection, columnTrl.Name))
                {
                    quotedColumn = scheme.Quote(_connection,
                                                columnTrl.Name, true);
                }
                else
                {
                    quotedColumn = columnTrl.Name;
                }

                // Separators go before every column except the first. Both groups of lists gain
                // one entry per column, so the two length checks agree.
                if (_aliasColumnList.Length > 0)
                {
                    _aliasColumnList.Append(", ");
                    _allColumnList.Append(", ");
                    _revertAllColumnList.Append(", ");
                }

                if (_groupColumnList.Length > 0)
                {
                    _groupSelectColumnList.Append(", ");
                    _groupColumnList.Append(", ");
                    _whereClause.Append(" and ");
                    _whereClauseAlt.Append(" and ");
                }

                _aliasColumnList.Append("a." + quotedColumn + " " + columnTrl.Name + "_");
                _allColumnList.Append(quotedColumn + " " + columnTrl.Name + "_");
                _revertAllColumnList.Append(columnTrl.Name + "_ " + quotedColumn);
                _groupSelectColumnList.Append(quotedColumn);
                // varchar and univarchar columns longer than 20 are grouped on their first 20
                // characters only. Shorter columns, and all other types, are grouped on the full
                // value.
                if (columnTrl.RawDatatype.Equals("varchar") || columnTrl.RawDatatype.Equals("univarchar"))
                {
                    if (columnTrl.Length > 20)
                    {
                        _groupColumnList.Append(string.Format("substring({0},1,20)", quotedColumn));
                    }
                    else
                    {
                        _groupColumnList.Append(quotedColumn);
                    }
                }
                else
                {
                    _groupColumnList.Append(quotedColumn);
                }
                // Null-safe equality: two nulls count as a match here, which a plain = comparison
                // would not give.
                _whereClause.Append("(a." + quotedColumn + " = b." + quotedColumn +
                                    " or (b." + quotedColumn + " is null and a." + quotedColumn + " is null))");
                _whereClauseAlt.Append("(tempdb..duptable." + quotedColumn + " = " + _dupsTable + "." + quotedColumn +
                                       " or (" + _dupsTable + "." + quotedColumn + " is null and tempdb..duptable." +
                                       quotedColumn + " is null))");
            }
        }

        /// <summary>
        /// Order: switch to the table's database, drop both temp tables if present, and copy groups
        /// with count(*) &gt; 1 into duptable. Then copy the source rows matching duptable, under
        /// aliased names, into duptable2. Finally add an identity DupPrimaryID and make it the
        /// primary key, committing after each step.
        /// </summary>
        private void BuildTempTable()
        {
            ExecuteNonQuery("USE " + _dbName);

            ExecuteNonQuery(
                "IF EXISTS (SELECT name from tempdb..sysobjects WHERE name = 'duptable' AND type = 'U') DROP TABLE tempdb..duptable");
            ExecuteNonQuery(
                "IF EXISTS (SELECT name from tempdb..sysobjects WHERE name = 'duptable2' AND type = 'U') DROP TABLE tempdb..duptable2");
            ExecuteNonQuery("SELECT * INTO tempdb..duptable FROM " + _dupsTable + " GROUP BY " + _groupColumnList +
                            " HAVING count(*) > 1");
            ExecuteNonQuery("COMMIT");
            // Rows of the source table (alias a) are joined to duptable (alias b) with the
            // null-safe clause, and each column is renamed with a "_" suffix.
            ExecuteNonQuery("SELECT " + _aliasColumnList + " INTO tempdb..duptable2 FROM " + _dupsTable + " a, tempdb..duptable b WHERE " + _whereClause);
            ExecuteNonQuery("COMMIT");
            // The identity key gives each copy of an otherwise identical row its own value, so the
            // update command can target a single row with WHERE DupPrimaryID.
            ExecuteNonQuery("ALTER TABLE tempdb..duptable2 ADD DupPrimaryID numeric IDENTITY");
            ExecuteNonQuery("COMMIT");
            ExecuteNonQuery("ALTER TABLE tempdb..duptable2 ADD PRIMARY KEY (DupPrimaryID)");
            ExecuteNonQuery("COMMIT");
        }

        /// <summary>
        /// Loads duptable2 into a new FastTable. DupPrimaryID gets a blank caption and the AutoInc
        /// mark, which keeps it out of the insert command. Commands are built only when the adapter
        /// has no InsertCommand. UpdatedRowSource None stops command results from being written
        /// back into grid rows. Returns the loaded row count.
        /// </summary>
        private int RetrieveDupTempRows()
        {
            _resultTable = new FastTable();

            _dupsAdapter = _connection.Adapter("SELECT * FROM tempdb..duptable2", null);

            _dupsAdapter.Fill(_resultTable);
            _resultTable.Columns["DupPrimaryID"].Caption = "";
            _resultTable.Columns["DupPrimaryID"].ExtendedProperties["AutoInc"] = true;

            if (_dupsAdapter.DbDataAdapter.InsertCommand == null)
            {
                CreateInsertCommand(_resultTable);
                CreateUpdateCommand(_resultTable);
            }
            if (_dupsAdapter.DbDataAdapter.InsertCommand != null) {
                _dupsAdapter.DbDataAdapter.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
            }
            _dupsAdapter.DbDataAdapter.UpdateCommand.UpdatedRowSource = UpdateRowSource.None;

            toadGridControl1.Connection = _connection;
            toadGridControl1.DataSource = _resultTable;
            toadGridControl1.Adapter = _dupsAdapter;
            toadGridControl1.CustomPostChanges +=
                toadGridControl1_CustomPostChanges;
            _resultTable.RowChanged += ResultTableRowChanged;
            toadGridControl1.Editable = true;
            return _resultTable.Rows.Count;
        }

        private void CreateInsertCommand(FastTable resultTable)
        {
            StringBuilder paramList = new StringBuilder();
            StringBuilder columnList = new StringBuilder();
            int index = 1;
            IDbConnection conn = _dupsAdapter.DbDataAdapter.SelectCommand.Connection;
            _dupsAdapter.DbDataAdapter.InsertCommand = conn.CreateCommand();
            var scheme = _connection.Scheme;

            for (int i = 0; i < resultTable.Columns.Count; i++)
            {
                if (!(resultTable.Columns[i].ExtendedProperties.ContainsKey("AutoInc")))
                {
                    IDbDataParameter param = _dupsAdapter.DbDataAdapter.InsertCommand.CreateParameter();
                    param.ParameterName = "@P" + (index++);
                    param.SourceColumn = resultTable.Columns[i].ColumnName;
                    param.SourceVersion = DataRowVersion.Current;

                    if (paramList.Length > 0)
                    {
                        paramList.Append(", ");
                        columnList.Append(", ");
                    }
                    else
                    {
                        paramList.Append("(");
                        columnList.Append("(");
                    }

                    // Column names are quoted only when the scheme says they need it.
                    columnList.Append(scheme.NeedsQuoteInSql(_connection, resultTable.Columns[i].ColumnName)
                              ? scheme.Quote(_connection,
                                             resultTable.Columns[i].ColumnName, true)
                              : resultTable.Columns[i].ColumnName);

                    if (!param.ParameterName.StartsWith("@"))
                    {
                        paramList.Append("@");
                    }
                    paramList.Append(param.ParameterName);
                    _dupsAdapter.DbDataAdapter.InsertCommand.Parameters.Add(param);
                }
            }

            paramList.Append(")");
            columnList.Append(")");
            _dupsAdapter.DbDataAdapter.InsertCommand.CommandText = "INSERT INTO tempdb..duptable2 " + columnList + " VALUES " +
                                                                      paramList;
        }

        private void CreateUpdateCommand(FastTable resultTable)
        {
            int index = 1;
            var paramList = new StringBuilder();
            IDbConnection conn = _dupsAdapter.DbDataAdapter.SelectCommand.Connection;
            _dupsAdapter.DbDataAdapter.UpdateCommand = conn.CreateCommand();
            var scheme = _connection.Scheme;
            

            for (int i = 0; i < resultTable.Columns.Count; i++)
            {
                if (resultTable.Columns[i].ColumnName != "DupPrimaryID")
                {
                    IDbDataParameter param = _dupsAdapter.DbDataAdapter.UpdateCommand.CreateParameter();
                    param.ParameterName = "@P" + (index++);
                    param.SourceColumn = resultTable.Columns[i].ColumnName;
                    param.SourceVersion = DataRowVersion.Current;

                    if (paramList.Length > 0)
                    {
                        paramList.Append(", ");
                    }
                    paramList.Append(scheme.NeedsQuoteInSql(_connection, resultTable.Columns[i].ColumnName)
                                         ? scheme.Quote(_connection, resultTable.Columns[i].ColumnName, true)
                                         : resultTable.Columns[i].ColumnName);

                    paramList.Append(" = ");

                    if (!param.ParameterName.StartsWith("@"))
                    {
                        paramList.Append("@");
                    }
                    paramList.Append(param.ParameterName);
                    _dupsAdapter.DbDataAdapter.UpdateCommand.Parameters.Add(param);
                }
            }
            // After the loop, index is already one past the last SET parameter, so the Int64 key
            // parameter takes the next number.
            IDbDataParameter whereParam = _dupsAdapter.DbDataAdapter.UpdateCommand.CreateParameter();
            whereParam.ParameterName = "@P" + index;
            whereParam.DbType = DbType.Int64;
            whereParam.SourceColumn = "DupPrimaryID";
            whereParam.SourceVersion = DataRowVersion.Current;
            _dupsAdapter.DbDataAdapter.UpdateCommand.Parameters.Add(whereParam);


            _dupsAdapter.DbDataAdapter.UpdateCommand.CommandText = "UPDATE tempdb..duptable2 SET " + paramList +
                                                                      " WHERE DupPrimaryID = @P" + index;
        }
        
    }
}
