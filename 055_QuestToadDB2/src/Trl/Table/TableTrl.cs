/*
 * Supplies the catalog queries behind a table node, the child list nodes that run them, and the
 * handlers that turn raw results into captioned, readable grids. Init must run first: it assigns
 * the static Sql fields and registers statement variants per platform ("DB2", "DB2ZOS") and
 * version in CommonSql. Factory methods such as TableColumnsTrl hand these statements to new
 * ShowListTrl nodes, which bind name and schema and raise a QueryDone handler here once results
 * arrive. The remaining members build drop and rename SQL, read and cache the comment, clone the
 * node and hold the access-control flags.
 */
using System;
using System.Data;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Display;
using Quest.Toad.Editor;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using Quest.Toad.Trl.References;
using Quest.Toad.DB2.Common;
using Quest.Toad.Trl.Table;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Interface;
using Quest.Toad.DB2.Trl.Index;
using Quest.Toad.DB2.Trl.Trigger;
using Quest.Toad.Compare;
using Quest.Toad.Db.Load;
using Quest.Toad.FastCode;
using Quest.Toad.Map;
using Quest.Toad.Trl.DropObjects;
using DorleRia.Schema.DB2.Scripter;
using DorleRia.Schema.Common.Pl;
using Quest.Toad.Db.Command;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Trl.DropObjects;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl.Statistics;
using Quest.Toad.DB2.Trl.Metadata;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.Trl.BaseObjects;
using Quest.Toad.DB2.Trl.LogicalModel;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.Table
{
    public partial class TableTrl : DB2ObjectTrl, ITrlDrop, ITrlRename, ITrlDropOption, ITrlRelation, ITrlColumnList, ITrl, ITrlComment, ITrlSource, ITrlDependencies, ICloneable, ITableRCAC
    {
        /// <summary>SQL statement to retrieve all aliases for selected table</summary>
        static Sql sqlTableAliases;
        /// <summary>SQL statement to retrieve aggregation for view</summary>
        static Sql sqlTableViews;
        /// <summary>SQL statement to retrieve all periods for selected table</summary>
        static Sql sqlTablePeriods;
        /// <summary>SQL statement to retrieve table statistics</summary>
        static Sql sqlTableStats;
        /// <summary>SQL statement to retrieve table properties</summary>
        static Sql sqlTableProperties;
        /// <summary>SQL statement to retrieve table comment</summary>
        static Sql sqlTableComment;
        /// <summary>SQL statement to retrieve all priveleges for table</summary>
        static Sql sqlTablePrivileges;
        /// <summary>Sql statement to retrieve locks on table</summary>
        static Sql sqlTableLocks;
        /// <summary>SQL statement to retrieve the limit keys.</summary>
        static Sql sqlLimitKey;
        /// <summary>SQL statement to retrieve the datapartition values.</summary>
        static Sql sqlPartitioningKeyValues;

        /// <summary>Object type</summary>
        private string type;
        /// <summary>Image index value</summary>
        private int imageIndex;
        /// <summary>Set if object is a system object</summary>
        private bool systemObject;

        #region Events
        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void TableColumnsQueryDone(object sender, EventArgs e)
        {
            // Every handler opens this way. The sender is the list node that ran the query, and
            // when TrlUtil.GetDataTable gives no table the handler returns without touching
            // anything.
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            // IMG_KEY is added only when it is absent, so running the handler again on the same
            // table does not add a second column. No values are written into it here.
            if (!dt.Columns.Contains("IMG_KEY"))
            {
                dt.Columns.Add(new FastColumn("IMG_KEY", typeof(int)));
            }

            // COLNAME appears only in results of the LUW column statements, while the z/OS
            // statements return NAME. This test therefore picks the caption and translation set
            // that matches the platform that produced the table.
            if (dt.Columns.Contains("COLNAME"))
            {
                
                TrlUtil.SetColumnCaption(dt, "COLNAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(dt, "COLNO", DB2Captions.Position);
                TrlUtil.SetColumnCaption(dt, "DATATYPE", DB2Captions.DataType);
                TrlUtil.SetColumnCaption(dt, "NULLS", DB2Captions.Nulls);
                TrlUtil.SetColumnCaption(dt, "DEFAULT", DB2Captions.Default);
                TrlUtil.SetColumnCaption(dt, "IDENTITY", DB2Captions.Identity);
                TrlUtil.SetColumnCaption(dt, "GENERATED", DB2Captions.Generated);
                TrlUtil.SetColumnCaption(dt, "FOR_BIT_DATA", DB2Captions.BitData);
                TrlUtil.SetColumnCaption(dt, "SCOPE", DB2Captions.Scope);
                TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);
                TrlUtil.SetColumnCaption(dt, "KEYSEQ", DB2Captions.KeySeq);

                TrlUtil.HideColumn(dt, "PARTKEYSEQ");
                TrlUtil.TranslateColumn(dt, "HIDDEN", new string[,] { { "I", "YES" }, { "S", "YES" }, { "", "" } });
            }
            else
            {
                TrlUtil.SetColumnCaption(dt, "NAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(dt, "COLNO", DB2Captions.Position);
                TrlUtil.SetColumnCaption(dt, "DATATYPE", DB2Captions.DataType);
                TrlUtil.SetColumnCaption(dt, "NULLS", DB2Captions.Nulls);
                TrlUtil.SetColumnCaption(dt, "DEFAULT", DB2Captions.Default);
                TrlUtil.SetColumnCaption(dt, "VALUE", DB2Captions.Value);
                TrlUtil.SetColumnCaption(dt, "HIDDEN", DB2Captions.Hidden);
                TrlUtil.SetColumnCaption(dt, "UPDATES", DB2Captions.Updates);
                TrlUtil.SetColumnCaption(dt, "LENGTH2", DB2Captions.MaxLengthSelected);
                TrlUtil.SetColumnCaption(dt, "LABEL", DB2Captions.Label);
                TrlUtil.SetColumnCaption(dt, "KEYSEQ", DB2Captions.KeySeq);
                TrlUtil.SetColumnCaption(dt, "PARTKEY_COLSEQ", DB2Captions.PartKeySeq);
                TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);

                // The z/OS statement has already reduced DEFAULT to N or Y, so the yes/no
                // translation can turn it into display text. In HIDDEN, P reads YES and N becomes
                // empty.
                TrlUtil.TranslateYesNoColumn(dt, "DEFAULT");
                TrlUtil.TranslateColumn(dt, "HIDDEN", new string[,] { { "P", "YES" }, { "N", "" } });
                TrlUtil.TranslateYesNoColumn(dt, "UPDATES");
            }
            // PERIOD comes from the LUW 10.0 statement and the z/OS 10.0 and later statements. It
            // sits outside the branch so it is hidden whichever platform produced the table.
            TrlUtil.HideColumn(dt, "PERIOD");

            // DescribeTableColumns then rewrites the remaining letter codes row by row. For
            // example, an LUW NULLS value of "N" becomes "NOT NULL" and "Y" becomes empty, while
            // the z/OS text already in that form is left alone.
            DescribeTableColumns(dt);
        }

        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void TableIndexesQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            // Position 1 holds the index schema in the LUW result and the key column name in the
            // z/OS result. It gets the blank substitution before any caption or value is changed.
            TrlUtil.SetBlankInsteadOfEmpty(dt,
                new int[] { 1 }
                );

            if (dt.Columns.Contains("INDNAME"))
            {
                TrlUtil.SetColumnCaption(dt, "INDNAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(dt, "INDSCHEMA", DB2Captions.Schema);
                TrlUtil.SetColumnCaption(dt, "COLNAMES", DB2Captions.Columns);
                TrlUtil.SetColumnCaption(dt, "UNIQUERULE", DB2Captions.UniqueRule);
                TrlUtil.SetColumnCaption(dt, "INDEXTYPE", DB2Captions.IndexType);
                TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);
                TrlUtil.SetColumnCaption(dt, "COMPRESSION", DB2Captions.Compression);

                // Value translation for the LUW index columns is handed to
                // IndexTrl.DescribeIndexProperties, which is applied before COLNAMES is rebuilt.
                IndexTrl.DescribeIndexProperties(dt);

                ITrl trl = sender as ITrl;

                // From V10 the LUW index statement returns '' for COLNAMES, so each row's column
                // list is rebuilt here. This costs one extra catalog query per index row, and
                // ColNamesForIndex trims the schema and name it receives.
                if (trl.Connection.Version >= Constants.Versions.V10)
                {
                    foreach (FastRow row in dt.Rows)
                    {
                        row["COLNAMES"] = ColNamesForIndex(trl.Connection, row["INDSCHEMA"].ToString().Trim(), row["INDNAME"].ToString());
                    }
                }

            }
            else
            {
                TrlUtil.SetColumnCaption(dt, "NAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(dt, "CREATOR", DB2Captions.Creator);
                TrlUtil.SetColumnCaption(dt, "COLNAME", DB2Captions.ColumnName);
                TrlUtil.SetColumnCaption(dt, "COLSEQ", DB2Captions.Position);
                TrlUtil.SetColumnCaption(dt, "ORDERING", DB2Captions.Order);
                TrlUtil.SetColumnCaption(dt, "INDEXTYPE", DB2Captions.IndexType);
                TrlUtil.SetColumnCaption(dt, "UNIQUERULE", DB2Captions.UniqueRule);
                TrlUtil.SetColumnCaption(dt, "DBNAME", DB2Captions.DatabaseName);
                TrlUtil.SetColumnCaption(dt, "CLUSTERED", DB2Captions.Clustered);
                TrlUtil.SetColumnCaption(dt, "CLUSTERING", DB2Captions.Clustering);
                TrlUtil.SetColumnCaption(dt, "INDEXSPACE", DB2Captions.IndexSpace);
                TrlUtil.SetColumnCaption(dt, "CREATEDBY", DB2Captions.Creator);
                TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);
                // AcceptChanges commits the caption edits before the z/OS-only helper columns are
                // hidden. The constraints, aliases, views, triggers and privileges handlers follow
                // the same order.
                dt.AcceptChanges();
                TrlUtil.HideColumn(dt, "INDEXTYPE");
                TrlUtil.HideColumn(dt, "CLUSTERED");
                TrlUtil.HideColumn(dt, "CLUSTERING");
                TrlUtil.HideColumn(dt, "DBNAME");
                TrlUtil.HideColumn(dt, "INDEXSPACE");

                // DescribeIndexColumnsZos translates the UNIQUERULE, ORDERING, CLUSTERED and
                // CLUSTERING codes once the captions are in place.
                DescribeIndexColumnsZos(dt);
            }
        }

        /// <summary>
        /// Builds one index's column list by reading SYSCAT.INDEXCOLUSE in COLSEQ order and putting
        /// a plus sign before each name, so columns A then B give "+A+B". It uses its own
        /// connection outside any transaction, rolls that connection back first and releases it in
        /// finally. Any error during the query is caught, so the caller gets whatever was
        /// collected, possibly an empty string.
        /// </summary>
        private static string ColNamesForIndex(IConnection iConnection, string ixschema, string ixname)
        {
            StringBuilder csCollect = new StringBuilder();
            // The markers take the index schema and then the index name, in the same order as the
            // two trimmed arguments passed to Adapter. WITH UR reads uncommitted data.
            string sc = @"SELECT COLNAME FROM SYSCAT.INDEXCOLUSE WHERE INDSCHEMA = ? AND INDNAME = ? ORDER BY COLSEQ FOR FETCH ONLY WITH UR";
            
            IFastDataAdapter adapter = null;
            FastTable dt = new FastTable();
            IDbConnection selectCon = iConnection.DbWithoutTransaction();
            iConnection.RollbackConnection(selectCon);

            try
            {
                adapter = iConnection.Adapter(selectCon, sc, ixschema.Trim(), ixname.Trim());
                adapter.Fill(dt);
                // An index with no INDEXCOLUSE rows leaves the builder empty, so COLNAMES becomes
                // an empty string.
                if (dt.Rows.Count > 0)
                {
                    foreach (FastRow row in dt.Rows)
                    {
                        string colname = row["COLNAME"].ToString();
                        csCollect.Append("+" + colname);
                    }
                }
            }
            catch { }
            finally
            {
                iConnection.Release(selectCon);
            }
            return csCollect.ToString();
        }

        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void TableConstraintsQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            // This handler serves only the LUW constraint statements. The TRUSTED caption matters
            // only for the 10.0 variant, which is the only one that selects that column.
            TrlUtil.SetColumnCaption(dt, "CONSTNAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(dt, "DEFINER", DB2Captions.Definer);
            TrlUtil.SetColumnCaption(dt, "TYPE", DB2Captions.Type);
            TrlUtil.SetColumnCaption(dt, "ENFORCED", DB2Captions.Enforced);
            TrlUtil.SetColumnCaption(dt, "TRUSTED", DB2Captions.Trusted);
            TrlUtil.SetColumnCaption(dt, "CHECKEXISTINGDATA", DB2Captions.CheckExistingData);
            TrlUtil.SetColumnCaption(dt, "ENABLEQUERYOPT", DB2Captions.EnableQueryOptimization);
            TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);
            dt.AcceptChanges();

            // TABNAME and TABSCHEMA are selected, already trimmed, by both LUW statements but are
            // hidden from the grid.
            TrlUtil.HideColumn(dt, "TABNAME");
            TrlUtil.HideColumn(dt, "TABSCHEMA");
            TrlUtil.TranslateColumn(dt, "TYPE", new string[,] { { "P", "Primary Key" }, { "F", "Foreign Key" }, { "U", "Unique" }, { "K", "Check" }, { "I", "Check" } });
            // The blank substitution on the hidden table name and schema runs last, after the type
            // translation.
            TrlUtil.SetBlankInsteadOfEmpty(dt, new string[] { "TABNAME", "TABSCHEMA" });
        }
        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void TableConstraintsQueryDoneZOS(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            // The z/OS union writes 'F' into TYPE for relation rows and 'K' for check rows, while
            // SysTabConst rows carry their own codes. All of them are turned into words by the
            // translation at the end.
            TrlUtil.SetColumnCaption(dt, "NAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(dt, "CREATOR", DB2Captions.Creator);
            TrlUtil.SetColumnCaption(dt, "TYPE", DB2Captions.Type);
            TrlUtil.SetColumnCaption(dt, "TABLENAME", DB2Captions.TableName);
            TrlUtil.SetColumnCaption(dt, "TABLEOWNER", DB2Captions.TableOwner);
            TrlUtil.SetColumnCaption(dt, "REFTBNAME", DB2Captions.ReferenceTable);
            TrlUtil.SetColumnCaption(dt, "REFTBCREATOR", DB2Captions.ReferenceOwner);
            TrlUtil.SetColumnCaption(dt, "INDEXNAME", DB2Captions.IndexName);
            TrlUtil.SetColumnCaption(dt, "INDEXOWNER", DB2Captions.IndexOwner);
            TrlUtil.SetColumnCaption(dt, "COLCOUNT", DB2Captions.ColumnCount);
            TrlUtil.TranslateColumn(dt, "TYPE", new string[,] { { "P", "Primary Key" }, { "F", "Foreign Key" }, { "U", "Unique" }, { "K", "Check" }, { "I", "Check" } });
        }
        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void TableAliasesQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            // TABNAME marks the LUW alias result from SYSCAT.TABLES. Otherwise the z/OS SYSTABLES
            // columns are expected, where TBNAME and TBCREATOR only repeat this table's identity
            // and are hidden.
            if (dt.Columns.Contains("TABNAME"))
            {
                TrlUtil.SetColumnCaption(dt, "TABNAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(dt, "TABSCHEMA", DB2Captions.Schema);
                TrlUtil.SetColumnCaption(dt, "DEFINER", DB2Captions.Definer);
                TrlUtil.SetColumnCaption(dt, "CREATE_TIME", DB2Captions.Created);
                TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);
            }
            else
            {
                TrlUtil.SetColumnCaption(dt, "NAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(dt, "CREATOR", DB2Captions.Creator);
                TrlUtil.SetColumnCaption(dt, "CREATEDBY", DB2Captions.CreatedBy);
                TrlUtil.SetColumnCaption(dt, "CREATEDTS", DB2Captions.Created);
                TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);
                dt.AcceptChanges();
                TrlUtil.HideColumn(dt, "TBNAME");
                TrlUtil.HideColumn(dt, "TBCREATOR");
            }
        }
        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void TableViewsQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            // Position 1 is TABSCHEMA in the LUW view result and DCREATOR in the z/OS result, and
            // both get the blank substitution.
            TrlUtil.SetBlankInsteadOfEmpty(dt,
                new int[] { 1 }
                );

            // Each platform's columns are renamed to NAME, SCHEMA and TYPE, so either result ends
            // up with the same column names. The LUW DType is already spelled out by the
            // statement's CASE, and the z/OS one by its own CASE.
            TrlUtil.SetColumnName(dt, "TABNAME", "NAME", DB2Captions.Name);
            TrlUtil.SetColumnName(dt, "TABSCHEMA", "SCHEMA", DB2Captions.Schema);
            TrlUtil.SetColumnName(dt, "DTYPE", "TYPE", DB2Captions.Type);
            TrlUtil.SetColumnCaption(dt, "TABAUTH", "Auth");
            TrlUtil.SetColumnCaption(dt, "DEFINER", "Definer");
            TrlUtil.SetColumnName(dt, "DNAME", "NAME", DB2Captions.Name);
            TrlUtil.SetColumnName(dt, "DCREATOR", "SCHEMA", DB2Captions.Creator);
            TrlUtil.SetColumnName(dt, "DTYPE", "TYPE", DB2Captions.Type);
            dt.AcceptChanges();
            // IBMREQD is selected only by the z/OS view statement.
            TrlUtil.HideColumn(dt, "IBMREQD");
        }

        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void TableTriggersQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            TrlUtil.SetBlankInsteadOfEmpty(dt,
                new int[] { 1 }
                );

            // On LUW, TRIGNAME and TRIGSCHEMA are renamed to NAME and SCHEMA, the names the z/OS
            // statement already produces. This gives both platforms the same trigger columns.
            if (dt.Columns.Contains("TRIGNAME"))
            {
                TrlUtil.SetColumnName(dt, "TRIGNAME", "NAME", DB2Captions.Name);
                TrlUtil.SetColumnName(dt, "TRIGSCHEMA", "SCHEMA", DB2Captions.Schema);
                TrlUtil.SetColumnCaption(dt, "TRIGTIME", DB2Captions.Time);
                TrlUtil.SetColumnCaption(dt, "TRIGEVENT", DB2Captions.Event);
                TrlUtil.SetColumnCaption(dt, "GRANULARITY", DB2Captions.Granularity);
                TrlUtil.SetColumnCaption(dt, "VALID", DB2Captions.Valid);
                TrlUtil.SetColumnCaption(dt, "DEFINER", DB2Captions.Definer);
                TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);
            }
            else
            {
                TrlUtil.SetColumnCaption(dt, "NAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(dt, "SCHEMA", DB2Captions.Schema);
                TrlUtil.SetColumnCaption(dt, "TRIGTIME", DB2Captions.Time);
                TrlUtil.SetColumnCaption(dt, "TRIGEVENT", DB2Captions.Event);
                TrlUtil.SetColumnCaption(dt, "GRANULARITY", DB2Captions.Granularity);
                TrlUtil.SetColumnCaption(dt, "VALID", DB2Captions.Valid);
                TrlUtil.SetColumnCaption(dt, "CREATEDBY", DB2Captions.CreatedBy);
                TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);
            }
            dt.AcceptChanges();
            // TEXT holds the trigger body selected by both statements and is hidden from the grid.
            // TriggerTrl.DescribeTriggerColumns is then applied to the remaining columns.
            TrlUtil.HideColumn(dt, "TEXT");

            TriggerTrl.DescribeTriggerColumns(dt);
        }
        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void TablePropertiesQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            // TABNAME marks any LUW properties variant. The z/OS variants come from Queries.Tables
            // and are expected to return NAME and CREATOR.
            if (dt.Columns.Contains("TABNAME"))
            {
                TrlUtil.SetColumnCaption(dt, "TABNAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(dt, "TABSCHEMA", DB2Captions.Schema);
                TrlUtil.SetColumnCaption(dt, "DEFINER", DB2Captions.Definer);
                TrlUtil.SetColumnCaption(dt, "TYPE", DB2Captions.Type);
                TrlUtil.SetColumnCaption(dt, "TBSPACE", DB2Captions.Tablespace);
                TrlUtil.SetColumnCaption(dt, "INDEX_TBSPACE", DB2Captions.IndexTablespace);
                TrlUtil.SetColumnCaption(dt, "LONG_TBSPACE", DB2Captions.LongTablespace);
                TrlUtil.SetColumnCaption(dt, "COLCOUNT", DB2Captions.ColumnCount);
                TrlUtil.SetColumnCaption(dt, "AVAILABLE", DB2Captions.Available);
                TrlUtil.SetColumnCaption(dt, "STATUS", DB2Captions.Status);
                TrlUtil.SetColumnCaption(dt, "ACCESS_MODE", DB2Captions.AccessMode);
                TrlUtil.SetColumnCaption(dt, "CONTROL", DB2Captions.RCACEnforced);
                TrlUtil.SetColumnCaption(dt, "VERSIONINGHISTORY", DB2Captions.VersioningHistory);
                TrlUtil.SetColumnCaption(dt, "KEYCOLUMNS", DB2Captions.NumberOfPrimaryKeyColumns);
                TrlUtil.SetColumnCaption(dt, "KEYUNIQUE", DB2Captions.NumberOfUniqueConstraints);
                TrlUtil.SetColumnCaption(dt, "CHECKCOUNT", DB2Captions.NumberOfCheckConstraints);
                TrlUtil.SetColumnCaption(dt, "FKCHECKED", DB2Captions.FKConstraintsChecked);
                TrlUtil.SetColumnCaption(dt, "CHECKCHECKED", DB2Captions.CheckConstraintsChecked);
                TrlUtil.SetColumnCaption(dt, "CREATE_TIME", DB2Captions.Created);
                TrlUtil.SetColumnCaption(dt, "STATS_TIME", DB2Captions.StatisticsTime);
                TrlUtil.SetColumnCaption(dt, "AVGROWSIZE", Global.GetString("Average Row Size"));
                TrlUtil.SetColumnCaption(dt, "MAXROWSIZE", Global.GetString("Maximum Row Size"));
                TrlUtil.SetColumnCaption(dt, "TABLEORG", DB2Captions.TableOrg);
                TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);

                DescribeTableColumns(dt);

                // Every LUW properties statement returns the constant 0 as MaxRowSize. It is
                // replaced here, row by row, by ColumnByteCountLUW.CalculateTableCount, which
                // receives the trimmed schema and the name. The sender is cast to ITrl to reach
                // its connection.
                if (dt.Columns.Contains("MAXROWSIZE"))
                {
                    ITrl trl = sender as ITrl;

                    foreach (FastRow row in dt.Rows)
                    {
                        row["MAXROWSIZE"] = ColumnByteCountLUW.CalculateTableCount(trl.Connection, row["TABSCHEMA"].ToString().Trim(), row["TABNAME"].ToString());
                        // An empty TBSPACE is shown as "(Partitioned)", and the same text is
                        // written into LONG_TBSPACE for that row.
                        if (row["TBSPACE"].ToString() == string.Empty)
                        {
                            row["TBSPACE"] = "(Partitioned)";
                            row["LONG_TBSPACE"] = "(Partitioned)";
                        }
                    }
                }
            }
            else
            {
                TrlUtil.SetColumnCaption(dt, "NAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(dt, "CREATOR", DB2Captions.Creator);
                TrlUtil.SetColumnCaption(dt, "CREATEDBY", DB2Captions.CreatedBy);
                TrlUtil.SetColumnCaption(dt, "OBID", DB2Captions.OBID);
                TrlUtil.SetColumnCaption(dt, "DBNAME", DB2Captions.Database);
                TrlUtil.SetColumnCaption(dt, "TSNAME", DB2Captions.Tablespace);
                TrlUtil.SetColumnCaption(dt, "TYPE", DB2Captions.Type);
                TrlUtil.SetColumnCaption(dt, "STATUS", DB2Captions.Status);
                TrlUtil.SetColumnCaption(dt, "CHECKFLAG", DB2Captions.CheckPending);
                TrlUtil.SetColumnCaption(dt, "CARDF", DB2Captions.Rows);
                TrlUtil.SetColumnCaption(dt, "COLCOUNT", DB2Captions.Columns);
                TrlUtil.SetColumnCaption(dt, "KEYCOLUMNS", DB2Captions.KeyColumns);
                TrlUtil.SetColumnCaption(dt, "RECLENGTH", DB2Captions.RecordLength);
                TrlUtil.SetColumnCaption(dt, "NPAGESF", DB2Captions.Pages);
                TrlUtil.SetColumnCaption(dt, "AUDITING", DB2Captions.Auditing);
                TrlUtil.SetColumnCaption(dt, "DATACAPTURE", DB2Captions.DataCapture);
                TrlUtil.SetColumnCaption(dt, "APPEND", DB2Captions.AppendMode);
                TrlUtil.SetColumnCaption(dt, "ENCODING_SCHEME", DB2Captions.EncodingScheme);
                TrlUtil.SetColumnCaption(dt, "NUM_DEP_MQTS", DB2Captions.NumberofDependentMQTS);
                TrlUtil.SetColumnCaption(dt, "VERSION", DB2Captions.Version);
                TrlUtil.SetColumnCaption(dt, "LABEL", DB2Captions.Label);
                TrlUtil.SetColumnCaption(dt, "SECURITY_LABEL", DB2Captions.SecurityLabel);
                TrlUtil.SetColumnCaption(dt, "CONTROL", DB2Captions.RCACEnforced);
                TrlUtil.SetColumnCaption(dt, "CREATEDTS", DB2Captions.Created);
                TrlUtil.SetColumnCaption(dt, "ALTEREDTS", DB2Captions.Altered);
                TrlUtil.SetColumnCaption(dt, "OWNER", DB2Captions.Owner);
                TrlUtil.SetColumnCaption(dt, "STATSTIME", DB2Captions.StatisticsTime);
                TrlUtil.SetColumnCaption(dt, "ARCHIVING_SCHEMA", DB2Captions.ArchiveCreator);
                TrlUtil.SetColumnCaption(dt, "ARCHIVING_TABLE", DB2Captions.ArchivationTable);
                TrlUtil.SetColumnCaption(dt, "REMARKS", DB2Captions.Remarks);

                // Profile columns exist only in some z/OS variants. They are hidden when row 0 has
                // a blank PROFILE_TYPE; a non-string value also counts as blank because the
                // as-cast yields null. With no rows at all the columns are captioned instead.
                if (dt.Columns.Contains("PROFILE_TYPE"))
                {
                    if (dt.Rows.Count > 0 && String.IsNullOrWhiteSpace(dt.Rows[0]["PROFILE_TYPE"] as string))
                    {
                        TrlUtil.HideColumn(dt, "PROFILE_TYPE");
                        TrlUtil.HideColumn(dt, "PROFILE_TEXT");
                    }
                    else
                    {
                        TrlUtil.SetColumnCaption(dt, "PROFILE_TYPE", DB2Captions.ProfileType);
                        TrlUtil.SetColumnCaption(dt, "PROFILE_TEXT", DB2Captions.ProfileText);
                    }
                }

                // The base table columns are only touched when exactly one row came back. A blank
                // TBCREATOR hides both columns. Otherwise the captions default to base table
                // creator and name and switch to the clone table captions when the raw TYPE is
                // "T".
                if (dt.Columns.Contains("TBCREATOR") && dt.Rows.Count == 1)
                {
                    if (dt.Rows.Count > 0 && String.IsNullOrWhiteSpace(dt.Rows[0]["TBCREATOR"].ToString()))
                    {
                        TrlUtil.HideColumn(dt, "TBCREATOR");
                        TrlUtil.HideColumn(dt, "TBNAME");
                    }
                    else
                    {
                        string tbCreatorCaption = DB2Captions.BaseTableCreator;
                        string tbNameCaption = DB2Captions.BaseTableName;
                        string type = dt.Rows[0]["TYPE"].ToString();

                        switch (type)
                        {
                            case "T": // Clone Table
                                tbCreatorCaption = DB2Captions.CloneTableSchema;
                                tbNameCaption = DB2Captions.CloneTableName;
                                break;
                        }

                        TrlUtil.SetColumnCaption(dt, "TBCREATOR", tbCreatorCaption);
                        TrlUtil.SetColumnCaption(dt, "TBNAME", tbNameCaption);
                    }
                }
                // Code translation runs last, so the TYPE test above still saw the raw letter
                // rather than its display text.
                DescribeTablePropertiesZos(dt);
            }
        }

        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void TableStatisticsQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }
            // Statistics reuse the properties handler first, which captions the shared columns and
            // runs DescribeTableColumns. This handler then adds captions for the columns only the
            // statistics statement returns.
            TableTrl.TablePropertiesQueryDone(sender, e);

            // AcceptChanges commits the properties handler's edits before the statistics-only
            // captions and translations begin.
            dt.AcceptChanges();

            // Only the LUW statistics statement yields TABNAME. The statistics node is added only
            // for non-z/OS connections, so other results pass through unchanged.
            if (dt.Columns.Contains("TABNAME"))
            {
                TrlUtil.SetColumnCaption(dt, "DROPRULE", DB2Captions.DropRule);
                TrlUtil.SetColumnCaption(dt, "BASE_TABNAME", DB2Captions.BaseObjectName);
                TrlUtil.SetColumnCaption(dt, "BASE_TABSCHEMA", DB2Captions.BaseObjectSchema);
                TrlUtil.SetColumnCaption(dt, "ROWTYPESCHEMA", Global.GetString("Row Type Schema"));
                TrlUtil.SetColumnCaption(dt, "ROWTYPENAME", Global.GetString("Row Type Name"));
                TrlUtil.SetColumnCaption(dt, "CREATED", DB2Captions.Created);
                TrlUtil.SetColumnCaption(dt, "LAST_STATISTICS", DB2Captions.StatisticsTime);
                TrlUtil.SetColumnCaption(dt, "TABLEID", Global.GetString("Table ID"));
                TrlUtil.SetColumnCaption(dt, "TBSPACEID", Global.GetString("Tablespace ID"));
                TrlUtil.SetColumnCaption(dt, "CARD", Global.GetString("Total number of rows in the table"));
                TrlUtil.SetColumnCaption(dt, "NPAGES", Global.GetString("Total number of pages with rows"));
                TrlUtil.SetColumnCaption(dt, "FPAGES", Global.GetString("Total number of pages"));
                TrlUtil.SetColumnCaption(dt, "OVERFLOW", Global.GetString("Overflow"));
                TrlUtil.SetColumnCaption(dt, "PARENTS", Global.GetString("Number of parent tables"));
                TrlUtil.SetColumnCaption(dt, "CHILDREN", Global.GetString("Number of dependent tables"));
                TrlUtil.SetColumnCaption(dt, "SELFREFS", Global.GetString("Number of self-referencing referential constraints"));
                TrlUtil.SetColumnCaption(dt, "KEYINDEXID", Global.GetString("Index ID of the primary index"));
                TrlUtil.SetColumnCaption(dt, "DATACAPTURE", DB2Captions.DataCapture);
                TrlUtil.SetColumnCaption(dt, "CONST_CHECKED", DB2Captions.ConstraintsChecked);
                TrlUtil.SetColumnCaption(dt, "PMAP_ID", Global.GetString("Identifier of the partitioning map"));
                TrlUtil.SetColumnCaption(dt, "PARTITION_MODE", Global.GetString("Partition Mode"));
                TrlUtil.SetColumnCaption(dt, "LOG_ATTRIBUTE", DB2Captions.LogAttribute);
                TrlUtil.SetColumnCaption(dt, "PCTFREE", DB2Captions.PctFree);
                TrlUtil.SetColumnCaption(dt, "APPEND_MODE", DB2Captions.AppendMode);
                TrlUtil.SetColumnCaption(dt, "REFRESH", DB2Captions.Refresh);
                TrlUtil.SetColumnCaption(dt, "REFRESH_TIME", DB2Captions.RefreshTime);
                TrlUtil.SetColumnCaption(dt, "LOCKSIZE", DB2Captions.LockSize);
                TrlUtil.SetColumnCaption(dt, "VOLATILE", DB2Captions.Volatile);
                TrlUtil.SetColumnCaption(dt, "ROW_FORMAT", Global.GetString("Row format"));
                TrlUtil.SetColumnCaption(dt, "PROPERTY", DB2Captions.Properties);
                TrlUtil.SetColumnCaption(dt, "STATISTICS_PROFILE", Global.GetString("Statistics profile"));
                TrlUtil.SetColumnCaption(dt, "COMPRESSION", DB2Captions.Compression);
                TrlUtil.SetColumnCaption(dt, "AVGCOMPRESSEDROWSIZE", Global.GetString("Average Compressed Row Length"));
                TrlUtil.SetColumnCaption(dt, "AVGROWCOMPRESSIONRATIO", Global.GetString("Average Compressed Row Ratio"));
                TrlUtil.SetColumnCaption(dt, "PCTROWSCOMPRESSED", Global.GetString("Percent of Compressed Rows"));
                TrlUtil.SetColumnCaption(dt, "CLUSTERED", DB2Captions.Clustered);
                TrlUtil.SetColumnCaption(dt, "ACTIVE_BLOCKS", Global.GetString("Active blocks"));

                // DescribeTableColumns has already run inside the properties handler and runs
                // again here and inside DescribeTableStatistics. The repeated runs leave
                // translated text as it is, because the TYPE, NULLS and GENERATED switches match
                // only the original single letters.
                DescribeTableColumns(dt);
                DescribeTableStatistics(dt);
            }
        }

        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void TablePrivilegesQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            TrlUtil.SetColumnCaption(dt, "GRANTEE", DB2Captions.Grantee);
            TrlUtil.SetColumnCaption(dt, "TYPE", DB2Captions.Type);
            TrlUtil.SetColumnCaption(dt, "SELECT", DB2Captions.Select);
            TrlUtil.SetColumnCaption(dt, "INSERT", DB2Captions.Insert);
            TrlUtil.SetColumnCaption(dt, "UPDATE", DB2Captions.Update);
            TrlUtil.SetColumnCaption(dt, "DELETE", DB2Captions.Delete);
            TrlUtil.SetColumnCaption(dt, "ALTER", DB2Captions.Alter);
            TrlUtil.SetColumnCaption(dt, "CONTROL", DB2Captions.Control);
            TrlUtil.SetColumnCaption(dt, "REFERENCE", DB2Captions.Reference);
            TrlUtil.SetColumnCaption(dt, "INDEX", DB2Captions.Index);
            TrlUtil.SetColumnCaption(dt, "TRIGGER", DB2Captions.Trigger);
            TrlUtil.SetColumnCaption(dt, "GRANTOR", DB2Captions.Grantor);

            // COLLID is selected only by the z/OS grants statement. AcceptChanges precedes hiding
            // it, as in the other handlers.
            if (dt.Columns.Contains("COLLID"))
            {
                dt.AcceptChanges();
                TrlUtil.HideColumn(dt, "COLLID");
            }

            // Grants are condensed only when the sender is a ShowListTrl, which is what
            // CreateShowTrl builds for the grants node. The grant column description runs in
            // either case.
            ShowListTrl trl = sender as ShowListTrl;
            if (trl != null)
            {
                DBUtil.CondenseGrants(dt, true);
            }

            DBUtil.DescribeTableGrantColumns(dt);
        }
        #endregion Events

        #region Methods
        /// <summary>
        /// Describe columns from data dictionary.
        /// </summary>
        /// <param name="dt">DataTable with column descriptions.</param>
        public static void DescribeTableColumns(FastTable dt)
        {
            // Each mapping runs only when its column exists, and any code not listed stays as it
            // was. This lets one method serve results of several statements and run again on an
            // already translated table.
            foreach (FastRow row in dt.Rows)
            {
                if (dt.Columns.Contains("TYPE"))
                {
                    // TYPE is trimmed before the comparison, so a padded code such as "T " still
                    // matches. "G" takes the localized GlobalString.CGTTable text, while the other
                    // codes get fixed English words.
                    switch (row["TYPE"].ToString().Trim())
                    {
                        case "T":
                            row["TYPE"] = "Table";
                            break;
                        case "U":
                            row["TYPE"] = "Typed Table";
                            break;
                        case "H":
                            row["TYPE"] = "Hierarchy Table";
                            break;
                        case "S":
                            row["TYPE"] = "Materialized Query Table";
                            break;
                        case "G":
                            row["TYPE"] = GlobalString.CGTTable;
                            break;
                        case "V":
                            row["TYPE"] = "View";
                            break;
                        case "W":
                            row["TYPE"] = "Typed View";
                            break;
                        case "A":
                            row["TYPE"] = "Alias";
                            break;
                        case "N":
                            row["TYPE"] = "Nick Name";
                            break;
                    }
                }

                if (dt.Columns.Contains("NULLS"))
                {
                    // NULLS "Y" becomes empty and "N" becomes "NOT NULL". Text that the z/OS
                    // statement already produced matches neither case and is kept.
                    switch (row["NULLS"].ToString().Trim())
                    {
                        case "Y":
                            row["NULLS"] = "";
                            break;
                        case "N":
                            row["NULLS"] = "NOT NULL";
                            break;
                    }
                }

                if (dt.Columns.Contains("GENERATED"))
                {
                    switch (row["GENERATED"].ToString().Trim())
                    {
                        case "A":
                            row["GENERATED"] = "Always";
                            break;
                        case "D":
                            row["GENERATED"] = "Default";
                            break;
                    }
                }
            }

            // The table-wide translations follow the row loop. CONTROL maps an empty string to "No
            // access control", which covers rows whose CONTROL value is empty.
            TrlUtil.TranslateColumn(dt, "STATUS", new string[,] { { "N", "Normal" }, { "C", "Check Pending" }, { "X", "Inoperative" } });
            TrlUtil.TranslateColumn(dt, "ACCESS_MODE", new string[,] { { "N", "No Access" }, { "R", "Read Only" }, { "D", "No Data Movement" }, { "F", "Full Access" } });
            // FKCHECKED and CHECKCHECKED are the first and second characters of CONST_CHECKED in
            // the LUW properties statements, and both use the same code table.
            TrlUtil.TranslateColumn(dt, "FKCHECKED", new string[,] { { "Y", "Checked by System" }, { "U", "Checked by User" }, { "W", "Check Pending - Checked by User" }, { "N", "Not Checked (Pending)" } });
            TrlUtil.TranslateColumn(dt, "CHECKCHECKED", new string[,] { { "Y", "Checked by System" }, { "U", "Checked by User" }, { "W", "Check Pending - Checked by User" }, { "N", "Not Checked (Pending)" } });
            TrlUtil.TranslateYesNoColumn(dt, "FOR_BIT_DATA");
            TrlUtil.TranslateYesNoColumn(dt, "IDENTITY");
            TrlUtil.TranslateColumn(dt, "CONTROL", new string[,] { { "B", "Both row and column" }, { "C", "Column" }, { "R", "Row" }, { "", "No access control" } });
        }

        /// <summary>
        /// Describes Table statistics
        /// </summary>
        /// <param name="dt">DataTable with view descriptions.</param>
        public static void DescribeTableStatistics(FastTable dt)
        {
            // Applies the general column mappings first, then replaces the remaining statistics
            // codes with a letter-plus-explanation text. For example, LOCKSIZE "R" becomes "R =
            // Row" and DROPRULE "N" becomes "N = No rule".
            DescribeTableColumns(dt);

            foreach (FastRow row in dt.Rows)
            {
                if (dt.Columns.Contains("STATUS"))
                {
                    switch (row["STATUS"].ToString().Trim())
                    {
                        case "N":
                            row["STATUS"] = "N = Normal table, view, alias or nickname";
                            break;
                        case "C":
                            row["STATUS"] = "C = Check pending on table or nickname";
                            break;
                        case "X":
                            row["STATUS"] = "X = Inoperative view or nickname";
                            break;
                    }
                }

                if (dt.Columns.Contains("DROPRULE"))
                {
                    switch (row["DROPRULE"].ToString().Trim())
                    {
                        case "N":
                            row["DROPRULE"] = "N = No rule";
                            break;
                        case "R":
                            row["DROPRULE"] = "R = Restrict rule applies on drop";
                            break;
                    }
                }

                if (dt.Columns.Contains("APPEND_MODE"))
                {
                    switch (row["APPEND_MODE"].ToString().Trim())
                    {
                        case "N":
                            row["APPEND_MODE"] = "N = New rows are inserted into existing spaces if available";
                            break;
                        case "Y":
                            row["APPEND_MODE"] = "Y = New rows are appended at end of data";
                            break;
                    }
                }

                if (dt.Columns.Contains("DATACAPTURE"))
                {
                    switch (row["DATACAPTURE"].ToString().Trim())
                    {
                        case "Y":
                            row["DATACAPTURE"] = "Y = Table participates in data replication";
                            break;
                        case "N":
                            row["DATACAPTURE"] = "N = Does not participate";
                            break;
                        case "L":
                            row["DATACAPTURE"] = "L = Table participates in data replication, including replication of LONG VARCHAR and LONG VARGRAPHIC columns";
                            break;
                    }
                }

                if (dt.Columns.Contains("LOCKSIZE"))
                {
                    switch (row["LOCKSIZE"].ToString().Trim())
                    {
                        case "R":
                            row["LOCKSIZE"] = "R = Row";
                            break;
                        case "T":
                            row["LOCKSIZE"] = "T = Table";
                            break;
                    }
                }

                if (dt.Columns.Contains("ROW_FORMAT"))
                {
                    // ROW_FORMAT is compared as text after ToString and Trim, so a numeric column
                    // value must convert to "0", "1" or "2" to be described.
                    switch (row["ROW_FORMAT"].ToString().Trim())
                    {
                        case "0":
                            row["ROW_FORMAT"] = "O = Object does not physically exist on disk (for example, a view)";
                            break;

                        case "1":
                            row["ROW_FORMAT"] = "1 = Row format starting with DB2 Version 8";
                            break;

                        case "2":
                            row["ROW_FORMAT"] = "2 = Row format prior to DB2 Version 8";
                            break;
                    }
                }

                if (dt.Columns.Contains("COMPRESSION"))
                {
                    // COMPRESSION codes V, N, B and R each get their own explanation. Any other
                    // code, including an empty value, is kept.
                    switch (row["COMPRESSION"].ToString().Trim())
                    {
                        case "V":
                            row["COMPRESSION"] = "V = Value compression is activated, and a row format that supports compression is used";
                            break;
                        case "N":
                            row["COMPRESSION"] = "N = No compression. A row format that does not support compression is used";
                            break;
                        case "B":
                            row["COMPRESSION"] = "B = Both Value and Row compression are activated";
                            break;
                        case "R":
                            row["COMPRESSION"] = "R = Row compression is activated, and a row format that supports compression might be used";
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Describes Table statistics
        /// </summary>
        /// <param name="dt">DataTable with view descriptions.</param>
        public static void DescribeTablePropertiesZos(FastTable dt)
        {
            // The z/OS properties use TrlUtil code tables instead of switches. An empty STATUS
            // reads "Complete", an empty AUDITING "Audit None" and an empty CHECKFLAG "No".
            TrlUtil.TranslateColumn(dt, "TYPE", new string[,] { { "T", "Table" }, { "R", "Archive Table" }, { "A", "Alias" }, { "G", "Global Temporary Table" }, { "M", "MQ Table" }, { "V", "View" }, { "X", "Auxilary Table" }, { "H", "History Table" }, { "C", "Clone Table" } });
            TrlUtil.TranslateColumn(dt, "STATUS", new string[,] { { "I", "Incomplete" }, { "X", "Complete (with Primary Key)" }, { "", "Complete" }, { "R", "Error" } });
            TrlUtil.TranslateColumn(dt, "AUDITING", new string[,] { { "A", "Audit All" }, { "C", "Audit Change" }, { "", "Audit None" } });
            TrlUtil.TranslateColumn(dt, "ENCODING_SCHEME", new string[,] { { "E", "EBCDIC" }, { "A", "ASCII" }, { "M", "CCSID" }, { "U", "UNICODE" } });
            TrlUtil.TranslateColumn(dt, "CHECKFLAG", new string[,] { { "C", "Yes" }, { "", "No" } });
            TrlUtil.TranslateYesNoColumn(dt, "DATACAPTURE");
            TrlUtil.TranslateYesNoColumn(dt, "APPEND");
            TrlUtil.TranslateColumn(dt, "CONTROL", new string[,] { { "B", "Both row and column" }, { "C", "Column" }, { "R", "Row" }, { "", "No access control" } });

        }
        /// <summary>
        /// Describe columns from data dictionary.
        /// </summary>
        /// <param name="dt">DataTable with column descriptions.</param>
        public static void DescribeIndexColumnsZos(FastTable dt)
        {
            // UNIQUERULE codes C and R both display as "Unique Key", and an empty CLUSTERED is
            // shown as not applicable.
            TrlUtil.TranslateColumn(dt, "UNIQUERULE", new string[,] { { "D", "No" }, { "P", "Primary Index" }, { "U", "Unique " }, { "C", "Unique Key" }, { "R", "Unique Key" }, { "N", "Unique not NULL" }, { "G", "Unique ROWID" } });
            TrlUtil.TranslateColumn(dt, "ORDERING", new string[,] { { "A", "Ascending" }, { "D", "Descending" }, { "R", "Random" } });
            TrlUtil.TranslateColumn(dt, "CLUSTERED", new string[,] { { "Y", "Yes" }, { "N", "No" }, { "", "N/A " } });
            TrlUtil.TranslateYesNoColumn(dt, "CLUSTERING");
        }

        /// <summary>
        /// Init static variables 
        /// </summary>
        public static void Init()
        {
            // Init must run before any node from this class queries, because the static Sql fields
            // read by the factory methods are assigned only here. Each Add call pairs statement
            // text with a platform name and a version string, so one logical statement holds
            // variants for LUW ("DB2"), z/OS ("DB2ZOS") and successive server versions. The
            // {{DB2Quote(?)}} markers take schema, then table; the limited variants also take a
            // row count through {{Unquote(?)}}.
            CommonSql.SelectTableData.Add("select * from {{DB2Quote(?)}}.{{DB2Quote(?)}}", "DB2", "8.1");
            CommonSql.SelectTableDataLimited.Add("select * from {{DB2Quote(?)}}.{{DB2Quote(?)}} FETCH FIRST {{Unquote(?)}} ROWS ONLY WITH UR", "DB2", "8.1");
            CommonSql.SelectDistinctDataFromTableColumn.Add("SELECT DISTINCT({{DB2Quote(?)}}) FROM {{DB2Quote(?)}}.{{DB2Quote(?)}} FETCH FIRST {{Unquote(?)}} ROWS ONLY WITH UR", "DB2", "8.1");
            // The row count statement is registered only for "DB2". The three data statements
            // above it are registered again for "DB2ZOS" further down.
            CommonSql.TableRowCount.Add("SELECT COUNT(*) FROM {{DB2Quote(?)}}.{{DB2Quote(?)}}", "DB2", "8.1");

            // The first LUW column statement builds DATATYPE from the SYSCAT.DATATYPES type id. Id
            // 16 becomes DECIMAL(length, scale), or DECIMAL(length) when the scale is 0. The
            // listed ids show the bare type name, and the length-bearing ids append the length in
            // parentheses, so type name N with length 40 gives N(40). Any other type falls through
            // to the quoted "SCHEMA"."NAME" form. FOR_BIT_DATA is 'Y' only for ids 60, 56 and 52
            // with code page 0.
            CommonSql.DescribeTableColumns.Add(@"
      select 
        C.COLNAME,
        C.COLNO, 
        case 
          when T.TYPEID = 16 then
            case
              when C.SCALE > 0 then
                  'DECIMAL(' ||
                  SYSIBM.RTRIM(CHAR(C.LENGTH)) || ', ' ||
                  SYSIBM.RTRIM(CHAR(C.SCALE)) || ')'
              else
                  'DECIMAL(' || SYSIBM.RTRIM(CHAR(C.LENGTH)) || ')' 
            end
          when T.TYPEID in (8, 10, 20, 24, 28, 52, 84, 100, 104, 108) then C.TYPENAME
          when T.TYPEID = 128 then 'DATALINK'
          when T.TYPEID = 144 then 'XML'
          when T.TYPEID in (44, 60, 56, 76, 88, 92, 124) then 
              SYSIBM.rtrim(C.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(C.LENGTH)) || CHR(41)
          when T.TYPEID = 1 then  
              'REF(' || CHR(34) || SYSIBM.rtrim(C.TARGET_TYPESCHEMA) || CHR(34) ||'.'||
              CHR(34) || SYSIBM.rtrim(C.TARGET_TYPENAME) || CHR(34) || CHR(41)
          else
              CHR(34) || SYSIBM.rtrim(C.TYPESCHEMA) || CHR(34) || '.'
              || CHR(34) || SYSIBM.rtrim(C.TYPENAME) || CHR(34)
        end as DATATYPE,
        C.NULLS,
        C.DEFAULT,
        C.IDENTITY,
        C.GENERATED,
        case
          when T.TYPEID in (60, 56, 52) and C.CODEPAGE = 0 THEN 'Y'
          else 'N'
        end as FOR_BIT_DATA,
        case
          when (T.TYPEID=1) then
            CHR(34) || SYSIBM.rtrim(SCOPE_TABSCHEMA) || CHR(34) || '.' ||
            CHR(34) || SYSIBM.rtrim(SCOPE_TABNAME) || CHR(34)
          else NULL
        end as SCOPE,
        C.KEYSEQ,
        C.REMARKS,
        C.PARTKEYSEQ
      from
        syscat.columns C
      inner join
        syscat.datatypes T on (T.TYPESCHEMA, T.TYPENAME) = (C.TYPESCHEMA, C.TYPENAME)
      where
        C.tabname = ? and C.tabschema = ?  
      order by C.COLNO
      for fetch only with UR", "DB2", "8.1");

            // The 9.5 variant adds C.HIDDEN and two branches. Type id 4 shows a length of 8 as
            // (16) and a length of 16 as (34), and any other length leaves DATATYPE null because
            // that CASE has no ELSE. Type schemas beginning with SYS show the bare type name
            // instead of the quoted form.
            CommonSql.DescribeTableColumns.Add(@"
      select 
        C.COLNAME,
        C.COLNO, 
        case 
          when T.TYPEID = 16 then
            case
              when C.SCALE > 0 then
                  'DECIMAL(' ||
                  SYSIBM.RTRIM(CHAR(C.LENGTH)) || ', ' ||
                  SYSIBM.RTRIM(CHAR(C.SCALE)) || ')'
              else
                  'DECIMAL(' || SYSIBM.RTRIM(CHAR(C.LENGTH)) || ')' 
            end
          when T.TYPEID in (8, 10, 20, 24, 28, 52, 84, 100, 104, 108) then C.TYPENAME
          when T.TYPEID = 128 then 'DATALINK'
          when T.TYPEID = 144 then 'XML'
          when T.TYPEID in (44, 60, 56, 76, 88, 92, 124) then 
              SYSIBM.rtrim(C.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(C.LENGTH)) || CHR(41)
          when T.TYPEID = 1 then  
              'REF(' || CHR(34) || SYSIBM.rtrim(C.TARGET_TYPESCHEMA) || CHR(34) ||'.'||
              CHR(34) || SYSIBM.rtrim(C.TARGET_TYPENAME) || CHR(34) || CHR(41)
          when T.TYPEID = 4 then
            case
              when c.length = 8 then
                  sysibm.rtrim(C.TYPENAME) || '(16)'
              when c.length = 16 then
                  sysibm.rtrim(c.typename) || '(34)'
	          end 
          when length(C.TYPESCHEMA) >= 3 AND substr(C.TYPESCHEMA, 1, 3) = 'SYS' then 
            SYSIBM.rtrim(C.TYPENAME)
          else
              CHR(34) || SYSIBM.rtrim(C.TYPESCHEMA) || CHR(34) || '.'
              || CHR(34) || SYSIBM.rtrim(C.TYPENAME) || CHR(34)
        end as DATATYPE,
        C.NULLS,
        C.DEFAULT,
        C.IDENTITY,
        C.GENERATED,
        case
          when T.TYPEID in (60, 56, 52) and C.CODEPAGE = 0 THEN 'Y'
          else 'N'
        end as FOR_BIT_DATA,
        case
          when (T.TYPEID=1) then
            CHR(34) || SYSIBM.rtrim(SCOPE_TABSCHEMA) || CHR(34) || '.' ||
            CHR(34) || SYSIBM.rtrim(SCOPE_TABNAME) || CHR(34)
          else NULL
        end as SCOPE,
        C.KEYSEQ,
        C.REMARKS,
        C.PARTKEYSEQ,
        C.HIDDEN
      from
        syscat.columns C
      inner join
        syscat.datatypes T on (T.TYPESCHEMA, T.TYPENAME) = (C.TYPESCHEMA, C.TYPENAME)
      where
        C.tabname = ? and C.tabschema = ?  
      order by C.COLNO
      for fetch only with UR", "DB2", "9.5");

            // The 9.7 variant gives id 108 its own branch. A scale other than 6 is shown as
            // TIMESTAMP(scale), so scale 12 gives TIMESTAMP(12), while scale 6 keeps the plain
            // type name. The SYS prefix is tested with INSTR instead of LENGTH and SUBSTR.
            CommonSql.DescribeTableColumns.Add(@"
      select 
        C.COLNAME,
        C.COLNO, 
        case 
          when T.TYPEID = 16 then
            case
              when C.SCALE > 0 then
                  'DECIMAL(' ||
                  SYSIBM.RTRIM(CHAR(C.LENGTH)) || ', ' ||
                  SYSIBM.RTRIM(CHAR(C.SCALE)) || ')'
              else
                  'DECIMAL(' || SYSIBM.RTRIM(CHAR(C.LENGTH)) || ')' 
            end
          when T.TYPEID = 108 then
            case
              when (C.SCALE <> 6)then
                  'TIMESTAMP(' ||
                   SYSIBM.RTRIM(CHAR(C.SCALE)) || ')'
              else
                  C.TYPENAME 
            end
          when T.TYPEID in (8, 10, 20, 24, 28, 52, 84, 100, 104) then C.TYPENAME
          when T.TYPEID = 128 then 'DATALINK'
          when T.TYPEID = 144 then 'XML'
          when T.TYPEID in (44, 60, 56, 76, 88, 92, 124) then 
              SYSIBM.rtrim(C.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(C.LENGTH)) || CHR(41)
          when T.TYPEID = 1 then  
              'REF(' || CHR(34) || SYSIBM.rtrim(C.TARGET_TYPESCHEMA) || CHR(34) ||'.'||
              CHR(34) || SYSIBM.rtrim(C.TARGET_TYPENAME) || CHR(34) || CHR(41)
          when T.TYPEID = 4 then
            case
              when c.length = 8 then
                  sysibm.rtrim(C.TYPENAME) || '(16)'
              when c.length = 16 then
                  sysibm.rtrim(c.typename) || '(34)'
	          end 
          when INSTR(C.TYPESCHEMA, 'SYS') = 1 then
            SYSIBM.rtrim(C.TYPENAME)
          else
              CHR(34) || SYSIBM.rtrim(C.TYPESCHEMA) || CHR(34) || '.'
              || CHR(34) || SYSIBM.rtrim(C.TYPENAME) || CHR(34)
        end as DATATYPE,
        C.NULLS,
        C.DEFAULT,
        C.IDENTITY,
        C.GENERATED,
        case
          when T.TYPEID in (60, 56, 52) and C.CODEPAGE = 0 THEN 'Y'
          else 'N'
        end as FOR_BIT_DATA,
        case
          when (T.TYPEID=1) then
            CHR(34) || SYSIBM.rtrim(SCOPE_TABSCHEMA) || CHR(34) || '.' ||
            CHR(34) || SYSIBM.rtrim(SCOPE_TABNAME) || CHR(34)
          else NULL
        end as SCOPE,
        C.KEYSEQ,
        C.REMARKS,
        C.PARTKEYSEQ,
        C.HIDDEN
      from
        syscat.columns C
      inner join
        syscat.datatypes T on (T.TYPESCHEMA, T.TYPENAME) = (C.TYPESCHEMA, C.TYPENAME)
      where
        C.tabname = ? and C.tabschema = ?  
      order by C.COLNO
      for fetch only with UR", "DB2", "9.7");

            // The 10.0 variant left-joins SYSIBM.SYSCOLUMNS and divides the length of the listed
            // ids by scl.SCALE when it is not 0: length 40 with scale 4 shows (10). A missing
            // SYSCOLUMNS row leaves scl.SCALE null, so that branch yields null. PERIOD is 'B' for
            // the BUSINESS_TIME begin column and 'C' for its end column, via a left join to
            // SYSCAT.PERIODS.
            CommonSql.DescribeTableColumns.Add(@"
      select 
        C.COLNAME,
        C.COLNO, 
        case 
          when T.TYPEID = 16 then
            case
              when C.SCALE > 0 then
                  'DECIMAL(' ||
                  SYSIBM.RTRIM(CHAR(C.LENGTH)) || ', ' ||
                  SYSIBM.RTRIM(CHAR(C.SCALE)) || ')'
              else
                  'DECIMAL(' || SYSIBM.RTRIM(CHAR(C.LENGTH)) || ')' 
            end
          when T.TYPEID = 108 then
            case
              when (C.SCALE <> 6)then
                  'TIMESTAMP(' ||
                   SYSIBM.RTRIM(CHAR(C.SCALE)) || ')'
              else
                  C.TYPENAME 
            end
          when T.TYPEID in (8, 10, 20, 24, 28, 84, 100, 104) then C.TYPENAME
          when T.TYPEID = 128 then 'DATALINK'
          when T.TYPEID = 144 then 'XML'
          when T.TYPEID in (44, 52, 56, 60, 76, 88, 92) then
            case 
              when scl.SCALE = 0 then
                SYSIBM.rtrim(C.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(C.LENGTH)) || CHR(41)
              else
                SYSIBM.rtrim(C.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(C.LENGTH / scl.SCALE)) || CHR(41)
            end
          when T.TYPEID = 124 then
            SYSIBM.rtrim(C.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(C.LENGTH)) || CHR(41)
          when T.TYPEID = 1 then  
              'REF(' || CHR(34) || SYSIBM.rtrim(C.TARGET_TYPESCHEMA) || CHR(34) ||'.'||
              CHR(34) || SYSIBM.rtrim(C.TARGET_TYPENAME) || CHR(34) || CHR(41)
          when T.TYPEID = 4 then
            case
              when c.length = 8 then
                  sysibm.rtrim(C.TYPENAME) || '(16)'
              when c.length = 16 then
                  sysibm.rtrim(c.typename) || '(34)'
	          end 
          when INSTR(C.TYPESCHEMA, 'SYS') = 1 then
            SYSIBM.rtrim(C.TYPENAME)
          else
              CHR(34) || SYSIBM.rtrim(C.TYPESCHEMA) || CHR(34) || '.'
              || CHR(34) || SYSIBM.rtrim(C.TYPENAME) || CHR(34)
        end as DATATYPE,
        C.NULLS,
        C.DEFAULT,
        C.IDENTITY,
        C.GENERATED,
        case
          when T.TYPEID in (60, 56, 52) and C.CODEPAGE = 0 THEN 'Y'
          else 'N'
        end as FOR_BIT_DATA,
        case
          when (T.TYPEID=1) then
            CHR(34) || SYSIBM.rtrim(SCOPE_TABSCHEMA) || CHR(34) || '.' ||
            CHR(34) || SYSIBM.rtrim(SCOPE_TABNAME) || CHR(34)
          else NULL
        end as SCOPE,
        C.KEYSEQ,
        C.REMARKS,
        C.PARTKEYSEQ,
        case
          when (P.BEGINCOLNAME = C.COLNAME) then 'B'
          when (P.ENDCOLNAME = C.COLNAME) then 'C'
          else ''
        end as PERIOD,
        C.HIDDEN
      from
        syscat.columns C
      inner join
        syscat.datatypes T on (T.TYPESCHEMA, T.TYPENAME) = (C.TYPESCHEMA, C.TYPENAME)
      left outer join syscat.periods P on (P.PERIODNAME, P.TABSCHEMA, P.TABNAME) = ('BUSINESS_TIME', C.TABSCHEMA, C.TABNAME) 
        and (P.BEGINCOLNAME = C.COLNAME or P.ENDCOLNAME = C.COLNAME)
      left outer join SYSIBM.SYSCOLUMNS scl on C.TABNAME = scl.TBNAME and scl.TBCREATOR = C.TABSCHEMA and C.COLNAME = scl.NAME
      where
        C.tabname = ? and C.tabschema = ?  
      order by C.COLNO
      for fetch only with UR", "DB2", "10.0");

            // The LUW constraint statements spell out ENFORCED, CHECKEXISTINGDATA and
            // ENABLEQUERYOPT in SQL but leave TYPE as a code for TableConstraintsQueryDone. Codes
            // outside the listed cases become null.
            CommonSql.DescribeTableConstraints.Add(@"
select ConstName, Definer,  
       Type, 
       (case (Enforced) 
          when 'Y' then 'Yes' 
          when 'N' then 'No' end) 
       as Enforced, 
       (case (CheckExistingData) 
          when 'D' then 'Defer' 
          when 'I' then 'Immediate' 
          when 'N' then 'Never' end) 
       as CheckExistingData, 
       (case (EnableQueryOpt) 
          when 'Y' then 'Yes' 
          when 'N' then 'No' end) 
       as EnableQueryOpt, 
       Remarks, 
       sysibm.rtrim(TabName)TabName, 
       sysibm.rtrim(TabSchema)TabSchema 
  from SysCat.TabConst 
 where TabName = ? and TabSchema = ? 
   for fetch only with UR", "DB2", "8.1");

            // The 10.0 variant adds TRUSTED, where N reads No and any other value, including null,
            // reads Yes.
            CommonSql.DescribeTableConstraints.Add(@"
select ConstName, Definer,  
       Type, 
       (case (Enforced) 
          when 'Y' then 'Yes' 
          when 'N' then 'No' end) 
       as Enforced, 
       (case (Trusted) 
          when 'N' then 'No' 
          else 'Yes' end) 
       as Trusted, 
       (case (CheckExistingData) 
          when 'D' then 'Defer' 
          when 'I' then 'Immediate' 
          when 'N' then 'Never' end) 
       as CheckExistingData, 
       (case (EnableQueryOpt) 
          when 'Y' then 'Yes' 
          when 'N' then 'No' end) 
       as EnableQueryOpt, 
       Remarks, 
       sysibm.rtrim(TabName)TabName, 
       sysibm.rtrim(TabSchema)TabSchema 
  from SysCat.TabConst 
 where TabName = ? and TabSchema = ? 
   for fetch only with UR", "DB2", "10.0");

            // The LUW index statements translate UNIQUERULE in SQL. IndSchema is right-trimmed so
            // it can be reused as a query argument.
            CommonSql.DescribeTableIndexes.Add(@"
select IndName, sysibm.rtrim(IndSchema)IndSchema, ColNames, 
       (case (UniqueRule) 
          when 'P' then 'Primary Index' 
          when 'U' then 'Unique' 
          when 'D' then 'Duplicates Allowed' end) 
       as UniqueRule, 
       IndexType, 
       Remarks  
  from SysCat.Indexes 
 where TabName = ? and TabSchema = ? 
   for fetch only  with UR", "DB2", "8.1");

            // The 9.7 variant adds COMPRESSION. Otherwise it matches the 8.1 statement column for
            // column.
            CommonSql.DescribeTableIndexes.Add(@"
select IndName, sysibm.rtrim(IndSchema)IndSchema, ColNames, 
       (case (UniqueRule) 
          when 'P' then 'Primary Index' 
          when 'U' then 'Unique' 
          when 'D' then 'Duplicates Allowed' end) 
       as UniqueRule, 
       IndexType, 
       Remarks,
       Compression
  from SysCat.Indexes 
 where TabName = ? and TabSchema = ? 
   for fetch only  with UR", "DB2", "9.7");

            // The 10.0 variant returns an empty COLNAMES. TableIndexesQueryDone fills that column
            // from SYSCAT.INDEXCOLUSE for V10 and later.
            CommonSql.DescribeTableIndexes.Add(@"
select IndName, sysibm.rtrim(IndSchema)IndSchema, '' as ColNames, 
       (case (UniqueRule) 
          when 'P' then 'Primary Index' 
          when 'U' then 'Unique' 
          when 'D' then 'Duplicates Allowed' end) 
       as UniqueRule, 
       IndexType, 
       Remarks,
       Compression
  from SysCat.Indexes 
 where TabName = ? and TabSchema = ? 
   for fetch only  with UR", "DB2", "10.0");

            // The LUW trigger statement also selects the trigger body as TEXT, which the triggers
            // handler hides.
            CommonSql.DescribeTableTriggers.Add(@"
select TrigName, sysibm.rtrim(TrigSchema)TrigSchema, 
       TrigTime, TrigEvent, 
       Granularity, Valid, 
       Definer, Remarks, Text 
  from Syscat.Triggers 
 where TabName = ? and TabSchema = ? 
   for fetch only with UR", "DB2", "8.1");

            // TruncateTable keeps a {0} placeholder for the table name. LUW empties the table with
            // ALTER TABLE ... ACTIVATE NOT LOGGED INITIALLY WITH EMPTY TABLE, and z/OS 9.0 uses
            // TRUNCATE TABLE ... REUSE STORAGE IGNORE DELETE TRIGGERS.
            CommonSql.TruncateTable.Add("alter table {0} activate not logged initially with empty table ", "DB2", "7.0");
            CommonSql.TruncateTable.Add("truncate table {0} reuse storage ignore delete triggers ", "DB2ZOS", "9.0");

            // Views are the SYSCAT.TABDEP rows whose base name and base schema match this table
            // and whose DType is 'V'. The markers take name, then schema, as CreateShowTrl binds
            // them.
            sqlTableViews = new Sql(typeof(TableTrl), "ShowTableViews",
                                     "Show Table Views",
                                     @"select TabName, sysibm.rtrim(TabSchema)TabSchema,  
             (case (DType) 
                when 'S' then 'MQ Table' 
                    when 'V' then 'View' 
                when 'W' then 'Typed View' 
                 end) as DType, 
             Definer, TabAuth 
        from Syscat.TabDep 
       where BName = ? and BSchema = ? 
        and DType = 'V'
       for fetch only with UR",
                                     "DB2",
                                     "8.1"
                );

            // Aliases are the SYSCAT.TABLES rows of type 'A' whose base table name and schema
            // match this table.
            sqlTableAliases = new Sql(typeof(TableTrl), "ShowTableAliases",
                                     "Show Table Aliases",
                                     "select TabName, TabSchema,  Definer, Create_Time, Remarks from syscat.Tables where Type = 'A' and Base_TabName = ? and Base_TabSchema = ? for fetch only with UR",
                                     "DB2",
                                     "8.1"
                );

            // The statistics statement renames Create_Time and Stats_Time to CREATED and
            // LAST_STATISTICS, the names the statistics handler captions. It reads one
            // SYSCAT.TABLES row keyed by name and then schema.
            sqlTableStats = new Sql(typeof(TableTrl), "ShowTableStatistics",
                                "Show Table Statistics",
                                @"
select TabName, 
       TabSchema,   
       Definer,   
       Type,    
       DropRule,   
       Base_TabName,   
       Base_TabSchema,   
       RowTypeSchema,   
       RowTypeName,   
       Create_Time as Created, 
       Stats_Time as Last_Statistics,   
       TableID,  
       TBSpaceID,  
       Card,   
       NPages,   
       FPages,   
       Overflow,  
       TbSpace,   
       Index_TBSpace, 
       Long_TBSpace,   
       Parents,   
       Children,   
       SelfRefs,   
       KeyIndexID,
       DataCapture,  
       Const_Checked,   
       PMap_ID,   
       Partition_Mode,   
       Log_Attribute,  
       PCTFree,  
       Append_Mode,  
       Refresh,  
       Refresh_Time,  
       LockSize,  
       Volatile,  
       Row_Format,  
       Property,  
       Statistics_Profile,  
       Compression,  
       Clustered,  
       Active_Blocks,  
       Remarks  
  from SysCat.Tables where TabName = ? and TabSchema = ? 
   for fetch only with UR",
                                     "DB2",
                                     "8.1"
                                     );

            // The 9.1 variant adds AVGCOMPRESSEDROWSIZE, AVGROWCOMPRESSIONRATIO and
            // PCTROWSCOMPRESSED, which the statistics handler captions as compression measures.
            sqlTableStats.Add(@"
select TabName, 
       TabSchema,   
       Definer,   
       Type,    
       DropRule,   
       Base_TabName,   
       Base_TabSchema,   
       RowTypeSchema,   
       RowTypeName,   
       Create_Time as Created, 
       Stats_Time as Last_Statistics,   
       TableID,  
       TBSpaceID,  
       Card,   
       NPages,   
       FPages,   
       Overflow,  
       TbSpace,   
       Index_TBSpace, 
       Long_TBSpace,   
       Parents,   
       Children,   
       SelfRefs,   
       KeyIndexID,
       DataCapture,  
       Const_Checked,   
       PMap_ID,   
       Partition_Mode,   
       Log_Attribute,  
       PCTFree,  
       Append_Mode,  
       Refresh,  
       Refresh_Time,  
       LockSize,  
       Volatile,  
       Row_Format,  
       Property,  
       Statistics_Profile,  
       Compression,  
       AVGCOMPRESSEDROWSIZE,
       AVGROWCOMPRESSIONRATIO,
       PCTROWSCOMPRESSED,
       Clustered,  
       Active_Blocks,  
       Remarks  
  from SysCat.Tables where TabName = ? and TabSchema = ? 
   for fetch only with UR",
                                     "DB2",
                                     "9.1"
                                     );

            // The comment statement is also exposed through SqlTableComment. The Comment property
            // reads the single Remarks value it returns.
            sqlTableComment = new Sql(typeof(TableTrl), "GetComment",
                                     "Get table comment",
                                     "select Remarks from syscat.Tables where TabName = ? and TabSchema = ? for fetch only with UR",
                                     "DB2",
                                     "8.1"
                );

            // Every LUW properties variant returns 0 as MaxRowSize as a slot for the handler to
            // fill. Each also splits Const_Checked by its first two characters into FKChecked and
            // CheckChecked.
            sqlTableProperties = new Sql(typeof(TableTrl), "ShowTableProperties",
                                                          "Show Table Properties",
                                                          @"select TabName, TabSchema, Definer, 
                 TBSpace, 
                 Index_TBSpace, 
                 Long_TBSpace, 
                 0 as MaxRowSize,
                 Type, 
                 Status,
                 Access_Mode,
                 ColCount,
                 KeyColumns, 
                 KeyUnique,  
                 CheckCount,
                 substr (Const_Checked, 1, 1) as FKChecked, 
                 substr (Const_Checked, 2, 1) as CheckChecked,
                 Create_Time, 
                 Stats_Time, 
                 Remarks 
            from syscat.Tables  
           where TabName = ? and TabSchema = ? for fetch only with UR",
            "DB2",
                                     "8.1"
                );

            // From 9.0, AVAILABLE summarizes the SYSPROC.ADMIN_GET_TAB_INFO rows.
            // COUNT(NULLIF(Available,'Y')) counts rows not marked Y: all of them gives No, none
            // gives Yes, and anything in between gives Partially. For example, 4 rows with one
            // unavailable gives Partially.
            sqlTableProperties.Add(@"select TabName, TabSchema, Definer, 
                 TBSpace, 
                 Index_TBSpace, 
                 Long_TBSpace,  
                 AvgRowSize,
                 0 as MaxRowSize,
                 Type, 
                (SELECT
                  CASE WHEN COUNT(NULLIF(Available,'Y')) = COUNT(1) THEN 'No'
                    ELSE CASE WHEN COUNT(NULLIF(Available,'Y')) = 0 THEN 'Yes'
                      ELSE 'Partially' END
                   END AS Available
                FROM TABLE (SYSPROC.ADMIN_GET_TAB_INFO(tab.TabSchema, tab.TabName)) T),
                 Status,
                 Access_Mode,
                 ColCount,
                 KeyColumns, 
                 KeyUnique,  
                 CheckCount,
                 substr (Const_Checked, 1, 1) as FKChecked, 
                 substr (Const_Checked, 2, 1) as CheckChecked,
                 Create_Time, 
                 Stats_Time,
                 Remarks 
            from syscat.Tables tab
           where TabName = ? and TabSchema = ? for fetch only with UR",
                            "DB2",
                                     "9.0"
                );
            // The 10.0 variant adds the trimmed access CONTROL code and VERSIONINGHISTORY.
            // VERSIONINGHISTORY is Yes when a SYSCAT.PERIODS row names this table as its history
            // table, and No otherwise.
            sqlTableProperties.Add(@"select tab.TabName, tab.TabSchema, tab.Definer, 
                 tab.TBSpace, 
                 tab.Index_TBSpace, 
                 tab.Long_TBSpace,  
                 tab.AvgRowSize,
                 0 as MaxRowSize,
                 tab.Type, 
                (SELECT
                  CASE WHEN COUNT(NULLIF(Available,'Y')) = COUNT(1) THEN 'No'
                    ELSE CASE WHEN COUNT(NULLIF(Available,'Y')) = 0 THEN 'Yes'
                      ELSE 'Partially' END
                   END AS Available
                FROM TABLE (SYSPROC.ADMIN_GET_TAB_INFO(tab.tabschema, tab.tabname)) T),
                 tab.Status,
                 tab.Access_Mode,
                 sysibm.rtrim(tab.control) as control,
                 case 
                  when p.periodname is not null then 'Yes'
                  else 'No'
                 end as versioninghistory,
                 tab.ColCount,
                 tab.KeyColumns, 
                 tab.KeyUnique,  
                 tab.CheckCount,
                 substr (tab.Const_Checked, 1, 1) as FKChecked, 
                 substr (tab.Const_Checked, 2, 1) as CheckChecked,
                 tab.Create_Time, 
                 tab.Stats_Time,
                 tab.Remarks 
            from syscat.Tables tab
            left join syscat.periods p on
              p.historytabschema = tab.tabschema
              and p.HISTORYTABNAME = tab.tabname
           where tab.TabName = ? and tab.TabSchema = ? 
           for fetch only with UR",
                                     "DB2",
                                     "10.0"
                );

            // The 10.5 variant adds TABLEORG, shown as COLUMN for organization code 'C' and as ROW
            // for any other value.
            sqlTableProperties.Add(@"select tab.TabName, tab.TabSchema, tab.Definer, 
                 tab.TBSpace, 
                 tab.Index_TBSpace, 
                 tab.Long_TBSpace,  
                 tab.AvgRowSize,
                 0 as MaxRowSize,
                 tab.Type, 
                (SELECT
                  CASE WHEN COUNT(NULLIF(Available,'Y')) = COUNT(1) THEN 'No'
                    ELSE CASE WHEN COUNT(NULLIF(Available,'Y')) = 0 THEN 'Yes'
                      ELSE 'Partially' END
                   END AS Available
                FROM TABLE (SYSPROC.ADMIN_GET_TAB_INFO(tab.tabschema, tab.tabname)) T),
                 tab.Status,
                 tab.Access_Mode,
                 sysibm.rtrim(tab.control) as control,
                 case 
                  when p.periodname is not null then 'Yes'
                  else 'No'
                 end as versioninghistory,
                 tab.ColCount,
                 tab.KeyColumns, 
                 tab.KeyUnique,  
                 tab.CheckCount,
                 substr (tab.Const_Checked, 1, 1) as FKChecked, 
                 substr (tab.Const_Checked, 2, 1) as CheckChecked,
                 tab.Create_Time, 
                 tab.Stats_Time,
                 case
                  when tab.TableOrg = 'C' then 'COLUMN'
                  else 'ROW'
                 end as TableOrg,
                 tab.Remarks 
            from syscat.Tables tab
            left join syscat.periods p on
              p.historytabschema = tab.tabschema
              and p.HISTORYTABNAME = tab.tabname
           where tab.TabName = ? and tab.TabSchema = ? 
           for fetch only with UR",
                                     "DB2",
                                     "10.5"
                );

            // The LUW grants statement binds its two markers once, in the Parameters common table,
            // so both union branches reuse them and only name and schema are passed. Grantees
            // found only in SYSCAT.COLAUTH get N for every privilege. UNION also drops rows that
            // come out identical from both sources.
            sqlTablePrivileges = new Sql(typeof(TableTrl), "ShowTableAuth",
                                      "Show Table Auth",
                                      "With Parameters (Name, Schema) as (Select cast(? as varchar(128)), cast(? as varchar(128)) from SYSIBM.SYSDUMMY1) Select Grantee, GranteeType as Type, Grantor, SelectAuth as Select, InsertAuth as Insert, UpdateAuth as Update, DeleteAuth as Delete, ALTERAUTH as Alter, ControlAuth as Control, RefAuth as Reference, IndexAuth as Index From syscat.TabAuth where (TabName, TabSchema) in (Select * from Parameters) Union Select Grantee, GranteeType as Type, Grantor, 'N' as Select, 'N' as Insert, 'N' as Update, 'N' as Delete, 'N' as Alter, 'N' as Control, 'N' as Reference, 'N' as Index From syscat.ColAuth where (TabName, TabSchema) in (Select * from Parameters) ORDER BY Grantee, Type, Grantor For fetch only with UR",
                                      "DB2",
                                      "8.1"
                );



            // The periods statement has only a 10.0 variant, which matches the V10 check that adds
            // the periods node. Rows are ordered by period type.
            sqlTablePeriods = new Sql(typeof(TableTrl), "ShowTablePeriods",
                                      "Show Table Periods",
                                      @"
select PERIODNAME, PERIODTYPE, BEGINCOLNAME, ENDCOLNAME, HISTORYTABSCHEMA, HISTORYTABNAME
from syscat.periods
where TABNAME = ? and TABSCHEMA = ?
order by periodtype
for fetch only with UR",
                                      "DB2",
                                      "10.0"
                );

            // The locks statement has a single marker, the first argument of MON_GET_LOCKS.
            // CreateShowTrlLocks fills it with a tagged string that carries the table name and
            // schema.
            sqlTableLocks = new Sql(typeof(TableTrl), "ShowTableLocks",
                                      "Show Table Locks",
                                      @"SELECT APPLICATION_HANDLE, MEMBER, LOCK_OBJECT_TYPE ,LOCK_MODE, LOCK_STATUS, LOCK_COUNT, LOCK_HOLD_COUNT, TBSP_ID, TAB_FILE_ID
    FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, TABLE (MON_GET_LOCKS(?, -2)) 
   ORDER BY APPLICATION_HANDLE, MEMBER 
     FOR FETCH ONLY WITH UR",
                                      "DB2",
                                      "9.7"
                );
            // Only this statement and sqlLimitKey are guarded against re-creation, so a second
            // Init keeps their existing objects while the others are built again. Its markers take
            // schema, then table name, unlike most statements here. It returns only tables with a
            // data partition expression, ordered by partition sequence.
            if (sqlPartitioningKeyValues == null)
            {
                sqlPartitioningKeyValues = new Sql(typeof(TableTrl), "TablePartitioningKeyValues", "Show Table partitioning key values",
                    @"SELECT dp.datapartitionname, dp.lowvalue,sysibm.smallint(CASE WHEN dp.lowinclusive = 'Y' THEN 1 ELSE 0 END) AS lowinclusive,  dp.highvalue, sysibm.smallint(CASE WHEN dp.highinclusive = 'Y' THEN 1 ELSE 0 END) AS highinclusive, ts.tbspace, its.tbspace AS index_tbspace FROM syscat.datapartitions dp INNER JOIN syscat.tables t on dp.tabschema = t.tabschema and dp.tabname = t.tabname INNER JOIN syscat.tablespaces ts ON ts.tbspaceid = dp.tbspaceid INNER JOIN syscat.tablespaces its ON its.tbspaceid = dp.index_tbspaceid LEFT OUTER JOIN syscat.tablespaces ts_long ON dp.long_tbspaceid <> dp.tbspaceid AND ts_long.tbspaceid = dp.long_tbspaceid WHERE EXISTS (SELECT 1 FROM syscat.datapartitionexpression dpe WHERE dpe.tabschema = dp.tabschema AND dpe.tabname = dp.tabname) AND (dp.tabschema = ? AND dp.tabname = ?) ORDER BY dp.seqno FOR READ ONLY WITH UR",
                    "DB2",
                    "8.1"
                    );
            }
            #region ZOS Specifics

            // The z/OS column statements build DATATYPE from COLTYPE, LENGTH, SCALE and, for the
            // LOB types, LENGTH2. DEFAULT is reduced to N or Y, and the readable default or
            // generation clause goes into VALUE; for example, DEFAULT 'I' gives 'IDENTITY
            // GENERATED ALWAYS'. Most COLTYPE literals are padded to eight characters to match the
            // stored value.
            CommonSql.DescribeTableColumns.Add(@"select
       name,
       colno,
       case
             when coltype = 'CHAR    ' then 'CHAR(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'VARCHAR ' then 'VARCHAR(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'LONGVAR ' then 'LONG VARCHAR'
             when coltype = 'DECIMAL ' then 'DECIMAL(' || SYSIBM.rtrim(char(length)) || ', ' || SYSIBM.rtrim(char(scale)) || ')'
             when coltype = 'GRAPHIC ' then 'GRAPHIC(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'VARG    ' then 'VARGRAPHIC(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'LONGVARG' then 'LONG VARGRAPHIC' 
             when coltype = 'TIMESTMP' then 'TIMESTAMP' 
             when coltype = 'BLOB    ' then 'BLOB(' || SYSIBM.rtrim(char(length2)) || ')'
             when coltype = 'CLOB    ' then 'CLOB(' || SYSIBM.rtrim(char(length2)) || ')' 
             when coltype = 'DBCLOB  ' then 'DBCLOB(' || SYSIBM.rtrim(char(length2)) || ')'
             when coltype = 'DISTINCT' then '""' || SYSIBM.rtrim(TYPESCHEMA) || '"".""' || SYSIBM.rtrim(TYPENAME) || '""'              
             when coltype = 'FLOAT   ' and length = 4 then 'REAL'
             when coltype = 'FLOAT   ' and length = 8 then 'DOUBLE'
             when coltype = 'VARBIN' then 'VARBINARY(' || sysibm.rtrim(char(length)) || ')'
             when coltype = 'BINARY' then 'BINARY(' || sysibm.rtrim(char(length)) || ')'
             else coltype 
       end as datatype,
       case 
             when nulls = 'N' then 'NOT NULL'
             else ''
       end as Nulls,
       case
             when default = 'N' then 'N'
             else 'Y'
       end as default,
       case
             when default = 'Y' and nulls = 'Y' then 'NULL'
             when default = 'I' then 'IDENTITY GENERATED ALWAYS'
             when default = 'J' then 'IDENTITY GENERATED BY DEFAULT'
             when default = 'A' then 'ROWID GENERATED ALWAYS'
             when default = 'D' then 'ROWID GENERATED BY DEFAULT'
             when default = 'E' then 'GENERATED ALWAYS FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP'
             when default = 'F' then 'GENERATED BY DEFAULT FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP'
             else defaultvalue
       end as value,
       hidden,
       updates,
       length2,
       label,
       keyseq,
       remarks
from
       sysibm.syscolumns
where
       tbname = ? and tbcreator = ?
order by
       tbcreator,
       tbname,
       colno
for fetch only with ur",
                      "DB2ZOS",
                      "8.1"
                      );
            // The 9.0 variant adds PARTKEY_COLSEQ, which the z/OS branch of TableColumnsQueryDone
            // captions.
            CommonSql.DescribeTableColumns.Add(@"select
       name,
       colno,
       case
             when coltype = 'CHAR    ' then 'CHAR(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'VARCHAR ' then 'VARCHAR(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'LONGVAR ' then 'LONG VARCHAR'
             when coltype = 'DECIMAL ' then 'DECIMAL(' || SYSIBM.rtrim(char(length)) || ', ' || SYSIBM.rtrim(char(scale)) || ')'
             when coltype = 'GRAPHIC ' then 'GRAPHIC(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'VARG    ' then 'VARGRAPHIC(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'LONGVARG' then 'LONG VARGRAPHIC' 
             when coltype = 'TIMESTMP' then 'TIMESTAMP' 
             when coltype = 'BLOB    ' then 'BLOB(' || SYSIBM.rtrim(char(length2)) || ')'
             when coltype = 'CLOB    ' then 'CLOB(' || SYSIBM.rtrim(char(length2)) || ')' 
             when coltype = 'DBCLOB  ' then 'DBCLOB(' || SYSIBM.rtrim(char(length2)) || ')'
             when coltype = 'DISTINCT' then '""' || SYSIBM.rtrim(TYPESCHEMA) || '"".""' || SYSIBM.rtrim(TYPENAME) || '""'              
             when coltype = 'FLOAT   ' and length = 4 then 'REAL'
             when coltype = 'FLOAT   ' and length = 8 then 'DOUBLE'
             when coltype = 'VARBIN' then 'VARBINARY(' || sysibm.rtrim(char(length)) || ')'
             when coltype = 'BINARY' then 'BINARY(' || sysibm.rtrim(char(length)) || ')'
             else coltype 
       end as datatype,
       case 
             when nulls = 'N' then 'NOT NULL'
             else ''
       end as Nulls,
       case
             when default = 'N' then 'N'
             else 'Y'
       end as default,
       case
             when default = 'Y' and nulls = 'Y' then 'NULL'
             when default = 'I' then 'IDENTITY GENERATED ALWAYS'
             when default = 'J' then 'IDENTITY GENERATED BY DEFAULT'
             when default = 'A' then 'ROWID GENERATED ALWAYS'
             when default = 'D' then 'ROWID GENERATED BY DEFAULT'
             when default = 'E' then 'GENERATED ALWAYS FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP'
             when default = 'F' then 'GENERATED BY DEFAULT FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP'
             else defaultvalue
       end as value,
       hidden,
       updates,
       length2,
       label,
       keyseq,
       partkey_colseq,
       remarks
from
       sysibm.syscolumns
where
       tbname = ? and tbcreator = ?
order by
       tbcreator,
       tbname,
       colno
for fetch only with ur",
                      "DB2ZOS",
                      "9.0"
                      );
            // The 10.0 variant adds PERIOD, which TableColumnsQueryDone hides.
            CommonSql.DescribeTableColumns.Add(@"select
       name,
       colno,
       case
             when coltype = 'CHAR    ' then 'CHAR(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'VARCHAR ' then 'VARCHAR(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'LONGVAR ' then 'LONG VARCHAR'
             when coltype = 'DECIMAL ' then 'DECIMAL(' || SYSIBM.rtrim(char(length)) || ', ' || SYSIBM.rtrim(char(scale)) || ')'
             when coltype = 'GRAPHIC ' then 'GRAPHIC(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'VARG    ' then 'VARGRAPHIC(' || SYSIBM.rtrim(char(length)) || ')'
             when coltype = 'LONGVARG' then 'LONG VARGRAPHIC' 
             when coltype = 'TIMESTMP' then 'TIMESTAMP' 
             when coltype = 'BLOB    ' then 'BLOB(' || SYSIBM.rtrim(char(length2)) || ')'
             when coltype = 'CLOB    ' then 'CLOB(' || SYSIBM.rtrim(char(length2)) || ')' 
             when coltype = 'DBCLOB  ' then 'DBCLOB(' || SYSIBM.rtrim(char(length2)) || ')'
             when coltype = 'DISTINCT' then '""' || SYSIBM.rtrim(TYPESCHEMA) || '"".""' || SYSIBM.rtrim(TYPENAME) || '""'              
             when coltype = 'FLOAT   ' and length = 4 then 'REAL'
             when coltype = 'FLOAT   ' and length = 8 then 'DOUBLE'
             when coltype = 'VARBIN' then 'VARBINARY(' || sysibm.rtrim(char(length)) || ')'
             when coltype = 'BINARY' then 'BINARY(' || sysibm.rtrim(char(length)) || ')'
             else coltype 
       end as datatype,
       case 
             when nulls = 'N' then 'NOT NULL'
             else ''
       end as Nulls,
       case
             when default = 'N' then 'N'
             else 'Y'
       end as default,
       case
             when default = 'Y' and nulls = 'Y' then 'NULL'
             when default = 'I' then 'IDENTITY GENERATED ALWAYS'
             when default = 'J' then 'IDENTITY GENERATED BY DEFAULT'
             when default = 'A' then 'ROWID GENERATED ALWAYS'
             when default = 'D' then 'ROWID GENERATED BY DEFAULT'
             when default = 'E' then 'GENERATED ALWAYS FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP'
             when default = 'F' then 'GENERATED BY DEFAULT FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP'
             else defaultvalue
       end as value,
       hidden,
       updates,
       length2,
       label,
       keyseq,
       partkey_colseq,
       period,
       remarks
from
       sysibm.syscolumns
where
       tbname = ? and tbcreator = ?
order by
       tbcreator,
       tbname,
       colno
for fetch only with ur",
                      "DB2ZOS",
                      "10.0"
                      );
            // The 11.1 variant also turns DEFAULT codes 'a', 'b' and 'd' into GENERATED AS
            // (expression) using DEFAULTVALUE. The comparisons are case-sensitive, so these
            // lowercase codes do not collide with the uppercase codes above.
            CommonSql.DescribeTableColumns.Add(@"SELECT
  name,
  colno,
  CASE
    WHEN coltype = 'CHAR    '
    THEN
      'CHAR(' || SYSIBM.rtrim(char(length)) || ')'
    WHEN coltype = 'VARCHAR '
    THEN
      'VARCHAR(' || SYSIBM.rtrim(char(length)) || ')'
    WHEN coltype = 'LONGVAR '
    THEN
      'LONG VARCHAR'
    WHEN coltype = 'DECIMAL '
    THEN
         'DECIMAL('
      || SYSIBM.rtrim(char(length))
      || ', '
      || SYSIBM.rtrim(char(scale))
      || ')'
    WHEN coltype = 'GRAPHIC '
    THEN
      'GRAPHIC(' || SYSIBM.rtrim(char(length)) || ')'
    WHEN coltype = 'VARG    '
    THEN
      'VARGRAPHIC(' || SYSIBM.rtrim(char(length)) || ')'
    WHEN coltype = 'LONGVARG'
    THEN
      'LONG VARGRAPHIC'
    WHEN coltype = 'TIMESTMP'
    THEN
      'TIMESTAMP'
    WHEN coltype = 'BLOB    '
    THEN
      'BLOB(' || SYSIBM.rtrim(char(length2)) || ')'
    WHEN coltype = 'CLOB    '
    THEN
      'CLOB(' || SYSIBM.rtrim(char(length2)) || ')'
    WHEN coltype = 'DBCLOB  '
    THEN
      'DBCLOB(' || SYSIBM.rtrim(char(length2)) || ')'
    WHEN coltype = 'DISTINCT'
    THEN
         '""'
      || SYSIBM.rtrim(TYPESCHEMA)
      || '"".""'
      || SYSIBM.rtrim(TYPENAME)
      || '""'
    WHEN coltype = 'FLOAT   ' AND
         length = 4
    THEN
      'REAL'
    WHEN coltype = 'FLOAT   ' AND
         length = 8
    THEN
      'DOUBLE'
    WHEN coltype = 'VARBIN'
    THEN
      'VARBINARY(' || sysibm.rtrim(char(length)) || ')'
    WHEN coltype = 'BINARY'
    THEN
      'BINARY(' || sysibm.rtrim(char(length)) || ')'
    ELSE
      coltype
  END
    AS datatype,
  CASE WHEN nulls = 'N' THEN 'NOT NULL' ELSE '' END AS Nulls,
  CASE WHEN default = 'N' THEN 'N' ELSE 'Y' END AS default,
  CASE
    WHEN default = 'Y' AND
         nulls = 'Y'
    THEN
      'NULL'
    WHEN default = 'I'
    THEN
      'IDENTITY GENERATED ALWAYS'
    WHEN default = 'J'
    THEN
      'IDENTITY GENERATED BY DEFAULT'
    WHEN default = 'A'
    THEN
      'ROWID GENERATED ALWAYS'
    WHEN default = 'D'
    THEN
      'ROWID GENERATED BY DEFAULT'
    WHEN default = 'E'
    THEN
      'GENERATED ALWAYS FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP'
    WHEN default = 'F'
    THEN
      'GENERATED BY DEFAULT FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP'
    WHEN default = 'a'
     THEN
      'GENERATED AS (' || defaultvalue || ')'
    WHEN default = 'b'
     THEN
      'GENERATED AS (' || defaultvalue || ')'
    WHEN default = 'd'
     THEN
      'GENERATED AS (' || defaultvalue || ')'
    ELSE
      defaultvalue
  END
    AS value,
  hidden,
  updates,
  length2,
  label,
  keyseq,
  partkey_colseq,
  period,
  remarks
FROM
  sysibm.syscolumns
WHERE
  tbname = ? AND
  tbcreator = ?
ORDER BY
  tbcreator,
  tbname,
  colno
FOR FETCH ONLY
WITH
  UR",
                      "DB2ZOS",
                      "11.1"
                      );
            // The union has three parts, each taking name and creator, so the statement needs three
            // name/schema pairs in total. TableConstraintsTrlzOS passes 3 for that reason.
            CommonSql.DescribeTableConstraints.Add(@"
select ConstName as Name, SYSIBM.RTRIM(Creator) as Creator, 
       Type,
       TBName as TableName, 
       SYSIBM.RTRIM(TBCreator) as TableOwner,
       '' as RefTbName,
       '' as RefTbCreator, 
       IXName as IndexName, 
       SYSIBM.RTRIM(IXOwner) as IndexOwner, 
       ColCount
  from SysIbm.SysTabConst
 where TBName = ? and TBCreator = ? 
union
select SYSIBM.RTRIM(RelName) as Name, SYSIBM.RTRIM(Creator) as Creator, 
       'F' as Type,
       TbName as TableName, 
       SYSIBM.RTRIM(Creator) as TableOwner, 
       reftbname as RefTbName, 
       SYSIBM.RTRIM(reftbcreator) as RefTbCreator, 
       IXName as IndexName, 
       SYSIBM.RTRIM(IXOwner) as IndexOwner, 
       ColCount
  from SysIbm.SysRels
 where TbName = ? and Creator = ? 
union
select CheckName as Name, SYSIBM.RTRIM(Creator) as Creator, 
       'K' as Type, 
       SYSIBM.RTRIM(TBName) as TableName, 
       SYSIBM.RTRIM(TBOwner) as TableOwner, 
       '' as RefTbName,
       '' as RefTbCreator, 
       '' as IndexName, 
       '' as IndexOwner, 
       0 as ColCount
  from SysIbm.SysChecks
 where TBName = ? and TBOwner = ? 
   for fetch only  with UR",
                      "DB2ZOS",
                      "8.1"
                      );

            // z/OS indexes join SYSINDEXES to SYSKEYS, giving one row per key column ordered by
            // index name and column sequence. That is why the z/OS handler shows COLNAME and
            // COLSEQ instead of a COLNAMES list.
            CommonSql.DescribeTableIndexes.Add(@"select Name,  
               SYSIBM.RTRIM(c.ColName) as ColName, 
               c.ColSeq, 
               c.Ordering, 
               IndexType, 
               UniqueRule, 
               Clustered, 
               Clustering,
               SYSIBM.RTRIM(Creator) as Creator, 
               SYSIBM.RTRIM(DBName) as DBName,
               Remarks 
         from SysIbm.SysIndexes, SysIbm.SysKeys c 
        where TbName = ? and TbCreator = ? 
          and IXName = Name and IXCreator = Creator
        order by Name, c.ColSeq
          for fetch only  with UR",
                      "DB2ZOS",
                      "8.1"
                      );

            // The z/OS aliases are SYSTABLES rows of type 'A' whose TBNAME and TBCREATOR match
            // this table. Both columns are returned and later hidden by the aliases handler.
            sqlTableAliases.Add(@"select sysibm.rtrim(Name) as name, SYSIBM.RTRIM(Creator) as Creator, SYSIBM.RTRIM(CreatedBy) as CreatedBy, 
              CreatedTS, Remarks, 
              TbName, SYSIBM.RTRIM(TbCreator) as TbCreator
         from SysIbm.SysTables 
        where Type = 'A' and TbName = ? and TbCreator = ? 
          for fetch only with UR",
            "DB2ZOS",
                      "8.1"
                      );

            // The z/OS views come from SYSVIEWDEP rows with DType 'V'. The creator is trimmed, and
            // IBMREQD is returned for the views handler to hide.
            sqlTableViews.Add(@"select DName, SYSIBM.RTRIM(DCreator) as DCreator, 
       (case (DType) when 'M' then 'MQ Table' when 'V' then 'View'
                     when 'F' then 'SQL Function' end) as DType, IBMReqd
        from SysIBM.SysViewDep
      where BName = ? and BCreator = ? 
        and DType = 'V'
      for fetch only with UR",
            "DB2ZOS",
                      "8.1"
                      );

            // The z/OS properties text comes from Queries.Tables, with variants for 8.1, 9.1, 10.0
            // and 11.0 registered on the same Sql object as the LUW ones.
            sqlTableProperties.Add(Queries.Tables.ZosTableProperties81,
            "DB2ZOS",
                      "8.1"
                      );

            sqlTableProperties.Add(Queries.Tables.ZosTableProperties91,
            "DB2ZOS",
                      "9.1"
                      );
            sqlTableProperties.Add(Queries.Tables.ZosTableProperties100,
             "DB2ZOS",
                      "10.0");
            sqlTableProperties.Add(Queries.Tables.ZosTableProperties110,
            "DB2ZOS",
                      "11.0");
            // The z/OS trigger statement keeps only SYSTRIGGERS rows with SEQNO 0 or 1 and trims
            // the name, schema, remarks and text.
            CommonSql.DescribeTableTriggers.Add(@"select SYSIBM.RTRIM(Name) as Name, SYSIBM.RTRIM(Schema) as Schema, 
                 TrigTime, TrigEvent, 
                 Granularity, 
                 CreatedBy, 
                 sysibm.rtrim(Remarks) as remarks, 
                 sysibm.rtrim(Text) as text
            from Sysibm.SysTriggers 
         where TBName = ? and TBOwner = ? and seqno IN (0, 1)
         for fetch only with UR",
            "DB2ZOS",
                      "8.1"
                      );

            // In the z/OS grants, an UPDATECOLS or REFCOLS value of '*' turns the matching
            // privilege into a blank instead of the stored code. COLLID is returned for the
            // handler to hide.
            sqlTablePrivileges.Add(@"select SYSIBM.RTRIM(Grantee) as Grantee, GranteeType as Type, SYSIBM.RTRIM(Grantor) as Grantor,
                 SelectAuth as Select, InsertAuth as Insert, 
                   Case UpdateCols 
                     When '*' Then ' ' 
                     Else UpdateAuth 
                   End as Update,
                 DeleteAuth as Delete, AlterAuth as Alter,
                 Case RefCols 
                   When '*' Then ' '
                   Else ReferencesAuth 
                 End as Reference, 
                 IndexAuth as Index, TriggerAuth as Trigger, 
                 sysibm.rtrim(CollID) as collid
          from SysIbm.SysTabAuth 
          where TTName = ? and TCreator = ? 
          order by Grantee, Grantor
          for fetch only with UR",
            "DB2ZOS",
                      "8.1"
                      );

            CommonSql.SelectTableData.Add("select * from {{DB2Quote(?)}}.{{DB2Quote(?)}}", "DB2ZOS", "8.1");
            CommonSql.SelectTableDataLimited.Add("select * from {{DB2Quote(?)}}.{{DB2Quote(?)}} FETCH FIRST {{Unquote(?)}} ROWS ONLY WITH UR", "DB2ZOS", "8.1");
            CommonSql.SelectDistinctDataFromTableColumn.Add("SELECT DISTINCT({{DB2Quote(?)}}) FROM {{DB2Quote(?)}}.{{DB2Quote(?)}} FETCH FIRST {{Unquote(?)}} ROWS ONLY WITH UR", "DB2ZOS", "8.1");

            // Limit keys come from SYSTABLEPART rows numbered above 0, in table spaces whose type
            // is R or L. The markers take the trimmed creator and then the table name, and rows
            // are ordered by partition number.
            if (sqlLimitKey == null)
            {
                sqlLimitKey = new Sql(typeof(TableTrl), "TableLimitKeys",
                                      "Show Table Limit Keys",
                                      "SELECT PARTITION, LIMITKEY FROM SYSIBM.SYSTABLES TB, SYSIBM.SYSTABLEPART TBPART, SYSIBM.SYSTABLESPACE TS WHERE TB.DBNAME = TBPART.DBNAME AND TBPART.TSNAME = TB.TSNAME AND TB.DBNAME = TS.DBNAME AND TB.TSNAME = TS.NAME AND TS.TYPE IN ('R', 'L') AND PARTITION > 0 AND SYSIBM.RTRIM(TB.CREATOR) = ? AND TB.NAME = ? ORDER BY PARTITION FOR FETCH ONLY WITH UR",
                                      "DB2ZOS",
                                      "8.1"
                    );
            }


            #endregion
        }

        /// <summary>Overridden</summary>
        protected override object GenerateData
        {
            get { return null; }
        }

        /// <summary>Overridden</summary>
        protected override object EncapsulateData(object data)
        {
            // Whatever data the base class supplies is wrapped in an AccessTableObjectCache bound
            // to this node.
            return new AccessTableObjectCache(this, data);
        }

        /// <summary>Generates drop sql</summary>
        public virtual string GetDropSql(object options)
        {
            // The drop script is built up in extra, which stays null until an option adds text.
            // Any options value that is not a TableDropOption, including the null that DropOptions
            // returns on z/OS, leads straight to a plain DROP TABLE.
            string extra = null;
            TrlParser p = new TrlParser(Location);
            if (options is TableDropOption)
            {
                TableDropOption tableDropOption = (TableDropOption)options;
                // To lift a restricted drop, the table's current definition is read through the
                // DB2 scripter and copied with RestrictedDrop off. The difference is then scripted
                // as an alter. The separate connection is rolled back before use and released in
                // finally even when scripting throws. The cast requires an
                // IBM.Data.DB2.DB2Connection.
                if (tableDropOption.OverrideRestrictDrop)
                {
                    DB2Scripter.Factory factory = new DB2Scripter.Factory();
                    var dbCon = Connection.DbWithoutTransaction();
                    Connection.RollbackConnection(dbCon);
                    IBM.Data.DB2.DB2Connection c = (IBM.Data.DB2.DB2Connection)dbCon;
                    try
                    {
                        factory.SetConnection(c, false);
                        DDLScriptAdapter.setFactorySettingsForAlter(factory, Connection);
                        var tabNode = CNSScripterAdapter.GetCnsIdentifier(this);
                        // The scripter's node is the live definition, and the add node is a copy
                        // that receives the changed flag. ScriptAlter compares the two, so both
                        // must describe the same table.
                        var dbTableNode = (CNS2Table_UDB)factory.GetNode(tabNode, false);
                        var addTableNode = (CNS2Table_UDB)factory.CreateAddNode(tabNode);
                        dbTableNode.CopyTo(addTableNode);
                        addTableNode.RestrictedDrop = false;
                        extra = factory.ScriptAlter(dbTableNode, addTableNode,true);
                    }
                    finally
                    {
                        Connection.Release(dbCon);
                    }
                }

                // Hierarchy appends DROP TABLE HIERARCHY with the quoted schema and name and the
                // statement terminator, after any alter script that was produced.
                if (tableDropOption.Hierarchy)
                {
                    if (extra == null)
                        extra = "\r\nDROP TABLE HIERARCHY ";
                    else
                        extra += "\r\nDROP TABLE HIERARCHY ";
                    extra += (DB2TrlParser.DoubleQuote(p.Schema) + "." + DB2TrlParser.DoubleQuote(p.DatabaseObject) + DB2Settings.Instance.StatementTerminator);
                }
            }

            // With no extra text the result is a plain drop. Schema S, table T and terminator ";"
            // give DROP TABLE, then the quoted S and T joined by a dot, then ";" and two line
            // breaks.
            if (extra == null)
                extra = "DROP TABLE " + (DB2TrlParser.DoubleQuote(p.Schema) + "." + DB2TrlParser.DoubleQuote(p.DatabaseObject) + DB2Settings.Instance.StatementTerminator) + "\r\n\r\n";
            else
            {
                // When the text contains ALTER, "COMMIT;" and the plain DROP TABLE are appended so
                // the drop follows the committed alter. Text without ALTER, such as the
                // hierarchy-only case, is returned as it stands.
                if (extra.Contains("ALTER"))
                    extra = extra + "COMMIT;\r\nDROP TABLE " + (DB2TrlParser.DoubleQuote(p.Schema) + "." + DB2TrlParser.DoubleQuote(p.DatabaseObject) + DB2Settings.Instance.StatementTerminator)+"\r\n";
            }
            return extra;
        }

        /// <summary>Generates rename sql</summary>
        public string GetRenameSQL(string newName)
        {
            // Only the old schema and name are quoted. newName is inserted exactly as given, so
            // the caller must pass it in its final SQL form.
            TrlParser p = new TrlParser(Location);
            return "RENAME TABLE " + (DB2TrlParser.DoubleQuote(p.Schema) + "." + DB2TrlParser.DoubleQuote(p.DatabaseObject) + " TO " + newName + DB2Settings.Instance.StatementTerminator);
        }

        /// <summary>Generates renamed trl</summary>
        public ITrl GetRenamedTrl(string newName)
        {
            TrlParser p = new TrlParser(this);
            // TrlUtil.RealObjectName converts the entered name before it replaces the object part
            // of this node's parsed TRL. The new node is then built from the updated string.
            p.DatabaseObject = TrlUtil.RealObjectName(newName);
            return new TableTrl(p.ToString(), Connection);
        }

        /// <summary>Gets drop options</summary>
        public object DropOptions
        {
            get
            {
                // z/OS offers no drop options. GetDropSql then receives null and produces a plain
                // DROP TABLE.
                if (this.Connection.Type == "DB2ZOS")
                {
                    return null;
                }
                return new TableDropOption();
            }
        }

        /// <summary>Gets drop options</summary>
        object ITrlDropOption.GenerateSqlDropOptions
        {
            get { return DropOptions; }
        }

        /// <summary>Gets relations to other objects that this object has (foreign keys)</summary>
        public TrlRelation[] GetReferedTo()
        {
            return References.ReferencesTrl.GetReferedTo(this);
        }

        /// <summary>Gets relations to other objects that this object has (foreign keys)</summary>
        public TrlRelation[] GetReferedBy()
        {
            return References.ReferencesTrl.GetReferedBy(this);
        }

        /// <summary>Gets trls for all columns</summary>
        public TrlCollection GetColumnTrls()
        {
            // The column nodes come from a new columns list node for this table. It uses the same
            // statement, parameters and handler as the Columns child node.
            ITrlList trlList = TableColumnsTrl(Location + "/COLUMNS", Connection, Description) as ITrlList;
            return trlList.GetTrls();
        }

        /// <summary>Comment for this trl</summary>
        public string Comment
        {
            get
            {
                if (Connection.Type == "DB2") //ZOS does not have any comment for table
                {
                    // The comment is queried only while none is cached. The parameters are object
                    // name, then schema, matching TabName and TabSchema in the statement. A
                    // missing row or a NULL REMARKS value stores null as the cached comment.
                    if (!HasCachedComment)
                    {
                        TrlParser p = new TrlParser(this);
                        using (IDataReader reader = Connection.Query(sqlTableComment.String(Connection, false), p.DatabaseObject, p.Schema))
                        {
                            if (reader.Read() && !reader.IsDBNull(0))
                            {
                                CachedComment = reader.GetString(0);
                            }
                            else
                                CachedComment = null;
                        }
                    }
                    return CachedComment;
                }
                else
                {
                    return CachedComment;
                }
            }
        }

        /// <summary>Clones this object</summary>
        public object Clone()
        {
            // The copy is built through the connection's scheme rather than a constructor, and
            // then the type and both access-control flags are copied. The raw type field is
            // copied, so an unset type stays null. Type "R" resets the image index on the copy.
            TableTrl o = (TableTrl)Connection.Scheme.ImplementTrl(Location, Connection);
            o.Type = type;
            o.RACActivated = RACActivated;
            o.CACActivated = CACActivated;
            return o;
        }

        /// <summary>What this toke depends upon.</summary>
        public TrlCollection GetDependUses()
        {
            // Each call creates a new dependency node for this table and asks it for what the
            // table uses. GetDependUsedBy does the same for the objects that use the table.
            return new TableDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
        }

        /// <summary>What the toke is depended by.</summary>
        public TrlCollection GetDependUsedBy()
        {
            return new TableDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
        }
        /// <summary>
        /// Property Row access control is activated?
        /// </summary>
        public bool RACActivated
        {
            get;
            set;
        }
        /// <summary>
        /// Property Column access control is activated?
        /// </summary>
        public bool CACActivated
        {
            get;
            set;
        }
        #endregion Methods

        #region Properties
        /// <summary>
        /// Gets or sets the value whether or not the server treats the object as a System Object.
        /// </summary>

        public override bool SystemObject
        {
            get
            {
                return systemObject;
            }
            set
            {
                systemObject = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the image index.
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                return imageIndex;
            }
            set
            {
                imageIndex = value;
            }
        }
        /// <summary>
        /// Defines the Type Returns: T = Table, U = Typed table TR Applies to: Table V = View, W = Typed View 	SU Table definition type S = source view
        /// </summary>
        public string Type
        {
            get
            {
                // An unset type reads as GlobalString.Table, so callers never get null.
                return type ?? GlobalString.Table;
            }
            set
            {
                // Only "R" changes the image index. Other values leave whatever index the
                // constructor chose.
                if (value == "R")
                    ImageIndex = 782;
                type = value;
            }
        }

        /// <summary>
        /// Gets the SQL to be used for table comment.
        /// </summary>
        public static Sql SqlTableComment
        {
            get
            {
                return sqlTableComment;
            }
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableLocksTrl(string uri, IConnection conn, string description)
        {
            // Locks use CreateShowTrlLocks because MON_GET_LOCKS takes one tagged search string
            // instead of separate name and schema parameters.
            return CreateShowTrlLocks(uri, conn, description, GlobalString.Locks, sqlTableLocks, new ShowTrlCallback(TableColumnViewControl.CreateControl), new CreateTrlCallback(TableColumnViewControl.CreateLockTrl), new EventHandler(TableLockTrl.TableLocksQueryDone));
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableColumnsTrl(string uri, IConnection conn, string description)
        {
            return CreateShowTrl(uri, conn, description, GlobalString.Columns, CommonSql.DescribeTableColumns, new ShowTrlCallback(TableColumnPrettyControl.CreateControl), new CreateTrlCallback(TableColumnPrettyControl.CreateColumnTrl), new EventHandler(TableColumnsQueryDone));
        }

        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="conn">Connection to database</param>
        /// <param name="tableSchema">Schema</param>
        /// <param name="tableName">Name</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableColumnsTrl(IConnection conn, string tableSchema, string tableName, string description)
        {
            // Builds a columns node from schema and name alone. The URI is the connection's type
            // node location followed by TABLE, the encoded schema, the encoded name and /COLUMNS.
            // For example, location L, schema S and name T give L + "TABLE/S/T/COLUMNS" when
            // encoding leaves the names unchanged. Null arguments throw before any text is built.
            if (conn == null)
                throw new ArgumentNullException("conn");
            if (tableSchema == null)
                throw new ArgumentNullException("tableSchema");
            if (tableName == null)
                throw new ArgumentNullException("tableName");

            ITrl subTrl = conn.TypeTrl;

            string uri = subTrl.Location + "TABLE";
            uri += "/" + TrlParser.Encode(tableSchema) + "/" + TrlParser.Encode(tableName) + "/COLUMNS";

            return TableColumnsTrl(uri, conn, description);
        }


        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL reference in encoded format</param>
        /// <param name="conn">Database connection</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableIndexesTrl(string uri, IConnection conn, string description)
        {
            return CreateShowTrl(uri, conn, description, GlobalString.Indexes, CommonSql.DescribeTableIndexes, new ShowTrlCallback(TableIndexViewControl.CreateControl), new CreateTrlCallback(TableIndexViewControl.CreateIndexTrl), new EventHandler(TableIndexesQueryDone));
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL reference in encoded format</param>
        /// <param name="conn">Database connection</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableConstraintsTrl(string uri, IConnection conn, string description)
        {
            return CreateShowTrl(uri, conn, description, GlobalString.Constraints, CommonSql.DescribeTableConstraints, new ShowTrlCallback(TableTriggerViewControl.CreateControl), new CreateTrlCallback(TableTriggerViewControl.CreateConstraintTrl), new EventHandler(TableConstraintsQueryDone));
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL reference in encoded format</param>
        /// <param name="conn">Database connection</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableConstraintsTrlzOS(string uri, IConnection conn, string description)
        {
            // The z/OS constraint node uses the union builder so that every part of the registered
            // union gets its own name and schema pair.
            return CreateShowTrlUnion(uri, conn, description, GlobalString.Constraints, CommonSql.DescribeTableConstraints, new ShowTrlCallback(TableTriggerViewControl.CreateControl), new CreateTrlCallback(TableTriggerViewControl.CreateConstraintTrl), new EventHandler(TableConstraintsQueryDoneZOS), 3);
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL reference in encoded format</param>
        /// <param name="conn">Database connection</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableAliasesTrl(string uri, IConnection conn, string description)
        {
            return CreateShowTrl(uri, conn, description, GlobalString.Aliases, sqlTableAliases, new ShowTrlCallback(TableColumnViewControl.CreateControl), new CreateTrlCallback(TableColumnViewControl.CreateAliasTrl), new EventHandler(TableAliasesQueryDone));
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL reference in encoded format</param>
        /// <param name="conn">Database connection</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableViewsTrl(string uri, IConnection conn, string description)
        {
            return CreateShowTrl(uri, conn, description, GlobalString.Views, sqlTableViews, new ShowTrlCallback(TableTriggerViewControl.CreateControl), new CreateTrlCallback(TableTriggerViewControl.CreateViewTrl), new EventHandler(TableViewsQueryDone));
        }

        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL reference in encoded format</param>
        /// <param name="conn">Database connection</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableTriggersTrl(string uri, IConnection conn, string description)
        {
            return CreateShowTrl(uri, conn, description, GlobalString.Triggers, CommonSql.DescribeTableTriggers, new ShowTrlCallback(TableTriggerViewControl.CreateControl), new CreateTrlCallback(TableTriggerViewControl.CreateTriggerTrl), new EventHandler(TableTriggersQueryDone));
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL reference in encoded format</param>
        /// <param name="conn">Database connection</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TablePeriodsTrl(string uri, IConnection conn, string description)
        {
            return CreateShowTrl(uri, conn, description, GlobalString.Periods, sqlTablePeriods,
                                         new ShowTrlCallback(TableColumnViewControl.CreateControl),
                                         new CreateTrlCallback(TableColumnViewControl.CreatePeriodTrl),
                                         new EventHandler(TablePeriodTrl.TablePeriodsQueryDone));
        }

        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableDataTrl(string uri, IConnection conn, string description)
        {
            // The description is not passed on. The data node comes from TableDataViewControl with
            // a fixed help file and topic.
            return TableDataViewControl.CreateTrl(uri, conn, "Toad.chm", "1002");
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TablePrivilegesTrl(string uri, IConnection conn, string description)
        {
            return CreateShowTrl(uri, conn, description, GlobalString.Grants, sqlTablePrivileges, new ShowTrlCallback(TableGrantsViewControl.CreateControl), new CreateTrlCallback(TableGrantsViewControl.CreateChildTrl), new EventHandler(TablePrivilegesQueryDone));
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableSpaceUsageZosTrl(string uri, IConnection conn, string description)
        {
            return new TableSpaceUsageZosTrl(uri, conn);
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableScriptTrl(string uri, IConnection conn, string description)
        {
            return new DB2ScriptTrl(uri, conn);
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TableStatisticsTrl(string uri, IConnection conn, string description)
        {
            // The statistics and properties nodes pass no create callback and show their single
            // result through ObjectInfoViewControl, unlike the list nodes.
            return CreateShowTrl(uri, conn, description, GlobalString.Statistics, sqlTableStats, new ShowTrlCallback(ObjectInfoViewControl.CreateControl), null, new EventHandler(TableStatisticsQueryDone));
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl TablePropertiesTrl(string uri, IConnection conn, string description)
        {
            return CreateShowTrl(uri, conn, description, GlobalString.Properties, sqlTableProperties, new ShowTrlCallback(ObjectInfoViewControl.CreateControl), null, new EventHandler(TablePropertiesQueryDone));
        }

        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        /// <param name="caption">Trl caption</param>
        /// <param name="sql">SQL statment to use for trl</param>
        /// <param name="showCallback">Function used for visual representation</param>
        /// <param name="createCallback">Function used to create subnodes</param>
        /// <param name="queryDone">Event to be used after sql have been executed</param>
        public static ShowTrl CreateShowTrl(string uri, IConnection conn, string description, string caption, Sql sql, ShowTrlCallback showCallback, CreateTrlCallback createCallback, EventHandler queryDone)
        {
            // Every node built here binds its parameters as object name, then schema. Each
            // statement used with it must therefore put the name marker first, as in TabName = ?
            // and TabSchema = ?. The handler is added to QueryDone so it reshapes the result table
            // after the query runs.
            ShowListTrl trl = new ShowListTrl(uri, conn, showCallback, createCallback);
            trl.Sql = sql;
            trl.Name = caption;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";

            if (queryDone != null)
            {
                trl.QueryDone += queryDone;
            }
            TrlParser p = new TrlParser(uri);
            trl.Parameters = new object[] { p.DatabaseObject, p.Schema };
            return trl;
        }

        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        /// <param name="caption">Trl caption</param>
        /// <param name="sql">SQL statment to use for trl</param>
        /// <param name="showCallback">Function used for visual representation</param>
        /// <param name="createCallback">Function used to create subnodes</param>
        /// <param name="queryDone">Event to be used after sql have been executed</param>
        /// <param name="paramCount">Number of needed parameters</param>
        public static ShowTrl CreateShowTrlUnion(string uri, IConnection conn, string description, string caption, Sql sql, ShowTrlCallback showCallback, CreateTrlCallback createCallback, EventHandler queryDone, int paramCount)
        {
            // Same setup as CreateShowTrl, but with its own help file and topic, and a parameter
            // list sized for statements that repeat the name and schema markers.
            ShowListTrl trl = new ShowListTrl(uri, conn, showCallback, createCallback);
            trl.Sql = sql;
            trl.Name = caption;
            trl.Description = description;
            trl.HelpFile = "TS90.chm";
            trl.HelpTopic = "103";

            if (queryDone != null)
            {
                trl.QueryDone += queryDone;
            }
            TrlParser p = new TrlParser(uri);
            // The parameters are laid out as alternating name and schema pairs. A paramCount of 3
            // gives six entries: name, schema, name, schema, name, schema. A paramCount of 0 gives
            // an empty array.
            trl.Parameters = new object[paramCount * 2];
            for (int i = 0; i < paramCount * 2; i += 2)
            {
                trl.Parameters[i] = p.DatabaseObject;
                trl.Parameters[i + 1] = p.Schema;
            }
            return trl;
        }

        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        /// <param name="caption">Trl caption</param>
        /// <param name="sql">SQL statment to use for trl</param>
        /// <param name="showCallback">Function used for visual representation</param>
        /// <param name="createCallback">Function used to create subnodes</param>
        /// <param name="queryDone">Event to be used after sql have been executed</param>
        public static ShowTrl CreateShowTrlLocks(string uri, IConnection conn, string description, string caption, Sql sql, ShowTrlCallback showCallback, CreateTrlCallback createCallback, EventHandler queryDone)
        {
            ShowListTrl trl = new ShowListTrl(uri, conn, showCallback, createCallback);
            trl.Sql = sql;
            trl.Name = caption;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";

            if (queryDone != null)
            {
                trl.QueryDone += queryDone;
            }
            TrlParser p = new TrlParser(uri);

            // The single parameter is a tagged string. Schema S and table T give
            // "<table_name>T</table_name><table_schema>S</table_schema>", with the names inserted
            // as they are, without escaping.
            string expr = "<table_name>" + p.DatabaseObject + "</table_name><table_schema>" + p.Schema + "</table_schema>";

            trl.Parameters = new object[] { expr };
            return trl;
        }

        #endregion Properties

        #region LimitKey
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        public static ITrl CreateTableLimitKeyTrl(string uri, IConnection conn, string description)
        {
            // The limit key node is built directly. Its parameters are schema and then name,
            // matching the creator-first markers of sqlLimitKey.
            ShowListTrl trl = new ShowListTrl(uri, conn,
                        new ShowTrlCallback(TableColumnViewControl.CreateControl),
                        new CreateTrlCallback(TableColumnViewControl.CreateChildTrl));
            TrlParser p = new TrlParser(uri);

            trl.Sql = sqlLimitKey;
            trl.Name = DB2Captions.LimitKey;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            // The order here is schema, then object name, the reverse of CreateShowTrl.
            trl.Parameters = new object[] { p.Schema, p.DatabaseObject };
            trl.QueryDone += new EventHandler(LimitKeyQueryDone);

            return trl;
        }
        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void LimitKeyQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }
            // Only the two selected columns get captions. The values stay exactly as the catalog
            // returns them.
            TrlUtil.SetColumnCaption(dt, "PARTITION", Global.GetString("Partition"));
            TrlUtil.SetColumnCaption(dt, "LIMITKEY", Global.GetString("Limit Key"));
        }
        #endregion
        /// <summary>
        /// Creates a TRL for the partitioning key values of a table
        /// </summary>
        /// <param name="uri">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        /// <param name="description">Description of the TRL</param>
        /// <returns>The created TRL</returns>
        public static ITrl CreatePartitioningKeyValues(string uri, IConnection conn, string description)
        {
            ShowListTrl trl = new ShowListTrl(uri, conn,
                        new ShowTrlCallback(TableColumnViewControl.CreateControl),
                        new CreateTrlCallback(TableColumnViewControl.CreateChildTrl));
            TrlParser p = new TrlParser(uri);

            trl.Sql = sqlPartitioningKeyValues;
            trl.Name = DB2Captions.PartitioningKeyValues;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            // Schema comes first, then name, matching the dp.tabschema and dp.tabname markers of
            // sqlPartitioningKeyValues.
            trl.Parameters = new object[] { p.Schema, p.DatabaseObject };
            trl.QueryDone += new EventHandler(PartitioningKeyValuesQueryDone);

            return trl;
        }

        /// <summary>
        /// Add columns to data table
        /// </summary>
        /// <param name="sender">Data table to update</param>
        /// <param name="e">Arguments</param>
        public static void PartitioningKeyValuesQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }
            TrlUtil.SetColumnCaption(dt, "DATAPARTITIONNAME", Global.GetString("Name"));
            TrlUtil.SetColumnCaption(dt, "LOWVALUE", Global.GetString("Starting from"));
            TrlUtil.SetColumnCaption(dt, "LOWINCLUSIVE", Global.GetString("Starting inclusive"));
            TrlUtil.SetColumnCaption(dt, "HIGHVALUE", Global.GetString("Ending at"));
            TrlUtil.SetColumnCaption(dt, "HIGHINCLUSIVE", Global.GetString("Ending inclusive"));
            TrlUtil.SetColumnCaption(dt, "TBSPACE", Global.GetString("Tablespace"));
            TrlUtil.SetColumnCaption(dt, "index_tbspace", Global.GetString("Indexspace"));

            // The statement turns each inclusive flag into 1 for 'Y' and 0 otherwise. Each bound
            // then gets the matching word after two spaces. LOWVALUE 100 with LOWINCLUSIVE 1
            // becomes "100  INCLUSIVE", and a 0 flag gives EXCLUSIVE.
            foreach (FastRow row in dt.Rows)
            {
                row["LOWVALUE"] = String.Format("{0}  {1}", row["LOWVALUE"], (row["LOWINCLUSIVE"].ToString().Trim() == "0") ? "EXCLUSIVE" : "INCLUSIVE");
                row["HIGHVALUE"] = String.Format("{0}  {1}", row["HIGHVALUE"], (row["HIGHINCLUSIVE"].ToString().Trim() == "0") ? "EXCLUSIVE" : "INCLUSIVE");
            }
            // The flag columns are hidden once their meaning has been folded into the bound texts.
            TrlUtil.HideColumn(dt, "LOWINCLUSIVE");
            TrlUtil.HideColumn(dt, "HIGHINCLUSIVE");
        }
    }
}
