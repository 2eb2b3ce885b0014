/*
 * Supplies the property-grid editor for file-name properties of workflow activities. GetEditStyle
 * picks a drop-down for the two activity types named in addToProjectManager and a modal open-file
 * dialog for any other type; EditValue then either shows the drop-down, whose "Browse..." entry
 * leads to GetFile, or goes straight to GetFile. GetFile shapes an OpenFileDialog through
 * SetupDialog, which sets the title, filters, default extension and file name from the activity's
 * type name (and, for some types, the property name), then aligns the filter index with the file's
 * extension. Chosen paths are stored relative, and AddToProjectManager can register a chosen file
 * under the project's Queries or Reports folder.
 */
using System;
using System.Diagnostics;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Windows.Forms.Design;
using Quest.Toad.Workflow.UI;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Util;
using System.Collections.Generic;
using Quest.Toad.Workflow.Activities.Database;
using Quest.Toad.Automation;
using Quest.Toad.ProjectManager;
using System.Configuration;
using System.Linq;
using Quest.Toad.Settings;
using Quest.Toad.ADSNet.Server;

namespace Quest.Toad.Workflow.Activities
{	
	public sealed class SelectFileEditor : UITypeEditor
	{
		/// <summary>
		/// Set in EditValue and read by the list's click handler, which uses it to close the
		/// drop-down.
		/// </summary>
		IWindowsFormsEditorService service;
		/// <summary>
		/// Written by GetEditStyle. EditValue calls GetEditStyle before anything else, so act
		/// always refers to the activity being edited when GetFile runs.
		/// </summary>
		Activity act;
		
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{			
			// When the grid edits a find-and-replace description instead of an activity, the
			// owning activity is reached through its Parent.
			act = context.Instance as Activity;
			if (act == null)
				act = (context.Instance as FindAndReplaceDescription).Parent.OwningActivity;

			// The decision matches the exact type name, so a subclass of SelectDataActivity or
			// ExecuteToEditorActivity gets the modal dialog.
			actName = act.GetType().Name;
			if (Array.IndexOf(addToProjectManager, actName) != -1)
				return UITypeEditorEditStyle.DropDown;
			else
				return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Only null or string values are edited; a value of any other type is returned
			// untouched.
			if (value == null || value.GetType() == typeof(string))
			{

			    this.service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				string fileName = string.Empty;

				// Calling GetEditStyle here also refreshes act and actName for this context.
				if (this.service != null && this.GetEditStyle(context) == UITypeEditorEditStyle.DropDown)
				{
					var fileListControl = new ImageListBoxControl();
					fileListControl.ImageList = Global.ImageList;

                    fileListControl.MouseClick += new MouseEventHandler(fileListControl_MouseClick);
					// The list shows a single "Browse..." entry drawn with image 5 of
					// Global.ImageList and preselected, so closing the drop-down without choosing
					// still leads to the file dialog.
					fileListControl.Items.Add("Browse...", 5);
                    fileListControl.SelectedIndex = 0;

                    // Blocks until the drop-down closes, which the MouseClick handler triggers on
                    // any click in the list.
                    this.service.DropDownControl(fileListControl);
                    // Any other selected entry is treated as a ListBoxItem whose Value is a
                    // FileDescription, and its file name is stored relative.
                    if (fileListControl.SelectedItem.ToString() == "Browse...")
						fileName = GetFile(act, context.PropertyDescriptor, (string)value);
                    else if (fileListControl.SelectedIndex > 0)
                        fileName = ToadFile.GenerateRelativePath((((ListBoxItem)fileListControl.Items[fileListControl.SelectedIndex]).Value as FileDescription).FileName);

                    // The newly chosen file is added, made full against the script folder.
                    if (AutomationSettings.Instance.UseProjectManager)
						AddToProjectManager(ToadFile.GenerateFullPath(fileName));
				}
				else
					fileName = GetFile(act, context.PropertyDescriptor, (string)value);

				// An empty result, for example after the dialog is cancelled, keeps the previous
				// value.
				value = String.IsNullOrEmpty(fileName) ? value : fileName;
			}

			return value;
		}

