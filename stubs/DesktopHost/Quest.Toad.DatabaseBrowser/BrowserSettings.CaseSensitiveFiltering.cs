// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DatabaseBrowser
{
    public partial class BrowserSettings
    {
        /// <summary>The user's option "case sensitive filtering" of browser lists (on by default).</summary>
        public bool UseCaseSensitiveFiltering { get; set; } = true;
    }
}
