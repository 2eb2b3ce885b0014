// Stand-in for DevExpress (not served): only the members the parts call.
using System.Windows.Forms;
namespace DevExpress.Utils
{
    public partial class ToolTipController
    {
        private ToolTip hint;
        public int ReshowDelay { get; set; } = 100;
        public ToolTipLocation ToolTipLocation { get; set; }
        /// <summary>Shows a hint text by the mouse pointer.</summary>
        public void ShowHint(string text)
        {
            if (hint == null) hint = new ToolTip { ReshowDelay = ReshowDelay };
            Form form = Form.ActiveForm;
            if (form != null) hint.Show(text, form, form.PointToClient(Cursor.Position), 5000);
        }
    }
}
