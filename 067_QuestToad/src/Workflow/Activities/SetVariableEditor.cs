/*
 * Property-grid editor that reports a drop-down style and holds an editor-service field with a
 * click handler that closes the drop-down through it. Without an EditValue override, the base
 * UITypeEditor behaviour applies to the edited value.
 */
namespace Quest.Toad.Workflow.Activities
{
    using DevExpress.XtraEditors;
    using Quest.Toad.Workflow.Activities.ProcessActivity;
    using Quest.Toad.Workflow.UI;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// A drop-down variable editor used by SetVariable activities.
    /// </summary>
    public sealed class SetVariableEditor : UITypeEditor
    {
        /// <summary>
        /// Null unless assigned. The click handler checks it before closing the drop-down.
        /// </summary>
        private IWindowsFormsEditorService service;

        /// <summary>
        /// Gets the style of the property grid editor.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        private void fileListControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (service != null)
                service.CloseDropDown();
        }
    }
}
