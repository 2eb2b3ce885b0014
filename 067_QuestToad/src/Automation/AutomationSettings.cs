using System;
using System.IO;
using Quest.Toad.Util;

namespace Quest.Toad.Automation
{
	/// <summary>
	/// The automation options: defaults given to new scripts (logging, error e-mail, paths) and
	/// the folders the designer uses.
	/// </summary>
	public class AutomationSettings
	{
		private static AutomationSettings instance;

		public static AutomationSettings Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new AutomationSettings();
				}
				return instance;
			}
		}

		public AutomationSettings()
		{
			string automationDir = Path.Combine(Global.ApplicationDataDirectory, "Automation");
			LogFileDir = automationDir;
			BakFileDir = Path.Combine(automationDir, "Backup");
			PublishingFileDir = Path.Combine(automationDir, "Publishing");
			StartTemplatePath = Path.Combine(automationDir, "Start.tas");
			// the template the program ships, while the user's Automation folder has none of its own
			if (!File.Exists(StartTemplatePath))
				StartTemplatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Automation", "Start.tas");
			LastFileOpenPath = string.Empty;
			LogLevel = LoggingLevelEnum.Full;
			LogType = LoggingTypeEnum.File;
			SmtpServer = string.Empty;
			SmtpPort = 25;
			UserName = string.Empty;
			Password = string.Empty;
			DefaultTo = string.Empty;
			DefaultFrom = string.Empty;
			TestRootPath = string.Empty;
			ProdRootPath = string.Empty;
			TestEmailto = string.Empty;
			ProdEmailto = string.Empty;
			ShowOutputPanel = true;
			ShowEmailOnErrorWarning = true;
			AuthenticationMethod = AuthenticationMethod.None;
		}

		public string LastFileOpenPath { get; set; }
		public bool UseEmbeddedSQL { get; set; }
		public bool UseProjectManager { get; set; }
		public bool UseRelativePaths { get; set; }
		public string LogFileDir { get; set; }
		public string BakFileDir { get; set; }
		public string PublishingFileDir { get; set; }
		public string StartTemplatePath { get; set; }
		public LoggingLevelEnum LogLevel { get; set; }
		public LoggingTypeEnum LogType { get; set; }
		public bool TruncateLog { get; set; }
		public ErrorAction ContinueOnError { get; set; }
		public bool SendEmailOnError { get; set; }
		public bool AttachLogFileToErrorEmail { get; set; }
		public bool ShowEmailOnErrorWarning { get; set; }
		public bool ShowOutputPanel { get; set; }

		/// <summary>Whether scripts made from a document get an e-mail activity with the default SMTP settings.</summary>
		public bool IncludeEmail { get; set; }
		public string SmtpServer { get; set; }
		public int SmtpPort { get; set; }
		public AuthenticationMethod AuthenticationMethod { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public string DefaultTo { get; set; }
		public string DefaultFrom { get; set; }
		public string TestRootPath { get; set; }
		public string ProdRootPath { get; set; }
		public string TestEmailto { get; set; }
		public string ProdEmailto { get; set; }

		/// <summary>
		/// The suffixes offered for output file names: [0] none, [1] the date, [2] the date as
		/// text, then the other predefined ones.
		/// </summary>
		public string[] ArrayOfSuffixes
		{
			get
			{
				return new string[]
				{
					string.Empty,
					"YYYYMMDD - Date",
					"YYYYMMDD - Text",
					"YYYYMMDDHHMMSS",
					"HHMMSS"
				};
			}
		}
	}
}