		/// <summary>
		/// Returns the chosen path relative to the script folder and remembers its folder as
		/// LastFileOpenPath. On cancel, or when activity is null, currentPath comes back unchanged.
		/// </summary>
		public static string GetFile(Activity activity, PropertyDescriptor propDescr, string currentPath)
		{
            if (activity != null)
			{
				using (OpenFileDialog file = new OpenFileDialog())
				{
					// The current path is set first because SetupDialog derives the suggested name
					// and extension from dialog.FileName.
					file.FileName = currentPath;
					SetupDialog(activity, propDescr, file);

				    // SetupDialog usually cuts FileName down to the bare name, so it stays equal
				    // to currentPath only when currentPath has no folder. For "C:\out\a.pdf" the
				    // name becomes "a.pdf", and the dialog opens in "C:\out". A bare name, or no
				    // path at all, opens in the last-used folder, or the project manager folder if
				    // none has been recorded.
				    if (string.IsNullOrEmpty(currentPath) || file.FileName.Equals(currentPath))
                        file.InitialDirectory = string.IsNullOrEmpty(AutomationSettings.Instance.LastFileOpenPath) ? AnalystSettings.Instance.ProjectManagerDirectory : AutomationSettings.Instance.LastFileOpenPath;
				    else
                        file.InitialDirectory = Path.GetDirectoryName(currentPath);

					if (file.ShowDialog() == DialogResult.OK)
					{
						string retVal = ToadFile.GenerateRelativePath(file.FileName);
					    AutomationSettings.Instance.LastFileOpenPath = Path.GetDirectoryName(file.FileName);
						return retVal;
					}
				}
			}
			return currentPath;
		}

