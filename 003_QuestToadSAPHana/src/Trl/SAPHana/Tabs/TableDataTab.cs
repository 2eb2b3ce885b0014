/*
 * Data tab for a table: CreateTrl builds the tab at the table's location plus /DATA, and
 * CreateAdapter chooses the query. An active DataFilterInfo supplies its own SQL, which is wrapped
 * for counting when only a row count is needed. Otherwise one of three shared statements is used:
 * a row count, a row-limited select when ReadRows is zero or more, or a full select. Either way
 * the adapter gets OriginalSql cleared and SpoolResults set.
 */
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using System.Data;

using Quest.Toad.SAPHana.Trl.SAPHana.Table;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    public sealed class TableDataTab : DataTabShowTrl
    {
        #region Constructor/Destructor/Finalizers

        /// <summary>
        /// Clone carries ReadRows over as well, so a copy keeps the same row limit.
        /// </summary>
        public override object Clone()
        {
            return new TableDataTab(
                Location, Connection, HelpFile, HelpTopic)
                {
                    ReadRows = ReadRows
                };
        }

        public TableDataTab(string location, IConnection connection, string helpFile, string helpTopic)
            : base(location, connection, helpFile, helpTopic)
        {
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// The getter returns the localized "Data" whatever was assigned, since the setter stores
        /// nothing.
        /// </summary>
        public override string Name
        {
            get
            {
                return Toad.Util.Global.GetString("Data");
            }
            set
            {
            }
        }

        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            Sql sqlToUse;
            object[] parametersToUse;

            var dataFilter = filterInfo as DataFilterInfo;
            // Only an active filter takes this path, meaning one that is a DataFilterInfo and is
            // not marked Unfiltered; anything else falls through to the table queries below.
            if (dataFilter != null && filterInfo != null && !filterInfo.Unfiltered)
            {
                string sql = dataFilter.Sql;

                if (countOnly)
                {
                    // Custom SQL is inserted whole into the row-count template through
                    // string.Format, while generated SQL goes through PrepareCountAndExtraColumns
                    // with true.
                    if (dataFilter.CustomSql)
                    {
                        sql = string.Format(CommonSql.QueryRowCount.String(Connection, false), dataFilter.Sql);
                    }
                    else
                    {
                        sql = PrepareCountAndExtraColumns(sql, true);
                    }
                }

                var adapter = (ToadDataAdapter)Connection.Adapter(connection, sql);
                adapter.OriginalSql = null;
                adapter.SpoolResults = true;

                return adapter;
            }
            
            if (countOnly)
            {
                sqlToUse = CommonSql.TableRowCount;
                parametersToUse = new object[] { Parser.Schema, Parser.DatabaseObject };
            }
            else if (ReadRows >= 0)
            {
                sqlToUse = CommonSql.SelectTableDataLimited;
                parametersToUse = new object[] { ReadRows.ToString(), Parser.Schema, Parser.DatabaseObject };
            }
            else
            {
                sqlToUse = CommonSql.SelectTableData;
                parametersToUse = new object[] { Parser.Schema, Parser.DatabaseObject };
            }

            var retAdapter = ((Connection)Connection).Adapter(connection, sqlToUse.String(Connection, false), parametersToUse);
            retAdapter.OriginalSql = null;
            retAdapter.SpoolResults = true;

            return retAdapter;
        }

        #endregion

        #region Public Functions

        public static ITrl CreateTrl(string trl, IConnection conn)
        {
            return new TableDataTab(trl, conn, "Toad.chm", "Database_Browser\\Data.htm");
        }

        public static ITrl CreateTrl(TableTrl table, IConnection conn)
        {
            return new TableDataTab(table.Location + "/DATA", conn, "Toad.chm", "Database_Browser\\Data.htm");
        }

        #endregion
    }
}
