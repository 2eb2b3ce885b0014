/*
 * Adds two script properties, SqlScript and SqlScriptEmbed, to the row count base, with no
 * behaviour of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>Runs a SQL script in the editor.</summary>
	public class ExecuteToEditorActivity : BaseRowCountActivity
	{
		public string SqlScript { get; set; }

		public string SqlScriptEmbed { get; set; }

	}
}
