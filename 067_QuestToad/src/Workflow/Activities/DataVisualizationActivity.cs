/*
 * Refreshes a visualization document and saves it to an output file. The document comes from the
 * embedded XML when the script embeds content, and otherwise from the file named in
 * VisualizationDocument. Both paths are stored in relative form and turned into full paths, with
 * automation variables substituted, at run time. Execute resolves the source, reads and parses it,
 * and works out the output name with its suffix. It refuses to replace an existing file unless
 * Overwrite is set, exports, and then records and logs the file written.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Quest.Toad.ActionManagement;
using Quest.Toad.Automation;
using Quest.Toad.Util;
using Quest.Toad.Workflow.UI;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Refreshes a Toad visualization document (.tdv) and saves it to the output file (pdf, html,
	/// image, rtf, Excel or mht, by the file's extension).
	/// </summary>
	[ToolboxCaption(typeof(DataVisualizationActivity), "Visualization")]
	[InstanceNameBase("Visualization_")]
	[Description("Refresh a Toad visualization document and save it to a file")]
	[ActivityValidator(typeof(DataVisualizationActivityValidator))]
	[Designer(typeof(DataVisualizationActivityDesigner))]
	[Snippet(typeof(DataVisualizationActivitySnippet))]
	[ToolboxItem(typeof(FileToolBoxItem))]
	[ToolBoxOrder(12)]
	public class DataVisualizationActivity : BaseActivity, IAttachment
	{
		private string visualizationDocument = string.Empty;
		private string resultFileName = string.Empty;

		public DataVisualizationActivity()
		{
			VisualizationDocumentXml = string.Empty;
			Suffix = string.Empty;
			// New activities may replace an existing output file until this is turned off.
			Overwrite = true;
		}

		[Description("Please specify the visualization document")]
		[PropertyOrder(1)]
		[DisplayName("Visualization document")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(VisualizationDocumentPropertyEditor), typeof(UITypeEditor))]
		public string VisualizationDocument
		{
			get { return visualizationDocument; }
			// Stored relative. Execute turns it back into a full path after substituting
			// variables.
			set { visualizationDocument = ToadFile.GenerateRelativePath(value); }
		}

		/// <summary>The document's content, embedded in the script.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string VisualizationDocumentXml { get; set; }

		[Description("Please specify the output file")]
		[PropertyOrder(2)]
		[DisplayName("Output file")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(SelectFileEditor), typeof(UITypeEditor))]
		public string ResultFileName
		{
			get { return resultFileName; }
			set { resultFileName = ToadFile.GenerateRelativePath(value); }
		}

		[Description("Please specify file suffix. Suffix is used to generate unique name.")]
		[PropertyOrder(3)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(SuffixPropertyEditor), typeof(UITypeEditor))]
		public string Suffix { get; set; }

		[Description("True if the output file can be overwritten; otherwise, False")]
		[PropertyOrder(4)]
		[DisplayName("Overwrite?")]
		public bool Overwrite { get; set; }

		protected override string GetItemDescription()
		{
			// Shows only the output's file name, for example "Visualization_1: sales.pdf" for a
			// path ending in sales.pdf.
			return Name + ": " + Path.GetFileName(ResultFileName);
		}

		public override Type SnippetType()
		{
			return typeof(DataVisualizationActivitySnippet);
		}

		/// <summary>
		/// Reads a visualization document from its embedded content, or from the file when nothing
		/// is embedded.
		/// </summary>
		public static DataVisualizationDocument ReadVisualizationDocument(string fileName, string xml)
		{
			// Embedded content takes priority. A null or empty xml reads the file from its full
			// path.
			string content = !string.IsNullOrEmpty(xml) ? xml : File.ReadAllText(ToadFile.GenerateFullPath(fileName));
			return DataVisualizationDocument.Parse(content);
		}

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			if (Global.BatchMode)
			{
				// In batch mode, a log entry names this activity type before it runs.
				ActionInvoker.AppendLogEntry("Automation." + GetType().Name, null);
			}
			ToadWorkflowService service = executionContext.GetService<ToadWorkflowService>();
			try
			{
				// In embed mode, the stored path is used as it is, without variable substitution,
				// because it only names the source in messages.
				string source = BindVariableCheck.GetDefaultDescriptionActivity(this).EmbedSql
					? VisualizationDocument
					: ToadFile.GenerateFullPath(BindVariableCheck.SubstituteVarsAndCheck(this, VisualizationDocument, false));
				// Outside embed mode, xml stays null, so the document is always read from the
				// file.
				string xml = BindVariableCheck.GetDefaultDescriptionActivity(this).EmbedSql ? VisualizationDocumentXml : null;
				// The file must exist only when nothing is embedded. In embed mode with empty XML,
				// this check also catches a missing file.
				if (string.IsNullOrEmpty(xml) && !File.Exists(source))
				{
					throw new FileNotFoundException(Global.GetString("File not found: {0}", source), source);
				}
				DataVisualizationDocument document = ReadVisualizationDocument(source, xml);

				string output = ToadFile.GenerateFullPath(BindVariableCheck.SubstituteVarsAndCheck(this, ResultFileName, false));
				// The suffix is applied after substitution and path resolution, so the overwrite
				// check below sees the final name.
				output = BindVariableCheck.GenerateSuffixBasedFileName(this, output, Suffix);
				// With Overwrite true, an existing file is left for the export to replace.
				if (File.Exists(output) && !Overwrite)
				{
					throw new IOException(Global.GetString("File {0} already exists", output));
				}
				string directory = Path.GetDirectoryName(output);
				// Missing folders are created. A path with no directory part skips this.
				if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
				{
					Directory.CreateDirectory(directory);
				}
				service.LogVerboseMessage(LogMessageID.Verbose, Global.GetString("Refreshing visualization {0}", source));
				Quest.Toad.DataVisualization.VisualizationExport.Export(document.Content, document.StarSchema.Query, output);
				// Records the final path, suffix included, in the activity's first item.
				Items[0].FileName = output;
				service.LogMessage(LogMessageID.Info, Global.GetString("Visualization saved, click <link> to view file."), Path.GetFileName(output), output, new OutputLinkHandler(ToadWorkflowService.OpenFile));
			}
			catch (Exception e)
			{
				// Every failure is passed to HandleException. The activity reports Closed in
				// either case.
				HandleException(e, service);
			}
			return ActivityExecutionStatus.Closed;
		}
	}
}
