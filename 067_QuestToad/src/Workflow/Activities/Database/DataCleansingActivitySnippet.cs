/*
 * Saves and restores a data cleansing activity as a snippet, keeping only its file name.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;

namespace Quest.Toad.Workflow.Activities.Database
{
	[ToolboxItem(typeof(SnippetToolboxItem))]
	public sealed class DataCleansingActivitySnippet : Snippet
	{
		public DataCleansingActivitySnippet()
		{
		}

		public DataCleansingActivitySnippet(string fileName)
			: base(fileName)
		{
		}

		public override Type ActivityType
		{
			get { return typeof(DataCleansingActivity); }
		}

		public override Activity Load()
		{
			// Creates a fresh activity; only the file name comes from the snippet.
			DataCleansingActivity activity = new DataCleansingActivity();
			activity.DataCleansingFileName = DataCleansingFileName;
			return activity;
		}

		public override void PopulateSnippet(Activity activity)
		{
			// Any other activity type leaves the snippet unchanged.
			DataCleansingActivity dataCleansingActivity = activity as DataCleansingActivity;
			if (dataCleansingActivity != null)
			{
				DataCleansingFileName = dataCleansingActivity.DataCleansingFileName;
			}
		}

		public string DataCleansingFileName { get; set; }
	}
}
