// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Dashboard
{
    /// <summary>A figure shown large under its caption.</summary>
    public class DigitalGaugeWithCaptionControl : UserControl
    {
        private readonly Label _caption = new Label { Dock = DockStyle.Top };
        private readonly Label _value = new Label { Dock = DockStyle.Fill, Font = new System.Drawing.Font("Courier New", 16f), TextAlign = System.Drawing.ContentAlignment.MiddleCenter };

        public DigitalGaugeWithCaptionControl()
        {
            Controls.Add(_value);
            Controls.Add(_caption);
        }

        public string Caption { get { return _caption.Text; } set { _caption.Text = value; } }
        public string Value { get { return _value.Text; } set { _value.Text = value; } }
    }
}
