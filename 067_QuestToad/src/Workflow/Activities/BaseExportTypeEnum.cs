/*
 * Names the export formats, which BaseExportType pairs with their file extensions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>The export formats.</summary>
	public enum BaseExportTypeEnum
	{
		ExcelGrid,
		Csv,
		Pdf,
		Html,
		Rtf,
		Image
	}
}
