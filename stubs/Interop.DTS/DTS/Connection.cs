// Stand-in for the COM interop of SQL Server 2000 DTS (not served; a COM server of Windows): only the members the parts call.
namespace DTS
{
    /// <summary>An OLE DB connection of a package.</summary>
    public class Connection
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string ProviderID { get; set; }
        public string DataSource { get; set; }
        public bool UseTrustedConnection { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
    }
}
