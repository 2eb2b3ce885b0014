// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Quoting an object name with the scheme's default (the name is an object name).</summary>
    public static class TrlSchemeQuoteExtensions
    {
        public static string Quote(this ITrlScheme scheme, Quest.Toad.Db.IConnection connection, string objectName) { return scheme.Quote(connection, objectName, true); }
        public static string Unquote(this ITrlScheme scheme, Quest.Toad.Db.IConnection connection, string objectName) { return scheme.Unquote(connection, objectName, true); }
    }
}
