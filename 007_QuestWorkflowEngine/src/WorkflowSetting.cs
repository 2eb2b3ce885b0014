/*
 * Serializable workflow settings covering the temp path, logging, data-saving limits, email server
 * details, the variables prompt and a history of recipient addresses. Defaults come from field
 * initializers and the parameterless constructor. The serialization constructor restores base
 * state and then runs CustomDeserializer. Instance returns what GetInstance yields for this type,
 * cast to IWorkflowSetting. AddEmailToHistoricalList pulls addresses out of free text with
 * EmailRegex and appends them to HistoryEmailList, which both constructors make non-null.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Text.RegularExpressions;

using Quest.Toad.Automation;
using Quest.Toad.Settings;
using Quest.Toad.Util;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    [Serializable]
    public class WorkflowSetting : ModuleSettings, IWorkflowSetting
    {
        public const string SettingId = "Workflow";
        /// <summary>
        /// The pattern is unanchored, so Matches can pull several addresses out of one string, such
        /// as a semicolon-separated recipient list.
        /// </summary>
        public const string EmailRegex = "[a-zA-Z0-9-_.]+@[a-zA-Z0-9-_.]+";
        public static IWorkflowSetting Instance
        {
            get { return (IWorkflowSetting)GetInstance(typeof(WorkflowSetting)); }
        }

        public WorkflowSetting()
        {
            // The temp path is a fixed subfolder of the system temp directory.
            TempPath = Path.Combine(Path.GetTempPath(), "Quest");

            LogLevel = LoggingLevelEnum.Full;
            LogType = LoggingTypeEnum.Both;
            LogFileDir = Global.WorkbookLogDirectory;
            TruncateLog = true;

            SaveDataRowLimit = 50000;
            SaveWithData = SaveWithDataOption.AllData;

            // Ensures a non-null history list so AddEmailToHistoricalList can call Contains and
            // Add. The deserialization constructor repeats this guard.
            if (HistoryEmailList == null) HistoryEmailList = new ArrayList();
        }

        public WorkflowSetting(SerializationInfo sinfo, StreamingContext sc) : base(sinfo, sc)
        {
            if (HistoryEmailList == null) HistoryEmailList = new ArrayList();

            try
            {
                CustomDeserializer(this, sinfo, sc);
            }
            catch (Exception ex)
            {
                // A failure in CustomDeserializer is only written to the console. Deserialization
                // still completes, keeping whatever state was restored before the failure.
                Console.WriteLine(ex.Message);
            }
        }


        [DefaultValue(false)]
        public bool ShowTipsDefault { get; set; }

        public string TempPath { get; set; }

        public ArrayList HistoryEmailList { get; set; }

        public bool UseAdvanceMode { get; set; }

        public SaveWithDataOption SaveWithData { get; set; }

        private int saveDataRowLimit = 50000;
        public int SaveDataRowLimit
        {
            get { return saveDataRowLimit; }
            set { saveDataRowLimit = value; }
        }


        private LoggingLevelEnum logLevel = LoggingLevelEnum.Full;
        public LoggingLevelEnum LogLevel
        {
            get { return logLevel; }
            set { logLevel = value; }
        }

        private LoggingTypeEnum logType = LoggingTypeEnum.Both;
        public LoggingTypeEnum LogType
        {
            get { return logType; }
            set { logType = value; }
        }

        private bool truncateLog = true;
        public bool TruncateLog
        {
            get { return truncateLog; }
            set { truncateLog = value; }
        }

        private string logFileDir = Global.WorkbookLogDirectory;
        public string LogFileDir
        {
            get { return logFileDir; }
            set { logFileDir = value; }
        }

        /// <summary>
        /// Field initializers such as this one, port 25 and the prompt flag run before either
        /// constructor body, so deserialized objects also start from these values.
        /// </summary>
        private bool emailUseAutodetect = true;
        public bool EmailUseAutodetect
        {
            get { return emailUseAutodetect; }
            set { emailUseAutodetect = value; }
        }

        private ServerSecureEnum emailSecurity;
        public ServerSecureEnum EmailSecurity
        {
            get { return emailSecurity; }
            set { emailSecurity = value; }
        }

        private int emailPort = 25;
        public int EmailPort
        {
            get { return emailPort; }
            set { emailPort = value; }
        }

        public string EmailServer { get; set; }
        public string EmailUserName { get; set; }
        public string EmailPassword { get; set; }

        private string emailLastFrom;
        public string EmailLastFrom
        {
            get { return emailLastFrom; }
            set { emailLastFrom = value; }
        }


        private bool promptVariablesDialog = true;
        public bool PromptVariablesDialog
        {
            get { return promptVariablesDialog; }
            set { promptVariablesDialog = value; }
        }

        /// <summary>
        /// Ignores null, empty or whitespace input. Any exception during matching or adding is
        /// caught and dropped, and addresses already added stay in the list.
        /// </summary>
        public void AddEmailToHistoricalList(string toEmail)
        {
            if (string.IsNullOrWhiteSpace(toEmail))
            {
                return;
            }
            try
            {
                // Matcher pattern for email addresses 
                var r = new Regex(EmailRegex);
                var matches = r.Matches(toEmail.ToLower());

                foreach (Match m in matches)
                {
                    if (!this.HistoryEmailList.Contains(m.Value))
                    {
                        this.HistoryEmailList.Add(m.Value);
                    }
                }
            }
            catch
            {

            }
        }
    }
}
