/*
 * Builds the data adapter that reads a table's rows, or just its row count, for the data tab. With
 * an active filter, CreateAdapter runs the filter's SQL as written. Otherwise it switches the
 * native connection to the parser's schema, chooses a count, limited or full select, and picks an
 * Adapter overload by driver flags. It then sets the command's row cap and turns autocommit on.
 * IsAccessProcedure and BuildAccessProcedureSQL turn a stored procedure into an execute statement
 * with quoted parameter values.
 */
using System;
using System.Data;
using System.Configuration;
using System.Text;

using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Trl;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.DataTab
{
    public sealed class DataTabShowTrl : Toad.Trl.DataTabShowTrl
    {
        #region ICloneable Members

        public override object Clone()
        {
            // The clone keeps location, connection, help settings and ReadRows, so it reads the
            // same object with the same cap.
            return new DataTabShowTrl(this.Location, this.Connection, this.HelpFile, this.HelpTopic) { ReadRows = this.ReadRows };
        }

        #endregion


        /***********************************************************************
        * Constructors                                                         *
        ***********************************************************************/
        public DataTabShowTrl(string location, IConnection connection, string helpFile, string helpTopic) :
            base(location, connection, helpFile, helpTopic)
        {
           
        }

        /***********************************************************************
         * IAdapterProvider interface methods                                 *
         ***********************************************************************/
        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            ToadDataAdapter adapter = null;
            DataFilterInfo dataFilterInfo = filterInfo as DataFilterInfo;
            // An active filter wins. Its SQL runs as written, and none of the schema switch, row
            // cap or autocommit steps below apply.
            if (dataFilterInfo != null && !dataFilterInfo.Unfiltered)
            {
                adapter = ((Connection)this.Connection).Adapter(connection, dataFilterInfo.Sql);
            }
            else
            {
                NativeOdbcConnection nativeConnection = (NativeOdbcConnection)connection;
                nativeConnection.ChangeDatabase(this.Parser.Schema);

                Sql sql = null;
                // countOnly picks the row-count statement. Otherwise the limited select needs
                // three things: a Jet connection or SupportsLimit, a positive ReadRows, and a
                // connection without IsNetezza. For example, ReadRows = 500 with SupportsLimit
                // gives SelectTableDataLimited, while ReadRows = 0 gives SelectTableData.
                if (countOnly)
                {
                    sql = CommonSql.TableRowCount;
                }
                else
                {
                    if ((nativeConnection.IsJetEngineConnection || OdbcScheme.SupportsLimit(this.Connection))
                        && ReadRows > 0 && !nativeConnection.IsNetezza)
                    {
                        sql = CommonSql.SelectTableDataLimited;
                    }
                    else
                    {
                        sql = CommonSql.SelectTableData;
                    }
                }

                // The first matching driver flag decides the overload, so the order of these
                // checks matters when several flags are set.
                if (nativeConnection.IsInformix)
                {
                    adapter = ((Connection)this.Connection).Adapter(connection, sql, Parser.DatabaseObject);
                }
                else if (nativeConnection.DBMSInformation.DBMSName.IndexOf("ACCESS", StringComparison.InvariantCultureIgnoreCase) >= 0 && IsAccessProcedure(nativeConnection))
                {
                    // Taken when the DBMS name contains ACCESS in any case and the object is one
                    // of the schema's procedures. An execute statement then replaces the select.
                    adapter = ((Connection)this.Connection).Adapter(connection, this.Parser, BuildAccessProcedureSQL());
                }
                else if (nativeConnection.IsJetEngineConnection && ReadRows > 0)
                {
                    adapter = ((Connection)this.Connection).Adapter(connection, sql, ReadRows.ToString(), Parser.DatabaseObject);
                }
                else if (nativeConnection.IsUniVerse)
                {
                    // Applies when the schema is set and is not the localized <None> text. A dot
                    // and a quoted placeholder are appended, and the schema is passed before the
                    // object name. ReadRows is added only when limits are supported and positive.
                    if (!string.IsNullOrEmpty(Parser.Schema) && !Parser.Schema.Equals(Global.GetString("<None>"), StringComparison.InvariantCultureIgnoreCase))
                    {
                        string uvSql = sql.String(Connection, false) + ".{{Quote(?)}}";
                        if (OdbcScheme.SupportsLimit(this.Connection) && ReadRows > 0)
                        {
                            adapter = ((Connection)this.Connection).Adapter(connection, uvSql, Parser.Schema, Parser.DatabaseObject, ReadRows);
                        }
                        else
                        {
                            adapter = ((Connection)this.Connection).Adapter(connection, uvSql, Parser.Schema, Parser.DatabaseObject);
                        }
                    }
                    else if (OdbcScheme.SupportsLimit(this.Connection) && ReadRows > 0)
                    {
                        adapter = ((Connection)this.Connection).Adapter(connection, sql, Parser.DatabaseObject, ReadRows);
                    }
                    else
                    {
                        adapter = ((Connection)this.Connection).Adapter(connection, sql, Parser.DatabaseObject);
                    }
                }
                else if (nativeConnection.IsNetezza)
                {
                    // Only the unlimited select reaches this branch, because the statement choice
                    // above never gives the limited select when IsNetezza is set.
                    adapter = ((Connection)this.Connection).Adapter(connection, this.Parser, sql.String(Connection, false));
                }
                else
                {
                    if (OdbcScheme.SupportsLimit(this.Connection) && ReadRows > 0)
                    {
                        adapter = ((OdbcToadConnection)this.Connection).AdapterLimitted(connection, this.Parser, ReadRows, sql.String(Connection, false));
                    }
                    else
                    {
                        adapter = ((Connection)this.Connection).Adapter(connection, this.Parser, sql.String(Connection, false));
                    }
                }
                // The command cap is set unless the statement limits its rows itself (MariaDB's driver adds a
                // second LIMIT for a cap). -1 means no cap.
                if (ReadRows > 0 && sql != CommonSql.SelectTableDataLimited)
                {
                    ((OdbcCommand)adapter.DbDataAdapter.SelectCommand).RowLimit = ReadRows;
                }
                else
                {
                    ((OdbcCommand)adapter.DbDataAdapter.SelectCommand).RowLimit = -1;
                }

                adapter.OriginalSql = null;
                adapter.SpoolResults = true;
                try
                {
                    // A driver that refuses autocommit only logs a debug line, and the adapter is
                    // still returned.
                    nativeConnection.SetAutoCommit(true);
                }
                catch(NativeOdbcException ex)
                {
                    Debug.WriteLine("Failed set autocommit on DataTab Trl.\r\n" + ex.Message);
                }
            }
            // Every adapter is reset to report missing objects, except when the connection's
            // provider type is the string "PostgreSQL".
            if (adapter != null)
            {
                adapter.SuppressObjectDoesNotExistError = false;
                if(this.Connection != null && this.Connection.ConnectOptions.ProviderType == "PostgreSQL")
                {
                    adapter.SuppressObjectDoesNotExistError = true;
                }
            }
            return adapter;
        }

        private bool IsAccessProcedure(NativeOdbcConnection conn)
        {
            // Rolls back right after reading the procedure list. It returns true on the first row
            // whose PROCEDURE_NAME exactly matches the object name, with case counting, and skips
            // rows whose name is null.
            FastTable table = conn.GetProcedures(this.Parser.Schema);
            this.Connection.RollbackConnection(conn);
            foreach (FastRow row in table.Rows)
            {
                if (row["PROCEDURE_NAME"] != null && row["PROCEDURE_NAME"].ToString().Equals(this.Parser.DatabaseObject))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds "execute", then the object name, quoted only when the scheme says it needs
        /// quoting. Parameter values are requested only when the object has parameters. If none
        /// come back, the statement is just execute and the name.
        /// </summary>
        private string BuildAccessProcedureSQL()
        {
            StringBuilder outSql = new StringBuilder();
            TrlScheme trlScheme = (TrlScheme)this.Connection.Scheme;
            outSql.Append("execute ");
            if (trlScheme.NeedsQuoteInSql(Connection, this.Parser.DatabaseObject))
            {
                outSql.Append(trlScheme.Quote(Connection, this.Parser.DatabaseObject));
            }
            else
            {
                outSql.Append(this.Parser.DatabaseObject);
            }
            OdbcParameterCollection parameters = ((OdbcToadConnection)this.Connection).ObtainParameters(this.Parser.Schema, this.Parser.DatabaseObject);
            object[] actionValues = null;
            if (parameters.Count > 0)
            {
                actionValues = ActionManager.StatementParameters(this.Connection, parameters);
            }
            if (actionValues != null && actionValues.Length > 0)
            {
                System.Configuration.CommaDelimitedStringCollection parameterValues = new System.Configuration.CommaDelimitedStringCollection();
                foreach (System.Data.Common.DbParameter parameter in actionValues)
                {
                    // String values are unquoted and then quoted again, so a value that arrives
                    // quoted ends up quoted once. Other values are cast to string as they are. The
                    // collection joins the values with commas.
                    if (Global.IsDbTypeStringType(parameter.DbType))
                    {
                        string noFmtParam = trlScheme.Unquote(Connection, parameter.Value.ToString(), false);
                        parameterValues.Add(trlScheme.Quote(Connection, noFmtParam, false));
                    }
                    else
                    {
                        parameterValues.Add((string)parameter.Value);
                    }
                }
                outSql.Append(" ");
                outSql.Append(parameterValues.ToString());
            }
            return outSql.ToString();
        }
    }
}