		/// <summary>
		/// Configures the dialog per activity type name. Most cases allow a file that does not
		/// exist yet, since they name output files. After the switch, a shared step picks the
		/// filter matching the file's extension.
		/// </summary>
		private static void SetupDialog(Activity activity, PropertyDescriptor propDescr, OpenFileDialog dialog)
		{
			int filterIndex = 1;
			string fileExt = string.Empty;
			StringBuilder sb;
			string filter; //can be re-used many times over in a sequence of var assigns in a switch
		    string actName = activity.GetType().Name;
			switch (actName)
			{
				// With no current file name, the suggestion is "ToadExport" with no extension and
				// DefaultExt is empty. Otherwise the existing name and its lowercased extension
				// are kept, so "Out.XLSX" becomes "Out.xlsx".
				case "SelectToExcelActivity":
					filter = "ToadExport";
					if (!string.IsNullOrEmpty(dialog.FileName))
					{
						filter = Path.GetFileNameWithoutExtension(dialog.FileName);
						fileExt = Path.GetExtension(dialog.FileName).ToLower(); ;
					}						
					sb = new StringBuilder();
					sb.Append("Excel (*.xlsx)|*.xlsx|Excel 97-2003 (*.xls)|*.xls|Excel with Macro (*.xlsm)|*.xlsm");
					sb.Append("|CSV (*.csv)|*.csv");
					sb.Append("|HTML (*.html; *.htm)|*.html;*.htm");
					dialog.Filter = sb.ToString();
					filter += fileExt;
					dialog.FileName = filter;
                    dialog.DefaultExt = fileExt; 
					dialog.Title = "Select export file name";
					dialog.CheckFileExists = false;
				    break;
				case "DimViewActivity":
				    filter = "ToadExport";
				    if (!string.IsNullOrEmpty(dialog.FileName))
				    {
				        filter = Path.GetFileNameWithoutExtension(dialog.FileName);
				        fileExt = Path.GetExtension(dialog.FileName).ToLower(); ;
				    }
				    sb = new StringBuilder();
				    //Create model just excel
				    sb.Append("Excel (*.xlsx)|*.xlsx|Excel 97-2003 (*.xls)|*.xls");
                    // CSV is offered only when the activity exports at most one table, or has no
                    // table list.
                    if (((DimViewActivity)activity).ExportTables == null || ((DimViewActivity)activity).ExportTables.Count <= 1)
                        sb.Append("|CSV (*.csv)|*.csv");
                    dialog.Filter = sb.ToString();
				    filter += fileExt;
				    dialog.FileName = filter;
				    // Falls back to .xlsx when the current name has no extension.
				    if (!string.IsNullOrWhiteSpace(fileExt)) dialog.DefaultExt = fileExt;
				    else dialog.DefaultExt = ".xlsx";
				    dialog.Title = "Select export file name";
				    dialog.CheckFileExists = false;
				    break;
				case "ExecuteToEditorActivity":
					dialog.Title = "Select Toad editor file name";
					dialog.DefaultExt = "tef";
					dialog.Filter = "Toad Editor File (*.tef)|*.tef";
					dialog.CheckFileExists = false;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;

				case "ToadReportActivity":
					dialog.Title = "Select Toad report file name";
					dialog.DefaultExt = "pdf";
					sb = new StringBuilder();
					sb.Append("PDF file (*.pdf)|*.pdf");
					sb.Append("|HTML file (*.html; *.htm)|*.html;*.htm");
					sb.Append("|Excel 97-2003(*.xls)|*.xls");
					sb.Append("|Excel (*.xlsx)|*.xlsx");
					sb.Append("|CSV (*.csv)|*.csv");
					sb.Append("|Rich Text Format file (*.rtf)|*.rtf");
					sb.Append("|Web archive, single file (*.mht)|*.mht");
					dialog.Filter = sb.ToString();
					dialog.CheckFileExists = false;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
				case "DataVisualizationActivity":
					dialog.Title = "Select output file name";
					dialog.DefaultExt = "pdf";
					sb = new StringBuilder();
					sb.Append("PDF file (*.pdf)|*.pdf");
					sb.Append("|HTML file (*.html; *.htm)|*.html;*.htm");
					sb.Append("|Image file (*.bmp; *.emf; *.exif; *.gif; *.jpeg; *.jpg; *.png; *.tiff; *.tif; *.wmf)|*.bmp; *.emf; *.exif; *.gif; *.jpeg; *.jpg; *.png; *.tiff; *.tif; *.wmf");
					sb.Append("|Excel 97-2003(*.xls)|*.xls");
					sb.Append("|Excel (*.xlsx)|*.xlsx");
					sb.Append("|Rich Text Format file (*.rtf)|*.rtf");
					sb.Append("|Web archive, single file (*.mht)|*.mht");
					dialog.Filter = sb.ToString();
					dialog.CheckFileExists = false;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
				case "SchemaCompareActivity":
					dialog.Title = "Select result file name";
					dialog.DefaultExt = "pdf";
					sb = new StringBuilder();
					sb.Append("PDF file (*.pdf)|*.pdf");
					sb.Append("|HTML file (*.html; *.htm)|*.html;*.htm");
					sb.Append("|Rich Text Format file (*.rtf)|*.rtf");
					sb.Append("|Excel 97-2003(*.xls)|*.xls");
					sb.Append("|Excel (*.xlsx)|*.xlsx");
					sb.Append("|CSV (*.csv)|*.csv");
					sb.Append("|Web archive, single file (*.mht)|*.mht");
					dialog.Filter = sb.ToString();
					dialog.CheckFileExists = false;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
				case "ServerCompareActivity":
					dialog.Title = "Select report file name";
					dialog.DefaultExt = "xlsx";
					sb = new StringBuilder();
					sb.Append("Excel (*.xlsx)|*.xlsx");
					dialog.Filter = sb.ToString();
					dialog.CheckFileExists = false;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
				case "RefreshPivotReportActivity":
					dialog.Title = "Select export file name";
					dialog.DefaultExt = "xlsx";
					dialog.Filter = "Comma Separated Values (*.csv)|*.csv|Excel 97-2003 (*.xls)|*.xls|Excel (*.xlsx)|*.xlsx|Macro enabled Excel (*.xlsm)|*.xlsm|HTML file (*.html; *.htm)|*.html;*.htm|Printable Document Format (*.pdf)|*.pdf";
					dialog.CheckFileExists = false;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
				case "ArchiveActivity":
					dialog.Title = "Select archive file name";
					dialog.DefaultExt = "zip";
					dialog.Filter = "Compressed File (*.zip)|*.zip";
					dialog.CheckFileExists = false;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
				case "CopyFileActivity":
					dialog.Title = "Select copy file name";
					dialog.DefaultExt = "*.*";
					dialog.Filter = "All Files (*.*)|*.*";
					dialog.CheckFileExists = false;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
				case "SmartGridExportActivity":
					// Only the source file must already exist. Any other property name keeps the
					// dialog's existing filter and settings.
					switch (propDescr.Name)
					{
                        case "SourceFileName":

                            dialog.Title = "Select input tsg file";
                            dialog.Filter = "TSG (*.tsg)|*.tsg";
                            dialog.CheckFileExists = true;
					        break;
						case "DestinationFileName":
                            dialog.Title = "Select output file";
					        dialog.DefaultExt = "pdf";
					        dialog.Filter = "Pdf (*.pdf)|*.pdf|Excel 97-2003 (*.xls)|*.xls|Excel (*.xlsx)|*.xlsx|HTML table (*.html)|*.html|RTF File (*.rtf)|*.rtf";
					        dialog.CheckFileExists = false;
					        break;
					}
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
				case "FindAndReplaceFileActivity":
					switch (propDescr.Name)
					{
						case "SourceFileName":
							dialog.Title = "Select source file";
							break;
						case "DestinationFileName":
							dialog.Title = "Please specify destinaton file name";
							break;
						case "ReplaceFile":
							dialog.Title = "Please specify replace file";
							break;
					}
					dialog.DefaultExt = "*.*";
					dialog.Filter = "All Files (*.*)|*.*";
					dialog.CheckFileExists = false;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
				case "SendEmailActivity":
					dialog.Title = "Select file to use as body of email";
					dialog.DefaultExt = "txt";
					dialog.Filter = "HTML files (*.html)|*.html|Text files (*.txt)|*.txt|All files (*.*)|*.*";
					dialog.CheckFileExists = false;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
				case "DataCleansingActivity":
					filter = "ToadExport";
					if (!string.IsNullOrEmpty(dialog.FileName))
					{
						filter = Path.GetFileNameWithoutExtension(dialog.FileName);
						fileExt = Path.GetExtension(dialog.FileName).ToLower(); ;
					}
					sb = new StringBuilder();
					sb.Append("CSV (*.csv)|*.csv");
					// The Excel formats are offered only when the activity's cleansing file has
					// the .tct extension; otherwise only CSV is listed.
					if (Path.GetExtension(((DataCleansingActivity)activity).DataCleansingFileName).ToLower() == ".tct")
						sb.Append("|Excel (*.xlsx)|*.xlsx|Excel 97-2003 (*.xls)|*.xls");
					dialog.Filter = sb.ToString();
					filter += fileExt;
					dialog.FileName = filter;
					dialog.DefaultExt = fileExt;
					dialog.Title = "Select export file name";
					dialog.CheckFileExists = false;
					break;
				case "RunAutomationScriptActivity":
					dialog.Title = "Select Automation script file name";
					dialog.DefaultExt = "tas";
					dialog.Filter = "Automation script (*.tas)|*.tas|All Files (*.*)|*.*";
					// The script file must exist unless embedded SQL is in use.
					dialog.CheckFileExists = !AutomationSettings.Instance.UseEmbeddedSQL;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
				case "RunActivity":
					dialog.Title = "Please specify the program to run";
					dialog.DefaultExt = "*.*";
					dialog.Filter = "All Files (*.*)|*.*";
					dialog.CheckFileExists = false;
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
                // Both inner cases end with the shared lines after the switch, which turn off the
                // existence check and reduce the name to its file part, including for
                // DataProfilingFileName.
                case "DataProfilingActivity":
                    var t = propDescr.Name;
                    switch (t)
                    {
                        case "ReportFileName":
                            dialog.Title = "Please specify report file";
                            dialog.DefaultExt = "pdf";
                            sb = new StringBuilder();
                            sb.Append("PDF file (*.pdf)|*.pdf");
                            sb.Append("|HTML file (*.html; *.htm)|*.html;*.htm");
                            sb.Append("|Excel 97-2003(*.xls)|*.xls");
                            sb.Append("|Excel (*.xlsx)|*.xlsx");
                            sb.Append("|Rich Text Format file (*.rtf)|*.rtf");
                            sb.Append("|Web archive, single file (*.mht)|*.mht");
                            dialog.Filter = sb.ToString();
                            dialog.CheckFileExists = false;
                            dialog.FileName = Path.GetFileName(dialog.FileName);
                            break;
                        case "DataProfilingFileName":
                            dialog.Title = "Please specify data profiling file";
                            dialog.Filter = "TPR (*.tpr)|*.tpr";
                            dialog.DefaultExt = "*.tpr";
                            break;
                    }
                    dialog.CheckFileExists = false;
                    dialog.FileName = Path.GetFileName(dialog.FileName);
                    break;
                case "BatchAnalysisActivity":
                    dialog.Title = "Select report file name";
                    dialog.DefaultExt = "pdf";
                    sb = new StringBuilder();
                    sb.Append("PDF file (*.pdf)|*.pdf");
                    sb.Append("|HTML file (*.html; *.htm)|*.html;*.htm");
                    sb.Append("|Rich Text Format file (*.rtf)|*.rtf");
                    sb.Append("|Excel 97-2003(*.xls)|*.xls");
                    sb.Append("|Excel (*.xlsx)|*.xlsx");
                    sb.Append("|CSV (*.csv)|*.csv");
                    dialog.Filter = sb.ToString();
                    dialog.CheckFileExists = false;
                    dialog.FileName = Path.GetFileName(dialog.FileName);
                    break;
                // Any type not listed gets a plain all-files dialog; CheckFileExists keeps the
                // dialog's own setting.
                default:
					dialog.DefaultExt = "*.*";
					dialog.Filter = "All Files (*.*)|*.*";
					dialog.FileName = Path.GetFileName(dialog.FileName);
					break;
			}

			// Override the filter index based on the file path that was passed to the dialog
			if (dialog.Filter != null)
			{
				// Splitting on '|' alternates display names and patterns. Only segments starting
				// with "*." are kept as patterns, so "Excel (*.xlsx)" is skipped while "*.xlsx"
				// and "*.html;*.htm" are kept.
				string[] filterOptions = dialog.Filter.Split('|');
				if (filterOptions != null && filterOptions.Length > 0)
				{
					List<string> filters = new List<string>();
					foreach (string s in filterOptions)
						if (s.StartsWith("*."))
							filters.Add(s);

					// When the name has no extension, or no pattern contains it, FilterIndex is
					// left at the dialog's default of 1.
					if (filters.Count > 0)
					{
						//No File Extension in file string will revert to index 1 as a default
						filterIndex = 0;							
						fileExt = Path.GetExtension(dialog.FileName).ToLower();

						
						// Any counts patterns 1-based and stops at the first pattern whose text
						// contains the extension. For SelectToExcelActivity and "a.csv", the
						// patterns are *.xlsx, *.xls, *.xlsm, *.csv, so filterIndex reaches 4 and
						// CSV is preselected.
						if (!String.IsNullOrWhiteSpace(fileExt))
						{
                            //compare this path to actions filter index so they are the same
							if (filters.Any(f => { filterIndex++; return filterIndex > 0 && f.Contains(fileExt); }))
							{
								dialog.FilterIndex = filterIndex;
							}
						}						
					}
				}
			}			
		}

