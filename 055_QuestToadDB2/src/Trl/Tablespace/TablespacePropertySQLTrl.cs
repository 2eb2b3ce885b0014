/*
 * Shows the properties of one DB2 tablespace, choosing among query texts by provider type and
 * version. Init builds a shared Sql object from the LUW and z/OS texts, and it must run before any
 * constructor copies that object. The constructor then binds the parameters that the provider's
 * placeholders expect. After the query runs, ReplaceRowValue post-processes the rows. On LUW it
 * folds several snapshot rows into one, turns codes and state numbers into readable text, and
 * issues an extra query per row for automatic storage and auto-resize. On z/OS it labels the
 * tablespace type and hides columns that do not apply.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Dal;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Common;
using Quest.Toad.Dov;
using Quest.Toad.Exceptions;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Trl.Tablespace
{
    public sealed class TablespacePropertySQLTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        /// <summary>
        /// Shared by every instance; it stays null until Init runs, so an instance constructed
        /// before Init gets no Sql.
        /// </summary>
        static private Sql sqlTablespaceProperty;
        /// <summary>
        /// LUW text used from version 8.1, joining catalog rows to the snapshot table function by
        /// tablespace id. The outer join keeps the catalog row when no snapshot row matches, which
        /// leaves the page columns null; AggregateLUWInfo checks for that. AUTORESIZE and
        /// TABLESPACE_STATE_DETAILED start as fixed literals that ReplaceRowValue later overwrites.
        /// </summary>
        static private string strTablespaceProperty =   @"select
				t.TBSPACEID,
				t.TBSPACE,
				t.DEFINER,
				t.CREATE_TIME,
				t.TBSPACETYPE,
        'No' as AUTORESIZE,
				t.DATATYPE,
				t.OVERHEAD,
				t.TRANSFERRATE,
				t.DBPGNAME,
				t.BUFFERPOOLID,
				b.BPNAME,
				t.DROP_RECOVERY,
				char(s.TABLESPACE_STATE) TABLESPACE_STATE,
				'0' TABLESPACE_STATE_DETAILED,
				t.PAGESIZE,
				t.EXTENTSIZE,
				t.PREFETCHSIZE,
				s.TOTAL_PAGES,
				s.USABLE_PAGES,
				s.USED_PAGES,
				s.FREE_PAGES,
				s.HIGH_WATER_MARK,
				s.NUM_CONTAINERS,
				t.REMARKS
			from
				syscat.tablespaces t
				left outer join
				table(snapshot_tbs_cfg('',-2)) as s
        on t.TBSPACEID = s.TABLESPACE_ID
				join (select distinct BPNAME, BUFFERPOOLID from syscat.bufferpools) b
				  on b.BUFFERPOOLID = t.BUFFERPOOLID
            where t.tbspace = ? 
			for fetch only with UR";

        /// <summary>
        /// Variant registered for 10.5 that reads MON_GET_TABLESPACE instead. Each column that
        /// differs is aliased back to the names used by the older text, so the same post-processing
        /// works on both results.
        /// </summary>
        static private string strTablespaceProperty105 = @"select
				t.TBSPACEID,
				t.TBSPACE,
				t.DEFINER,
				t.CREATE_TIME,
				t.TBSPACETYPE,
        'No' as AUTORESIZE,
				t.DATATYPE,
				t.OVERHEAD,
				t.TRANSFERRATE,
				t.DBPGNAME,
				t.BUFFERPOOLID,
				b.BPNAME,
				t.DROP_RECOVERY,
				char(s.TBSP_STATE) TABLESPACE_STATE,
				'0' TABLESPACE_STATE_DETAILED,
				t.PAGESIZE,
				t.EXTENTSIZE,
				t.PREFETCHSIZE,
				s.TBSP_TOTAL_PAGES as TOTAL_PAGES,
				s.TBSP_USABLE_PAGES as USABLE_PAGES,
				s.TBSP_USED_PAGES as USED_PAGES,
				s.TBSP_FREE_PAGES as FREE_PAGES,
				s.TBSP_PAGE_TOP as HIGH_WATER_MARK,
				s.TBSP_NUM_CONTAINERS as NUM_CONTAINERS,
				t.REMARKS
			from
				syscat.tablespaces t
				left outer join
				table(MON_GET_TABLESPACE('',-2)) as s
        on t.TBSPACEID = s.TBSP_ID
				join (select distinct BPNAME, BUFFERPOOLID from syscat.bufferpools) b
				  on b.BUFFERPOOLID = t.BUFFERPOOLID
            where t.tbspace = ? 
			for fetch only with UR";



        /// <summary>
        /// Registers every query text on one Sql object under a provider type and a version string.
        /// The z/OS 9.0 and 10.0 texts are derived from the 8.1 text by string replacement, so
        /// editing the 8.1 text can change them too.
        /// </summary>
        public static void Init()
        {
            sqlTablespaceProperty = new Sql(typeof(TablespacePropertySQLTrl), "TablespaceProperty", "Tablespace Property", strTablespaceProperty, "DB2", "8.1");
            sqlTablespaceProperty.Add(strTablespaceProperty105, "DB2", "10.5");
            sqlTablespaceProperty.Add(strTablespaceProperty_ZOS, "DB2ZOS", "8.1");

            // Inserts the new column right after the MAXROWS column, so 'TS.MAXROWS,' is followed
            // by a line break and 'TS.MAXPARTITIONS,'.
            string versions91 = strTablespaceProperty_ZOS.Replace("MAXROWS,", "MAXROWS,\r\n" + strNewTSColumnsV9);
            sqlTablespaceProperty.Add(versions91, "DB2ZOS", "9.0");

            // Swaps the MEMBERCLUSTER expression based on TS.TYPE for one that reads
            // TS.MEMBER_CLUSTER. The search text must match the verbatim literal character for
            // character, including line breaks and indentation; if it does not, Replace returns
            // the text unchanged and 10.0 gets the same query as 9.0.
            string versions10 = versions91.Replace("case TS.TYPE\r\n              when 'I' then 'Yes'\r\n              when 'K' then 'Yes'\r\n              else 'No'\r\n            end as MEMBERCLUSTER,",
                "\r\n            case TS.MEMBER_CLUSTER\r\n                when 'Y' then 'Yes'\r\n                else 'No'\r\n            end as MEMBERCLUSTER,");
            sqlTablespaceProperty.Add(versions10, "DB2ZOS", "10.0");
        }

        /// <summary>
        /// Binds parameters to the placeholders of the chosen text. LUW filters on the tablespace
        /// name alone, while z/OS filters on TS.NAME and TS.DBNAME, so for z/OS the parsed Schema
        /// supplies the database name. Any other provider type throws.
        /// </summary>
        public TablespacePropertySQLTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlTablespaceProperty;
            TrlParser parser = new TrlParser(trl);
            Name = DB2Captions.Properties;
            switch (conn.Type)
            {
                case "DB2":
                    Parameters = new object[] { parser.DatabaseObject };
                    break;

                case "DB2ZOS":
                    Parameters = new object[] { parser.DatabaseObject, parser.Schema };
                    break;
                default:
                    throw new BaseException("Wrong DB2 provider type");
            }
        }

        /// <summary>
        /// If a table is associated with 2 or more different tablespaces (partitions), aggregate the info so that total tablespace info is displayed.
        /// </summary>
        /// <param name="table"></param>
        private void AggregateLUWInfo(FastTable table)
        {
            // Folds rows 1..n into row 0 by summing the page and container counts and OR-ing the
            // state numbers, then removes the extra rows so that one row remains. Example:
            // TOTAL_PAGES of 1000 and 500 become 1500, and states 32 and 4 become 36.
            FastRow tsInfo = table.Rows[0];
            // A null here means no snapshot row matched, so there is nothing to add up.
            if (tsInfo["TOTAL_PAGES"] == DBNull.Value)
                return; // This should not happen.

            // The casts expect Int64 values, and any exception is swallowed. The totals are
            // written to row 0 only after the loop ends.
            try
            {
                FastRow row2;
                Int64 totalPages = (Int64)tsInfo["TOTAL_PAGES"];
                Int64 usablePages = (Int64)tsInfo["USABLE_PAGES"];
                Int64 usedPages = (Int64)tsInfo["USED_PAGES"];
                Int64 freePages = (Int64)tsInfo["FREE_PAGES"];
                Int64 highWaterMark = (Int64)tsInfo["HIGH_WATER_MARK"];
                Int64 numContainers = (Int64)tsInfo["NUM_CONTAINERS"];
                UInt64 tablespaceState;
                // The state may arrive as a non-numeric string; it then counts as 0 so that it
                // adds no bits to the OR below, and row 0 keeps its own state text.
                bool stateIsNumeric = UInt64.TryParse(tsInfo["TABLESPACE_STATE"].ToString().Trim(), out tablespaceState); // BackUpPending etc
                // Each pass reads row 1 and then removes it, so the loop stops when only row 0 is
                // left.
                while(table.Rows.Count > 1)
                {
                    row2 = table.Rows[1];
                    totalPages += (Int64)row2["TOTAL_PAGES"];
                    usablePages += (Int64)row2["USABLE_PAGES"];
                    usedPages += (Int64)row2["USED_PAGES"];
                    freePages += (Int64)row2["FREE_PAGES"];
                    highWaterMark += (Int64)row2["HIGH_WATER_MARK"];
                    numContainers += (Int64)row2["NUM_CONTAINERS"];
                    if (!UInt64.TryParse(row2["TABLESPACE_STATE"].ToString().Trim(), out UInt64 tablespaceState2)) // BackUpPending etc
                        tablespaceState2 = 0;
                    tablespaceState = tablespaceState | tablespaceState2; // Combine bits.
                    table.Rows.RemoveAt(1);
                }
                tsInfo["TOTAL_PAGES"] = totalPages;
                tsInfo["USABLE_PAGES"] = usablePages;
                tsInfo["USED_PAGES"] = usedPages;
                tsInfo["FREE_PAGES"] = freePages;
                tsInfo["HIGH_WATER_MARK"] = highWaterMark;
                tsInfo["NUM_CONTAINERS"] = numContainers;
                // Only a numeric state is written back, as a decimal string; ReplaceRowValue later
                // turns it into hex and a detailed description.
                if (stateIsNumeric)
                    tsInfo["TABLESPACE_STATE"] = tablespaceState.ToString(); // Handle tablespace state detailed via replaceRowValue func below.
            }
            catch {; }
        }

        private static void TablespacePropertiesUpdate_ZOS(FastTable dt)
        {
            // Works on row 0 only; any further rows, such as extra rows from the SYSCOPY join, are
            // left as returned.
            if (dt == null) return;
            if (dt.Rows.Count == 0) return;

            FastRow r = dt.Rows[0];
            // DSSIZE is compared as text and, when non-zero, divided by 1048576 with integer
            // division, so 4194304 becomes 4. The cast requires the column to hold an Int32.
            if (r["DSSIZE"].ToString() != "0")
            {
                r["DSSIZE"] = ((Int32)r["DSSIZE"] / 1048576);
                r.AcceptChanges();
            }
            // Type codes O, G, R and P get fixed labels. Every other code is classified by SEGSIZE
            // first and then by PARTITIONS, so a segmented tablespace is never reported as
            // partitioned. Columns that do not apply to the chosen kind are hidden.
            switch (r["TYPE"].ToString())
            {
                case "O": // Non-partitioned 'LOB'
                    r["TYPE"] = "LOB";
                    r.AcceptChanges();
                    TrlUtil.HideColumn(dt, "SEGSIZE");
                    TrlUtil.HideColumn(dt, "ENCODING_SCHEME");
                    TrlUtil.HideColumn(dt, "MAXROWS");
                    TrlUtil.HideColumn(dt, "MAXPARTITIONS"); // 8.1
                    TrlUtil.HideColumn(dt, "MEMBERCLUSTER"); // 8.1 - see above 'case TS.TYPE' statement
                    break;
                case "G": // Universal growth partitioned
                    r["TYPE"] = "Universal growth partitioned";
                    break;
                case "R":
                    r["TYPE"] = "Universal range partitioned";
                    break;
                case "P": // XML implicit tablespace
                    r["TYPE"] = "XML implicit";
                    break;
                default:
                    // Example: SEGSIZE 4 gives 'Segmented'; SEGSIZE 0 with PARTITIONS 3 gives
                    // 'Partitioned'; both 0 gives 'Simple'.
                    if (r["SEGSIZE"].ToString() != "0")
                    {
                        r["TYPE"] = "Segmented";
                        r.AcceptChanges();
                        TrlUtil.HideColumn(dt, "DSSIZE");
                        TrlUtil.HideColumn(dt, "MEMBERCLUSTER"); // 8.1 - see above 'case TS.TYPE' statement
                        TrlUtil.HideColumn(dt, "MAXPARTITIONS"); // 8.1
                    }
                    else
                        if (r["PARTITIONS"].ToString() != "0")
                    {
                        r["TYPE"] = "Partitioned";
                        r.AcceptChanges();
                        TrlUtil.HideColumn(dt, "ERASERULE");
                        TrlUtil.HideColumn(dt, "MAXPARTITIONS"); // 8.1
                    }
                    else
                    {
                        r["TYPE"] = "Simple";
                        r.AcceptChanges();
                        TrlUtil.HideColumn(dt, "DSSIZE");
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds a generic list node that shows the same shared statement in an object info
        /// control, passing only the object name as a parameter.
        /// </summary>
        static public ITrl CreateTablespacePropertiesTrl(string uri, IConnection conn, string description)
        {
            TrlParser parser = new TrlParser(uri);
            return new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null)
            {
                Sql = sqlTablespaceProperty,
                Name = GlobalString.Properties,
                Parameters = new object[] { parser.DatabaseObject }
            };
        }

        protected override Control GetControl(Control previous)
		{
			// CheckControl decides, from the previous control, which property view control to use;
			// that control is then pointed at this instance.
			BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
			control.Trl = this;
			return control;
		}

        /// <summary>
        /// This is where the column (property) names are mapped to their display names.
        /// </summary>
        /// <param name="table"></param>
		protected override void SetColumnCaptions(FastTable table)
		{
			// LUW captions mostly come from DB2Captions, with AUTORESIZE captioned here because
			// the query adds that column itself. z/OS columns are captioned one by one, and any
			// other provider type gets no captions.
			switch(Connection.Type)
			{
                case "DB2":
                    DB2Captions.SetTablespaceCaptions(table);
                    TrlUtil.SetColumnCaption(table, "AUTORESIZE", Global.GetString("Auto-Resize"));
					break;
                case "DB2ZOS":

                    TrlUtil.SetColumnCaption(table, "NACTIVE", Global.GetString("Pages"));
                    TrlUtil.SetColumnCaption(table, "NAME", Global.GetString("Tablespace Name"));
                    TrlUtil.SetColumnCaption(table, "DBNAME", Global.GetString("Database"));
                    TrlUtil.SetColumnCaption(table, "PGSIZE", Global.GetString("Page Size (Kb)"));
                    TrlUtil.SetColumnCaption(table, "NTABLES", Global.GetString("Tables"));
                    TrlUtil.SetColumnCaption(table, "STATUS", Global.GetString("Status"));
                    TrlUtil.SetColumnCaption(table, "TYPE", Global.GetString("Type"));

                    TrlUtil.SetColumnCaption(table, "PARTITIONS", Global.GetString("Partitions"));
                    TrlUtil.SetColumnCaption(table, "CREATOR", Global.GetString("Tablespace Creator"));
                    TrlUtil.SetColumnCaption(table, "CREATED_DATETIME", Global.GetString("Created At"));
                    TrlUtil.SetColumnCaption(table, "BPOOL", Global.GetString("Bufferpool"));
                    TrlUtil.SetColumnCaption(table, "LOCKRULE", Global.GetString("Lock Size"));
                    TrlUtil.SetColumnCaption(table, "CLOSERULE", Global.GetString("Datasets eligble for close"));
                    TrlUtil.SetColumnCaption(table, "SEGSIZE", Global.GetString("Segment Size (Pg)"));
                    TrlUtil.SetColumnCaption(table, "LOCKMAX", Global.GetString("Maximum Locks"));
                    TrlUtil.SetColumnCaption(table, "ENCODING_SCHEME", Global.GetString("Encoding scheme"));
                    TrlUtil.SetColumnCaption(table, "MAXROWS", Global.GetString("Maximum Rows per Page"));
                    TrlUtil.SetColumnCaption(table, "MAXPARTITIONS", Global.GetString("Maximum Partitions"));
                    TrlUtil.SetColumnCaption(table, "DSSIZE", Global.GetString("Dataset/Partition Size (Kb)"));
                    TrlUtil.SetColumnCaption(table, "SPACEF", Global.GetString("Space"));
                    TrlUtil.SetColumnCaption(table, "MEMBERCLUSTER", Global.GetString("Ignore Cluster Index on Insert"));
                    TrlUtil.SetColumnCaption(table, "PARTSPACE", Global.GetString("Define Datasets on Create"));
                    TrlUtil.SetColumnCaption(table, "LOG", Global.GetString("Log Changes"));
                    TrlUtil.SetColumnCaption(table, "CREATEDBY", Global.GetString("Created By"));
                    TrlUtil.SetColumnCaption(table, "STATS_DATETIME", Global.GetString("Last Runstats"));
                    TrlUtil.SetColumnCaption(table, "ALTERED_DATETIME", Global.GetString("Last Alter"));
                    TrlUtil.SetColumnCaption(table, "SBCS_CCSID", Global.GetString("SBCS CCSID"));
                    TrlUtil.SetColumnCaption(table, "DBCS_CCSID", Global.GetString("DBCS CCSID"));
                    TrlUtil.SetColumnCaption(table, "MIXED_CCSID", Global.GetString("MIXED CCSID"));

                    TrlUtil.SetColumnCaption(table, "OLDEST_VERSION", Global.GetString("Oldest Version"));
                    TrlUtil.SetColumnCaption(table, "CURRENT_VERSION", Global.GetString("Current Version"));
                    TrlUtil.SetColumnCaption(table, "AVGROWLEN", Global.GetString("Average Row Length"));
                    TrlUtil.SetColumnCaption(table, "ERASERULE", Global.GetString("Erase Rule"));
                    TrlUtil.SetColumnCaption(table, "IMPLICIT", Global.GetString("Implicit"));
                    TrlUtil.SetColumnCaption(table, "LASTCOPY", Global.GetString("Last Copy"));

                    break;
			}
		}

        /// <summary>
        /// See also method "AggregateLUWInfo"
        /// </summary>
        /// <param name="row"></param>
        /// <param name="rowName"></param>
        /// <param name="originals"></param>
        /// <param name="substitutions"></param>
        private void replaceRowValue(FastRow row, string rowName, string[] originals, string[] substitutions)
        {
            // Only LUW rows are rewritten; on any other provider this does nothing.
            if (this.Connection.Type == "DB2")
            {
                DBUtil.ReplaceRowValue(row, rowName, originals, substitutions);
            }
        }

        /// <summary>
        /// This is the where individual value replacements take place post query.
        /// </summary>
        /// <param name="table"></param>
		protected override void ReplaceRowValue(FastTable table)
		{
			// Order matters on LUW. Aggregation runs first, so only one row is formatted.
			// CheckForAutomatic may set TBSPACETYPE to 'A' before the code mapping turns it into
			// 'Automatic'. AcceptChanges runs after the loop. The z/OS path returns early because
			// TablespacePropertiesUpdate_ZOS accepts its row changes itself.
			switch(Connection.Type)
			{
                case "DB2":
                    // Combine states if more than one row.
                    if (table.Rows.Count > 1)
                        AggregateLUWInfo(table);
                    
                    var rp = new string[] { "DROP_RECOVERY" };

					foreach(FastRow row in table.Rows)
                    {
                        foreach (var r in rp)
                            replaceRowValue(row, r, new string[] {"Y", "N"}, new string[] { "Yes", "No"} );

                        #region Tablespace State Replacements
                        // TABLESPACE_STATE_DETAILED holds the literal '0' from the query, so this
                        // runs for each row whose state is numeric. Example: state 32 becomes
                        // '0x00000020', and the detail column gets the description DB2Captions
                        // returns for 32.
                        if (row["TABLESPACE_STATE_DETAILED"].ToString().TrimEnd() == "0"
                            && row["TABLESPACE_STATE"] != DBNull.Value
                            && UInt64.TryParse(row["TABLESPACE_STATE"].ToString().Trim(), out UInt64 ts))
                        {
                            row["TABLESPACE_STATE"] = string.Format("0x{0:X8}", ts);
                            replaceRowValue(row, "TABLESPACE_STATE_DETAILED", new string[] { "0" }, new string[] { DB2Captions.GetTablespaceStateDetailedDescription(ts) });
                        }
                        

                        // Picks the auto-storage query by server version. 9.7 and later use
                        // MON_GET_TABLESPACE, 9.x uses SYSIBMADM.SNAPTBSP, and 8.2.2 and later are
                        // checked only when the snapshot functions exist. Older servers keep
                        // AUTORESIZE as 'No' and keep the catalog type.
                        if (Connection.Version >= new DatabaseVersion(9, 7, 0))
                        {
                            this.CheckForAutomatic(row, strTablespaceAutoQuery97);
                        }
                        else if (Connection.Version >= new DatabaseVersion(9, 0))
                        {
                            this.CheckForAutomatic(row, strTablespaceAutoQuery91);
                        }
                        else if (Connection.Version >= new DatabaseVersion(8, 2, 2) && TablespaceContainerSQLTrl.HasSnapGetFunctions(Connection))
                        {
                            this.CheckForAutomatic(row, strTablespaceAutoQuery89);
                        }
                        // Runs after CheckForAutomatic, so a type set to 'A' there is shown as
                        // 'Automatic'.
                        replaceRowValue(row, "TBSPACETYPE", new string[] { "A", "D", "S" }, new string[] { "Automatic", "Database", "System" });
                        replaceRowValue(row, "DATATYPE", new string[] { "A", "L", "T", "U" }, new string[] { "Regular", "Large", "System temporary", "User temporary" });
                        #endregion
                    }
					break;
				case "DB2ZOS":
					TablespacePropertiesUpdate_ZOS(table);
					return;
				default:
					throw new BaseException("Wrong DB2 provider type");
			}
			table.AcceptChanges();
		}

        private void CheckForAutomatic(FastRow row, string strQuery)
        {
            
            // Does nothing unless both target columns exist in the result.
            int indexTsType = row.Table.Columns.IndexOf("TBSPACETYPE");
            int indexResize = row.Table.Columns.IndexOf("AUTORESIZE");
            if (indexTsType >= 0 && indexResize >= 0)
            {
                // Puts the numeric tablespace id into the {0} slot of the chosen query text.
                string strSql = string.Format(strQuery, row["TBSPACEID"]);
                IFastDataAdapter adapter = null;
                FastTable ftResult = new FastTable();
                // Uses a connection outside any transaction, rolled back first and released in
                // finally. A failed lookup is swallowed, and the row keeps its current values.
                IDbConnection dbConn = Connection.DbWithoutTransaction();
                this.Connection.RollbackConnection(dbConn);
                try
                {
                    adapter = (IFastDataAdapter)Connection.Adapter(dbConn, strSql, new object[]{});
                    adapter.Fill(ftResult);

                    // Column 0 other than '0' marks automatic storage, and column 1 equal to '1'
                    // marks auto-resize as enabled. With no result rows, nothing changes.
                    if (ftResult.Rows.Count > 0 && ftResult.Rows[0][0].ToString() != "0")
                        row[indexTsType] = "A";

                    if (ftResult.Rows.Count > 0 && ftResult.Rows[0][1].ToString() == "1")
                        row[indexResize] = "Yes";
                }
                catch
                {
                }
                finally
                {
                    Connection.Release(dbConn);
                }
            }
        }

        /// <summary>
        /// Used from 8.2.2 below 9.0 when the snapshot table functions exist. All three lookups
        /// return the automatic-storage flag and then the auto-resize flag, and CheckForAutomatic
        /// reads them by position.
        /// </summary>
        static private string strTablespaceAutoQuery89 = @"select s.TBSP_USING_AUTO_STORAGE, s.TBSP_AUTO_RESIZE_ENABLED 
        FROM TABLE(SNAP_GET_TBSP('', -2)) AS s 
        WHERE s.TBSP_ID = {0}
        FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Used from 9.0 up to, but not including, 9.7.
        /// </summary>
        static private string strTablespaceAutoQuery91 = @"select s.TBSP_USING_AUTO_STORAGE, s.TBSP_AUTO_RESIZE_ENABLED 
        FROM SYSIBMADM.SNAPTBSP AS s 
        WHERE s.TBSP_ID = {0}
        FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Used from 9.7 on.
        /// </summary>
        static private string strTablespaceAutoQuery97 = @"select s.TBSP_USING_AUTO_STORAGE, s.TBSP_AUTO_RESIZE_ENABLED 
        FROM TABLE(MON_GET_TABLESPACE('',-2)) AS s 
        WHERE s.TBSP_ID = {0}
        FOR FETCH ONLY WITH UR";

        #region ITrlHelpTopic Members
        public string HelpTopic { get { return "1003"; } }
        public string HelpFile { get { return "Toad.chm"; } }
        #endregion

        /// <summary>
        /// z/OS text for 8.1 and the base for the 9.0 and 10.0 texts built in Init. Most code
        /// columns are turned into words in SQL, while TYPE, SEGSIZE, PARTITIONS and DSSIZE stay
        /// raw for TablespacePropertiesUpdate_ZOS. The SYSCOPY left join can yield one row per
        /// matching copy entry.
        /// </summary>
        static private string strTablespaceProperty_ZOS = @"Select 
	        SYSIBM.RTRIM(TS.NAME) as NAME,
		      SYSIBM.RTRIM(TS.CREATOR) AS CREATOR,
		      SYSIBM.RTRIM(TS.DBNAME) AS DBNAME,
            TS.DBID,
            TS.OBID,
            TS.PSID,
            TS.TYPE,
            case TS.IMPLICIT
              when 'N' then 'No'
              else 'Yes'
            end as IMPLICIT,
            case TS.TYPE
              when 'I' then 'Yes'
              when 'K' then 'Yes'
              else 'No'
            end as MEMBERCLUSTER,
            TS.BPOOL,
            case TS.STATUS
			        when 'A' then 'Available'
			        when 'C' then 'Partitioning Index Needed'
			        when 'T' then 'Table Needed'
			        else 'Check Pending'
		          end as STATUS,
		        TS.PGSIZE,
		        TS.PARTITIONS,
		        TS.NTABLES,
		        TS.NACTIVE,
            TS.SEGSIZE,
            TS.DSSIZE,
            case TS.ENCODING_SCHEME
              when 'E' then 'EBCDIC'
              when 'A' then 'ASCII'
              when 'U' then 'UNICODE'
            end as ENCODING_SCHEME,
            TS.SBCS_CCSID,
            TS.DBCS_CCSID,
            TS.MIXED_CCSID,
            TS.MAXROWS,            
            case TS.LOCKRULE 
              when 'A' then 'Any'
              when 'L' then 'LOB'  
              when 'P' then 'Page'  
              when 'R' then 'Row'  
              when 'S' then 'Tablespace'  
              when 'T' then 'Table'
              when 'X' then 'XML Implicit'  
            end as LOCKRULE, 
            case TS.LOCKMAX
              when -1 then 'System' 
              else char(TS.LOCKMAX)  			 	  
            end as LOCKMAX,                 
            case TS.CLOSERULE
              when 'Y' then 'Yes'
              when 'N' then 'No'
            end as CLOSERULE,
            case TS.ERASERULE
              when 'Y' then 'Yes'
              when 'N' then 'No'
            end as ERASERULE,
            case TSP.SPACE
              when -1 then 'No'
              else 'Yes'
            end as PARTSPACE,
            case TS.LOG
              when 'Y' then 'Yes'
              when 'N' then 'No'
            end as LOG,    
            TS.CREATEDBY,              			  		                                       
		        CHAR(DATE(TS.CREATEDTS), ISO) CONCAT ' ' CONCAT CHAR(TIME(TS.CREATEDTS), ISO) AS CREATED_DATETIME,
            CHAR(DATE(TS.ALTEREDTS), ISO) CONCAT ' ' CONCAT CHAR(TIME(TS.ALTEREDTS), ISO) AS ALTERED_DATETIME,
            CHAR(DATE(TS.STATSTIME), ISO) CONCAT ' ' CONCAT CHAR(TIME(TS.STATSTIME), ISO) AS STATS_DATETIME,
            CHAR(DATE(TC.TIMESTAMP), ISO) CONCAT ' ' CONCAT CHAR(TIME(TC.TIMESTAMP), ISO) LASTCOPY,
            TS.OLDEST_VERSION,
            TS.CURRENT_VERSION
		      from SYSIBM.SYSTABLESPACE TS
              INNER JOIN SYSIBM.SYSTABLEPART TSP ON TSP.TSNAME = TS.NAME
            LEFT JOIN SYSIBM.SYSCOPY TC ON TS.NAME = TC.TSNAME AND TS.DBNAME = TC.DBNAME
            where (TS.NAME = ? and TS.DBNAME = ?)
            order by TS.DBNAME, TS.NAME, TS.CREATOR
            for fetch only with UR";

        /// <summary>
        /// Column text inserted after MAXROWS for z/OS 9.0 and later.
        /// </summary>
        static private string strNewTSColumnsV9 = "TS.MAXPARTITIONS,";
    }
}
