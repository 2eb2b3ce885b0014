/*
 * Property-grid editor that lets the user pick a folder in a standard folder browser dialog and
 * returns the choice as a string. Only null or string values are edited, and any other value is
 * returned unchanged. The dialog opens at the shared last-used path in AutomationSettings. On OK
 * it writes the chosen path back there, so later file and folder editors start in the same place.
 */
namespace Quest.Toad.Workflow.Activities
{
    using Quest.Toad.Util;
    using Quest.Toad.Workflow.Activities.ProcessActivity;
    using Quest.Toad.Workflow.UI;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using Quest.Toad.Automation;

    /// <summary>
    /// Opens a folder browser dialog to select a folder.
    /// The selected folder is stored as a relative path when possible.
    /// </summary>
    public sealed class SelectFolderEditor : UITypeEditor
    {
        /// <summary>
        /// Gets the style of the property grid editor.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Edits the value using a folder browser dialog.
        /// </summary>
        /// <param name="context">Context that includes the data.</param>
        /// <param name="provider">The service container.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns>Value, updated with the new folder name.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (value == null || value.GetType() == typeof(string))
            {
                using (FolderBrowserDialog openFolder = new FolderBrowserDialog())
                {
                    openFolder.Description = Global.GetString("Select a Folder");

                    // The generic prompt is replaced when the edited object is a
                    // DataCompareActivity, so that activity gets its own wording.
                    if (context.Instance is DataCompareActivity)
                    {
                        openFolder.Description = Global.GetString("Browse to select a destination folder for generated object reports");                       
                    }

                    openFolder.SelectedPath = AutomationSettings.Instance.LastFileOpenPath;
                    openFolder.ShowNewFolderButton = true;

                    // Cancelling the dialog returns the incoming value untouched.
                    if (openFolder.ShowDialog() == DialogResult.OK)
                    {
                        // A relative path is preferred. If GenerateRelativePath yields null or
                        // empty, the next step falls back to the absolute SelectedPath.
                        value = ToadFile.GenerateRelativePath(openFolder.SelectedPath);

                        if (string.IsNullOrEmpty(value as string))
                            value = openFolder.SelectedPath;

                        // The absolute path is stored, not the relative one, so the next dialog
                        // can start there.
                        AutomationSettings.Instance.LastFileOpenPath = openFolder.SelectedPath;
                    }
                }
            }

            return value;
        }
    }
}
