// Stand-in for the desktop application host framework (not in the repository): the members the DB2 parts call.
using System;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        public static Quest.Toad.Loading.AssemblyLoader AssemblyLoader { get; } = new Quest.Toad.Loading.AssemblyLoader();

        private static readonly System.Collections.Generic.List<Action> pendingUi = new System.Collections.Generic.List<Action>();

        /// <summary>
        /// Runs the action later on the main window's thread; before the window exists it waits
        /// for it (a run without a window, such as a batch run, never shows it).
        /// </summary>
        public static void BeginInvoke(Action action)
        {
            if (MainForm != null && MainForm.IsHandleCreated)
            {
                MainForm.BeginInvoke(action);
                return;
            }
            lock (pendingUi)
            {
                pendingUi.Add(action);
                if (pendingTimer == null)
                    pendingTimer = new System.Threading.Timer(RunPendingUi, null, 200, 200);
            }
        }

        private static System.Threading.Timer pendingTimer;

        private static void RunPendingUi(object state)
        {
            // A batch run's main window (a workbook run makes its handle to pump the steps' forms) is never shown: neither are these
            if (MainForm == null || !MainForm.IsHandleCreated || BatchMode)
                return;
            Action[] actions;
            lock (pendingUi)
            {
                if (pendingTimer != null) { pendingTimer.Dispose(); pendingTimer = null; }
                actions = pendingUi.ToArray();
                pendingUi.Clear();
            }
            foreach (Action a in actions)
                MainForm.BeginInvoke(a);
        }
    }
}
