/*
 * Adds a source file, an overwrite flag and a list of strings to the row count base, with no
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
	/// <summary>Exports a smart grid.</summary>
	public class SmartGridExportActivity : BaseRowCountActivity
	{
		public string SourceFileName { get; set; }

		public bool Overwrite { get; set; }

		/// <summary>
		/// Hidden and not serialized; starts as an empty list for each instance.
		/// </summary>
		[Browsable(false)]

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

		public List<string> ConnectMediators { get; set; } = new List<string>();

	}
}
