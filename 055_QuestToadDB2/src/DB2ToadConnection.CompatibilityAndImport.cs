using Quest.Toad.Notification;
using Quest.Toad.Plugin;
using Quest.Toad.Db;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Util;
using Quest.Toad.ImportExport;
using Quest.Toad.Exceptions;
using Quest.FastData;
using IBM.Data.DB2;
using System;
using System.Data;
using System.Text;

namespace Quest.Toad.DB2
{
	public sealed partial class DB2ToadConnection : Connection, IDB2ToadConnection
	{
        /// <summary>
        /// Returns true only when the schema model reports more than one partition number. A
        /// communication failure (SQL30081N in the inner exception) gives false instead of an
        /// exception.
        /// </summary>
        public bool IsDPF()
        {
            bool res = false;

            DorleRia.Schema.DB2.DBModel.CNS2RootManager rootManager = new DorleRia.Schema.DB2.DBModel.CNS2RootManager();


            DorleRia.Schema.Common.PlInterfaces.ConnectionOptions serverOptions =
               new DorleRia.Schema.Common.PlInterfaces.ConnectionOptions()
               {
                   Login = base.ConnectOptions.UserName,
                   Password = Plugin.Plugin.Decrypt(base.ConnectOptions.Password),
                   DBAlias = base.ConnectOptions.Database,
                   CurrentDB = base.ConnectOptions.Database,
                   DisplayName = base.ConnectOptions.Name,
                   DefaultSchemaAuth = base.ConnectOptions.ExtraParameters.ContainsKey("DefaultSchema") ? base.ConnectOptions.ExtraParameters["DefaultSchema"] : base.ConnectOptions.UserName
               };


            // For WAS installations or connections, the host name is used as the data source and
            // the connection is made directly.
            if (ProviderCommon.DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.WAS
                || ((DB2ConnectMediator)base.ConnectOptions).DB2ConnectionType == DB2InstallationType.WAS)
            {
                serverOptions.DBAlias = base.ConnectOptions.Database;
                serverOptions.DataSource = base.ConnectOptions.HostName;
                serverOptions.ConnectionType = DorleRia.Schema.Common.PlInterfaces.ConnectionTypeInd.DB2_Direct;
            }

            serverOptions.CustomConnectionString = ((DB2ConnectMediator)base.ConnectOptions).CustomConnectionString;
            serverOptions.UseCustomConnString = ((DB2ConnectMediator)base.ConnectOptions).DB2ConnectionMethod == DB2ConnectionMethod.CustomDefinedConnString;


            try
            {


                rootManager.SetServerFirst(serverOptions);
                rootManager.ServerFirst.Connection.Connect();

                if (rootManager != null && rootManager.ServerFirst != null && rootManager.ServerFirst is DorleRia.Schema.DB2.DBModel.CNS2Database)
                {
                    if (((DorleRia.Schema.DB2.DBModel.CNS2Database)(rootManager.ServerFirst)).PartitionsNumbers.Count > 1)
                    {
                        res = true;
                    }
                }

            }
            catch (Exception exc)
            {

                //SQL30081N If a communication error was detected, then the - 30081 return code indicates the type of error that was encountered for TCP / IP connections:
                //0 A socket call returned an error.This is followed by the operation(calling function) and the errno value.
                //1 A gethostbyname failure occurred.
                //2 An error occurred when closing a socket.
                //3 An SSL error occurred.

                if (exc.InnerException == null || !exc.InnerException.Message.Contains("SQL30081N"))
                    throw exc;
            }
            finally
            {
                // The separate model connection is always closed, whether or not the check
                // succeeded.
                if (rootManager != null && rootManager.ServerFirst != null && rootManager.ServerFirst.Connection != null)
                    rootManager.ServerFirst.Connection.Disconnect();
            }

            return res;
        }
		public bool IsDataSharing()
		{
			if (Type != "DB2ZOS") // Only makes sense for zOS
				return false;

			// Each check has its own lock slot and DB2Checked index. Here both are 15.
			lock (DB2CheckObjects[15])
			{
				// Only a positive result is returned straight away. A false result is returned
				// once DB2Checked[15] is set.
				if (db2ZosDataSharing)
					return db2ZosDataSharing;

				if (DB2Checked[15])
					return db2ZosDataSharing;

				IDbConnection myConn = Db(0);
				RollbackConnection(myConn);
				try
				{
					FastTable ft = new FastTable();
					IFastDataAdapter da = Adapter(myConn, strDataSharingQuery, null);
					da.Fill(ft);

					// Any row returned by the query means the subsystem is in data sharing.
					if (ft.Rows.Count >= 1)
						db2ZosDataSharing = true;
					else
						db2ZosDataSharing = false;
				}
				catch (IBM.Data.DB2.DB2Exception exc)
				{
					db2ZosDataSharing = false;
					DB2Checked[15] = true;

					NotificationManager.Exception(this, exc);

					// Cannot rely on this message always being shown in a particular place now.
					// Generating a messagebox on every initialization is not guaranteed to appear on the right screen
					// at the right time, so always using a poor-workaround.
					ConfirmationForm.Show(Confirmations.DB2DataSharingCouldNotBeDetermined, ConfirmationButtons.OK, Global.ApplicationTitle, CannotDetermineDataSharingMsg);
				}
				catch { }
				finally
				{
					Release(myConn);
					// This is set in finally, so the query runs at most once even when it fails.
					DB2Checked[15] = true;
				}
			}

			return db2ZosDataSharing;
		}
		
