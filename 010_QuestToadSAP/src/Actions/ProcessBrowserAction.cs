/*
 * Brings up the process browser. Every open process browser document is activated in turn, so the
 * last one ends active, and an open process browser tool window is shown. A new document is
 * created only when neither exists.
 */
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.SAP.ProcessBrowser;
using Quest.Toad.UI;
using Quest.Toad.UI.Ribbon;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Actions
{
    public static class ProcessBrowserAction
    {
        public static void OpenProcessBrowser(ActionEntry entry)
        {
            bool found = false;

            foreach (Gui.DocumentForm form in Global.MainForm.Documents)
            {
                if (form is ProcessBrowserDocument)
                {
                    Global.MainForm.ActiveDocument = form;
                    found = true;
                }
            }

            ProcessBrowserToolWindow ptw = Global.MainForm.FindOpenedToolWin(typeof(ProcessBrowserToolWindow)) as ProcessBrowserToolWindow;

            if (ptw != null)
            {
                ptw.Show();
                found = true;
            }

            if (!found)
            {
                ProcessBrowserDocument pbd = new ProcessBrowserDocument();
                Global.MainForm.AddDocument(pbd);
            }
        }
    }
}
