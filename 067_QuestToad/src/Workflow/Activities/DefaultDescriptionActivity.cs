using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using Quest.Toad.Automation;
using Quest.Toad.Util;
using Quest.Toad.Workflow.UI;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// The first activity of every script: the script's own settings (logging, error e-mail,
	/// relative paths, embedded SQL, version). It does nothing when run.
	/// </summary>
	[InstanceNameBase("DefaultDescription_")]
	[Description("Script settings")]
	public class DefaultDescriptionActivity : BaseActivity
	{
		private readonly List<FileDescription> attachments = new List<FileDescription>();
		private SmtpServerAuthentication authentication = new SmtpServerAuthentication();

		public DefaultDescriptionActivity()
		{
			ScriptName = string.Empty;
			ScriptVersion = string.Empty;
			ScriptVersionInitial = string.Empty;
			LogDir = "Automation";
			LoggingLevel = LoggingLevelEnum.Full;
			LogType = LoggingTypeEnum.File;
			Subject = "Automation Script Error";
			Body = string.Empty;
			To = string.Empty;
			Cc = string.Empty;
			From = string.Empty;
			SmtpServer = string.Empty;
			SmtpPort = 25;
		}

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			return ActivityExecutionStatus.Closed;
		}

		public string ScriptName { get; set; }

		/// <summary>The script version written with the script.</summary>
		public string ScriptVersion { get; set; }

		/// <summary>The version the script had when it was loaded.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ScriptVersionInitial { get; set; }

		public string LogDir { get; set; }

		public LoggingLevelEnum LoggingLevel { get; set; }

		public LoggingTypeEnum LogType { get; set; }

		public bool TruncateLog { get; set; }

		public bool AttachLogFile { get; set; }

		public ErrorAction ContinueOnError { get; set; }

		public bool EmailOnError { get; set; }

		public bool ShowEmailOnErrorWarning { get; set; }

		public bool RelativePath { get; set; }

		public bool EmbedSql { get; set; }

		public bool UseProjectManager { get; set; }

		public string ProductionEmailTo { get; set; }

		public string TestEmailTo { get; set; }

		public string TestRootPathValue { get; set; }

		public string ProdRootPathValue { get; set; }

		public string To { get; set; }

		public string Cc { get; set; }

		public string From { get; set; }

		public string Subject { get; set; }

		public string Body { get; set; }

		public string SmtpServer { get; set; }

		public int SmtpPort { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SmtpServerAuthentication Authentication
		{
			get { return authentication; }
			set { authentication = value ?? new SmtpServerAuthentication(); }
		}

		/// <summary>Files attached to the error e-mail (the log file when it is attached).</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<FileDescription> Attachments
		{
			get { return attachments; }
		}

		/// <summary>Files the user chose to attach to the error e-mail.</summary>
		public FileDescription[] AttachmentFiles { get; set; }
	}
}
