/*
 * Holds the settings of a pivot refresh step as plain properties with no execution logic of their
 * own. Legacy is nullable, so an unset value stays distinct from false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Refreshes a pivot grid and exports it.</summary>
	public class RefreshPivotReportActivity : BaseActivity
	{
		public string PivotGridFile { get; set; }

		public string PivotGridFileXml { get; set; }

		public string ReportFileName { get; set; }

		public bool? Legacy { get; set; }

		public BaseExportType ExportType { get; set; }

		/// <summary>
		/// Recomputed from BaseExportType.ImplementExportTypes on each read and hidden from the
		/// grid and from serialization, so it is never saved with the script.
		/// </summary>
		[Browsable(false)]

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

		public BaseExportType[] SupportedExportTypes { get { return BaseExportType.ImplementExportTypes(true, true, true); } }

	}
}
