/*
 * Opens, test-runs, schedules and publishes automation scripts for the form. A script document is
 * an XML-serialized wrapper around workflow markup. That markup is written to a temporary .xoml
 * file, loaded into the designer (or run directly in batch mode) and then deleted. Publishing
 * saves and validates the script, collects its connections and, for scripts without a server
 * location, switches FileName to a timestamped copy. CleanUpAfterPublish deletes that copy and
 * reopens the original; it runs on every failure after the switch and from the completion handler.
 * The static helpers act on whichever document is active in the main window.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Data;
using System.Drawing;

using System.Reflection;

using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;

using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Runtime.Tracking;

using Quest.Toad.Workflow.Activities.Database;
using Quest.Toad.Workflow.UI;
using Quest.Toad.Workflow.UI.Designers;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Gui;
using Quest.Toad.Docking;
using Quest.Toad.ScriptResults;
using Quest.Toad.Workflow;
using Quest.Toad.Workflow.UI.Designers.VS2005;
using System.ComponentModel;
using System.Drawing.Printing;
using Quest.Toad.Workflow.UI.Designers.Accessibility;
using System.Collections.Generic;
using Quest.Toad.Util;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Exceptions;
using Quest.Toad.Workflow.Activities;
using Quest.Toad.SupportBundle;
using Quest.Toad.Properties;
using Quest.Toad.Analyst;
using Quest.Toad.Workflow.Activities.FileSystem;
using Quest.Toad.Trl;
using Quest.Toad.Workflow.Activities.SharePoint;
using Quest.Toad.ActionManagement;
using Quest.Toad.Gui.Dialogs;
using DevExpress.XtraTab;
using Quest.Toad.Automation.Document;
using Quest.Toad.ConnectionManager.MRU;
using System.Globalization;
using Quest.Toad.Model.Plugin;
using Quest.Toad.PublishedToad;
using Quest.Toad.CloudDB.Project;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.Licensing;
using Quest.Toad.Licensing.Validation.EditionInformationThings.CloudProvider;
using Quest.Toad.FTP;
using Quest.Toad.SharePoint;
using Quest.Toad.Gui.Controls;
using System.Linq;

namespace Quest.Toad.Automation
{
  	public partial class AutomationForm : ActionDocument, IEditControlExecute, Quest.Toad.Analyst.IAnalystContext, Quest.Toad.Notification.IFocusEventSink
  	{
		//tR125659: Don' leave secure files around after deserialization/deobfuscation.
		public override void DoFileOpen(string file)
		{
			DebugLogging.Debug("AutomationForm.DoFileOpen: ", " enter");
			// Interactive opening is refused silently when password saving is off; batch runs
			// still go ahead.
			if (!Global.AllowSavingPasswords && !Global.BatchMode)
			{
				return;
			}

			// loading is set before the change check and is cleared only after the temporary
			// markup has been loaded or run further down.
			loading = true;

			// A false result from CheckForChanges stops the open and leaves the current document
			// as it is.
			if (!CheckForChanges())
				return;

			if (!File.Exists(file))
			{
				DebugLogging.Debug("AutomationForm.DoFileOpen: ", " {0} does not exist", file);
				string message = Global.GetString("File not found: {0}", file);
				if (!Global.BatchMode) ConfirmationForm.Show(this, ConfirmationButtons.OK, System.Drawing.SystemIcons.Error, Global.ApplicationTitle, message);
				DebugLogging.Debug("AutomationForm.DoFileOpen: ", " leaving");

				return;
			}
			DebugLogging.Debug("AutomationForm.DoFileOpen: ", " {0} exists", file);

			// are we opening a script path from HD - then we should set current script path!
			ToadFile.CurrentScriptPath = Path.GetDirectoryName(file);
			// The process working directory follows the script's folder, so relative paths resolve
			// from there.
			System.IO.Directory.SetCurrentDirectory(ToadFile.CurrentScriptPath);

			XmlSerializer s = new XmlSerializer(typeof(ScriptDocument));

			string xomlFileName;
			// The Deserialize method returns the Script XML data to be used in the XOML filename generation
			using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
			{
				// A malformed document makes Deserialize throw, which leaves this method before
				// any .xoml file is written.
				ScriptDocument scriptDocument = (ScriptDocument)s.Deserialize(stream);

				// ConnectionTrl is read through reflection; when the type has no such property,
				// connectionTrl keeps whatever value it had before.
				PropertyInfo xmlAssignInfo = scriptDocument.GetType().GetProperty("ConnectionTrl");
				if (xmlAssignInfo != null)
				{
					connectionTrl = (string)xmlAssignInfo.GetValue(scriptDocument, null);
				}

				string name = scriptDocument.Xoml.Name;

				// A stored name of Daily.xoml becomes Daily_<date>_<time to the millisecond>.xoml,
				// so the temporary file does not overwrite a .xoml that already sits beside the
				// script.
				name = System.IO.Path.GetFileNameWithoutExtension(name) + DateTime.Now.ToString("_yyyy-MM-dd_HH-mm-ss-fff") + System.IO.Path.GetExtension(scriptDocument.Xoml.Name);

				// The temporary file goes into the folder of the opened script, not a folder taken
				// from the stored markup name.
				xomlFileName = Path.Combine(System.IO.Path.GetDirectoryName(file), name);

				// Create the XOML file using the data from the ScriptDocument, overwriting it if it exists already
				using (StreamWriter writer = new StreamWriter(xomlFileName))
				{
					writer.Write(scriptDocument.Xoml.Source);
					writer.Flush();
				}
			}


			DebugLogging.Debug("AutomationForm.DoFileOpen: ", " before File.Exists(xomlFileName)");
			// Load in the newly created XOML file

			if (File.Exists(xomlFileName))
			{
				DebugLogging.Debug("AutomationForm.DoFileOpen: ", " {0} exists", xomlFileName);
				// In batch mode the workflow runs straight from the temporary file, and the
				// designer, FileName and IsModified are left untouched.
				bool batch = Global.BatchMode;
				if (batch)
				{

					DebugLogging.Debug("AutomationForm.DoFileOpen: ", "before RunInBatchMode(xomlFileName);");
					RunInBatchMode(xomlFileName);
					DebugLogging.Debug("AutomationForm.DoFileOpen: ", "after RunInBatchMode(xomlFileName);");
				}
				else
				{
					uiDesigner.LoadWorkflow(xomlFileName);

					FileName = file;
					// IsModified takes the loader's UpdateVersion flag, and CheckScriptVersion
					// below reads IsModified to decide whether to show the upgrade dialog.
					IsModified = uiDesigner.Loader.UpdateVersion;
				}

				// The temporary markup is deleted as soon as it has been loaded or run, before the
				// version check that may close the form.
				File.Delete(xomlFileName);
				CheckScriptVersion(file);


				loading = false;

				if (tabControl1.TabPages.Count > 0)
				{
					tabControl1.SelectedTabPage = tabProperties;
				}

				// LastWriteTime records the script file's timestamp as it was when loading
				// finished.
				LastWriteTime = File.GetLastWriteTime(file);

			}
			DebugLogging.Debug("AutomationForm.DoFileOpen: ", " leaving");

		}

		private void CheckScriptVersion(string file)
		{
			#region Script checking/Upgrading to version 3.3
			// The dialog appears only for an interactive, modified document whose loader did not
			// ask for a silent update. Answering No clears IsModified and closes the form. Any
			// other answer copies the unchanged script file into the backup folder first.
			if (IsModified && !uiDesigner.Loader.SilentVersionUpdateNeeded && !Global.BatchMode)
			{
				// backup folder
				Directory.CreateDirectory(AutomationSettings.Instance.BakFileDir);
				if (Quest.Toad.Gui.Dialogs.AutomationUpgradeDialog.ShowToadDialog(AutomationSettings.Instance.BakFileDir) == DialogResult.No)
				{
					IsModified = false;
					Close();
					return;
				}

				// The backup keeps only the file name and overwrites an existing backup, so
				// scripts with the same name from different folders share one backup file.
				string backUpFile = AutomationSettings.Instance.BakFileDir + @"\" + Path.GetFileName(file);
				File.Copy(file, backUpFile, true);
			}
			#endregion
		}

		public override PrintDocument GetPrintDocument()
		{
			return uiDesigner.View.PrintDocument;
		}

        /// <summary>
        /// Acts only when the active document is an automation form; otherwise get returns false
        /// and set does nothing.
        /// </summary>
        public static bool FileIsModified
        {
			get
			{
				var form = Global.MainForm.ActiveDocument as AutomationForm;
				return form != null && form.IsModified;
			}
			set
			{
				var form = Global.MainForm.ActiveDocument as AutomationForm;

				if (form != null)
				{
					form.IsModified = value;
				}
			}
		}

        public static void UpdateDefaultExceptionEmail()
        {
            // Does nothing unless the active document is an automation form.
            var form = Global.MainForm.ActiveDocument as AutomationForm;
            if (form != null)
            {
                form.uiDesigner.UpdateDefaultErrorHandling();
            }
        }

        public override void DoPageSetup()
        {
            WorkflowPageSetupDialog pageSetupDlg = new WorkflowPageSetupDialog(uiDesigner.View);
            // The view is laid out again only when the dialog is confirmed.
            if (pageSetupDlg.ShowDialog() == DialogResult.OK)
            {
                uiDesigner.View.PerformLayout();
            }
        }

        internal void Save()
        {
            string fileName = string.Empty;
            // Only an unnamed document is prompted for and saved here, starting in the project
            // manager folder. A document that already has a name is not saved again; it is only
            // added to the project manager.
            if (FileName == null || FileName.Length < 1)
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Title = Global.GetString("Enter name of file to be added to Project Manager");
                dialog.InitialDirectory = Quest.Toad.Settings.AnalystSettings.Instance.ProjectManagerDirectory;
                dialog.Filter = FileAssociations.DialogFilterForClass(GetType().FullName);
                // When no filter is registered for this form's type, the form's own save filter is
                // used.
                if (dialog.Filter == null || dialog.Filter.Length == 0)
                {
                    dialog.Filter = FilterForSave;
                }

                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    fileName = dialog.FileName;
                }

                if (!string.IsNullOrEmpty(fileName))
                    DoFileSave(fileName);
            }

            // Checked after the prompt, so an unnamed document whose prompt was cancelled is not
            // added.
            if (!string.IsNullOrEmpty(FileName))
                ProjectManager.ProjectManagerControl.Add(FileName, "Automation Scripts");
        }

        internal void Test()
        {
            // The script must be saved first, because the log name and the .xoml path are both
            // taken from the saved file's name.
            if (!SaveDocument())
            {
                return;
            }

            AutomationLogging.LogName = System.IO.Path.GetFileNameWithoutExtension(FileName);
            // With the output panel enabled, earlier output is cleared and the logging tab is
            // brought forward before the run; DoEvents lets the panel repaint.
            if (AutomationSettings.Instance.ShowOutputPanel)
            {
                OutputStorageHandler.DefaultInstance.Clear();
                messages.Clear();
                messages.SetOutputCategory("Automation Logging");
                messages.ScrollAfterEachRow = true;
                this.tabControl1.SelectedTabPage = this.tabLogging;
                AutomationLogging.LogMessage(messages.Storage, 0x1ee, "Starting Automation Script");
                Application.DoEvents();
            }

            // The designer's current workflow is saved beside the script under the same base name;
            // Nightly.tas gives Nightly.xoml in the same folder. The finally block deletes it
            // whether or not the run throws.
            string xomlFileName = Path.Combine(Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName) + ".xoml");
            
            ToadFile.CurrentScriptPath = Path.GetDirectoryName(FileName);
            System.IO.Directory.SetCurrentDirectory(ToadFile.CurrentScriptPath);
            try
            {
                uiDesigner.Loader.Save(xomlFileName);

                running = true;
                engine.Run(xomlFileName, new WorkflowService[] { new ToadWorkflowService(messages.Storage) });
                Application.DoEvents();
            }
            finally
            {
                if (System.IO.File.Exists(xomlFileName))
                {
                    System.IO.File.Delete(xomlFileName);
                }
            	
            }
        }

        internal void Schedule()
        {
            if (!SaveDocument())
            {
                return;
            }

			// Invoking the scheduling action is expected to make its own document active. Only
			// when that document offers ISchedulingService is a task created, named after the
			// script's base name.
			var action = ActionManager.GetActionByName("JobManagementPlugin.ScheduleWindowsTask");
            if (action != null)
            {
                action.Invoker.Invoke();

				var schedulingService = Global.MainForm.ActiveDocument as ISchedulingService;
	            if (schedulingService != null)
	            {
			        schedulingService.EnablePlatforms(EnabledPlatforms);

			        string command = Path.Combine(Global.ApplicationDirectory, Quest.Common.CommonConstants.AppFileNameWExtention);
			        // The script path is quoted so that a path containing spaces stays one
			        // argument to the batch run.
			        string arguments = string.Format("-batch=true \"{0}\"", FileName);

			        IWindowsTask result = schedulingService.CreateTask(System.IO.Path.GetFileNameWithoutExtension(FileName), command, arguments, Global.ApplicationDirectory);
			        if (result != null)
			        {
			            // The script is listed under Scheduled Tasks only when a task object comes
			            // back.
			            ProjectManager.ProjectManagerControl.Add(FileName, "Scheduled Tasks");
			        }

	            }
            }
        }

        public static bool OpenedFromServer
        {
            get
            {
                // True when the active automation form holds a server location string;
                // OpenFromServer sets one only when editing.
                var form = Global.MainForm.ActiveDocument as AutomationForm;
                return form != null && !string.IsNullOrEmpty(form.connectionTrl);
            }
        }

        public static void PublishAutomationScriptIdleDelegate(DevExpress.XtraBars.BarItem item)
        {
            // Only items with a UI action entry are touched; their caption switches to Republish
            // for scripts opened from the server, and they are always enabled.
            UIActionEntry action = UIActionEntry.GetUIActionEntry(item);

            if (action != null)
            {
                if (OpenedFromServer)
                {
                    item.Caption = "Republish";
                    item.Hint = "Publish edited automation script back on Toad Intelligence Central";
                }
                else
                {
                    item.Caption = "Publish";
                	item.Hint = "Publish automation script on Toad Intelligence Central";
                }
                item.Enabled = true;
            }
        }

        public static void PublishAutomationScript()
        {
            AutomationForm form = Global.MainForm.ActiveDocument as AutomationForm;
			if (form != null)
			{
				// Both settings are captured before publishing and written back afterwards if
				// publishing changed them, so the user's values survive. Publish is marshalled
				// onto the form's thread when called from another thread.
				bool EmbededSql = AutomationSettings.Instance.UseEmbeddedSQL;
				bool RelativePath = AutomationSettings.Instance.UseRelativePaths;
				if (form.InvokeRequired)
				{
			    	form.Invoke(new SimpleDelegate(form.Publish));
			    }
			    else
			        form.Publish();

				if (EmbededSql != AutomationSettings.Instance.UseEmbeddedSQL)
				{
				    AutomationSettings.Instance.UseEmbeddedSQL = EmbededSql;
				}

				if (RelativePath != AutomationSettings.Instance.UseRelativePaths)
				{
				    AutomationSettings.Instance.UseRelativePaths = RelativePath;
				}
			}
        }

        public static void DoOpenFromServer(MemoryStream script, ITrl trl, List<ConnectMediator> mediators, bool editing = true)
        {
        	// Without password saving, interactive sessions get an error message and no form is
        	// created.
        	if (!Global.AllowSavingPasswords && !Global.BatchMode)
        	{
        		ConfirmationForm.Show(Confirmations.ScriptCannotBeOpen, SystemIcons.Error, Global.GetString("Automation is disabled"), ERROR_AUTOMATION_DISABLED);
				return;
        	}

            // The new form is added and made active before it is filled, so the static helpers
            // that look up the active document find it.
            AutomationForm form = new AutomationForm();
            Global.MainForm.Documents.Add(form);

            Global.MainForm.ActiveDocument = form;

            if (form.InvokeRequired)
			{
				form.Invoke(new DelegateOpenFromServer(form.OpenFromServer) , new object[] {script, trl, mediators, editing});
			}
			else
				form.OpenFromServer(script, trl, mediators, editing);

		}

		public void OpenFromServer(MemoryStream script, ITrl trl, List<ConnectMediator> mediators, bool editing = true)
        {
            try
            {
                // The script name is the last backslash-separated part of the location's database
                // object, or the display name when the location is a cloud script location.
                var trans = trl.Parser.DatabaseObject.Split( '\\' );

                var scriptName = trans[trans.Length - 1];

                //tR129030
                CloudAutomationScriptTrl cloudTrl = trl as CloudAutomationScriptTrl;
                if(cloudTrl != null)
                  scriptName = cloudTrl.DisplayName;

                //tR129257: Opens scripts as "xxx.tas.tas" and creates "xxx.xoml.tas"
                if(scriptName.EndsWith(".tas"))
                    scriptName = scriptName.Remove( scriptName.LastIndexOf(".tas"));

                // A trailing .tas is stripped above before it is added again, so a location ending
                // in Scripts\Daily.tas yields Daily and the file Daily.tas in the publishing
                // folder.
                FileName = Path.Combine(AutomationSettings.Instance.PublishingFileDir, scriptName + ".tas");

                string fileDir = AutomationSettings.Instance.PublishingFileDir + "\\" + scriptName;

                // Any existing folder with the script's name under the publishing folder is
                // deleted with its contents and created again empty.
                if (Directory.Exists(fileDir))
                    Directory.Delete(fileDir, true);

                Directory.CreateDirectory(fileDir);

                var serializer = new XmlSerializer(typeof(ScriptDocument));
                // Reading starts from the beginning of the stream whatever its current position.
                script.Seek(0, SeekOrigin.Begin);

                var scriptDocument = (ScriptDocument)serializer.Deserialize(script);
                // When editing, the server location string is stored on the document and in
                // connectionTrl. That makes OpenedFromServer true, and Publish then skips the
                // timestamped copy and passes the location to the publishing call. When not
                // editing, both are emptied.
                scriptDocument.ConnectionTrl = connectionTrl = editing ? trl.Parser.Trl : string.Empty;

				//tR129314: Xoml name and fileName don't match correctly when producing new xoml
				scriptDocument.Xoml.Name = scriptName;

				//tR125659: Don' leave secure files around after deserialization
				string xomlFileName = Path.ChangeExtension(FileName, ".xoml");
                // The .xoml shares the script's base name in the publishing folder and is deleted
                // once the designer has loaded it.
                using (StreamWriter writer = new StreamWriter(xomlFileName))
                {
                    writer.Write(scriptDocument.Xoml.Source);
                    writer.Flush();
                }

                // Load in the newly created XOML file
                if (File.Exists(xomlFileName))
                {
					//tR127904 error handling check box unavailable called nested in LoadWorkflow, so error comes after it is called
                    uiDesigner.LoadWorkflow(xomlFileName);
					uiDesigner.SetUpErrorHandlingAndLogging(scriptDocument.Xoml.Name);

					//tR125659: Don' leave secure files around after deserialization/deobfuscation.
               		serializer = new XmlSerializer(typeof(ScriptDocument));
               		// The document, now carrying the rewritten location and name, is written back
               		// over FileName as Unicode XML before the version check.
               		using (var fileSer = new XmlTextWriter(FileName, Encoding.Unicode))
               		{
               			serializer.Serialize(fileSer, scriptDocument);
               		}

                    AutomationLogging.LogName = System.IO.Path.GetFileNameWithoutExtension(FileName);

					IsModified = uiDesigner.Loader.UpdateVersion;

					File.Delete(xomlFileName);
					CheckScriptVersion(FileName);

					SaveScript(FileName);
                    
        			// This goes through the static property, which acts on the active document;
        			// when called through DoOpenFromServer, that is this form.
        			FileIsModified = false;


                    tabControl1.SelectedTabPage = tabProperties;
                }
            }
            finally
            {
                // The stream is disposed even when loading fails, so callers cannot use it
                // afterwards.
                script.Dispose();
            }

            // Connections are registered after the script has loaded. Non-FTP ones missing from
            // the connection hierarchy are gathered and added in one AddHosts call.
            if (mediators.Count > 0)
            {
                var setConnectionHostsList = new List<ConnectMediator>();

                foreach (ConnectMediator conn in mediators)
                {
                    var ftpMediator = conn as FTPMediator;
                    // Add FTP MRU entries silently...before the publish process because if configuration is taken care of here.
                    if (ftpMediator != null)
                    {
                        var data = FTPStorage.GetConnectionData(ftpMediator.Name);
                        
		                //add it in case when ftp config is not yet in DB
                        if (data == null)
                        {

                            XmlDocument doc = FTPStorage.FTPConnections();
                            XmlElement ftpConnection = doc.CreateElement("FTPConnection");
                            // The new element copies the mediator's ConnectionName and Save
                            // attributes and its inner XML. It is appended under the first child
                            // of the stored document's root, and the file is then saved.
                            XmlUtil.SetAttribute(ftpConnection, "ConnectionName", ftpMediator.XmlNode.Attributes.GetNamedItem("ConnectionName").Value);
                            XmlUtil.SetAttribute(ftpConnection, "Save", ftpMediator.XmlNode.Attributes.GetNamedItem("Save").Value);
                            ftpConnection.InnerXml = ftpMediator.XmlNode.InnerXml;
                            doc.DocumentElement.FirstChild.AppendChild(ftpConnection);
                            doc.Save(FTPStorage.path.FullName);
                        } 
                        // FTP mediators are never added to the connection hierarchy, whether or
                        // not their configuration was already stored.
                        continue;
                    }

                    if (Global.ConnHierarchy.Find(conn, false) == null)
                    {
                        setConnectionHostsList.Add(conn);
                    }
                }

                if (setConnectionHostsList.Count > 0)
                {
                    Global.ConnHierarchy.AddHosts(setConnectionHostsList);
                }

            }

        }

		public override void Publish()
        {

            if (Global.UnitTesting )
            {
                // Under unit testing, a modified or unnamed script only gets a name in the temp
                // folder and is not saved here.
                if (this.IsModified || string.IsNullOrEmpty(FileName))
                {
                    // Script was never opened from a file or script was modified.  Save the file locally in the temp directory
                    FileName = Path.GetTempPath() + uiDesigner.ScriptName;
                    
                }
           } else{
          
	            //tR125878: Need to save before publish, not after, to enable correct substitution purple colors during scheduled run.
	            if (this.IsModified || string.IsNullOrEmpty(FileName))
	            {
	                // An unnamed script must be given a file name first; cancelling the dialog
	                // ends publishing with nothing changed.
	                if (string.IsNullOrEmpty(FileName))
	                {
	                    // Script was never opened from a file.  Save the file
	                    saveFileDialog.FileName = uiDesigner.ScriptName;
	                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
	                    {
	                        FileName = saveFileDialog.FileName;
	                        uiDesigner.ScriptName = Path.GetFileNameWithoutExtension(FileName);
	                        uiDesigner.PropertyGrid.Refresh();
	                    }
	                    else
	                    {
	                        return;
	                    }
	                }
	                // Script has modifications
	                SaveScript(FileName);
	            }
           }

            // once again validate the script so, that we can compile it properly. If the script is not compiled properly
            // it will throw CodeDOM errors, so we will check first
            ValidationErrorCollection ValidationErrors = uiDesigner.ValidateAutomationScript();
            // This first validation failure happens before FileName is switched, so nothing needs
            // cleaning up; batch mode throws instead of showing a message.
            if (ValidationErrors.HasErrors)
            {
                String errors = Global.GetString("Script didn't pass validation. Please fix validation errors before publishing the script.");

                if (!Global.BatchMode)
                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error, Global.ApplicationTitle, errors, null, null, "", "");
                else
                {
                    ApplicationException ae = new ApplicationException(errors);
                    throw ae;
                }
                return;
            }


            ToadAutomationScript tas = uiDesigner.GetToadAutomationScript();
            DefaultDescriptionActivity defaultDescriptionActivity = BindVariableCheck.GetDefaultDescriptionActivity(tas);

			// Publishing needs the default description activity; a null result ends it silently.
			defaultDescriptionActivity = EnforceEmbedSQLAndRelativePath(defaultDescriptionActivity);
            if (defaultDescriptionActivity == null)
            {
                // we need the default Description activity to proceed with publishing to server
                return;
            }


            if (string.IsNullOrEmpty(connectionTrl))
            {

                // Only scripts without a server location get a timestamped copy. Daily.tas becomes
                // Daily@<14-digit timestamp>.tas, and republishing that name strips the old stamp
                // first so stamps do not pile up.
                string shortFName = Path.GetFileNameWithoutExtension(FileName);
                string ext = DateTime.Now.ToString("@yyyyMMddHHmmss");
                // find if script alread has @yyyyMMddHHmmss data(timestamp) 
                int atIdx = shortFName.IndexOf("@");
                // remove the existing @yyyyMMddHHmmss
                if (atIdx > 0)
                {
                    try
                    {
                        // checking if after @ we have yyyyMMddHHmmss format
                        // exception will be thrown if not
                        // trying to minimize the number spaved scripts (standalone, w/o opening files down the road) 
                        DateTime.ParseExact(shortFName.Substring(atIdx+1), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        shortFName = shortFName.Substring(0, atIdx);
                    }
                    catch(Exception e)
                    {
                        // Only the FormatException from a non-matching suffix is swallowed;
                        // anything else is rethrown.
                        if (!(e is FormatException))
                        {
                            throw;
                        }
                    }
                    
                }
                
                string tfile = Path.Combine(Path.GetDirectoryName(FileName), shortFName +  ext + Path.GetExtension(FileName));

                // A file already at the stamped name is deleted first.
                if (File.Exists(tfile))
                    File.Delete(tfile);

                // originalFileName is what CleanUpAfterPublish restores. It is set only on this
                // path, so cleanup does nothing for scripts opened from the server.
                originalFileName = FileName;
                FileName = tfile;
            }

            RefreshPropertyGrid(defaultDescriptionActivity);
            uiDesigner.SelectActivityAndUserControl(defaultDescriptionActivity);

            // FileName now names the stamped file, which SaveScriptBeforePublishing writes later.
            IsModified = false;
            uiDesigner.View.Refresh();

            Application.DoEvents();

            // once again validate the script so, that we can compile it properly. If the script is not compiled properly
            // it will throw CodeDOM errors, so we will check first
            ValidationErrors = uiDesigner.ValidateAutomationScript();
            
            // From here on every failure calls CleanUpAfterPublish before reporting, which undoes
            // the stamped name. The message gives the number of errors but shows only the last
            // one.
            if (ValidationErrors.HasErrors)
            {
                ValidationError lastErorr = ValidationErrors[ValidationErrors.Count - 1];
                String errors = Global.GetString("Script didn't pass validation. Please fix validation errors before publishing the script. \n\nValidation errors: {0}, Last error:\n{1}", ValidationErrors.Count, lastErorr.ErrorText);

                // clean up - for standalone scripts
                CleanUpAfterPublish();

                if (!Global.BatchMode)
                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error, Global.ApplicationTitle, errors, null, null, "", "");
                else
                {
                    ApplicationException ae = new ApplicationException(errors);
                    throw ae;
                }
                return;
            }


            try
            {
                List<string> remapList = null;
                // remapList collects connections that could not be matched; any entry aborts
                // publishing with one message line per issue.
                List<ConnectMediator> conns = ExtractConnections(tas, false, out remapList);
                if (remapList.Count > 0)
                {
                    var sb = new StringBuilder();
                    sb.AppendLine(Global.GetString("One or more connections were not recognized. Please fix the following connection issues before publishing the script:"));

                    // clean up - for standalone sciprts
                    CleanUpAfterPublish();

                    foreach (var item in remapList)
                    {
                        sb.AppendLine(item);
                    }

                    if (!Global.BatchMode)
                        ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error, Global.ApplicationTitle, sb.ToString(), null, null, "", "");
                    else
                    {
                        ApplicationException ae = new ApplicationException(sb.ToString());
                        throw ae;
                    }
                    return;
                }

            	Dictionary<string, List<string>> ineligibleConnections;
                conns = SqlCheck.CheckForIneligibleConnections(conns, out ineligibleConnections);

                // Ineligible connections are reported by SqlCheck itself, with no batch-mode
                // exception as on the other failure paths.
                if (ineligibleConnections.Count > 0)
                {
                    CleanUpAfterPublish();

                    SqlCheck.GenerateNotEligibleConnectionsMessage("automation script", ineligibleConnections);

                    return;
                }

				List<FtpActivity> ftpActivities = null;
				// FTP mediators are added after the eligibility check, so that check never sees
				// them.
				List<FTPMediator> list4Dep = ExtractFtpMediators(tas, out remapList, out ftpActivities);
				conns.AddRange(list4Dep);

				XmlDocument doc = new XmlDocument();
				bool containsSPExportActivity = false;

				//tR131584 - ExportWizardActivity is only proper for being search here. This logic makes it safe to save Automation!
            	foreach (Activity act in BindVariableCheck.GetAllScriptActivities(tas))
				{
					// Only export activities are inspected. A template holds either several
					// engines under ExportList or a single engine as its root. The first engine
					// without FileConfiguration or FileFormatType stops the scan of that template.
					ExportWizardActivity sd = act as ExportWizardActivity;
            		if (sd == null)
					{
            			continue;
					}
					doc.InnerXml = sd.ExportTemplateXml;
					XmlElement root = doc.DocumentElement;
					XmlNodeList nodes = root.SelectNodes("/ExportList/Quest.Toad.ImportExport.ExportEngine");

					if (nodes.Count == 0)
					{
						nodes = doc.SelectNodes("/Quest.Toad.ImportExport.ExportEngine");
					}

					foreach (XmlNode node in nodes)
					{
						XmlNode fileConfiguration = node.SelectSingleNode("FileConfiguration");
						if (fileConfiguration == null)
							break;

						XmlNode fileFormatType = fileConfiguration.Attributes.GetNamedItem("FileFormatType");
						if (fileFormatType == null)
							break;

						if (fileFormatType.Value.Equals("SharePointList"))
						{
							containsSPExportActivity = true;
							break;
						}
					} //foreach () { XmlNodeList nodes

					if (containsSPExportActivity)
					{
						break;
					}
				} //foreach () { Activity act

            	if (containsSPExportActivity)
				{
				    // One export using the SharePointList format is enough to add every server in
				    // SharePointServerList.Servers to the connections.
				    conns.AddRange(SharePointServerList.Servers);
				}

				
				//get the params (variables) for connectionTrl TAS
				IDataParameter[] parameters = Helpers.GetVariablesFromScript(tas, true);

				// Workaround for publishing when a variable is the default...Since the XOML is copied to local temp directory.  The relative path is not the same 
				// as the original script path.
				List<FileDescription> fileDescriptions = new List<FileDescription>();
				// Attachments are cloned so the originals stay untouched. One whose name ends in
				// <ScriptName>.log, ignoring case, is repointed; for Daily, Logs\Daily.log becomes
				// Automation\Daily.log.
				string fixedLogFileName = defaultDescriptionActivity.ScriptName + ".log";
				foreach (FileDescription fileDescription in defaultDescriptionActivity.Attachments)
				{
					FileDescription newFileDescription = (FileDescription)fileDescription.Clone();
					// We need to do a hack of the saved log file.  Looks to be because of the locations the running scripts use to store 
					// the log files from what is manual.
					// Actual Running Script location: [APP]\Services\JobService\Scripts\Automation
					// Manual Publish location: [APP]\Scripts\Automation
					if (newFileDescription.FileName.ToLower().EndsWith(fixedLogFileName.ToLower()))
					{
						newFileDescription.FileName = "Automation\\" + fixedLogFileName;
					}
					fileDescriptions.Add(newFileDescription);
				}
				// The values are set through the activity's property descriptors found by
				// TypeDescriptor, not by direct assignment.
				TypeDescriptor.GetProperties(defaultDescriptionActivity).Find("Attachments", false).SetValue(defaultDescriptionActivity, fileDescriptions);
				// We need to reset this to the publishing location 
				logFileDir = defaultDescriptionActivity.LogDir;
				// The original log folder is kept in logFileDir; CleanUpAfterPublish writes it
				// back into the settings.
				TypeDescriptor.GetProperties(defaultDescriptionActivity).Find("LogDir", false).SetValue(defaultDescriptionActivity, "Automation");
				try
				{
					foreach (FtpActivity ftpActivity in ftpActivities)
					{
						ftpActivity.PublishingScript = true;
					}
				}
				finally
				{
					foreach (FtpActivity ftpActivity in ftpActivities)
					{
						ftpActivity.PublishingScript = false;
					}
				}
				SaveScriptBeforePublishing(FileName);

				// The publishing wizard is reached by reflection in a separately loaded assembly.
				// Its static method takes the file, the connections, the location string, a
				// completion handler and the script variables.
				Assembly assembly = Global.AssemblyLoader.GetAssembly("ToadLocalDB.dll", true);
				Type ptype = assembly.GetType("Quest.Toad.CloudDB.Publishing.PublishingWizardAero");
				MethodInfo method = ptype.GetMethod("PublishAutomationScript", new Type[] { typeof(string), typeof(List<ConnectMediator>), typeof(string), typeof(EventHandler), typeof(IDataParameter[]) });
				// A false return runs cleanup at once. Otherwise CleanUpAfterPublish runs when the
				// wizard raises publishing_Done.
				if (!(bool)method.Invoke(null, new object[] { FileName, conns, connectionTrl, new EventHandler(publishing_Done), parameters }))
				{
					// TR 21592 (TO-206) CleanUp if Cancel is True
					CleanUpAfterPublish();
				}

			}
            catch (InformationException e)
            {
                // An InformationException is shown in interactive sessions and rethrown in batch
                // mode; other exceptions pass through unchanged.
                if (!Global.BatchMode)
                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error, Global.ApplicationTitle, e.Message, null, null, "", "");
                else
                    throw;
            }

        }

        private void CleanUpAfterPublish()
        {
            // We need to delete the temp file we saved that we are attempting to publish as to not step on the saved version
            // and clean up after ourselve
            if (string.IsNullOrEmpty(connectionTrl) && !string.IsNullOrEmpty(originalFileName))
            {
                System.IO.File.Delete(FileName);
                FileName = originalFileName;

                uiDesigner.SuspendLayout();

                AutomationSettings.Instance.LogFileDir = logFileDir;
                DoFileOpen(FileName);
                uiDesigner.ResumeLayout(true);
                ToadAutomationScript tas = uiDesigner.GetToadAutomationScript();

                // Get the root DDA
                BindVariableCheck.GetDefaultDescriptionActivity(tas);

                // Clearing originalFileName makes any later call, such as a cancel followed by the
                // completion handler, do nothing.
                originalFileName = string.Empty;

            }
        }

        private void publishing_Done(object sender, EventArgs e)
        {
            // Raised by the publishing wizard when it finishes, so the stamped copy is removed and
            // the original script reloaded.
            CleanUpAfterPublish();

        }


	}
}
