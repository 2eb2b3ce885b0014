/*
 * Edits the VisualizationDocument property in a property grid. A dropdown list is shown, and its
 * "Browse..." entry opens a file dialog. The service field is shared: EditValue stores it, and the
 * list's MouseClick handler uses it to close the dropdown. The static GetVisualizationDocument
 * shows the dialog and returns a relative path. The entry control's browse button also calls it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Quest.Toad.Automation;
using Quest.Toad.Settings;
using Quest.Toad.Workflow.UI;

namespace Quest.Toad.Workflow.Activities
{
    /// <summary>
    /// Visualization document property editor
    /// </summary>
    public sealed class VisualizationDocumentPropertyEditor : UITypeEditor
    {
        /// <summary>
        /// Windows Forms editor service
        /// </summary>
        private IWindowsFormsEditorService service;

        #region Public methods

        /// <summary>
        /// Gets the editor style used by the EditValue method.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // DropDown style makes the grid show an arrow button that calls EditValue.
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Edits the specified object’s value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Only null or string values open the dropdown; any other value skips straight to the
            // project-manager step.
            if (value == null || value.GetType() == typeof(string))
            {
                DataVisualizationActivity currentActivity = context.Instance as DataVisualizationActivity;
                // The service is kept in a field so that fileListControl_MouseClick can close the
                // dropdown.
                service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (service != null)
                {
                    DevExpress.XtraEditors.ImageListBoxControl fileListControl = new DevExpress.XtraEditors.ImageListBoxControl();
                    fileListControl.ImageList = Util.Global.ImageList;
                    fileListControl.MouseClick += fileListControl_MouseClick;
                    fileListControl.Items.Add("Browse...", 5);
                    fileListControl.SelectedIndex = -1;
                    // Going through -1 and then 0 leaves "Browse..." selected when the list opens.
                    fileListControl.SelectedIndex = 0;
                    // DropDownControl returns only after the dropdown closes, which a mouse click
                    // on the list triggers.
                    service.DropDownControl(fileListControl);

                    if (fileListControl.SelectedItem.ToString() == "Browse...")
                    {
                        // Choosing "Browse..." opens the file dialog, starting from the current
                        // value.
                        value = GetVisualizationDocument((string)value);
                    }
                    else if (fileListControl.SelectedIndex > 0)
                    {
                        // A selected FileDescription item is returned as a path made relative
                        // through ToadFile.GenerateRelativePath.
                        value = ToadFile.GenerateRelativePath((((DevExpress.XtraEditors.Controls.ListBoxItem)fileListControl.Items[fileListControl.SelectedIndex]).Value as FileDescription).FileName);
                    }
                }
            }
            if (AutomationSettings.Instance.UseProjectManager)
            {
                // When the project manager setting is on, the returned value is added to it, even
                // when unchanged.
                SelectFileEditor.AddToProjectManager((string)value);
            }
            return value;
        }

        /// <summary>
        /// Browse to select Data Visualization document
        /// </summary>
        /// <param name="currentPath">Current visualization document path</param>
        /// <returns>Visualization document path</returns>
        public static string GetVisualizationDocument(string currentPath)
        {
            FileDescription file = new FileDescription();
            // Only the bare name is kept. If it equals currentPath, the path had no directory
            // part. For example, "a.tdv" stays "a.tdv", "C:\x\a.tdv" becomes "a.tdv", and null
            // stays null.
            file.FileName = System.IO.Path.GetFileName(currentPath);

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = "Select Toad Visualization document file name";
                dlg.DefaultExt = "tdv";
                dlg.Filter = "Toad Visualization (*.tdv)|*.tdv";
                // With embedded SQL on, the dialog accepts a name that does not exist on disk.
                dlg.CheckFileExists = !AutomationSettings.Instance.UseEmbeddedSQL;
                if (string.Equals(file.FileName, currentPath))
                {
                    // With no directory in the current path, the dialog starts in the last used
                    // folder. If none is saved, it starts in the project manager directory.
                    dlg.InitialDirectory = string.IsNullOrEmpty(AutomationSettings.Instance.LastFileOpenPath) ? AnalystSettings.Instance.ProjectManagerDirectory : AutomationSettings.Instance.LastFileOpenPath;
                }
                else
                {
                    dlg.InitialDirectory = System.IO.Path.GetDirectoryName(currentPath);
                }

                dlg.FileName = file.FileName;
                if (dlg.ShowDialog() == DialogResult.OK)
                {         
                    // The returned path is relative, but the folder remembered for the next dialog
                    // comes from the absolute path the user chose.
                    file.FileName = ToadFile.GenerateRelativePath(dlg.FileName);
                    AutomationSettings.Instance.LastFileOpenPath = System.IO.Path.GetDirectoryName(dlg.FileName);

                    return file.FileName;
                }
            }

            // A cancelled dialog returns currentPath unchanged, and callers treat that as "no
            // change".
            return currentPath;
        }
        #endregion

        #region Private methods

        private void fileListControl_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (service != null)
            {
                // Any click on the list closes the dropdown, which ends the DropDownControl call
                // in EditValue.
                service.CloseDropDown();
            }
        }
        #endregion
    } // class
} // namespace
