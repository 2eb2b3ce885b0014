// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>Extra parameter of a connection naming the ODBC driver it uses.</summary>
        public const string ODBCDriverName = "ODBCDriverName";

        /// <summary>Extra parameter of a connection holding the 64-bit suffix of that driver's name.</summary>
        public const string ODBCDriver64BitSuffix = "ODBCDriver64BitSuffix";
    }
}
