/*
 * TableDataTab is the Data tab of a table, a DataTabShowTrl whose CreateAdapter chooses the SQL
 * for the table's rows or its row count. Without a data filter, it fills a CommonSql template with
 * the table's identifiers and a row limit. With a filter, it runs the filter's own SQL, turned
 * into a count query when only the count is wanted. The static CreateTrl overloads construct the
 * tab with the Data help topic.
 */
using System;
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.Dbg;
using iAnywhere.Data.SQLAnywhere;
using Quest.Toad.Util;
using Quest.Toad.ConnectionUI;
using iAnywhere.Data.SQLAnywhere.Config;
using Quest.Toad.SAP.Trl.SA.Table;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
    public sealed class TableDataTab:DataTabShowTrl
    {
        /// <summary>
        /// The copy keeps the location, connection, help settings and ReadRows.
        /// </summary>
        public override object Clone()
        {
            TableDataTab dctTrl=new TableDataTab(Location, Connection, HelpFile, HelpTopic);
            dctTrl.ReadRows = ReadRows;
            return dctTrl;
        }

        public TableDataTab(string location, IConnection connection, string helpFile, string helpTopic):base(location, connection, helpFile, helpTopic){}

        #region TrlFileBase
        /// <summary>
        /// Always returns the localized "Data"; any assignment is ignored.
        /// </summary>
        public override string Name
        {
            get
            {
                return Global.GetString("Data");
            }
            set
            {}
        }
        #endregion

        #region DataTabBase
		protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
		{
			if (!(filterInfo is DataFilterInfo) || filterInfo == null || filterInfo.Unfiltered)
			{
				// Create default SQL using table name
				Sql sql;
				object[] args;
				bool limitNotSupported = false;
				if (countOnly)
				{
					sql = CommonSql.TableRowCount;
					// SQL Anywhere connections get two arguments, the Extra[0] value and the
					// object name. Other connections get the schema in front of those two.
					if (connection is iAnywhere.Data.SQLAnywhere.SAConnection) {
						args = new object[] { Parser.Extra[0], Parser.DatabaseObject };
					}
					else {
						args = new object[] { Parser.Schema, Parser.Extra[0], Parser.DatabaseObject };
					}
				}
				else
				   if (ReadRows >= 0)
				{
					sql = CommonSql.SelectTableDataLimited;
					// ReadRows 0 is sent as "1", and for example 500 is sent as "500". This branch
					// uses the two-argument form for every connection type.
					args = new object[] { (ReadRows == 0) ? "1" : ReadRows.ToString(), Parser.Extra[0], Parser.DatabaseObject };
				}
				else
				{
					sql = CommonSql.SelectTableData;
					if (connection is iAnywhere.Data.SQLAnywhere.SAConnection) {
						args = new object[] { Parser.Extra[0], Parser.DatabaseObject };
					}
					else {
						args = new object[] { Parser.Schema, Parser.Extra[0], Parser.DatabaseObject };
					}
				}
                var adapter =
						((Toad.Db.Connection)Connection).Adapter(connection, sql.String(Connection, false), args);
				adapter.OriginalSql = null;
				adapter.SpoolResults = true;

				// Have to read all rows from database
				if (limitNotSupported)
				{
					adapter.ReadRows = ReadRows;
				}
				return adapter;
			}
			else
			{
				DataFilterInfo info = filterInfo as DataFilterInfo;
				string sql = info.Sql;
				if (countOnly)
				{
					// Custom SQL is wrapped whole in the QueryRowCount template. Any other SQL is
					// rewritten for counting by PrepareCountAndExtraColumns.
					sql = info.CustomSql ? 
                        string.Format(CommonSql.QueryRowCount.String(Connection, false), info.Sql) :
                        PrepareCountAndExtraColumns(sql, true);
				}
                
				var adapter = (ToadDataAdapter)Connection.Adapter(connection, sql);
				adapter.OriginalSql = null;
				adapter.SpoolResults = true;
				return adapter;
			}
		}
		#endregion

        #region DataTabBase
        public static ITrl CreateTrl(string trl, IConnection conn)
        {
            return new TableDataTab(trl, conn, "Toad.chm", @"Database_Browser\Data.htm");
        }

        /// <summary>
        /// Appends /DATA to the table's location, whereas the string overload uses the given
        /// location unchanged.
        /// </summary>
        public static ITrl CreateTrl(TableTrl table, IConnection conn)
        {
            return new TableDataTab(table.Location+"/DATA", conn, "Toad.chm", @"Database_Browser\Data.htm");
        }
        #endregion
    }

}
