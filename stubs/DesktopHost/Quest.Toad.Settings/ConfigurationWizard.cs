// Stand-in for the desktop host's configuration: the named desktop layout (a session of window settings).
using Quest.Toad.Util;

namespace Quest.Toad.Settings
{
    public static class ConfigurationWizard
    {
        /// <summary>Switches to the named desktop layout.</summary>
        public static void SetDesktop(string name)
        {
            Global.Settings.CurrentSession.Name = name;
        }
    }
}
