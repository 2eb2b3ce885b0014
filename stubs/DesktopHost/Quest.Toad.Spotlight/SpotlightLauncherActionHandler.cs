// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Spotlight
{
    /// <summary>Starts the Spotlight monitoring product for a connection (it is not installed with this stand-in).</summary>
    public static class SpotlightLauncherActionHandler
    {
        public static void LaunchSpotlight(object connection)
        {
            MessageBox.Show("Spotlight is not installed.", "Spotlight", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
