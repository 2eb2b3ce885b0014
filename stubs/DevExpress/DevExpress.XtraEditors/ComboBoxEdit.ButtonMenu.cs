// Stand-in for DevExpress (not served): the stand-in draws no side buttons beside the list, so the editor's other
// buttons (ellipsis, glyph: e.g. the ASE panel's "edit sql.ini" and "import servers") are offered on its right-click menu.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit
    {
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right || ContextMenuStrip != null) return;
            var menu = new ContextMenuStrip();
            foreach (EditorButton b in Properties.Buttons)
            {
                if (b.Kind == ButtonPredefines.Combo || !b.Visible) continue;
                EditorButton button = b;
                string text = !string.IsNullOrEmpty(b.Caption) ? b.Caption : !string.IsNullOrEmpty(b.ToolTip) ? b.ToolTip : b.Kind == ButtonPredefines.Ellipsis ? "..." : b.Kind.ToString();
                menu.Items.Add(text, null, (s, a) => Properties.RaiseButtonClick(new ButtonPressedEventArgs(button))).Enabled = b.Enabled;
            }
            if (menu.Items.Count > 0) menu.Show(this, e.Location);
        }
    }
}
