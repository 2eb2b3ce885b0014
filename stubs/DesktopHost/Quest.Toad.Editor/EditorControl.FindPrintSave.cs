// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using Quest.Toad.Parser;

namespace Quest.Toad.Editor
{
    public partial class EditorControl
    {
        private string lastFind;

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>The file the editor text was last saved to (null before).</summary>
        public string FileName { get; set; }

        /// <summary>Prints the editor text, one line after another.</summary>
        public PrintDocument GetPrintDocument()
        {
            var doc = new PrintDocument();
            string[] lines = (Text ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            int next = 0;
            doc.PrintPage += (s, e) =>
            {
                float y = e.MarginBounds.Top;
                while (next < lines.Length && y < e.MarginBounds.Bottom)
                {
                    e.Graphics.DrawString(lines[next++], Font, System.Drawing.Brushes.Black, e.MarginBounds.Left, y);
                    y += Font.GetHeight(e.Graphics);
                }
                e.HasMorePages = next < lines.Length;
            };
            return doc;
        }

        /// <summary>Asks for a text and selects its first occurrence.</summary>
        public void DoFind()
        {
            using (var form = new Form { Text = "Find", Width = 320, Height = 100, StartPosition = FormStartPosition.CenterParent })
            {
                var box = new TextBox { Dock = DockStyle.Top, Text = lastFind ?? SelectedText };
                var ok = new Button { Dock = DockStyle.Bottom, Text = "Find", DialogResult = DialogResult.OK };
                form.Controls.Add(box); form.Controls.Add(ok); form.AcceptButton = ok;
                if (form.ShowDialog(this) != DialogResult.OK) return;
                lastFind = box.Text;
            }
            FindFrom(0);
        }

        /// <summary>Selects the next occurrence of the last searched text.</summary>
        public void DoFindNext()
        {
            if (string.IsNullOrEmpty(lastFind)) { DoFind(); return; }
            FindFrom(Editor.SelectionStart + Editor.SelectionLength);
        }

        private void FindFrom(int start)
        {
            string text = Text ?? string.Empty;
            int at = start < text.Length ? text.IndexOf(lastFind, start, System.StringComparison.OrdinalIgnoreCase) : -1;
            if (at >= 0) Editor.Select(at, lastFind.Length);
        }

        /// <summary>Saves the editor text to a file and remembers the file name.</summary>
        public void DoFileSaveAs(string fileName)
        {
            File.WriteAllText(fileName, Text ?? string.Empty, Encoding ?? System.Text.Encoding.UTF8);
            FileName = fileName;
            IsModified = false;
        }

        /// <summary>Formats the SQL text (the formatter is not part of the host stand-in: the text stays as it is).</summary>
        public void FormatCode(IParser parser) { }
    }
}
