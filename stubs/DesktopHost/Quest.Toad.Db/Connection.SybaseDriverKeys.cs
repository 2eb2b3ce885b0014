// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>Keys of the hub connection's extra parameters naming the SAP ODBC driver.</summary>
        public const string SybaseODBCDriverName = "SybaseODBCDriverName";
        public const string SybaseODBCDriver64BitSuffix = "SybaseODBCDriver64BitSuffix";
    }
}
