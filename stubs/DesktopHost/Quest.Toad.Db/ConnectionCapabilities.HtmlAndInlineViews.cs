// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class ConnectionCapabilities
    {
        /// <summary>Whether the connection's results can be shown as HTML (the first of the stated capabilities).</summary>
        public bool IsHtmlCapable { get { return NonNegativeDecimalScale; } }
        /// <summary>Whether the server takes inline views (the second stated capability).</summary>
        public bool SupportsInlineViews { get { return HasSchema; } }
    }
}
