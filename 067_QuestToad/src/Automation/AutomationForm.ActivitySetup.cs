using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using Quest.Toad.Util;
using Quest.Toad.Workflow.Activities;
using Quest.Toad.Workflow.Activities.Database;

namespace Quest.Toad.Automation
{
	public partial class AutomationForm
	{
		public const string ERROR_AUTOMATION_DISABLED = "Automation is disabled because saving passwords is not allowed.";

		/// <summary>Set while the user has agreed to the script changes of this pass.</summary>
		private static DialogResult modifyPrompt = DialogResult.None;

		/// <summary>The time the script file was last written, to notice changes made elsewhere.</summary>
		public DateTime LastWriteTime { get; set; }

		/// <summary>Whether the document offers Save As (settable here, unlike the action document's).</summary>
		public new bool CanSaveFileAs
		{
			get { return base.CanSaveFileAs; }
			set { ((Quest.Toad.Gui.DocumentForm)this).CanSaveFileAs = value; }
		}

		/// <summary>The main window's group the document is shown in.</summary>
		public DocumentGroup DocumentGroup { get; set; }

		/// <summary>Puts the composite's children (and theirs) on the design surface.</summary>
		private static void AddToSurface(CompositeActivity composite, IDesignerHost host)
		{
			foreach (Activity child in composite.Activities)
			{
				if (child.Site == null)
				{
					host.RootComponent.Site.Container.Add(child);
				}
				CompositeActivity inner = child as CompositeActivity;
				if (inner != null)
				{
					AddToSurface(inner, host);
				}
			}
		}

		private static SelectToExcelActivity SetupSelectToExcelActivity(string sql, string excelFile, DatabaseConnectionActivity conn)
		{
			SelectToExcelActivity activity = new SelectToExcelActivity();
			activity.Name = "Export_Activity";
			activity.Connection = conn;
			activity.SqlScriptEmbed = sql;
			activity.ResultFileName = excelFile;
			return activity;
		}

		private static SelectDataActivity SetupSelectDataActivity(string sql, DatabaseConnectionActivity conn)
		{
			SelectDataActivity activity = new SelectDataActivity();
			activity.Name = "Select_Activity";
			activity.Connection = conn;
			activity.SqlScriptEmbed = sql;
			activity.RowCountVar = "Select_Activity_RowCount";
			return activity;
		}

		/// <summary>An e-mail with the settings' defaults, sent to the given addresses, in the branch when given.</summary>
		private static SendEmailActivity SetupSendEmailActivity(CompositeActivity branch, string to, List<FileDescription> attachments)
		{
			AutomationSettings settings = AutomationSettings.Instance;
			SendEmailActivity email = new SendEmailActivity();
			email.Name = "Email_Activity";
			email.To = string.IsNullOrEmpty(to) ? settings.DefaultTo : to;
			email.From = settings.DefaultFrom;
			email.SmtpServer = settings.SmtpServer;
			email.SmtpPort = settings.SmtpPort;
			email.Authentication.AuthenticationMethod = settings.AuthenticationMethod;
			email.Authentication.UserName = settings.UserName;
			email.Authentication.Password = settings.Password;
			if (attachments != null)
			{
				email.Attachments = new List<FileDescription>(attachments);
			}
			if (branch != null)
			{
				branch.Activities.Add(email);
			}
			return email;
		}

		/// <summary>
		/// An if/else on the row count: the first branch (rows other than expected) gets the
		/// e-mail, the second the other activities.
		/// </summary>
		private static VariableIfElseActivity SetupIfElseActivity(int expectedRows, string rowCountVariableName, out VariableIfElseBranchActivity emailBranch, out VariableIfElseBranchActivity errorBranch)
		{
			VariableIfElseActivity ifElse = new VariableIfElseActivity("IfElse_Activity");
			emailBranch = new VariableIfElseBranchActivity("Rows_" + rowCountVariableName + "_not_" + expectedRows);
			errorBranch = new VariableIfElseBranchActivity("Else_branch");
			ifElse.Activities.Add(emailBranch);
			ifElse.Activities.Add(errorBranch);
			return ifElse;
		}

		private static VariableLoopDatasetActivity SetupLoopDatasetActivity(string sql, DatabaseConnectionActivity conn)
		{
			VariableLoopDatasetActivity activity = new VariableLoopDatasetActivity("Loop_Activity");
			activity.Sql = sql;
			activity.DataTable = "Loop_Activity_local";
			return activity;
		}

		/// <summary>A script that runs the plug-in's server compare.</summary>
		private void SetupObjectCompareScript(ExternalPluginSendToAutomationEventArgs args)
		{
			ToadAutomationScriptDesigner designer = (ToadAutomationScriptDesigner)uiDesigner.View.RootDesigner;
			ToadAutomationScript script = (ToadAutomationScript)designer.Activity;
			IDesignerHost host = (IDesignerHost)uiDesigner.GetService(typeof(IDesignerHost));
			ServerCompareActivity activity = new ServerCompareActivity();
			activity.Name = "Compare_Activity";
			activity.Settings = args.Settings;
			script.Activities.Add(activity);
			host.RootComponent.Site.Container.Add(activity);
			uiDesigner.SelectDefaultDescriptionAndUserControl();
		}
	}
}
