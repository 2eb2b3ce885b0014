// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;

namespace Quest.Toad.Controls
{
    /// <summary>A panel that slides out over the side of its owner with the content given (Open/Close).</summary>
    public partial class Slider : Panel
    {
        private readonly Label _title = new Label { Dock = DockStyle.Top, Height = 18 };

        public Slider(Control owner, Control content)
        {
            Dock = DockStyle.Right;
            Width = 400;
            Visible = false;
            BorderStyle = BorderStyle.FixedSingle;
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            Controls.Add(_title);
            owner.Controls.Add(this);
        }

        public override string Text { get { return _title.Text; } set { _title.Text = value; } }
        public bool IsOpen { get { return Visible; } }

        public event EventHandler Opened;
        public event EventHandler Closed;

        public void Open()
        {
            Visible = true;
            BringToFront();
            if (Opened != null) Opened(this, EventArgs.Empty);
        }

        public void Close()
        {
            Visible = false;
            if (Closed != null) Closed(this, EventArgs.Empty);
        }
    }
}
