/*
 * Opens the SQL monitor document once the MDA configuration check passes. If a monitor document is
 * already open, it is brought to the front instead of a second one being added.
 */
using Quest.Toad.SAP.SQLMonitor;
using Quest.Toad.ActionManagement;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using DevExpress.XtraBars;
using Quest.Toad.SAP.Dialogs;

namespace Quest.Toad.SAP.Actions
{
    public static class SQLInspectorAction
    {

        public static void OpenSQLInspector(ActionEntry entry)
        {
            if (PerformMDACheck.CheckMDAConfiguration())
            {
                bool bAltered = false;
                // Each open monitor document is activated in turn, so when there are several, the
                // last one enumerated ends up active.
                foreach (DocumentForm doc in Global.MainForm.Documents)
                {
                    if (doc is SQLMonitorDocument)
                    {
                        Global.MainForm.ActiveDocument = doc;
                        bAltered = true;
                    }
                }
                // A new monitor is created only when no existing one was found. A failed
                // configuration check skips both paths.
                if (!bAltered)
                {
                    SQLMonitorDocument sqlMonitorDocument = new SQLMonitorDocument();
                    Global.MainForm.AddDocument(sqlMonitorDocument);
                }
            }
        }

    }
}
