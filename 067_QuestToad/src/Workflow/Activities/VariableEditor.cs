/*
 * Property-grid drop-down that lists the automation variables visible to the edited activity and
 * returns the chosen variable name. An empty first entry lets the user clear the value. A
 * FindAndReplaceDescription is resolved to its parent's owning activity. The current value is
 * preselected, and the list is shown through the editor service. The click handler closes the list
 * through the same field. Any exception while building or showing the list is swallowed, and the
 * incoming value is returned unchanged.
 */
namespace Quest.Toad.Workflow.Activities
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Workflow.ComponentModel;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using Quest.Toad.Automation;
    using Quest.Toad.Workflow.Activities.Base;
    using Quest.Toad.Workflow.Activities.ProcessActivity;
    using Quest.Toad.Workflow.UI;

    /// <summary>
    /// Display global and local activity variables.
    /// </summary>
    public sealed class VariableEditor : UITypeEditor
    {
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
        /// <param name="value">The object to edit.</param>
        /// <returns>The instance reference if the value is unchanged, or a new instance if the  object changes.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                if (value == null || value.GetType() == typeof(string))
                {
                    Activity activity = context.Instance as Activity;

                    if (null == activity)
                    {
                        // Non-Activity instances are taken as FindAndReplaceDescription. Anything
                        // else throws, and the catch leaves the value as it was.
                        activity = (context.Instance as FindAndReplaceDescription).Parent.OwningActivity;
                    }
                    // If the provider gives no service, DropDownControl below throws and the catch
                    // returns the old value.
                    service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                    ImageListBoxControl fileListControl = new ImageListBoxControl();
                    fileListControl.ImageList = Quest.Toad.Util.Global.ImageList;
                    
                    fileListControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.fileListControl_MouseClick);

                    // Index 0 is an empty entry, so choosing it sets the value to an empty string.
                    fileListControl.Items.Add(string.Empty);

                    //Add the visible variables
                    foreach (VariableDescription variableDescription in BindVariableCheck.GetVisibleAutomationVars(activity, new VarType[1], -1))
                    {
                        // Variables come from GetVisibleAutomationVars with a one-element VarType
                        // array holding its default value and -1. Nameless entries are skipped,
                        // and repeated names are added as they come.
                        if (string.IsNullOrEmpty(variableDescription.Variable_Name) == false)
                        {
                            fileListControl.Items.Add(variableDescription.Variable_Name);
                        }
                    }

                    // A null or empty current value preselects the empty entry. Otherwise the loop
                    // searches from index 1 for a matching name. For example, a value "X" that is
                    // not in the list leaves -1, so nothing is selected.
                    fileListControl.SelectedIndex = string.IsNullOrEmpty(value as string) ? 0 : -1;
                    for (int i = 1; i < fileListControl.Items.Count; i++)
                    {
                        // The comparison is ordinal and case-sensitive, and the first match wins
                        // if names repeat.
                        if (string.Equals(((ListBoxItem)fileListControl.Items[i]).Value as string, value as string))
                        {
                            fileListControl.SelectedIndex = i;
                            break;
                        }
                    }
                    service.DropDownControl(fileListControl);
                    // Any selection becomes the result, including the preselected current value.
                    // With -1 the incoming value is kept.
                    if (fileListControl.SelectedIndex >= 0)
                    {
                        value = (((ListBoxItem)fileListControl.Items[fileListControl.SelectedIndex]).Value as string);
                    }
                }
            }
            catch
            {
            }

            return value;
        }

        /// <summary>
        /// To close the drop down control when an "tem is selected.
        /// </summary>
        /// <param name="sender">ImageListBoxControl</param>
        /// <param name="e">Click on a variable name</param>
        private void fileListControl_MouseClick(object sender, MouseEventArgs e)
        {
            // Closing the drop-down here is what returns control from DropDownControl in EditValue
            // after a click.
            if (service != null)
            {
                service.CloseDropDown();
            }
        }
    }
}
