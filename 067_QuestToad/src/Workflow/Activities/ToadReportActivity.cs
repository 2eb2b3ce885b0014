using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Runs reports and exports them.</summary>
	public class ToadReportActivity : BaseActivity, Quest.Toad.Workflow.Activities.Database.IDatabaseActivity
	{
		[Browsable(false)]

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

		public Quest.Toad.Workflow.Activities.Database.DatabaseConnectionActivity Connection { get; set; }

		public Quest.Toad.Workflow.Activities.Database.ConnectionDescription ConnectionDescription { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]

		public List<FileDescriptionXml> ReportFileNames { get; } = new List<FileDescriptionXml>();

		public string ResultFileName { get; set; }

	}
}