        public string CurrentDataSharingMember()
		{
			// This calls IsDataSharing, which takes lock 15 before lock 16 is taken below.
			if (Type != "DB2ZOS" || !IsDataSharing()) // Only makes sense for zOS
				return string.Empty;

			lock (DB2CheckObjects[16])
			{
				if (!string.IsNullOrEmpty(m_zosCurrentDataSharingMember))
					return m_zosCurrentDataSharingMember;

				// After one attempt that found no member, an empty string is returned without
				// querying again.
				if (DB2Checked[16])
					return string.Empty;

				IDbConnection myConn = Db(0);
				RollbackConnection(myConn);
				try
				{
					FastTable ft = new FastTable();
					IFastDataAdapter da = Adapter(myConn, strDataSharingMemberQuery, null);
					da.Fill(ft);

					// Only the first row is used, trimmed of padding.
					if (ft.Rows.Count >= 1)
						m_zosCurrentDataSharingMember = ft.Rows[0].ToString().Trim();
				}
				catch (IBM.Data.DB2.DB2Exception exc)
				{
					m_zosCurrentDataSharingMember = string.Empty;
					DB2Checked[16] = true;

					NotificationManager.Exception(this, exc);

					// Cannot rely on this message always being shown in a particular place now.
					// Generating a messagebox on every initialization is not guaranteed to appear on the right screen
					// at the right time, so always using a poor-workaround.
					ConfirmationForm.Show(Confirmations.DB2DataSharingCouldNotBeDetermined, ConfirmationButtons.OK, Global.ApplicationTitle, CannotDetermineDataSharingMemberMsg);
				}
				catch { }
				finally
				{
					Release(myConn);
					DB2Checked[16] = true;
				}
			}

			return m_zosCurrentDataSharingMember;
		}

		public bool RegVariablesViewExists()
		{
			if (Type != LOG_MODULE)
				return false;

			lock (DB2CheckObjects[7])
			{
				// The flag is set before the query runs, so a failure is not retried and the
				// result stays false.
				if (!DB2Checked[7])
				{
					DB2Checked[7] = true;
					IDbConnection myConn = Db(0);
					RollbackConnection(myConn);
					try
					{
						FastTable ft = new FastTable();
						IFastDataAdapter da = Adapter(myConn, strAdminRegViewQuery);
						da.Fill(ft);

						if (ft.Rows.Count >= 1)
						{
							db2AdminRegViewExists = true;
						}
					}
					catch
					{
					}
					finally
					{
						Release(myConn);
					}
				}
			}
			return db2AdminRegViewExists;
		}

		public bool RegDB_PartitionsExists()
		{
			if (Type != LOG_MODULE)
				return false;

			lock (DB2CheckObjects[11])
			{
				if (!DB2Checked[11])
				{
					DB2Checked[11] = true;
					IDbConnection myConn = Db(0);
					RollbackConnection(myConn);
					try
					{
						FastTable ft = new FastTable();
						IFastDataAdapter da = Adapter(myConn,strDB_PARTITIONSCompatibilityQuery);
						da.Fill(ft);

						// Success of the query alone marks the catalog as compatible. The rows are
						// not looked at.
						db2PartitionsCompatibility = true;
					}
					catch
					{
					}
					finally
					{
						Release(myConn);
					}
				}
			}
			return db2PartitionsCompatibility;
		}

