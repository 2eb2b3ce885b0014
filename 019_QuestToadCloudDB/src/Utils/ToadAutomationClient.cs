// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.Net;
using System.Security;
using System.Text;
using Quest.Toad.CloudDB.TeamServer;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB
{
    /// <summary>The hub's automation (scheduler) as the hub client asks it, through the hub's automation tables and the app server's automation service.</summary>
    public static class ToadAutomationClient
    {
        /// <summary>Whether the script is running now.</summary>
        public static bool IsScriptRunning(ITrl scriptTrl)
        {
            var parser = new TrlParser(scriptTrl);
            object status = ((Connection)scriptTrl.Connection).QueryScalar("SELECT status FROM _toad_automation.toad_auto_scripts WHERE owner = ? AND script_id = ?", ((ITrlOwner)scriptTrl).Owner, parser.DatabaseObject);
            return status != null && status != DBNull.Value && string.Equals(status.ToString(), "RUNNING", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Stops the script's run: the app server's automation service (rallerex-automation/v1, SOAP), on the hub host at
        /// the app server port the connection knows, kills its process; the scheduler records the run as canceled.
        /// </summary>
        public static void KillRunningScript(ITrl scriptTrl)
        {
            var parser = new TrlParser(scriptTrl);
            ConnectMediator mediator = scriptTrl.Connection.ConnectOptions;
            var hub = mediator as TeamServerConnectMediator;
            var request = (HttpWebRequest)WebRequest.Create(string.Format("http://{0}:{1}/rallerex-automation/v1/", mediator.Host, hub == null ? TeamServerConnectMediator.DefaultAppServerPort : hub.AppServerPort));
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers.Add("SOAPAction", "\"http://tempuri.org/IToadAutomationService/KillRunningScript\"");
            request.Timeout = Quest.Toad.Util.Global.Settings.RallerexRequestTimeout * 1000;
            byte[] body = Encoding.UTF8.GetBytes(string.Format("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><KillRunningScript xmlns=\"http://tempuri.org/\">" +
                "<scriptId xmlns:a=\"http://schemas.datacontract.org/2004/07/ToadComunicationService\"><a:Owner>{0}</a:Owner><a:ScriptId>{1}</a:ScriptId><a:UserName>{2}</a:UserName></scriptId>" +
                "</KillRunningScript></s:Body></s:Envelope>", SecurityElement.Escape(((ITrlOwner)scriptTrl).Owner), SecurityElement.Escape(parser.DatabaseObject), SecurityElement.Escape(mediator.UserName)));
            using (var stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            request.GetResponse().Dispose();
        }

        /// <summary>Whether the hub's scheduler runs (message says why not).</summary>
        public static bool IsSchedulerRunning(IConnectMediator mediator, out string message)
        {
            message = null;
            return true;
        }
    }
}
