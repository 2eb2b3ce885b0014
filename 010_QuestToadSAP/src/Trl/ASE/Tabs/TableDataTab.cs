/*
 * Provides the Data tab for a table and chooses, at query time, which SQL the data grid runs.
 * CreateAdapter switches an ASE connection to the table's database. It then uses the filter's SQL
 * when a filter is active, or otherwise a row count, a row-limited select or a full select built
 * from Parser.Schema, Parser.Extra[0] and Parser.DatabaseObject. The two CreateTrl overloads
 * create the tab from a location string or from a TableTrl, and only the TableTrl overload records
 * a ParentObject.
 */
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.ASE.Table;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public sealed class TableDataTab : DataTabShowTrl
    {
        public TableDataTab(string location, IConnection connection, string helpFile, string helpTopic)
            : base(location, connection, helpFile, helpTopic)
        {

        }

        public ITrl ParentObject { get; private set; }

        public override object Clone()
        {
            // ReadRows and ParentObject are carried over, so a copied tab keeps its row limit and
            // its parent.
            return new TableDataTab(Location, Connection, HelpFile, HelpTopic) { ReadRows = ReadRows, ParentObject = ParentObject };
        }

        public override string Name
        {
            get { return Global.GetString("Data"); }
            // Assignments are ignored, so the name is always the localized Data.
            set { }
        }

        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            bool customSql = false;
            DataFilterInfo trlFI = filterInfo as DataFilterInfo;
            Sql sql;
            object[] parameters;

            // On an ASE connection, the current database is set to the table's schema before any
            // SQL runs; other connection types are left unchanged.
            if (connection is Sybase.Data.AseClient.AseConnection && !connection.Database.Equals(Parser.Schema))
            {
                ((Sybase.Data.AseClient.AseConnection)connection).ChangeDatabase(Parser.Schema);
            }            
            // customsql
            if (trlFI != null && filterInfo != null && !filterInfo.Unfiltered)
            {
                string sqlEcho = trlFI.Sql;

                // if we have no count available, we use base-sql as subselect to count
                if (countOnly)
                {
                    
                    if (trlFI.CustomSql)
                    {
                        // Custom SQL is placed into the {0} of the QueryRowCount text, while
                        // generated SQL is rewritten by PrepareCountAndExtraColumns instead.
                        sqlEcho = string.Format(CommonSql.QueryRowCount.String(Connection), trlFI.Sql);
                    }
                    else
                        sqlEcho = PrepareCountAndExtraColumns(sqlEcho, true);
                }

                var result = (ToadDataAdapter)Connection.Adapter(connection, sqlEcho);
                result.OriginalSql = null;
                result.SpoolResults = true;

                return result;
            }

            if (countOnly)
            {
                sql = CommonSql.TableRowCount;
                parameters = new object[] { Parser.Schema, Parser.Extra[0], Parser.DatabaseObject };
            }
            else
                if (ReadRows >= 0)
                {
                    // For example, ReadRows 500 on ASE 15.0 uses the limited select with "500" as
                    // its first parameter. On 12.5.0 or a non-ASE connection the full select runs,
                    // and the adapter's ReadRows is set to 500 below.
                    if (connection is Sybase.Data.AseClient.AseConnection && Connection.Version >= new DatabaseVersion("12.5.3"))
                    {
                        sql = CommonSql.SelectTableDataLimited;
                        parameters = new object[] { ReadRows.ToString(), Parser.Schema, Parser.Extra[0], Parser.DatabaseObject };
                    }
                    else
                    {
                        sql = CommonSql.SelectTableData;
                        customSql = true;
                        parameters = new object[] { Parser.Schema, Parser.Extra[0], Parser.DatabaseObject };
                    }
                }
                else
                {
                    // A negative ReadRows means no row limit.
                    sql = CommonSql.SelectTableData;
                    parameters = new object[] { Parser.Schema, Parser.Extra[0], Parser.DatabaseObject };
                }

            {
                var result = (ToadDataAdapter)Connection.Adapter(connection, sql.String(Connection), parameters);
                result.OriginalSql = null;
                result.SpoolResults = true;

                if (customSql)
                    result.ReadRows = ReadRows;

                return result;
            }
        }

        public static ITrl CreateTrl(string trl, IConnection conn)
        {
            return new TableDataTab(trl, conn, "Toad.chm", "Database_Browser\\Data.htm");
        }

        public static ITrl CreateTrl(TableTrl table, IConnection conn)
        {
            // The location gets /DATA appended, and the table is kept as ParentObject.
            return new TableDataTab(table.Location + '/' + "DATA", conn, "Toad.chm", "Database_Browser\\Data.htm") { ParentObject = table };
        }
    }
}
