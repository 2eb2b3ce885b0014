// Stand-in for the desktop host's settings: the current desktop layout by name.
namespace Quest.Toad.Util
{
    public class DesktopSession
    {
        public string Name { get; set; } = "Default";
    }
}
