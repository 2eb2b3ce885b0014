/*
 * Supplies the data grid tab for a materialized view. The constructor wires in the Postgres
 * table-data view control as the show callback. CreateAdapter builds the SQL adapter the grid uses
 * to fetch rows or a row count. An active custom data filter decides the SQL; otherwise one of
 * three shared statements is bound to the parser's schema and object name. Clone carries over only
 * the ReadRows limit.
 */
using System;
using System.Data;
using Quest.Toad.Postgres.Dov;
using Quest.Toad.Postgres.Trl.TdBaseTrls;
using Quest.Toad.Db;
using Quest.Toad.Filter;

namespace Quest.Toad.Postgres.Trl.MaterializedViews
{
    public class MaterializedViewDataTrl : PgDataTabShowTrl
    {
        public override object Clone()
        {
            MaterializedViewDataTrl clone = new MaterializedViewDataTrl(Location, Connection);
            clone.ReadRows = ReadRows;
            return clone;
        }

        /// <summary>
        /// The two strings passed to the base are a .chm file and a page path inside it.
        /// </summary>
        public MaterializedViewDataTrl(string trl, Quest.Toad.Db.IConnection conn) : 
            base(trl, conn, "Toad.chm", "Database_Browser\\Data.htm")
        {
            ShowCallback = PgTableDataViewControl.CreateTdTableDataViewControl;
        }
        
        /// <summary>
        /// Create the adapter for populating the grid.
        /// </summary>
        /// <param name="connection">System Database Connection.</param>
        /// <param name="filterInfo">The filter to apply when querying the data for the grid.</param>
        /// <param name="countOnly">boolean, if true then only the row count is to be queried.</param>
        /// <returns></returns>
        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo,
                                                              bool countOnly)
        {
            DataFilterInfo customDataFilter = filterInfo as DataFilterInfo;
            // This branch runs only when the filter is a DataFilterInfo that is not marked
            // Unfiltered. Any other filter, including null, falls through to the unfiltered
            // statements below.
            if (customDataFilter != null && filterInfo != null && !filterInfo.Unfiltered)
            {
                string sql = customDataFilter.Sql;
                if (countOnly)
                {
                    // Custom SQL is wrapped as the {0} argument of the shared row-count format.
                    // Generated filter SQL is handed to PrepareCountAndExtraColumns with true
                    // instead.
                    if (customDataFilter.CustomSql)
                    {
                        sql =
                            String.Format(CommonSql.QueryRowCount.String(Connection, false), customDataFilter.Sql);
                    }
                    else
                    {
                        sql = PrepareCountAndExtraColumns(sql, true);
                    }
                }
                ToadDataAdapter adapter = (ToadDataAdapter)Connection.Adapter(connection, sql);
                // Both adapter paths clear OriginalSql and turn on SpoolResults before returning
                // the adapter.
                adapter.OriginalSql = null;
                adapter.SpoolResults = true;
                return adapter;
            }

            Sql selectSql;
            object[] parms;
            if (countOnly)
            {
                selectSql = CommonSql.TableRowCount;
                parms = new object[] { Parser.Schema, Parser.DatabaseObject };
            }
            else if (ReadRows >= 0)
            {
                selectSql = CommonSql.SelectTableDataLimited;
                parms = new object[] { Parser.Schema, Parser.DatabaseObject, ReadRows.ToString() };
            }
            else
            {
                selectSql = CommonSql.SelectTableData;
                parms = new object[] { Parser.Schema, Parser.DatabaseObject };
            }
            ToadDataAdapter quoteAdapter = (ToadDataAdapter)Connection.Adapter(connection, selectSql.String(Connection, false), parms);
            quoteAdapter.OriginalSql = null;
            quoteAdapter.SpoolResults = true;
            return quoteAdapter;
        }
    }
}
