/*
 * Hosts a workflow design surface inside a Windows Forms user control for editing automation
 * scripts, and acts as ISite and IServiceProvider by passing every service request on to the
 * loaded WorkflowView. LoadWorkflow builds a DesignSurface with a WorkflowLoader and swaps it in.
 * It then applies logging and error-email settings from the script's DefaultDescriptionActivity
 * and subscribes to the selection and component-change services; UnloadWorkflow reverses these
 * steps. Selection and change events keep the property grid, the activity editor controls and the
 * attachment lists shared between activities in step, and each is passed on through
 * DesignerChanged. When a toolbox drop is flagged, the selection-changing handler moves the new
 * activity into the previously selected container, and database activities into a
 * DatabaseConnectionActivity. ProcessSomeCompatibilityIssues upgrades scripts saved with older
 * script versions by walking the activity tree and rewriting properties through reflection.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Activities;

using DevExpress.XtraNavBar;
using DevExpress.XtraVerticalGrid;

using Quest.Toad.Workflow.Activities;
using Quest.Toad.Workflow.Activities.Database;
using Quest.Toad.Automation;
using Quest.Toad.SupportBundle;
using Quest.Toad.Util;
using Iterators = Quest.Toad.Util.Iterators;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// As its own ISite, Component returns this control and DesignMode is always true; Toolbox and
	/// PropertyGrid must be assigned before a workflow is loaded or selected, because the loader
	/// and the selection handler read them.
	/// </summary>
	public sealed class Designer : UserControl, ISite, IServiceProvider
	{
		/// <summary>
		/// View taken from the root designer of the current surface; GetService and
		/// GetToadAutomationScript go through it, so while it is null no workflow is loaded and
		/// every service lookup in this class returns null.
		/// </summary>
		private WorkflowView workflowView = null;
		/// <summary>
		/// Replaced together with _loader in LoadWorkflow only after the new surface has a root
		/// designer; UnloadWorkflow disposes it.
		/// </summary>
		private System.ComponentModel.Design.DesignSurface _designSurface = null;
		private WorkflowLoader _loader = null;
		private PropertyGridControl propertyGrid;
		private Toolbox toolbox;
		/// <summary>
		/// Set by the Toolbox setter to the same object as toolbox, and handed with it to each
		/// WorkflowLoader this class creates.
		/// </summary>
		private ISnippetManagerService snippetManager;
		/// <summary>
		/// Selection captured before a toolbox drop and supplied through PriorSelectedActs;
		/// AddActivity and AddDatabaseActivity treat only its first element as the target
		/// container.
		/// </summary>
		private ArrayList previousSelectedObjects;
		/// <summary>
		/// Gate for AddActivity: a newly selected activity is placed into a container only while
		/// this is true, and it is set from outside through AddedActivityFromToolBox.
		/// </summary>
		private bool addedActivityFromToolBox = false;
		/// <summary>
		/// Key under which DesignerChanged handlers are kept in the control's Events list; each
		/// raise site reads the combined delegate back with this key and skips the call when it is
		/// null.
		/// </summary>
		private static readonly object designerChangedEvent = new object();
		public delegate void DesignerChangedDelegate(object sender, EventArgs e);
		/// <summary>
		/// Captured from the loaded view in LoadWorkflow and set back to null in UnloadWorkflow, so
		/// it is only usable while a workflow is loaded.
		/// </summary>
		IComponentChangeService changeService = null;
		public IComponentChangeService ChangeService
		{
			get
			{
				return changeService;
			}
		}
		/// <summary>
		/// Handlers are stored in the inherited Events list rather than a delegate field, so they
		/// survive workflow reloads. The event is raised for selection changes, component adds,
		/// removals, renames and most property changes; a ComponentChangedEventArgs whose old and
		/// new value are the component itself marks a selection rather than an edit.
		/// </summary>
		public event DesignerChangedDelegate DesignerChanged
		{
			add { this.Events.AddHandler(designerChangedEvent, value); }
			remove { this.Events.RemoveHandler(designerChangedEvent, value); }
		}

		// Required designer variable.
		private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// Read once when the control is created; SetUpErrorHandlingAndLogging compares the loaded
		/// path against it to tell a new script started from the template apart from an existing
		/// one.
		/// </summary>
		string startPathTemplate = AutomationSettings.Instance.StartTemplatePath;

		public Designer()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			// The current theme is read-only, so it is unlocked just long enough to turn on
			// display of configuration errors and then locked again; any exception is swallowed so
			// that the control is still created.
			try
			{
				//http://msdn.microsoft.com/en-us/library/system.workflow.componentmodel.design.workflowtheme.currenttheme.aspx
				WorkflowTheme.CurrentTheme.ReadOnly = false;
				WorkflowTheme.CurrentTheme.AmbientTheme.ShowConfigErrors = true;
				WorkflowTheme.CurrentTheme.ReadOnly = true;
			}
			catch (Exception)
			{ }
		}

		#region General
		/// <summary>
		/// Selects the first DefaultDescriptionActivity directly under the root script; nothing
		/// happens before a workflow is loaded, because GetService then returns null.
		/// </summary>
		public void SelectDefaultDescriptionActivity()
		{
			if (GetService(typeof(ISelectionService)) is ISelectionService selectionService)
				if (GetDefaultDescriptionActivity() is DefaultDescriptionActivity defaultDesActivity)
				{
					ArrayList objectsToSelect = new ArrayList();
					objectsToSelect.Add(defaultDesActivity);
					selectionService.SetSelectedComponents(objectsToSelect);
				}
		}

		/// <summary>
		/// Replacing the selection goes through the selection service, so OnSelectionChanging and
		/// OnSelectionChanged run for it when the selection actually changes; a null activity is
		/// ignored.
		/// </summary>
		public void SelectActivity(Activity activity)
		{
			if (activity != null)
				if (GetService(typeof(ISelectionService)) is ISelectionService selectionService)
				{
					ArrayList objectsToSelect = new ArrayList();
					objectsToSelect.Add(activity);
					selectionService.SetSelectedComponents(objectsToSelect);
				}
		}

		/// <summary>
		/// Loads into a temporary surface first, so a script whose load gives no root component
		/// leaves the current workflow untouched, and the temporary surface is disposed. The root
		/// component is checked right after BeginLoad, so the loader is expected to have finished
		/// loading when BeginLoad returns. Layout is suspended across the swap so that removing the
		/// old view and docking the new one are laid out once.
		/// </summary>
		public void LoadWorkflow(string xoml)
		{
			SuspendLayout();
			System.ComponentModel.Design.DesignSurface tmpDesignSurface = new System.ComponentModel.Design.DesignSurface();
			WorkflowLoader tmpLoader = new WorkflowLoader(this, toolbox, snippetManager);
			tmpLoader.Xoml = xoml;
			tmpDesignSurface.BeginLoad(tmpLoader);
			if (tmpDesignSurface.GetService(typeof(IDesignerHost)) is IDesignerHost designerHost && designerHost.RootComponent != null)
			{
				if (designerHost.GetDesigner(designerHost.RootComponent) is IRootDesigner rootDesigner)
				{
					// Runs while workflowView still refers to the old view, so the GetService
					// calls inside UnloadWorkflow reach the old surface's services and detach the
					// handlers from them.
					UnloadWorkflow();
					_designSurface = tmpDesignSurface;
					_loader = tmpLoader;
					workflowView = rootDesigner.GetView(ViewTechnology.Default) as WorkflowView;
					// Needs workflowView already assigned, because GetToadAutomationScript reads
					// the root activity through the new view.
					SetUpErrorHandlingAndLogging(xoml);

					Controls.Add(workflowView);
					workflowView.Dock = DockStyle.Fill;
					workflowView.TabIndex = 1;
					workflowView.TabStop = true;
					workflowView.HScrollBar.TabStop = false;
					workflowView.VScrollBar.TabStop = false;
					workflowView.Focus();

					// These lookups now go through the new view, so the handlers attach to the
					// services of the surface that was just loaded; UnloadWorkflow detaches the
					// same set.
					ISelectionService selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
					if (selectionService != null)
					{
						selectionService.SelectionChanged += new EventHandler(OnSelectionChanged);
						selectionService.SelectionChanging += new EventHandler(OnSelectionChanging);
					}
					changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
					if (changeService != null)
					{
						changeService.ComponentAdding += new ComponentEventHandler(changeService_ComponentAdding);
						changeService.ComponentAdded += new ComponentEventHandler(changeService_ComponentAdded);
						changeService.ComponentChanged += new ComponentChangedEventHandler(changeService_ComponentChanged);
						changeService.ComponentRemoved += new ComponentEventHandler(changeService_ComponentRemoved);
						changeService.ComponentRename += new ComponentRenameEventHandler(changeService_ComponentRename);
					}
					// The message filter receives the surface, view and loader of this particular
					// load.
					workflowView.AddDesignerMessageFilter(new CustomMessageFilter(_designSurface, workflowView, _loader));

					// Runs last so that the selection and the DesignerChanged notification see a
					// fully wired view and subscribed handlers.
					SelectDefaultDescriptionAndUserControl();
				}
			}
			else
			{
				tmpDesignSurface.Dispose();
			}
			ResumeLayout(true);
		}

		/// <summary>
		/// Selects the default description activity, then raises DesignerChanged with a null sender
		/// and that activity as component, old value and new value, so listeners can show its
		/// settings. No event is raised when there is no listener or the script has no such
		/// activity.
		/// </summary>
		public void SelectDefaultDescriptionAndUserControl()
		{
			SelectDefaultDescriptionActivity();

			DesignerChangedDelegate handler = (DesignerChangedDelegate)Events[designerChangedEvent];

			if (handler != null)
			{
				Activity act = GetDefaultDescriptionActivity();
				if (act != null)
					handler(null, new ComponentChangedEventArgs(act, null, act, act));
			}
		}

		/// <summary>
		/// Counterpart for any activity: it selects the activity and then raises DesignerChanged
		/// with a null sender and the activity in all three argument slots; a null activity does
		/// nothing.
		/// </summary>
		public void SelectActivityAndUserControl(Activity activity)
		{
			if (activity != null)
			{
				SelectActivity(activity);

				DesignerChangedDelegate handler = (DesignerChangedDelegate)Events[designerChangedEvent];

				if (handler != null)
					handler(null, new ComponentChangedEventArgs(activity, null, activity, activity));
			}
		}

		/// <summary>
		/// Runs the validators for the primary selection and, for a composite database activity,
		/// for each direct child; grandchildren are not visited. Nothing happens unless a workflow
		/// is loaded and the primary selection is an Activity.
		/// </summary>
		public void ValidateCurrentActivity(bool signalComponentChanged = true)
		{
			if (GetService(typeof(IDesignerHost)) is IDesignerHost designerHost)
				if (GetService(typeof(ISelectionService)) is ISelectionService selectionService)
				{
					ValidationErrorCollection validationErrors = new ValidationErrorCollection();
					if (selectionService.PrimarySelection is Activity activity)
					{
						// The validation manager is built over the root component's site, which
						// serves as its service provider.
						ValidationManager validationManager = new ValidationManager((IServiceProvider)designerHost.RootComponent.Site);
						foreach (Validator validator in validationManager.GetValidators(activity.GetType()))
							validationErrors.AddRange(validator.Validate(validationManager, activity));

						if (activity is IDatabaseActivity)
							if (activity is CompositeActivity compositeActivity)
								foreach (Activity child in compositeActivity.Activities)
									foreach (Validator validator in validationManager.GetValidators(child.GetType()))
										validationErrors.AddRange(validator.Validate(validationManager, child));


						// Repaints the view and forces a layout pass after validation.
						workflowView.Refresh();
						workflowView.PerformLayout(true);

						// The change notification has a null member and null values, so
						// changeService_ComponentChanged skips its attachment logic and raises
						// DesignerChanged, because both values are null.
						if (signalComponentChanged)
							ChangeService.OnComponentChanged(activity, null, null, null);
					}
				}
		}

		public System.Workflow.ComponentModel.Compiler.ValidationErrorCollection ValidateAutomationScript()
		{
			return ValidateActivity(GetToadAutomationScript());
		}

		/// <summary>
		/// Recursive: composite activities are not validated themselves, only their enabled
		/// descendants. For example, a sequence holding A, a disabled B and C collects the errors
		/// of A and C; a nested composite under it is descended into the same way.
		/// </summary>
		public System.Workflow.ComponentModel.Compiler.ValidationErrorCollection ValidateActivity(System.Workflow.ComponentModel.Activity activity)
		{
			System.Workflow.ComponentModel.Compiler.ValidationErrorCollection validationErrors = new System.Workflow.ComponentModel.Compiler.ValidationErrorCollection();
			if (activity is CompositeActivity)
			{
				foreach (Activity child in ((CompositeActivity)activity).EnabledActivities)
					validationErrors.AddRange(ValidateActivity(child));
			}
			else
			{
				// The host comes from the view, so this branch needs a loaded workflow.
				IDesignerHost dHost = GetService(typeof(IDesignerHost)) as IDesignerHost;
				System.Workflow.ComponentModel.Compiler.ValidationManager validationManager = new System.Workflow.ComponentModel.Compiler.ValidationManager(dHost.RootComponent.Site);
				foreach (System.Workflow.ComponentModel.Compiler.Validator validator in validationManager.GetValidators(activity.GetType()))
					validationErrors.AddRange(validator.Validate(validationManager, activity));
			}
			return validationErrors;
		}

		/// <summary>
		/// Setup error handling and logging for batch (console) mode.
		/// </summary>
		/// <param name="xoml">The activity xml</param>
		/// <returns>If It returns true then errors were found during parsing.</returns>
		public bool BatchModeSetUpErrorHandlingAndLogging(string xoml)
		{
			// Batch flow: load into a temporary surface that is never added to the control, adjust
			// the default description activity's log directory, apply logging, clear the previous
			// log, upgrade the script for its initial version, and flush it back through the
			// loader. The result only reports parse errors.
			DebugLogging.Debug("Designer.BatchModeSetUpErrorHandlingAndLogging: ", " enter ");

			bool hadErrors = false;
			System.ComponentModel.Design.DesignSurface tmpDesignSurface = new System.ComponentModel.Design.DesignSurface();
			WorkflowLoader tmpLoader = new WorkflowLoader(this, toolbox, snippetManager);

			tmpLoader.Xoml = xoml;
			tmpDesignSurface.BeginLoad(tmpLoader);

			// Read straight after BeginLoad, so it reflects errors raised while parsing, before
			// any of the adjustments below.
			hadErrors = tmpLoader.ThereAreErrors;

			IDesignerHost designerHost = tmpDesignSurface.GetService(typeof(IDesignerHost)) as IDesignerHost;

			if (designerHost != null && designerHost.RootComponent != null)
				if (designerHost.GetDesigner(designerHost.RootComponent) is IRootDesigner rootDesigner)
				{
					// The temporary surface's view becomes workflowView without being shown, so
					// GetToadAutomationScript and GetService below work against the batch-loaded
					// script.
					workflowView = rootDesigner.GetView(ViewTechnology.Default) as WorkflowView;

					ToadAutomationScript parentTAS = GetToadAutomationScript();
					DefaultDescriptionActivity dftDesAct = null;
					foreach (Activity act in parentTAS.Activities)
						if (act is DefaultDescriptionActivity)
						{
							dftDesAct = (DefaultDescriptionActivity)act;
							break;
						}
					string logDir = dftDesAct.LogDir;
					// A log directory stored as the bare name "Automation" is expanded to the
					// Automation folder under the application data directory before the path check
					// below.
					if (logDir == "Automation")
					{
						logDir = Quest.Toad.Util.Global.ApplicationDataDirectory + "\\Automation";
					}

					// #6036 - errors while switching between folders
					dftDesAct.LogDir = UpdateLogDir(logDir);

					// Runs after LogDir has been adjusted, so logging picks up the adjusted
					// directory and the script name taken from the path.
					SetLoggingValues(xoml);

					// Runs only after the logging values above are in place.
					AutomationLogging.DeleteLog();

					// The automation script was loaded with the help of WorkflowLoader class. We need to run some additional class here to load the script correctly.
					// WorkflowLoader class doesn't change the parentTAS as it's possible to see in the Automation ("View" -> "Automation Script")
					// That's why some processing should be run manually
					ProcessSomeCompatibilityIssues(parentTAS, Convert.ToDouble(GetDefaultDescriptionActivity().ScriptVersionInitial, new CultureInfo("en-US").NumberFormat));

					// Writes the adjusted script back through the loader. The version string above
					// is parsed with the en-US number format, so "2.3" reads as 2.3 whatever the
					// machine's culture.
					tmpLoader.Flush();
				}
			DebugLogging.Debug("Designer.BatchModeSetUpErrorHandlingAndLogging: ", " return {0} ", hadErrors.ToString());
			return hadErrors;
		}

		/// <summary>
		/// The argument is compared as a path with the start template. For a new script from the
		/// template, defaults from AutomationSettings are first written into the default
		/// description activity and only then applied to logging. For any other script, its own
		/// stored values drive logging and are then pushed into the error email.
		/// </summary>
		public void SetUpErrorHandlingAndLogging(string xoml)
		{
			if (xoml == startPathTemplate)
			{
				AddDefaultErrorHandling(xoml);
				SetLoggingValues(xoml);
			}
			else
			{
				SetLoggingValues(xoml);
				UpdateDefaultErrorHandling();
			}
		}

		/// <summary>
		/// Syncs the "ExceptionEmail" activity under the "ExceptionHandler" fault handler with the
		/// default description activity, then applies logging, file-path options and compatibility
		/// upgrades. Returns at once when no workflow is loaded; when the script has no default
		/// description activity, only the handler detach and reattach happen.
		/// </summary>
		public void UpdateDefaultErrorHandling()
		{
			ToadAutomationScript script = GetToadAutomationScript();
			if (script == null)
				return;
			DefaultDescriptionActivity dftDesAct = null;
			foreach (Activity act in script.Activities)
			{
				if (act is DefaultDescriptionActivity)
				{
					dftDesAct = (DefaultDescriptionActivity)act;
					break;
				}
			}
			// ComponentChanged is detached while the script is rewritten, so that any change
			// notifications raised by these edits do not reach changeService_ComponentChanged; it
			// is reattached at the end.
			if (changeService != null)
				changeService.ComponentChanged -= changeService_ComponentChanged;

			if (dftDesAct != null)
			{
				//error handling
				foreach (Activity act in script.Activities)
				{
					if (act is System.Workflow.ComponentModel.FaultHandlersActivity)
					{
						FaultHandlersActivity fhact = (FaultHandlersActivity)act;
						// Uses the fixed name "ExceptionEmail", the same name
						// AddDefaultErrorHandling gives the email activity it creates.
						FaultHandlerActivity fhdler = (FaultHandlerActivity)fhact.GetActivityByName("ExceptionHandler");

						SendEmailActivity eMactivity = (SendEmailActivity)fhdler.GetActivityByName("ExceptionEmail");
						// A missing email activity is recreated, so the handler has one again
						// after this step; if EmailOnError is off, it is removed again further
						// down.
						if (eMactivity == null)
						{
							//email activity has been deleted - add new one
							eMactivity = new SendEmailActivity();
							eMactivity.Name = "ExceptionEmail";
							fhdler.Activities.Add(eMactivity);
						}

						eMactivity.To = dftDesAct.To;
						eMactivity.Cc = dftDesAct.Cc;
						eMactivity.From = dftDesAct.From;
						eMactivity.SmtpPort = dftDesAct.SmtpPort;
						eMactivity.SmtpServer = dftDesAct.SmtpServer;
						eMactivity.Authentication.AuthenticationMethod = dftDesAct.Authentication.AuthenticationMethod;
						eMactivity.Authentication.IsSecureSSL = dftDesAct.Authentication.IsSecureSSL;
						eMactivity.Authentication.IsNewInstance = false;
						eMactivity.Authentication.UserName = dftDesAct.Authentication.UserName;
						eMactivity.Authentication.Password = dftDesAct.Authentication.Password;
						// Only the untouched default subject is expanded; for a script named
						// Nightly it becomes "Automation Script Error (Nightly.tas)", and any
						// custom subject is copied unchanged.
						if (dftDesAct.Subject == "Automation Script Error")
							dftDesAct.Subject = string.Format("Automation Script Error ({0}.tas)", dftDesAct.ScriptName);
						eMactivity.Subject = dftDesAct.Subject;

						// When Body names an existing file, that file becomes the email body;
						// otherwise the text itself is used.
						if (File.Exists((dftDesAct.Body)))
							eMactivity.BodyFileName = dftDesAct.Body;
						else
							eMactivity.Body = dftDesAct.Body;

						// Normalises LogDir before it is used for the log attachment path and for
						// logging.
						dftDesAct.LogDir = UpdateLogDir(dftDesAct.LogDir);

						// Both attachment lists are rebuilt from scratch. When the setting is on,
						// the default activity gets the primary log path, for example
						// LogDir\Nightly.log, and the email gets clones of the default activity's
						// AttachmentFiles, so later edits to either side do not alter the other.
						eMactivity.Attachments.Clear();
						dftDesAct.Attachments.Clear();
						if (AutomationSettings.Instance.AttachLogFileToErrorEmail)
						{
							// Primary log file
							string tmpString = Path.Combine(dftDesAct.LogDir, dftDesAct.ScriptName + ".log");
							dftDesAct.Attachments.Add(new FileDescription(tmpString));

							// Files that have been specified before switching this checkbox
							List<FileDescription> tmpList = new List<FileDescription>();
							foreach (FileDescription file in dftDesAct.AttachmentFiles)
							{
								tmpList.Add((FileDescription)file.Clone());
							}
							eMactivity.AttachmentFiles = tmpList.ToArray();
						}

						// The email is removed when errors should not be emailed; the next call
						// recreates it, because the lookup above then finds nothing.
						if (!dftDesAct.EmailOnError)
							fhdler.Activities.Remove(eMactivity);

						//common settings
						//handle ReadonlyDependencyPropertyValueOnGet exception
						//so can't call dftDesAct.LoggingLevel = dftDesAct.LoggingLevel

						SetLoggingValues(dftDesAct);
						// These are process-wide statics on ToadFile, so loading a script changes
						// them for every later use of that class.
						ToadFile.UseRelativePaths = dftDesAct.RelativePath;
						ToadFile.UseEmbeddedSql = dftDesAct.EmbedSql;
					}
				}
				// The compatibility upgrade runs once per call after the email sync, with the
				// script's initial version parsed in the en-US format.
				ProcessSomeCompatibilityIssues(script, Convert.ToDouble(dftDesAct.ScriptVersionInitial, new CultureInfo("en-US").NumberFormat));
			}
			// Reattached even when no default description activity was found, which keeps the
			// earlier detach balanced.
			if (changeService != null) changeService.ComponentChanged += changeService_ComponentChanged;
		}

		/// <summary>
		/// Resets a log directory that looks like the default one from another profile or machine.
		/// With a default of C:\Data\new\Automation, the stored C:\Data\old\Automation splits into
		/// 4 segments like the default, and Except leaves only "old" (1 ≤ 2), so the default is
		/// returned. D:\Logs\Jobs\Run also has 4 segments but differs in all 4, so it is kept; a
		/// different segment count is always kept.
		/// </summary>
		private string UpdateLogDir(string dftDesActLogDir)
		{
			string newLogDir = dftDesActLogDir;
			string newDefaultLogDir = Global.ApplicationDataDirectory + "\\Automation";
			if (!newLogDir.Equals(newDefaultLogDir))
			{
				var dftDesActList = newLogDir.Split('\\');
				var defaultList = newDefaultLogDir.Split('\\');
				if (dftDesActList.Length == defaultList.Length)
				{
					if (dftDesActList.Except(defaultList).ToArray().Length <= 2)
						newLogDir = newDefaultLogDir;
				}
			}

			return newLogDir;
		}

		/// <summary>
		/// This method is aimed to move activities out of the wrong parent activities into the right ones
		/// </summary>
		/// <param name="script">The script</param>
		/// <param name="scriptVersion">The version of the script</param>
		private void ProcessDatabaseConnectionActivity(System.Workflow.ComponentModel.CompositeActivity script, double scriptVersion)
		{
			// Only for scripts older than 2.33: every DatabaseConnectionActivity, except
			// LoopConnectionsBranchActivity, is emptied into its parent and then deleted. Other
			// composites are searched recursively.
			if (scriptVersion < 2.33)
			{
				for (int currInd = 0; currInd < script.Activities.Count; currInd++)
				{
					Activity act = script.Activities[currInd];
					if (act is DatabaseConnectionActivity && !(act is LoopConnectionsBranchActivity))
					{
						DatabaseConnectionActivity connection = (DatabaseConnectionActivity)act;

						// DatabaseConnectionActivity shouldn't contain another DatabaseConnectionActivities - they should be moved out
						// Inner activities will be moved out of the connection activity
						for (int i = connection.Activities.Count - 1; i >= 0; i--)
						{
							Activity innerAct = connection.Activities[i];
							connection.Activities.Remove(innerAct);
							if (innerAct is IDatabaseActivity)
							{
								((IDatabaseActivity)innerAct).Connection = connection;
							}
							// Children are taken from the end and each is inserted right after the
							// connection, so the order is kept: for children a, b, c, the
							// insertions give c, then b before c, then a before b. Database
							// children get the old connection as their Connection.
							script.Activities.Insert(currInd + 1, innerAct);
							AutomationLogging.LogMessage(null, Enumerators.LogLevel.LowDetailed, Global.GetString("{0}: Activity was moved out of {1} activity", innerAct.Name, connection.Name));
						}

						// Once all children have been moved out, the count is zero and the emptied
						// connection is removed from its parent.
						if (connection.Activities.Count == 0)
						{
							script.Activities.Remove(act);
							AutomationLogging.LogMessage(null, Enumerators.LogLevel.LowDetailed, Global.GetString("{0}: Activity was deleted", connection.Name));
						}
					}
					else if (act is CompositeActivity)
					{
						// Recursion into any other composite, so connections at any depth are
						// handled.
						ProcessDatabaseConnectionActivity(act as CompositeActivity, scriptVersion);
					}
				}
			}
		}

		/// <summary>
		/// Each block runs when the saved script version is below the version that introduced the
		/// change; the values are doubles, so 2.4 &gt; 2.34 &gt; 2.3. A 2.2 script gets every block
		/// from 2.24 upward, while a 2.5 script gets only the 2.64 and 2.65 blocks plus the steps
		/// that ignore the version. Composites are recursed into, and the rest of the steps apply
		/// only to non-composite activities.
		/// </summary>
		public void ProcessSomeCompatibilityIssues(CompositeActivity script, double scriptVersion)
		{
			ProcessDatabaseConnectionActivity(script, scriptVersion);

			PropertyInfo prop = null;
			// Position of act among its siblings; it advances for composites too, so the 2.3
			// dataset check can look at the previous sibling.
			int currInd = 0;
			foreach (Activity act in script.Activities)
			{
				// Composites are recursed into and then skipped, so none of the steps below,
				// including password handling, touch the composite itself.
				if (act is CompositeActivity)
				{
					ProcessSomeCompatibilityIssues(act as CompositeActivity, scriptVersion);
					currInd++;
					continue;
				}

				// Before 2.13 the script text could be either SQL or a file name; LinkFile becomes
				// true only for non-empty text that SqlCheck.IsSql does not accept as SQL.
				if (scriptVersion < 2.13)
				{
					if (act is ExecuteToEditorActivity || act is SelectDataActivity || act is SelectToExcelActivity)
					{
						prop = act.GetType().GetProperty("SqlScript");
						string scriptText = prop != null ? (string)prop.GetValue(act, null) : string.Empty;

						if (scriptText == null)
							scriptText = string.Empty;

						prop = act.GetType().GetProperty("LinkFile");
						if (prop != null)
						{
							prop.SetValue(act, !string.IsNullOrEmpty(scriptText) && !SqlCheck.IsSql(scriptText), null);
						}
					}
				}
				// Each activity takes at most one branch of this else-if chain; the
				// version-independent VariableActivity branch comes first. A single blank variable
				// entry is filled from the activity's older single-variable properties.
				if (act is VariableActivity)
				{
					prop = act.GetType().GetProperty("Variables");
					var variables = prop != null ? (List<VariableDescription>)prop.GetValue(act, null) : new List<VariableDescription>();

					if (variables.Count == 1 && string.IsNullOrEmpty(variables[0].Variable_Name) &&
						string.IsNullOrEmpty(variables[0].Variable_Value) && string.IsNullOrEmpty(variables[0].Sql))
					{
						variables[0].Variable_Name = ((VariableActivity)act).Variable_Name;
						variables[0].Variable_Value = ((VariableActivity)act).Variable_Value;
						variables[0].Sql = ((VariableActivity)act).Sql;
					}

					// Version 0 is excluded; from 0 up to 2.18, variables without SQL become text
					// entries and the others become SQL statements.
					if ((scriptVersion > 0) && (scriptVersion < 2.18))
					{
						foreach (VariableDescription var in variables)
						{
							var.Variable_Type = string.IsNullOrEmpty(var.Sql) ? Automation.VarType.TEXT_ENTRY : Automation.VarType.SQL_STATEMENT;
						}
					}
				}
				else if (act is ExportWizardActivity || act is ImportWizardActivity)
				{
					// At any version, an export or import wizard without its own connection and
					// not inside a connection container stops using the automation connection.
					prop = act.GetType().GetProperty("ConnectionDescription");
					if (prop != null && (ConnectionDescription)prop.GetValue(act, null) == null &&
						!(act.Parent is DatabaseConnectionActivity))
					{
						prop = act.GetType().GetProperty("UseAutomationConnection");
						if (prop != null)
						{
							prop.SetValue(act, false, null);
						}
					}
				}
				else if (scriptVersion < 2.15 && act is FtpActivity)
				{
					// Before 2.15 the files lived in Files; each is appended to FileList and the
					// options are written back.
					prop = act.GetType().GetProperty("FtpOperationOptions");
					if (prop != null)
					{
						FtpOperationOptions options = (FtpOperationOptions)prop.GetValue(act, null);
						foreach (var fileDescription in options.Files)
						{
							options.FileList.Add(fileDescription);
						}
						prop.SetValue(act, options, null);
					}
				}
				else if (scriptVersion < 2.06 && act is FindAndReplaceFileActivity)
				{
					// Before 2.06, null destination folder, destination file and source file names
					// become empty strings.
					foreach (FindAndReplaceDescription item in ((FindAndReplaceFileActivity)act).Descriptions)
					{
						item.DestinationFolder = (item.DestinationFolder == null) ? string.Empty : item.DestinationFolder;
						item.DestinationFileName = (item.DestinationFileName == null) ? string.Empty : item.DestinationFileName;
						item.SourceFileName = (item.SourceFileName == null) ? string.Empty : item.SourceFileName;
					}
				}

				// Suffix tokens in the old #…# form become the function syntax: "#yyyy-MM-dd#"
				// becomes "Date('YYYY-MM-DD')", and a null suffix becomes empty.
				if (scriptVersion < 2.24)
				{
					prop = act.GetType().GetProperty("Suffix");
					if (prop != null)
					{
						string suffix = (string)prop.GetValue(act, null);

						if (string.IsNullOrEmpty(suffix))
						{
							prop.SetValue(act, string.Empty, null);
						}
						else if (suffix.Equals("#yyyy-MM-dd#"))
						{
							prop.SetValue(act, "Date('YYYY-MM-DD')", null);
						}
						else if (suffix.Equals("#yyyy-MM-dd HH-mm-ss#"))
						{
							prop.SetValue(act, "DateTime('YYYY-MM-DD HH24-MI-SS')", null);
						}
					}

					// Date expressions inside text-entry variable values get the same upper-case
					// format rewrite.
					if (act is VariableActivity)
					{
						prop = act.GetType().GetProperty("Variables");
						if (prop != null)
						{
							var variables = (List<VariableDescription>)prop.GetValue(act, null);
							if (variables.Count > 0)
							{
								foreach (var variable in variables)
								{
									if (variable.Variable_Type == Automation.VarType.TEXT_ENTRY)
									{
										variable.Variable_Value = variable.Variable_Value.Replace("Date('yyyy-MM-dd')", "Date('YYYY-MM-DD')");
										variable.Variable_Value = variable.Variable_Value.Replace("Date('yyyy-MM-dd HH-mm-ss')", "DateTime('YYYY-MM-DD HH24-MI-SS')");
									}
								}
								prop.SetValue(act, variables, null);
							}
						}
					}
				}

				// Before 2.26, date tokens are stripped from attachment names and
				// ToadFile.ReportOutputIsDefined is asked whether the remaining path is another
				// activity's output. For C:\out\report#yyyy-MM-dd#.xlsx and a returned name N, the
				// entry gets Description "N: report.xlsx" and an empty FileName.
				if (scriptVersion < 2.26)
				{
					prop = act.GetType().GetProperty("Attachments");
					if (prop != null)
					{
						var attachments = (List<FileDescription>)prop.GetValue(act, null);
						if (attachments.Count > 0)
						{
							for (int i = attachments.Count - 1; i >= 0; i--)
							{
								string name = attachments[i].FileName;
								if (!string.IsNullOrEmpty(name))
								{
									if (name.Contains("#yyyy-MM-dd#"))
									{
										name = name.Replace("#yyyy-MM-dd#", string.Empty);
									}
									else if (name.Contains("#yyyy-MM-dd HH-mm-ss#"))
									{
										name = name.Replace("#yyyy-MM-dd HH-mm-ss#", string.Empty);
									}

									string definition_name = ToadFile.ReportOutputIsDefined(act, name);
									if (!string.IsNullOrEmpty(definition_name))
									{
										attachments[i].Description = $"{definition_name}: {Path.GetFileName(name)}";
										attachments[i].FileName = string.Empty;
									}
								}
							}
							prop.SetValue(act, attachments, null);
						}
					}

					// The same conversion is applied to the Files list.
					prop = act.GetType().GetProperty("Files");
					if (prop != null)
					{
						var files = (List<FileDescription>)prop.GetValue(act, null);
						if (files.Count > 0)
						{
							for (int i = files.Count - 1; i >= 0; i--)
							{
								string name = files[i].FileName;
								if (!string.IsNullOrEmpty(name))
								{
									if (name.Contains("#yyyy-MM-dd#"))
									{
										name = name.Replace("#yyyy-MM-dd#", string.Empty);
									}
									else if (name.Contains("#yyyy-MM-dd HH-mm-ss#"))
									{
										name = name.Replace("#yyyy-MM-dd HH-mm-ss#", string.Empty);
									}

									string definition_name = ToadFile.ReportOutputIsDefined(act, name);
									if (!string.IsNullOrEmpty(definition_name))
									{
										files[i].Description = $"{definition_name}: {Path.GetFileName(name)}";
										files[i].FileName = string.Empty;
									}
								}
							}
							prop.SetValue(act, files, null);
						}
					}
				}

				// Before 2.3, a dataset loop without its own SQL whose DataTable names a variable
				// that GetVariableDefinition finds from the previous sibling is redirected: for
				// "orders", DataTable becomes "orders_local" and DatasetIndex becomes "orders",
				// and both changes are logged.
				if (scriptVersion < 2.3 && act is VariableLoopDatasetActivity)
				{
					var loopVarDatAct = (VariableLoopDatasetActivity)act;
					string varName = loopVarDatAct.DataTable;
					//Version 2.3 supports correct variable resolving within a script. As a result variables with the 'dataset' type
					// that are defined below a particular activity which wants to use it became visible.
					//So here we raplace references for such incorrect ibariables by appropriate ones
					if (!string.IsNullOrEmpty(varName) && BindVariableCheck.GetVariableDefinition(script.Activities[currInd - 1], varName) != null &&
						string.IsNullOrEmpty(loopVarDatAct.Sql))
					{
						loopVarDatAct.DataTable = varName + "_local";
						AutomationLogging.LogMessage(null, Enumerators.LogLevel.LowDetailed, Global.GetString("{0}: {1} dataset variable was renamed to {2}", loopVarDatAct.Name, varName, loopVarDatAct.DataTable));

						loopVarDatAct.DatasetIndex = varName;
						AutomationLogging.LogMessage(null, Enumerators.LogLevel.LowDetailed, Global.GetString("{0}: {1} was selected as working dataset variable", loopVarDatAct.Name, loopVarDatAct.DatasetIndex));
					}
				}

				// Before 2.31, every valid variable name declared by act is wrapped as #name#
				// wherever another activity refers to it by a plain string property or a variable
				// value.
				if (scriptVersion < 2.31)
				{
					// We need to check tha names can match with var names because we need to keep var names without #vars#
					#region Change variables name to #names#
					prop = act.GetType().GetProperty("Variables");
					if (prop != null)
					{
						var vars = (List<VariableDescription>)prop.GetValue(act, null);
						for (int i = 0; i < vars.Count; i++)
						{
							if (BindVariableCheck.VarNameIsValid(vars[i].Variable_Name))
							{
								PropertyInfo[] properties;
								var activities_list = ToadFile.AllActivities(GetToadAutomationScript());
								foreach (Activity child in activities_list)
								{
									if (act.Name.Equals(child.Name)) continue;
									properties = child.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
									if (properties != null)
									{
										foreach (PropertyInfo pInfo in properties)
										{
											if (pInfo.PropertyType == typeof(string))
											{
												// Properties that declare variable names themselves
												// are skipped, so they keep the bare name.
												if (pInfo.DeclaringType.Equals(typeof(VariableActivity)) && pInfo.Name.Equals("Variable_Name") ||
													pInfo.DeclaringType.Equals(typeof(BaseRowCountActivity)) && pInfo.Name.Equals("RowCountVar") ||
													pInfo.DeclaringType.Equals(typeof(SelectDataActivity)) && (pInfo.Name.Equals("RowCountVar") || pInfo.Name.Equals("ResultVariable"))	||
													pInfo.DeclaringType.Equals(typeof(VariableLoopDatasetActivity)) && (pInfo.Name.Equals("DataTable") || pInfo.Name.Equals("DatasetIndex") || pInfo.Name.Equals("RowCountVar")) ||
													pInfo.DeclaringType.Equals(typeof(RunActivity)) && pInfo.Name.Equals("ReturnCodeVar")||
													pInfo.DeclaringType.Equals(typeof(RunAutomationScriptActivity)) && pInfo.Name.Equals("ReturnCodeVar")||
													pInfo.DeclaringType.Equals(typeof(FindAndReplaceFileActivity)) && pInfo.Name.Equals("ReplaceVar"))
													continue;
												string var_name = (string)pInfo.GetValue(child, null);
												if (string.IsNullOrEmpty(var_name) || !var_name.Equals(vars[i].Variable_Name)) continue;
												pInfo.SetValue(child, $"#{var_name}#", null);
											}
											else if (pInfo.PropertyType == typeof(List<VariableDescription>))
											{
												var var_descs = (List<VariableDescription>)pInfo.GetValue(child, null);
												bool modified = false;
												for (int j = 0; j <= var_descs.Count - 1; j++)
												{
													if (var_descs[j].Variable_Type != VarType.SQL_STATEMENT && var_descs[j].Variable_Type != VarType.TEXT_ENTRY)
													{
														continue;
													}
													if (string.IsNullOrEmpty(var_descs[j].Variable_Value))
													{
														continue;
													}
													string val_str = var_descs[j].Variable_Value;
													// A value matches when it equals the name or splits
													// on '.' into exactly two parts with the name first:
													// for a variable cnt, "cnt" becomes "#cnt#" and
													// "cnt.Rows" becomes "#cnt.Rows#", while "cnt.a.b"
													// is left alone.
													string[] tmp = val_str.Split('.');
													if (!(tmp.Length == 1 && val_str.Equals(vars[i].Variable_Name) || tmp.Length == 2 && tmp[0].Equals(vars[i].Variable_Name)))
													{
														continue;
													}
													var_descs[j].Variable_Value = $"#{val_str}#";
													modified = true;
												}
												if (!modified) continue;
												pInfo.SetValue(child, var_descs, null);
											}
										}
									}
								}
							}
						}
					}
					#endregion
				}

				// Before 2.34, each variable of a non-variable activity that
				// BindVariableCheck.AutomationVarIsVisible reports at its index is renamed with
				// the activity name as suffix, and references elsewhere follow: rows in
				// SelectData1 becomes rows_SelectData1, and "#rows#" and "#rows." become
				// "#rows_SelectData1#" and "#rows_SelectData1.".
				if (scriptVersion < 2.34)
				{
					if (!(act is VariableActivity) && !(act is DefaultDescriptionActivity))
					{
						prop = act.GetType().GetProperty("Variables");
						if (prop != null)
						{
							var vars = (List<VariableDescription>)prop.GetValue(act, null);
							// variables counter
							int counter = 0;
							foreach (VariableDescription var in vars)
							{
								// counter is the variable's position in the list, passed with an
								// empty type filter.
								if (BindVariableCheck.AutomationVarIsVisible(act, new VarType[0], var.Variable_Name, counter))
								{
									string oldVarName = var.Variable_Name;
									string newVarName = oldVarName + "_" + act.Name;
									var activities_list = ToadFile.AllActivities(GetToadAutomationScript());
									foreach (Activity child in activities_list)
									{
										if (act.Name.Equals(child.Name)) continue;
										var properties = child.GetType().GetProperties();
										if(properties != null)
											foreach (PropertyInfo pInfo in properties)
											{
												if (pInfo.PropertyType == typeof(string))
												{
													string val_str = (string)pInfo.GetValue(child, null);
													if (string.IsNullOrEmpty(val_str)) continue;
													// Only occurrences written as #name# are replaced in
													// plain string properties; the property is set only
													// when the text changed.
													string newStr = val_str.Replace($"#{oldVarName}#", $"#{newVarName}#");
													if (!newStr.Equals(val_str)) pInfo.SetValue(child, newStr, null);
												}
												else if (pInfo.PropertyType == typeof(List<VariableDescription>))
												{
													bool modified = false;
													var var_descs = (List<VariableDescription>)pInfo.GetValue(child, null);
													foreach (VariableDescription var_desc in var_descs)
													{
														if (var_desc.Variable_Type != VarType.TEXT_ENTRY ||
															string.IsNullOrEmpty(var_desc.Variable_Value)) continue;
														string newStr = var_desc.Variable_Value.Replace($"#{oldVarName}#", $"#{newVarName}#");
														modified = !newStr.Equals(var_desc.Variable_Value);
														newStr = newStr.Replace($"#{oldVarName}.", $"#{newVarName}.");
														modified = modified || !newStr.Equals(var_desc.Variable_Value);
														if (!modified) continue;
														var_desc.Variable_Value = newStr;
													}
													if (!modified) continue;
													pInfo.SetValue(child, var_descs, null);
												}
											}
									}
									var.Variable_Name = newVarName;
								}
								counter++;
							}
						}
					}
				}

				// Before 2.4, the linked-file flag, the script text and the embedded script are
				// reconciled by ProcessEmbeddedScripts and written back; it assumes activities
				// with LinkFile also have SqlScript and SqlScriptEmbed.
				if (scriptVersion < 2.4)
				{
					PropertyInfo pLinkFile = act.GetType().GetProperty("LinkFile");
					if (pLinkFile != null)
					{
						bool linkFile = (bool)pLinkFile.GetValue(act, null);

						PropertyInfo pSqlScript = act.GetType().GetProperty("SqlScript");
						string sqlScript = (string)pSqlScript.GetValue(act, null);
						PropertyInfo pEmbedSql = act.GetType().GetProperty("SqlScriptEmbed");
						string sqlScriptEmbed = (string)pEmbedSql.GetValue(act, null);
						ProcessEmbeddedScripts(act, ref linkFile, ref sqlScript, ref sqlScriptEmbed);

						pEmbedSql.SetValue(act, sqlScriptEmbed, null);
						pSqlScript.SetValue(act, sqlScript, null);
						pLinkFile.SetValue(act, linkFile, null);
					}
				}

				// Before 2.45, FTP file lists get the same date-token stripping and report-output
				// description as the attachments above.
				if (scriptVersion < 2.45)
				{
					prop = act.GetType().GetProperty("FtpOperationOptions");
					if (prop != null)
					{
						object ftpOptions = prop.GetValue(act, null);
						prop = ftpOptions.GetType().GetProperty("FileList");
						if (prop != null)
						{
							var attachments = (List<FtpFileDescription>)prop.GetValue(ftpOptions, null);
							if (attachments.Count > 0)
							{
								for (int i = attachments.Count - 1; i >= 0; i--)
								{
									string name = attachments[i].FileName;
									if (!string.IsNullOrEmpty(name))
									{
										if (name.Contains("#yyyy-MM-dd#"))
										{
											name = name.Replace("#yyyy-MM-dd#", string.Empty);
										}
										else if (name.Contains("#yyyy-MM-dd HH-mm-ss#"))
										{
											name = name.Replace("#yyyy-MM-dd HH-mm-ss#", string.Empty);
										}

										string definition_name = ToadFile.ReportOutputIsDefined(act, name);
										if (!string.IsNullOrEmpty(definition_name))
										{
											attachments[i].Description = $"{definition_name}: {Path.GetFileName(name)}";
											attachments[i].FileName = string.Empty;
										}
									}
								}
								prop.SetValue(ftpOptions, attachments, null);
							}
						}
					}
				}

				// Before 2.47, the older dataset name, truncate flag and connection are copied
				// into the DatasetPublishingOptions object: DatasetName becomes ObjectName with
				// OverwriteObject taken from TruncateDataset.
				if (scriptVersion < 2.47)
				{
					//This check (by specific activities) is aimed to solve compatibility between new and previous versions of Toad for VPC product.
					if (act is SelectDataActivity || act is DataCleansingActivity)
					{
						prop = act.GetType().GetProperty("DatasetPublishingOptions");
						if (prop != null)
						{
							DatasetPublishingOptionsClass tmpOptClass =
								(DatasetPublishingOptionsClass)prop.GetValue(act, null);

							prop = act.GetType().GetProperty("DatasetName");
							if (prop != null)
							{
								string datasetName = (string)prop.GetValue(act, null);
								if (!string.IsNullOrEmpty(datasetName))
								{
									tmpOptClass.ObjectName = datasetName;
									prop = act.GetType().GetProperty("TruncateDataset");
									if (prop != null)
									{
										tmpOptClass.OverwriteObject = (bool)prop.GetValue(act, null);
									}
								}
							}

							prop = act.GetType().GetProperty("ConnectionDescriptionTS");
							if (prop != null)
							{
								ConnectionDescription conDescr = (ConnectionDescription)prop.GetValue(act, null);
								if (conDescr != null)
								{
									// The connection's grouping node supplies the connect-options
									// XML; with no node, nothing is copied for the connection.
									Grouping.Node conNode = conDescr.GetNode(conDescr);
									if (conNode != null)
									{
										tmpOptClass.ConnectOptionsXml = conNode.ConnectOptions.Xml;
										prop = act.GetType().GetProperty("TruncateDataset");
										if (prop != null)
										{
											tmpOptClass.OverwriteObject = (bool)prop.GetValue(act, null);
										}
									}
								}
							}
						}
					}
				}

				// Runs for every non-composite activity regardless of version.
				Helpers.HandlePasswordsInActivity(act, false);

				// Before 2.64, a data-cleansing activity without export options gets them from an
				// export dialog object filled with its file name, overwrite flag and CSV defaults;
				// the suffix is passed on only for the two date patterns.
				if (scriptVersion < 2.64 && act is DataCleansingActivity)
				{
					DataCleansingActivity dataCleanAct = (DataCleansingActivity)act;
					if (string.IsNullOrEmpty(dataCleanAct.ExportOptionsXml))
					{
						using (var frmExport = new Quest.Toad.ImportExport.AdvancedExportDialog(string.Empty))
						{
							frmExport.FileName = dataCleanAct.ResultFileName;
							frmExport.Overwrite = dataCleanAct.FileOverwrite;
							frmExport.SetCSVDefaults("\"", true);
							if (dataCleanAct.Suffix.Equals("yyyy-MM-dd HH-mm-ss") || dataCleanAct.Suffix.Equals("yyyy-MM-dd"))
								frmExport.Suffix = dataCleanAct.Suffix;
							dataCleanAct.ExportOptionsXml = frmExport.ExportOptionsXml;
						}
					}
				}

				// Before 2.65, the export type is chosen from the report file's extension: ".xlsx"
				// selects the Excel grid type, any other extension the first type whose
				// FileExtensions contain it, for example ".csv"; when nothing matches, the type is
				// left unchanged. The ".xlsx" comparison is case-sensitive.
				if (scriptVersion < 2.65 && act is RefreshPivotReportActivity)
				{
					var pivotReportActivity = (RefreshPivotReportActivity)act;
					string extension = Path.GetExtension(pivotReportActivity.ReportFileName);
					BaseExportType expType;
					if (extension == ".xlsx")
					{
						expType = pivotReportActivity.SupportedExportTypes.FirstOrDefault(e => e.Type == BaseExportTypeEnum.ExcelGrid);
					}
					else
					{
						expType = pivotReportActivity.SupportedExportTypes.FirstOrDefault(e => e.FileExtensions.Contains(extension));
					}

					if (expType != null)
						pivotReportActivity.ExportType = expType;
				}

				// Advanced at the end of each non-composite activity, keeping currInd equal to
				// act's index.
				currInd++;
			}
		}

		/// <summary>
		/// Splits a script reference between the linked-file text and the embedded SQL. A linked
		/// file with a path and nothing embedded is left unchanged, as is unlinked, already
		/// embedded SQL with empty text. For the editor and Excel activities and
		/// SelectDataActivity, a linked file clears the embedded copy, and text that SqlCheck.IsSql
		/// accepts as SQL moves from sqlScript to sqlScriptEmbed. For SelectDataActivity, text that
		/// is not SQL switches linkFile on.
		/// </summary>
		public static void ProcessEmbeddedScripts(Activity activity, ref bool linkFile, ref string sqlScript,
			ref string sqlScriptEmbed)
		{
			if (!(linkFile &&									//#13441
				!string.IsNullOrEmpty(sqlScript) &&
				string.IsNullOrEmpty(sqlScriptEmbed))) //Select statement can be specified in runtime if these parameters are empty. It's impossible to change it after version < 2.4. It should be specified before the script building.
			{
				if (!linkFile && string.IsNullOrEmpty(sqlScript) && !string.IsNullOrEmpty(sqlScriptEmbed) &&
					SqlCheck.IsSql(sqlScriptEmbed))
				{
					return;
				}
				if (activity is SelectToExcelActivity || activity is ExecuteToEditorActivity)
				{
					if (linkFile)
					{
						sqlScriptEmbed = string.Empty;
						return;
					}
					if (SqlCheck.IsSql(sqlScript))
					{
						sqlScriptEmbed = sqlScript;
						sqlScript = string.Empty;
						return;
					}
				}
				else if (activity is SelectDataActivity)
				{
					if (linkFile)
					{
						sqlScriptEmbed = string.Empty;
						return;
					}
					if (SqlCheck.IsSql(sqlScript))
					{
						sqlScriptEmbed = sqlScript;
						sqlScript = string.Empty;
						return;
					}
					linkFile = true;
				}
			}
		}

		/// <summary>
		/// Returns the first DefaultDescriptionActivity directly under the root, or null when there
		/// is none; the catch also turns a missing workflow into null.
		/// </summary>
		public DefaultDescriptionActivity GetDefaultDescriptionActivity()
		{
			DefaultDescriptionActivity dftDesAct = null;
			try
			{
				foreach (Activity act in GetToadAutomationScript().Activities)
					if (act is DefaultDescriptionActivity)
					{
						dftDesAct = (DefaultDescriptionActivity)act;
						break;
					}
			}
			catch
			{
				//Got wrong type of object stored to Tag property so this causes crash.
				//DefaultDescriptionActivity is not exist in Automation script
			}
			return dftDesAct;
		}

		/// <summary>
		/// Returns null before a workflow is loaded; otherwise the root designer's activity, cast
		/// to the script type.
		/// </summary>
		public ToadAutomationScript GetToadAutomationScript()
		{
			if (workflowView == null)
				return null;
			ToadAutomationScriptDesigner tmpady = (ToadAutomationScriptDesigner)workflowView.RootDesigner;
			return (ToadAutomationScript)tmpady.Activity;
		}

		/// <summary>
		/// Within each fault-handlers activity, the first SendEmailActivity under
		/// "ExceptionHandler" wins, but the outer loop does not stop, so a later fault-handlers
		/// activity overrides an earlier one; null when none is found.
		/// </summary>
		public SendEmailActivity GetExceptionEmailActivity()
		{
			SendEmailActivity emailActivity = null;
			foreach (Activity act in GetToadAutomationScript().Activities)
			{
				if (act is FaultHandlersActivity)
				{
					FaultHandlersActivity fhact = (FaultHandlersActivity)act;
					FaultHandlerActivity fhdler = (FaultHandlerActivity)fhact.GetActivityByName("ExceptionHandler");
					foreach (Activity handlerActivity in fhdler.Activities)
					{
						if (handlerActivity is SendEmailActivity)
						{
							emailActivity = (SendEmailActivity)handlerActivity;
							break;
						}
					}
				}
			}
			return emailActivity;
		}

		/// <summary>
		/// Needs a loaded view; the factor is passed straight to the view's Zoom property before an
		/// immediate repaint.
		/// </summary>
		public void Zoom(int zoomFactor)
		{
			workflowView.Zoom = zoomFactor;
			workflowView.Update();
		}

		#endregion

		#region DesignSurface
		/// <summary>
		/// Takes the script name from the path: C:\scripts\Nightly.tas gives "Nightly", which
		/// replaces ScriptName unless it is "Start"; the first default description activity then
		/// drives logging.
		/// </summary>
		private void SetLoggingValues(string xoml)
		{
			ToadAutomationScript parentTAS = GetToadAutomationScript();
			if (parentTAS == null)
				return;
			foreach (Activity act in GetToadAutomationScript().Activities)
			{
				if (act is DefaultDescriptionActivity)
				{
					DefaultDescriptionActivity dftDesAct = (DefaultDescriptionActivity)act;
					string fileName = Path.GetFileNameWithoutExtension(xoml);
					if (fileName != "Start" && fileName != dftDesAct.ScriptName)
						dftDesAct.ScriptName = fileName;
					SetLoggingValues(dftDesAct);
					break;
				}
			}
		}

		/// <summary>
		/// Copies the six logging settings into the static AutomationLogging, so they apply to all
		/// logging done afterwards.
		/// </summary>
		private void SetLoggingValues(DefaultDescriptionActivity dftDesAct)
		{
			AutomationLogging.LogType = dftDesAct.LogType;
			AutomationLogging.LogFileDir = dftDesAct.LogDir;
			AutomationLogging.LogLevel = dftDesAct.LoggingLevel;
			AutomationLogging.TruncateLog = dftDesAct.TruncateLog;
			AutomationLogging.LogName = dftDesAct.ScriptName;
			AutomationLogging.AttachLogFile = dftDesAct.AttachLogFile;
		}

		/// <summary>
		/// Used only for new scripts from the template: fills the default description activity from
		/// AutomationSettings and adds an "ExceptionEmail" activity to each fault handler when
		/// email on error is on. It expects the default description activity to exist whenever the
		/// email setting is on, because the email attachment path uses its ScriptName.
		/// </summary>
		private void AddDefaultErrorHandling(string xoml)
		{
			DefaultDescriptionActivity dftDesAct = null;

			ToadAutomationScript parentTAS = GetToadAutomationScript();
			foreach (Activity act in parentTAS.Activities)
			{
				if (act is DefaultDescriptionActivity)
				{
					dftDesAct = (DefaultDescriptionActivity)act; //instance of automation default settings activity was added while loading xoml file - see Loader OnBeginLoad

					//fill properties from AutomationSettings
					dftDesAct.LoggingLevel = AutomationSettings.Instance.LogLevel;
					dftDesAct.LogType = AutomationSettings.Instance.LogType;
					dftDesAct.LogDir = AutomationSettings.Instance.LogFileDir;
					dftDesAct.TruncateLog = AutomationSettings.Instance.TruncateLog;
					dftDesAct.ContinueOnError = AutomationSettings.Instance.ContinueOnError;
					dftDesAct.EmailOnError = AutomationSettings.Instance.SendEmailOnError;
					dftDesAct.ShowEmailOnErrorWarning = AutomationSettings.Instance.ShowEmailOnErrorWarning;

					dftDesAct.AttachLogFile = AutomationSettings.Instance.AttachLogFileToErrorEmail;
					dftDesAct.RelativePath = ToadFile.UseRelativePaths = AutomationSettings.Instance.UseRelativePaths;
					dftDesAct.EmbedSql = ToadFile.UseEmbeddedSql = AutomationSettings.Instance.UseEmbeddedSQL;
					dftDesAct.UseProjectManager = AutomationSettings.Instance.UseProjectManager;
					dftDesAct.ProductionEmailTo = AutomationSettings.Instance.ProdEmailto;
					dftDesAct.TestEmailTo = AutomationSettings.Instance.TestEmailto;
					dftDesAct.TestRootPathValue = AutomationSettings.Instance.TestRootPath;
					dftDesAct.ProdRootPathValue = AutomationSettings.Instance.ProdRootPath;

					dftDesAct.To = AutomationSettings.Instance.DefaultTo;
					dftDesAct.From = AutomationSettings.Instance.DefaultFrom;
					dftDesAct.SmtpServer = AutomationSettings.Instance.SmtpServer;
					dftDesAct.SmtpPort = AutomationSettings.Instance.SmtpPort;
					dftDesAct.Authentication.AuthenticationMethod = AutomationSettings.Instance.AuthenticationMethod;
					dftDesAct.Authentication.UserName = AutomationSettings.Instance.UserName;
					dftDesAct.Authentication.Password = AutomationSettings.Instance.Password;

					// The script's log file is attached once; a copy of the Script_1.log entry is
					// removed unless the script is still named Script_1.
					if (AutomationSettings.Instance.AttachLogFileToErrorEmail && AutomationSettings.Instance.SendEmailOnError)
					{
						string logFileToAttach = Path.Combine(AutomationSettings.Instance.LogFileDir, dftDesAct.ScriptName + ".log");
						FileDescription attachment = new FileDescription(logFileToAttach);
						if (!dftDesAct.Attachments.Contains(attachment))
						{
							dftDesAct.Attachments.Add(attachment);
						}
						logFileToAttach = Path.Combine(AutomationSettings.Instance.LogFileDir, "Script_1.log");   //temporary file when new xoml file has been loaded
						FileDescription attachmentTmp = new FileDescription(logFileToAttach);
						if (!dftDesAct.ScriptName.Equals("Script_1"))                       //don't attach when loading file
						{
							if (dftDesAct.Attachments.Contains(attachmentTmp))
								dftDesAct.Attachments.Remove(attachmentTmp);
						}
					}

					break;
				}
			}

			//add default error handling
			foreach (Activity act in parentTAS.Activities)
			{
				// Adds a new email activity for each fault-handlers activity; its subject is the
				// default text that UpdateDefaultErrorHandling later expands with the script name.
				if (act is System.Workflow.ComponentModel.FaultHandlersActivity)
				{
					FaultHandlersActivity fhact = (FaultHandlersActivity)act;
					FaultHandlerActivity fhdler = (FaultHandlerActivity)fhact.GetActivityByName("ExceptionHandler");
					if (AutomationSettings.Instance.SendEmailOnError)
					{
						SendEmailActivity eMactivity = new SendEmailActivity();
						eMactivity.Name = "ExceptionEmail";
						eMactivity.To = AutomationSettings.Instance.DefaultTo;
						eMactivity.From = AutomationSettings.Instance.DefaultFrom;
						eMactivity.SmtpPort = AutomationSettings.Instance.SmtpPort;
						eMactivity.SmtpServer = AutomationSettings.Instance.SmtpServer;
						eMactivity.Authentication.AuthenticationMethod = AutomationSettings.Instance.AuthenticationMethod;
						eMactivity.Authentication.IsNewInstance = false;
						eMactivity.Authentication.UserName = AutomationSettings.Instance.UserName;
						eMactivity.Authentication.Password = AutomationSettings.Instance.Password;
						eMactivity.Subject = "Automation Script Error";
						eMactivity.Body = "There has been an error when executing an automation script.";

						eMactivity.Attachments.Clear();
						if (AutomationSettings.Instance.AttachLogFileToErrorEmail)
						{
							string logFileToAttach = Path.Combine(AutomationSettings.Instance.LogFileDir, dftDesAct.ScriptName + ".log");
							FileDescription attachment = new FileDescription(logFileToAttach);
							eMactivity.Attachments.Add(attachment);
						}

						fhdler.Activities.Add(eMactivity);
					}
				}
			}
		}
		/// <summary>
		/// Empty string when no default description activity exists.
		/// </summary>
		private string GetScriptName()
		{
			string scriptName = String.Empty;

			DefaultDescriptionActivity tmpDftDesAct = GetDefaultDescriptionActivity();
			if (tmpDftDesAct != null)
				scriptName = tmpDftDesAct.ScriptName;

			return scriptName;
		}

		/// <summary>
		/// After renaming, UpdateDefaultErrorHandling runs so the error email subject and log
		/// attachment follow the new name.
		/// </summary>
		private void SetScriptName(string name)
		{
			DefaultDescriptionActivity tmpDftDesAct = GetDefaultDescriptionActivity();

			if (tmpDftDesAct != null)
				tmpDftDesAct.ScriptName = name;

			UpdateDefaultErrorHandling();
		}

		/// <summary>
		/// Order matters: change handlers are detached first, the host's object graph is torn down,
		/// then selection handlers, and the view is disposed last, because every GetService call
		/// here goes through workflowView.
		/// </summary>
		private void UnloadWorkflow()
		{
			if (changeService != null)
			{
				changeService.ComponentAdding -= changeService_ComponentAdding;
				changeService.ComponentAdded -= changeService_ComponentAdded;
				changeService.ComponentChanged -= changeService_ComponentChanged;
				changeService.ComponentRemoved -= changeService_ComponentRemoved;
				changeService.ComponentRename -= changeService_ComponentRename;
				changeService = null;
			}
			// The object graph is destroyed only when the host's container still holds components.
			if (GetService(typeof(IDesignerHost)) is IDesignerHost idh)
				if (idh.Container.Components.Count > 0)
				{
					Activity rootActivity = idh.RootComponent as Activity;
					WorkflowLoader.DestroyObjectGraphFromDesignerHost(idh, rootActivity);
				}
			if (GetService(typeof(ISelectionService)) is ISelectionService selectionService)
			{
				selectionService.SelectionChanged -= new EventHandler(OnSelectionChanged);
				selectionService.SelectionChanging -= new EventHandler(OnSelectionChanging);
			}


			// Disposing the surface and clearing both fields leaves GetService returning null
			// until the next load.
			if (_designSurface != null)
			{
				_designSurface.Dispose();
				_designSurface = null;
			}

			if (workflowView != null)
			{
				this.Controls.Remove(workflowView);
				workflowView.Dispose();
				workflowView = null;
			}
		}

		/// <summary>
		/// Also serves as the snippet manager, and points the toolbox back at this control for
		/// services; it must be set before any load, because the loaders are built from both
		/// fields.
		/// </summary>
		public Toolbox Toolbox
		{
			get { return toolbox; }
			set
			{
				toolbox = value;
				snippetManager = toolbox;
				toolbox.ServiceProvider = this;
			}
		}

		/// <summary>
		/// Takes the control's background colour and a fixed 9-point font; OnSelectionChanged
		/// writes to it, so it must be set before any selection occurs.
		/// </summary>
		public PropertyGridControl PropertyGrid
		{
			get { return propertyGrid; }
			set
			{
				propertyGrid = value;
				propertyGrid.BackColor = this.BackColor;
				try
				{
					propertyGrid.Font = new Font("Microsoft Sans Serif", 9.0f);
				}
				catch
				{
					propertyGrid.Font = new Font("Microsoft Sans Serif", 9.0f);
				}
			}
		}
		public string ScriptName
		{
			get { return GetScriptName(); }
			set { SetScriptName(value); }
		}

		/// <summary>
		/// Loader of the current surface; null until the first successful LoadWorkflow.
		/// </summary>
		[Browsable(false)]
		public WorkflowLoader Loader
		{
			get { return _loader; }
		}

		public WorkflowView View
		{
			get { return workflowView; }
		}


		/// <summary>
		/// Set by the caller to the selection present before a toolbox drop; read by AddActivity
		/// and AddDatabaseActivity.
		/// </summary>
		public ArrayList PriorSelectedActs
		{
			get { return previousSelectedObjects; }
			set { previousSelectedObjects = value; }
		}
		/// <summary>
		/// Handles the components selected when the change begins: composites get their default
		/// branches and are sited with all descendants, unsited children of a connection are added
		/// to the root container, and AddActivity then places a flagged toolbox drop.
		/// </summary>
		public void OnSelectionChanging(object sender, EventArgs args)
		{

			if (GetService(typeof(IDesignerHost)) is IDesignerHost designerHost)
				if (GetService(typeof(ISelectionService)) is ISelectionService selectionService)
				{
					ArrayList selectedObjects = new ArrayList(selectionService.GetSelectedComponents());
					foreach (Object component in selectedObjects)
					{
						if (IsComposite(component))
						{
							AddSequenceActivitiesToCompositeActivity(component as CompositeActivity);
							AssignSite((CompositeActivity)component, designerHost);
						}
						if (component is DatabaseConnectionActivity)
						{
							DatabaseConnectionActivity con = (component as DatabaseConnectionActivity);
							foreach (Activity act in con.Activities)
								if (act.Site == null)
									designerHost.RootComponent.Site.Container.Add(act);
						}

						AddActivity(component as Activity);
					}
				}
		}

		/// <summary>
		/// An empty composite gets branches by invoking the designer verb "&amp;Add Branch" (or the
		/// one with that command id) through the menu service. Every composite except the while,
		/// dataset-loop and loop-connections containers has it invoked twice, giving two children;
		/// those three get one.
		/// </summary>
		private void AddSequenceActivitiesToCompositeActivity(CompositeActivity compositeActivity)
		{
			if (compositeActivity.Activities.Count == 0)
			{
				//make sure that composite activities have at least one sequenceActivity child activity
				IMenuCommandService menuService = (IMenuCommandService)GetService(typeof(IMenuCommandService));
				foreach (DesignerVerb verb in menuService.Verbs)
				{
					MenuCommand targetCommand = null;
					if (verb.Text == "&Add Branch" || verb.CommandID.ID == 8196)
					{
						targetCommand = verb;
					}

					if (targetCommand != null)
						targetCommand.Invoke();

					if (targetCommand != null && !(compositeActivity is VariableWhileActivity || compositeActivity is VariableLoopDatasetActivity || compositeActivity is LoopConnectionsActivity))
						targetCommand.Invoke(); // DB activity containers get two activities added because invoking Add Branch already adds a child activity
				}
			}
		}

		/// <summary>
		/// Used to ensure all newly created activities are added to the Automation.Root.Site,
		/// This is required to ensure any additional activities added subsequently will also 
		/// be added to the Automation.Root.Site, which is important  for the activity name
		/// validation to work as expected.
		/// </summary>
		/// <param name="activity"></param>
		/// <param name="designerHost"></param>
		private void AssignSite(Activity activity, IDesignerHost designerHost)
		{
			// Recurses into every descendant, so a composite dropped with nested branches has all
			// of them sited.
			if (activity.Site == null)
			{
				designerHost.RootComponent.Site.Container.Add(activity);
			}

			if (activity is CompositeActivity compositeActivity)
				foreach (Activity childActivity in compositeActivity.Activities)
					AssignSite(childActivity, designerHost);
		}

		/// <summary>
		/// Generate name for the activity that has just been added to the workflow.
		/// </summary>
		/// <param name="newActivity"></param>
		/// <param name="addToScript"></param>
		private void GenerateUniqueNameAndAddActivity(Activity newActivity, bool addToScript)
		{
			// Names are made unique against the whole root script before the activity is added, so
			// the root site's container receives a non-clashing name; addToScript appends it to
			// the root's own children.
			ToadAutomationScript script = GetToadAutomationScript();

			IIdentifierCreationService identifierCreationService = (IIdentifierCreationService)GetService(typeof(IIdentifierCreationService));
			IDesignerHost designerHost = GetService(typeof(IDesignerHost)) as IDesignerHost;
			
			List<Activity> newlist = new List<Activity>();
			newlist.Add(newActivity);
			identifierCreationService.EnsureUniqueIdentifiers((CompositeActivity)script, newlist);

			if (addToScript)
			{
				script.Activities.Add(newActivity);
			}
			designerHost.RootComponent.Site.Container.Add(newActivity);
		}

		/// <summary>
		/// Places a database activity that is not directly inside a connection, trying in this
		/// order: the first sequence of a selected parallel inside a connection; a selected
		/// sequence under such a parallel; a new connection inside the selected composite or
		/// branch; the last existing connection; or a new connection at the end of the script.
		/// </summary>
		private void AddDatabaseActivity(Activity dbActivity)
		{
			bool connectionFound = false;
			bool selectedIsComposite = false;
			bool selectedIsBranch = false;
			bool isParallelActivityAsChildOfConnection = false;
			bool isParallelSeqActivityChildOfConnection = false;

			if (previousSelectedObjects != null && previousSelectedObjects.Count > 0)
			{
				selectedIsComposite = IsComposite(previousSelectedObjects[0]);
				selectedIsBranch = IsBranch(previousSelectedObjects[0]);
				isParallelActivityAsChildOfConnection = IsParallelActivityAsChildOfConnection(previousSelectedObjects[0]);
				isParallelSeqActivityChildOfConnection = IsParallelSeqActivityChildOfConnection(previousSelectedObjects[0]);
			}

			DatabaseConnectionActivity parentActConn = dbActivity.Parent as DatabaseConnectionActivity;
			// The activity is first removed from the root, so each of the placements below
			// attaches it exactly once.
			if (dbActivity is IDatabaseActivity && parentActConn == null)
			{
				ToadAutomationScript parentTAS = GetToadAutomationScript();
				parentTAS.RemoveActivity(dbActivity);

				if (isParallelActivityAsChildOfConnection)
				{
					ParallelActivity parPA = previousSelectedObjects[0] as ParallelActivity;
					if (parPA != null && parPA.Parent != null)
					{
						(dbActivity as IDatabaseActivity).Connection = parPA.Parent as DatabaseConnectionActivity;
						SequenceActivity seqSA = parPA.Activities[0] as SequenceActivity;
						seqSA.Activities.Add(dbActivity);
						return;
					}
				}

				//in case we've added activity having parallel activity parent with one sequence and the parallel's parent is DatabaseConnection activity
				if (isParallelSeqActivityChildOfConnection)
				{
					SequenceActivity seqPA = previousSelectedObjects[0] as SequenceActivity;
					if (seqPA != null && seqPA.Parent != null && seqPA.Parent.Parent != null)
					{
						(dbActivity as IDatabaseActivity).Connection = seqPA.Parent.Parent as DatabaseConnectionActivity;
						seqPA.Activities.Add(dbActivity);
						return;
					}
				}

				// A new connection wraps the activity and is named before it is placed: grouping
				// containers take it directly, other composites take it in their first sequence,
				// and branches take it as the sequence itself.
				if (selectedIsComposite || selectedIsBranch)
				{
					DatabaseConnectionActivity dbConnectionActivity = new DatabaseConnectionActivity();
					dbConnectionActivity.Activities.Add(dbActivity);

					GenerateUniqueNameAndAddActivity(dbConnectionActivity, false);

					if (selectedIsComposite)
					{
						CompositeActivity com = previousSelectedObjects[0] as CompositeActivity;
						if (com is GroupingActivity)
						{
							com.Activities.Add(dbConnectionActivity);
						}
						else
						{
							(com.Activities[0] as SequenceActivity).Activities.Add(dbConnectionActivity);
						}
					}
					if (selectedIsBranch)
					{
						SequenceActivity seqSA = previousSelectedObjects[0] as SequenceActivity;
						seqSA.Activities.Add(dbConnectionActivity);
					}
					return;
				}



				// Need to insert into a DatabaseConnectionActivity even if not directly 
				//under one

				// Iterate backwards finding the last database connection adding this activity if found
				foreach (Activity activity in new Iterators.IterReverse(parentTAS.Activities))
				{
					if (connectionFound)
						break;

					parentActConn = activity as DatabaseConnectionActivity;
					if (parentActConn != null)
					{
						connectionFound = true;
						parentActConn.Activities.Add(dbActivity);
						break;
					}

					// Besides top-level connections, connections inside the sequences of a
					// top-level composite are searched, only one level deep.
					CompositeActivity compAct = activity as CompositeActivity;
					if (compAct != null)
					{
						foreach (Activity subAct in compAct.Activities)
						{
							if (connectionFound)
								break;

							SequenceActivity seqAct = subAct as SequenceActivity;
							if (seqAct != null)
							{
								foreach (Activity seqActivity in seqAct.Activities)
								{
									DatabaseConnectionActivity subConnAct = seqActivity as DatabaseConnectionActivity;
									if (subConnAct != null)
									{
										connectionFound = true;
										subConnAct.Activities.Add(dbActivity);
										break;
									}
								}
							}
						}
					}
				}

				// Falls back to a new uniquely named connection appended to the root script.
				if (!connectionFound)
				{
					DatabaseConnectionActivity dbConnectionActivity = new DatabaseConnectionActivity();
					dbConnectionActivity.Activities.Add(dbActivity);

					GenerateUniqueNameAndAddActivity(dbConnectionActivity, true);
				}
			}
		}

		/// <summary>
		/// Only a flagged toolbox drop is handled. An activity that landed inside a branch, or that
		/// is itself a composite, stays where it is. Otherwise a non-database activity moves into
		/// the previously selected composite or branch, and a database activity is placed by
		/// AddDatabaseActivity.
		/// </summary>
		private void AddActivity(Activity droppedActivity)
		{
			bool selectedIsComposite = false;
			bool selectedIsBranch = false;

			// added this as an initial fix to the generation of empty sequenceActivities
			if (droppedActivity == null || !addedActivityFromToolBox)
			{
				addedActivityFromToolBox = false;
				return;
			}
			// Drops that already sit in a branch need no moving, and composites are left where
			// they were dropped.
			if (droppedActivity == null || IsBranch(droppedActivity.Parent) || IsComposite(droppedActivity))
			{
				addedActivityFromToolBox = false;
				return;
			}

			if (previousSelectedObjects != null && previousSelectedObjects.Count > 0)
			{
				selectedIsComposite = IsComposite(previousSelectedObjects[0]);
				selectedIsBranch = IsBranch(previousSelectedObjects[0]);
			}

			// When a composite or branch was selected before the drop, the activity is moved into
			// it. Grouping activities take children directly, and other composites take them in
			// their first sequence. Database activities are placed by AddDatabaseActivity below.
			if (droppedActivity != null && !(droppedActivity is ToadAutomationScript) && !(droppedActivity is IDatabaseActivity) && (selectedIsComposite || selectedIsBranch))
			{
				if (IsComposite(droppedActivity) || IsBranch(droppedActivity))
					return;
				// Removed from the root before being renamed and reparented, so it ends up with
				// only one parent.
				GetToadAutomationScript().RemoveActivity(droppedActivity);

				//the activity selected is composite and it can have only one sequence activity
				//make the new activity as sequence and add it to the Sequence activity of the Composite activity selected.
				if (selectedIsComposite || selectedIsBranch)
				{
					GenerateUniqueNameAndAddActivity(droppedActivity, false);
					if (selectedIsComposite)
					{
						CompositeActivity com = previousSelectedObjects[0] as CompositeActivity;
						if (com is GroupingActivity)
						{
							com.Activities.Add(droppedActivity);
						}
						else
						{
							(com.Activities[0] as SequenceActivity).Activities.Add(droppedActivity);
						}
					}
					if (selectedIsBranch)
					{
						SequenceActivity seqSA =
						 previousSelectedObjects[0] as SequenceActivity;
						seqSA.Activities.Add(droppedActivity);
					}
				}
			}


			// Need special handling for Database Activities to
			//ensure they are children of DatabaseConnectionActivity container
			if (droppedActivity != null && droppedActivity is IDatabaseActivity)
			{
				// Database activities always go through this path, whatever the previous
				// selection, so they end up in a connection container.
				AddDatabaseActivity(droppedActivity);
			}

			addedActivityFromToolBox = false;
		}

		/// <summary>
		/// Containers that hold branches; DatabaseConnectionActivity and plain sequences are not
		/// counted.
		/// </summary>
		private bool IsComposite(object obj)
		{
			if (obj == null)
				return false;
			return (obj is ParallelActivity ||
				   obj is System.Workflow.Activities.IfElseActivity ||
				   obj is VariableIfElseActivity ||
				   obj is VariableWhileActivity ||
				   obj is VariableLoopDatasetActivity ||
				   obj is GroupingActivity ||
				   obj is LoopConnectionsActivity);
		}

		/// <summary>
		/// The branch types that live inside the containers above.
		/// </summary>
		private bool IsBranch(object obj)
		{
			if (obj == null)
				return false;
			return (obj is VariableIfElseBranchActivity ||
					  obj is VariableLoopDatasetBranchActivity ||
					  obj is VariableWhileBranchActivity || 
					  obj is LoopConnectionsBranchActivity);
		}

		/// <summary>
		/// In case we've added activity having parallel activity parent within a DatabaseConnectionActivity
		/// </summary>
		/// <param name="obj">Activity which is checked if it's a parallel activity</param>
		/// <returns>
		/// true if obj is a parallel activity and its parent isn't null and its parent is a DatabaseConnectionActivity
		/// else return false
		/// </returns>
		private bool IsParallelActivityAsChildOfConnection(object obj)
		{
			// A parallel activity placed directly in a database connection.
			return (obj != null &&
					  obj is ParallelActivity &&
					  (obj as Activity).Parent != null &&
					  (obj as Activity).Parent is DatabaseConnectionActivity);
		}


		/// <summary>
		/// In case we've added seqirencial activity having parallel activity parent within a DatabaseConnectionActivity
		/// </summary>
		/// <param name="obj">Activity which is checked if it's a sequence activity</param>
		/// <returns>
		/// true if obj is a sequence activity child for parallel activity and the parallel activity has not null parent 
		/// and its parent is a DatabaseConnectionActivity else return false
		/// </returns>
		private bool IsParallelSeqActivityChildOfConnection(object obj)
		{
			// Matches an activity whose parent is a parallel activity that is itself directly
			// inside a database connection.
			return (obj != null &&
					  (obj as Activity).Parent is ParallelActivity &&
					  (obj as Activity).Parent.Parent != null &&
					  (obj as Activity).Parent.Parent is DatabaseConnectionActivity);
		}

		/// <summary>
		/// Current activityproperties are shown only for one selected activity
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void OnSelectionChanged(object sender, EventArgs e)
		{
			// The shown activity is the first parentless item in the selection, otherwise the last
			// item. Selecting only the root removes it from the list and clears the grid;
			// selecting A and B shows B.
			Activity activity = null;
			ArrayList selectedActivities = null;
			if (GetService(typeof(ISelectionService)) is ISelectionService selectionService)
			{
				selectedActivities = new ArrayList(selectionService.GetSelectedComponents());

				// Added to deal with strange duplication of the root activity in the selection list - the list should
				// only contain the automation objects
				Object objectToRemove = null;
				foreach (Object selActivity in selectedActivities)
				{
					activity = selActivity as Activity;
					if (activity != null && activity.Parent == null)
					{
						objectToRemove = selActivity;
						break;
					}
				}
				if (objectToRemove != null)
					selectedActivities.Remove(objectToRemove);

				if (activity is ToadAutomationScript)
				{
					propertyGrid.SelectedObject = null;
				}
				else
				{
					propertyGrid.SelectedObject = activity;
				}
				// Each remaining selected activity sets the enabled state of the grid and the
				// editor controls in turn, so with several selected, the last one decides.
				List<Control> currControls = AutomationForm.CurrentActivityControls();

				// Disable any controls on the CustomActivityEditor form that have the available structure.
				foreach (object selectedObject in selectedActivities)
				{
					if (selectedObject is Activity currentActivity)
					{
						propertyGrid.Enabled = currentActivity.Enabled;
						foreach (Control ctl in currControls)
							ctl.Enabled = currentActivity.Enabled;
					}
				}

				AutomationForm.FocusEntryControl();

				// The activity shown in the grid is passed as component, old value and new value,
				// the same form the Select...AndUserControl methods use.
				DesignerChangedDelegate handler = (DesignerChangedDelegate)Events[designerChangedEvent];
				if (handler != null && activity != null)
					handler(sender, new ComponentChangedEventArgs(activity, null, activity, activity));
			}
		}

		/// <summary>
		/// A component renamed from the name _activityonthemove_ gets its report-based attachments
		/// reviewed before listeners are told.
		/// </summary>
		void changeService_ComponentRename(object sender, ComponentRenameEventArgs e)
		{
			if (e.OldName.Equals("_activityonthemove_"))
			{
				ReviewListOfAttachments(e.Component as Activity);
			}

			DesignerChangedDelegate handler = (DesignerChangedDelegate)Events[designerChangedEvent];
			if (handler != null)
				handler(sender, e);
		}

		/// <summary>
		/// Entries that carry a Description are dropped when ToadFile.ReportIsDefined no longer
		/// confirms that report for this activity; entries with only a file name are kept. Lists
		/// are walked from the end, so RemoveAt does not skip items.
		/// </summary>
		void ReviewListOfAttachments(Activity activity)
		{
			if (activity != null)
			{
				PropertyInfo pInfo = activity.GetType().GetProperty("Attachments");
				if (pInfo != null)
				{
					var attachments = (List<FileDescription>)pInfo.GetValue(activity, null);
					for (int i = attachments.Count - 1; i >= 0; i--)
					{
						if (!string.IsNullOrEmpty(attachments[i].Description))
						{
							if (!ToadFile.ReportIsDefined(activity, attachments[i].Description))
								attachments.RemoveAt(i);
						}
					}
				}

				pInfo = activity.GetType().GetProperty("Files");
				if (pInfo != null)
				{
					var files = (List<FileDescription>)pInfo.GetValue(activity, null);
					for (int i = files.Count - 1; i >= 0; i--)
					{
						if (!string.IsNullOrEmpty(files[i].Description))
						{
							if (!ToadFile.ReportIsDefined(activity, files[i].Description))
								files.RemoveAt(i);
						}
					}
				}
			}
		}

		/// <summary>
		/// Attachment references to the removed activity's outputs are purged from all activities
		/// before listeners are told.
		/// </summary>
		void changeService_ComponentRemoved(object sender, ComponentEventArgs e)
		{
			CleanUpAttachmentsForRemovedOrDisabledActivity(e.Component as Activity);

			DesignerChangedDelegate handler = (DesignerChangedDelegate)Events[designerChangedEvent];
			if (handler != null)
				handler(sender, e);
		}

		/// <summary>
		/// For an Enabled change, the editor controls and grid follow the new value, and disabling
		/// purges references to the activity's outputs. Clearing any property from a non-empty
		/// value to null or "" removes the entries that name this activity with an empty file part.
		/// </summary>
		void changeService_ComponentChanged(object sender, ComponentChangedEventArgs e)
		{
			if (e.Member != null)
			{
				if (e.Member.Name.Equals("Enabled"))
				{
					if (e.NewValue != null)
					{
						bool enabled = (bool)e.NewValue;
						foreach (Control ctl in AutomationForm.CurrentActivityControls())
							ctl.Enabled = enabled;
						propertyGrid.Enabled = enabled;
						if (!enabled)
						{
							// remove attachments connected to the current activity
							CleanUpAttachmentsForRemovedOrDisabledActivity(e.Component as Activity);
						}
					}
				}
				if (e.NewValue == null || e.NewValue.Equals(string.Empty))
				{
					if (e.OldValue != null && !e.OldValue.Equals(string.Empty))
					{
						CleanUpAttachmentsForEmptyAttribute(e.Component as Activity);
					}
				}
			}
			DesignerChangedDelegate handler = (DesignerChangedDelegate)Events[designerChangedEvent];
			if (handler != null)
			{
				// The != here compares object references, so two separately boxed equal values
				// still count as different; the event is skipped only when both sides refer to the
				// same non-null object.
				if (e.NewValue == null && e.OldValue == null || e.NewValue != e.OldValue)
					handler(sender, e);
			}
		}

		/// <summary>
		/// For each item the activity publishes, entries with an equal Description are removed from
		/// the Attachments and Files of every activity in the script.
		/// </summary>
		void CleanUpAttachmentsForRemovedOrDisabledActivity(Activity act)
		{
			if (act is IAttachment attachments)
			{
				foreach (FileDescription file in attachments.Items)
				{
					foreach (Activity child in ToadFile.AllActivities(GetToadAutomationScript()))
					{
						PropertyInfo pInfo = child.GetType().GetProperty("Attachments");
						if (pInfo != null)
						{
							var attach = (List<FileDescription>)pInfo.GetValue(child, null);
							for (int i = attach.Count - 1; i >= 0; i--)
							{
								if (file.Description.Equals(attach[i].Description))
								{
									attach.RemoveAt(i);
								}
							}
						}

						pInfo = child.GetType().GetProperty("Files");
						if (pInfo != null)
						{
							var files = (List<FileDescription>)pInfo.GetValue(child, null);
							for (int i = files.Count - 1; i >= 0; i--)
							{
								if (file.Description.Equals(files[i].Description))
								{
									files.RemoveAt(i);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Matches descriptions left with no file part: "Export1: " trims to "Export1:", which
		/// equals the activity name followed by a colon. The removal repeats once per item, and
		/// does nothing when the activity publishes no items.
		/// </summary>
		void CleanUpAttachmentsForEmptyAttribute(Activity act)
		{
			if (act is IAttachment attachments)
			{
				foreach (FileDescription file in attachments.Items)
				{
					foreach (Activity child in ToadFile.AllActivities(GetToadAutomationScript()))
					{
						PropertyInfo pInfo = child.GetType().GetProperty("Attachments");
						if (pInfo != null)
						{
							var attach = (List<FileDescription>)pInfo.GetValue(child, null);
							for (int i = attach.Count - 1; i >= 0; i--)
							{
								if (attach[i].Description.Trim().Equals(act.Name + ":"))
								{
									attach.RemoveAt(i);
								}
							}
						}

						pInfo = child.GetType().GetProperty("Files");
						if (pInfo != null)
						{
							var files = (List<FileDescription>)pInfo.GetValue(child, null);
							for (int i = files.Count - 1; i >= 0; i--)
							{
								if (files[i].Description.Trim().Equals(act.Name + ":"))
								{
									files.RemoveAt(i);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adding an activity that implements IEmbedProjectFile is refused while SQL embedding is
		/// on: the user sees the message, then the exception stops the add.
		/// </summary>
		void changeService_ComponentAdding(object sender, ComponentEventArgs e)
		{
			// We should not allow the user to add activities with this property when SQL are being embedded in files.
			if (GetDefaultDescriptionActivity().EmbedSql && e.Component is IEmbedProjectFile)
			{
				Gui.Confirmations.ConfirmationForm.Show(Gui.Confirmations.ConfirmationButtons.OK, SystemIcons.Error, Global.ApplicationTitle, Global.GetString("You won't be able to specify an input file if 'Embed files into Automation script' is selected.\nPlease deselect 'Embed files into Automation script' first."));
				throw new ApplicationException("Cannot add activity");
			}
		}

		/// <summary>
		/// Passes every completed add on to DesignerChanged listeners.
		/// </summary>
		void changeService_ComponentAdded(object sender, ComponentEventArgs e)
		{
			DesignerChangedDelegate handler = (DesignerChangedDelegate)Events[designerChangedEvent];
			if (handler != null)
			{
				handler(sender, e);
			}
		}


		/// <summary>
		/// All service lookups in this class go through here, so they return null until a workflow
		/// is loaded and again after it is unloaded.
		/// </summary>
		public object GetService(Type serviceType)
		{
			if (workflowView == null)
				return null;
			return ((IServiceProvider)workflowView).GetService(serviceType);
		}

		/// <summary>
		/// Part of the ISite contract: the site's component is this control.
		/// </summary>
		public IComponent Component
		{
			get { return this; }
		}

		/// <summary>
		/// Reports design mode unconditionally, as the designer services expect.
		/// </summary>
		public bool DesignMode
		{
			get { return true; }
		}

		private void Designer_Click(object sender, System.EventArgs e)
		{
			bool doIt = true;

			if (e == null && doIt)
				doIt = false;
		}

		private void Designer_DragEnter(object sender, DragEventArgs e)
		{
			// Only a nav bar item link being dragged is accepted, as a copy; any other data gets
			// no drop effect.
			NavBarItemLink link = e.Data.GetData(typeof(NavBarItemLink)) as NavBarItemLink;
			e.Effect = link != null ? DragDropEffects.Copy : DragDropEffects.None;
		}

		private void Designer_GiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			// Turns off the default drag cursors, so other code is expected to set the cursor
			// during a drag.
			e.UseDefaultCursors = false;
		}

		/// <summary>
		/// Set by the drag source before the drop-driven selection change, so AddActivity treats
		/// that change as a toolbox drop.
		/// </summary>
		public bool AddedActivityFromToolBox
		{
			get { return addedActivityFromToolBox; }
			set { addedActivityFromToolBox = value; }
		}


		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The workflow is unloaded first, so handlers are detached and the surface and view
			// are disposed before the generated components.
			if (disposing)
			{
				UnloadWorkflow();

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region ISite Members

		/// <summary>
		/// Container and Name of the site map onto the control's own container and name.
		/// </summary>
		IContainer ISite.Container
		{
			get { return this.Container; }
		}

		string ISite.Name
		{
			get
			{
				return this.Name;
			}
			set
			{
				this.Name = value;
			}
		}

		#endregion

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Designer));
			this.SuspendLayout();
			// 
			// Designer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.Name = "Designer";
			this.Size = new System.Drawing.Size(591, 461);
			this.Click += new System.EventHandler(this.Designer_Click);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Designer_DragEnter);
			this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.Designer_GiveFeedback);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
