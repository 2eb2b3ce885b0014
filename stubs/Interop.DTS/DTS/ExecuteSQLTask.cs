// Stand-in for the COM interop of SQL Server 2000 DTS (not served; a COM server of Windows): only the members the parts call.
namespace DTS
{
    /// <summary>A task that runs a SQL statement on a connection of the package.</summary>
    public class ExecuteSQLTask
    {
        public string Name { get; set; }
        public int ConnectionID { get; set; }
        public string SQLStatement { get; set; }
    }
}
