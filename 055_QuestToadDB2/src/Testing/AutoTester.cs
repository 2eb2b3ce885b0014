/*
 * Runs automated DB2 object-editor tests from an internal tools menu entry that Init registers.
 * RunDB2DoeTests shows a settings dialog, then runs RunTests either on a background thread or on
 * the calling thread. For each DoeAutoTest, RunTests runs the clean and init scripts and opens the
 * object's alter editor. It makes one change through the UI, reads and checks the generated SQL,
 * executes it and runs a check query. A parallel thread closes confirmation and exception dialogs
 * and records that they appeared. Counters, flags and the log path are static, so only one run may
 * be active at a time, and UI work is routed through InvokeAction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Quest.Toad.DB2.Doe.Table;
using Quest.Toad.DB2.Doe.Tablespace;
using Quest.Toad.DB2.ObjectActions;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Exceptions;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Loading;
using Quest.Toad.Plugin;
using Quest.Toad.RHSWindow;
using Quest.Toad.Scm;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Util.Internal;
using Quest.FastData;
using Quest.Toad.Compare.Objects;
using DorleRia.Schema.Common.Pl;
using Quest.Toad.ActionManagement;
using Quest.Toad.DB2.ObjectActions.Schema.Preserve;

namespace Quest.Toad.DB2.Testing
{
    /// <summary>
    /// Класс, который позволяет запускать различные автотесты
    /// </summary>
    [DB2InitStep(InitPriority.Highest)]
    public class AutoTester
    {
        /// <summary>
        /// Set by the dialog-closing thread at the end of each pass over the open forms.
        /// GenerateDoeScript resets it and then waits, so the dialog flags it reads come from a
        /// pass that finished after the script was ready.
        /// </summary>
        static readonly ManualResetEvent _killerCheck = new ManualResetEvent(false);

        #region Private Members

        /// <summary>
        /// Built from LogFilePathPattern at the start of RunTests. WriteOutput appends to this
        /// path, so it must be assigned before any output is written.
        /// </summary>
        private static string _ouputFileName;

        /// <summary>
        /// Runs ErrorDialogsKiller during a test run and is aborted in RunTests' finally block.
        /// </summary>
        private static Thread _dialogCloseThread;

        /// <summary>
        /// Set by the dialog-closing thread when it closes a dialog and read by GenerateDoeScript.
        /// The DoAdvancedAlter overloads clear the two Appeared flags in their finally blocks; a
        /// message stays null when no text could be read.
        /// </summary>
        private static bool _confirmationFormAppeared;
        private static string _confirmationFormMessage;
        private static bool _exceptionFormAppeared;
        private static string _exceptionFormMessage;

        /// <summary>
        /// Indicates that test is running
        /// </summary>
        private static bool _running;

        /// <summary>
        /// Kept between runs, so the startup form opens with the last accepted settings.
        /// </summary>
        private static AutoTesterSettings _settings = new AutoTesterSettings();

        /// <summary>
        /// Reset at the start of each run. Total counts only tests that pass the platform and
        /// version filters; a test interrupted by OperationCanceledException is counted in total
        /// but in neither of the other two.
        /// </summary>
        private static int _testsTotal;
        private static int _testsPassed;
        private static int _testsFailed;

        #endregion Private Members

        /// <summary>
        /// Signals a wrong script or a failed check. RunDoeAutoTest catches it like any other
        /// exception and counts the test as failed.
        /// </summary>
        private class TestFailedException: ApplicationException
        {
            /// <summary>Initializes a new instance of the <see cref="TestFailedException"/> class.</summary>
            /// <param name="message">The message.</param>
            public TestFailedException(string message): base(message)
            {
            }
        }

        /// <summary>
        /// Predicate polled by WaitForCondition until it returns true.
        /// </summary>
        delegate bool Condition();

        public static void StopTesting()
        {
        }

        /// <summary>
        /// If the startup form is cancelled, the stored settings stay unchanged and nothing runs.
        /// </summary>
        public static void RunDB2DoeTests()
        {
            AutoTesterStartupForm form = new AutoTesterStartupForm();
            form.Settings = _settings;

            if (form.ShowDialog() == DialogResult.OK)
            {
                _settings = form.Settings;
            }
            else
            {
                return;
            }

            // The worker is a background thread, so it does not keep the process alive on exit. UI
            // steps are still marshalled to the main form by InvokeAction.
            if (_settings.StartInSeparateThread)
            {
                Thread workerThread = new Thread(RunTests);
                workerThread.IsBackground = true;
                workerThread.Name = "autoTestThread";
                workerThread.Start();
            }
            else
            {
                RunTests();
            }


        }

        static void RunTests()
        {
            // A second call while a run is active throws here, before the try block, so the
            // exception reaches the caller and _running is not reset by this call.
            if (_running)
            {
                throw new InvalidOperationException("Already running");
            }
            _running = true;
            try
            {
                long initialPhysicalMemoryUsage;
                long finalPhysicalMemoryUsage;
                long inotialVirtualMemoryUsage;
                long finalVirtualMemoryUsage;

                // Measured after forced collections (see GetCurrentMemoryUsage), so the difference
                // reflects memory still held after the tests.
                GetCurrentMemoryUsage(out initialPhysicalMemoryUsage, out inotialVirtualMemoryUsage);

                // {testtype} becomes Doe or Explorer according to RunDoeAutoTests, {dbname} the
                // connection name, {date} yyyy-MM-dd and {time} HH.mm. The period in the time
                // keeps the result valid as a file name.
                _ouputFileName = _settings.LogFilePathPattern.
                    Replace("{testtype}", _settings.RunDoeAutoTests ? "Doe" : "Explorer").
                    Replace("{dbname}", Plugin.Plugin.CurrentConnection.Name).Replace("{date}",
                    DateTime.Now.ToString("yyyy-MM-dd")).Replace("{time}", DateTime.Now.ToString("HH.mm"));


                // WriteOutput only appends, so an existing log with the same name (a run in the
                // same minute) is deleted first.
                Directory.CreateDirectory(Path.GetDirectoryName(_ouputFileName));
                File.Delete(_ouputFileName);

                _testsTotal = 0;
                _testsPassed = 0;
                _testsFailed = 0;

                WriteOutput(String.Format("Database: {0}\r\n", Plugin.Plugin.CurrentConnection.Name));
                // Exceptions from the test loop, including OperationCanceledException rethrown by
                // RunDoeAutoTest, are logged here, and the summary is still produced.
                try
                {
                    _dialogCloseThread = new Thread(ErrorDialogsKiller);
                    _dialogCloseThread.IsBackground = true;
                    _dialogCloseThread.Start();
                    RunDoeAutoTests(_settings.DoeAutoTests);
                }
                catch (Exception exc)
                {
                    WriteOutput(String.Format("\r\n------------------------------------------------------------------\r\n{0}: Exception occured: {1}\r\n------------------------------------------------------------------\r\n", DateTime.Now, exc));
                }
                finally
                {
                    if (_dialogCloseThread != null)
                        _dialogCloseThread.Abort();
                }


                GetCurrentMemoryUsage(out finalPhysicalMemoryUsage, out finalVirtualMemoryUsage);

                // Memory figures are converted to megabytes by integer division by 1048576; for
                // example, 157286400 bytes becomes 150 and remainders are dropped.
                var message = String.Format("Testing completed.\r\n\r\nTests passed:{0}{2}\r\nTests failed:{0}{3}\r\n\r\nTotal:{0}{0}{1}\r\n",
                                               '\t', _testsTotal, _testsPassed, _testsFailed);
                message += String.Format("\r\n\r\nMemory usage (Mb):\r\n Physical:{0}{1}  =>  {2},  diff = {3}\r\n Virtual:{0}{4}  =>  {5},  diff = {6}", '\t',
                                               initialPhysicalMemoryUsage / 1048576, finalPhysicalMemoryUsage / 1048576, (finalPhysicalMemoryUsage - initialPhysicalMemoryUsage) / 1048576,
                                                inotialVirtualMemoryUsage / 1048576, finalVirtualMemoryUsage / 1048576, (finalVirtualMemoryUsage - inotialVirtualMemoryUsage) / 1048576);


                // The message box blocks this thread until it is dismissed. Only then is the
                // summary appended to the log and the log opened.
                MessageBox.Show(message, "Testing results", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                WriteOutput(String.Format("\r\n\r\n\r\n------------------------------------------------------------------\r\n{0}", message));

                // Process.Start on a file path opens the file with the program associated with its
                // extension.
                if (File.Exists(_ouputFileName))
                    Process.Start(_ouputFileName);
            }
            catch (Exception exc)
            {
                // Catches failures outside the inner try, such as creating the results folder or
                // writing the log.
                MessageBox.Show(exc.ToString());
            }
            finally
            {
                // Resetting the flag lets a later run start even after a failure.
                _running = false;
            }
        }

        /// <summary>Gets the current memory usage.</summary>
        /// <param name="physicalMemorySize">Размер физической памяти</param><param name="virtualMemorySize">Размер виртуальной памяти.</param>
        private static void GetCurrentMemoryUsage(out long physicalMemorySize, out long virtualMemorySize)
        {
            // Waits for garbage collector to free unused memory
            GC.Collect();
            // The second collection reclaims objects whose finalizers ran after the first one.
            GC.WaitForPendingFinalizers();
            GC.Collect();

            var process = Process.GetCurrentProcess();

            // Both values are in bytes: working set for physical memory and virtual memory size
            // for virtual memory.
            physicalMemorySize = process.WorkingSet64;
            virtualMemorySize = process.VirtualMemorySize64;
        }
	
        private static void WaitForCondition(Condition exitCondition)
        {
            // Polls every 300 ms for up to 10 seconds. The condition is first checked after one
            // sleep, and TimeoutException is thrown if it never holds, which fails the current
            // test.
            TimeSpan maxWaitingTime = TimeSpan.FromMilliseconds(10000);
            DateTime waitBegin = DateTime.Now;

            while (waitBegin + maxWaitingTime > DateTime.Now)
            {
                Thread.Sleep(300);

                if (exitCondition())
                    return;
            }

            throw new TimeoutException();
        }

        private static string GetDialogFormErrorMessage()
        {
            // The exception message is preferred over the confirmation message, and the suffix is
            // dropped when both are null. For example, the exception flag with message X gives:
            // Exception form appeared, message: "X".
            return (_exceptionFormAppeared ? "Exception" : "Confirmation") + " form appeared" + ((_exceptionFormMessage ?? _confirmationFormMessage) == null ? "" : ", message: \"" + (_exceptionFormMessage ?? _confirmationFormMessage) + "\"");
        }


        /// <summary>Writes the test passed.</summary>
        /// <param name="trl">Тривиальный локатор</param><param name="testName">"Имя тестового."</param>
        private static void WriteTestPassed(ITrl trl, string testName)
        {
            WriteOutput(String.Format("{0}: {1} test passed for {2}.\r\n", DateTime.Now, testName, trl));
        }
	
        /// <summary>Получает field value.</summary>
        /// <typeparam name="T">Параметр обобщенного типа.</typeparam><param name="obj">Аргумент объекта.</param><param name="fieldName">Имя field.</param><returns>Значение T.</returns>
        internal static T GetFieldValue<T>(object obj, string fieldName)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (fieldName == null)
                throw new ArgumentNullException("fieldName");

            // Searches only non-public instance fields as seen from the runtime type. A private
            // field declared in a base class is not found this way, and the lookup then throws
            // ApplicationException.
            FieldInfo fieldInfo = obj.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo == null)
                throw new ApplicationException(String.Format("Cannot fing field {0} in type {1}", fieldName, obj.GetType().FullName));

            // A value of the wrong type throws InvalidCastException; a null field value comes back
            // as null for a reference type T.
            T value = (T)fieldInfo.GetValue(obj);
            return value;
        }
	
        /// <summary>Закрывает диалоги ошибок.</summary>
        private static void ErrorDialogsKiller()
        {
            // With dialog closing turned off the thread ends at once and GenerateDoeScript does
            // not wait on _killerCheck.
            if (!_settings.CloseErrorDialogs) return;

            // Loops until RunTests aborts the thread.
            while (true)
            {

                Thread.Sleep(500);

                FormCollection forms = Application.OpenForms;
                // Iterates backwards because closing a form can remove it from OpenForms, and a
                // forward loop would then skip entries.
                for (int i = forms.Count - 1; i >= 0; i--)
                {
                    BaseModalForm modalForm = forms[i] as BaseModalForm;
                    if (modalForm != null)
                    {
                        // A confirmation is recognised as the first child control of a
                        // BaseModalForm.
                        ConfirmationForm confirmationForm = modalForm.Controls[0] as ConfirmationForm;
                        if (confirmationForm != null)
                        {
                            Control messageLabel = GetFieldValue<Control>(confirmationForm, "messageLabel");
                            if (messageLabel != null)
                            {
                                // Reading the text goes through Invoke, which needs a window
                                // handle, so the thread pauses one second if the handle is not
                                // created yet.
                                if (!confirmationForm.IsHandleCreated)
                                    Thread.Sleep(1000);

                                messageLabel.Invoke(new MethodInvoker(() =>
                                    {
                                        _confirmationFormMessage = messageLabel.Text;
                                    }));
                            }
                            else
                            {
                                _confirmationFormMessage = null;
                            }

                            _confirmationFormAppeared = true;
                            InvokeAction(modalForm.Close);
                        }
                        // Checked separately from the confirmation case, so one pass can record
                        // and close both kinds of dialog.
                        ExceptionForm exceptionForm = modalForm as ExceptionForm;
                        if (exceptionForm != null)
                        {
                            Exception exception = GetFieldValue<Exception>(exceptionForm, "exception");
                            _exceptionFormMessage = exception.ToString();
                            _exceptionFormAppeared = true;
                            InvokeAction(exceptionForm.Close);
                        }

                    }
                }
                // Set after every pass, whether or not any dialog was closed.
                _killerCheck.Set();
            }
        }

        /// <summary>
        /// Runs the action synchronously on the main form's thread when the caller is on another
        /// thread, and directly otherwise. Exceptions thrown by the action reach the caller.
        /// </summary>
        internal static void InvokeAction(Action action)
        {
            if (Global.MainForm.InvokeRequired)
                Global.MainForm.Invoke(action);
            else
                action();
        }
	
        /// <summary>Writes the output.</summary>
        /// <param name="message">Сообщение.</param>
        private static void WriteOutput(string message)
        {
            // AppendAllText creates the file when it does not exist yet.
            File.AppendAllText(_ouputFileName, message);
        }

        /// <summary>Выводит исключение теста.</summary>
        /// <param name="testName">"Имя тестового."</param><param name="itemName">"Имя элемента."</param><param name="exc">Исключение.</param>
        private static void LogTestException(string testName, string itemName, Exception exc)
        {
            WriteOutput(String.Format("\r\n------------------------------------------------------------------\r\n{0}: {1} test failed for {2} with exception: {3}\r\n------------------------------------------------------------------\r\n",
                DateTime.Now,
                testName,
                itemName,
                exc));
        }

        #region RunDoeAutoTests

        /// <summary>Инициализация.</summary>
        public static void Init()
        {
            InternalToolsSubItem.RegisterAction(RunDB2DoeTests, "Run DB2 DOE tests", 249);
        }

        /// <summary>Запуски the doe auto tests.</summary>
        /// <param name="tests">Тесты.</param>
        /// <exception cref="ArgumentNullException">tests</exception>
        private static void RunDoeAutoTests(IList<DoeAutoTest> tests)
        {
            if (tests == null)
                throw new ArgumentNullException("tests");

            DbExplorerWrapper explorer = new DbExplorerWrapper();

            // Tests run one after another. A failing test is logged and counted, and the loop
            // moves on.
            foreach (DoeAutoTest autoTest in tests)
            {
                RunDoeAutoTest(autoTest, explorer);
            }

        }

        /// <summary>Запуски the doe auto test.</summary>
        /// <param name="autoTest">Авто тестируемый.</param><param name="explorer">Обозреватель.</param>
        private static void RunDoeAutoTest(DoeAutoTest autoTest, DbExplorerWrapper explorer)
        {
            try
            {
                // Tests for the other DB2 platform are skipped without being counted.
                if ((Global.CurrentConnection.IsLuw() && autoTest.DB2Type != DB2Type.LUW) ||
                    (Global.CurrentConnection.IsZos() && autoTest.DB2Type != DB2Type.zOS))
                    return;

                // Because the check is >=, a test whose MinVersion equals the connection version
                // is skipped. Tests run only above MinVersion and up to and including MaxVersion.
                if (!String.IsNullOrEmpty(autoTest.MinVersion) && new DatabaseVersion(autoTest.MinVersion) >= Global.CurrentConnection.Version)
                    return;

                if (!String.IsNullOrEmpty(autoTest.MaxVersion) && new DatabaseVersion(autoTest.MaxVersion) < Global.CurrentConnection.Version)
                    return;

                _testsTotal++;

                // Cleans up leftovers of an earlier run first; errors are ignored, because the
                // objects may not exist.
                ExecuteScript(autoTest.CleanScript, true);

                try
                {
                    // Создадим тестовый объект
                    ExecuteScript(autoTest.InitScript, false);

                    // The object locator path is the connection's type path followed by
                    // ObjType/ObjSchema/ObjName.
                    ITrl trl = Global.CurrentConnection.Scheme.ImplementTrl(Global.CurrentConnection.TypeTrlPath + autoTest.ObjType + "/" + autoTest.ObjSchema + "/" + autoTest.ObjName, Global.CurrentConnection);
                    // A global setting that stays in effect after the test.
                    DB2Settings.Instance.PreserveDataMethod = PreserveDataMethodEnum.TemporaryTables;
                    DoAdvancedAlterAndCheckResult(autoTest, trl);
                    _testsPassed++;
                    WriteTestPassed(trl, autoTest.Name);
                }
                finally
                {
                    // Cleanup runs whether the test passed or failed.
                    ExecuteScript(autoTest.CleanScript, true);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception exc)
            {
                _testsFailed++;
                LogTestException(autoTest.Name, autoTest.ObjFullName, exc);
            }
        }
	
        /// <summary>Выполнение the script.</summary>
        /// <param name="script">The script.</param><param name="ignoreDbErrors">Игнорировать ошибки database.</param>
        private static void ExecuteScript(string script, bool ignoreDbErrors)
        {
            List<CommandResult> commandResults = Plugin.Plugin.ExecuteScript(script, Global.CurrentConnection);
            if (!ignoreDbErrors)
            {
                string errorMessages = "";
                foreach (CommandResult commandResult in commandResults)
                {
                    if (commandResult.Exception != null)
                    {
                        // Uses the inner exception's message when there is one. Messages
                        // containing "Execution successful" are not treated as errors.
                        string errorMessage = (commandResult.Exception.InnerException == null ? commandResult.Exception.Message : commandResult.Exception.InnerException.Message) + "\r\n";
                        if (!errorMessage.Contains("Execution successful"))
                        {
                            if (errorMessages.Length > 0)
                                errorMessages += "\r\n______________________________\r\n";
                            // Each failing command adds its command text, a blank line and its
                            // message, and a separator line goes between entries.
                            errorMessages += commandResult.Command + "\r\n\r\n" + errorMessage;
                        }
                    }
                }

                if (errorMessages.Length > 0)
                    throw new ApplicationException("\r\n" + errorMessages);
            }
        }

        /// <summary>
        /// Dispatches on the editor's concrete type; any other editor type throws
        /// NotSupportedException.
        /// </summary>
        private static string DoAdvancedAlter(ITrl trl, BaseDoeForm form)
        {
            TableEditorLUW tableEditorLUW = form as TableEditorLUW;
            if (tableEditorLUW != null)
            {
                return DoAdvancedAlter(trl, tableEditorLUW);
            }

            TablespaceEditorForm tablespaceEditorForm = form as TablespaceEditorForm;
            if (tablespaceEditorForm != null)
            {
                return DoAdvancedAlter(trl, tablespaceEditorForm);
            }

            throw new NotSupportedException();

        }

        /// <summary>
        /// The generated script is executed with errors enforced. Each row of ResultCheckScript
        /// must supply PASSED and ERRORMESSAGE, and the first row with PASSED false fails the test
        /// with its message. An empty result passes.
        /// </summary>
        private static void DoAdvancedAlterAndCheckResult(DoeAutoTest autoTest, ITrl trl)
        {
            string script = DoAdvancedAlter(trl);
            ExecuteScript(script, false);

            FastTable resultTable = Global.CurrentConnection.ExecuteQuery(autoTest.ResultCheckScript);
            foreach (FastRow checkRow in resultTable.Rows)
            {
                bool passed;
                string checkErrorMessage;
                try
                {
                    passed = Convert.ToBoolean(checkRow["PASSED"]);
                    checkErrorMessage = Convert.ToString(checkRow["ERRORMESSAGE"]);
                }
                catch (Exception exc)
                {
                    throw new FormatException("Check result script has invalid result row format.", exc);
                }

                if (!passed)
                    throw new TestFailedException(checkErrorMessage);
            }
        }


        /// <summary>
        /// The action name is chosen by object type and platform, for example TABLE on LUW gives
        /// DB2.AlterTableLUW.
        /// </summary>
        private static string DoAdvancedAlter(ITrl trl)
        {
            string actionName;

            switch (trl.Parser.Type)
            {
                case "TABLE":
                    actionName = Global.CurrentConnection.IsLuw() ? "DB2.AlterTableLUW" : "DB2.AlterTableZOS";
                    break;
                case "TABLESPACE":
                    actionName = Global.CurrentConnection.IsLuw() ? "DB2.AlterTablespaceLUW" : "DB2.AlterTablespaceZOS";
                    break;
                default:
                    throw new NotSupportedException();
            }

            ActionEntry entry = ActionManager.GetActionByName(actionName);

            InvokeAction(() => BaseDoeForm.Alter(entry, trl));

            FormCollection forms = Application.OpenForms;
            // The new editor is taken as the last open form; if another form is last, the cast
            // throws and the test fails.
            BaseDoeForm createForm = (BaseDoeForm)forms[forms.Count - 1];

            try
            {
                return DoAdvancedAlter(trl, createForm);
            }
            finally
            {
                // The editor is closed even when the checks fail, so the next test starts without
                // it.
                InvokeAction(createForm.Close);
            }
        }

        private static string DoAdvancedAlter(ITrl trl, TableEditorLUW form)
        {
            if (trl == null)
                throw new ArgumentNullException("trl");
            if (form == null)
                throw new ArgumentNullException("form");

            // Moving a column down needs at least two columns.
            if (form.TableProperties.TableColumns.Count < 2)
                throw new InvalidOperationException("Table has less than 2 cols, cannot advanced alter.");

            try
            {
                // All UI manipulation runs on the main thread, and exceptions thrown inside come
                // back through Invoke.
                InvokeAction(() =>
                    {
                        DoePageControl columnsPage = ActivatePage(form, "Columns");

                        TableEditorColumnsPage columnsControl = columnsPage.Controls[0] as TableEditorColumnsPage;
                        if (columnsControl == null)
                            throw new ApplicationException("Cannot find Columns page control.");

                        DevExpress.XtraEditors.SimpleButton downColumnButton = GetFieldValue<DevExpress.XtraEditors.SimpleButton>(columnsControl, "downColumnButton");
                        if (downColumnButton == null)
                            throw new ApplicationException("Cannot find Down Column Button.");

                        if (!downColumnButton.Enabled)
                            throw new ApplicationException("Down Column Button is disabled.");

                        downColumnButton.PerformClick();
                    });

                string script = GenerateDoeScript(form);
                string tbnameQuoted = trl.Parser.Schema.QuoteDouble() + "." + trl.Name.QuoteDouble();
                // A column reorder must yield a drop-and-recreate script: DROP TABLE or DROP
                // TABLESPACE, plus CREATE TABLE, for the schema-qualified name with each part
                // passed through QuoteDouble.
                if (
                    (!script.Contains("DROP TABLE " + tbnameQuoted)
                     && !script.Contains("DROP TABLESPACE " + tbnameQuoted))
                    || !script.Contains("CREATE TABLE " + tbnameQuoted))
                    throw new TestFailedException("Bad advanced alter script:\r\n" + script);

                return script;

            }

            finally
            {
                // Clears the dialog flags so a dialog seen during this test does not fail the next
                // one.
                _confirmationFormAppeared = _exceptionFormAppeared = false;
            }
        }

        private static DoePageControl ActivatePage(BaseDoeForm form, string pageName)
        {
            // Pages are matched by their exact caption text.
            DoePageControl page = form.Pages.Cast<DoePageControl>().FirstOrDefault(p => p.Text == pageName);
            if (page == null)
                throw new ApplicationException("Cannot find page " + pageName);
            form.ActivePage = page;
            return page;
        }

        private static string DoAdvancedAlter(ITrl trl, TablespaceEditorForm form)
        {
            if (trl == null)
                throw new ArgumentNullException("trl");
            if (form == null)
                throw new ArgumentNullException("form");

            try
            {
                InvokeAction(() =>
                {
                    DoePageControl page = ActivatePage(form, "General");

                    LivePropertyGrid propertyGrid = (LivePropertyGrid)page.Controls[0];
                    TablespaceProperties tablespaceProperties = (TablespaceProperties)propertyGrid.SelectedObject;

                    // Increments the extent size by one, so "32" becomes "33". A non-numeric value
                    // makes int.Parse throw and fails the test.
                    tablespaceProperties.ExtentSize = (int.Parse(tablespaceProperties.ExtentSize) + 1).ToString();

                });

                string script = GenerateDoeScript(form);
                string tbnameQuoted = trl.Name.QuoteDouble();
                // The tablespace name is not schema-qualified here, and either CREATE TABLESPACE
                // or CREATE LARGE TABLESPACE is accepted.
                if (!script.Contains("DROP TABLESPACE " + tbnameQuoted)
                     || !(script.Contains("CREATE TABLESPACE " + tbnameQuoted) || script.Contains("CREATE LARGE TABLESPACE " + tbnameQuoted)))
                    throw new TestFailedException("Bad advanced alter script:\r\n" + script);

                return script;
            }

            finally
            {
                _confirmationFormAppeared = _exceptionFormAppeared = false;
            }
        }

        #endregion

        private static string GenerateDoeScript(BaseDoeForm form)
        {
            Application.DoEvents();
            // Switching to the SQL page is what the lazy script generation waits for.
            InvokeAction(() => form.ActivePage = form.SqlPageControl);

            string script = null;

            Condition exitCondition = () =>
                                      {
                                          // попробуем перегружать скрипт в каждой итерации
                                          // для другого варианта окажется, что первоначальный текст
                                          // скрипта не генерировался до того момента как к нему обратились (генерация скрипта идет лениво)
                                          // и тогда первое что нужно будет сделать - это дождаться результата генерации.

                                          script = ((ScriptPageControl)form.SqlPageControl).Script;

                                          if (script != null)
                                              script = script.TrimEnd();

                                          // A null script also ends the wait and is rejected
                                          // below.
                                          return script != "-- Generating script...";
                                      };

            WaitForCondition(exitCondition);

            // проверяем killer thread перед тем как посмотреть на результаты его работы
            if (_settings.CloseErrorDialogs)
            {
                // Skipped when dialog closing is off, because the dialog thread then exits at once
                // and would never set the event.
                _killerCheck.Reset();
                _killerCheck.WaitOne();
            }

            // "-- No changes detected" means the UI change produced no script.
            if (script == null || script.Trim() == "-- No changes detected")
                throw new TestFailedException("Bad advanced alter script:\r\n" + script);

            // Any dialog closed since the flags were last cleared fails the test.
            if (_confirmationFormAppeared || _exceptionFormAppeared)
                throw new TestFailedException(GetDialogFormErrorMessage());

            return script;
        }

        /// <summary>
        /// Runs the same clean-then-init sequence as RunDoeAutoTest; errors in the init script
        /// throw.
        /// </summary>
        internal static void InitDoeTest(DoeAutoTest test)
        {

            if (test == null)
                throw new ArgumentNullException("test");

            ExecuteScript(test.CleanScript, true);

            ExecuteScript(test.InitScript, false);
        }

        internal static void CleanupDoeTest(DoeAutoTest test)
        {
            if (test == null)
                throw new ArgumentNullException("test");

            ExecuteScript(test.CleanScript, true);
        }
    }
}
