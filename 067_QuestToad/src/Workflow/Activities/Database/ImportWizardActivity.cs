/*
 * Runs an import template and reports the number of rows imported. The template text comes from
 * the embedded XML in embed mode when that XML is not empty, and otherwise from the file named in
 * ImportTemplate. The connection is picked in order: the containing connection activity's when
 * inheriting, then one opened from this activity's own description, then the application's current
 * one. The row count goes to the first variable when RowCountVar is set.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Workflow.ComponentModel;
using Quest.Toad.ActionManagement;
using Quest.Toad.Automation;
using Quest.Toad.ImportExport;
using Quest.Toad.Util;
using Quest.Toad.Workflow.UI;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>
	/// Runs an Import Wizard template (.tim) against the activity's connection and puts the
	/// number of rows imported in its row count variable.
	/// </summary>
	[ToolboxCaption(typeof(ImportWizardActivity), "Import")]
	[InstanceNameBase("Import_")]
	[Description("Import data using an Import Wizard template")]
	[ToolboxItem(typeof(DatabaseToolBoxItem))]
	[ToolBoxOrder(10)]
	public class ImportWizardActivity : BaseRowCountActivity
	{
		private string importTemplate = string.Empty;

		public ImportWizardActivity()
		{
			ImportTemplateXml = string.Empty;
			// New imports take the connection of the activity that holds them first.
			InheritConnection = true;
		}

		[Description("Please specify the import template")]
		[PropertyOrder(1)]
		[DisplayName("Import template")]
		[Editor(typeof(SelectFileEditor), typeof(UITypeEditor))]
		public string ImportTemplate
		{
			get { return importTemplate; }
			// Stored relative; resolved to a full path at run time.
			set { importTemplate = ToadFile.GenerateRelativePath(value); }
		}

		/// <summary>The template's content, embedded in the script.</summary>
		[Browsable(false)]
		public string ImportTemplateXml { get; set; }

		/// <summary>The connection the import uses when it does not inherit one.</summary>
		[Browsable(false)]
		public ConnectionDescription ConnectionDescription { get; set; }

		/// <summary>Use the connection described here rather than the application's current one.</summary>
		public bool UseAutomationConnection { get; set; }

		/// <summary>Use the connection of the database connection activity holding this one.</summary>
		public bool InheritConnection { get; set; }

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			if (Global.BatchMode)
			{
				ActionInvoker.AppendLogEntry("Automation." + GetType().Name, null);
			}
			ToadWorkflowService service = executionContext.GetService<ToadWorkflowService>();
			try
			{
				string template;
				// An empty embedded copy falls back to the file even in embed mode.
				if (BindVariableCheck.GetDefaultDescriptionActivity(this).EmbedSql && !string.IsNullOrEmpty(ImportTemplateXml))
				{
					template = ImportTemplateXml;
				}
				else
				{
					// Variables are substituted before the path is made full.
					string file = ToadFile.GenerateFullPath(BindVariableCheck.SubstituteVarsAndCheck(this, ImportTemplate, false));
					if (!File.Exists(file))
					{
						throw new FileNotFoundException(Global.GetString("File not found: {0}", file), file);
					}
					template = File.ReadAllText(file);
				}

				Quest.Toad.Db.Connection connection = null;
				if (InheritConnection && Connection != null)
				{
					// The inherited connection is opened on first use and kept on the container,
					// so later activities in it reuse it.
					if (Connection.DatabaseConnection == null)
					{
						Connection.Connect(null, null);
					}
					connection = Connection.DatabaseConnection;
				}
				else if (UseAutomationConnection && ConnectionDescription != null)
				{
					// A temporary connection activity is used only to open a connection from this
					// activity's own description. Its Connect throws when the description cannot
					// be resolved.
					DatabaseConnectionActivity own = new DatabaseConnectionActivity();
					own.ConnectionDescription = ConnectionDescription;
					own.Connect(null, null);
					connection = own.DatabaseConnection;
				}
				else
				{
					// Reached when inheritance is off or there is no container, and no own
					// connection is set up. For example, InheritConnection true with no container
					// and UseAutomationConnection false ends here.
					connection = Global.CurrentConnection;
				}
				// Each branch can yield null, for instance when there is no current connection.
				if (connection == null)
				{
					throw new InvalidOperationException(Global.GetString("There is no connection for the import"));
				}

				int rows = ImportWizard.RunTemplate(template, connection);
				service.LogMessage(LogMessageID.Info, Global.GetString("{0} rows imported", rows));
				if (!string.IsNullOrEmpty(RowCountVar))
				{
					// Both the object and the text form are set, so later activities can read
					// either. The count goes only to the first variable.
					Variables[0].Variable_ObjectValue = rows;
					Variables[0].Variable_Value = rows.ToString();
					service.LogVerboseMessage(LogMessageID.Verbose, Global.GetString("{0} = {1}", RowCountVar, rows));
				}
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
