using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;
using RALLEREXService.Common.Config;
using log4net;

namespace RALLEREXService.DBConnector
{
    /// <summary>
    /// Each call opens its own connection and disposes it before returning, so no connection or
    /// transaction spans two calls. The properties set the default account, port and schema, and
    /// several methods can override them.
    /// </summary>
    public class DBHelper
    {
        public bool UseRallerexAppServerConnect { get; set; }
        public bool UseInternalPort { get; set; }

        public string DatabaseName { get; set; } = Connector.HubInformationSchema;

        public DBHelper(bool useRallerexAppServerConnect = false, bool useInternalPort = false, string databaseName = Connector.HubInformationSchema)
        {
            UseRallerexAppServerConnect = useRallerexAppServerConnect;
            UseInternalPort = useInternalPort;
            DatabaseName = databaseName;
        }

        /// <summary>
        /// Both branches pass the same arguments, so this always uses the helper's current
        /// settings.
        /// </summary>
        IDbConnection GetOpenConnection() => UseRallerexAppServerConnect ? Connector.GetOpenConnection(UseRallerexAppServerConnect, DatabaseName, UseInternalPort) : Connector.GetOpenConnection(UseRallerexAppServerConnect, DatabaseName, UseInternalPort);

        /// <summary>
        /// Each argument overrides the matching helper setting only when supplied. A null, empty or
        /// whitespace database name keeps DatabaseName, and a null flag keeps the property value.
        /// </summary>
        IDbConnection GetOpenConnection(string databaseName, bool? isSpecialUser = null, bool? isInternalPort = null)
        {
            string use_database = DatabaseName;
            bool isUseSpecialUser = UseRallerexAppServerConnect;
            bool isUseInternalPort = UseInternalPort;

            // we have overrides
            if (!string.IsNullOrEmpty(databaseName) && !string.IsNullOrWhiteSpace(databaseName))
            {
                use_database = databaseName;
            }

            if (isSpecialUser.HasValue)
            {
                isUseSpecialUser = isSpecialUser.Value;
            }

            if (isInternalPort.HasValue)
            {
                isUseInternalPort = isInternalPort.Value;
            }

            return Connector.GetOpenConnection(isUseSpecialUser, use_database, isUseInternalPort);
        }

        /// <summary>
        /// The account comes from the argument, not from UseRallerexAppServerConnect. The schema and
        /// port come from the helper.
        /// </summary>
        IDbConnection GetOpenConnection(bool isRallerexAppServerUser) => UseRallerexAppServerConnect ? Connector.GetOpenConnection(isRallerexAppServerUser, DatabaseName, UseInternalPort) : Connector.GetOpenConnection(isRallerexAppServerUser, DatabaseName, UseInternalPort);

        /// <summary>
        /// QuerySingle throws unless exactly one row comes back. The databaseName default means the
        /// schema is hub_information_schema unless one is passed, whatever DatabaseName holds.
        /// </summary>
        public dynamic QueryWithoutEntity(string sql, object param = null,
            string databaseName= Connector.HubInformationSchema)
        {
            using (var conn = GetOpenConnection(databaseName))
            {
                return conn.QuerySingle(sql, param);
            }
        }

        /// <summary>
        /// Gets back dynamic rows using the helper's default connection
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="buffered"></param>
        /// <param name="commandTimeout"></param>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public IEnumerable<dynamic> Query(string sql, object param = null, bool buffered = true,
            int? commandTimeout = null, CommandType? commandType = null)
        {
            // Buffered defaults to true. With buffered false the rows are streamed while the
            // connection stays open during enumeration.
            if (!buffered)
                return QueryUnbuffered(sql, param, commandTimeout, commandType);
            using (var conn = GetOpenConnection())
            {
                return conn.Query(sql, param, null, buffered, commandTimeout, commandType);
            }
        }

        private IEnumerable<dynamic> QueryUnbuffered(string sql, object param, int? commandTimeout, CommandType? commandType)
        {
            using (var conn = GetOpenConnection())
            {
                foreach (var row in conn.Query(sql, param, null, false, commandTimeout, commandType))
                    yield return row;
            }
        }

