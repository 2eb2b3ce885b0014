/*
 * Sends workbook logging through the static AutomationLogging settings and sends usage events to
 * ReactiveTool. The constructor applies the settings under the default name and registers an
 * exception subscriber. StartLogging reapplies the settings for a named run, clears the log when
 * truncation is on, and writes a header line. The settings and the feature id are static, so all
 * instances share them and the latest call wins.
 */
using Quest.Toad;
using Quest.Toad.Automation;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.Reactive;
using Quest.Toad.SupportBundle;
using Quest.Toad.Util;
using Quest.WorkflowEngine;
using System.Collections.Generic;
using System.IO;

namespace Quest.WorkflowImplementation
{
    public class WorkflowLogger : Quest.WorkflowInterface.IWorkflowLogger
    {
        public WorkflowLogger()
        {
            SetLoggingValues("Workbook");
            NotificationManager.AddSubscriber(new WorkflowExceptionLogger());
        }

        public void AddEvent(string eventName)
        {
            // Each event is recorded twice: once in the usage stream and once in the debug log.
            AddEventToReactiv(eventName);
            DebugLogging.Info("Workbook", eventName, null);
        }

        public void AddEventToReactiv(string eventName)
        {
            AddEventToReactiv("Workbook.", eventName);
        }

        public void AddEventToReactiv(string moduleName, string eventName)
        {
            var date = System.DateTime.Now;
            ReactiveTool.FeatureClickStreamEvent(date, string.Format("{0}.{1}", moduleName, eventName), new Dictionary<string, string> { });
        }

        /// <summary>
        /// Static, so ExitFeature closes whichever session the latest EnterFeature opened, on any
        /// instance.
        /// </summary>
        private static System.Guid _reactiveId;

        public void EnterFeature()
        {
            var date = System.DateTime.Now;
            _reactiveId = ReactiveTool.FeatureEnterEvent(date, "Workbook", new Dictionary<string, string> {  });
        }

        public void ExitFeature()
        {
            var date = System.DateTime.Now;
            ReactiveTool.FeatureExitEvent(_reactiveId, date, "Workbook", new Dictionary<string, string> { });
        }



        public bool Verbose { get { return AutomationLogging.LogLevel == LoggingLevelEnum.Verbose;}}

        /// <summary>
        /// When no directory or name is set, falls back to the workbook log directory and
        /// Workbook.log.
        /// </summary>
        public string LogFile { get {return Path.Combine(AutomationLogging.LogFileDir ?? Global.WorkbookLogDirectory, AutomationLogging.LogName ?? "Workbook.log");} }
        public const string SILENT_POSTFIX = ".silent";
        /// <summary>
        /// Inserts the postfix before the last dot, so Workbook.log becomes Workbook.silent.log.
        /// </summary>
        public string SilentLogFile { get { return LogFile.Insert(LogFile.LastIndexOf('.'), SILENT_POSTFIX); } }

        public void Log(int icon, string message)
        {
            // Each line is prefixed with the managed thread id, for example "#7 message", so lines
            // from concurrent steps can be told apart.
            AutomationLogging.LogMessage(null, icon, string.Format(@"#{0} {1}", System.Threading.Thread.CurrentThread.ManagedThreadId, message));
        }

        public void StartLogging(string logName)
        {
            SetLoggingValues(logName);
            // Settings are applied first, so this check reads the current TruncateLog value before
            // any deletion.
            if (AutomationLogging.TruncateLog)
            {
                AutomationLogging.DeleteLog();
            }
            Log(331, string.Format("Script run by {0} as {1} on {2}", MapValidation.GenerateAppTitleFromInstalledPlugins(true), System.Environment.UserName, System.Environment.MachineName));
        }
        public void SetLoggingValues(string logName)
        {
            AutomationLogging.LogType = LoggingTypeEnum.DataTable;
            // A blank or whitespace-only setting falls back to the workbook log directory.
            AutomationLogging.LogFileDir = string.IsNullOrWhiteSpace(WorkflowSetting.Instance.LogFileDir) ? Global.WorkbookLogDirectory : WorkflowSetting.Instance.LogFileDir;

            AutomationLogging.LogLevel = WorkflowSetting.Instance.LogLevel;
            AutomationLogging.TruncateLog = WorkflowSetting.Instance.TruncateLog;
            // A null or empty name keeps the previous LogName. In batch mode the name gains the
            // postfix, for example Workbook becomes Workbook.silent.
            if (!string.IsNullOrEmpty(logName))
            {
                if (Global.BatchMode)
                {
                    logName += SILENT_POSTFIX;
                }
                AutomationLogging.LogName = logName;
            }
        }
    }
}
