using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using Quest.Toad.Automation;
using Quest.Toad.SupportBundle;

namespace Quest.Toad.Workflow
{
	/// <summary>
	/// Called when the user clicks the link of an output message.
	/// </summary>
	public delegate void OutputLinkHandler(string link);

	/// <summary>
	/// The run's logger and status: messages go to the automation log and to the output storage
	/// of the form that started the run.
	/// </summary>
	public class ToadWorkflowService : WorkflowService
	{
		private readonly DataTable storage;

		public ToadWorkflowService(DataTable storage)
		{
			this.storage = storage;
			ExecutionStatus = ExecuteStatus.Idle;
		}

		public ExecuteStatus ExecutionStatus { get; set; }

		/// <summary>The number of errors logged during the run.</summary>
		public int ErrorCount { get; private set; }

		public DataTable Storage
		{
			get { return storage; }
		}

		public void LogMessage(int icon, string message)
		{
			AutomationLogging.LogMessage(storage, icon, message);
		}

		/// <summary>
		/// Logs a message whose "&lt;link&gt;" part stands for linkText; the handler opens link.
		/// </summary>
		public void LogMessage(int icon, string message, string linkText, string link, OutputLinkHandler handler)
		{
			AutomationLogging.LogMessage(storage, icon, message.Replace("<link>", linkText) + " (" + link + ")");
		}

		/// <summary>Logged only at the verbose logging level.</summary>
		public void LogVerboseMessage(int icon, string message)
		{
			if (AutomationLogging.LogLevel == LoggingLevelEnum.Verbose)
			{
				LogMessage(icon, message);
			}
		}

		public void LogError(Exception exception)
		{
			ErrorCount++;
			LogMessage((int)LogEntry.LogLevel.Error, exception.Message);
			DebugLogging.Debug("ToadWorkflowService.LogError: ", "{0}", exception.ToString());
		}

		public static void OpenFile(string link)
		{
			if (File.Exists(link))
			{
				Process.Start(link);
			}
		}
	}
}
