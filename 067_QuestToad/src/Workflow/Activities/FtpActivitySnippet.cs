/*
 * Saves and restores an FTP activity as a snippet: the connection, operation options, condition
 * settings, retry count and wait amount. Load builds a new activity from these values, and
 * PopulateSnippet reads the same ten values back from an activity.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;

namespace Quest.Toad.Workflow.Activities
{
	[ToolboxItem(typeof(SnippetToolboxItem))]
	public sealed class FtpActivitySnippet : Snippet
	{
		public FtpActivitySnippet()
		{
		}

		public FtpActivitySnippet(string fileName)
			: base(fileName)
		{
		}

		public override Type ActivityType
		{
			get { return typeof(FtpActivity); }
		}

		public override Activity Load()
		{
			FtpActivity activity = new FtpActivity();
			activity.FtpConnection = FtpConnection;
			activity.FtpXmlData = FtpXmlData;
			// A null options value in the snippet leaves whatever the new activity starts with.
			if (FtpOperationOptions != null)
			{
				activity.FtpOperationOptions = FtpOperationOptions;
			}
			activity.Condition = Condition;
			activity.ConditionLocalDirectory = ConditionLocalDirectory;
			activity.ConditionLocalWildcard = ConditionLocalWildcard;
			activity.ConditionRemoteDirectory = ConditionRemoteDirectory;
			activity.ConditionRemoteWildcard = ConditionRemoteWildcard;
			activity.RetryAttempts = RetryAttempts;
			activity.WaitAmount = WaitAmount;
			return activity;
		}

		public override void PopulateSnippet(Activity activity)
		{
			// Any other activity type leaves the snippet unchanged.
			FtpActivity ftpActivity = activity as FtpActivity;
			if (ftpActivity != null)
			{
				FtpConnection = ftpActivity.FtpConnection;
				FtpXmlData = ftpActivity.FtpXmlData;
				FtpOperationOptions = ftpActivity.FtpOperationOptions;
				Condition = ftpActivity.Condition;
				ConditionLocalDirectory = ftpActivity.ConditionLocalDirectory;
				ConditionLocalWildcard = ftpActivity.ConditionLocalWildcard;
				ConditionRemoteDirectory = ftpActivity.ConditionRemoteDirectory;
				ConditionRemoteWildcard = ftpActivity.ConditionRemoteWildcard;
				RetryAttempts = ftpActivity.RetryAttempts;
				WaitAmount = ftpActivity.WaitAmount;
			}
		}

		public string FtpConnection { get; set; }

		public string FtpXmlData { get; set; }

		public FtpOperationOptions FtpOperationOptions { get; set; }

		public FtpCondition Condition { get; set; }

		public string ConditionLocalDirectory { get; set; }

		public string ConditionLocalWildcard { get; set; }

		public string ConditionRemoteDirectory { get; set; }

		public string ConditionRemoteWildcard { get; set; }

		public int RetryAttempts { get; set; }

		public int WaitAmount { get; set; }
	}
}
