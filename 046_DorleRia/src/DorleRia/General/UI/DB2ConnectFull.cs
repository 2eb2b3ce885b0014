// Own code: the panel that connects to a DB2 database directly by host, port, database and login.
namespace DorleRia.General.UI
{
    public class DB2ConnectFull : ConnectDBBase
    {
        public DB2ConnectFull()
        {
            Port = "50000";
        }
    }
}
