// Stand-in for DevExpress XtraEditors (not served): only the members the parts call.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        /// <summary>Called for a key pressed in the editor, before the editor handles it.</summary>
        protected virtual void OnEditorKeyDown(KeyEventArgs e) { }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            OnEditorKeyDown(e);
            if (!e.Handled)
                base.OnKeyDown(e);
        }
    }
}
