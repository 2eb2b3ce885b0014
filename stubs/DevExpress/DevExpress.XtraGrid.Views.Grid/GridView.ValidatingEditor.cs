// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>Raised before an edited cell value is posted (Valid = false keeps the editor open).</summary>
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        protected bool RaiseValidatingEditor(BaseContainerValidateEditorEventArgs e) { ValidatingEditor?.Invoke(this, e); return e.Valid; }
    }
}
