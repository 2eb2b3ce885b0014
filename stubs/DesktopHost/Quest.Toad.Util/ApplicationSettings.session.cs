// Stand-in for the desktop host's settings: the current desktop layout.
namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        public DesktopSession CurrentSession { get; } = new DesktopSession();
    }
}
