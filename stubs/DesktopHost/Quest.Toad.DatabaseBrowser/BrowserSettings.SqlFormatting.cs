// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DatabaseBrowser
{
    public partial class BrowserSettings
    {
        /// <summary>Whether the SQL the browser generates is formatted before it is shown.</summary>
        public bool AutoFormatGeneratedSQL { get; set; }
    }
}
