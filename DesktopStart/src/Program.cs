using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DesktopStart
{
    /// <summary>
    /// Start of the desktop program. Without arguments it opens the main window; with -batch it runs
    /// the jobs given on the command line (see Batch) and exits with 0 when all succeeded.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var loader = new PluginLoader();
            loader.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins.txt"));
            // The file of the given kind that a batch run (-batch, -batch="true") names, if any
            bool batch = args.Any(a => a.StartsWith("-batch", StringComparison.OrdinalIgnoreCase));
            Func<string, string> batchFile = ext => batch ? args.FirstOrDefault(a => a.EndsWith(ext, StringComparison.OrdinalIgnoreCase)) : null;
            // An automation script (.tas) in batch mode, as the scheduler starts it: -batch="true" "<script>" -datadir="<folder>"
            string script = batchFile(".tas");
            if (script != null)
            {
                Quest.Toad.Util.Global.BatchMode = true;
                using (var form = new Quest.Toad.Automation.AutomationForm()) form.DoFileOpen(Path.GetFullPath(script));
                return Quest.Toad.Util.Global.ExitCode;
            }
            // A workbook (.twf) in batch mode: -batch "<workbook>" - opened and all its workflows run by the engine with
            // the plug-in's module factory, as WorkflowControl.DoFileOpen does in batch mode (its WPF dock does not run here)
            string workbook = batchFile(".twf");
            if (workbook != null)
            {
                // WorkflowControl.WorkflowMode's edition check, which DoFileOpen passes first (that class cannot load here):
                // its refusal, on the error output (no one answers a message box in batch mode), and the program ends
                if (!Quest.Toad.Map.MapValidation.IsAnalystProEdition)
                {
                    Console.Error.WriteLine("Professional License Required: This feature is available in the Professional Edition only.");
                    return 1;
                }
                return RunWorkbook(loader, workbook);
            }
            if (args.Contains("-batch", StringComparer.OrdinalIgnoreCase))
            {
                Quest.Toad.Util.Global.BatchMode = true;
                return new Batch(loader).Run(args);
            }

            Application.EnableVisualStyles();
            var main = new MainWindow(loader);
            // Optional start-up connection: -provider ... [-set ...] [-password ...] [-open <node path>]
            if (args.Contains("-provider", StringComparer.OrdinalIgnoreCase))
                main.Shown += (s, e) => main.ConnectFromArguments(args);
            Quest.Toad.Util.Global.MainForm = main;
            // The host's handler of an error raised in a plug-in's own event handler (a panel's button, a menu item):
            // shown in a message box, the window stays (e.g. browsing an ASE panel's databases with no server).
            Application.ThreadException += (s, e) => { Console.Error.WriteLine(e.Exception); MessageBox.Show(main, e.Exception.Message, e.Exception.GetType().Name); };
            Application.Run(main);
            return 0;
        }

        /// <summary>Runs all the workflows of the workbook in batch mode, behind the edition check; returns the exit code.</summary>
        public static int RunWorkbook(PluginLoader loader, string workbook)
        {
            Quest.Toad.Util.Global.BatchMode = Quest.Toad.Util.Global.WorkflowMode = true;
            // WorkflowControl.Init's logger (that init step cannot load the WPF-hosting control here)
            Quest.WorkflowEngine.WorkflowLogging.SetLogger(new Quest.WorkflowImplementation.WorkflowLogger());
            Quest.Toad.Util.Global.MainForm = new MainWindow(loader); // the host's main form, not shown in batch mode
            // This thread is the host's UI thread: the main form's handle is made here (not shown), and its messages are
            // pumped below while the workbook runs, so the steps' forms are made and shown here (ModuleFactory, Invoke)
            IntPtr uiThread = Quest.Toad.Util.Global.MainForm.Handle;
            var engine = new Quest.WorkflowEngine.WorkflowEngine(new Quest.WorkflowImplementation.ModuleFactory());
            var done = new System.Threading.ManualResetEvent(false);
            engine.FileOpenCompleted += (o, e) => engine.RunAllWorkflows();
            engine.FileLoadingCompleted += (o, e) => { if (e.Cancel) done.Set(); };
            engine.RunAllWorkflowsFinished += (o, e) => { engine.WorkbookSchedulerItem.CheckNotificationEmail(); done.Set(); };
            engine.FileOpen(Path.GetFullPath(workbook));
            while (!done.WaitOne(20)) Application.DoEvents();
            Quest.Toad.Util.Global.MainForm.Close(); // as WorkflowControl's batch branch ends (the steps' windows with it)
            Application.DoEvents(); // what a step's thread (a viewer's grid refresh) invoked before the close: Mono, unlike .NET, would leave it waiting for ever
            return Quest.Toad.Util.Global.ExitCode;
        }
    }
}
