/*
 * Holds a flat copy of a CopyFileActivity's settings so the activity can be stored as a snippet
 * and recreated. PopulateSnippet reads the settings from an existing activity, and Load builds a
 * new activity from them. ActivityType ties the snippet to that activity class.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;

namespace Quest.Toad.Workflow.Activities
{
	[ToolboxItem(typeof(SnippetToolboxItem))]
	public sealed class CopyFileActivitySnippet : Snippet
	{
		public CopyFileActivitySnippet()
		{
		}

		public CopyFileActivitySnippet(string fileName)
			: base(fileName)
		{

		}

		public override Type ActivityType
		{
			get { return typeof(CopyFileActivity); }
		}

		public override System.Workflow.ComponentModel.Activity Load()
		{
			CopyFileActivity activity = new CopyFileActivity();
			// The source is assigned before the destination name. The source setter may fill in or
			// clear the name, and the stored name assigned next then replaces it. Every path still
			// passes through the activity's setters, so it is normalized again.
			activity.SourceFileName = SourceFileName;
			activity.DestinationFolder = DestinationFolder;
			activity.DestinationFileName = DestinationFileName;
			activity.Move = Move;
			activity.Overwrite = Overwrite;
			activity.Suffix = Suffix;
			activity.RetryAttempts = RetryAttempts;
			activity.WaitAmount = WaitAmount;
			return activity;
		}

		public override void PopulateSnippet(System.Workflow.ComponentModel.Activity activity)
		{
			CopyFileActivity copyFileActivity = activity as CopyFileActivity;
			// Any other activity type leaves the snippet's values unchanged.
			if (copyFileActivity != null)
			{
				this.SourceFileName = copyFileActivity.SourceFileName;
				this.DestinationFolder = copyFileActivity.DestinationFolder;
				this.DestinationFileName = copyFileActivity.DestinationFileName;
				this.Overwrite = copyFileActivity.Overwrite;
				this.Move = copyFileActivity.Move;
				this.Suffix = copyFileActivity.Suffix;
				this.RetryAttempts = copyFileActivity.RetryAttempts;
				this.WaitAmount = copyFileActivity.WaitAmount;
			}
		}

		public bool Move
		{
			get;
			set;
		}
		public bool Overwrite
		{
			get;
			set;
		}

		public string DestinationFileName
		{
			get;
			set;
		}

		public string DestinationFolder
		{
			get;
			set;
		}

		public string SourceFileName
		{
			get;
			set;
		}

		public string Suffix
		{
			get;
			set;
		}

		public int RetryAttempts
		{
			get;
			set;
		}

		public int WaitAmount
		{
			get;
			set;
		}
	}
}
