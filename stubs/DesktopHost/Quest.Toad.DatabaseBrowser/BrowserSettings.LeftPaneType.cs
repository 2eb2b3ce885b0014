// Stand-in for the desktop host's browser options: what the left pane of the object explorer shows.
namespace Quest.Toad.DatabaseBrowser
{
    public partial class BrowserSettings
    {
        public enum LeftPaneType
        {
            ConnectionExplorer,
            ProjectExplorer
        }
    }
}
