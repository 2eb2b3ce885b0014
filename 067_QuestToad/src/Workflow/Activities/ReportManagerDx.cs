/*
 * Exports a DevExpress XtraReport to a file and picks the format from the target file's extension;
 * workflow activities call ExportReport as an extension method. The target path is built in three
 * steps: bind variables are substituted into the configured name, the result becomes a full path,
 * and a suffix is applied. An existing file is either deleted or causes an error, depending on the
 * overwrite flag. Progress is logged through the workflow service, and the final entry carries a
 * clickable link to the produced file.
 */
using DevExpress.XtraReports.UI;
using Quest.Toad.Automation;
using Quest.Toad.Util;
using System.IO;
using Quest.Toad.Workflow.UI;
using DevExpress.XtraPrinting;

namespace Quest.Toad.Workflow.Activities
{
	internal static class ReportManagerDX
	{
		public const string UnsupportedReportFormatMessage = "Unsupported output format. Supported formats: pdf, .html, .htm, .rtf, .xls, .xlsx, .csv, .mht";

		/// <summary>
		/// Compares the extension without regard to case, so "Report.PDF" and "report.pdf" both
		/// pass. A name with no extension yields an empty extension and fails every comparison.
		/// </summary>
		public static bool IsFileExtensionSupported(string fileName)
		{
			string extension = Path.GetExtension(fileName);

			return string.Equals(extension, ".pdf", System.StringComparison.InvariantCultureIgnoreCase) ||
				string.Equals(extension, ".html", System.StringComparison.InvariantCultureIgnoreCase) ||
				string.Equals(extension, ".htm", System.StringComparison.InvariantCultureIgnoreCase) ||
				string.Equals(extension, ".rtf", System.StringComparison.InvariantCultureIgnoreCase) ||
				string.Equals(extension, ".xls", System.StringComparison.InvariantCultureIgnoreCase) ||
				string.Equals(extension, ".xlsx", System.StringComparison.InvariantCultureIgnoreCase) ||
				string.Equals(extension, ".csv", System.StringComparison.InvariantCultureIgnoreCase) ||
				string.Equals(extension, ".mht", System.StringComparison.InvariantCultureIgnoreCase);
		}

		public static string ExportReport(
			this BaseActivity activity,
			XtraReport report,
			string reportFileName,
			string suffix,
			bool overwrite,
			ToadWorkflowService service,
			string reportLoggingName)
		{
			string resultFileName = string.Empty;

			string fileName = ToadFile.GenerateFullPath(
				BindVariableCheck.SubstituteVarsAndCheck(
				activity,
				reportFileName, false));
			fileName = BindVariableCheck.GenerateSuffixBasedFileName(activity, fileName, suffix);

			// The existence check runs after the suffix has been applied, so it tests the exact
			// name that will be written.
			if (System.IO.File.Exists(fileName))
			{
				if (overwrite)
				{
					System.IO.File.Delete(fileName);
				}
				else
				{
					throw new System.Exception(Global.GetString("File {0} exists and Overwrite is not checked. Cannot generate report.", fileName));
				}
			}

			// Normalises the extension to match the switch labels, for example
			// "C:\out\Result.Html" becomes ".Html", then "Html", then "HTML".
			string fileType = Path.GetExtension(fileName).TrimStart('.').ToUpper();

			// With logging name "Summary" this logs "Summary exporting to PDF"; with an empty name
			// it logs "Exporting to PDF".
			service.LogMessage(487, $"{(!string.IsNullOrEmpty(reportLoggingName) ? reportLoggingName + " e" : "E")}xporting to {fileType}");

			switch (fileType)
			{
				case "PDF":
					{
						PdfExportOptions options = report.ExportOptions.Pdf;
						options.NeverEmbeddedFonts = "Arial;Courier New;Times New Roman";
						report.ExportToPdf(fileName, options);
					} break;
				case "HTML": report.ExportToHtml(fileName); break;
				case "HTM": report.ExportToHtml(fileName); break;
				case "XLS": report.ExportToXls(fileName); break;
				case "XLSX": report.ExportToXlsx(fileName); break;
				case "CSV": report.ExportToCsv(fileName); break;
				case "RTF": report.ExportToRtf(fileName); break;
				case "MHT": report.ExportToMht(fileName); break;
			}

			resultFileName = fileName;

			// Without a logging name no completion link is logged, but the written path is still
			// returned to the caller.
			if (!string.IsNullOrEmpty(reportLoggingName))
			{
				service.LogMessage(
					487,
					string.Format(Global.GetString("{0} finished, click <link> to view file."), reportLoggingName),
					Path.GetFileName(fileName),
					fileName,
					ToadWorkflowService.OpenFile);
			}
			return resultFileName;
		}
	}
}