		public bool OptimizationProfilesExist()
		{
			if (Type != LOG_MODULE)
				return false;

			lock (DB2CheckObjects[8])
			{
				if (!DB2Checked[8])
				{
					DB2Checked[8] = true;
					IDbConnection myConn = Db(0);
					RollbackConnection(myConn);
					try
					{
						FastTable ft = new FastTable();
						IFastDataAdapter da = Adapter(myConn, strOptProfileQuery);
						da.Fill(ft);

						if (ft.Rows.Count >= 1)
						{
							db2OptProfilesExist = true;
						}
					}
					catch
					{
					}
					finally
					{
						Release(myConn);
					}
				}

			}
			return db2OptProfilesExist;
		}

		public bool DBIsImplicitUnicode()
		{
			if (Type != LOG_MODULE)
				return false;
			
			lock (DB2CheckObjects[9])
			{
				if (!DB2Checked[9])
				{
					DB2Checked[9] = true;
					// The query reads the registry view, so without that view the result stays
					// false.
					if (RegVariablesViewExists())
					{
						IDbConnection myConn = Db(0);
						RollbackConnection(myConn);
						try
						{
							FastTable ft = new FastTable();
							IFastDataAdapter da = Adapter(myConn, strImplicitUnicodeQuery);
							da.Fill(ft);

							// Only a value starting with "Y" counts as implicit Unicode.
							if (ft.Rows.Count >= 1 && ft.Rows[0].ToString().StartsWith("Y"))
							{
								db2ImplicitUnicode = true;
							}
						}
						catch (Exception exc)
						{
							NotificationManager.PreProcessException(exc);
						}
						finally
						{
							Release(myConn);
						}
					}
				}
			}
			return db2ImplicitUnicode;
		}

		public bool DBIsPLSQLCompat()
		{
			// All four compatibility getters share lock slot 10 and one check, so whichever is
			// called first fills in all of them.
			lock (DB2CheckObjects[10])
			{
				if (!DB2Checked[10])
				{
					DBCheckCompatibility();
				}
			}
			return db2PLSQLCompatibility;
		}

		public bool DBIsDateCompat()
		{
			lock (DB2CheckObjects[10])
			{
				if (!DB2Checked[10])
				{
					DBCheckCompatibility();
				}
			}
			return db2DateCompatibility;
		}

		public bool DBIsNumberCompat()
		{
			lock (DB2CheckObjects[10])
			{
				if (!DB2Checked[10])
				{
					DBCheckCompatibility();
				}
			}
			return db2NumberCompatibility;
		}

		public bool DBIsVarchar2Compat()
		{
			lock (DB2CheckObjects[10])
			{
				if (!DB2Checked[10])
				{
					DBCheckCompatibility();
				}
			}
			return db2Varchar2Compatibility;
		}