        /// <summary>
        /// Does nothing when embedded SQL is used or the file does not exist on disk. Otherwise the
        /// lowercased extension decides the folder: query-type files go to Queries and report-type
        /// files go to Reports.
        /// </summary>
        public static void AddToProjectManager(string value)
        {
            if (ToadFile.UseEmbeddedSql || !File.Exists(value))
                return;
	        string ext = string.Empty;

            // The two lists share no extension, so a file is added to at most one folder.
            // Extensions such as .xlsx appear in neither list and are never added.
            string queryExt = ".sql,.tsm,.txt,.tef,.tdr,.tpg";
            CommaDelimitedStringCollection dbfileList = new CommaDelimitedStringCollection();
            string reportExt = ".pdf,.xls,.htm,.html,.rtf,.csv";
            CommaDelimitedStringCollection reportFileList = new CommaDelimitedStringCollection();
            dbfileList.AddRange(queryExt.Split(','));
            reportFileList.AddRange(reportExt.Split(','));
            if (!string.IsNullOrEmpty(value))
            {
                ext = Path.GetExtension(value).ToLower();
                
                if (dbfileList.Contains(ext))
                {
                    CheckProjectFiles(value, ext, "Queries");
                }
                if (reportFileList.Contains(ext))
                {
                    CheckProjectFiles(value, ext, "Reports");
                }
            }      
        }

