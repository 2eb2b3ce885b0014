// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.ControlsEx
{
    /// <summary>Popup editor for binary data, shown and edited as hex.</summary>
    public class BlobEditControl : UserControl
    {
        private readonly TextBox text = new TextBox();

        public BlobEditControl()
        {
            text.Multiline = true;
            text.ScrollBars = ScrollBars.Vertical;
            text.Dock = DockStyle.Fill;
            Controls.Add(text);
        }

        /// <summary>The bytes (or DBNull/null); the text box shows them as hex.</summary>
        public virtual object EditValue
        {
            get
            {
                string hex = text.Text.Replace(" ", "").Replace("\r", "").Replace("\n", "");
                if (hex.Length == 0) return editValue;
                byte[] bytes = new byte[hex.Length / 2];
                for (int i = 0; i < bytes.Length; i++)
                    bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
                return bytes;
            }
            set
            {
                editValue = value;
                byte[] bytes = value as byte[];
                StringBuilder sb = new StringBuilder();
                if (bytes != null)
                    foreach (byte b in bytes) sb.Append(b.ToString("X2"));
                text.Text = sb.ToString();
            }
        }
        private object editValue;
    }
}
