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
            return Get<string>(uri, cred, "rallerex_version");
        }

        public string GetProxyPort(string uri)
        {
            return Get<string>(uri, null);
        }
    }
}
