// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Linq;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp;

namespace Quest.Toad.FTP
{
    /// <summary>
    /// Lets the user walk the server's folders (double click opens one, ".." goes up) and choose
    /// the shown folder (or, for the file dialog, a file in it).
    /// </summary>
    public class FTPFolderBrowserDialog : Form
    {
        private readonly TextBox pathBox = new TextBox { Dock = DockStyle.Top, ReadOnly = true };
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill };
        private readonly bool windowsPaths;
        private readonly bool chooseFile;
        private string path;

        public FTPFolderBrowserDialog(ToadFTPConnection ftp, string directory, bool isWindows)
            : this(ftp, directory, isWindows, false)
        {
        }

        protected FTPFolderBrowserDialog(ToadFTPConnection ftp, string directory, bool isWindows, bool chooseFile)
        {
            FTPConnection = ftp;
            windowsPaths = isWindows;
            this.chooseFile = chooseFile;
            Text = chooseFile ? "Select FTP File" : "Select FTP Folder";
            Width = 420;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(list);
            Controls.Add(pathBox);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            list.DoubleClick += (s, e) => Open(list.SelectedItem as FTPFile);
            ok.Click += (s, e) =>
            {
                FTPFile item = list.SelectedItem as FTPFile;
                if (this.chooseFile && item != null && !item.Dir)
                    SelectedFile = Combine(path, item.Name);
                SelectedPath = path;
            };
            Show(string.IsNullOrEmpty(directory) ? "/" : directory);
        }

        public ToadFTPConnection FTPConnection { get; private set; }

        public string SelectedPath { get; private set; }

        public string SelectedFile { get; private set; }

        private string Combine(string dir, string name)
        {
            string sep = windowsPaths ? "\\" : "/";
            return dir.EndsWith(sep, StringComparison.Ordinal) ? dir + name : dir + sep + name;
        }

        private void Open(FTPFile item)
        {
            if (item == null || !item.Dir)
                return;
            if (item.Name == "..")
            {
                char sep = windowsPaths ? '\\' : '/';
                int cut = path.TrimEnd(sep).LastIndexOf(sep);
                Show(cut <= 0 ? sep.ToString() : path.Substring(0, cut));
            }
            else
                Show(Combine(path, item.Name));
        }

        private void Show(string directory)
        {
            path = directory;
            pathBox.Text = directory;
            list.Items.Clear();
            list.Items.Add(new FTPFile { Name = "..", Dir = true });
            if (FTPConnection == null || !FTPConnection.IsConnected)
                return;
            try
            {
                foreach (FTPFile file in FTPConnection.GetFileInfos(directory, false).Where(f => f.Dir || chooseFile))
                    list.Items.Add(file);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
