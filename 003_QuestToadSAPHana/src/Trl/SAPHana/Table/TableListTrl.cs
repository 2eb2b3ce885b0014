/*
 * Lists the tables of one schema on an SAP HANA connection and turns each result row into a table
 * node. Init registers two query variants, tagged "1.0.0" and "1.0.90", on a shared collection.
 * The constructor points Sql at that collection and binds the schema as the only parameter.
 * CreateTrl reads each row into a TableData, adding series details only when the connection is at
 * least 1.0.90 and the row flags a series table, and remote-source details only for virtual
 * tables. The remaining members supply fixed captions, image indexes and extra-column settings.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Common;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Table
{
    public sealed class TableListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Static, so all instances share one value: it holds the schema from whichever instance
        /// was constructed last.
        /// </summary>
        private static string m_schema;
        /// <summary>
        /// The base receives a string key built from this type and the schema, plus the connection.
        /// Parameters supplies the schema for the single ? placeholder in the query.
        /// </summary>
        public TableListTrl(string schema, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(TableListTrl), schema, null, null, null, conn), conn)
        {
            m_schema = schema;
            Sql = CommonSql.ListTables;
            Parameters = new object[] { schema };
        }

        /// <summary>
        /// Adds both variants to CommonSql.ListTables, which the constructor assigns to Sql, so the
        /// variants need to be added before a list query runs. The 1.0.90 variant adds
        /// IS_SERIES_TABLE, the aggregated series key columns and the SERIES_TABLES fields. Both
        /// variants left-join OWNERSHIP for the owner and VIRTUAL_TABLES for remote details, so
        /// tables with no match still appear, with those columns null.
        /// </summary>
        public static void Init()
        {
            // DISTINCT collapses duplicate rows the joins could produce. User-defined types are
            // excluded, and results are sorted by table name.
            CommonSql.ListTables.Add(@"select distinct t.TABLE_NAME,
                                      t.SCHEMA_NAME,
                                      t.TABLE_OID,
                                      t.TABLE_TYPE,
                                      o.OWNER_NAME,
                                      t.IS_SYSTEM_TABLE,
                                      t.IS_COLUMN_TABLE,
                                      t.TEMPORARY_TABLE_TYPE,
                                      t.COMMENTS,
                                      t.SESSION_TYPE,
                                      vt.REMOTE_SOURCE_NAME,
                                      vt.REMOTE_DB_NAME,
                                      vt.REMOTE_OWNER_NAME,
                                      vt.REMOTE_OBJECT_NAME                                 
                                 from TABLES t
                                 left join OWNERSHIP o on o.OBJECT_TYPE='TABLE' AND t.SCHEMA_NAME = o.SCHEMA_NAME and t.TABLE_NAME = o.OBJECT_NAME
                                 LEFT JOIN VIRTUAL_TABLES vt
                                        ON t.SCHEMA_NAME = vt.SCHEMA_NAME AND t.TABLE_NAME = vt.TABLE_NAME
                                 WHERE t.SCHEMA_NAME = {{StringQuote(?)}} and t.IS_USER_DEFINED_TYPE= 'FALSE'
                                 order by t.TABLE_NAME asc", "SAP Hana", "1.0.0");

            // SE_KEY_COLS joins a table's series key column names with commas into one value,
            // which CreateTrl splits back into a list.
            CommonSql.ListTables.Add(@"SELECT DISTINCT
                                     t.TABLE_NAME,
                                     t.SCHEMA_NAME,
                                     t.TABLE_OID,
                                     t.TABLE_TYPE,
                                     o.OWNER_NAME,
                                     t.IS_SYSTEM_TABLE,
                                     t.IS_COLUMN_TABLE,
                                     t.TEMPORARY_TABLE_TYPE,
                                     t.COMMENTS,
                                     t.SESSION_TYPE,
                                     t.IS_SERIES_TABLE,
                                     (SELECT STRING_AGG (skc.COLUMN_NAME, ',')
                                        FROM SERIES_KEY_COLUMNS skc
                                       WHERE skc.SCHEMA_NAME = t.SCHEMA_NAME
                                             AND skc.TABLE_NAME = t.TABLE_NAME)
                                        AS SE_KEY_COLS,
                                     st.PERIOD_TYPE_ID,
                                     st.PERIOD_TYPE_NAME,
                                     st.IS_EQUIDISTANT,
                                     st.IS_INSTANT,
                                     st.INCREMENT_BY,
                                     st.IS_MISSING_ALLOWED,
                                     st.PERIOD_START_COLUMN,
                                     st.PERIOD_END_COLUMN,
                                     st.PERIOD_INSTANT_COLUMN,
                                     st.MIN_VALUE,
                                     st.MAX_VALUE,
                                     vt.REMOTE_SOURCE_NAME,
                                     vt.REMOTE_DB_NAME,
                                     vt.REMOTE_OWNER_NAME,
                                     vt.REMOTE_OBJECT_NAME 
                                FROM TABLES t
                                     LEFT JOIN OWNERSHIP o
                                        ON     o.OBJECT_TYPE = 'TABLE'
                                           AND t.SCHEMA_NAME = o.SCHEMA_NAME
                                           AND t.TABLE_NAME = o.OBJECT_NAME
                                     LEFT JOIN SERIES_TABLES st
                                        ON t.SCHEMA_NAME = st.SCHEMA_NAME AND t.TABLE_NAME = st.TABLE_NAME
                                     LEFT JOIN VIRTUAL_TABLES vt
                                        ON t.SCHEMA_NAME = vt.SCHEMA_NAME AND t.TABLE_NAME = vt.TABLE_NAME
                               WHERE t.SCHEMA_NAME = {{StringQuote(?)}} AND t.IS_USER_DEFINED_TYPE = 'FALSE'
                              ORDER BY t.TABLE_NAME ASC", "SAP Hana", "1.0.90");
        }

         
        /// <summary>
        /// Builds one TableTrl per result row. Every local starts with an empty or zero default.
        /// The numeric and boolean columns go through TryParse, which also yields 0 or false when
        /// the text does not parse. For example, IS_SYSTEM_TABLE "TRUE" parses to true because
        /// bool.TryParse ignores case, while "1" leaves false.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string schemaName = string.Empty;
            string tableName = string.Empty;
            string ownerName = string.Empty;
            string tableType = string.Empty;
            string tempType = string.Empty;
            string comment = string.Empty;
            string sessionType = string.Empty;
            bool systemObject = false;
            bool is_Column_Table = false;
            int tableOId = 0;
            bool isSeriesTable = false;
            // Each read is guarded against null, so a missing value leaves the empty default in
            // place.
            if (row["SCHEMA_NAME"] != null)
            {
                schemaName = row["SCHEMA_NAME"].ToString();
            }

            if (row["TABLE_NAME"] != null)
            {
                tableName = row["TABLE_NAME"].ToString();
            }

            if (row["TABLE_TYPE"] != null)
            {
                tableType = row["TABLE_TYPE"].ToString();
            }

            if (row["OWNER_NAME"] != null)
            {
                ownerName = row["OWNER_NAME"].ToString();
            }                      

            if (row["TABLE_OID"] != null)
            {
                // A non-numeric OID leaves tableOId at 0.
                int.TryParse(row["TABLE_OID"].ToString(), out tableOId);
            }

            if (row["IS_SYSTEM_TABLE"] != null)
            {
                bool.TryParse(row["IS_SYSTEM_TABLE"].ToString(), out systemObject);
            }

            if (row["IS_COLUMN_TABLE"] != null)
            {
                bool.TryParse(row["IS_COLUMN_TABLE"].ToString(), out is_Column_Table);
            }

            if (row["TEMPORARY_TABLE_TYPE"] != null)
            {
                tempType = row["TEMPORARY_TABLE_TYPE"].ToString();
            }

            if (row["COMMENTS"] != null)
            {
                comment = row["COMMENTS"].ToString();
            }

            if (row["SESSION_TYPE"] != null)
            {
                sessionType = row["SESSION_TYPE"].ToString();
            }

            TableSeries series = null;
            // The series columns exist only in the 1.0.90 query, so older servers skip this block
            // and Series stays null. The Columns.Contains checks also guard against a row whose
            // table lacks a column.
            if (Connection.Version >= new DatabaseVersion("1.0.90"))
            {
                if ((row.Table.Columns.Contains("IS_SERIES_TABLE")) && (row["IS_SERIES_TABLE"] != null))
                {
                    bool.TryParse(row["IS_SERIES_TABLE"].ToString(), out isSeriesTable);
                }

                // Non-series tables keep Series null, so readers of TableData.Series must check
                // for null.
                if (isSeriesTable)
                {
                    string keyCols = string.Empty;
                    int periodTypeID = 0;
                    string periodTypeName = string.Empty;
                    bool isEquidistant = false;
                    bool isInstant = false;
                    string inCrementBy = string.Empty;
                    bool isMissingAllowed = false;
                    string periodStartColumn = string.Empty;
                    string periodEndColumn = string.Empty;
                    string periodInstantColumn = string.Empty;
                    string minValue = string.Empty;
                    string maxValue = string.Empty;

                    // Each series column is read only when the row's table has it and the value is
                    // non-null. Otherwise the default declared above is kept.
                    if ((row.Table.Columns.Contains("SE_KEY_COLS")) && (row["SE_KEY_COLS"] != null))
                    {
                        keyCols = row["SE_KEY_COLS"].ToString();
                    }

                    if ((row.Table.Columns.Contains("PERIOD_TYPE_ID")) && (row["PERIOD_TYPE_ID"] != null))
                    {
                        // A non-numeric period type id leaves periodTypeID at 0.
                        int.TryParse(row["PERIOD_TYPE_ID"].ToString(), out periodTypeID);
                    }

                    if ((row.Table.Columns.Contains("PERIOD_TYPE_NAME")) && (row["PERIOD_TYPE_NAME"] != null))
                    {
                        periodTypeName = row["PERIOD_TYPE_NAME"].ToString();
                    }

                    if ((row.Table.Columns.Contains("IS_EQUIDISTANT")) && (row["IS_EQUIDISTANT"] != null))
                    {
                        bool.TryParse(row["IS_EQUIDISTANT"].ToString(), out isEquidistant);
                    }

                    if ((row.Table.Columns.Contains("IS_INSTANT")) && (row["IS_INSTANT"] != null))
                    {
                        bool.TryParse(row["IS_INSTANT"].ToString(), out isInstant);
                    }

                    // INCREMENT_BY, MIN_VALUE and MAX_VALUE are kept as text rather than parsed.
                    if ((row.Table.Columns.Contains("INCREMENT_BY")) && (row["INCREMENT_BY"] != null))
                    {
                        inCrementBy = row["INCREMENT_BY"].ToString();
                    }

                    if ((row.Table.Columns.Contains("IS_MISSING_ALLOWED")) && (row["IS_MISSING_ALLOWED"] != null))
                    {
                        bool.TryParse(row["IS_MISSING_ALLOWED"].ToString(), out isMissingAllowed);
                    }

                    if ((row.Table.Columns.Contains("PERIOD_START_COLUMN")) && (row["PERIOD_START_COLUMN"] != null))
                    {
                        periodStartColumn = row["PERIOD_START_COLUMN"].ToString();
                    }

                    if ((row.Table.Columns.Contains("PERIOD_END_COLUMN")) && (row["PERIOD_END_COLUMN"] != null))
                    {
                        periodEndColumn = row["PERIOD_END_COLUMN"].ToString();
                    }

                    if ((row.Table.Columns.Contains("PERIOD_INSTANT_COLUMN")) && (row["PERIOD_INSTANT_COLUMN"] != null))
                    {
                        periodInstantColumn = row["PERIOD_INSTANT_COLUMN"].ToString();
                    }

                    if ((row.Table.Columns.Contains("MIN_VALUE")) && (row["MIN_VALUE"] != null))
                    {
                        minValue = row["MIN_VALUE"].ToString();
                    }

                    if ((row.Table.Columns.Contains("MAX_VALUE")) && (row["MAX_VALUE"] != null))
                    {
                        maxValue = row["MAX_VALUE"].ToString();
                    }

                    // A key list of "TS,ID" becomes ["TS", "ID"]. A null or empty value gives an
                    // empty list rather than the single empty entry that Split would otherwise
                    // produce.
                    series = new TableSeries()
                    {
                        KeyColumns = String.IsNullOrEmpty(keyCols) ? new List<string>() : new List<string>(keyCols.Split(',')),
                        PeriodTypeID = periodTypeID,
                        PeriodTypeName = periodTypeName,
                        IsEquidistant = isEquidistant,
                        IsInstant = isInstant,
                        IncrementBy = inCrementBy,
                        IsMissingAllowed = isMissingAllowed,
                        PeriodStartColumn = periodStartColumn,
                        PeriodEndColumn = periodEndColumn,
                        PeriodInstantColumn = periodInstantColumn,
                        MinValue = minValue,
                        MaxValue = maxValue
                    };
                }
            }

            VirtualTableData virtualTableData = null;
            // Same case-insensitive test as TableData.IsVirtaulTable, so VirtualTableData is
            // non-null exactly when that property is true.
            if (!String.IsNullOrEmpty(tableType) && tableType.ToUpper() == "VIRTUAL")
            {
                string remoteSourceName = string.Empty;
                string remoteDBName = string.Empty;
                string remoteOwnerName = string.Empty;
                string remoteObjectName = string.Empty;
                // The remote columns come from the left join in both query variants, and each
                // stays empty when it is absent or null.
                if ((row.Table.Columns.Contains("REMOTE_DB_NAME")) && (row["REMOTE_DB_NAME"] != null))
                {
                    remoteDBName = row["REMOTE_DB_NAME"].ToString();
                }

                if ((row.Table.Columns.Contains("REMOTE_SOURCE_NAME")) && (row["REMOTE_SOURCE_NAME"] != null))
                {
                    remoteSourceName = row["REMOTE_SOURCE_NAME"].ToString();
                }

                if ((row.Table.Columns.Contains("REMOTE_OWNER_NAME")) && (row["REMOTE_OWNER_NAME"] != null))
                {
                    remoteOwnerName = row["REMOTE_OWNER_NAME"].ToString();
                }

                if ((row.Table.Columns.Contains("REMOTE_OBJECT_NAME")) && (row["REMOTE_OBJECT_NAME"] != null))
                {
                    remoteObjectName = row["REMOTE_OBJECT_NAME"].ToString();
                }

                virtualTableData = new VirtualTableData()
                {
                    RemoteDbName = remoteDBName,
                    RemoteOwnerName = remoteOwnerName,
                    RemoteObjectName = remoteObjectName,
                    RemoteSourceName = remoteSourceName
                };
            }

            // TableID takes the OID. IsSeriesTable stays false whenever the version check skipped
            // parsing.
            TableData tableData = new TableData()
            {
                TableType = tableType,
                SchemaName = schemaName,
                TableID = tableOId,
                TableName = tableName,
                TemporaryType = tempType,
                Comment = comment,
                SessionType = sessionType,
                IsSeriesTable = isSeriesTable,
                Series = series,
                VirtualTableData = virtualTableData
            };

            // The owner goes to the constructor, while the system-table and column-table flags are
            // set afterwards on the node.
            TableTrl table = new TableTrl(schemaName, tableName, ownerName, tableData, Connection);
            table.SystemObject = systemObject;
            table.Is_Column_Table = is_Column_Table;
            return table;
        }

        public override string Description
        {
            get
            {
                // The caption text is passed through Global.GetString rather than returned as a
                // literal.
                return Global.GetString("List of Tables");
            }
        }

        public override string Name
        {
            get
            {
                return "Tables";
            }
        }

        /// <summary>
        /// Reports the list as belonging to a schema, matching the schema given to the constructor.
        /// </summary>
        public bool InSchema
        {
            get
            {
                return true;
            }
        }

        public string ParentDescription
        {
            get
            {
                // Neither a parent description nor a sub-folder is supplied.
                return null;
            }
        }

        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        public int ImageIndex
        {
            get
            {
                // The normal and selected states use the same image index.
                return 810;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return 810;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// A new list is built on each read, so a caller can change it without affecting later
        /// reads. It offers a single Owner column.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
                columns.Add(new SimpleExtraColumn(Global.GetString("Owner"), "4", true));
                return columns;
            }
        }
    }
}