		/// <summary>
		/// The flag is set before any early return, so non-LUW connections, versions before 9.7 and
		/// a missing registry view are never retried and keep all four results false.
		/// </summary>
		public void DBCheckCompatibility()
		{
			DB2Checked[10] = true;
			IDbConnection myConn;
			if (Type != LOG_MODULE) return;
			if (Version < Constants.Versions.V97) return;
			if (RegVariablesViewExists())
			{
				myConn = Db(0);
				RollbackConnection(myConn);
				try
				{
					FastTable ft = new FastTable();
					IFastDataAdapter da = Adapter(myConn, strCompatibilityQuery);
					da.Fill(ft);

					if (ft.Rows.Count >= 1)
					{
						string value = ft.Rows[0].ToString().Trim();
						if (value == "ORA")
						{
							// "ORA" is treated as all bits set, the same as the hex value "FFF".
							value = "FFF";
						}
						byte[] vals = new byte[2];

						switch (value.Length)
						{
							// A single character is parsed as decimal after a leading "0", so only
							// the digits 0-9 give a value and anything else leaves 0.
							case 1:
								byte.TryParse(("0" + value.Substring(0, 1)), out vals[1]);
								break;
							case 2:
								byte.TryParse(value.Substring(0, 2), System.Globalization.NumberStyles.HexNumber, null, out vals[1]);
								break;
							case 0:
								break;
							// From three characters up, the last two hex digits go into vals[1]
							// and the third from last into vals[0]. For example, "FFF" gives
							// vals[0]=0x0F and vals[1]=0xFF, which sets all four flags below.
							default:
								byte.TryParse(value.Substring(value.Length - 2, 2), System.Globalization.NumberStyles.HexNumber, null, out vals[1]);
								byte.TryParse(("0" + value.Substring(value.Length - 3, 1)), System.Globalization.NumberStyles.HexNumber, null, out vals[0]);
								break;
						}
						
						// Bit 0x08 of the high byte gives PL/SQL compatibility. Bits 0x10, 0x20
						// and 0x40 of the low byte give NUMBER, VARCHAR2 and DATE compatibility.
						if ((vals[0] & 8) != 0)
						{
							db2PLSQLCompatibility = true;
						}
						if ((vals[1] & 16) != 0)
						{
							db2NumberCompatibility = true;
						}
						if ((vals[1] & 32) != 0)
						{
							db2Varchar2Compatibility = true;
						}
						if ((vals[1] & 64) != 0)
						{
							db2DateCompatibility = true;
						}
						
					}
				}
				catch
				{
				}
				finally
				{
					Release(myConn);
				}
			}
		}
		#region Overrides

		protected override bool ImportDataAllowedInternal
		{
			get
			{
				return true;
			}
		}

