/*
 * Finds rows of an Oracle table that have an identical twin in every comparable column, shows them
 * in an editable grid and writes edits back keyed by ROWID. ShowForm calls GetDuplicateRows, which
 * builds the quoted table name; GetSelectColumns then builds a self-join query once into fields,
 * and RetrieveDupTempRows runs it in the background behind a progress dialog. After the first
 * completed fetch, insert, update and delete commands are generated from the result columns. Grid
 * posts go through the adapter and are committed, and Refresh reruns the stored query.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Devart.Data.Oracle;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Notification;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle
{
	public sealed class OracleDuplicatesEditForm : Quest.Toad.Db.TableDuplicatesEditForm
	{
		private ToadDataAdapter dupsAdapter = null;
		private FastTable resultTable = null;
		/// <summary>
		/// Schema-qualified name, quoted where the scheme requires it; every generated statement
		/// uses it.
		/// </summary>
		private string dupsTable = null;
		private Quest.Toad.Db.Connection connection = null;
		/// <summary>
		/// Rows from the last retrieval: -1 after a cancel, 0 when there are no comparable columns
		/// or no duplicates.
		/// </summary>
		private int rowCount = 0;

		public OracleDuplicatesEditForm()
		{
		}

        /// <summary>
        /// Only the first target is used; after a cancel rowCount is -1, so neither branch runs and
        /// nothing is shown.
        /// </summary>
        public static void ShowForm(Object sender, ITrl[] targetTrls)
		{
			OracleDuplicatesEditForm form = new OracleDuplicatesEditForm();
			
			//find records with same data
			form.GetDuplicateRows(targetTrls[0]);

			//show records if they exist
			if (form.rowCount > 0)
				Global.MainForm.AddDocument(form);
			else if (form.rowCount == 0)
				ConfirmationForm.Show(Global.GetString("No duplicate records found"));
		}

		#region Private members
		/// <summary>
		/// Filled once by GetSelectColumns and reused unchanged by every refresh; a second call
		/// would append to them.
		/// </summary>
		private System.Text.StringBuilder selectStatement = new StringBuilder();
		private System.Text.StringBuilder orderByList = new System.Text.StringBuilder();

		protected override int GetDuplicateRows(ITrl table)
		{
			this.connection = Global.CurrentConnection;
			this.Caption = Global.GetString("{0} - {1}", this.Caption, table.Parser.DatabaseObject);
            TrlScheme scheme = connection.Scheme;
            string schema = scheme.NeedsQuoteInSql(connection, table.Parser.Schema) ?
                scheme.Quote(connection, table.Parser.Schema, false) : table.Parser.Schema;
            string table_name = scheme.NeedsQuoteInSql(connection, table.Parser.DatabaseObject) ?
                scheme.Quote(connection, table.Parser.DatabaseObject, true) : table.Parser.DatabaseObject;
            this.dupsTable = schema + "." + table_name;
			this.KeyColumn = "ROWID";

			//get needed columns in select statement and primary sort list
			if (this.GetSelectColumns(table) == 0)
				rowCount = 0;
			else
				rowCount = RetrieveDupTempRows();

			return rowCount;
		}

		/// <summary>
		/// Saves all pending grid changes, accepts them and commits on the select command's
		/// connection; on any failure all pending changes are rejected and the error reported.
		/// Handled stops the default post.
		/// </summary>
		protected override void toadGridControl1_CustomPostChanges(object sender, ToadGridControl.CustomPostChangesEventArgs args)
		{
			FastTable table = toadGridControl1.DataSource as FastTable;
			try
			{
				if (table != null &&  table.HasChanges && this.dupsAdapter != null)
				{
					this.dupsAdapter.Update(table);
					table.AcceptChanges();
					this.dupsAdapter.Connection.CommitConnection(this.dupsAdapter.DbDataAdapter.SelectCommand.Connection);
				}
			}
			catch (Exception e)
			{
				if (table != null)
					table.RejectChanges();
				NotificationManager.Exception(this, e);
			}

			this.btnRefresh.Enabled = true;
			args.Handled = true;
		}

		protected override void btnRefresh_click(object sender, System.EventArgs e)
		{
			this.rowCount = RetrieveDupTempRows();
		}

		/// <summary>
		/// Refresh is disabled while edits are unposted, because a re-query replaces resultTable
		/// and would drop them.
		/// </summary>
		private void resultTable_RowChanged(object sender, FastRowChangedArgs e)
		{
			if (this.resultTable.HasChanges)
				this.btnRefresh.Enabled = false;
			else
				this.btnRefresh.Enabled = true;
		}

		private int GetSelectColumns(ITrl table)
		{
            StringCollection cols = new StringCollection();
			// Columns of these types, or with a dot in the type name, are left out of both the
			// comparison and the sort.
			string[] colBlobTypes = {"LONG", "LONG RAW", "RAW", "CLOB", "NCLOB", "BLOB", "BFILE"}; 
			cols.AddRange(colBlobTypes);
			int cnt = 0;
            TrlScheme scheme = connection.Scheme;
            TableTrl tableTrl = new TableTrl(table.Parser.ToString(), connection, null);
            // For columns A and B this yields: SELECT A1.ROWID, A1.* FROM S.T a1 WHERE EXISTS
            // (SELECT 'x' FROM S.T A2 WHERE A1.ROWID <> A2.ROWID AND ((A1.A = A2.A) OR (A1.A IS
            // NULL AND A2.A IS NULL)) AND ((A1.B = A2.B) OR (...))), with orderByList "A, B".
            selectStatement.Append("SELECT A1.ROWID, A1.* FROM " + dupsTable + " a1 ");
            selectStatement.Append("WHERE EXISTS (SELECT 'x' FROM " + dupsTable + " A2 WHERE A1.ROWID <> A2.ROWID");
			foreach (Trl.ColumnTrl col in tableTrl.GetColumnTrls())
			{
				if ((cols.IndexOf(col.Datatype) == -1) & (!col.Datatype.Contains(".")))
				{
                    string name = scheme.NeedsQuoteInSql(connection, col.Name) ? scheme.Quote(connection, col.Name, true) : col.Name;
                    // The IS NULL pair is needed because NULL = NULL is not true in SQL, so rows
                    // sharing a null would otherwise never match.
                    selectStatement.Append(" AND ((A1." + name + " = A2." + name + ") OR (A1." + name + " IS NULL AND A2." + name + " IS NULL))");
					if (this.orderByList.Length > 0)
						this.orderByList.Append(", ");

					// Sorting by the compared columns places each group of duplicates next to each
					// other in the grid.
					this.orderByList.Append(name);
					cnt++;
				}
			}
			
			selectStatement.Append(")");

			return cnt;
		}

		private int RetrieveDupTempRows()
		{      
			// Kept so a cancelled retrieval can put back the result already on screen.
			ToadDataAdapter previousAdapter = dupsAdapter;
			FastTable previousTable = resultTable;
			dupsAdapter = connection.Adapter(selectStatement + " ORDER BY " + orderByList, new object[0]);
			resultTable = new FastTable();

			using (ProgressForm progress = new ProgressForm(new EventHandler(WaitForComplete)))
			{
				progress.Label = Global.GetString("Retrieving duplicates from table");
				progress.Maximum = -1;

				// The fill starts in the background; ShowDialog then runs WaitForComplete, which
				// returns once the fill ends or the user cancels.
				this.dupsAdapter.FillBackground((IFastTable)resultTable);
				if (progress.ShowDialog(Global.MainForm) != DialogResult.Cancel)
				{
					// Write commands are generated only when the adapter has none yet.
					if (dupsAdapter.DbDataAdapter.InsertCommand == null)
					{	// set up update/delete/insert commands
						CreateInsertCommand(resultTable);
						CreateUpdateCommand(resultTable);
						CreateDeleteCommand();
					}

					this.resultTable.Columns["ROWID"].Caption = "";    // hide ROWID 
					this.toadGridControl1.Connection = connection;
					this.toadGridControl1.DataSource = resultTable;
					this.toadGridControl1.Adapter = this.dupsAdapter;
					this.toadGridControl1.CustomPostChanges += toadGridControl1_CustomPostChanges;
				    resultTable.RowChanged += resultTable_RowChanged;
                    return resultTable.Rows.Count;
                }
				else
                {
                    // On cancel the fill is stopped and the previous adapter and table restored,
                    // leaving the grid as it was.
                    dupsAdapter.Cancel();
                    dupsAdapter = previousAdapter;
                    resultTable = previousTable;
                    return (-1);
                }
			}
		}

        private void CreateDeleteCommand()
        {
            IDbConnection con = this.dupsAdapter.DbDataAdapter.SelectCommand.Connection;
            this.dupsAdapter.DbDataAdapter.DeleteCommand = con.CreateCommand();
            // Rows are deleted by their original ROWID, passed as a string.
            this.dupsAdapter.DbDataAdapter.DeleteCommand.CommandText = "DELETE FROM " + dupsTable + " WHERE ROWID = :f1";
			IDbDataParameter param = dupsAdapter.DbDataAdapter.DeleteCommand.CreateParameter();
			param.ParameterName = ":f1";
			param.DbType = DbType.String;
			param.SourceColumn = "ROWID";
			param.SourceVersion = DataRowVersion.Original;
			this.dupsAdapter.DbDataAdapter.DeleteCommand.Parameters.Add(param);
        }

		private void WaitForComplete(object sender, System.EventArgs args)
		{
			ProgressForm form = sender as ProgressForm;
			bool oldVal = ToadDataAdapter.WaitIdle;
			if (oldVal)
				ToadDataAdapter.WaitIdle = false; //this avoids an endless loop

			try
			{
				// Polls every 100 ms, with DoEvents keeping the progress form responsive so Cancel
				// can be clicked; ends when the adapter is gone, finished or cancelled.
				while ((this.dupsAdapter != null) && this.dupsAdapter.IsAlive && !form.Cancel)
				{
					Application.DoEvents();
					Thread.Sleep(100);
				}
			}
			finally
			{
				// Restored in finally so an exception in the loop still puts back the previous
				// setting.
				ToadDataAdapter.WaitIdle = oldVal;
			}
		}

		#region SQL methods

		/// <summary>
		/// ROWID is skipped. Here valueInsert collects the column list and cmdInsert the
		/// placeholders: columns ROWID, A, B give INSERT INTO S.T (A, B) VALUES (:f1, :f2).
		/// </summary>
		private void CreateInsertCommand(FastTable resultTable)
		{
            StringBuilder cmdInsert = new StringBuilder();
            StringBuilder valueInsert = new StringBuilder();
            int paramCounter = 1;
			
			IDbConnection con = this.dupsAdapter.DbDataAdapter.SelectCommand.Connection;
			this.dupsAdapter.DbDataAdapter.InsertCommand = con.CreateCommand();
            TrlScheme scheme = connection.Scheme; 
            for(int i=0; i < resultTable.Columns.Count; i++)
			{
				if (resultTable.Columns[i].ColumnName != "ROWID")
				{
					IDbDataParameter param = this.dupsAdapter.DbDataAdapter.InsertCommand.CreateParameter();
					param.ParameterName = ":f" + (paramCounter++).ToString();
					param.SourceColumn = resultTable.Columns[i].ColumnName;
					param.SourceVersion = DataRowVersion.Current;

					if (cmdInsert.Length > 0)
					{
						cmdInsert.Append(", ");
						valueInsert.Append(", ");
					}
					else
					{
						cmdInsert.Append("(");
						valueInsert.Append("(");
					}
                    valueInsert.Append(scheme.NeedsQuoteInSql(connection, resultTable.Columns[i].ColumnName) ? 
                        scheme.Quote(connection, resultTable.Columns[i].ColumnName, true) : resultTable.Columns[i].ColumnName);
					// The names set above already start with ":", so the colon is added only if
					// the provider stored the name without it.
					if (!param.ParameterName.StartsWith(":"))
						cmdInsert.Append(":");
					cmdInsert.Append(param.ParameterName);

					this.dupsAdapter.DbDataAdapter.InsertCommand.Parameters.Add(param);
				}
			}

            cmdInsert.Append(")");
			valueInsert.Append(")");
            this.dupsAdapter.DbDataAdapter.InsertCommand.CommandText = "INSERT INTO " + dupsTable + " " + valueInsert.ToString() + " VALUES " + cmdInsert.ToString();
		}

		/// <summary>
		/// The SET list binds current values, and the key binds the original ROWID. For columns
		/// ROWID, A, B this gives UPDATE S.T SET A = :f1, B = :f2 WHERE ROWID = :f3.
		/// </summary>
		private void CreateUpdateCommand(FastTable resultTable)
		{
			int paramCounter = 1;
            StringBuilder cmdUpdate = new StringBuilder();
			
			IDbConnection con = this.dupsAdapter.DbDataAdapter.SelectCommand.Connection;
			this.dupsAdapter.DbDataAdapter.UpdateCommand = con.CreateCommand();
            TrlScheme scheme = connection.Scheme;
            for (int i = 0; i < resultTable.Columns.Count; i++)
			{
				if (resultTable.Columns[i].ColumnName != "ROWID")
				{
					IDbDataParameter param = this.dupsAdapter.DbDataAdapter.UpdateCommand.CreateParameter();
					param.ParameterName = ":f" + (paramCounter++).ToString();
					param.SourceColumn = resultTable.Columns[i].ColumnName;
					param.SourceVersion = DataRowVersion.Current;
				
					if (cmdUpdate.Length > 0)
						cmdUpdate.Append(", ");
                    cmdUpdate.Append(scheme.NeedsQuoteInSql(connection, resultTable.Columns[i].ColumnName) ?
                        scheme.Quote(connection, resultTable.Columns[i].ColumnName, true) : resultTable.Columns[i].ColumnName);
					cmdUpdate.Append(" = ");
					if (!param.ParameterName.StartsWith(":"))
						cmdUpdate.Append(":");
					cmdUpdate.Append(param.ParameterName);

					this.dupsAdapter.DbDataAdapter.UpdateCommand.Parameters.Add(param);
				}
			}

            IDbDataParameter pr = this.dupsAdapter.DbDataAdapter.UpdateCommand.CreateParameter();
            // After the loop paramCounter is one past the last column parameter, so the key takes
            // the next free number.
            pr.ParameterName = ":f" + paramCounter.ToString();
            pr.DbType = DbType.String;
            pr.SourceColumn = "ROWID";
            pr.SourceVersion = DataRowVersion.Original;
            this.dupsAdapter.DbDataAdapter.UpdateCommand.Parameters.Add(pr);
            this.dupsAdapter.DbDataAdapter.UpdateCommand.CommandText = "UPDATE " + dupsTable + " SET " + cmdUpdate.ToString() + " WHERE ROWID = :f" + paramCounter;
		}
		#endregion //SQL methods
		#endregion //Private members
	}
}
