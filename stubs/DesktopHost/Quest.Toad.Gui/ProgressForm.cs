// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;

namespace Quest.Toad.Gui
{
    /// <summary>A small dialog showing that work goes on; its handler runs once it is shown and closes it when done.</summary>
    public partial class ProgressForm : Form
    {
        private readonly Label label = new Label { Dock = DockStyle.Top, Height = 30 };
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee };
        private readonly Button cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
        private readonly EventHandler work;

        public ProgressForm(EventHandler work)
        {
            this.work = work;
            Width = 320; Height = 130; StartPosition = FormStartPosition.CenterParent; FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(cancel); Controls.Add(bar); Controls.Add(label);
            cancel.Click += (s, e) => { Cancel = true; DialogResult = DialogResult.Cancel; };
            Shown += (s, e) => { if (this.work != null) this.work(this, EventArgs.Empty); if (!Cancel) DialogResult = DialogResult.OK; };
        }

        public string Label { get { return label.Text; } set { label.Text = value; } }
        /// <summary>The number of steps (-1: unknown, a running bar).</summary>
        public int Maximum { get { return bar.Maximum; } set { if (value < 0) bar.Style = ProgressBarStyle.Marquee; else { bar.Style = ProgressBarStyle.Blocks; bar.Maximum = value; } } }
        public bool Cancel { get; private set; }
    }
}
