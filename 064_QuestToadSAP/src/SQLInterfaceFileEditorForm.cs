using System;
using System.IO;
using System.Windows.Forms;

using Quest.Toad.Util;

namespace Quest.Toad.SAP
{
    /// <summary>
    /// Edits the sql.ini interfaces file as text and saves it back to the same path.
    /// </summary>
    public class SQLInterfaceFileEditorForm : Form
    {
        private readonly TextBox textBox;
        private readonly Button saveButton;
        private readonly Button closeButton;
        private readonly string fileName;

        public SQLInterfaceFileEditorForm(string fileName)
        {
            this.fileName = fileName;

            textBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, AcceptsReturn = true, AcceptsTab = true };
            textBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f);
            saveButton = new Button { Text = Global.GetString("Save"), DialogResult = DialogResult.None };
            closeButton = new Button { Text = Global.GetString("Close"), DialogResult = DialogResult.Cancel };
            saveButton.Click += saveButton_Click;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(closeButton);
            buttons.Controls.Add(saveButton);
            Controls.Add(textBox);
            Controls.Add(buttons);
            CancelButton = closeButton;
            Width = 640;
            Height = 480;
            StartPosition = FormStartPosition.CenterParent;
            Text = string.IsNullOrEmpty(fileName) ? "sql.ini" : fileName;

            // Without a SYBASE folder there is no file to edit: the editor is read-only.
            saveButton.Enabled = !string.IsNullOrEmpty(fileName);
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                textBox.Text = File.ReadAllText(fileName).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        public string FileName => fileName;

        /// <summary>
        /// The file text as shown in the editor.
        /// </summary>
        public string FileText
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        /// <summary>
        /// Writes the text to the file (its folder is created if missing).
        /// </summary>
        public void Save()
        {
            string dir = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllText(fileName, textBox.Text);
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            Save();
            DialogResult = DialogResult.OK;
        }
    }
}
