// Stand-in for the COM interop of SQL Server 2000 DTS (not served; a COM server of Windows): only the members the parts call.
namespace DTS
{
    /// <summary>How a package is saved to SQL Server: with SQL Server authentication (Default) or Windows authentication.</summary>
    public enum DTSSQLServerStorageFlags
    {
        DTSSQLStgFlag_Default = 0,
        DTSSQLStgFlag_UseTrustedConnection = 256
    }
}
