/*
 * Holds a single setting, the hub proxy port, kept as a string.
 */
namespace RALLEREX.Web.Model
{
  public  class RALLEREXServerModel
    {
        public string HubProxyPort { get; set; }
    }
}
