using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>Covers an editor page with a "please wait" note while its data loads.</summary>
    public class WaitingControl : UserControl
    {
        public WaitingControl()
        {
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = Quest.Toad.Util.Global.GetString("Please wait...")
            });
        }
    }
}
