/*
 * Holds the settings for a DB2 ROLLFORWARD DATABASE command as property-grid properties and turns
 * them into the command's option text. PropertyFilter hides properties that do not fit the chosen
 * scope or that only apply without a live connection. RollFowardFilter limits which scope values
 * the grid offers. GetRollForwardOptions walks the scope, adds partition, tablespace,
 * overflow-log, retrieval and dropped-table clauses through BuildOnDBPartitionClause and
 * BuildTSClause, then appends the statement terminator. SetUpPartitionList should run first,
 * because the partition clause compares the user's list against the partition count it records.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.FTP;
using Quest.Toad.FTP;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.DBPartitionGroups;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.RollForward
{
	/// <summary>
	/// ROLLFORWARD DATABASE enables you to recover a database to a particular point in time or to the end of the logs.
	/// </summary>
    public sealed class RollForwardCmdProps : DB2BaseUtilObject, IFTPContext
	{
        #region Private fields

        /// <summary>
        /// FTP connection held for the IFTPContext members; Dispose closes it if it is still
        /// connected.
        /// </summary>
        private ToadFTPConnection ftp = null;
        private string ftpUserid = null;
        private string ftpPassword = null;
        private string ftpSelectedDirectory = null;
        /// <summary>
        /// Filled by SetUpPartitionList with the first column of each partition row.
        /// </summary>
        private PartitionControl partitions;
        /// <summary>
        /// Number of partition rows found by SetUpPartitionList. It stays 0 until that runs, and a
        /// comma split always yields at least one entry, so the "all partitions" match in
        /// BuildOnDBPartitionClause cannot happen before then.
        /// </summary>
        private int iPartsCount = 0;

        /// <summary>
        /// Every generated clause starts with this newline plus Indent2, so each clause lands on
        /// its own indented line.
        /// </summary>
        private static readonly string strNL = Environment.NewLine;
        private static string Indent2 = "  ";

        #endregion

        #region Contructors

        public RollForwardCmdProps()
		{
		}
		#endregion

        /// <summary>
        /// Emitted through ToString().ToUpper(), so Complete becomes "COMPLETE" and Stop becomes
        /// "STOP". NONE suppresses the final-action text.
        /// </summary>
        public enum eFinalAction
        {
            [GlobalizedName("Complete")]
            Complete,

            [GlobalizedName("Stop")]
            Stop,

            [GlobalizedName("")]
            NONE,

        }
        /// <summary>
        /// COMPLETE, CANCEL and STOP are written into the command by their names, which is why they
        /// are upper case.
        /// </summary>
        public enum ePoint
        {
            [GlobalizedName("")]
            NONE,

            [GlobalizedName("End of Logs")]
            EndOfLogs,

            [GlobalizedName("End of Backup")]
            EndOfBackup,

            [GlobalizedName("Point in Time")]
            PointInTime,

            [GlobalizedName("Query Status")]
            QueryStatus,

            [GlobalizedName("Complete")]
            COMPLETE,

            [GlobalizedName("Cancel")]
            CANCEL,

            [GlobalizedName("Stop")]
            STOP

        }
        /// <summary>
        /// Selects between "USING UTC TIME" and "USING LOCAL TIME" for the Point in Time and Query
        /// Status scopes.
        /// </summary>
        public enum eTimeFormat
        {
            [GlobalizedName("UTC")]
            UTC,

            [GlobalizedName("Local")]
            LOCAL
        }

        #region Public Properties 
        /// <summary>
        /// Either text containing "ALL" in any case, or a comma-separated list of partition
        /// numbers. It is shown only when Connection is null, and PropertyFilter overwrites it when
        /// the scope is Point in Time.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Database Partitions")]
        [GlobalizedDescription("Partitions on which to execute the roll forward request, separated by commas")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public string PartitionsOffline
        {
            get;
            set; 
        }

		/// <summary>
		/// Comma-separated tablespace names; BuildTSClause trims and upper-cases each one. The
		/// property is hidden whenever a connection is set.
		/// </summary>
		[TrlEditor("TablespaceList", TrlDisplayType.TextEditor)]
        [GlobalizedDescription("Tablespaces to be rolled forward for tablespace level recovery only")]
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Tablespace")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public string TSList
        {
            get;
            set;
        }

        /// <summary>
        /// Adds ONLINE after the tablespace list, so it has an effect only when TSList is
        /// non-empty.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Online")]
        [GlobalizedDescription("Specify if the RollForward is to be done online")]
		[PropertyChange(true)]
        [PropertyOrder(3)]
        public NoYesEnum TSOnline
        {
            get;
            set;
        }

        /// <summary>
        /// The EnumFilter names RollFowardFilter, which decides which values the grid lists. This
        /// value drives both the switch in GetRollForwardOptions and most of PropertyFilter.
        /// </summary>
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("RollFowardFilter")]
        [GlobalizedCategory("\t General")]
        [GlobalizedName("RollForward Scope")]
        [GlobalizedDescription("Specify the scope of the applied transactions to be rolled forward")]
		[PropertyChange(true)]
        [PropertyOrder(4)]
        public ePoint RollForwardScope
        {
            get; set;
        }
		
		/// <summary>
		/// Used only for Point in Time. A value without '-' must hold at least 14 digits in the
		/// layout yyyyMMddHHmmss; GetRollForwardOptions cuts it at offsets 0, 4, 6, 8, 10 and 12
		/// into yyyy-MM-dd-HH.mm.ss. A value with '-' is emitted as entered.
		/// </summary>
		[PropertyEditorType(typeof(DateTimeEditPropertyControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Required(typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedCategory("\t General")]
        [GlobalizedName("End Time")]
        [PropertyChange(true)]
        [PropertyOrder(5)]
		public string EndTime
        {
            get;
            set;
        }

        /// <summary>
        /// Shown only for Point in Time and Query Status, the two cases that emit a USING ... TIME
        /// line.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Time Format")]
		[PropertyChange(true)]
        [PropertyOrder(6)]
        public eTimeFormat TimeFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Hidden for Query Status. It is emitted as "AND X" for Point in Time, End of Backup and
        /// End of Logs, and as a bare "X" when the scope is NONE. The remaining scopes ignore it.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Final Action")]
        [GlobalizedDescription("Specify what to do at the end of the recovery")]
		[PropertyChange(true)]
        [PropertyOrder(7)]
        public eFinalAction FinalAction
        {
            get;
            set;
        }

        /// <summary>
        /// Trimmed before use. When it is blank, no OVERFLOW LOG PATH clause is written and
        /// OverflowLogPartition is hidden.
        /// </summary>
        [Editor(typeof(FTPFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Overflow Log Path")]
        [GlobalizedDescription("Specify an alternate path for archived logs")]
		[PropertyChange(true)]
        [PropertyOrder(8)]
        public string OverflowLogPath
        {
            get;
            set;
        }

        /// <summary>
        /// Appended after " ON DBPARTITIONNUM " exactly as entered, without trimming, and only when
        /// OverflowLogPath is set.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Overflow Log Partition")]
        [GlobalizedDescription("Specify a partition for the alternate path for archived logs")]
		[PropertyChange(true)]
        [PropertyOrder(9)]
        public string OverflowLogPartition
        {
            get;
            set;
        }
    
        /// <summary>
        /// Only No changes the output, adding NORETRIEVE; the backing field defaults to Yes.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Retrieve Archive Logs")]
		[PropertyChange(true)]
        [PropertyOrder(10)]
        public NoYesEnum ArchiveRetrieval
        {
            get { return archiveRetrieval; }
            set { archiveRetrieval = value; }
        }
        private NoYesEnum archiveRetrieval = NoYesEnum.Yes;

        /// <summary>
        /// Any non-empty value emits "RECOVER DROPPED TABLE" followed by the value as entered.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Recover Dropped Table")]
        [GlobalizedDescription("Specify a table ID to recover during roll forward")]
        [PropertyChange(true)]
        [PropertyOrder(20)]
        public string RecoverTable
        {
            get;
            set;
        }

        /// <summary>
        /// Shown only once RecoverTable has non-blank text; written trimmed after " TO ".
        /// </summary>
        [Editor(typeof(FTPFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Table Path")]
        [GlobalizedDescription("Specify a path for dropped table data files")]
        [PropertyChange(true)]
        [PropertyOrder(22)]
        public string RecoverTablePath
        {
            get;
            set;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Reads the DBPARTITIONNODES source under the connection's type location prefix. It
        /// dereferences Connection, so it needs a live connection. Each call replaces the list and
        /// the count from the previous call.
        /// </summary>
        public void SetUpPartitionList()
        {
            DBPartitionGroupNodeTrl parts = new DBPartitionGroupNodeTrl(Connection.TypeTrl.Location + "DBPARTITIONNODES", Connection);
            this.partitions = new Quest.Toad.DB2.DB.PartitionControl();
            foreach (FastData.FastRow parth in parts.FastTable)
            {
                partitions.Add(parth[0].ToString());
            }
            iPartsCount = parts.FastTable.Count;

        }

        /// <summary>
        /// Point in Time is the only value that can be excluded, and only when a connection reports
        /// a version below V91. With no connection every scope value is allowed.
        /// </summary>
        public bool RollFowardFilter(ePoint epoint)
        {
            if (epoint == ePoint.PointInTime)
            {
                if (Connection != null)
                {
                    if (Connection.Version < Constants.Versions.V91)
                        return false;
                  
                }
            }
            return true;
        }
		
		/// <summary>
		/// Returning false hides the property; a break falls through to true. The PartitionsOffline
		/// case also writes to that property as a side effect.
		/// </summary>
		protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "TimeFormat":
					if (RollForwardScope != ePoint.PointInTime && RollForwardScope != ePoint.QueryStatus)
						return false;
					break;
				case "EndTime":
					if (RollForwardScope != ePoint.PointInTime)
						return false;
					break;
				case "TSList":
					if (this.Connection != null)
						return false;

					break;
                case "RecoverTablePath":
                    if (RecoverTable == null || RecoverTable.Trim() == string.Empty)
                        return false;

                    break;
				case "FinalAction":
					if (RollForwardScope == ePoint.QueryStatus)
						return false;
					break;
				case "PartitionsOffline":
					if (this.Connection != null)
						return false;
					if (RollForwardScope == ePoint.PointInTime)
					{
						// Replaces the user's entry each time the grid filters. Because the new
						// text contains "ALL", BuildOnDBPartitionClause then emits ON ALL
						// DBPARTITIONNUMS.
						PartitionsOffline = "ON ALL DBPARTITIONNUMS";
					}
					return true;


                case "OverflowLogPartition":
                    if ((OverflowLogPath == null) || (OverflowLogPath.Trim() == string.Empty))
                        return false;
                    break;
			}
			return true;
		}

        /// <summary>
        /// Builds the option text with each clause on a new line indented by two spaces. Example:
        /// scope EndOfLogs, FinalAction Stop, no connection and PartitionsOffline null gives
        /// newline, "  TO END OF LOGS", newline, "  AND STOP", then the terminator.
        /// </summary>
        public string GetRollForwardOptions()
        {
            StringBuilder result = new StringBuilder();

            switch (RollForwardScope)
            {
                case ePoint.PointInTime:
                    // A digit-only value is converted to the dashed layout, e.g. positions 0-3,
                    // 4-5 and 6-7 joined by '-', then 8-9, 10-11 and 12-13 joined by '.'. A null
                    // EndTime throws here.
                    if (! EndTime.Contains('-') )
                    {
                        string stime = EndTime.Substring(0, 4) + "-" + EndTime.Substring(4, 2) + "-" + EndTime.Substring(6, 2) + "-" + EndTime.Substring(8, 2) + "." + EndTime.Substring(10, 2) + "." + EndTime.Substring(12, 2);
                        result.Append(strNL + Indent2 + "TO " + stime);
                    }
                    else
                    {
                        result.Append(strNL + Indent2 + "TO " + EndTime);
                    }
                    // For Point in Time the partition clause comes before USING ... TIME, whereas
                    // Query Status writes USING first.
                    result.Append(BuildOnDBPartitionClause());
                    if (TimeFormat == eTimeFormat.UTC)
                        result.Append(strNL + Indent2 + "USING UTC TIME");
                    else
                        result.Append(strNL + Indent2 + "USING LOCAL TIME");
                    if (FinalAction != eFinalAction.NONE)
                        result.Append(strNL + Indent2 + "AND " + FinalAction.ToString().ToUpper());
                    break;

                case ePoint.EndOfBackup:
                    result.Append(strNL + Indent2 + "TO END OF BACKUP");
                    result.Append(BuildOnDBPartitionClause());
                    if (FinalAction != eFinalAction.NONE)
                        result.Append(strNL + Indent2 + "AND " + FinalAction.ToString().ToUpper());
                    break;

                case ePoint.EndOfLogs:
                    result.Append(strNL + Indent2 + "TO END OF LOGS");
                    result.Append(BuildOnDBPartitionClause());
                    if (FinalAction != eFinalAction.NONE)
                        result.Append(strNL + Indent2 + "AND " + FinalAction.ToString().ToUpper());
                    break;

                case ePoint.COMPLETE:
                    // Writes the enum name itself, here "COMPLETE", with no final action appended.
                    result.Append(strNL + Indent2 + RollForwardScope.ToString());
                    result.Append(BuildOnDBPartitionClause());
                    break;

                case ePoint.QueryStatus:
                    result.Append(strNL + Indent2 + "QUERY STATUS");
                    if (TimeFormat == eTimeFormat.UTC)
                        result.Append(strNL + Indent2 + "USING UTC TIME");
                    else
                        result.Append(strNL + Indent2 + "USING LOCAL TIME");
                    result.Append(BuildOnDBPartitionClause());
                    break;

                case ePoint.CANCEL:
                    result.Append(strNL + Indent2 + RollForwardScope.ToString());
                    result.Append(BuildOnDBPartitionClause());
                    break;

                case ePoint.STOP:
                    result.Append(strNL + Indent2 + RollForwardScope.ToString());
                    result.Append(BuildOnDBPartitionClause());
                    break;

                // NONE writes only the final-action word, without "AND" and without a partition
                // clause.
                case ePoint.NONE:
                    if (FinalAction != eFinalAction.NONE)
                        result.Append(strNL + Indent2 + FinalAction.ToString().ToUpper());
                    break;
            }

            // tablespaces for tablespace level recovery
            if ((TSList != null) && (TSList != string.Empty))
            {
                result.Append(BuildTSClause());
            }
            if ((OverflowLogPath != null) && (OverflowLogPath.Trim() != string.Empty))
            {
                result.Append(strNL + Indent2 + "OVERFLOW LOG PATH (" + OverflowLogPath.Trim() + ")");
                if ((OverflowLogPartition != null) && (OverflowLogPartition.Trim() != string.Empty))
                {
                    result.Append(" ON DBPARTITIONNUM " + OverflowLogPartition);
                }
            }
            if (ArchiveRetrieval == NoYesEnum.No)
                result.Append(strNL + Indent2 + "NORETRIEVE");
            if ((RecoverTable != null) && (RecoverTable != string.Empty))
            {
                result.Append(strNL + Indent2 + "RECOVER DROPPED TABLE " + RecoverTable);
                if ((RecoverTablePath != null) && (RecoverTablePath.Trim() != string.Empty))
                {
                    result.Append(" TO " + RecoverTablePath.Trim());
                }
            }

            // The terminator comes from the global DB2 settings and follows the last clause
            // directly on the same line.
            result.Append(DB2Settings.Instance.StatementTerminator);
            return result.ToString();
        }

        /// <summary>
        /// With a connection it writes the placeholder token ###TOADDBPARTS### instead of a
        /// partition list. Without one: null or blank text gives nothing, and text containing "ALL"
        /// gives ON ALL DBPARTITIONNUMS. A list whose entry count equals iPartsCount also gives ON
        /// ALL, e.g. "0,1" with 2 partitions. Otherwise the trimmed list is wrapped in parentheses,
        /// e.g. "0,1" with 3 partitions gives ON DBPARTITIONNUMS (0,1).
        /// </summary>
        public string BuildOnDBPartitionClause()
        {
            StringBuilder result = new StringBuilder();
            if (this.Connection == null)
            {
                if (!(PartitionsOffline == null))
                {
                    if (PartitionsOffline.ToUpper().Contains("ALL"))
                    {
                        result.Append(strNL + Indent2 + "ON ALL DBPARTITIONNUMS");
                    }
                    else if (PartitionsOffline.Trim() != string.Empty)
                    {
                        if (PartitionsOffline.Split(',').Count() == iPartsCount)
                        {
                            result.Append(strNL + Indent2 + "ON ALL DBPARTITIONNUMS");
                        }
                        else
                        {
                            result.Append(strNL + Indent2 + "ON DBPARTITIONNUMS (" + PartitionsOffline.Trim() + ")");
                        }
                    }
                }
            }
            else
            {
                result.Append(strNL + Indent2 + "###TOADDBPARTS###");
            }
            return result.ToString();
        }

        /// <summary>
        /// Requires TSList to be non-null. Example: "ts1, ts2" gives "TABLESPACE ", "(", then
        /// "TS1," and "TS2" on lines indented four spaces, then ")" followed by "  ONLINE" on the
        /// same line when TSOnline is Yes. Empty entries from ",," become blank lines.
        /// </summary>
        public string BuildTSClause()
        {
            StringBuilder result = new StringBuilder();

            string[] tblSpcs = TSList.Split(',');
            foreach (string x in tblSpcs)
            {
                // An empty builder marks the first entry, which opens the TABLESPACE ( block;
                // later entries are prefixed by a comma.
                if (result.ToString() != null && result.ToString() != string.Empty)
                {
                    result.Append("," + strNL + Indent2 + Indent2 + x.Trim().ToUpper());
                }
                else
                {
                    result.Append(strNL + Indent2 + "TABLESPACE " + strNL + Indent2 + "(" + strNL + Indent2 + Indent2 + x.Trim().ToUpper());
                }
            }
            if (result.Length > 0)
                result.Append(strNL + Indent2 + ")");
            if (TSOnline == NoYesEnum.Yes)
            {
                result.Append(Indent2 + "ONLINE");
            }
            return result.ToString();
        }
        #endregion

        #region IFTPContext Members

        /// <summary>
        /// Gets/sets the server FTP hostname.
        /// </summary>
        [Browsable(false)]
        public string FTPHostName
        {
            set;
            get;
        }


        /// <summary>
        /// Gets/sets the server FTP user ID.
        /// </summary>
        [Browsable(false)]
        public string FTPUserID
        {
            // Returns an empty string rather than null when unset; FTPPassword and
            // FTPSelectedDirectory behave the same way.
            get
            {
                if (!System.String.IsNullOrEmpty(ftpUserid))
                    return ftpUserid;
                return String.Empty;
            }
            set
            {
                ftpUserid = value;
            }
        }


        /// <summary>
        /// Gets/sets the server FTP password.
        /// </summary>
        [Browsable(false)]
        public string FTPPassword
        {
            get
            {
                if (!System.String.IsNullOrEmpty(ftpPassword))
                    return ftpPassword;
                return String.Empty;
            }
            set
            {
                ftpPassword = value;
            }
        }


        /// <summary>
        /// Gets/sets the current FTP connection object.
        /// </summary>
        [Browsable(false)]
        public ToadFTPConnection FTPConnection
        {
            get
            {
                return ftp;
            }
            set
            {
                ftp = value;
            }
        }

        /// <summary>
        /// Gets/sets the server FTP selected folder.
        /// </summary>
        [Browsable(false)]
        public string FTPSelectedDirectory
        {
            get
            {
                if (!System.String.IsNullOrEmpty(ftpSelectedDirectory))
                    return ftpSelectedDirectory;
                return String.Empty;
            }
            set
            {
                ftpSelectedDirectory = value;
            }
        }

        #endregion
        #region IDispose Members
        /// <summary>
        /// Only when disposing: a connected FTP session is closed through BeginClose with no
        /// callback and without waiting, and the reference is dropped either way before base
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ftp != null)
                {
                    if (ftp.IsConnected)
                    {
                        ftp.BeginClose(null, null);
                    }
                    ftp = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion


    }

}
