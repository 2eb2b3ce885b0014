// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Cor
{
    /// <summary>Names the application's core gives its things.</summary>
    public static class CoreConstants
    {
        /// <summary>Connection type names (Connection.Type).</summary>
        public static class ConnectionType
        {
            public const string DB2 = "DB2";
        }
    }
}
