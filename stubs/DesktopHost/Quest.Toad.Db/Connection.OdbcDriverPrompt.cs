// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class Connection
    {
        /// <summary>Asks the user for an ODBC driver when the provider's default one is not installed; none here.</summary>
        protected string SelectODBCDriver() { return null; }
    }
}