		protected override void ImportDataInternal(IDbConnection dbConnection, string tableName, FastData.FastTable fastTable, int[] columnMapping, ref long imported)
		{
			// We have to use toad data types for our bulk copy because it used native types for mapping to columns, once
			// we are done with the bulk copy we have to throw an exception if there were any errors with what rows did
			// not import so we can show the failing rows to the user in the import wizard
			
			// Determine if we have already imported rows previously, this is used below to offset the row number that
			// failed so we know which row failed during the process chunk operation (which has an offset of 0)
			long alreadyImported = 0;
			// This gives the number of rows handled by earlier calls for the same import. It stays
			// 0 when the property is absent or does not parse.
			if (fastTable.ExtendedProperties.Contains("RowAlreadyProcessed") && fastTable.ExtendedProperties["RowAlreadyProcessed"] != null)
				long.TryParse(fastTable.ExtendedProperties["RowAlreadyProcessed"].ToString(), out alreadyImported);

			// Store a clone of the original table so we can accurately retrieve which row indexes failed
			// then go ahead and accept our changes so we can do our bulk copy
			FastTable originalTable = fastTable.Clone();
			// Pending work on the connection is committed before the bulk copy uses it.
			CommitConnection(dbConnection);
			fastTable.AcceptChanges();

			// Check to see if we need to add identity insert override to our bulk copy options
			bool identityInsert = false;
			if (fastTable.ExtendedProperties.Contains("IdentityInsert") && fastTable.ExtendedProperties["IdentityInsert"] != null)
				bool.TryParse(fastTable.ExtendedProperties["IdentityInsert"].ToString(), out identityInsert);

			IBM.Data.DB2.DB2BulkCopyOptions options = new IBM.Data.DB2.DB2BulkCopyOptions();
			if (identityInsert)
				options = IBM.Data.DB2.DB2BulkCopyOptions.KeepIdentity;

			StringBuilder sb = new StringBuilder();
			using (IBM.Data.DB2.DB2BulkCopy bulkCopy = new IBM.Data.DB2.DB2BulkCopy((DB2Connection)dbConnection, options))
			{
				try
				{
					// The marker makes GetDataTable below go through CreateDataTable's bulk-copy
					// remapping of Toad types to provider types. The finally block removes it so
					// later conversions of this table are not remapped.
					fastTable.ExtendedProperties.Add(importBulkCopy, null);

					StringBuilder colListSb = new StringBuilder();
					ImportData.BuildColumnList(this, fastTable, colListSb, Scheme);

					bulkCopy.DestinationTableName = tableName;
					DataTable bulkData = fastTable.GetDataTable(this);

					bulkCopy.ColumnMappings = new IBM.Data.DB2.DB2BulkCopyColumnMappingCollection();
					foreach (DataColumn column in bulkData.Columns)
					{
						// Columns marked "skip" get no mapping and are left to the server.
						if (column.ExtendedProperties.ContainsKey("skip"))
							continue;

						bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
					}

                    // Client decided they wanted DB2 imported even with larger files, we are getting OutOfMemory errors
                    // on very large imports.  10,000 seems to work but use a table limit of 15,000 until we support a setting or 
                    // determine a safe number based on rows and columns.
                    // When a buffer overflow occured we'd catch it below and throw a DB2Exception ... which is incorrect.  We need to catch buffer overflow
                    //  errors and split up the datatable accordingly.
                    if (bulkData.Rows.Count < BULK_COPY_ROW_LIMIT)
                    {
                        // Doing actual bulk copy, all better
                        bulkCopy.WriteToServer(bulkData);
                    }
                    else
                    {
                        // We need to split up our import into smaller chunks
                        int startIndex = 0;
                        DataTable completeTable = bulkData;
                        do
                        {
                            // Clone copies only the columns, so every chunk is imported into a
                            // fresh empty table with the same schema.
                            bulkData = completeTable.Clone();
                            // Each pass takes at most BULK_COPY_ROW_LIMIT rows from startIndex.
                            // With a limit of 100 and 250 rows, the chunks are 100, 100 and 50,
                            // and the loop stops when startIndex reaches 250.
                            int rows = Math.Min(BULK_COPY_ROW_LIMIT, completeTable.Rows.Count - startIndex);

                            for (int index = 0; index < rows; index++)
                            {
                                bulkData.ImportRow(completeTable.Rows[startIndex + index]);
                            }

                            // Do current bulk copy
                            bulkCopy.WriteToServer(bulkData);

                            // Update start index
                            startIndex = startIndex + bulkData.Rows.Count;
                            // The chunk's row count has already been added to startIndex above, so
                            // clearing it here does not affect the next offset.
                            bulkData.Clear();
                        } while (startIndex < completeTable.Rows.Count);
                    }

                    // Handle any errors that it gives us in the discard file style
                    DB2ErrorCollection errors = bulkCopy.Errors;
					foreach (DB2Error error in errors)
					{
						// Update discard file (value)
						sb.AppendFormat("Failed inserting row {0} : {1}\n", alreadyImported + error.RowNumber, error.Message);

						// Update original fastTable discard items FastTable (key)
						originalTable.AddRow(fastTable.Rows[error.RowNumber - 1].ItemArray);
					}

					// We imported something, but what we didn't import we need to have the user know about
					alreadyImported = fastTable.Count - errors.Count;
					imported += alreadyImported;

					// Updated original FastTable with new data set FastTable that has a list of which rows failed to import
					if (originalTable.Rows.Count > 0)
						throw new DatabaseBulkException(sb.ToString(), this, originalTable);
				}
				catch (IBM.Data.DB2.DB2Exception db2Exc)
				{
					foreach (DB2Error error in db2Exc.Errors)
					{
						// A RowNumber of 0 or less cannot be tied to a row, so the error goes into
						// the text only and no row is added to the discard table.
						if (error.RowNumber > 0)
						{
							sb.AppendFormat("\r\nFailed inserting row {0} : {1} ", alreadyImported + error.RowNumber, error.Message);
							originalTable.AddRow(fastTable.Rows[error.RowNumber - 1].ItemArray);
						}
						else
						{
							sb.AppendFormat("\r\nFailed inserting row unknown : {0} ", error.Message);
						}
					}

					// We have an exception, so we imported N minus number of errors (assuming bulk copy error throws at the point)
					imported += fastTable.Count - db2Exc.Errors.Count;

					// Updated original FastTable with new data set FastTable that has a list of which rows failed to import
					throw new DatabaseBulkException(sb.ToString(), this, originalTable);
				}
				finally
				{
					if (fastTable.ExtendedProperties.ContainsKey(importBulkCopy))
					{
						fastTable.ExtendedProperties.Remove(importBulkCopy);
					}
					bulkCopy.Close();
				}
			}
		}

		public override bool ImportSupportDiscardFile
		{
			get
			{
				return true;
			}
		}

