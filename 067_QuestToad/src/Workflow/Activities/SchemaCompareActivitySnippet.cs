/*
 * Holds a schema compare activity's settings as plain properties for XML serialization and
 * converts them in both directions. Load builds a new activity from the snippet, and
 * PopulateSnippet copies the values back from an existing activity. Two names differ from the
 * activity: ResultFileName maps to SummaryReportFileName, and DetailReportFile maps to
 * DetailReportFileName.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Represents Schema Compare activity in form which can be serialized into XML file.
	/// </summary>
	[ToolboxItem(typeof(SnippetToolboxItem))]
	public sealed class SchemaCompareActivitySnippet : Snippet
	{
		public SchemaCompareActivitySnippet()
		{ }

		public SchemaCompareActivitySnippet(string fileName)
			: base(fileName)
		{ }

		#region Properties
		public string ProjectFileName { get; set; }
		public string ResultFileName { get; set; }
		public string DetailReportFile { get; set; }
		public string SyncScriptDirectory { get; set; }
		public bool ExecuteSyncScript { get; set; }
		public string Suffix { get; set; }
		public bool Overwrite { get; set; }
		#endregion

		#region Methods

		#region Serializable

		public override Type ActivityType
		{
			get { return typeof(SchemaCompareActivity); }
		}

		/// <summary>
		/// Assignments go through the activity's property setters, so the paths are turned into
		/// relative form as they load.
		/// </summary>
		public override Activity Load()
		{
			SchemaCompareActivity result = new SchemaCompareActivity();
			result.ProjectFileName = ProjectFileName;
			result.SummaryReportFileName = ResultFileName;
			result.Suffix = Suffix;
			result.Overwrite = Overwrite;
			result.DetailReportFileName = DetailReportFile;
			result.SyncScriptDirectory = SyncScriptDirectory;
			result.ExecuteSyncScript = ExecuteSyncScript;

			return result;
		}

		public override void PopulateSnippet(Activity activity)
		{
			SchemaCompareActivity compareActivity = activity as SchemaCompareActivity;

			// Anything other than a SchemaCompareActivity leaves the snippet's current values
			// unchanged.
			if (compareActivity != null)
			{
				ProjectFileName = compareActivity.ProjectFileName;
				ResultFileName = compareActivity.SummaryReportFileName;
				DetailReportFile = compareActivity.DetailReportFileName;
				SyncScriptDirectory = compareActivity.SyncScriptDirectory;
				ExecuteSyncScript = compareActivity.ExecuteSyncScript;
				Suffix = compareActivity.Suffix;
				Overwrite = compareActivity.Overwrite;
			}
		}

		#endregion

		#endregion
	}
}
