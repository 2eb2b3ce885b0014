// Stand-in for the desktop host's Options dialog: no option pages are registered here, so it shows the page path asked for.
using System.Windows.Forms;

namespace Quest.Toad.Settings
{
    public class SettingForm : Form
    {
        public SettingForm(string page)
        {
            Text = "Options";
            StartPosition = FormStartPosition.CenterParent;
            Width = 420;
            Height = 160;
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = page, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
        }

        /// <summary>Opens the Options dialog at the page ("SettingCategory:.../SettingControl:...").</summary>
        public static void ShowOptions(string page)
        {
            using (SettingForm form = new SettingForm(page))
            {
                form.ShowDialog();
            }
        }
    }
}
