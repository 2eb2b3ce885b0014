/*
 * Describes the file formats an activity can export to. Each entry pairs an enum value with the
 * file extensions that belong to it. ImplementExportTypes builds the list of formats offered from
 * three on/off groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>A file format an activity can export to.</summary>
	public class BaseExportType
	{
		/// <summary>
		/// Starts with an empty extension list so callers can add to it without checking for null.
		/// </summary>
		public BaseExportType() { FileExtensions = new List<string>(); }

		public BaseExportType(BaseExportTypeEnum type, params string[] extensions) { Type = type; FileExtensions = new List<string>(extensions); }

		public BaseExportTypeEnum Type { get; set; }

		public List<string> FileExtensions { get; set; }

		/// <summary>
		/// Returns the enum name, for example Pdf, wherever the object is shown as text.
		/// </summary>
		public override string ToString() { return Type.ToString(); }

		/// <summary>The formats offered: the Excel ones, the document ones, and the image ones as asked.</summary>

		public static BaseExportType[] ImplementExportTypes(bool excel, bool documents, bool images)

		{

		List<BaseExportType> list = new List<BaseExportType>();

		// Groups are always added in the same order: Excel, then documents, then images. For
		// example, (true, false, true) gives ExcelGrid, Csv, Image, and all false gives an empty
		// array.
		if (excel) { list.Add(new BaseExportType(BaseExportTypeEnum.ExcelGrid, ".xlsx", ".xls")); list.Add(new BaseExportType(BaseExportTypeEnum.Csv, ".csv")); }

		if (documents) { list.Add(new BaseExportType(BaseExportTypeEnum.Pdf, ".pdf")); list.Add(new BaseExportType(BaseExportTypeEnum.Html, ".html", ".htm")); list.Add(new BaseExportType(BaseExportTypeEnum.Rtf, ".rtf")); }

		if (images) { list.Add(new BaseExportType(BaseExportTypeEnum.Image, ".png", ".bmp", ".gif", ".jpg", ".jpeg", ".tif", ".tiff")); }

		return list.ToArray();

		}

	}
}
