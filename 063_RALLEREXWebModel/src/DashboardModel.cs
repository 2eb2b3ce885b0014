/*
 * Carries dashboard values as strings: response status code, proxy port, versions and user name.
 */
namespace RALLEREX.Web.Model
{
    public class DashboardModel
    {
        public string RespStatusCode { get; set; }
        public string ProxyPort { get; set; }
        public string RALLEREXVersion { get; set; }
        public string UserName { get; set; }
        public string WebServerVersion { get; set; }
    }
}
