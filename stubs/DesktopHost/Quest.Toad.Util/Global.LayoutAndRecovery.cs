// Stand-in for the desktop host's globals: the workbook tool window, document recovery, and pausing layout of the main window.
using System.Windows.Forms;
using Quest.Toad.DocumentRecovery;
using Quest.Toad.Gui;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>The workbook tool window (set when it is created).</summary>
        public static ToolWinControl WorkflowInstanc { get; set; }

        public static DocumentRecoveryManager DocumentRecoveryManager { get; } = new DocumentRecoveryManager();

        public static void SuspendLayout(Control control)
        {
            if (control != null)
                control.SuspendLayout();
        }

        public static void ResumeLayout(Control control)
        {
            if (control != null)
                control.ResumeLayout(true);
        }
    }
}