		public override DataTable CreateDataTable(FastTable table)
		{
			// Strange behavior - if we set the IdentityInsert option, which we now do in our bulk copy
			// we require all non-null nullable columns to actually receive values (<empty> does not count)
			DataTable dataTable = base.CreateDataTable(table);
			// Types are only remapped while a bulk copy is running, because the provider's bulk
			// copy needs native provider types.
			if (table.ExtendedProperties.ContainsKey(importBulkCopy))
			{
				foreach (DataColumn column in dataTable.Columns)
				{
					// We are overriding timestamp to be a DB2TimeStamp instead of a DB2ToadTimeStamp, so re-map
					if (column.DataType == typeof(Quest.Toad.DB2.Types.DB2ToadTimeStamp))
					{
						column.DataType = typeof(IBM.Data.DB2Types.DB2TimeStamp);

						// One row whose timestamp has an offset is enough to switch the whole
						// column to the offset type. The scan stops at the first such row.
						foreach (FastRow row in table)
						{
							if (row[column.ColumnName] != null && row[column.ColumnName] is Quest.Toad.DB2.Types.DB2ToadTimeStamp)
							{
								Quest.Toad.DB2.Types.DB2ToadTimeStamp ts = (Quest.Toad.DB2.Types.DB2ToadTimeStamp)row[column.ColumnName];
								if (ts.Offset != null)
								{
									column.DataType = typeof(IBM.Data.DB2Types.DB2TimeStampOffset); // We need an offset data type
									break;
								}
							}
						}
					}
					else if (column.DataType == typeof(Quest.Toad.DB2.Types.DB2ToadDate))
					{
						column.DataType = typeof(DateTime);
					}
					else if (column.DataType == typeof(Quest.Toad.DB2.Types.DB2ToadTime))
					{
						column.DataType = typeof(TimeSpan);
					}
					else if (column.DataType == typeof(Quest.Toad.DB2.Types.DB2ToadDecimal) ||
						column.DataType == typeof(Quest.Toad.DB2.Types.DB2ToadDecimalFloat))
					{
						column.DataType = typeof(decimal);
					}

					// Skipped columns are never mapped, so they must accept nulls or building the
					// DataTable would fail for them.
					if (column.ExtendedProperties.ContainsKey("skip") && column.AllowDBNull == false)
						column.AllowDBNull = true;
				}
			}
			return dataTable;
		}

		private static bool IsDecFloatColumn(DataColumn column)
		{
			return column.ExtendedProperties.ContainsKey("DatabaseType")
								&& object.Equals(column.ExtendedProperties["DatabaseType"], "DECFLOAT");
		}
		private static bool IsDecFloatColumn(FastColumn column)
		{
			return column.ExtendedProperties.ContainsKey("DatabaseType")
								&& object.Equals(column.ExtendedProperties["DatabaseType"], "DECFLOAT");
		}

		protected override bool IsNumericType(System.Type type)
		{
			return base.IsNumericType(type)
				|| type == typeof(IBM.Data.DB2Types.DB2Decimal)
				|| type == typeof(IBM.Data.DB2Types.DB2DecimalFloat)
				|| type == typeof(IBM.Data.DB2Types.DB2Double)
				|| type == typeof(IBM.Data.DB2Types.DB2Int16)
				|| type == typeof(IBM.Data.DB2Types.DB2Int32)
				|| type == typeof(IBM.Data.DB2Types.DB2Int64)
				|| type == typeof(Quest.Toad.DB2.Types.DB2ToadDecimal)
				|| type == typeof(Quest.Toad.DB2.Types.DB2ToadDecimalFloat)
				|| type == typeof(byte[]);
		}

		protected override bool IsExactNumericType(System.Type type)
		{
			// DECFLOAT types are treated as exact here as well as DECIMAL.
			if (type == typeof(IBM.Data.DB2Types.DB2Decimal)
				|| type == typeof(Quest.Toad.DB2.Types.DB2ToadDecimal)
				|| type == typeof(Quest.Toad.DB2.Types.DB2ToadDecimal)
				|| type == typeof(Quest.Toad.DB2.Types.DB2ToadDecimalFloat))
			{
				return true;
			}
			return base.IsExactNumericType(type);
		}

		protected override bool IsNumericColumn(FastColumn column)
		{
			return IsNumericType(column.DataType);
		}
		#endregion
	}
}
