/*
 * Adapts DB2 row values before they are loaded into an ADO.NET DataTable, and supplies
 * DB2-specific Trl lists, transaction gating, error-message decoration and feature flags for the
 * connection. LoadDataRow rebuilds the original-row array so that each timestamp, date, time and
 * decimal value matches the CLR type of the target DataTable column, and it wraps decimals in the
 * new row in place. The tablespace list is chosen by platform: z/OS reuses one cached Trl, while
 * LUW builds a new one on each call. When AutoCommit is on and ForceUsingTransaction is off, no
 * transaction is started, and commit and rollback do nothing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

using IBM.Data.DB2Types;

using Quest.FastData;
using Quest.Toad.DatabaseMap.ViewModel;
using Quest.Toad.DB2.DB2DatabaseMap;
using Quest.Toad.DB2;
using Quest.Toad.DB2.DB2DBModel;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.DB2.Rewrite;
using Quest.Toad.DB2.TabPages.OTCMonitor.SlowStatements;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Alter;
using Quest.Toad.DB2.Trl.Create;
using Quest.Toad.DB2.Trl.Run;
using Quest.Toad.DB2.Trl.ZOS;
using Quest.Toad.DB2.Trl.LUW;
using Quest.Toad.DB2.Trl.Command;
using Quest.Toad.DB2.Trl.InstanceObject;
using Quest.Toad.DB2.Types;
using Quest.Toad.DB2.VersionControl;
using Quest.Toad.Db.Shelton;
using Quest.Toad.Dialog.MainWindow;
using Quest.Toad.DockingWindows;
using Quest.Toad.DockingWindows.Controls;
using Quest.Toad.Map;
using Quest.Toad.Seo;
using Quest.Toad.Trl;
using Quest.Toad.Url;
using Quest.Toad.VersionControl;
using Quest.Toad.Wizards.Common.ViewModel;
using Quest.Toad.Wizards.NewFunction.ViewModel;
using Quest.Toad.Wizards.NewProcedure.ViewModel;
using Quest.Toad.Wizards.NewSchemaEditor.ViewModel;
using Quest.Toad.Wizards.NewTable.ViewModel;
using Quest.Toad.Wizards.OpenProject.ViewModel;
using Quest.Toad.Wizards.NewProject.ViewModel;
using Quest.Toad.Wizards.NewSequence.ViewModel;
using Quest.Toad.Wizards.NewType.ViewModel;
using Quest.CompareAccess.DB2;
using DatabaseMap = Quest.Toad.DB2.DB2DatabaseMap;

using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Doe.TableZOS;


namespace Quest.Toad.DB2
{
    public sealed partial class DB2ToadConnection : Db.Connection, IDB2ToadConnection, Db.IConnection
    {
        /// <summary>
        /// Builds a converted copy of originalRow and changes newRow in its own array, then passes
        /// both to the base loader. fastTable.Columns must line up by index with both arrays. The
        /// copy is needed because base.LoadDataRow receives originalRowClone, so the caller's
        /// originalRow array keeps its own values.
        /// </summary>
        public override DataRow LoadDataRow(DataTable table, FastTable fastTable, object[] originalRow, object[] newRow)
        {
            object[] originalRowClone;

            // A null original row goes to the base loader as null, unlike a null element, which is
            // kept as is.
            if (originalRow == null)
            {
                originalRowClone = null;
            }
            else
            {
                // The clone has the same length as originalRow, so every index i also indexes
                // fastTable.Columns.
                originalRowClone = new object[originalRow.Length];
                for (int i = 0; i < originalRow.Length; i++)
                {
                    object origValue = originalRow[i];
                    // Null and DBNull pass through unchanged, so no type check or parsing is done
                    // on missing values.
                    if ((origValue == null) || (origValue == DBNull.Value))
                    {
                        //Nothing to do here
                        originalRowClone[i] = origValue;
                    }
                    else
                    {
                        bool isDataTableColTypeDB2ToadSpecialType;
                        FastColumn fastCol = fastTable.Columns[i];
                        // When both tables have the same column count, the columns are matched by
                        // position. Otherwise the DataTable column is found by the fast column's
                        // name, which covers tables that hold extra or reordered columns.
                        DataColumn tableCol = 
                            (fastTable.Columns.Count == table.Columns.Count) ? 
                            table.Columns[i] : 
                            table.Columns[fastCol.ColumnName];

                        // Timestamp branch: the fast column must be DateTime or DB2ToadTimeStamp
                        // and carry the IsTimestamp extended property. Without that property, a
                        // DateTime column falls through to the IsDate test below.
                        if (((fastCol.DataType == typeof(DateTime)) 
                            || (fastCol.DataType == typeof(DB2ToadTimeStamp))) &&
                            (fastCol.ExtendedProperties.Contains("IsTimestamp")))
                        {
                            // This flag decides every result in the branch: when the DataTable
                            // column is DB2ToadTimeStamp the value is wrapped, otherwise it is
                            // stored as a plain DateTime.
                            isDataTableColTypeDB2ToadSpecialType = (tableCol.DataType == typeof(DB2ToadTimeStamp));
                            
                            // A DateTime already carries the value, so it is only wrapped or kept,
                            // and no string parsing happens.
                            if (origValue is DateTime)
                            {
                                if (isDataTableColTypeDB2ToadSpecialType)
                                {
                                    originalRowClone[i] = new DB2ToadTimeStamp((DateTime)origValue);
                                }
                                else
                                {
                                    originalRowClone[i] = (DateTime)origValue;
                                }
                                continue;
                            }

                            if (origValue is DB2ToadTimeStamp)
                            {
                                if (isDataTableColTypeDB2ToadSpecialType)
                                {
                                    originalRowClone[i] = (DB2ToadTimeStamp)origValue;
                                    continue;
                                }

                                // For a DateTimeOffset column, the value is rebuilt from the
                                // DB2ToadTimeStamp's DateTime together with its offset.
                                if (tableCol.DataType == typeof(DateTimeOffset))
                                {
                                    // When the stored offset is present it is used directly. For
                                    // example, an offset of +02:00 keeps the wall-clock time and
                                    // attaches +02:00 to it.
                                    if(((DB2ToadTimeStamp)origValue).Offset.HasValue)
                                    {
                                        originalRowClone[i] = new DateTimeOffset((DateTime)(DB2ToadTimeStamp)origValue, ((DB2ToadTimeStamp)origValue).Offset.Value);
                                    }
                                    else
                                    {
                                        // Without an offset, the DateTimeOffset constructor
                                        // derives the offset from the DateTime's Kind, which for a
                                        // local or unspecified value means the local zone offset.
                                        // This throws ArgumentOutOfRangeException when the UTC
                                        // equivalent falls outside the DateTime range, as can
                                        // happen near DateTime.MinValue or MaxValue.
                                        try
                                        {
                                            originalRowClone[i] = new DateTimeOffset((DateTime)(DB2ToadTimeStamp)origValue);
                                        }
                                        catch (ArgumentOutOfRangeException)
                                        {
                                            // The retry marks the same ticks as UTC, so the offset
                                            // becomes zero and the range check passes.
                                            DateTime newDT = DateTime.SpecifyKind((DateTime)(DB2ToadTimeStamp)origValue, DateTimeKind.Utc);
                                            originalRowClone[i] = new DateTimeOffset(newDT);
                                        }
                                    }
                                    continue;
                                }

                                // For any other column type, the value is converted to the IBM
                                // provider's DB2TimeStamp, or to DB2TimeStampOffset when an offset
                                // exists.
                                if (!((DB2ToadTimeStamp)origValue).Offset.HasValue)
                                { // No offset and no timestamp
                                    originalRowClone[i] = (DB2TimeStamp)(DB2ToadTimeStamp)origValue;
                                }
                                else
                                {
                                    originalRowClone[i] = (DB2TimeStampOffset)(DB2ToadTimeStamp)origValue;
                                }
                                continue;
                            }
                            
                            // String fallback: the value's text is tried in four ways in turn.
                            // First split parsing, then Convert.ToDateTime, then the
                            // DB2ToadTimeStamp string constructor, and finally TimeSpan.Parse.
                            // Each step runs only when the step before it throws.
                            try
                            {
                                char[] separator = new char[] { '/', '-', '.', ':', ' ' };
                                if (!string.IsNullOrEmpty(origValue.ToString()))
                                {
                                    // Splitting on slash, dash, dot, colon and space turns the
                                    // text into the fields year, month, day, hour, minute, second
                                    // and an optional fraction. Text with fewer than six fields
                                    // throws an IndexOutOfRangeException here, which moves control
                                    // to the next fallback.
                                    string[] slist = origValue.ToString().Split(separator);

                                    DateTime dtValue = new DateTime(
                                        Convert.ToInt32(slist[0]),
                                        Convert.ToInt32(slist[1]),
                                        Convert.ToInt32(slist[2]),
                                        Convert.ToInt32(slist[3]),
                                        Convert.ToInt32(slist[4]),
                                        Convert.ToInt32(slist[5]),
                                        0);
                                    // A seventh field is taken as a fraction of a second. For
                                    // example, the fraction "5" becomes 5,000,000 ticks, which is
                                    // half a second.
                                    if (slist.Length > 6)
                                    {
                                        dtValue = dtValue.AddTicks(ConvertToTicks(slist[6]));
                                    }
                                    if (isDataTableColTypeDB2ToadSpecialType)
                                    {
                                        originalRowClone[i] = new DB2ToadTimeStamp(dtValue);
                                    }
                                    else
                                    {
                                        originalRowClone[i] = dtValue;
                                    }
                                }
                                else
                                {
                                    // An empty string becomes null, not DBNull.
                                    originalRowClone[i] = null;
                                }
                            }
                            catch
                            {
                                // Second attempt: culture-dependent parsing of the same text.
                                try
                                {
                                    DateTime dtValue = Convert.ToDateTime(origValue.ToString());
                                    if (isDataTableColTypeDB2ToadSpecialType)
                                    {
                                        originalRowClone[i] = new DB2ToadTimeStamp(dtValue);
                                    }
                                    else
                                    {
                                        originalRowClone[i] = dtValue;
                                    }
                                }
                                catch
                                {
                                    // Third attempt: the DB2ToadTimeStamp parser. When the column
                                    // is not the special type, its DTValue is stored.
                                    try
                                    {
                                        DB2ToadTimeStamp dtValue = new DB2ToadTimeStamp(origValue.ToString());
                                        if (isDataTableColTypeDB2ToadSpecialType)
                                        {
                                            originalRowClone[i] = dtValue;
                                        }
                                        else
                                        {
                                            originalRowClone[i] = dtValue.DTValue;
                                        }
                                    }
                                    catch
                                    {
                                        // Last attempt: reads the text as a TimeSpan. If this
                                        // throws as well, the exception is not caught here and
                                        // leaves LoadDataRow.
                                        TimeSpan ts = TimeSpan.Parse(origValue.ToString());
                                        DateTime dtValue = new DateTime(0, 0, 0);
                                        dtValue.Add(ts);
                                        if (isDataTableColTypeDB2ToadSpecialType)
                                        {
                                            originalRowClone[i] = new DB2ToadTimeStamp(dtValue);
                                        }
                                        else
                                        {
                                            originalRowClone[i] = dtValue;
                                        }                                            
                                    }
                                }
                            }                
                        }
                        else if (((fastCol.DataType == typeof(DateTime)) ||
                            (fastCol.DataType == typeof(DB2ToadDate))) &&
                            (fastCol.ExtendedProperties.Contains("IsDate")))
                        {
                            // Date branch: the same pattern as the timestamp branch, with
                            // DB2ToadDate as the wrapper type and the IsDate property as the
                            // marker.
                            isDataTableColTypeDB2ToadSpecialType = (tableCol.DataType == typeof(DB2ToadDate));
                            
                            if (origValue is DateTime)
                            {
                                if (isDataTableColTypeDB2ToadSpecialType)
                                {
                                    originalRowClone[i] = new DB2ToadDate((DateTime)origValue);
                                }
                                else
                                {
                                    originalRowClone[i] = (DateTime)origValue;
                                }
                                continue;
                            }

                            // A DB2ToadDate is kept when the column expects one. Otherwise it is
                            // converted to DateTime through the type's explicit conversion.
                            if (origValue is DB2ToadDate)
                            {
                                if (isDataTableColTypeDB2ToadSpecialType)
                                {
                                    originalRowClone[i] = (DB2ToadDate)origValue;
                                }
                                else
                                {
                                    originalRowClone[i] = (DateTime)((DB2ToadDate)origValue);
                                }
                                continue;
                            }                            
                            
                            try
                            {
                                char[] separator = new char[] { '/', '-', '.', ':', ' ' };
                                if (!string.IsNullOrEmpty(origValue.ToString()))
                                {
                                    string[] slist = origValue.ToString().Split(separator);

                                    // Only the first three fields are used, read as year, month
                                    // and day, and the time is set to midnight. Any further fields
                                    // in the text are ignored.
                                    DateTime dtValue = new DateTime(
                                        Convert.ToInt32(slist[0]),
                                        Convert.ToInt32(slist[1]),
                                        Convert.ToInt32(slist[2]),
                                        0,
                                        0,
                                        0,
                                        0);
                                    if (isDataTableColTypeDB2ToadSpecialType)
                                    {
                                        originalRowClone[i] = new DB2ToadDate(dtValue);
                                    }
                                    else
                                    {
                                        originalRowClone[i] = dtValue;
                                    }
                                }
                                else
                                {
                                    originalRowClone[i] = null;
                                }
                            }
                            catch
                            {
                                // Fallback parse. If this throws, nothing catches the exception
                                // and it leaves the method.
                                DateTime dtValue = Convert.ToDateTime(origValue.ToString());
                                if (isDataTableColTypeDB2ToadSpecialType)
                                {
                                    originalRowClone[i] = new DB2ToadDate(dtValue);
                                }
                                else
                                {
                                    originalRowClone[i] = dtValue;
                                }
                            }                            
                        }
                        else if (((fastCol.DataType == typeof(TimeSpan)) ||
                            (fastCol.DataType == typeof(DB2ToadTime))) &&
                            (fastCol.ExtendedProperties.Contains("IsTime")))
                        {
                            // Time branch: the value is kept as a TimeSpan or wrapped in
                            // DB2ToadTime, depending on the DataTable column type.
                            isDataTableColTypeDB2ToadSpecialType = (tableCol.DataType == typeof(DB2ToadTime));

                            if (origValue is TimeSpan)
                            {
                                if (isDataTableColTypeDB2ToadSpecialType)
                                {
                                    originalRowClone[i] = new DB2ToadTime((TimeSpan)origValue);
                                }
                                else
                                {
                                    originalRowClone[i] = (TimeSpan)origValue;
                                }
                                continue;
                            }

                            if (origValue is DB2ToadTime)
                            {
                                if (isDataTableColTypeDB2ToadSpecialType)
                                {
                                    originalRowClone[i] = (DB2ToadTime)origValue;
                                }
                                else
                                {
                                    originalRowClone[i] = (TimeSpan)((DB2ToadTime)origValue);
                                }
                                continue;
                            }                            
                            
                            try
                            {
                                char[] separator = new char[] { '/', '-', '.', ':', ' ' };
                                if (!string.IsNullOrEmpty(origValue.ToString()))
                                {
                                    string[] slist = origValue.ToString().Split(separator);

                                    // The fields are read as hours, minutes and seconds with zero
                                    // days. For example, "10.20.30" becomes 10:20:30. A fourth
                                    // field, such as a fraction, is ignored.
                                    TimeSpan tsValue = new TimeSpan(
                                        0,
                                        Convert.ToInt32(slist[0]),
                                        Convert.ToInt32(slist[1]),
                                        Convert.ToInt32(slist[2]));

                                    if (isDataTableColTypeDB2ToadSpecialType)
                                    {
                                        originalRowClone[i] = new DB2ToadTime(tsValue);
                                    }
                                    else
                                    {
                                        originalRowClone[i] = tsValue;
                                    }
                                }
                                else
                                {
                                    originalRowClone[i] = null;
                                }
                            }
                            catch
                            {
                                // If split parsing fails, TimeSpan.Parse is tried. Its exception
                                // is not caught.
                                TimeSpan tsValue = TimeSpan.Parse(origValue.ToString());
                                if (isDataTableColTypeDB2ToadSpecialType)
                                {
                                    originalRowClone[i] = new DB2ToadTime(tsValue);
                                }
                                else
                                {
                                    originalRowClone[i] = tsValue;
                                }
                            }
                                                   
                        }
                        else if (fastCol.DataType == typeof(DB2ToadDecimal))
                        {
                            // Decimal branches depend only on the fast column type. A raw decimal
                            // is wrapped, and any other value, including one that is already
                            // wrapped, is copied as is.
                            if (origValue is decimal)
                            {
                                originalRowClone[i] = new DB2ToadDecimal((decimal)origValue);
                            }
                            else
                            {
                                originalRowClone[i] = origValue;
                            }
                        }
                        else if (fastCol.DataType == typeof(DB2ToadDecimalFloat))
                        {
                            if (origValue is decimal)
                            {
                                originalRowClone[i] = new DB2ToadDecimalFloat((decimal)origValue);
                            }
                            else
                            {
                                originalRowClone[i] = origValue;
                            }
                        }
                        else
                        {
                            // All other column types keep the original object reference.
                            originalRowClone[i] = origValue;
                        }
                    }
                }
            }

            // New-row decimals are replaced inside the caller's newRow array, so the caller sees
            // the wrapped values after the call.
            if (newRow != null)
            {
                for (int i = 0; i < newRow.Length; i++)
                {
                    object newValue = newRow[i];
                    if ((newValue != null) && (newValue != DBNull.Value))
                    {
                        FastColumn fastCol = fastTable.Columns[i];
                        // Both the column type and the runtime value must be decimal.
                        // IsDecFloatColumn then chooses between the DECFLOAT wrapper and the
                        // ordinary decimal wrapper.
                        if ((fastCol.DataType == typeof(decimal)) && (newValue is decimal))
                        {
                            if (IsDecFloatColumn(fastCol))
                            {
                                newRow[i] = new DB2ToadDecimalFloat((decimal)newValue);
                            }
                            else
                            {
                                newRow[i] = new DB2ToadDecimal((decimal)newValue);
                            }
                        }
                    }
                }
            }

            // The base loader receives the converted clone and the changed newRow.
            return base.LoadDataRow(table, fastTable, originalRowClone, newRow);
        }        
		
		/// <summary>
		/// Turns a fractional-second digit string into ticks, where one tick is 100 ns and seven
		/// digits fill one second. Shorter strings are right-padded with zeros and longer ones are
		/// cut to seven digits. For example, "123" becomes "1230000", which is 0.123 s, and
		/// "123456789" becomes "1234567". Text that is not numeric makes Convert.ToInt64 throw a
		/// FormatException.
		/// </summary>
		public static long ConvertToTicks(string timeFraction)
		{
			string conversionString = timeFraction;
			// Characters after the seventh digit are finer than one tick, so they are dropped
			// rather than rounded.
			if (conversionString.Length > 7)
			{
				conversionString = conversionString.Substring(0,7);
			}
			else
			{
				while (conversionString.Length < 7)
				{
					conversionString += "0";
				}
			}
			return Convert.ToInt64(conversionString);	
		}
		

        /// <summary>
        /// Builds the database-list Trl from the type Trl location plus a DATABASE path that holds
        /// a literal schema placeholder segment.
        /// </summary>
        public override Quest.Toad.Trl.ITrl GetTableDatabaseListTrl()
        {
            Quest.Toad.Trl.ITrl typeTrl = TypeTrl;

            string fileLocation = typeTrl.Location + "DATABASE/" + "QUEST_SCHEMA_PLACE_HOLDER";
            return new Quest.Toad.DB2.Trl.Table.TableDatabaseTrl(fileLocation, this);
        }

        /// <summary>
        /// Chooses the tablespace-list source by platform. Every connection that is not LUW takes
        /// the z/OS path, which is filtered by strDatabase. The LUW path does not use the database
        /// argument.
        /// </summary>
        public override Quest.Toad.Trl.ITrl GetTablespaceListTrl(string strDatabase)
        {
            if (!this.IsLuw())
            {
                return ZOSTBList(strDatabase);
            }
            return LUWTBList();
        }

        #region Private Methods

        

        /// <summary>
        /// Keeps a single tablespace-list Trl for the connection. The path built from strDatabase
        /// is used only when the Trl is first created.
        /// </summary>
        private Quest.Toad.Trl.ITrl ZOSTBList(string strDatabase)
        {            
            Quest.Toad.Trl.ITrl typeTrl = this.TypeTrl;
            string fileLocation = typeTrl.Location + "TABLES/TABLESPACES/" + Quest.Toad.Trl.TrlParser.Encode(strDatabase);
            if (this.TSListTrl == null)
            {
                this.TSListTrl = TablePropertiesZOS.GetTSListTrl(fileLocation, strDatabase, this);
            }
            else
            {
                // Later calls reuse the cached Trl: they set its first parameter to the new
                // database name and invalidate its cache, so the next read fetches data for that
                // database.
                this.TSListTrl.Parameters[0] = strDatabase;
                this.TSListTrl.InvalidateCache();
            }
            return this.TSListTrl;
        }

        /// <summary>
        /// Creates a new TablespaceListTrl on every call by copying the type Trl into a parser
        /// whose Type is TABLESPACELIST.
        /// </summary>
        private Quest.Toad.Trl.ITrl LUWTBList()
        {
            Quest.Toad.Trl.ITrl trlBase = TypeTrl;
            Quest.Toad.Trl.TrlParser par = new Quest.Toad.Trl.TrlParser(trlBase);
            par.Type = "TABLESPACELIST";
            return new Quest.Toad.DB2.Trl.TablespaceListTrl(par.Trl, par, this);
        }
        #endregion // Private Methods

        #region IErrorReporter Members

        /// <summary>
        /// Decorates the base error text only when it is not empty: it adds a link prefix and sets
        /// the out link to a support page. An empty or null result keeps the link that the base
        /// method chose.
        /// </summary>
        public override string EnhanceDbErrorMessage(Exception exception, out string link)
        {
            string enhancedMessage = base.EnhanceDbErrorMessage(exception, out link);
            if (!string.IsNullOrEmpty(enhancedMessage))
            {
                enhancedMessage = string.Format("<link> - {0}", enhancedMessage);
                link = "www.ibm.com/support/knowledgecenter/";
            }

            return enhancedMessage;
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Long-running connections are never reused for this provider.
        /// </summary>
        protected override bool ReuseLongConnections { get { return false; } }

        #endregion


        #region Transaction Management

        /// <summary>
        /// When AutoCommit is on and a transaction is not forced, no transaction is started and
        /// null is returned. The commit and rollback overrides below check the same condition, so
        /// they never act on that null.
        /// </summary>
        protected override object BeginTransaction(IDbConnection connection)
        {
            if(this.AutoCommit && !ForceUsingTransaction)
            {
                return null;
            }

            return base.BeginTransaction(connection);
        }

        /// <summary>
        /// Same guard as BeginTransaction: with AutoCommit on and no forcing, commit does nothing.
        /// </summary>
        protected override void CommitTransaction(IDbConnection connection, object transaction, bool explicitOrigin)
        {
            if (!this.AutoCommit || this.ForceUsingTransaction)
            {
                base.CommitTransaction(connection, transaction, explicitOrigin);
            }
        }

        /// <summary>
        /// Rollback follows the same guard, so in AutoCommit mode a failed statement is not rolled
        /// back here.
        /// </summary>
        protected override void RollbackTransaction(IDbConnection connection, object transaction, bool explicitOrigin)
        {
            if (!this.AutoCommit || this.ForceUsingTransaction)
            {
                base.RollbackTransaction(connection, transaction, explicitOrigin);
            }
        }
        
        #endregion

        /// <summary>
        /// Any column whose DB2 datatype text contains DECFLOAT maps to the hub type "real", and
        /// size and scale are left unchanged. A Trl that is not a column, and all other datatypes,
        /// go to the base mapping.
        /// </summary>
        public override string TransformHubDatatype(Quest.Toad.Trl.ITrl colTrl, string datatype, ref int size, ref int scale)
        {
            var db2ColTrl = colTrl as Quest.Toad.Trl.ITrlColumn;

            if (db2ColTrl != null && db2ColTrl.Datatype.Contains("DECFLOAT"))
            {
                return "real";
            }

            return base.TransformHubDatatype(colTrl, datatype, ref size, ref scale);
        }

        /// <summary>
        /// Supplies the DB2-specific version-control extension, bound to this connection.
        /// </summary>
        protected override IVersionControlExtension CreateVersionControlExtension()
        {
            return new DB2VersionControlExtension(this);
        }

        #region ElteTia

        /// <summary>
        /// Each call returns a new DB2 database map instance.
        /// </summary>
        public override DBMap GetDatabaseMapInstance()
        {
            return new Quest.Toad.DB2.DB2DatabaseMap.DB2DatabaseMap();
        }

        /// <summary>
        /// Dashboards are allowed for a z/OS connection when the z/OS core option is on, for an LUW
        /// connection (type "DB2") when the LUW core option is on, or whenever the analyst
        /// application check passes.
        /// </summary>
        public override bool CanCreateDashboardForConnection
        {
            get 
            {
                bool isLuw = Quest.Toad.Map.MapValidation.CurrToadOptions.DB2LUWCore;
                bool isZos = Quest.Toad.Map.MapValidation.CurrToadOptions.DB2ZOSCore;
                // Because && binds tighter than ||, each type test pairs with its own option flag
                // before the results are combined with OR.
                return ((Type == "DB2ZOS") && isZos
                        ||(Type == "DB2") && isLuw
                        ||Quest.Toad.Map.MapValidation.IsAnalystsApp());
            }
        }

        /// <summary>
        /// Compare availability follows the dashboard rule exactly.
        /// </summary>
        public override bool CanOpenCompareForConnection
        {
            get { return CanCreateDashboardForConnection; }
        }

        #endregion

        #region CLP

        public override bool CanUseCLP
        {
            get
            {
                // CLP is allowed when no active DB2 interface is set. Otherwise neither the
                // installed client nor the connect options' connection type may be the Data Server
                // Driver Package. When ConnectOptions is null, only the installation check
                // applies.
                return DB2Utils.ActiveDB2Interface == null || 
                       DB2Utils.ActiveDB2Interface.InstallationType != DB2InstallationType.DataServerDriverPackage && 
                       (ConnectOptions == null || !(ConnectOptions as DB2ConnectMediator).DB2ConnectionType.Equals(DB2InstallationType.DataServerDriverPackage));
            }
        }
        #endregion
    }
}
