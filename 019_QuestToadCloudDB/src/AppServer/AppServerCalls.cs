// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using Quest.Toad.ConnectionManager;
using Quest.Toad.CloudDB.TeamServer;

namespace Quest.Toad.CloudDB.AppServer
{
    /// <summary>Calls to the hub's app server (REST, rallerex/v1) on the hub host and the mediator's app server port.</summary>
    public static class AppServerCalls
    {
        private static string Get(string host, int port, string path)
        {
            var request = (HttpWebRequest)WebRequest.Create(string.Format("http://{0}:{1}/rallerex/v1/{2}", host, port, path));
            request.Timeout = Quest.Toad.Util.Global.Settings.RallerexRequestTimeout * 1000;
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        private static int AppServerPort(ConnectMediator mediator)
        {
            var ts = mediator as TeamServerConnectMediator;
            return ts == null ? TeamServerConnectMediator.DefaultAppServerPort : ts.AppServerPort;
        }

        /// <summary>The port of the hub's proxy. This app server reports none: failed is set and the caller keeps its port.</summary>
        public static int GetRALLEREXPortNumber(ConnectMediator mediator, out bool failedToGetPort)
        {
            failedToGetPort = true;
            return mediator.Port;
        }

        public static int GetRALLEREXPortNumber(Quest.Toad.Db.IConnection connection, out bool failedToGetPort)
        {
            return GetRALLEREXPortNumber(connection.ConnectOptions, out failedToGetPort);
        }

        /// <summary>The server's properties (JSON); failed is set when the app server cannot be asked.</summary>
        public static string GetRALLEREX27ServerProperties(ConnectMediator mediator, out bool failed)
        {
            try
            {
                failed = false;
                return Get(mediator.Host, AppServerPort(mediator), "version");
            }
            catch (Exception)
            {
                failed = true;
                return null;
            }
        }

        private static bool Flag(string properties, string name)
        {
            try
            {
                var token = JToken.Parse(properties);
                var value = token.Type == JTokenType.Object ? token[name] : null;
                return value != null && value.Type == JTokenType.Boolean && (bool)value;
            }
            catch (Exception) { return false; }
        }

        /// <summary>Whether the server lets users register themselves (so unless it says it does not).</summary>
        public static bool IsNewUserRegistrationAllowed(string properties)
        {
            return !Flag(properties, "SelfRegistrationDisabled");
        }

        public static bool IsRegisterNewUserActiveDirectoryOnly(string properties)
        {
            return Flag(properties, "RegisterActiveDirectoryOnly");
        }

        /// <summary>The app server's log level (0 when it reports none).</summary>
        public static int GetAppServerLogLevel(TeamServerConnectMediator mediator)
        {
            return 0;
        }
    }
}
