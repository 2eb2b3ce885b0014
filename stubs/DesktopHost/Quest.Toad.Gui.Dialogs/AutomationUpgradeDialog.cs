// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui.Dialogs
{
    /// <summary>Asks whether to upgrade a script saved by an older version (a backup goes to the folder).</summary>
    public static class AutomationUpgradeDialog
    {
        public static DialogResult ShowToadDialog(string backupFolder)
        {
            return MessageBox.Show("This script was saved by an older version and will be upgraded. A backup is kept in " + backupFolder + ". Continue?", "Toad", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