        /// <summary>
        /// Adds one parameter per dictionary entry with the key as the name. A null command or
        /// dictionary adds nothing.
        /// </summary>
        public static void SetParameters(IDbCommand command, Dictionary<string, object> parameters)
        {
            if (parameters != null && command != null)
            {
                foreach (string key in parameters.Keys)
                {
                    IDbDataParameter parameter = command.CreateParameter();
                    parameter.Value = parameters[key];
                    parameter.ParameterName = key;
                    command.Parameters.Add(parameter);
                }
            }
        }

        /// <summary>
        /// Like the dynamic Query, except that the schema defaults to hub_information_schema rather
        /// than DatabaseName, and the rows are always materialized into a list.
        /// </summary>
        public List<T> Query<T>(string sql, object param = null, string databaseName = Connector.HubInformationSchema,
            bool buffered = true,
            int? commandTimeout = null, CommandType? commandType = null)
        {
            using (var conn = GetOpenConnection(databaseName))
            {
                return conn.Query<T>(sql, param, null, buffered, commandTimeout, commandType).AsList();
            }
        }

        /// <summary>
        /// Strongly typed query run as the automation user against the automation schema
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="buffered"></param>
        /// <param name="commandTimeout"></param>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public List<T> QueryAutomation<T>(string sql, object param = null, bool buffered = true, int? commandTimeout = null,
            CommandType? commandType = null)
        {
            // Always uses the automation account and schema, whatever the helper settings are.
            using (var conn = Connector.GetAutomationOpenConnection())
            {
                return conn.Query<T>(sql, param, null, buffered, commandTimeout, commandType).AsList();
            }
        }


        /// <summary>
        /// Strongly typed query using a reusable POCO and param object
        /// </summary>
        /// <typeparam name="T">Result POCO</typeparam>
        /// <param name="sql">SQL command</param>
        /// <param name="param">Anonymous param object</param>
        /// <param name="commandTimeout"></param>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public async Task<IEnumerable<T>> QueryAsync<T>(string sql, object param = null, int? commandTimeout = null,
            CommandType? commandType = null)
        {
            // The await sits inside the using block, so the connection stays open until the query
            // completes.
            using (var conn = GetOpenConnection())
            {
                return await conn.QueryAsync<T>(sql, param, null, commandTimeout, commandType);
            }
        }

        /// <summary>
        /// Same as Query but only ever gets back 1 poco
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="useSpecialUser"></param>
        /// <param name="databaseName"></param>
        /// <param name="buffered"></param>
        /// <param name="commandTimeout"></param>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public T QueryOne<T>(string sql, object param = null, bool? useSpecialUser = null,
            string databaseName = "",
            bool buffered = true, int? commandTimeout = null,
            CommandType? commandType = null) where T : class
        {
            List<T> list;
            // The default empty databaseName keeps DatabaseName. useSpecialUser null keeps the
            // helper setting. The port always follows the helper.
            using (var conn = GetOpenConnection(databaseName, useSpecialUser))
            {
                list = conn.Query<T>(sql, param, null, buffered, commandTimeout, commandType).AsList();
                // Returns null when there are no rows and the first row when there are several, so
                // extra rows are silently ignored.
                return list == null || !list.Any() ? default(T) : list.ToList()[0];
            }
        }

        /// <summary>
        /// Simply execute, typically inserts updates deletes
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="isRallerexAppserverUser">set to true to connect as the app server user</param>
        /// <param name="commandTimeout"></param>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public int Execute(string sql, object param = null, bool useSpecialUser = false, int? commandTimeout = null,
            CommandType? commandType = null)
        {
            // The useSpecialUser argument, not the helper property, picks the account. It
            // defaults to the calling user.
            using (var conn = GetOpenConnection(useSpecialUser))
            {
                // Returns the affected row count as reported by the provider.
                return conn.Execute(sql, param, null, commandTimeout, commandType);
            }
        }

        /// <summary>
        /// Query that only ever returns 1 value, the first one found
        /// </summary>
        /// <typeparam name="T">Type the value should be cast to</typeparam>
        /// <param name="sql">Statement to execute and just get back first single value found</param>
        /// <param name="param">param object</param>
        /// <returns></returns>
        public T ExecuteScalar<T>(string sql, object param = null, string databaseName = Connector.HubInformationSchema)
        {
            // A passed databaseName overrides DatabaseName. A null or empty one keeps it.
            using (var conn = GetOpenConnection(databaseName))
            {
                return conn.ExecuteScalar<T>(sql, param);
            }
        }

        public T ExecuteScalarAutomation<T>(string sql, object param = null)
        {
            using (var conn = Connector.GetAutomationOpenConnection())
            {
                return conn.ExecuteScalar<T>(sql, param);
            }
        }

        /// <summary>
        /// Executes a stored procedure with the given parameters and
        /// returns the first value of its result
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="command">stored procedure</param>
        /// <param name="paras">param/value pairs</param>
        /// <returns>first value of the result</returns>
        public T Execute<T>(string command, Dictionary<string, object> paras)
        {
            using (IDbConnection cnx = GetOpenConnection())
            {
                using (IDbCommand dat = cnx.CreateCommand())
                {
                    dat.CommandText = command;
                    dat.CommandType = CommandType.StoredProcedure;

                    if (paras != null)
                    {
                        foreach (string key in paras.Keys)
                        {
                            IDbDataParameter parameter = dat.CreateParameter();
                            parameter.Value = paras[key];
                            parameter.ParameterName = key;
                            dat.Parameters.Add(parameter);
                        }
                    }

                    // The direct cast throws when the procedure returns nothing (null for a value
                    // type T) or DBNull, or when the value has a different boxed type. For
                    // example, a BIGINT result cast to int throws.
                    return (T)dat.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Executes a stored procedure without any return value
        /// </summary>
        /// <param name="command">stored procedure name</param>
        /// <param name="paras">paramdictionary/value pairs</param>
        /// <param name="parasDirection">optional param directions</param>
        public void CallStoredProcedure(string command, Dictionary<string, object> paras, Dictionary<string,ParameterDirection> parasDirection = null)
        {
            // Runs under the helper's default connection settings. Parameters missing from
            // parasDirection are input parameters.
            using (IDbConnection conn = GetOpenConnection())
            {
                using (IDbCommand dat = conn.CreateCommand())
                {
                    dat.CommandText = command;
                    dat.CommandType = CommandType.StoredProcedure;

                    if (paras != null)
                    {
                        foreach (string key in paras.Keys)
                        {
                            IDbDataParameter parameter = dat.CreateParameter();
                            parameter.Value = paras[key];
                            parameter.ParameterName = key;
                            parameter.Direction = GetParameterDirection(key, parasDirection);
                            dat.Parameters.Add(parameter);
                        }
                    }

                    // ExecuteScalar is used only to run the procedure and its result is discarded.
                    // Output values are on the command's parameters, which are disposed with it,
                    // so they are not returned.
                    dat.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Executes a stored procedure without any return value
        /// </summary>
        /// <param name="command">stored procedure name</param>
        /// <param name="paras">paramdictionary/value pairs</param>
        /// <param name="parasDirection">optional param directions</param>
        public void CallStoredProcedureAutomation(string command, Dictionary<string, object> paras, Dictionary<string, ParameterDirection> parasDirection = null)
        {
            // Same as CallStoredProcedure but always as the automation account against the
            // automation schema.
            using (IDbConnection conn = Connector.GetAutomationOpenConnection())
            {
                using (IDbCommand dat = conn.CreateCommand())
                {
                    dat.CommandText = command;
                    dat.CommandType = CommandType.StoredProcedure;

                    if (paras != null)
                    {
                        foreach (string key in paras.Keys)
                        {
                            IDbDataParameter parameter = dat.CreateParameter();
                            parameter.Value = paras[key];
                            parameter.ParameterName = key;
                            parameter.Direction = GetParameterDirection(key, parasDirection);
                            dat.Parameters.Add(parameter);
                        }
                    }

                    dat.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Input is the fallback when no direction map is given or when the key has no entry.
        /// Lookups use the dictionary's own key comparer.
        /// </summary>
        private ParameterDirection GetParameterDirection(string key, Dictionary<string, ParameterDirection> parasDirection)
        {
            if (parasDirection == null)
                return ParameterDirection.Input;




            ParameterDirection parameterDirection;
            if (parasDirection.TryGetValue(key, out parameterDirection))
                return parameterDirection;

            return ParameterDirection.Input;
        }
    }
}
