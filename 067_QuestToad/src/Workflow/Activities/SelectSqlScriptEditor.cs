/*
 * Property-grid drop-down that links a .sql, .tsm or .tef file to an activity, either from the
 * project file list or through a file dialog. EditValue builds a DevExpress image list box and
 * shows it through the IWindowsFormsEditorService held in the service field. The MouseClick
 * handler closes the drop-down through that same field, so the field must be set before the list
 * is shown. The chosen file is returned as a relative path. When the project manager is in use,
 * the absolute file name is also added to the project.
 */
namespace Quest.Toad.Workflow.Activities
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using ProjectManager;
    using Quest.Toad.Automation;
    using Quest.Toad.Workflow.UI;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Workflow.ComponentModel;
    using Toad;
    using Toad.Settings;
    using Toad.Util;

    /// <summary>
    /// Display a list control and link an SQL file.
    /// </summary>
    public sealed class SelectSqlScriptEditor : UITypeEditor
    {
        /// <summary>
        /// Set in EditValue before the drop-down opens and read by fileListControl_MouseClick. It
        /// stays null when the provider offers no editor service, and then clicks do nothing.
        /// </summary>
        private IWindowsFormsEditorService service;

        /// <summary>
        /// Gets the style of the property grid editor.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Edits the value/message using a dropdown list box.
        /// </summary>
        /// <param name="context">Context that includes the data.</param>
        /// <param name="provider">The service container.</param>
        /// <param name="value">The object to edit (filename).</param>
        /// <returns>The value (filename) to update in the property grid editor.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Absolute name of the chosen file. It stays empty when nothing is picked and is still
            // passed to AddToProjectManager at the end.
            string sqlfilename = string.Empty;

            if (value == null || value.GetType() == typeof(string))
            {
                service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                // Precondition: context.Instance must be an Activity, because its type is read
                // below without a null check.
                Activity activity = context.Instance as Activity;

                if (service != null)
                {
                    ImageListBoxControl fileListControl = new ImageListBoxControl();
                    fileListControl.ImageList = Quest.Toad.Util.Global.ImageList;
                    fileListControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.fileListControl_MouseClick);

                    //Check if the SQL file can be linked (to create a VariableDescription).
                    bool? linkFile = null;
                    // LinkFile is found by reflection, so any activity type can expose it. Types
                    // without the property leave linkFile null, which counts as linkable. The cast
                    // expects the property to hold a bool.
                    PropertyInfo piLinkFile = activity.GetType().GetProperty("LinkFile");
                    if (piLinkFile != null)
                    {
                        linkFile = (bool)piLinkFile.GetValue(activity, null);
                    }

                    // if it can be linked or if it is a vairableDescription =>display the browse button.
                    if (!linkFile.HasValue || linkFile.Value == true)
                    {
                        // Only linkable targets get the browse entry and the project files. When
                        // LinkFile is false the list is empty and no selection can change the
                        // value. The browse entry is always index 0, which is why project files
                        // are read only for SelectedIndex > 0.
                        fileListControl.Items.Add("Browse to link SQL file...", 5);
                        
                        //Display the project files
                        if (AutomationSettings.Instance.UseProjectManager)
                        {
                            // Only project files with these three extensions are listed.
                            string[] projectList = ProjectManagerControl.GetProjectFileList(new string[] { ".sql", ".tsm", ".tef" });

                            foreach (string file in projectList)
                            {
                                // -1 leaves the item without an image. .sql and .tef share one
                                // image index and .tsm uses another.
                                int image = -1; //No imaage
                                // Extension comparisons ignore case, so "A.SQL" gets the same
                                // image as "a.sql".
                                if (string.Compare(".sql", Path.GetExtension(file), true) == 0
                                    || string.Compare(".tef", Path.GetExtension(file), true) == 0)
                                {
                                    image = 197;
                                }
                                else if (string.Compare(".tsm", Path.GetExtension(file), true) == 0)
                                {
                                    image = 264;
                                }
                                // Files are wrapped in FileDescription items. The selection branch
                                // below reads them back through ListBoxItem.Value as this type.
                                FileDescription projectListFile = new FileDescription();
                                projectListFile.FileName = file;
                                fileListControl.Items.Add(projectListFile, image);
                            }
                        }
                    }

                    // Nothing is preselected, so after the drop-down closes SelectedIndex is
                    // non-negative only if the user clicked an item.
                    fileListControl.SelectedIndex = -1;
                    // Blocks until the drop-down closes, which the MouseClick handler triggers on
                    // a click.
                    service.DropDownControl(fileListControl);
                    
                    //If Browse to open the link SQL file.
                    if (fileListControl.Text.Equals("Browse to link SQL file..."))
                    {
                        // The browse entry is recognised by its display text, so the literal
                        // tested above must match the one added to the list.
                        OpenFileDialog openSqlFile = new OpenFileDialog();
                        openSqlFile.Title = "Select SQL file to link";
                        openSqlFile.DefaultExt = "tsm";
                        openSqlFile.Filter = "Supported files (*.sql; *.tsm; *.tef)|*.sql;*.tsm;*.tef|Query Builder files (*.tsm)|*.tsm|SQL files (*.sql;*.tef)|*.sql;*.tef|All files (*.*)|*.*";

                        // The dialog opens in the last-used folder and falls back to the project
                        // manager directory when none has been recorded.
                        if (!string.IsNullOrEmpty(AutomationSettings.Instance.LastFileOpenPath))
                        {
                            openSqlFile.InitialDirectory = AutomationSettings.Instance.LastFileOpenPath;
                        }
                        else
                        {
                            openSqlFile.InitialDirectory = Settings.AnalystSettings.Instance.ProjectManagerDirectory;
                        }

                        if (openSqlFile.ShowDialog() == DialogResult.OK)
                        {
                            sqlfilename = openSqlFile.FileName;
                            // sqlfilename keeps the absolute path for the project manager while
                            // the property gets the relative form. The folder is saved for the
                            // next dialog.
                            value = ToadFile.GenerateRelativePath(openSqlFile.FileName); //Generate the relative path
                            AutomationSettings.Instance.LastFileOpenPath = Path.GetDirectoryName(openSqlFile.FileName);
                        }
                    }
                    else if (fileListControl.SelectedIndex > 0) //if not the 1st item
                    {
                        // Index 0 is the browse entry, so any higher index is a project file. For
                        // example, index 2 yields the second project file.
                        sqlfilename = (((ListBoxItem)fileListControl.Items[fileListControl.SelectedIndex]).Value as FileDescription).FileName;
                        value = ToadFile.GenerateRelativePath(sqlfilename); //Generate the relative path
                    }
                }
            }

            // Runs even when the edit was skipped or cancelled, and then passes an empty
            // sqlfilename.
            if (AutomationSettings.Instance.UseProjectManager)
            {
                SelectFileEditor.AddToProjectManager(sqlfilename);
            }

            return value;
        }

        /// <summary>
        /// To close the drop down control when an "tem is selected.
        /// </summary>
        /// <param name="sender">ImageListBoxControl</param>
        /// <param name="e">Click on an sqlfile name</param>
        private void fileListControl_MouseClick(object sender, MouseEventArgs e)
        {
            // Closing the drop-down here is what returns control from DropDownControl in EditValue
            // after a single click.
            if (service != null)
            {
                service.CloseDropDown();
            }
        }
    }
}
