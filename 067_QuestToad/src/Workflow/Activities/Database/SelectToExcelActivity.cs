/*
 * Adds two script properties and an output file name to the row count base, with no behaviour of
 * its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>Selects data into an Excel file.</summary>
	public class SelectToExcelActivity : BaseRowCountActivity
	{
		public string SqlScript { get; set; }

		public string SqlScriptEmbed { get; set; }

		public string ResultFileName { get; set; }

	}
}
