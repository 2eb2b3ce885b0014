/*
 * Runs SQL text against an ODBC driver through native statement handles and returns either an
 * affected-row count or a data reader over bound columns. ExecuteNonQuery uses a short-lived
 * statement handle for each call. ExecuteDbDataReader keeps its handle in dataReaderStmt, so
 * Prepare, Cancel and DisposeStatement can act on the latest reader's statement afterwards. Both
 * paths check the connection, bind parameters, execute, and then unbind parameters, in that order.
 * Before a reader is built, BindColumns describes each result column, may rewrite its SQL type,
 * and attaches the table, schema, catalog and alias details that GetSQLInfo parses from the
 * statement.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Exceptions;
using Quest.Toad.Parser;
using Quest.Toad.Util;
using Quest.Toad.SupportBundle;

namespace Quest.Toad.NativeOdbc
{
	/// <summary>
	/// Implements the DbCommand contract over ODBC; the connection must be a NativeOdbcConnection,
	/// because every path that accepts a DbConnection casts it.
	/// </summary>
	public sealed class OdbcCommand : DbCommand, ICloneable
	{
		#region member variables
		NativeOdbcConnection _connection;
		DbTransaction _transaction;
		string _commandText;
		int _commandTimeout;
		private CommandType _commandType = CommandType.Text;
		private readonly DbParameterCollection _parameters = new OdbcParameterCollection();
		UpdateRowSource _updatedRowSource = UpdateRowSource.Both;
		/// <summary>
		/// At -1 or zero no max-rows limit is applied; TrySetRowLimit only applies values above
		/// zero.
		/// </summary>
		private int _rowLimit = -1;
		/// <summary>
		/// Rows fetched per driver call. Execution can force this back to 1 (row limit above it, a
		/// failed attribute set), and that change persists for later executions of this command.
		/// </summary>
		private ushort _rowSize = 1000;
		#endregion member variables

		public OdbcCommand(NativeOdbcConnection conn)
		{
			_connection = conn;
		}

		public OdbcCommand(string CommandText, NativeOdbcConnection conn)
		{
			_commandText = CommandText;
			_connection = conn;
		}

		public OdbcCommand(DbConnection conn, DbTransaction transaction)
		{
			_transaction = transaction;
			// Throws InvalidCastException if conn is not a NativeOdbcConnection.
			_connection = (NativeOdbcConnection)conn;
		}

		public override void Prepare()
		{
			this.CheckConnection();
			Debug.WriteLine("Prepare: " + this.CommandText);

			// dataReaderStmt only exists after ExecuteDbDataReader has run, so before that Prepare
			// does nothing beyond the connection check.
			if (dataReaderStmt == null)
				return;
			OdbcAPI.RETURNCODE retcode = OdbcAPI.SQLPrepareW(dataReaderStmt, CommandText, CommandText.Length);
			OdbcDiagnostic.PrintDiagnosticInformation(dataReaderStmt, retcode);
		}

		public override void Cancel()
		{
			// When IsClouderaImpala is set, no cancel is sent. Instead an InformationException
			// carrying an OK/Cancel confirmation and the ItIsImpalaCancel data key is thrown,
			// which the caller must catch to let the user decide.
			if (_connection.IsClouderaImpala)
			{
				String message = Global.GetString("An Impala query cannot be cancelled and will continue to run on the server.\r\nHowever, Toad will stop retrieving rows sometime after the first row is returned.\r\nThis may result in a limited number of rows returned.");
				Exception exception = new InformationException(Confirmations.OkCancel, message);
				exception.Data.Add(InformationException.ItIsImpalaCancel, null);
				throw exception;
			}

			if (DebugLogging.Logging)
				DebugLogging.Debug("OdbcCommand.Cancel(): ", " entering.  ");

			Debug.WriteLine("OdbcCommand.Cancel");
			if (dataReaderStmt == null)
				return;

			try
			{
				OdbcAPI.RETURNCODE retcode = OdbcAPI.SQLCancel( dataReaderStmt );
				// Disposing the statement after SQLCancel invalidates the handle that the open
				// reader fetches from, so a cancelled reader cannot be read further.
				dataReaderStmt.Dispose();

				if (DebugLogging.Logging)
					DebugLogging.Debug("OdbcCommand.Cancel(): ", " leaving.  ", string.Empty);
			}
			catch (ObjectDisposedException e)
			{
				// A second Cancel on an already disposed statement lands here and is ignored; any
				// other failure is logged and rethrown.
				System.Diagnostics.Debug.WriteLine("Object has already been disposed - " + e.Message);
			}
			catch (Exception exp)
			{
				if (DebugLogging.Logging)
					DebugLogging.Debug("OdbcCommand.Cancel(): ", " exception ", exp.Message);

				throw;
			}
		}

		protected override DbParameter CreateDbParameter()
		{
			return new OdbcParameter();
		}

		public override int ExecuteNonQuery()
		{
			this.CheckConnection();
			Debug.WriteLine("ExecuteNonQuery: " + this.CommandText);

			// Each call gets its own statement handle, disposed by the using block, so
			// dataReaderStmt and any open reader are left untouched.
			OdbcHandle stmtHandle = OdbcDriverManager.CreateStatementHandle(_connection);
			// IsVertica is set on the parameter collection before Bind so binding can use it;
			// UnBind in the finally runs whether execution succeeds or throws.
			using (stmtHandle)
			{
				((OdbcParameterCollection)_parameters).IsVertica = IsItVertica();
				((OdbcParameterCollection)_parameters).Bind(stmtHandle);

				OdbcAPI.RETURNCODE retcode;
				try
				{
					retcode = OdbcAPI.SQLExecDirectW(stmtHandle, this.CommandText, -3);
					OdbcDiagnostic.PrintDiagnosticInformation(stmtHandle, retcode);
				}
				catch (ConnectionResetException e)
				{
					// On a reset connection the handle is disposed at once. Under IsFileMaker the
					// error is wrapped and thrown; otherwise the connection is closed, and ERROR
					// makes the method return -1 instead of throwing.
					stmtHandle.Dispose();
					if (this.Connection is NativeOdbcConnection && ((NativeOdbcConnection)this.Connection).IsFileMaker)
						throw new DatabaseException(Global.GetString("ODBC Connection Error"), null, e);
					else
						this.Connection.Close();
					retcode = OdbcAPI.RETURNCODE.ERROR;
				}
				catch (NativeOdbcException e)
				{
					// Driver errors are wrapped in DatabaseException, with the native exception
					// kept as the inner exception.
					throw new DatabaseException(Global.GetString("ODBC Database Error"), null, e);
				}
				finally
				{
					((OdbcParameterCollection)_parameters).UnBind();
				}

				// Zero, SUCCESS_WITH_INFO and NO_DATA all count as success; ODBC reports NO_DATA
				// for a searched UPDATE or DELETE that matched no rows.
				if ((short)retcode == 0 || retcode == OdbcAPI.RETURNCODE.SUCCESS_WITH_INFO || retcode == OdbcAPI.RETURNCODE.NO_DATA)
				{
					int rowsAffected = -1;
					// -1 is the default handed to SQLRowCount, which fills in the affected row
					// count.
					OdbcAPI.SQLRowCount(stmtHandle, ref rowsAffected);
					NativeOdbcConnection nativeOdbcConnection = Connection as NativeOdbcConnection;

					// Example: with IsClouderaImpala set, INSERT INTO t VALUES (1) reporting -1
					// rows is returned as 1. The test is a lower-cased substring check, so any
					// statement text containing both words qualifies.
					if (nativeOdbcConnection != null &&	nativeOdbcConnection.IsClouderaImpala &&
						this.CommandText.ToLower().Contains("insert") &&
						this.CommandText.ToLower().Contains("values") && rowsAffected < 0)
					{
						//Impala, inexplicably, returns a negative number for rows affected.
						rowsAffected = 1;
					}

					return rowsAffected;
				}
			}


			// Reached for any other return code, including the ERROR set after a reset connection
			// was closed.
			return -1;
		}

		/// <summary>
		/// Returns true when the connection's IsVertica flag is set, otherwise whether the driver
		/// name contains the string tested below in upper case; any exception, such as missing
		/// driver information, yields false.
		/// </summary>
		bool IsItVertica()
		{
			try
			{
				if (_connection.IsVertica)
					return _connection.IsVertica;

				var name = _connection.DriverInformation.DriverName;
				return (name.ToUpperInvariant().Contains("VERTICA"));
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Parses CommandText with the connection's parser and returns table, schema, catalog and
		/// alias for the first parseable command chunk. It returns null when the text is empty, the
		/// parser reports messages, the query does not reference exactly one table, or anything
		/// throws. It reparses on every read, and BindColumns reads it once per column.
		/// </summary>
		OdbcSqlInfo GetSQLInfo
		{
			get
			{
				// do nothing if command text is empty
				if (!string.IsNullOrEmpty(this.CommandText))
				{
					try
					{
						NativeOdbcConnection connection = (NativeOdbcConnection)this.Connection;
						string separator = connection.SupportedSQLInformation.IdentifierQuoteChar;

						IParser parser = ((NativeOdbcConnection)Connection).Parser;

						Debug.WriteLine("GetSQLInfo shell.Chunks - " + CommandText);
						foreach (IParserChunk chunk in parser.Chunks(CommandText))
						{
							if (chunk.ChunkType.Equals(Quest.QP5.ChunkTypes.Command) && chunk.CanBeParsed)
							{
								System.Xml.XmlDocument info = chunk.ParseInfo(Quest.QP5.ParseInfoFlag.XML_RAISE_01A00007);
								if (chunk.MessageCount > 0)
								{
									foreach (IParserMessage message in chunk.Messages)
									{
										Debug.WriteLine("GetSQLInfo messages " + message.Text);
									}
									// Any parser message discards the result, even though parse
									// info was produced.
									return null;
								}
								else
								{
									//get the base table name
									// if more than one table user may be trying to update or insert on join, which is not supported
									System.Xml.XmlNodeList tableList = info.SelectNodes("/PARSEINFO/CHUNK/SELECT/EXPR//TABLE_REF_LIST//TABLE_REF");
									// Joins and multi-table queries yield null, so their rows are
									// not mapped back to a single base table.
									if (tableList == null || tableList.Count != 1)
									{
										//ESTAB-10473
										return null;
									}

									string tableName = string.Empty;
									string schemaName = string.Empty;
									string catalog = string.Empty;
									// Identifiers are read from the end of the qualified name. For
									// cat.sch.tbl the list is [cat, sch, tbl], giving tableName
									// tbl, schemaName sch and catalog cat; for sch.tbl the catalog
									// stays empty.
									System.Xml.XmlNodeList idList = info.SelectNodes("/PARSEINFO/CHUNK/SELECT/EXPR//TABLE_REF_LIST//TABLE_REF//QNAME//IDENTIFIER");
									if (idList != null && idList.Count > 0)
									{
										if ((idList.Count - 1) >= 0)
											tableName = idList[idList.Count - 1].Attributes["value"].InnerText;
										if ((idList.Count - 2) >= 0)
											schemaName = idList[idList.Count - 2].Attributes["value"].InnerText;
										if ((idList.Count - 3) >= 0)
											catalog = idList[idList.Count - 3].Attributes["value"].InnerText;
									}

									System.Xml.XmlNodeList aliasList = info.SelectNodes("/PARSEINFO/CHUNK/SELECT/EXPR//TABLE_REF_LIST//TABLE_REF//ALIAS//IDENTIFIER");
									string alias = string.Empty;
									if (aliasList != null && aliasList.Count > 0)
									{
										// Only the first alias identifier is used; with no alias
										// it stays empty.
										alias = aliasList[0].Attributes["value"].InnerText;
									}

									// Only the first character of the quote string is trimmed from
									// both ends, e.g. with a double quote "Orders" becomes Orders;
									// an empty quote string leaves the names as parsed.
									if (separator.Length > 0)
									{
										alias = alias.Trim(separator[0]);
										tableName = tableName.Trim(separator[0]);
										schemaName = schemaName.Trim(separator[0]);
										catalog = catalog.Trim(separator[0]);
									}

									OdbcSqlInfo sqlInfo = new OdbcSqlInfo(alias, tableName, schemaName, catalog);

									// Returns on the first command chunk that can be parsed; later
									// chunks are not examined.
									return sqlInfo;
								}
							}
						}
					}
					catch (Exception e)
					{
						// Parse failures are only logged, so callers just see null.
						Debug.WriteLine("Failure parsing SQL in OdbcCommand");
						Debug.WriteLine(e.Message);
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Describes result columns 1..numResults in order, may substitute a different SQL type,
		/// and binds each column to the statement; OdbcDataReader reads through the returned
		/// collection. Each column's CanBind is ANDed into _allColumnsBound.
		/// </summary>
		ColumnDescriptorCollection BindColumns(OdbcHandle statementHandle)
		{
			short numResults;
			ColumnDescriptorCollection cdc = new ColumnDescriptorCollection();

			// True when bit value 2 of the driver's GetDataExtensions mask is set; only then can
			// long or binary columns coexist with natively typed columns.
			bool supportsGetData = (2 == ((uint)this._connection.DriverInformation.GetDataExtensions & (uint)2));

			OdbcAPI.RETURNCODE retcode = OdbcAPI.SQLNumResultCols(statementHandle, out numResults);
			OdbcDiagnostic.PrintDiagnosticInformation(statementHandle, retcode);
			// A count of zero or less yields an empty collection; without this check the do-while
			// would run once anyway.
			if (numResults > 0)
			{
				bool anyLobs = false;
				Int16 currentColumn = 1;

				do
				{

					// Column names longer than the 1000-character buffer come back truncated.
					System.Text.StringBuilder name = new System.Text.StringBuilder(1000);
					Int16 nameBufferLength = 1000;
					Int16 nameLength;
					OdbcAPI.SQL_DATA_TYPES sqlType;
					int columnSize;
					Int16 decimalDigits;
					Int16 nullable;

					retcode = OdbcAPI.SQLDescribeColW(statementHandle, currentColumn, name, nameBufferLength,
													  out nameLength, out sqlType, out columnSize, out decimalDigits, out nullable);
					OdbcDiagnostic.PrintDiagnosticInformation(statementHandle, retcode);
					// Columns whose description fails are skipped, so the collection can hold
					// fewer entries than numResults.
					if ((short)retcode == 0 || retcode == OdbcAPI.RETURNCODE.SUCCESS_WITH_INFO)
					{
						OdbcSqlInfo sqlInfo = GetSQLInfo;

						// truncate data to character for all Lobs
						if (sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_BINARY) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_BLOB) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_CLOB) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_LONGVARCHAR) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_WLONGVARCHAR) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_LONGVARBINARY) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_SS_UDT))
						{
							// Within one call anyLobs only switches on, never off, so once such a
							// column is seen it affects every later column.
							if (!supportsGetData)
								anyLobs = true;
						}

						// Most drivers support SQLGetData, so much of the time
						// we can look at return the columns as their native types.
						// Only when the query contains Lobs we can't return the columns
						// using their native type and need to set the type to CHAR.
						// NOTE: this does not mean that we will be able to actually 
						// retrieve the data based off the column sqlType. As-is the retrieval
						// works, but when we remove the below lines of code causes as many or
						// more drivers to have trouble retrieving data than is currently having
						// trouble.
						if (!(sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_BINARY) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_BLOB) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_CLOB) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_LONGVARCHAR) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_WLONGVARCHAR) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_LONGVARBINARY) ||
							sqlType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_SS_UDT)) &&
							anyLobs)
						{
							// Example without the GetDataExtensions bit: for columns INT, CLOB,
							// INT, the first INT keeps its type, the CLOB sets anyLobs and keeps
							// its type, and the last INT is bound as SQL_CHAR. Columns before the
							// first LOB are not changed.
							sqlType = OdbcAPI.SQL_DATA_TYPES.SQL_CHAR;
						}
						else if (this._connection.IsXactly)
						{
							// Under IsXactly, REAL is bound as DECIMAL and under IsVertica FLOAT
							// as DOUBLE, but only when the SQL_CHAR rule above did not apply.
							if (sqlType == OdbcAPI.SQL_DATA_TYPES.SQL_REAL)
							{
								//bind it as a decimal it get more data.
								sqlType = OdbcAPI.SQL_DATA_TYPES.SQL_DECIMAL;
							}
						}
						else if (this._connection.IsVertica)
						{
							if (sqlType == OdbcAPI.SQL_DATA_TYPES.SQL_FLOAT)
							{
								//bind it as double instead, as this maps more accurately
								sqlType = OdbcAPI.SQL_DATA_TYPES.SQL_DOUBLE;
							}
						}

						// The possibly substituted sqlType, anyLobs as it stands for this column,
						// and _rowSize all go to the descriptor, which decides how to bind.
						UnManagedColumnDescriptor ucd = cdc.Add(this._connection, statementHandle, currentColumn, name.ToString(),
																sqlType, columnSize, decimalDigits, nullable, sqlInfo, anyLobs, _rowSize);
						ucd.BindColumn(statementHandle);
						// A single unbindable column makes this false, and ExecuteDbDataReader
						// then drops the row array size back to 1.
						this._allColumnsBound = this._allColumnsBound && ucd.CanBind;
					}

					currentColumn++;
				} while (currentColumn <= numResults);
			}

			return cdc;
		}

		/// <summary>
		/// Statement of the most recent reader; it outlives the reader call so Prepare, Cancel and
		/// DisposeStatement can reach it.
		/// </summary>
		OdbcHandle dataReaderStmt;
		bool _allColumnsBound = true;

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			bool isClouder = false;
			// Locking the connection object serialises reader creation among all code that locks
			// the same connection.
			lock (_connection)
			{
				this.CheckConnection();
				isClouder = this._connection.IsClouderaImpala;

				if (this.dataReaderStmt != null)
					Debug.WriteLine("Previous statement - " + this.dataReaderStmt.Handle.ToString());
				else
					Debug.WriteLine("Previous statement is null or closed.");

				// Each call replaces dataReaderStmt with a freshly created handle.
				dataReaderStmt = OdbcDriverManager.CreateStatementHandle(_connection);
				Debug.WriteLine("Statement before execution - " + this.dataReaderStmt.Handle.ToString());

				((OdbcParameterCollection)_parameters).IsVertica = IsItVertica();
				((OdbcParameterCollection)_parameters).Bind(this.dataReaderStmt);

				OdbcAPI.RETURNCODE retcode = OdbcAPI.RETURNCODE.INVALID_HANDLE;

				// Under KeyInfo or SchemaOnly the statement is only prepared, not executed, and
				// neither row limit nor row size is set; otherwise it is executed directly.
				try
				{
                    //ESTAB-30459
                    // In order to get the IsReadOnly property to be correct even after the first SQLFetch occurs. The behavior 
                    //   (cursor type) must be competely specified (as read-only, etc). This is why we need to include
                    //   behavior == CommandBehavior.SchemaOnly in this "if" statement.
                    if ((CommandBehavior.KeyInfo == (CommandBehavior.KeyInfo & behavior)) ||
                        CommandBehavior.SchemaOnly == (CommandBehavior.SchemaOnly & behavior))
                    {
                        Debug.WriteLine("Prepare: " + this.CommandText);
						if (!this.dataReaderStmt.IsClosed && !this.dataReaderStmt.IsInvalid)
						{
							retcode = OdbcAPI.SQLPrepareW(this.dataReaderStmt, this.CommandText, this.CommandText.Length);
						}
					}
					else
					{
						// The max-rows limit is set before execution and can also force _rowSize
						// to 1.
						TrySetRowLimit(this.dataReaderStmt);
						// The row array size stays 1 during execution and is only raised to
						// _rowSize afterwards.
						TrySetRowSize(this.dataReaderStmt, 1);

						Debug.WriteLine("ExecuteReader: " + this.CommandText);

						if (!this.dataReaderStmt.IsClosed && !this.dataReaderStmt.IsInvalid)
						{
							// If the handle is closed or invalid, retcode stays INVALID_HANDLE and
							// the method returns null.
							retcode = OdbcAPI.SQLExecDirectW(this.dataReaderStmt, this.CommandText, -3);
						}
						OdbcDiagnostic.PrintDiagnosticInformation(this.dataReaderStmt, retcode);

						if (_rowSize > 1)
						{
							TrySetRowSize(this.dataReaderStmt, _rowSize);
                        }
					}
				}

				catch (NativeOdbcException e)
				{
					// Each failure path disposes the new statement before throwing. Under
					// IsClouderaImpala the error is rethrown with a changed message rather than
					// wrapped.
					dataReaderStmt.Dispose();
					if(isClouder)
						throw Exceptions.ExceptionUtils.ChangeMessage(e);
					else
						throw new DatabaseException(Global.GetString("ODBC Database Error"), null, e);
				}
				catch (ConnectionResetException e)
				{
					dataReaderStmt.Dispose();
					if (this.Connection is NativeOdbcConnection && ((NativeOdbcConnection)this.Connection).IsFileMaker)
						throw new DatabaseException(Global.GetString("ODBC Connection Error"), null, e);
					else
						this.Connection.Close();
					// Unlike ExecuteNonQuery, a reset connection is rethrown here after the
					// connection is closed.
					throw;
				}
				catch (OutOfMemoryException exp)
				{
					dataReaderStmt.Dispose();
					
					if (isClouder)
						throw Exceptions.ExceptionUtils.ChangeMessage(exp);
					else
						throw;
				}
				finally
				{
					((OdbcParameterCollection)_parameters).UnBind();
				}

				if ((short)retcode == 0 || retcode == OdbcAPI.RETURNCODE.SUCCESS_WITH_INFO || retcode == OdbcAPI.RETURNCODE.NO_DATA)
				{
					// Columns are bound only after execution or preparation, because the result
					// description comes from that statement.
					ColumnDescriptorCollection cdc = BindColumns(this.dataReaderStmt);

					// With any unbound column the row array goes back to 1, even though the reader
					// below is still given _rowSize.
					if (this._allColumnsBound == false)
					{
						//set the size back to 1
						TrySetRowSize(this.dataReaderStmt, 1);
					}

					// The reader uses dataReaderStmt directly, and _returnExtraResultSetInfo comes
					// straight from the connection.
					OdbcDataReader reader = new OdbcDataReader(this.dataReaderStmt, cdc, _connection._returnExtraResultSetInfo, _rowSize);
					reader.IsXactly = _connection.IsXactly;
					int rowsAffected = -1;
					OdbcAPI.SQLRowCount(this.dataReaderStmt, ref rowsAffected);
					reader.SetRecordsAffected(rowsAffected);
					return reader;
				}
			}

			// Null is returned when neither prepare nor execute reported success, for example on a
			// closed handle.
			return null;
		}


		/// <summary>
		/// Sets the statement's max rows to RowLimit when above zero, else to zero, which ODBC
		/// treats as no limit. Example: RowLimit 5000 with _rowSize 1000 sets _rowSize to 1 for
		/// this and later runs, while RowLimit 500 leaves it at 1000. Any exception is swallowed.
		/// </summary>
		void TrySetRowLimit(OdbcHandle stmtHandle)
		{
			int RowLmt = 0;
			if (RowLimit > 0)
			{
				RowLmt = RowLimit;
				if (_rowSize < RowLmt)
				{
					_rowSize = 1;
				}
			}

			try
			{
				OdbcAPI.RETURNCODE retcode = OdbcAPI.RETURNCODE.INVALID_HANDLE;
				if (!stmtHandle.IsClosed && !stmtHandle.IsInvalid)
				{
					retcode = OdbcAPI.SQLSetStmtAttrW(stmtHandle, OdbcAPI.SQL_ATTR_MAX_ROWS, new IntPtr(RowLmt), 0);
				}

				OdbcDiagnostic.PrintDiagnosticInformation(stmtHandle, retcode);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Sets the row array size attribute; an exception resets _rowSize to 1 for the reader and
		/// for later runs.
		/// </summary>
		void TrySetRowSize(OdbcHandle stmtHandle, int size)
		{
			try
			{
				OdbcAPI.RETURNCODE retcode = OdbcAPI.RETURNCODE.INVALID_HANDLE;
				if (!stmtHandle.IsClosed && !stmtHandle.IsInvalid)
				{
					retcode = OdbcAPI.SQLSetStmtAttrW(stmtHandle, OdbcAPI.SQL_ATTR_ROW_ARRAY_SIZE, new IntPtr(size), 0);
				}

				OdbcDiagnostic.PrintDiagnosticInformation(stmtHandle, retcode);
			}
			catch (Exception)
			{
				_rowSize = 1;
			}
		}

		void TrySetStaticCursor(OdbcHandle stmtHandle)
		{
			try
			{
				OdbcAPI.RETURNCODE retcode = OdbcAPI.RETURNCODE.INVALID_HANDLE;
				if (!stmtHandle.IsClosed && !stmtHandle.IsInvalid)
				{
					retcode = OdbcAPI.SQLSetStmtAttrW(stmtHandle, OdbcAPI.SQL_ATTR_CURSOR_TYPE, new IntPtr(3), 0);
				}

				OdbcDiagnostic.PrintDiagnosticInformation(stmtHandle, retcode);
			}
			catch (NativeOdbcException e)
			{
				Debug.WriteLine("Problem using static cursor, setting rowsize to 1:");
				Debug.WriteLine(e.Message);
				_rowSize = 1;
			}
		}

		public override object ExecuteScalar()
		{
			return null;
		}

		protected override DbConnection DbConnection
		{
			get { return _connection; }
			// The setter casts, so assigning a connection that is not a NativeOdbcConnection
			// throws InvalidCastException.
			set { _connection = (NativeOdbcConnection)value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return _transaction; }
			set { _transaction = value; }
		}

		public override string CommandText
		{
			get { return _commandText; }
			set { _commandText = value; }
		}

		public override int CommandTimeout
		{
			get { return _commandTimeout; }
			set { _commandTimeout = value; }
		}

		public override CommandType CommandType
		{
			get { return _commandType; }
			set { _commandType = value; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return _parameters; }
		}

		public override UpdateRowSource UpdatedRowSource
		{
			get { return _updatedRowSource; }
			set { _updatedRowSource = value; }
		}

		/// <summary>
		/// Copies text, connection, RowLimit and CommandTimeout, and builds new OdbcParameter
		/// objects from each parameter's settings and value. Transaction, CommandType and RowSize
		/// are not copied, so the clone starts with a row size of 1000.
		/// </summary>
		public object Clone()
		{
			OdbcCommand icloneable = new OdbcCommand(_commandText, _connection) { RowLimit = _rowLimit, CommandTimeout = _commandTimeout};

			foreach (OdbcParameter Parameter in _parameters)
			{
				OdbcParameter oparm = new OdbcParameter(Parameter.ParameterName, Parameter.OdbcType, Parameter.Size,
														Parameter.Direction, Parameter.IsNullable,
														Parameter.Precision, Parameter.Scale, Parameter.SourceColumn,
														Parameter.SourceVersion, Parameter.Value);
				icloneable.Parameters.Add(oparm);
			}
			return icloneable;
		}

		/// <summary>
		/// Reconnects only when a connection is set and not Open; with a null connection nothing
		/// happens here.
		/// </summary>
		private void CheckConnection()
		{
			if (this._connection != null)
			{
				if (!this._connection.State.Equals(ConnectionState.Open))
				{
					this._connection.TryReconnect();
				}
			}
		}

		public int RowLimit
		{
			get { return _rowLimit; }
			set { _rowLimit = value; }
		}

		/// <summary>
		/// This property indicates how many rows are retrived via 1 fetch
		/// All things being equal, higher means better scrolling performance
		/// in the grid.
		/// </summary>
		public ushort RowSize
		{
			get { return _rowSize; }
			set
			{
				// Since the type is unsigned, only zero reaches the lower branch, and it becomes
				// 1.
				_rowSize = value <= 0 ? (ushort) 1 : value;
			}
		}

		/// <summary>
		/// Disposes the reader statement unless it is invalid; if no statement has been created
		/// yet, the resulting exception is swallowed like any other.
		/// </summary>
		public void DisposeStatement()
		{
			try
			{
				if (!dataReaderStmt.IsInvalid)
					dataReaderStmt.Dispose();
			}
			catch (Exception)
			{
			}
		}


        public override bool DesignTimeVisible
        {
            get;
            set;
        }
	}
}
