/*
 * Builds the temporary dbspace page: a path, a size and a reserve for the temporary dbspace file
 * with a raw-device check box, then the transaction log and IQ message file paths. Each property
 * reads or writes its editor directly, and the numeric ones cast the editor's decimal value to
 * int. Everything is added bottom-up, since the last Top-docked control is placed uppermost, so
 * the temporary dbspace path ends at the top and the message file path at the bottom.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Database
{
    /// <summary>
    /// Wizard page with the temporary dbspace file (its size and reserve in MB, or a raw device),
    /// the transaction log file and the IQ message file.
    /// </summary>
    public class TemporaryDBSpaceConfigurationControl : BaseUserControlWithTrl
    {
        private readonly TextEdit textEdit_temporaryDBSpaceFile;
        private readonly CalcEdit calcEdit_temporaryDBSpaceSize;
        private readonly CalcEdit calcEdit_temporaryDBSpaceReserve;
        private readonly CheckEdit checkEdit_rawDevice;
        private readonly TextEdit textEdit_logFile;
        private readonly TextEdit textEdit_messageFile;

        public TemporaryDBSpaceConfigurationControl()
        {
            this.textEdit_temporaryDBSpaceFile = new TextEdit { Dock = DockStyle.Top };
            // Size starts at 100 and reserve at 0, both limited to 0 through int.MaxValue, so the
            // int casts in the properties cannot overflow.
            this.calcEdit_temporaryDBSpaceSize = new CalcEdit { Dock = DockStyle.Top, Minimum = 0, Maximum = int.MaxValue, Value = 100 };
            this.calcEdit_temporaryDBSpaceReserve = new CalcEdit { Dock = DockStyle.Top, Minimum = 0, Maximum = int.MaxValue, Value = 0 };
            this.checkEdit_rawDevice = new CheckEdit { Dock = DockStyle.Top, Text = Global.GetString("Temporary dbspace file is a raw device") };
            // Checking raw device disables only the size editor; the reserve stays editable, and
            // the size keeps its value, which TemporaryDBSpaceFileSize still returns.
            this.checkEdit_rawDevice.CheckedChanged += (s, e) => this.calcEdit_temporaryDBSpaceSize.Enabled = !this.checkEdit_rawDevice.Checked;
            this.textEdit_logFile = new TextEdit { Dock = DockStyle.Top };
            this.textEdit_messageFile = new TextEdit { Dock = DockStyle.Top };
            // The message file path is added first, so it is docked lowest, just under the
            // transaction log path.
            this.Controls.Add(this.textEdit_messageFile);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Path of IQ message file:") });
            this.Controls.Add(this.textEdit_logFile);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Path of transaction log file:") });
            this.Controls.Add(this.checkEdit_rawDevice);
            this.Controls.Add(this.calcEdit_temporaryDBSpaceReserve);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Temporary dbspace reserve (MB):") });
            this.Controls.Add(this.calcEdit_temporaryDBSpaceSize);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Temporary dbspace size (MB):") });
            this.Controls.Add(this.textEdit_temporaryDBSpaceFile);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Path of temporary dbspace file:") });
        }

        /// <summary>
        /// The text passes through as typed, with no trimming or check that the path exists.
        /// </summary>
        public string PathOfTemporaryDBSpaceFile
        {
            get { return this.textEdit_temporaryDBSpaceFile.Text; }
            set { this.textEdit_temporaryDBSpaceFile.Text = value; }
        }

        public string PathOfLogFile
        {
            get { return this.textEdit_logFile.Text; }
            set { this.textEdit_logFile.Text = value; }
        }

        public string PathOfMessageFile
        {
            get { return this.textEdit_messageFile.Text; }
            set { this.textEdit_messageFile.Text = value; }
        }

        public int TemporaryDBSpaceFileSize
        {
            // The cast truncates any fraction the editor holds, e.g. 100.7 gives 100.
            get { return (int)this.calcEdit_temporaryDBSpaceSize.Value; }
            set { this.calcEdit_temporaryDBSpaceSize.Value = value; }
        }

        public int TemporaryDBSpaceFileReserveSize
        {
            get { return (int)this.calcEdit_temporaryDBSpaceReserve.Value; }
            set { this.calcEdit_temporaryDBSpaceReserve.Value = value; }
        }

        public bool TemporaryDBSpaceFileRawDevice
        {
            get { return this.checkEdit_rawDevice.Checked; }
            set { this.checkEdit_rawDevice.Checked = value; }
        }

        /// <summary>
        /// The temporary dbspace and log editors are handed out as controls; the message file is
        /// reachable only through PathOfMessageFile.
        /// </summary>
        public TextEdit TextEditTemporaryDBSpaceFile
        {
            get { return this.textEdit_temporaryDBSpaceFile; }
        }

        public TextEdit TextEditLogFile
        {
            get { return this.textEdit_logFile; }
        }
    }
}
