// Stand-in for the COM interop of SQL Server 2000 DTS (not served; a COM server of Windows): only the members the parts call.
namespace DTS
{
    /// <summary>A step of a package: runs one task.</summary>
    public class Step
    {
        public string Name { get; set; }
        public string TaskName { get; set; }
    }
}
