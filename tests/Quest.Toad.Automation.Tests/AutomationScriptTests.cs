/*
 * Each test writes scripts into its own temporary folder, which the constructor creates with a
 * source file and Dispose removes. Engine tests wrap activity markup between Header and Footer and
 * run it through Run, which waits on the engine's events. Designer and batch tests wrap the same
 * markup in a .tas script document and open it in AutomationForm, with the static MainForm set
 * around the call and cleared afterwards. FTP and mail tests start a python server process on a
 * free loopback port, wait until it accepts connections, and kill it in a finally block. Static
 * globals such as BatchMode and MainForm are always reset so they cannot carry over to the next
 * test.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Threading;
using Quest.Toad.Workflow;
using Xunit;

namespace Quest.Toad.Automation.Tests
{
    /// <summary>
    /// Automation scripts run by the script engine and by the desktop program's batch mode:
    /// copy a file, upload it to an FTP server on this machine, and the build check that stops
    /// a script with errors.
    /// </summary>
    public class AutomationScriptTests : IDisposable
    {
        /// <summary>
        /// The root element with the xaml, workflow and ns0/ns1 namespace mappings, plus the
        /// DefaultDescriptionActivity every script begins with. Several tests add ScriptVersion by
        /// replacing the exact text ScriptName="test", so that attribute text must not change.
        /// </summary>
        private const string Header = "<ns0:ToadAutomationScript x:Name=\"Script1\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\""
            + " xmlns:ns0=\"clr-namespace:Quest.Toad.Automation;Assembly=Quest.Toad.Automation\""
            + " xmlns:ns1=\"clr-namespace:Quest.Toad.Workflow.Activities;Assembly=Quest.Toad.Automation\""
            + " xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\">"
            + "<ns1:DefaultDescriptionActivity x:Name=\"DefaultDescription1\" ScriptName=\"test\" />";
        private const string Footer = "</ns0:ToadAutomationScript>";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a folder of its own.
        /// </summary>
        private readonly string dir;

        public AutomationScriptTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "automation-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "src"));
            // Every copy, upload and attachment test checks for this file and its text.
            File.WriteAllText(Path.Combine(dir, "src", "a.txt"), "hello automation");
        }

        public void Dispose()
        {
            // The scripts make their folder the current one; leave it before it is removed.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            // The static script path is cleared so it does not leak into the next test.
            Quest.Toad.Workflow.UI.ToadFile.CurrentScriptPath = null;
            // A delete that fails with an IO error is ignored so cleanup never fails a test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        private static string Copy(string source, string folder)
        {
            // Escape turns characters such as quotes, ampersands and angle brackets into entities
            // so any path is safe inside an attribute value.
            return "<ns1:CopyFileActivity x:Name=\"Copy_1\" SourceFileName=\"" + SecurityElement.Escape(source) + "\" DestinationFolder=\"" + SecurityElement.Escape(folder) + "\" />";
        }

        /// <summary>Runs the script file through the engine; the status and the log.</summary>
        private static ToadWorkflowService Run(string xomlFile, out bool built)
        {
            Engine engine = new Engine();
            ManualResetEvent done = new ManualResetEvent(false);
            bool failed = false;
            // When the build starts, the runtime's ToadWorkflowService is marked as executing.
            engine.BuildStarted += e => engine.Runtime.GetService<ToadWorkflowService>().ExecutionStatus = ExecuteStatus.Executing;
            // A failed build also releases the wait, and failed tells the caller the script never
            // ran.
            engine.BuildFailed += e => { failed = true; done.Set(); };
            engine.Complete += e => done.Set();
            ToadWorkflowService service = new ToadWorkflowService(new DataTable());
            engine.Run(xomlFile, service);
            // Waits up to 60 s for either event; the assertion fails otherwise.
            Assert.True(done.WaitOne(60000), "the script did not finish");
            // built is true only when BuildFailed never fired.
            built = !failed;
            return service;
        }

        private string Write(string name, string body)
        {
            string file = Path.Combine(dir, name);
            // The activity markup goes between Header and Footer, after the default description
            // activity.
            File.WriteAllText(file, Header + body + Footer);
            return file;
        }

        [Fact]
        public void CopyFileActivity_copies_the_file_into_the_folder()
        {
            string dst = Path.Combine(dir, "dst");
            bool built;
            // The destination folder does not exist beforehand.
            ToadWorkflowService service = Run(Write("copy.xoml", Copy(Path.Combine(dir, "src", "a.txt"), dst)), out built);

            Assert.True(built);
            Assert.Equal(ExecuteStatus.Succeeded, service.ExecutionStatus);
            Assert.Equal("hello automation", File.ReadAllText(Path.Combine(dst, "a.txt")));
        }

        [Fact]
        public void A_script_whose_activity_is_not_valid_does_not_run()
        {
            bool built;
            // The copy activity has no SourceFileName, so the build check stops it. It never runs,
            // and the destination folder is never created.
            Run(Write("invalid.xoml", "<ns1:CopyFileActivity x:Name=\"Copy_1\" DestinationFolder=\"" + SecurityElement.Escape(Path.Combine(dir, "dst")) + "\" />"), out built);

            Assert.False(built);
            Assert.False(Directory.Exists(Path.Combine(dir, "dst")));
        }

        [Fact]
        public void FtpActivity_uploads_the_files_to_the_ftp_server()
        {
            string root = Path.Combine(dir, "ftproot");
            Directory.CreateDirectory(root);
            int port = FreePort();
            using (Process server = StartFtpServer(root, port))
            {
                try
                {
                    // The password is stored in the connection XML encrypted with
                    // Encryption.Encrypt; it matches the toad/toad account the server is started
                    // with.
                    string connection = "<FTPConnection><ServerAddress>127.0.0.1</ServerAddress><ServerPort>" + port + "</ServerPort>"
                        + "<UserName>toad</UserName><Password>" + Quest.Toad.Util.Encryption.Encrypt("toad") + "</Password><Protocol>FTP</Protocol></FTPConnection>";
                    // The connection XML is escaped because it sits inside the FtpXmlData
                    // attribute. The options upload every *.txt file in src to the server's root
                    // folder.
                    string ftp = "<ns1:FtpActivity x:Name=\"FTP_1\" FtpXmlData=\"" + SecurityElement.Escape(connection) + "\">"
                        + "<ns1:FtpActivity.FtpOperationOptions><ns1:FtpOperationOptions Operation=\"Upload\" UseFileMask=\"True\" FileMask=\"*.txt\""
                        + " LocalDirectory=\"" + SecurityElement.Escape(Path.Combine(dir, "src")) + "\" RemoteDirectory=\"/\" /></ns1:FtpActivity.FtpOperationOptions></ns1:FtpActivity>";
                    bool built;
                    ToadWorkflowService service = Run(Write("ftp.xoml", ftp), out built);

                    Assert.True(built);
                    Assert.Equal(0, service.ErrorCount);
                    // The uploaded file lands in the folder the server serves as its root.
                    Assert.Equal("hello automation", File.ReadAllText(Path.Combine(root, "a.txt")));
                }
                finally
                {
                    // The server runs until stopped, so it is killed here even when an assertion
                    // fails; the using block then disposes the Process object.
                    server.Kill();
                }
            }
        }

        [Fact]
        public void FtpActivity_downloads_the_files_matching_the_mask_from_the_ftp_server()
        {
            string root = Path.Combine(dir, "ftproot");
            Directory.CreateDirectory(root);
            File.WriteAllText(Path.Combine(root, "report.txt"), "from the server");
            // Only report.txt matches the *.txt mask; other.csv must stay on the server.
            File.WriteAllText(Path.Combine(root, "other.csv"), "not this one");
            string down = Path.Combine(dir, "down");
            Directory.CreateDirectory(down);
            int port = FreePort();
            using (Process server = StartFtpServer(root, port))
            {
                try
                {
                    string connection = "<FTPConnection><ServerAddress>127.0.0.1</ServerAddress><ServerPort>" + port + "</ServerPort>"
                        + "<UserName>toad</UserName><Password>" + Quest.Toad.Util.Encryption.Encrypt("toad") + "</Password><Protocol>FTP</Protocol></FTPConnection>";
                    string ftp = "<ns1:FtpActivity x:Name=\"FTP_1\" FtpXmlData=\"" + SecurityElement.Escape(connection) + "\">"
                        + "<ns1:FtpActivity.FtpOperationOptions><ns1:FtpOperationOptions Operation=\"Download\" UseFileMask=\"True\" FileMask=\"*.txt\""
                        + " LocalDirectory=\"" + SecurityElement.Escape(down) + "\" RemoteDirectory=\"/\" /></ns1:FtpActivity.FtpOperationOptions></ns1:FtpActivity>";
                    bool built;
                    ToadWorkflowService service = Run(Write("ftpdown.xoml", ftp), out built);

                    Assert.True(built);
                    Assert.Equal(0, service.ErrorCount);
                    // GetFiles must list exactly the one matching file, which proves other.csv was
                    // not downloaded.
                    Assert.Equal(new[] { Path.Combine(down, "report.txt") }, Directory.GetFiles(down));
                    Assert.Equal("from the server", File.ReadAllText(Path.Combine(down, "report.txt")));
                }
                finally
                {
                    server.Kill();
                }
            }
        }

        [Fact]
        public void SendEmailActivity_sends_the_mail_to_the_mail_server()
        {
            // SendMail fills {0} with the port through string.Format, so any other brace in the
            // activity markup would have to be doubled.
            string received = SendMail("<ns1:SendEmailActivity x:Name=\"Email_1\" To=\"boss@example.com\" From=\"toad@example.com\" Subject=\"Nightly copy\""
                + " Body=\"done\" SmtpServer=\"127.0.0.1\" SmtpPort=\"{0}\" />");

            // The saved message is the raw data the server received, headers included.
            Assert.Contains("Subject: Nightly copy", received);
            Assert.Contains("boss@example.com", received);
        }

        [Fact]
        public void SendEmailActivity_attaches_the_files_listed_in_the_script()
        {
            string received = SendMail("<ns1:SendEmailActivity x:Name=\"Email_1\" To=\"boss@example.com\" From=\"toad@example.com\" Subject=\"Report\""
                + " Body=\"attached\" SmtpServer=\"127.0.0.1\" SmtpPort=\"{0}\"><ns1:SendEmailActivity.AttachmentFiles>"
                + "<ns1:FileDescription FileName=\"" + SecurityElement.Escape(Path.Combine(dir, "src", "a.txt")) + "\" Description=\"a\" />"
                + "</ns1:SendEmailActivity.AttachmentFiles></ns1:SendEmailActivity>");

            // The attachment's name appears as a MIME parameter of the message.
            Assert.Contains("filename=a.txt", received);
        }

        /// <summary>Runs the e-mail activity ({0}: the port) against a mail server on this machine; the message it received.</summary>
        private string SendMail(string activity)
        {
            // Each received message is written here as its own .eml file.
            string inbox = Path.Combine(dir, "inbox");
            Directory.CreateDirectory(inbox);
            int port = FreePort();
            // a mail server on this machine that keeps each message it receives as a file in the inbox
            ProcessStartInfo info = new ProcessStartInfo("/usr/bin/python3", "-W ignore -c \"import smtpd,asyncore,uuid\n"
                + "class S(smtpd.SMTPServer):\n  def process_message(self,p,f,t,d,**k): open('" + inbox + "/'+uuid.uuid4().hex+'.eml','wb').write(d)\n"
                + "S(('127.0.0.1'," + port + "),None,decode_data=False); asyncore.loop()\"");
            info.UseShellExecute = false;
            using (Process server = Process.Start(info))
            {
                try
                {
                    // Polls for up to 50 × 200 ms = 10 s until the server accepts a connection.
                    for (int i = 0; i < 50; i++)
                    {
                        try { using (new TcpClient("127.0.0.1", port)) break; }
                        catch (SocketException) { Thread.Sleep(200); }
                    }
                    bool built;
                    // The port is put into the activity markup before the script is written.
                    ToadWorkflowService service = Run(Write("mail.xoml", string.Format(activity, port)), out built);

                    Assert.True(built);
                    Assert.Equal(0, service.ErrorCount);
                    // The first .eml file is read. Indexing throws if no message arrived.
                    return File.ReadAllText(Directory.GetFiles(inbox, "*.eml")[0]);
                }
                finally
                {
                    server.Kill();
                }
            }
        }

        [Fact]
        public void Batch_mode_runs_the_automation_script_file()
        {
            string dst = Path.Combine(dir, "batch");
            // The same copy script as in the engine test, embedded this time in a .tas document.
            string xoml = Header + Copy(Path.Combine(dir, "src", "a.txt"), dst) + Footer;
            string tas = Path.Combine(dir, "copy.tas");
            // The script document holds the escaped markup in Source and an empty ConnectionTrl.
            File.WriteAllText(tas, "<?xml version=\"1.0\" encoding=\"utf-8\"?><ScriptDocument><Xoml Name=\"copy.xoml\"><Source>"
                + SecurityElement.Escape(xoml) + "</Source></Xoml><ConnectionTrl /></ScriptDocument>");

            // In batch mode, opening the .tas file runs the script; the copied file checked below
            // shows that it did. The static flag is cleared in finally so later tests open files
            // normally.
            Quest.Toad.Util.Global.BatchMode = true;
            try
            {
                using (AutomationForm form = new AutomationForm())
                {
                    form.DoFileOpen(tas);
                }
            }
            finally
            {
                Quest.Toad.Util.Global.BatchMode = false;
            }

            Assert.Equal("hello automation", File.ReadAllText(Path.Combine(dst, "a.txt")));
        }

        [Fact]
        public void The_scheduler_command_line_runs_the_script_in_the_desktop_program()
        {
            string dst = Path.Combine(dir, "scheduled");
            string xoml = Header + Copy(Path.Combine(dir, "src", "a.txt"), dst) + Footer;
            string tas = Path.Combine(dir, "scheduled.tas");
            File.WriteAllText(tas, "<?xml version=\"1.0\" encoding=\"utf-8\"?><ScriptDocument><Xoml Name=\"scheduled.xoml\"><Source>"
                + SecurityElement.Escape(xoml) + "</Source></Xoml><ConnectionTrl /></ScriptDocument>");
            // Passing true lets CreateInstance use a constructor that is not public.
            global::Toad.Scheduler.Helpers.Script script = (global::Toad.Scheduler.Helpers.Script)Activator.CreateInstance(typeof(global::Toad.Scheduler.Helpers.Script), true);
            script.FullName = tas;
            // The scheduler is asked for the command line that runs only the script.
            script.ExecutionType = global::Toad.Scheduler.Helpers.ExecutionType.OnlyScript;

            // The scheduler starts the desktop program with the script's command line (here through mono).
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesktopStart.exe") + "\"" + script.GetcommandLine());
            info.UseShellExecute = false;
            // The program runs in the test's folder.
            info.WorkingDirectory = dir;
            using (Process process = Process.Start(info))
            {
                // It must exit within 120 s and with exit code 0.
                Assert.True(process.WaitForExit(120000), "the desktop program did not finish");
                Assert.Equal(0, process.ExitCode);
            }

            Assert.Equal("hello automation", File.ReadAllText(Path.Combine(dst, "a.txt")));
        }

        [Fact]
        public void A_scheduled_script_is_recorded_and_its_task_runs_the_script_in_the_desktop_program()
        {
            string dst = Path.Combine(dir, "task");
            // Adds ScriptVersion="3.3" to the default description activity.
            string xoml = Header.Replace("ScriptName=\"test\"", "ScriptName=\"test\" ScriptVersion=\"3.3\"") + Copy(Path.Combine(dir, "src", "a.txt"), dst) + Footer;
            // A unique task name keeps this task apart from any other scheduled task; it is
            // deleted in finally.
            string name = "tas_sched_" + Guid.NewGuid().ToString("N");
            string tas = Path.Combine(dir, name + ".tas");
            File.WriteAllText(tas, "<?xml version=\"1.0\" encoding=\"utf-8\"?><ScriptDocument><Xoml Name=\"" + name + ".xoml\"><Source>"
                + SecurityElement.Escape(xoml) + "</Source></Xoml><ConnectionTrl /></ScriptDocument>");
            // the job-management actions and the designer's Schedule command as the desktop program registers them, and the program under the name the task starts
            string actions = Path.Combine(dir, "plugins.txt");
            // Only the job-management actions and the Schedule command are copied from the
            // program's plugins.txt into a file of their own for PluginLoader.
            File.WriteAllLines(actions, System.Linq.Enumerable.Where(File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins.txt")),
                l => l.StartsWith("action JobManagementPlugin.") || l.StartsWith("command Automation: Schedule")));
            var loader = new DesktopStart.PluginLoader();
            loader.Load(actions);
            // Both files are overwritten so repeated runs do not fail on an existing copy.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesktopStart.exe"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Toad.exe"), true);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesktopStart.exe.config"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Toad.exe.config"), true);

            // The Schedule command works on MainForm's active document, so a main form must exist
            // and hold the script window.
            Quest.Toad.Util.Global.MainForm = new Quest.Toad.Gui.ToadMainForm();
            try
            {
                using (AutomationForm form = new AutomationForm())
                {
                    Quest.Toad.Util.Global.MainForm.ActiveDocument = form;
                    form.DoFileOpen(tas);
                    // the window's command "Automation: Schedule" on the active script
                    System.Linq.Enumerable.Single(loader.Commands, c => c.Key == "Automation: Schedule").Value.Invoke(null, null);
                }
                // the scheduling window the action opened, through which the task is started
                var jobs = (global::Windows.TSA.Interfaces.ISchedulingService)Quest.Toad.Util.Global.MainForm.ActiveDocument;
                try
                {
                    // The task must start the program with -batch=true and the quoted path of the
                    // .tas file.
                    Assert.Equal("-batch=true \"" + tas + "\"", ((global::Windows.TSA.Interfaces.IScheduleSetting)jobs.GetTaskInfo(name)).Parameters);
                    ManualResetEvent ended = new ManualResetEvent(false);
                    // JobsUpdated fires on every change; the event is set only once the task
                    // reports a LastRun, meaning a run has ended.
                    EventHandler onUpdate = (o, e) => { if (((global::Windows.TSA.Scheduling.WindowsTask)jobs.GetTask(name)).LastRun != null) ended.Set(); };
                    jobs.JobsUpdated += onUpdate;
                    jobs.StartTask(name);
                    // Waits up to 120 s for the run, then stops listening.
                    Assert.True(ended.WaitOne(120000), "the task's run did not end");
                    jobs.JobsUpdated -= onUpdate;
                    // A LastResult of 0 means the program exited without error.
                    Assert.Equal(0, jobs.GetTask(name).LastResult);
                }
                finally
                {
                    // The task is removed even when an assertion fails.
                    jobs.DeleteTask(name);
                }
            }
            finally
            {
                // The main form is disposed and the static cleared so no later test sees it.
                Quest.Toad.Util.Global.MainForm.Dispose();
                Quest.Toad.Util.Global.MainForm = null;
            }

            Assert.Equal("hello automation", File.ReadAllText(Path.Combine(dst, "a.txt")));
        }

        [Fact]
        public void A_visualization_to_an_unsupported_file_type_is_reported_by_its_validator()
        {
            string doc = Path.Combine(dir, "chart.tdv");
            // A minimal visualization document. The .docx result file is the type the validator
            // must reject.
            File.WriteAllText(doc, "<visualization><query>select 1</query></visualization>");
            bool built;
            Run(Write("visualization.xoml", "<ns1:DataVisualizationActivity x:Name=\"Visualization_1\" VisualizationDocument=\"" + SecurityElement.Escape(doc)
                + "\" ResultFileName=\"" + SecurityElement.Escape(Path.Combine(dir, "chart.docx")) + "\" />"), out built);

            // The validator fails the build, so the script never runs.
            Assert.False(built);
        }

        [Fact]
        public void A_script_opened_in_the_designer_and_saved_runs_as_before()
        {
            string dst = Path.Combine(dir, "saved");
            // Adds ScriptVersion="3.3" to the default description activity.
            string xoml = Header.Replace("ScriptName=\"test\"", "ScriptName=\"test\" ScriptVersion=\"3.3\"") + Copy(Path.Combine(dir, "src", "a.txt"), dst) + Footer;
            string tas = Path.Combine(dir, "open.tas");
            string saved = Path.Combine(dir, "saved.tas");
            File.WriteAllText(tas, "<?xml version=\"1.0\" encoding=\"utf-8\"?><ScriptDocument><Xoml Name=\"open.xoml\"><Source>"
                + SecurityElement.Escape(xoml) + "</Source></Xoml><ConnectionTrl /></ScriptDocument>");

            Quest.Toad.Util.Global.MainForm = new Quest.Toad.Gui.ToadMainForm();
            try
            {
                using (AutomationForm form = new AutomationForm())
                {
                    Quest.Toad.Util.Global.MainForm.ActiveDocument = form;
                    form.DoFileOpen(tas);
                    // Saving writes a new script document to saved.tas.
                    form.DoFileSave(saved);
                }
            }
            finally
            {
                Quest.Toad.Util.Global.MainForm.Dispose();
                Quest.Toad.Util.Global.MainForm = null;
            }

            // The saved script holds the script's markup, which runs as the original did.
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.Load(saved);
            string savedXoml = Path.Combine(dir, "saved.xoml");
            // InnerText turns the escaped Source text back into the script's markup, which is run
            // as a plain .xoml file.
            File.WriteAllText(savedXoml, document.SelectSingleNode("/ScriptDocument/Xoml/Source").InnerText);
            bool built;
            Run(savedXoml, out built);

            Assert.True(built);
            Assert.Equal("hello automation", File.ReadAllText(Path.Combine(dst, "a.txt")));
        }

        [Fact]
        public void A_new_script_in_the_designer_starts_from_the_template_with_its_error_handler()
        {
            Quest.Toad.Gui.ToadMainForm main = new Quest.Toad.Gui.ToadMainForm();
            Quest.Toad.Util.Global.MainForm = main;
            try
            {
                AutomationForm form = new AutomationForm();
                main.AddDocument(form);
                // The designer is read from the form's private uiDesigner field through
                // reflection.
                Quest.Toad.Workflow.UI.Designer designer = (Quest.Toad.Workflow.UI.Designer)typeof(AutomationForm).GetField("uiDesigner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                ToadAutomationScript script = designer.GetToadAutomationScript();

                // A new script takes the default name Script_1.
                Assert.Equal("Script_1", script.Name);
                Assert.NotNull(designer.GetDefaultDescriptionActivity());
                // The template has exactly one fault handlers activity, which holds an activity
                // named ExceptionHandler.
                Assert.NotNull(System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<System.Workflow.ComponentModel.FaultHandlersActivity>(script.Activities)).GetActivityByName("ExceptionHandler"));
                form.Close();
            }
            finally
            {
                main.Dispose();
                Quest.Toad.Util.Global.MainForm = null;
            }
        }

        [Fact]
        public void An_activity_added_from_the_toolbox_gets_the_next_name_of_its_kind_and_is_saved()
        {
            // The opened script already holds Copy_1, so the added activity must take the next
            // name.
            string xoml = Header.Replace("ScriptName=\"test\"", "ScriptName=\"test\" ScriptVersion=\"3.3\"") + Copy(Path.Combine(dir, "src", "a.txt"), Path.Combine(dir, "dst")) + Footer;
            string tas = Path.Combine(dir, "toolbox.tas");
            string saved = Path.Combine(dir, "toolbox-saved.tas");
            File.WriteAllText(tas, "<?xml version=\"1.0\" encoding=\"utf-8\"?><ScriptDocument><Xoml Name=\"toolbox.xoml\"><Source>"
                + SecurityElement.Escape(xoml) + "</Source></Xoml><ConnectionTrl /></ScriptDocument>");

            Quest.Toad.Gui.ToadMainForm main = new Quest.Toad.Gui.ToadMainForm();
            Quest.Toad.Util.Global.MainForm = main;
            try
            {
                AutomationForm form = new AutomationForm();
                main.AddDocument(form);
                main.ActiveDocument = form;
                form.DoFileOpen(tas);
                // a double click on the toolbox's "Copy File" item
                Quest.Toad.Workflow.UI.Designer designer = (Quest.Toad.Workflow.UI.Designer)typeof(AutomationForm).GetField("uiDesigner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                // The toolbox's private list view holds one item per activity kind.
                System.Windows.Forms.ListView items = (System.Windows.Forms.ListView)typeof(Quest.Toad.Workflow.UI.Toolbox).GetField("listView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(designer.Toolbox);
                System.Linq.Enumerable.First(System.Linq.Enumerable.Cast<System.Windows.Forms.ListViewItem>(items.Items), i => i.Text == "Copy File").Selected = true;
                // Calls the toolbox's double-click handler directly, with the Copy File item
                // selected, to add that activity to the script.
                typeof(Quest.Toad.Workflow.UI.Toolbox).GetMethod("listView_DoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(designer.Toolbox, new object[] { items, EventArgs.Empty });
                form.DoFileSave(saved);
                form.Close();
            }
            finally
            {
                main.Dispose();
                Quest.Toad.Util.Global.MainForm = null;
            }

            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.Load(saved);
            string savedXoml = document.SelectSingleNode("/ScriptDocument/Xoml/Source").InnerText;
            // The existing Copy_1 is kept and the new activity is named Copy_2.
            Assert.Contains("x:Name=\"Copy_1\"", savedXoml);
            Assert.Contains("x:Name=\"Copy_2\"", savedXoml);
        }

        [Fact]
        public void The_window_runs_the_script_open_in_its_designer_by_the_Run_command()
        {
            string dst = Path.Combine(dir, "window");
            string xoml = Header.Replace("ScriptName=\"test\"", "ScriptName=\"test\" ScriptVersion=\"3.3\"") + Copy(Path.Combine(dir, "src", "a.txt"), dst) + Footer;
            string tas = Path.Combine(dir, "window.tas");
            File.WriteAllText(tas, "<?xml version=\"1.0\" encoding=\"utf-8\"?><ScriptDocument><Xoml Name=\"window.xoml\"><Source>"
                + SecurityElement.Escape(xoml) + "</Source></Xoml><ConnectionTrl /></ScriptDocument>");
            // the designer's commands as the desktop program lists them (its window's Commands menu)
            string commands = Path.Combine(dir, "plugins.txt");
            // Only the Automation commands from the program's plugins.txt are loaded.
            File.WriteAllLines(commands, System.Linq.Enumerable.Where(File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins.txt")), l => l.StartsWith("command Automation:")));
            DesktopStart.PluginLoader loader = new DesktopStart.PluginLoader();
            loader.Load(commands);

            // The program's main window is built with the commands the loader found.
            DesktopStart.MainWindow main = new DesktopStart.MainWindow(loader);
            Quest.Toad.Util.Global.MainForm = main;
            try
            {
                // Clicking the automation button opens a script window as the active document,
                // which then opens the .tas file.
                main.Show();
                ((System.Windows.Forms.Button)main.Controls.Find("automationButton", true)[0]).PerformClick();
                ((AutomationForm)main.ActiveDocument).DoFileOpen(tas);
                // The private InvokeCommand runs the loaded Automation: Run command the way the
                // window's menu would.
                typeof(DesktopStart.MainWindow).GetMethod("InvokeCommand", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(main, new object[] { System.Linq.Enumerable.First(loader.Commands, c => c.Key == "Automation: Run").Value });
                // DoEvents keeps the window's messages processed while polling every 50 ms, for up
                // to 60 s, for the copied file.
                for (DateTime end = DateTime.Now.AddSeconds(60); !File.Exists(Path.Combine(dst, "a.txt")) && DateTime.Now < end; Thread.Sleep(50))
                    System.Windows.Forms.Application.DoEvents();
            }
            finally
            {
                main.Dispose();
                Quest.Toad.Util.Global.MainForm = null;
            }

            Assert.Equal("hello automation", File.ReadAllText(Path.Combine(dst, "a.txt")));
        }

        /// <summary>
        /// Binds to port 0 so the system picks a free loopback port, reads that port, and releases
        /// it for the server to use.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>An FTP server on this machine (Debian's python3-pyftpdlib), user toad/toad, writable root.</summary>
        private static Process StartFtpServer(string root, int port)
        {
            ProcessStartInfo info = new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -u toad -P toad -w -d \"" + root + "\"");
            info.UseShellExecute = false;
            info.WorkingDirectory = root;
            info.RedirectStandardError = true;
            info.RedirectStandardOutput = true;
            System.Text.StringBuilder output = new System.Text.StringBuilder();
            Process server = Process.Start(info);
            // Error lines arrive on another thread and are collected under a lock for the failure
            // message below.
            server.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            server.BeginErrorReadLine();
            // Standard output is read as well, so neither pipe fills and blocks the server.
            server.BeginOutputReadLine();
            // Polls for up to 50 × 200 ms = 10 s. The first successful connection returns the
            // server, and the probe client is closed at once.
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient("127.0.0.1", port))
                    {
                        return server;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            // A server still running when the wait ends is killed before the error is thrown with
            // its collected output.
            if (!server.HasExited)
                server.Kill();
            throw new InvalidOperationException("The FTP server (python3 -m pyftpdlib) did not start: " + output);
        }
    }
}
