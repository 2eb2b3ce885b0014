using log4net;
using System;
using System.Data;
using MySql.Data.MySqlClient;
using System.Reflection;
using System.Security.Principal;
using System.Diagnostics.CodeAnalysis;
using System.Security.AccessControl;
using ToadBIIdentityService;
using RALLEREXService.Common.Config;
using RALLEREXService.Entity.User;

namespace RALLEREXService.DBConnector
{
    public static class Connector
    {
        #region PUBLIC constants

        // this is the default, but has nothing shared with the database account usage, simply the default catalog we connect to
        public const string HubInformationSchema = "hub_information_schema";

        public const string AutomationScriptSchema = "_toad_automation";
        #endregion

        private static readonly ILog log = LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Opens a connection either as the app server account (useSpecialUser) or as the calling
        /// user. The returned connection is already open and the caller owns and disposes it.
        /// </summary>
        public static IDbConnection GetOpenConnection(bool useSpecialUser = false, string databaseName = HubInformationSchema, bool useInternalPort = false)
        {
            if (useSpecialUser)
            {
                // this will be toad app server connect, optionally using the internal port for the crawler
                return GetOpenConnection(databaseName, SpecialHubUser.RallerexAppServerUser, useInternalPort);
            }

            // get identity from agent connecting
            GetUserNameAndPwd(out string userName, out string userPwd);

            return CreateHubConnection(databaseName, userName, userPwd, useInternalPort);
        }

        public static IDbConnection GetAutomationOpenConnection()
        {
            return GetOpenConnection(AutomationScriptSchema, SpecialHubUser.ToadAutomationUser);
        }


        #region PRIVATE connection factory

        /// <summary>
        /// Every special account, not only the automation one, gets its password from the
        /// automation password file, so a non-empty password always leads to username/password
        /// login.
        /// </summary>
        private static IDbConnection GetOpenConnection(string databaseName, SpecialHubUser specialUser, bool useInternalPort = false)
        {
            var userName = specialUser.GetUsername();
            var userPwd = Eecrypt.DecryptAutomationPassword();

            return CreateHubConnection(databaseName, userName, userPwd, useInternalPort);
        }

        public static IDbConnection CreateHubConnection(string databaseName, string userName, string password, bool useInternalPort = false, bool allowUserVariables = true, string hostName = "localhost")
        {
            var connection = new MySqlConnection();

            try
            {
                // The port settings are converted at each call, so a missing or non-numeric value
                // surfaces as an exception from this try block and is logged and rethrown.
                uint port = useInternalPort ? Convert.ToUInt32(DBConfig.InternalPort) : Convert.ToUInt32(DBConfig.DataHubPort);

                var mb = new MySqlConnectionStringBuilder
                {
                    Server = hostName,
                    Database = databaseName,
                    Port = port,
                    DefaultCommandTimeout = 0,
                    AllowUserVariables = allowUserVariables,
                    CharacterSet = "utf8",
                    UserID = userName,
                    // No code here uses TransactionScope; under mono-service the start thread carries an
                    // ambient transaction, and an enlisted connection would keep a transaction open for good.
                    AutoEnlist = false
                };

                // if we have a password, we connect with username and password
                // if we do not have a password, we are using windows impersonation to user
                if (!string.IsNullOrEmpty(password))
                {
                    mb.Password = password; // automation user will always get a password so it will use username/pwd
                    connection.ConnectionString = mb.ToString();
                    connection.Open();
                }
                else
                {
                    mb.IntegratedSecurity = true;
                    connection.ConnectionString = mb.ToString();

                    // Open has to run inside the impersonation scope, because integrated security
                    // takes the identity of the thread at that moment. The finally block reverts
                    // the identity even when Open throws.
                    var impersonationContext = Impersonator.DoImpersonate();
                    if (impersonationContext != null)
                    {
                        try
                        {
                            connection.Open();
                        }
                        finally
                        {
                            impersonationContext.Undo();
                        }
                    }
                    else
                    {
                        // Only logs. The connection is returned unopened and the caller's first
                        // use fails.
                        log.Error("Failed to impersonate for user of " + userName);
                    }
                }

                // Tags later log lines on this logical flow with the server thread id of the
                // connection.
                LogicalThreadContext.Properties["connection"] = connection.ServerThread;

                return connection;
            }
            catch (Exception ee)
            {
                if (ee is NullReferenceException && password == null)
                {
                    // impersonation failed cause the user we are impersonating for was unathorized
                    string myMessage = $"User '{userName}' is either not registered on this server or is currently disabled";
                    log.Error(myMessage, ee);
                    throw new ApplicationException(myMessage, ee);
                }
                log.Error($"Error creating hub connection on data hub '{userName}'");
                throw;
            }
        }

        /// <summary>
        /// The user name always comes from the current UserContext. The password stays empty unless
        /// cached credentials mark a hub (non-Windows) user, in which case the UserKey is used. No
        /// cached entry means Windows authentication.
        /// </summary>
        private static void GetUserNameAndPwd(out string userName, out string userPwd)
        {
            userPwd = string.Empty;
            userName = UserContext.Instance.UserName;

            var creds = HubCredentialsValidator.GetCachedCredential(userName);
            if (creds != null)
            {
                if (creds.IsUnauthorized)
                {
                    // Cached credentials flagged as unauthorized stop the request before any
                    // connection attempt, using the cached message.
                    throw new ApplicationException(creds.ErrorMessage);
                }

                if (!creds.IsWinAuth)
                {
                    // hub user then
                    userPwd = creds.UserKey;
                }
            }
        }
        #endregion
    }
}
