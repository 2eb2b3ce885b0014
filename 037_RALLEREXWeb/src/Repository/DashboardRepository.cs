using System.Net;
using RALLEREX.Web.PluginApplication;

namespace RALLEREX.Web.Repository
{
    /// <summary>
    /// Server information for the home page: the hub's version and its proxy port.
    /// </summary>
    public class DashboardRepository : Repository
    {
        public string GetRALLEREXVersion(string uri, NetworkCredential cred)
        {
            // {"rallerex_version": {"major": 2, ..., "string": "2.4.0.0"}, ...}
            var version = Get<Newtonsoft.Json.Linq.JObject>(uri, cred, "rallerex_version");
            return version == null ? null : (string)version["string"];
        }

        public string GetProxyPort(string uri)
        {
            return Get<string>(uri, null);
        }
    }
}
