/*
 * Adds a connection description, the template and its XML, and a UseAutomationConnection flag to
 * the row count base. It has no behaviour of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>Runs an export template.</summary>
	public class ExportWizardActivity : BaseRowCountActivity
	{
		public ConnectionDescription ConnectionDescription { get; set; }

		public string ExportTemplate { get; set; }

		public string ExportTemplateXml { get; set; }

		public bool UseAutomationConnection { get; set; }

	}
}
