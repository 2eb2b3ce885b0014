/*
 * Compares the objects of two connections, keeping the compare engine and a temporary file path on
 * the activity, with the row count variable inherited from BaseRowCountActivity; DeleteTempFile
 * removes that file only when a path is set and the file exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>Compares the objects of two connections.</summary>
	public class ObjectCompareActivity : BaseRowCountActivity
	{
		/// <summary>
		/// Kept out of the property grid and out of designer serialization, so the engine is never
		/// written into the script.
		/// </summary>
		[Browsable(false)]

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

		public Quest.Toad.ObjectCompare.ObjectCompareEngine ObjectCompareEngineInstance { get; set; }

		/// <summary>Removes the temporary file of the compare, if any.</summary>

		public void DeleteTempFile() { if (!string.IsNullOrEmpty(TempFile) && System.IO.File.Exists(TempFile)) System.IO.File.Delete(TempFile); }

		/// <summary>
		/// Only hidden from the property grid; DeleteTempFile deletes whatever path this holds, so
		/// set it to the compare's own temporary file.
		/// </summary>
		[Browsable(false)]

		public string TempFile { get; set; }

	}
}
