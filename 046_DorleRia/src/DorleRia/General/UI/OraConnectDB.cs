// Own code: the panel that connects to an Oracle database by host, port, service and login.
namespace DorleRia.General.UI
{
    public class OraConnectDB : ConnectDBBase
    {
        public OraConnectDB()
        {
            Port = "1521";
        }
    }
}
