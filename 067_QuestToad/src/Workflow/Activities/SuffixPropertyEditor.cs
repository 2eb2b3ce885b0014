/*
 * Property-grid drop-down for choosing a suffix expression. A fixed first entry opens
 * BindVarExpressionForm to build a new expression, and the other entries come from
 * AutomationSettings.ArrayOfSuffixes. The edited instance is either an Activity or a
 * FindAndReplaceDescription. For the latter, its parent's owning activity is used. The service
 * field ties EditValue to the click handler that closes the drop-down.
 */
namespace Quest.Toad.Workflow.Activities
{
    using DevExpress.XtraEditors;
    using Quest.Toad.Automation;
    using Quest.Toad.Workflow.UI;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Workflow.ComponentModel;
    using Toad.Util;

    /// <summary>
    /// Open a list control of the SQl date script formatting.
    /// Display a BindVarExpressionForm to build a new suffix expression.
    /// </summary>
    public sealed class SuffixPropertyEditor : UITypeEditor
    {
        /// <summary>
        /// Set in EditValue before the list opens. The click handler uses it to close the
        /// drop-down.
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
        /// Opens a formatting dropdown list box.
        /// </summary>
        /// <param name="context">Context that includes the data.</param>
        /// <param name="provider">The service container.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns>The instance reference if the value is unchanged, or a new instance if the  object changes.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (value == null || value.GetType() == typeof(string))
            {
                service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                if (null != service)
                {
                    //In case of findltext description the parent is not not an activity
                    Activity activity = context.Instance as Activity;
                    if (null == activity)
                    {
                        // Precondition: a non-Activity instance must be a
                        // FindAndReplaceDescription with a parent, otherwise this dereference
                        // throws.
                        activity = (context.Instance as FindAndReplaceDescription).Parent.OwningActivity;
                    }

                    ImageListBoxControl fileListControl = new ImageListBoxControl();
                    fileListControl.ImageList = Quest.Toad.Util.Global.ImageList;
                    fileListControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.formatControl_MouseClick);
                    // The build entry is index 0 and is identified after closing by its text.
                    fileListControl.Items.Add("Build new suffix expression...", 751);
                    // Index 0 of the suffix array is never shown. Indexes 1 and 2 get an image and
                    // indexes 3 onward get none. The array must hold at least three entries.
                    string[] SuffixTags = AutomationSettings.Instance.ArrayOfSuffixes;
                    fileListControl.Items.Add(SuffixTags[1], 244); //'YYYYMMDD - Date 
                    fileListControl.Items.Add(SuffixTags[2], 244); //'YYYYMMDD - Text
                    for (int i = 3; i < SuffixTags.Length; i++)
                    {
                        fileListControl.Items.Add(SuffixTags[i]);
                    }
                    // Nothing is preselected, so an index of -1 after closing means no item was
                    // clicked.
                    fileListControl.SelectedIndex = -1;
                    service.DropDownControl(fileListControl);

                    if (fileListControl.Text.Equals("Build new suffix expression..."))
                    {
                        fileListControl.SelectedIndex = -1; // to  force init suffix expression into BindVarExpressionForm  ((value contains the previous suffix  expression)
                        // The form receives the current value cast to string, and whatever it
                        // returns becomes the property value.
                        value = BindVarExpressionForm.Execute(activity, (string)value, service);
                    }
                    else if (fileListControl.SelectedIndex == -1) //suffix exp entered by user
                    {
                        // Only the list's selection is set from its text. value itself is not
                        // changed here, so the old value is returned.
                        fileListControl.SelectedIndex = fileListControl.Items.IndexOf(fileListControl.Text);
                    }
                    else
                    {
                        // A clicked suffix entry is returned as its display text.
                        value = ((Control)fileListControl).Text;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// To close the drop down control when an "tem is selected.
        /// </summary>
        /// <param name="sender">ImageListBoxControl</param>
        /// <param name="e">Click on a suffix name</param>
        private void formatControl_MouseClick(object sender, MouseEventArgs e)
        {
            // Closing the drop-down here is what returns control from DropDownControl after a
            // click.
            if (service != null)
            {
                service.CloseDropDown();
            }
        }
    }
}