        /// <summary>
        /// Adds the file to the given project folder only if no project file with the same
        /// extension already has this path, compared without regard to case.
        /// </summary>
        private static void CheckProjectFiles(string filepath, string ext, string folder)
        {
            bool fileExists = false;
            // The project list is filtered to the one extension, so only files of that kind are
            // compared.
            string[] projectFileList = ProjectManagerControl.GetProjectFileList(new string[]{ext});
            foreach (string s in projectFileList)
            {
                fileExists = s.Equals(filepath, StringComparison.CurrentCultureIgnoreCase);
                if (fileExists) break;
            }
            if (!fileExists) ProjectManagerControl.Add(filepath, folder);
        }

        /// <summary>
        /// Type name of the activity last seen by GetEditStyle.
        /// </summary>
        private string actName = string.Empty;		
		/// <summary>
		/// Activity type names that get the drop-down edit style instead of the modal dialog.
		/// </summary>
		private string[] addToProjectManager = new string[]{"SelectDataActivity", "ExecuteToEditorActivity"};


		// Listbox event handler 
		private void fileListControl_MouseClick(object sender, MouseEventArgs e)
		{
			// Any mouse click in the list closes the drop-down, which lets DropDownControl in
			// EditValue return with the clicked entry selected.
			if (this.service != null)
				this.service.CloseDropDown();

		}
	}
}
