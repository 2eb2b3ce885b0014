// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Data.Sql.Data
{
    /// <summary>The connection type names of the Microsoft SQL family (Connection.Type).</summary>
    public static class ConnectionTypes
    {
        public const string SqlServer = "SqlServer";
        public const string Azure = "SqlAzure";
        public const string PDW = "PDW";
    }
}
