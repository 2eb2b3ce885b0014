/*
 * Wraps the scheduler's database access in static methods over IDbConnection. It reads due scripts
 * with their connection mediators and variables, writes run status and logs through stored
 * procedures, stores an RSA key pair, sends error notifications and rewrites stored encryption
 * keys. Connections come either from the caller or from GetConnection(). GetConnection() uses the
 * credentials set by InitUser when present and otherwise an automation connection, falling back to
 * a test connection in test mode. Query text lives in constant fields with ?-named placeholders,
 * and procedure calls go through ExecuteProcedure with a name-to-value dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Security;
using RALLEREXService.DBConnector;

namespace Toad.Scheduler.Helpers
{
    /// <summary>
    /// All members are static. The only state that changes is the pair of credential fields. Each
    /// method either works on a connection handed in by the caller or obtains its own through
    /// GetConnection() and closes it.
    /// </summary>
    internal class SqlEngine
    {
        #region Private fields
        /// <summary>
        /// Set only by InitUser. A non-empty value switches every later GetConnection() call in the
        /// process to the credentialed hub connection.
        /// </summary>
        private static string userName = null;
        /// <summary>
        /// Paired with userName and passed unchanged to GetConnection(user, psw).
        /// </summary>
        private static string password = null;

        /// <summary>
        /// Selects scripts due to run: object type SCRIPT, status SCHEDULED and next_execution
        /// already in the past. The inner join keeps only scripts that have a hub object whose
        /// database name is 'data_' plus the owner, so owner 'sales' with id 'nightly' needs
        /// database_name 'data_sales' and object_name 'nightly'. display_name falls back to the
        /// script id when the hub object has none.
        /// </summary>
        private const string getScriptSql = @"
      SELECT  
        s.owner,
        s.script_Id,
        s.script_name,
        s.description,
        s.next_execution,
        s.status ,
        s.user_id ,
        s.user_password ,
        s.user_domain,
        s.encryption_key,
        s.script,
        s.test_connection,
        s.max_execution_minutes,
        IFNULL(o.display_name, s.script_Id) as display_name
      FROM _toad_automation.toad_auto_scripts s
      INNER JOIN hub_information_schema.hub_objects o ON concat('data_',s.owner)=o.database_name AND s.script_Id=o.object_name
      WHERE 
          s.object_type = 'SCRIPT'
        and s.status = 'SCHEDULED'
        and s.next_execution < now() ";

        /// <summary>
        /// Lists the mediator and key of each connection attached to a script, matching connection
        /// info on both id and owner. Because the join is LEFT, a connection key with no info row
        /// yields a row with a NULL mediator, which GetMediatorsAndKeys skips.
        /// </summary>
        private const string getConnectionSql = @"
        SELECT 
           info.mediator 
          , info.encription_key
        FROM 
          _toad_automation.toad_auto_get_all_connection_keys connection_keys LEFT JOIN _toad_automation.toad_auto_get_all_connection_info info ON
          connection_keys.connection_id = info.connection_id and
          connection_keys.connection_owner = info.owner
        WHERE  
          connection_keys.script_owner = ?ScriptOwner 
          AND connection_keys.script_id = ?ScriptId ";

        /// <summary>
        /// Returns one row per variable of the script, with its default and current value. Because
        /// of the LEFT join, a script with no variables still returns one row whose name is NULL.
        /// An owner and id that match no script return no row at all.
        /// </summary>
        private const string getVariableSql = @"
        SELECT 
           variables.name 
          , variables.default_value
          , variables.value
        FROM 
         _toad_automation.toad_auto_scripts scripts LEFT JOIN _toad_automation.toad_auto_get_all_variables variables ON
          scripts.owner = variables.owner and
          scripts.script_id = variables.script_id
        WHERE  
          scripts.owner = ?ScriptOwner 
          AND scripts.script_id = ?ScriptId ";

        /// <summary>
        /// Clears the current value of every variable of one script and leaves default_value
        /// untouched. The next GetVariablesAndValues call therefore falls back to the defaults.
        /// </summary>
        private const string setValueNull = @"
      UPDATE _toad_automation.toad_auto_script_variables SET value  = null
      WHERE  
          owner = ?ScriptOwner 
          AND script_id = ?ScriptId";
        
        /// <summary>
        /// Uses the same join as getConnectionSql, narrowed to one connection id, and returns that
        /// connection info's owner. The condition on info.connection_id sits in the WHERE clause,
        /// so a connection with no info row produces no row rather than a NULL owner.
        /// </summary>
        private const string getConnectionOwner = @"
        SELECT 
            info.owner
        FROM 
          _toad_automation.toad_auto_get_all_connection_keys connection_keys LEFT JOIN _toad_automation.toad_auto_get_all_connection_info info ON
          connection_keys.connection_id = info.connection_id and
          connection_keys.connection_owner = info.owner
        WHERE  
          connection_keys.script_owner = ?ScriptOwner 
          AND connection_keys.script_id = ?ScriptId 
          AND info.connection_id = ?ConnectionId";

        /// <summary>
        /// Upserts the private key stored under name 'default' and type 'RSA'. ?key appears twice,
        /// for the insert value and for the ON DUPLICATE KEY update, and the command binds a single
        /// parameter named key for both.
        /// </summary>
        private const string insertPrivateKey = @" INSERT INTO _toad_automation.toad_auto_private_keys (`key_name`, 
      `key_type`,
      `key_private`)
      VALUES('default', 'RSA', ?key)  ON DUPLICATE KEY UPDATE `key_private`= ?key";

        /// <summary>
        /// Reads the stored private key bytes for the fixed 'default'/'RSA' entry.
        /// </summary>
        private static string getPrivateKey = @" SELECT key_private FROM _toad_automation.toad_auto_private_keys WHERE 
      key_name = 'default' AND key_type = 'RSA'";

        /// <summary>
        /// Public-key counterpart of insertPrivateKey, storing the key as text in key_pem under the
        /// same fixed name and type.
        /// </summary>
        private const string insertPublicKey = @" INSERT INTO _toad_automation.toad_auto_public_keys (`key_name`, 
      `key_type`,
      `key_pem`)
      VALUES('default', 'RSA', ?key) ON DUPLICATE KEY UPDATE `key_pem` = ?key";

        /// <summary>
        /// Reads the PEM text of the fixed 'default'/'RSA' public key. No row means no public key
        /// has been stored yet.
        /// </summary>
        private const string checkIfExistPublicKey = @"SELECT key_pem FROM _toad_automation.toad_auto_public_keys 
      WHERE `key_name` = 'default' 
        AND `key_type` = 'RSA'";

        /// <summary>
        /// Finds users who have a share on the object with can_manage = 1. GetNotificationRecipient
        /// builds the database parameter as 'data_' plus the script owner.
        /// </summary>
        private static string selectManagers = @"select X.username, Y.can_manage 
            from hub_information_schema.hub_get_all_users X 
            inner join hub_information_schema.hub_get_object_shares Y on X.username = Y.shared_with
            where Y.database_name = ?database and Y.object_name = ?scriptId and Y.can_manage = 1 ";

        /// <summary>
        /// Returns a visibility only for objects whose public_can_manage is 1 (&amp;&amp; acts as
        /// AND here). An object that is public but not publicly manageable gives no row, so no
        /// users are added for it.
        /// </summary>
        private static string selectVisibility = @"select go.visibility, go.public_can_manage  
        from hub_information_schema.hub_get_objects  go
        where  go.database_name = ?database 
        and go.object_name = ?scriptId && go.public_can_manage = 1";
        /// <summary>
        /// Every hub user. Used only when the script is public and publicly manageable.
        /// </summary>
        private static string selectUsers = @"select X.username
        from hub_information_schema.hub_get_all_users X";

        /// <summary>
        /// Distinct non-null keys in use by scripts, so a key shared by many scripts appears once.
        /// </summary>
        private static string getScriptEncryptionKeys = @" SELECT distinct encryption_key FROM _toad_automation.toad_auto_scripts where encryption_key is not null";

        /// <summary>
        /// Replaces the key on every script row that carries the old key, not on one script only.
        /// </summary>
        private const string updateScriptEncryptionKey = @"
      UPDATE _toad_automation.toad_auto_scripts SET encryption_key  = ?NewEncryptionKey
      WHERE  
          encryption_key = ?OldEncryptionKey";

        /// <summary>
        /// Connection-level counterpart of getScriptEncryptionKeys, reading the encription_key
        /// column of script connections.
        /// </summary>
        private static string getScriptConnectionEncryptionKeys = @" 
      SELECT distinct encription_key FROM _toad_automation.toad_auto_script_connections where encription_key is not null";

        /// <summary>
        /// Rewrites every script connection row holding the old key to the new key.
        /// </summary>
        private const string updateScriptConnectionEncryptionKey = @"
      UPDATE _toad_automation.toad_auto_script_connections SET encription_key  = ?NewEncryptionKey
      WHERE  
          encription_key = ?OldEncryptionKey";

        #endregion

        #region Internal methods
        /// <summary>
        /// Opens the caller's connection if needed and reads all due scripts. Each script then
        /// loads its connections and variables over that same connection. GetScripts has already
        /// disposed its reader before the loop starts, so each per-script call can run its own
        /// commands on the connection. The connection is left open for the caller.
        /// </summary>
        internal static List<Script> GetScriptsAndConnections(IDbConnection connection)
        {
            LogExecution.WriteLogExtended("Enter GetScriptsAndConnections();");
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            // GetScripts never returns null, so the loop simply runs zero times when nothing is
            // due or the query failed.
            List<Script> list = GetScripts(connection);
            foreach (Script script in list)
            {
                script.CreateConnections(connection);
                script.CreateVariables(connection);
            }
            LogExecution.WriteLogExtended("Exit GetScriptsAndConnections();");
            return list;
        }

        /// <summary>
        /// Runs getScriptSql and turns each row into a Script with Script.GetScript. Any exception
        /// is logged and the scripts read before the failure are returned, so the list can be
        /// partial or empty but is never null.
        /// </summary>
        private static List<Script> GetScripts(IDbConnection connection)
        {
            List<Script> scriptsList = new List<Script>();
            try
            {
                IDbCommand cmd = connection.CreateCommand();
                cmd.CommandText = getScriptSql;
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var script = Script.GetScript(reader);
                        // Rows that give no script or an empty FullName are dropped without a log
                        // entry.
                        if ( script != null && !string.IsNullOrEmpty(script.FullName))
                        {
                            scriptsList.Add(script);
                        }
                    }
                }
            }
            catch ( Exception e )
            {
                LogExecution.WriteError(null, null, null, "Exception in GetScripts ", e);
            }
            return scriptsList;
        }

        /// <summary>
        /// Adds a parameter with an explicit DbType, unlike GetDataParameter, which leaves the type
        /// to the provider.
        /// </summary>
        private static void CreateParam (IDbCommand cmd, DbType paramType, string name, object value)
        {
            var param = (IDbDataParameter)cmd.CreateParameter();
            param.DbType = paramType;
            param.ParameterName = name;
            param.Value = value;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Looks up the owner of one connection's info for a script, on a connection of its own
        /// that is disposed on exit. With several rows each overwrites result, so the last owner
        /// wins; with no row the result is null. On any exception the script owner passed in is
        /// returned instead.
        /// </summary>
        internal static string GetConnectionOwner(string owner, string scriptId, string connectionId)
        {
            LogExecution.WriteLogExtended("Enter GetConnectionOwner();");
            string result = null;
            try
            {
                using (IDbConnection con = GetConnection())
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }

                    IDbCommand cmd = con.CreateCommand();
                    cmd.CommandText = getConnectionOwner;
                    CreateParam(cmd, DbType.String, "?ScriptOwner", owner);
                    CreateParam(cmd, DbType.String, "?ScriptId", scriptId);
                    CreateParam(cmd, DbType.String, "?ConnectionId", connectionId);

                    LogExecution.WriteLogExtended($"GetConnectionOwner: Owner - {owner}");
                    LogExecution.WriteLogExtended($"GetConnectionOwner ScriptId - {scriptId}");
                    LogExecution.WriteLogExtended($"GetConnectionOwner: ConnectionId - {connectionId}" );
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader != null)
                        {
                            while (reader.Read())
                            {
                                result = GetStringValue(reader, 0);
                            }
                        }

                    }
                }
            }
            catch ( Exception e)
            {
                LogExecution.WriteError(owner, scriptId, null, "Exception in GetConnectionOwner ", e);
                result = owner;
            }
            LogExecution.WriteLogExtended("Exit GetConnectionOwner();");
            return result;
        }

        /// <summary>
        /// Builds name/value pairs for a script's variables. The current value is preferred, and
        /// the default is used when the value is NULL or empty: row (x, '5', NULL) gives (x, '5'),
        /// (x, '5', '') also gives (x, '5'), and (x, NULL, '7') gives (x, '7'). The caller's
        /// connection is opened if needed but not closed. Errors are logged and the pairs read so
        /// far are returned.
        /// </summary>
        internal static List<KeyValuePair<string, string>> GetVariablesAndValues(IDbConnection connection, string owner, string scriptId)
        {
            LogExecution.WriteLogExtended("Enter GetVariablesAndValues();");
            List<KeyValuePair<string, string>> variables = new List<KeyValuePair<string, string>>();
            try 
            {
                var con = connection;
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                IDbCommand cmd = con.CreateCommand();
                cmd.CommandText = getVariableSql;
                CreateParam(cmd, DbType.String, "?ScriptOwner", owner);
                CreateParam(cmd, DbType.String, "?ScriptId", scriptId);

                LogExecution.WriteLogExtended($"GetVariables: Owner - {owner}");
                LogExecution.WriteLogExtended($"GetVariables ScriptId - {scriptId}");
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            string variableName = GetStringValue(reader, 0);
                            // Skips the single NULL-name row that the LEFT join produces for a
                            // script without variables.
                            if (!string.IsNullOrWhiteSpace(variableName))
                            {
                                string value = null;
                                if (!reader.IsDBNull(2))
                                {
                                    value = GetStringValue(reader, 2);
                                }
                                // An empty string counts as unset, so an empty current value can
                                // never override a non-empty default.
                                if (string.IsNullOrEmpty(value))
                                {
                                    value = GetStringValue(reader, 1);
                                }
                                // Pairs are kept in a list, so repeated names are all kept, in row
                                // order.
                                var pairNameKey = new KeyValuePair<string, string>(variableName, value);
                                variables.Add(pairNameKey);
                                LogExecution.WriteLogExtended($"Variable {variableName} has value - {value}");
                            }
                            else LogExecution.WriteLogExtended("Empty variable name");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteError(owner, scriptId, null, "Exception in GetVariablesAndValues ", e);
            }

            LogExecution.WriteLogExtended("Exit GetVariablesAndValues();");
            return variables;
        }

        /// <summary>
        /// Runs setValueNull on the caller's connection, opening it if needed. Errors are logged
        /// and not thrown, so after a failed reset the old values remain and the next variable read
        /// still returns them.
        /// </summary>
        internal static void SetValuesToNull(IDbConnection connection, string owner, string scriptId)
        {
            LogExecution.WriteLogExtended("Enter SetValuesToNull();");

            try
            {
                var con = connection;
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                IDbCommand cmd = con.CreateCommand();
                cmd.CommandText = setValueNull;
                CreateParam(cmd, DbType.String, "?ScriptOwner", owner);
                CreateParam(cmd, DbType.String, "?ScriptId", scriptId);

                LogExecution.WriteLogExtended($"SetValuesToNull Owner - {owner}");
                LogExecution.WriteLogExtended($"SetValuesToNull ScriptId - {scriptId}");
                cmd.ExecuteNonQuery();
            }
            catch (Exception e )
            {
                LogExecution.WriteError(owner, scriptId, null, "Exception in SetValuesToNull ", e);
            }
            LogExecution.WriteLogExtended("Exit SetValuesToNull();");

        }

        /// <summary>
        /// Collects each connection's mediator and key for a script. The key column becomes the
        /// pair's Key and the mediator its Value, the reverse of the query's column order. Rows
        /// with a blank mediator are logged but not added. Errors are logged and the pairs
        /// collected so far are returned.
        /// </summary>
        internal static List<KeyValuePair<string, string>> GetMediatorsAndKeys(IDbConnection connection, string owner, string scriptId)
        {
            LogExecution.WriteLogExtended("Enter GetMediators();");
            List<KeyValuePair<string, string>> mediatorKeys = new List<KeyValuePair<string, string>>();
            try 
            {
                var con = connection;
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                IDbCommand cmd = con.CreateCommand();
                cmd.CommandText = getConnectionSql;
                CreateParam(cmd, DbType.String, "?ScriptOwner", owner);
                CreateParam(cmd, DbType.String, "?ScriptId", scriptId);

                LogExecution.WriteLogExtended($"GetMediators: Owner - {owner}");
                LogExecution.WriteLogExtended($"GetMediators ScriptId - {scriptId}");
                using (var reader = cmd.ExecuteReader())
                {
                    if ( reader != null)
                    {
                        while (reader.Read())
                        {
                            string medValue = GetStringValue(reader, 0);
                            // For skipped rows keyValue stays empty, so the trace line below
                            // prints an empty key rather than 'is NULL'.
                            string keyValue = string.Empty;
                            if (!string.IsNullOrWhiteSpace(medValue))
                            {
                                // The key can still be null when the info row has none, and it is
                                // stored as is.
                                keyValue = GetStringValue(reader, 1);
                                var pairMedKey = new KeyValuePair<string, string>(keyValue, medValue);
                                mediatorKeys.Add(pairMedKey);
                                LogExecution.WriteLogExtended($"GetMediators mediator - {medValue}");
                            }
                            LogExecution.WriteLogExtended($"Get mediator {(medValue ?? "is NULL")}, key {(keyValue ?? "is NULL")}");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteError(owner, scriptId, null, "Exception in GetConnections ", e);
            }
            LogExecution.WriteLogExtended("Exit GetMediators();");
            return mediatorKeys;
        }

        /// <summary>
        /// Returns null for a SQL NULL instead of calling GetString on it, so callers test for null
        /// rather than DBNull.
        /// </summary>
        private static string GetStringValue(IDataReader reader, int index)
        {
            string result = null;
            if (!reader.IsDBNull(index))
            {
                result = reader.GetString(index);
            }
            return result;
        }

        /// <summary>
        /// Stores credentials for all later GetConnection() calls. Passing a null or empty user
        /// sends GetConnection() back to the automation connection path.
        /// </summary>
        public static void InitUser(string user, string psw)
        {
            userName = user;
            password = psw;
        }

        /// <summary>
        /// Creates a hub connection to the _toad_automation database on localhost with the given
        /// credentials and opens it. On exception it logs to the file and returns what it has: null
        /// when creation threw, or an unopened connection when only Open threw.
        /// </summary>
        private static IDbConnection GetConnection(string user, string psw)
        {
            IDbConnection con = null;
            try
            {
                LogExecution.WriteLogExtended($"GetConnection  for user {user}");
                con = Connector.CreateHubConnection("_toad_automation", user, psw, false, true, "localhost");
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                LogExecution.WriteLogExtended($"Get connection for {userName}");
            }
            catch ( Exception e)
            {
                LogExecution.WriteErrorToFile("Exception SqlEngine.GetConnection", e);
            }
            return con;
        }

        /// <summary>
        /// Returns an open automation connection with no error handling and no test-mode fallback,
        /// so any failure reaches the caller as an exception.
        /// </summary>
        public static IDbConnection GetConnectionDirectly()
        {

            IDbConnection con  = Connector.GetAutomationOpenConnection();
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }
            return con;
        }

        /// <summary>
        /// Credentials set by InitUser take precedence, and that path never falls back to the test
        /// connection. Otherwise an automation connection is taken and opened. If that fails the
        /// result is null, except in test mode, where Monitor.TestConnection is returned instead.
        /// Callers in this class close or dispose what they receive.
        /// </summary>
        public static IDbConnection GetConnection()
        {
            if (!string.IsNullOrEmpty(userName))
            {
                return GetConnection(userName, password);
            }

            LogExecution.WriteLogExtended("SqlEngine.GetConnection(): enter.");
            IDbConnection con = null;
            try
            {

                con = Connector.GetAutomationOpenConnection();
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                LogExecution.WriteLogExtended("SqlEngine.GetConnection(): after DataHubConnectionManager.GetAutomationDbConnection().");
            }
            catch (Exception e)
            {
                LogExecution.WriteErrorToFile("SqlEngine.GetConnection(): raises exception ", e);
            }

            if (con != null)
            {
                LogExecution.WriteLogExtended($"SqlEngine.GetConnection(): connection database {con.Database}");
            }

            // local connection?
            if (con == null && Monitor.Testing)
            {
                return Monitor.TestConnection;
            }
            return con;            
        }

        /// <summary>
        /// Stamps an end time only for the final states DONE and ERROR; any other status sends a
        /// null end time. This path never supplies log text, because it always passes null for the
        /// log.
        /// </summary>
        public static void UpdateExecutionStatus(string owner, string scriptId, DateTime start, Script.Status status, int? exitCode)
        {
            DateTime? endTime = null;
            if (status == Script.Status.DONE || status == Script.Status.ERROR)
            {
                endTime = DateTime.Now;
            }
            UpdateExecutionTable(owner, scriptId, start, endTime, status, exitCode, null);
        }

        /// <summary>
        /// Calls the schedule procedure with owner and script id. start only tags the error log
        /// entry. A null connection from GetConnection makes ExecuteProcedure throw inside the try,
        /// where it is logged, and the null-conditional Close copes with it.
        /// </summary>
        public static void RescheduleScript(string owner, string scriptId, DateTime start)
        {            
            var con = GetConnection();
            try
            {
                var dict = new Dictionary<string, object>();
                dict.Add("ownerName", owner);
                dict.Add("objectName", scriptId);
                ExecuteProcedure(con, "_toad_automation.toad_auto_set_script_schedule", dict);
            }
            catch (Exception e)
            {
                LogExecution.WriteError(owner, scriptId, start, "Exception RescheduleScript", e);
            }
            finally
            {
                con?.Close();
            }
        }

        /// <summary>
        /// Sends the status as its enum name, so Script.Status.DONE arrives as the string 'DONE'.
        /// Failures are logged with that name and swallowed. The finally block closes the
        /// connection, or skips closing when GetConnection returned null.
        /// </summary>
        internal static void UpdateScriptStatus(string owner, string scriptId, DateTime start, Script.Status status)
        {
            string loggingMessage = $"SqlEngine.UpdateScriptStatus: update status for {owner}.{scriptId} {status.ToString()}";
            LogExecution.WriteLogExtended(loggingMessage);
            var connection = GetConnection();
            try
            {
                var dict = new Dictionary<string, object>();
                dict.Add("ownerName", owner);
                dict.Add("objectName", scriptId);
                dict.Add("newStatus", status.ToString());
                ExecuteProcedure(connection, "_toad_automation.toad_auto_update_script_status", dict);
                loggingMessage = $"After update status {owner}.{scriptId} {status.ToString()}";
                LogExecution.WriteLogExtended(loggingMessage);
            }
            catch (Exception e)
            { 
                loggingMessage = $"SqlEngine.UpdateScriptStatus: status {status.ToString()} exception {e.Message}";
                LogExecution.WriteError(owner, scriptId, start, loggingMessage, e);
            }
            finally
            { 
                connection?.Close();
            }
        }

        /// <summary>
        /// The procedure takes no parameters, hence the empty dictionary. Connection and procedure
        /// errors alike are logged and swallowed, and the inner finally closes the connection even
        /// when the procedure fails.
        /// </summary>
        internal static void SetStatusInterrupted()
        {
            LogExecution.WriteLogExtended("SqlEngine.SetStatusInterrupted(): enter");

            try
            {
                var con = GetConnection();
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                try
                {
                    var dict = new Dictionary<string, object>();
                    ExecuteProcedure(con, "_toad_automation.toad_auto_set_script_status_interrupted", dict);
                }
                finally
                {
                    con.Close();
                }
            }
            catch ( Exception e )
            {
                LogExecution.WriteError("SqlEngine.SetStatusInterrupted(): raises exception", e);
            }
            LogExecution.WriteLogExtended("SqlEngine.SetStatusInterrupted(): leaving.");
        }

        /// <summary>
        /// Writes one execution record through toad_auto_set_script_status with seven values, of
        /// which endTime, exitCode and log may be null. Failures are caught here and only logged,
        /// so callers never see them. That includes a null connection, which fails at the State
        /// check.
        /// </summary>
        internal static void UpdateExecutionTable(string owner, string scriptId, DateTime start, DateTime? endTime, Script.Status status, int? exitCode, string log)
        {
            try
            {
                var con = GetConnection();
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }                
                try
                {
                    var dict = new Dictionary<string, object>();
                    dict.Add("ownerName", owner);
                    dict.Add("objectName", scriptId);
                    dict.Add("startTime", start);
                    dict.Add("endTime", endTime);
                    dict.Add("newStatus", status.ToString());
                    dict.Add("code", exitCode);
                    dict.Add("newLog", log);
                    ExecuteProcedure(con, "_toad_automation.toad_auto_set_script_status", dict);
                }
                finally
                {
                    con.Close();
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteError(owner, scriptId, start, "Exception UpdateExecutionTable", e);
            }
        }

        /// <summary>
        /// Stores the run log for the execution identified by owner, script id and start time. It
        /// differs from the other status writers by rethrowing after logging, so callers must
        /// handle a failed save.
        /// </summary>
        internal static void SaveExecutionLog(string owner, string scriptId, DateTime start, string log)
        {
            try
            {
                LogExecution.WriteLogExtended($"Enter SaveExecutionLog {owner}.{scriptId} ");
                var con = GetConnection();
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                try
                {
                    var dict = new Dictionary<string, object>();
                    dict.Add("ownerName", owner);
                    dict.Add("objectName", scriptId);
                    dict.Add("startTime", start);
                    dict.Add("newLog", log);
                    ExecuteProcedure(con, "_toad_automation.toad_auto_save_script_log", dict);
                }
                finally
                {
                    con.Close();
                }
                LogExecution.WriteLogExtended($"Exit SaveExecutionLog {owner}.{scriptId} ");
            }
            catch ( Exception e)
            {
                String msg = $"Exception during SaveExecutionLog - ";
                LogExecution.WriteError(owner, scriptId, start, msg, e);
                throw;
            }
        }

        /// <summary>
        /// Removes a script through a stored procedure. Errors are logged and swallowed, so the
        /// caller cannot tell whether the drop took effect.
        /// </summary>
        internal static void DropScrip(string owner, string scriptId)
        {
            try
            {
                LogExecution.WriteLogExtended($"Enter DropScript {owner}.{scriptId} ");
                var con = GetConnection();
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                try
                {
                    var procedureName = "_toad_automation.toad_auto_drop_script";
                    var dict = new Dictionary<string, object>();
                    dict.Add("ownerName", owner);
                    dict.Add("objectName", scriptId);
                    ExecuteProcedure(con, procedureName, dict);
                }
                finally
                {
                    con.Close();
                }
                LogExecution.WriteLogExtended($"Exit DropScript {owner}.{scriptId} ");
            }
            catch (Exception e )
            {
                LogExecution.WriteError(owner, scriptId, null, "SqlEngine.DropScript", e);
            }
        }

        /// <summary>
        /// Passes the directory as the location argument of toad_auto_add_script_location. Failures
        /// are logged and swallowed.
        /// </summary>
        internal static void UpdateScriptLocation(string owner, string scriptId, string directory)
        {
            try
            {
                var con = GetConnection();
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                try
                {
                    var procedureName = "_toad_automation.toad_auto_add_script_location";
                    var dict = new Dictionary<string, object>();
                    dict.Add("ownerName", owner);
                    dict.Add("objectName", scriptId);
                    dict.Add("location", directory);
                    ExecuteProcedure(con, procedureName, dict);
                }
                finally
                {
                    con.Close();
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteError(owner, scriptId, null, "Exception UpdateScriptLocation", e);
            }
        }

        /// <summary>
        /// Saves a connection test outcome, mapping true to 'SUCCESS' and false to 'FAIL'. Errors
        /// are written to the log file and then rethrown, so the caller learns when a result was
        /// not saved.
        /// </summary>
        internal static void SaveTestConnectionResult(string owner, string connId, DateTime testDate, bool result, string description)
        {
            try
            {
                var con = GetConnection();
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                try
                {
                    var procedureName = "_toad_automation.toad_auto_add_connection_result";
                    var dict = new Dictionary<string, object>();
                    dict.Add("ownerName", owner);
                    dict.Add("connectionName", connId);
                    dict.Add("testDate", testDate);
                    dict.Add("result", result ? "SUCCESS" : "FAIL");
                    dict.Add("description", description);
                    ExecuteProcedure(con, procedureName, dict);
                }
                finally
                {
                    con.Close();
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteErrorToFile("Exception SaveTestConnetcionResult ", e);
                throw;
            }
            

        }

        /// <summary>
        /// Runs a stored procedure with one parameter per dictionary entry, using the key as the
        /// name and binding the value untyped through GetDataParameter. It executes with
        /// ExecuteReader and reads every row, so any result set the procedure returns is consumed
        /// before the command is disposed. There is no error handling here; each caller decides
        /// whether to log or rethrow. The connection must already be open.
        /// </summary>
        private static void ExecuteProcedure(IDbConnection connection, string procedureText, Dictionary<string, object> parameters)
        {
            using (IDbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = procedureText;
                cmd.CommandType = CommandType.StoredProcedure;               
                       
                foreach ( var paramName in parameters.Keys)
                {                    
                      IDataParameter param = GetDataParameter(cmd, paramName, parameters[paramName]);                
                      cmd.Parameters.Add(param);
                    }
                
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read()) { }
                }
            }
        }

        /// <summary>
        /// Creates a parameter without a DbType, so the provider infers the type from the value. A
        /// null value is assigned as is.
        /// </summary>
        private static IDataParameter GetDataParameter(IDbCommand cmd, String paramName, Object value)
        {
            IDbDataParameter param = cmd.CreateParameter();
            param.ParameterName = paramName;
            param.Value = value;
            return param;
        }

        /// <summary>
        /// Stores the public key first and the private key second, each on its own connection and
        /// in its own transaction. If the private key write fails, the public key stays stored. Any
        /// failure returns false after the inner method has logged it.
        /// </summary>
        internal static bool StoreKeys(string publicKey, byte[] privateKey)
        {
            try
            {
                StoreUpdatePublicKey(publicKey);
                StoreUpdatePrivateKey(privateKey);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first private key row as bytes, or null when there is no row or the read
        /// throws. Errors while obtaining or opening the connection happen before the try and
        /// propagate to the caller.
        /// </summary>
        internal static byte[] GetPrivateKey()
        {
            using (IDbConnection con = GetConnection())
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                try
                {
                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        cmd.CommandText = getPrivateKey;
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // should be only one row.
                                    return (byte[]) reader[0];
                                }
                            }
                        }
                    }
                }

                catch (Exception)
                {
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// Upserts the private key inside a transaction, rolling back and rethrowing on failure.
        /// The outer catch logs to the file and rethrows again, so the caller receives the original
        /// exception.
        /// </summary>
        private static void StoreUpdatePrivateKey(byte[] privateKey)
        {
            try
            {
                LogExecution.WriteLogExtended("Store private key");
                using (IDbConnection con = GetConnection())
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        IDbTransaction transaction = con.BeginTransaction();
                        try
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = insertPrivateKey;
                            IDataParameter param = GetDataParameter(cmd, "key", privateKey);
                            cmd.Parameters.Add(param);
                            cmd.ExecuteNonQuery();
                            transaction.Commit();
                        }
                        catch (Exception)
                        {
                            transaction.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteErrorToFile("Exception storing private key", e);
                throw;
            }
        }

        /// <summary>
        /// Public-key twin of StoreUpdatePrivateKey with the same transaction and rethrow pattern.
        /// It is internal, so it can also be called alone to store only the public key.
        /// </summary>
        internal static void StoreUpdatePublicKey(string publicKey)
        {
            try
            {
                LogExecution.WriteLogExtended("Store public key.");
                using (IDbConnection con = GetConnection())
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        IDbTransaction transaction = con.BeginTransaction();
                        try
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = insertPublicKey;
                            IDataParameter param = GetDataParameter(cmd, "key", publicKey);
                            cmd.Parameters.Add(param);
                            cmd.ExecuteNonQuery();
                            transaction.Commit();
                        }
                        catch (Exception)
                        {
                            transaction.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteErrorToFile("Exception storing public key", e);
                throw;
            }
        }

        /// <summary>
        /// Returns the stored public key PEM, or null both when none exists and when any error
        /// occurs, logging the error in the second case.
        /// </summary>
        internal static string GetPublicKey()
        {
            try
            {
                return HasPublicKeyDirect();
            }
            catch (Exception e)
            {
                LogExecution.WriteError("Exception in HasPublicKey ", e);
            }
            return null;
        }

        /// <summary>
        /// Returns the first key_pem row, or null when no key is stored. Unlike GetPublicKey, it
        /// lets every exception reach the caller.
        /// </summary>
        public static string HasPublicKeyDirect()
        {
            using (IDbConnection con = GetConnection())
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                using (IDbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = checkIfExistPublicKey;
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader != null)
                        {
                            while (reader.Read())
                            {
                                return reader.GetString(0);
                            }
                        }
                    }
                }
            }          

            return null;
        }

        /// <summary>
        /// Executes a single statement on a fresh connection, opening it after the command is
        /// created. Errors are logged together with the statement text and swallowed.
        /// </summary>
        private static void ExecuteDDL(string ddlStatement)
        {
            try
            {
                using (IDbConnection con = GetConnection())
                {
                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        cmd.CommandText = ddlStatement;
                        if (con.State != ConnectionState.Open)
                        {
                            con.Open();
                        }
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                LogExecution.WriteErrorToFile($"Exception executing DDL: {ddlStatement}", ex);
            }
        }

        /// <summary>
        /// Sends one error event twice over the same connection: first to the object's managers
        /// only, then to every user with the ADMIN role with no sender. data travels as the json
        /// payload in both calls. If the first call fails the second is skipped, and the exception
        /// is only logged.
        /// </summary>
        internal static void CreateNotification(string data, string databaseName, string objectName)
        {            
            try
            {
                var con = GetConnection();
                try
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    // create notification for managers
                    var dict = new Dictionary<string, object>();
                    dict.Add("database_name", databaseName);
                    dict.Add("object_name", objectName);
                    dict.Add("event", "AUTOMATION_SCRIPT_ERROR");
                    dict.Add("json", data);
                    dict.Add("managers_only", true);
                    ExecuteProcedure(con, "hub_information_schema.hub_notification_create_for_object", dict);

                    // create notification for admins
                    dict = new Dictionary<string, object>();
                    dict.Add("event", "AUTOMATION_SCRIPT_ERROR");
                    dict.Add("json", data);
                    dict.Add("role", "ADMIN");
                    dict.Add("sender", null);
                    ExecuteProcedure(con, "hub_information_schema.hub_notification_create_for_role", dict);
                }
                finally
                {
                    con.Close();
                }
            }
            catch ( Exception e)
            {
                LogExecution.WriteError($"Exception CreateNotification for {data}", e);
            }
        }

        /// <summary>
        /// Gathers user names to notify about a script: first the object's managers, then every hub
        /// user when the object is public and publicly manageable. The list is not deduplicated, so
        /// a manager appears twice once all users are added. Any exception is logged and the names
        /// gathered so far are returned.
        /// </summary>
        internal static List<string> GetNotificationRecipient(string owner, string scriptId)
        {
            var result = new List<string>();
            try
            {
                var con = GetConnection();
                try
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    // visible to managers
                    var cmd = con.CreateCommand();
                    cmd.CommandText = selectManagers;
                    cmd.CommandType = CommandType.Text;
                    var param = cmd.CreateParameter();
                    param.ParameterName = "database";
                    // The hub database of a script is 'data_' plus its owner, matching the join in
                    // getScriptSql; owner 'sales' gives 'data_sales'.
                    param.Value = $"data_{owner}";
                    cmd.Parameters.Add(param);
                    param = cmd.CreateParameter();
                    param.ParameterName = "scriptId";
                    param.Value = scriptId;
                    cmd.Parameters.Add(param);

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader != null)
                        {
                            while (reader.Read())
                            {
                                var manager = reader.GetString(0);
                                result.Add(manager);
                            }
                        }
                    }
                    LogExecution.WriteLogExtended("Get recipient using " + selectManagers);
                    foreach (var x in result)
                    {
                        LogExecution.WriteLogExtended("Get recipient using " + selectManagers);
                    }

                    // visible to users 
                    cmd = con.CreateCommand();
                    cmd.CommandText = selectVisibility;
                    cmd.CommandType = CommandType.Text;
                    param = cmd.CreateParameter();
                    param.ParameterName = "database";
                    param.Value = $"data_{owner}";
                    cmd.Parameters.Add(param);
                    param = cmd.CreateParameter();
                    param.ParameterName = "scriptId";
                    param.Value = scriptId;
                    cmd.Parameters.Add(param);

                    // With several rows the last visibility wins. No row leaves null, which skips
                    // the all-users step.
                    string visibility = null;
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader != null)
                        {
                            while (reader.Read())
                            {
                                visibility = reader.GetString(0);
                            }
                        }
                    }
                    // The comparison is exact and case-sensitive, so only the value 'PUBLIC' adds
                    // all users.
                    if (!string.IsNullOrEmpty(visibility) && visibility.Equals("PUBLIC"))
                    {
                        LogExecution.WriteLogExtended("Visibility is public");
                        cmd = con.CreateCommand();
                        cmd.CommandText = selectUsers;
                        cmd.CommandType = CommandType.Text;

                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    var user = reader.GetString(0);
                                    result.Add(user);
                                }
                            }
                        }
                        LogExecution.WriteLogExtended("Get recipient using " + selectUsers);
                        foreach (var x in result)
                        {
                            LogExecution.WriteLogExtended("Get recipient using " + selectManagers);
                        }
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteError(owner, scriptId, null, "Exception GetNotificationRecipient.", e);
            }
            return result;
        }

        /// <summary>
        /// Returns the distinct script keys. A read error returns the keys read so far, while a
        /// failure to obtain or open the connection propagates to the caller.
        /// </summary>
        internal static List<string> GetScriptEncryptionKeys()
        {
            using (IDbConnection con = GetConnection())
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                List<string> keys = new List<string>();
                try
                {
                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        cmd.CommandText = getScriptEncryptionKeys;
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    var key = reader.GetString(0);
                                    keys.Add(key);
                                }
                            }
                        }
                    }
                }

                catch (Exception)
                {
                    return keys;
                }
                return keys;
            }
        }

        /// <summary>
        /// Re-keys scripts in one transaction. Each entry maps an old key (Key) to a new key
        /// (Value): {'k1': 'k2'} rewrites every script row holding k1 to hold k2. Any failing
        /// update rolls back all of them, and the exception is logged and rethrown. An empty
        /// dictionary commits an empty transaction.
        /// </summary>
        internal static void UpdateScriptEncryptionKey(Dictionary<string, string> keyPairs)
        {
            try
            {
                LogExecution.WriteLogExtended("Update script encryption key");
                using (IDbConnection con = GetConnection())
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        IDbTransaction transaction = con.BeginTransaction();
                        try
                        {
                            // Updates run one after another inside the same transaction. A pair
                            // whose old key equals an earlier pair's new key therefore also
                            // rewrites rows that the earlier pair just changed.
                            foreach (var pair in keyPairs)
                            {
                                cmd.Transaction = transaction;
                                cmd.CommandType = CommandType.Text;
                                cmd.CommandText = updateScriptEncryptionKey;
                                // The same command is reused for every pair, so the previous
                                // pair's parameters are cleared before the new ones are bound.
                                cmd.Parameters.Clear();
                                 IDataParameter param = GetDataParameter(cmd, "NewEncryptionKey", pair.Value);
                                cmd.Parameters.Add(param);
                                param = GetDataParameter(cmd, "OldEncryptionKey", pair.Key);
                                cmd.Parameters.Add(param);
                                cmd.ExecuteNonQuery();
                            }
                            transaction.Commit();
                        }
                        catch (Exception)
                        {
                            transaction.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteErrorToFile("Exception updating script encryption key", e);
                throw;
            }
        }

        /// <summary>
        /// Connection-level counterpart of GetScriptEncryptionKeys. Read errors return a partial
        /// list, while connection errors propagate.
        /// </summary>
        internal static List<string> GetScriptConnectionEncryptionKeys()
        {
            using (IDbConnection con = GetConnection())
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                List<string> keys = new List<string>();
                try
                {
                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        cmd.CommandText = getScriptConnectionEncryptionKeys;
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    var key = reader.GetString(0);
                                    keys.Add(key);
                                }
                            }
                        }
                    }
                }

                catch (Exception)
                {
                    return keys;
                }
                return keys;
            }
        }

        /// <summary>
        /// Connection-key counterpart of UpdateScriptEncryptionKey, with the same old-to-new
        /// mapping, single transaction and rollback-and-rethrow behaviour.
        /// </summary>
        internal static void UpdateScriptConnectionEncryptionKey(Dictionary<string, string> keyPairs)
        {
            try
            {
                LogExecution.WriteLogExtended("Update script conection encryption key");
                using (IDbConnection con = GetConnection())
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        IDbTransaction transaction = con.BeginTransaction();
                        try
                        {
                            foreach (var pair in keyPairs)
                            {
                                cmd.Transaction = transaction;
                                cmd.CommandType = CommandType.Text;
                                cmd.CommandText = updateScriptConnectionEncryptionKey;
                                // Clearing keeps each ExecuteNonQuery bound to exactly the two
                                // parameters of the current pair.
                                cmd.Parameters.Clear();
                                 IDataParameter param = GetDataParameter(cmd, "NewEncryptionKey", pair.Value);
                                cmd.Parameters.Add(param);
                                param = GetDataParameter(cmd, "OldEncryptionKey", pair.Key);
                                cmd.Parameters.Add(param);
                                cmd.ExecuteNonQuery();
                            }
                            transaction.Commit();
                        }
                        catch (Exception)
                        {
                            transaction.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogExecution.WriteErrorToFile("Exception updating script connection encryption key", e);
                throw;
            }
        }
        #endregion
    }
}
