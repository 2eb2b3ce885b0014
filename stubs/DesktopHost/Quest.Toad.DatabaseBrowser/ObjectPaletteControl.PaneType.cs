// Stand-in for the desktop host's object explorer: switching what its left pane shows.
namespace Quest.Toad.DatabaseBrowser
{
    public partial class ObjectPaletteControl
    {
        public BrowserSettings.LeftPaneType PaneType { get; private set; }

        public void ChangePaneType(BrowserSettings.LeftPaneType paneType)
        {
            PaneType = paneType;
        }
    }
}
