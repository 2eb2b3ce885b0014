// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Dov;

namespace Quest.Toad.CloudDB
{
    /// <summary>The information tab of a hub object: the columns shown, in order, and a warning line above them.</summary>
    public class CloudInfoPropertyViewControl : BasePropertyViewControl
    {
        private readonly Label warning = new Label { Dock = DockStyle.Top, AutoSize = true, ForeColor = System.Drawing.Color.DarkRed, Visible = false };

        public CloudInfoPropertyViewControl() { Controls.Add(warning); }

        /// <summary>The columns of the information row that are shown.</summary>
        public List<string> Columns { get; } = new List<string>();

        public string WarningMessage
        {
            get { return warning.Visible ? warning.Text : null; }
            set { warning.Text = value ?? string.Empty; warning.Visible = !string.IsNullOrEmpty(value); }
        }
    }
}
