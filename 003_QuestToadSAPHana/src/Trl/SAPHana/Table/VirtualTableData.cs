/*
 * Four names for a virtual table: remote source, remote database, remote owner and remote object.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Table
{
    public class VirtualTableData
    {
        public string RemoteSourceName { set; get; }
        public string RemoteDbName { set; get; }
        public string RemoteOwnerName { set; get; }
        public string RemoteObjectName { set; get; }
    }
}
