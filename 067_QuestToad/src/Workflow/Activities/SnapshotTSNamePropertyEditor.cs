/*
 * Property-grid drop-down that lists snapshot names from the publishing engine for the data source
 * named by a RefreshSnapshotActivity and returns the clicked one. Outside the Pro edition it
 * clears the value and shows a licensing message. The service field links EditValue to the click
 * handler that closes the list.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Properties;
using Quest.Toad.Publishing;
using Quest.Toad.Util;
using Quest.Toad.Workflow.Activities.Database;
using Quest.Toad.Workflow.UI;

namespace Quest.Toad.Workflow.Activities
{
    /// <summary>
    /// SnapshotTSNamePropertyEditor
    /// </summary>
    public sealed class SnapshotTSNamePropertyEditor : UITypeEditor
    {
        private IWindowsFormsEditorService service;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Opens a dropdown list box of snapshot names.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (!MapValidation.IsAnalystProEdition)
            {
                // The value is cleared, not kept, so opening the editor in other editions empties
                // the property.
                value = null;
                ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation, Global.ApplicationTitle, Global.GetString("This feature is licensed for TDP Pro edition only"));
            }
            else if (value == null || value.GetType() == typeof(string))
            {
                service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                if (service != null)
                {
                    ListBoxControl dataListBox = new ListBoxControl();
                    dataListBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.fileListControl_MouseClick);

                    // Precondition: the edited instance must be a RefreshSnapshotActivity. The
                    // as-cast gives null otherwise, and reading DatasourceTSName would then throw.
                    RefreshSnapshotActivity activity = context.Instance as RefreshSnapshotActivity;
                    // A new publishing engine is created each time the list opens and is asked for
                    // the snapshots of that data source.
                    dataListBox.Items.AddRange(PublishingEngineFactory.CreatePublishingEngine().SnapshotList(activity.DatasourceTSName).ToArray());
                    // The current value is preselected when present. IndexOf gives -1 otherwise,
                    // so nothing is selected.
                    dataListBox.SelectedIndex = value == null ? -1 : dataListBox.Items.IndexOf(value);
                    service.DropDownControl(dataListBox);

                    // Returns the selected item, which may be the preselected current value. With
                    // no selection the incoming value is returned.
                    if (dataListBox.SelectedIndex > -1)
                        value = dataListBox.Items[dataListBox.SelectedIndex];
                }
            }

            return value;
        }

        private void fileListControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (service != null)
                service.CloseDropDown();
        }
    }
}
