/*
 * Opens or focuses browser documents in the main form: the session browser, its monitoring-table
 * variant, that variant filtered to a database, the IQ session browser and the IQ performance
 * monitor. Each method activates every open document of its type, so the last one found ends
 * active, and creates a new one only when none is open. The monitoring-table variants first run
 * PerformMDACheck.CheckMDAConfiguration and do nothing when it returns false, since that method
 * has already shown its own message.
 */
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.SAP.SessionBrowser;
using Quest.Toad.Util;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.ASE.Database;

namespace Quest.Toad.SAP.Actions
{
    public static class SessionBrowserAction
    {
        public static void OpenSessionBrowser(ActionEntry entry)
        {
            bool found = false;

            foreach (Gui.DocumentForm form in Global.MainForm.Documents)
            {
                if (form is SessionBrowserDocument)
                {
                    Global.MainForm.ActiveDocument = form;
                    found = true;
                }
            }

            if (!found)
            {
                SessionBrowserDocument sbd = new SessionBrowserDocument();
                Global.MainForm.AddDocument(sbd);
            }
        }

        public static void OpenSessionBrowser2(ActionEntry entry)
        {
            // The browser opens only after the monitoring checks pass; when they fail, the user
            // has already seen the reason.
            if (PerformMDACheck.CheckMDAConfiguration())
            {
                bool found = false;

                foreach (Gui.DocumentForm form in Global.MainForm.Documents)
                {
                    if (form is SessionBrowserDocument2)
                    {
                        Global.MainForm.ActiveDocument = form;
                        found = true;
                    }
                }

                if (!found)
                {
                    SessionBrowserDocument2 sbd = new SessionBrowserDocument2();
                    Global.MainForm.AddDocument(sbd);
                }
            }
        }

        public static void OpenSessionBrowser2FromDatabase(object sender, ITrl[] trls)
        {
            // Connections whose provider type is IQ go to the IQ session browser instead, without
            // the monitoring-table check.
            if (((SybaseConnection)Global.CurrentConnection).Provider.Type == "IQ")
            {
                SessionBrowserAction.OpenIQSessionBrowser(null);
                return;
            }

            if (PerformMDACheck.CheckMDAConfiguration())
            {
                string dbName = string.Empty;

                // The database name comes from Parser.Schema of the first DatabaseTrl among the
                // selected objects.
                if (trls != null)
                {
                    foreach (ITrl trl in trls)
                    {
                        if (trl is DatabaseTrl)
                        {
                            dbName = trl.Parser.Schema;
                            break;
                        }
                    }
                }

                bool found = false;

                // Open documents also get the new filter, so invoking this from another database
                // retargets a browser that is already open.
                foreach (Gui.DocumentForm form in Global.MainForm.Documents)
                {
                    if (form is SessionBrowserDocument2)
                    {
                        Global.MainForm.ActiveDocument = form;
                        ((SessionBrowserDocument2)form).DatabaseFilter = dbName;
                        found = true;
                    }
                }

                if (!found)
                {
                    SessionBrowserDocument2 sbd = new SessionBrowserDocument2();
                    sbd.DatabaseFilter = dbName;
                    Global.MainForm.AddDocument(sbd);
                }
            }
        }

        public static void OpenIQSessionBrowser(ActionEntry entry)
        {
            bool found = false;

            foreach (Gui.DocumentForm form in Global.MainForm.Documents)
            {
                if (form is IQSessionBrowserDocument)
                {
                    Global.MainForm.ActiveDocument = form;
                    found = true;
                }
            }

            if (!found)
            {
                IQSessionBrowserDocument sbd = new IQSessionBrowserDocument();
                // IQ documents are bound to the current connection when they are created; an
                // existing document keeps the connection it has.
                sbd.Connection = Global.CurrentConnection;
                Global.MainForm.AddDocument(sbd);
            }
        }

        public static void OpenIQPerformanceMonitor(ActionEntry entry)
        {
            bool found = false;

            foreach (Gui.DocumentForm form in Global.MainForm.Documents)
            {
                if (form is IQPerformanceMonitorDocument)
                {
                    Global.MainForm.ActiveDocument = form;
                    found = true;
                }
            }

            if (!found)
            {
                IQPerformanceMonitorDocument sbd = new IQPerformanceMonitorDocument();
                sbd.Connection = Global.CurrentConnection;
                Global.MainForm.AddDocument(sbd);
            }
        }
    }
}
