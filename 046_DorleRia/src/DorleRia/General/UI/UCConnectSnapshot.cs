// Own code: the panel that picks a snapshot (or script) file as a source or target.
using System;
using System.IO;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
    /// <summary>
    /// A single file field with a browse button. Every text change, typed or from the dialog,
    /// raises DataChanged with the current file name.
    /// </summary>
    public class UCConnectSnapshot : Base.UCBaseDC
    {
        private readonly TextBox m_tbFile = new TextBox();
        private readonly Button m_btnBrowse = new Button { Text = "..." };

        public event SnapshotHandler DataChanged;

        public UCConnectSnapshot()
        {
            Controls.Add(new Label { Text = "File", Left = 4, Top = 7, Width = 40 });
            m_tbFile.SetBounds(48, 4, 150, 20);
            m_tbFile.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            m_btnBrowse.SetBounds(202, 3, 26, 22);
            m_btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(m_tbFile);
            Controls.Add(m_btnBrowse);
            // Fires on each keystroke, so listeners also see partly typed paths.
            m_tbFile.TextChanged += (s, e) => { if (DataChanged != null) DataChanged(this, new SnapshotEventArgs { FileName = FileText }); };
            m_btnBrowse.Click += OnBrowse;
        }

        public string FileText { get { return m_tbFile.Text; } set { m_tbFile.Text = value ?? string.Empty; } }
        public string DialogFilter { get; set; }
        /// <summary>
        /// Filled only when the path is non-empty and File.Exists finds a file at the moment of the
        /// call; a folder path does not count.
        /// </summary>
        public bool IsFilled { get { return FileText.Length > 0 && File.Exists(FileText); } }

        private void OnBrowse(object sender, EventArgs e)
        {
            // The dialog opens at the current path and is disposed afterwards. Cancel leaves the
            // text unchanged. OK sets FileText, which raises DataChanged.
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = DialogFilter, FileName = FileText })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    FileText = dialog.FileName;
        }
    }
}
