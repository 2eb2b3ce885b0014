/*
 * Builds an Adaptive Server disk mirror, disk remirror or disk unmirror statement for a device
 * object from the form's two pages. The IsMirror and IsReMirror setters store flags that decide
 * which page is shown and which statement GetScript emits; remirror wins when both are set.
 * Initialize fills the mirror path from the device. GetScript runs CheckForErrors first and
 * returns only an error notice if anything failed; otherwise it returns a batch run in master.
 */
namespace Quest.Toad.SAP.Doe.ASE.Device
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Quest.Toad.Doe;
    using Quest.Toad.Doe.Base;
    using Quest.Toad.SAP.SQL;
    using Quest.Toad.SAP.Trl.ASE.Device;
    using Quest.Toad.Trl;
    using Quest.Toad.Controls;
    using Quest.Toad.Util;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;

    /// <summary>
    /// DeviceMirrorForm
    /// </summary>
    public class DeviceMirrorForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// When true, GetScript emits disk remirror whatever m_isMirror holds; set only through
        /// IsReMirror.
        /// </summary>
        bool m_isReMirror = false;
        /// <summary>
        /// Selects the mirror branch in GetScript and makes the path required in CheckForErrors;
        /// false means unmirror unless m_isReMirror is set.
        /// </summary>
        bool m_isMirror = false;

        private IContainer components = null;
        private DoePageControl doePageMirror;
        private DoePageControl doePageUnmirror;
        private PanelControl panelControl1;
        private PanelControl panelControl2;
        private ToadLabel toadLabel1;
        private TextEdit txtPath;
        private ToadLabel lbWritten;
        private ToadLabel lbNote;
        private CheckEdit chkWritten2;
        private CheckEdit chkWritten1;
        private CheckEdit chkAction2;
        private CheckEdit chkAction1;
        private ToadLabel lbAction;
        private CheckEdit chkDevice2;
        private CheckEdit chkDevice1;
        private ToadLabel lbDevice;

        /// <summary>
        /// Creates the form
        /// </summary>
        public DeviceMirrorForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("Device");
        }

        /// <summary>
        /// Sets IsReMirror
        /// </summary>
        public bool IsReMirror
        {
            set
            {
                m_isReMirror = value;
                // The remirror statement uses only the device name, so the path and write-mode
                // inputs on the mirror page are locked.
                panelControl1.Enabled = !m_isReMirror;
            }
        }

        public bool IsMirror
        {
            set
            {
                m_isMirror = value;
                // Shows only the page whose inputs the chosen statement reads.
                doePageMirror.ShowPage = m_isMirror;
                doePageUnmirror.ShowPage = !m_isMirror;
            }
        }

        /// <summary>
        /// Ensures input controls are valid
        /// </summary>
        /// <param name="script">Script to receive the error</param>
        private void CheckForErrors(ScriptInfo script)
        {
            // Only the mirror flag makes the path required; unmirror never checks it.
            if (m_isMirror&&string.IsNullOrEmpty(txtPath.Text))
            {
                // The mirror page and path box are passed as the error's target controls.
                ScriptError error = new ScriptError(Global.GetString("Invalid mirror path"), Global.GetString("Mirror path must be increased by a value"), 
                                    this.doePageMirror, this.txtPath, null);
                script.Errors.Add(error);
            }
        }

        /// <summary>
        /// Initializes the form
        /// </summary>
        protected override void Initialize()
        {
            if (Trl is DeviceTrl)
            {
                // A stored mirror name wins; otherwise a default path is built beside the primary
                // device file.
                if (!string.IsNullOrEmpty((Trl as DeviceTrl).MirrorName))
                {
                    txtPath.Text = (Trl as DeviceTrl).MirrorName;
                }
                else
                {
                    // Example: physical name C:\data\dev1.dat and device name dev1 give
                    // C:\data\dev1_mirror.dat; FileInfo parses the path on the client side.
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo((Trl as DeviceTrl).PhysicalDeviceName);
                    txtPath.Text = fileInfo.DirectoryName + @"\" + Trl.Name + @"_mirror.dat";
                }

            }
        }

        /// <summary>
        /// Determines if the form handles a specific type of class
        /// </summary>
        /// <param name="trl">Object to inspect</param>
        /// <returns>Whether this form handles the type of object</returns>
        protected override bool HandleType(ITrl trl)
        {
            return trl is DeviceTrl;
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a quoted literal
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            // Null passes through unchanged; for example it's becomes it''s.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Generates the script for the update
        /// </summary>
        /// <returns>Results of the script</returns>
        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();

            CheckForErrors(script);
            // Created before the error test because both the error return and the success return
            // carry it.
            NotificationInfo info = new NotificationInfo(Notification.ObjectActivity.Update, Trl);

            // Any error stops generation, so the script holds only the two comment lines and no
            // SQL.
            if (script.Errors.Count > 0)
            {
                info.Append(Global.GetString("-- Errors encountered generating script"));
                info.Append("\n");
                info.Append(Global.GetString("-- Select items in the error list to the left"));

                script.NotificationInfo.Add(info);
                return script;
            }

            // Batch mode and the switch to master come first, since every statement below is
            // issued in master.
            AseSqlBuilder sqlBuilder = new AseSqlBuilder(Trl.Connection) { Batch = true };
            sqlBuilder.Use("master");


            // Checked before m_isMirror, so remirror wins when both flags are set.
            if (m_isReMirror)
            {
                //disk remirror name = 'DEV_name'
                sqlBuilder.Append(string.Format("disk remirror name='{0}'", EscapeLiteral(Trl.Name)));
            }
            else if (m_isMirror)
            {
                //disk mirror name = 'DEV_name',   mirror = 'dsk_pathname'[, writes = {serial|noserial}]

                string statement = "disk mirror name='{0}', mirror='{1}', writes = '{2}'";
                // Example: device dev1, path /db/m.dat and the serial radio checked give disk
                // mirror name='dev1', mirror='/db/m.dat', writes = 'serial'. chkWritten2 is never
                // read; it matters only by leaving chkWritten1 unchecked.
                sqlBuilder.Append(string.Format(statement, EscapeLiteral(Trl.Name), EscapeLiteral(txtPath.Text), chkWritten1.Checked?"serial":"noserial"));
            }
            else 
            {
                //disk unmirror name = 'DEV_name' 
                //[, side = {'primary' | 'secondary' } ]
                //[, mode = {retain | remove} ]

                string statement = "disk unmirror name = '{0}' ";

                sqlBuilder.Append(string.Format(statement, EscapeLiteral(Trl.Name)));

                // Only the Primary radio adds a side clause; with Secondary checked, the default,
                // no side is written.
                if (chkDevice1.Checked)
                {
                    sqlBuilder.Append(string.Format(", side = '{0}'", "primary"));
                }

                // A mode clause is written only for Disable permanently; Disable temporarily adds
                // nothing.
                if (chkAction2.Checked)
                {
                    sqlBuilder.Append(string.Format(", mode = {0}", "remove"));
                }
            }

            // The whole batch becomes the notification text the script returns.
            info.Append(sqlBuilder.ToString());

            script.NotificationInfo.Add(info);

            return script;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer-owned components before the base form disposes its own.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Two pages sit at the same spot, each filled by a panel; the radios share groups 1
        /// (writes), 2 (side) and 3 (mode), and the ones checked at start are serial, Secondary and
        /// Disable temporarily.
        /// </summary>
        private void InitializeComponent()
        {
            this.doePageMirror = new DoePageControl();
            this.panelControl1 = new PanelControl();
            this.chkWritten2 = new CheckEdit();
            this.chkWritten1 = new CheckEdit();
            this.lbNote = new ToadLabel();
            this.lbWritten = new ToadLabel();
            this.txtPath = new TextEdit();
            this.toadLabel1 = new ToadLabel();
            this.doePageUnmirror = new DoePageControl();
            this.panelControl2 = new PanelControl();
            this.chkAction2 = new CheckEdit();
            this.chkAction1 = new CheckEdit();
            this.lbAction = new ToadLabel();
            this.chkDevice2 = new CheckEdit();
            this.chkDevice1 = new CheckEdit();
            this.lbDevice = new ToadLabel();
            this.doePageMirror.SuspendLayout();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)(this.chkWritten2.Properties)).BeginInit();
            ((ISupportInitialize)(this.chkWritten1.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtPath.Properties)).BeginInit();
            this.doePageUnmirror.SuspendLayout();
            ((ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((ISupportInitialize)(this.chkAction2.Properties)).BeginInit();
            ((ISupportInitialize)(this.chkAction1.Properties)).BeginInit();
            ((ISupportInitialize)(this.chkDevice2.Properties)).BeginInit();
            ((ISupportInitialize)(this.chkDevice1.Properties)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageMirror
            // 
            this.doePageMirror.Controls.Add(this.panelControl1);
            this.doePageMirror.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageMirror, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageMirror, "");
            this.doePageMirror.ImageIndex = 44;
            this.doePageMirror.Location = new Point(144, 31);
            this.doePageMirror.Name = "doePageMirror";
            this.doePageMirror.ShowLabel = false;
            this.doePageMirror.ShowPage = true;
            this.doePageMirror.Size = new Size(480, 365);
            this.doePageMirror.TabIndex = 0;
            this.doePageMirror.Text = "Mirror Device";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.chkWritten2);
            this.panelControl1.Controls.Add(this.chkWritten1);
            this.panelControl1.Controls.Add(this.lbNote);
            this.panelControl1.Controls.Add(this.lbWritten);
            this.panelControl1.Controls.Add(this.txtPath);
            this.panelControl1.Controls.Add(this.toadLabel1);
            this.panelControl1.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(480, 365);
            this.panelControl1.TabIndex = 0;
            // 
            // chkWritten2
            // 
            this.chkWritten2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.chkWritten2, "");
            this.helpTopicProvider.SetHelpTopic(this.chkWritten2, "");
            this.chkWritten2.Location = new Point(92, 104);
            this.chkWritten2.Name = "chkWritten2";
            this.chkWritten2.Properties.AutoWidth = true;
            this.chkWritten2.Properties.Caption = "In parallel with primary writes(noserial)";
            this.chkWritten2.Properties.CheckStyle = CheckStyles.Radio;
            this.chkWritten2.Properties.RadioGroupIndex = 1;
            this.chkWritten2.Size = new Size(209, 19);
            this.chkWritten2.TabIndex = 36;
            this.chkWritten2.TabStop = false;
            // 
            // chkWritten1
            // 
            this.chkWritten1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.chkWritten1.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.chkWritten1, "");
            this.helpTopicProvider.SetHelpTopic(this.chkWritten1, "");
            this.chkWritten1.Location = new Point(92, 75);
            this.chkWritten1.Name = "chkWritten1";
            this.chkWritten1.Properties.AutoWidth = true;
            this.chkWritten1.Properties.Caption = "After primary is written(serial)";
            this.chkWritten1.Properties.CheckStyle = CheckStyles.Radio;
            this.chkWritten1.Properties.RadioGroupIndex = 1;
            this.chkWritten1.Size = new Size(167, 19);
            this.chkWritten1.TabIndex = 35;
            // 
            // lbNote
            // 
            this.lbNote.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lbNote.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.lbNote, null);
            this.helpTopicProvider.SetHelpFile(this.lbNote, "");
            this.helpTopicProvider.SetHelpTopic(this.lbNote, "");
            this.lbNote.ImeMode = ImeMode.NoControl;
            this.lbNote.Location = new Point(92, 37);
            this.lbNote.Name = "lbNote";
            this.lbNote.Size = new Size(221, 13);
            this.lbNote.TabIndex = 34;
            this.lbNote.Text = "Note: This file name is relative to the server.";
            this.lbNote.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbWritten
            // 
            this.lbWritten.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.lbWritten, null);
            this.helpTopicProvider.SetHelpFile(this.lbWritten, "");
            this.helpTopicProvider.SetHelpTopic(this.lbWritten, "");
            this.lbWritten.ImeMode = ImeMode.NoControl;
            this.lbWritten.Location = new Point(7, 78);
            this.lbWritten.Name = "lbWritten";
            this.lbWritten.Size = new Size(76, 13);
            this.lbWritten.TabIndex = 33;
            this.lbWritten.Text = "Mirror written:";
            this.lbWritten.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtPath
            // 
            this.txtPath.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.txtPath, "");
            this.helpTopicProvider.SetHelpTopic(this.txtPath, "");
            this.txtPath.Location = new Point(95, 14);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new Size(373, 20);
            this.txtPath.TabIndex = 32;
            // 
            // toadLabel1
            // 
            this.toadLabel1.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.toadLabel1, null);
            this.helpTopicProvider.SetHelpFile(this.toadLabel1, "");
            this.helpTopicProvider.SetHelpTopic(this.toadLabel1, "");
            this.toadLabel1.ImeMode = ImeMode.NoControl;
            this.toadLabel1.Location = new Point(19, 17);
            this.toadLabel1.Name = "toadLabel1";
            this.toadLabel1.Size = new Size(64, 13);
            this.toadLabel1.TabIndex = 31;
            this.toadLabel1.Text = "Mirror path:";
            this.toadLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // doePageUnmirror
            // 
            this.doePageUnmirror.Controls.Add(this.panelControl2);
            this.doePageUnmirror.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageUnmirror, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageUnmirror, "");
            this.doePageUnmirror.ImageIndex = 44;
            this.doePageUnmirror.Location = new Point(144, 31);
            this.doePageUnmirror.Name = "doePageUnmirror";
            this.doePageUnmirror.ShowLabel = false;
            this.doePageUnmirror.ShowPage = true;
            this.doePageUnmirror.Size = new Size(480, 365);
            this.doePageUnmirror.TabIndex = 0;
            this.doePageUnmirror.Text = "Unmirror Device";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.chkAction2);
            this.panelControl2.Controls.Add(this.chkAction1);
            this.panelControl2.Controls.Add(this.lbAction);
            this.panelControl2.Controls.Add(this.chkDevice2);
            this.panelControl2.Controls.Add(this.chkDevice1);
            this.panelControl2.Controls.Add(this.lbDevice);
            this.panelControl2.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Location = new Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new Size(480, 365);
            this.panelControl2.TabIndex = 1;
            // 
            // chkAction2
            // 
            this.chkAction2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.chkAction2, "");
            this.helpTopicProvider.SetHelpTopic(this.chkAction2, "");
            this.chkAction2.Location = new Point(69, 110);
            this.chkAction2.Name = "chkAction2";
            this.chkAction2.Properties.AutoWidth = true;
            this.chkAction2.Properties.Caption = "Disable permanently";
            this.chkAction2.Properties.CheckStyle = CheckStyles.Radio;
            this.chkAction2.Properties.RadioGroupIndex = 3;
            this.chkAction2.Size = new Size(120, 19);
            this.chkAction2.TabIndex = 42;
            this.chkAction2.TabStop = false;
            // 
            // chkAction1
            // 
            this.chkAction1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.chkAction1.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.chkAction1, "");
            this.helpTopicProvider.SetHelpTopic(this.chkAction1, "");
            this.chkAction1.Location = new Point(69, 81);
            this.chkAction1.Name = "chkAction1";
            this.chkAction1.Properties.AutoWidth = true;
            this.chkAction1.Properties.Caption = "Disable temporarily";
            this.chkAction1.Properties.CheckStyle = CheckStyles.Radio;
            this.chkAction1.Properties.RadioGroupIndex = 3;
            this.chkAction1.Size = new Size(114, 19);
            this.chkAction1.TabIndex = 41;
            // 
            // lbAction
            // 
            this.lbAction.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.lbAction, null);
            this.helpTopicProvider.SetHelpFile(this.lbAction, "");
            this.helpTopicProvider.SetHelpTopic(this.lbAction, "");
            this.lbAction.ImeMode = ImeMode.NoControl;
            this.lbAction.Location = new Point(20, 83);
            this.lbAction.Name = "lbAction";
            this.lbAction.Size = new Size(41, 13);
            this.lbAction.TabIndex = 40;
            this.lbAction.Text = "Acrion:";
            this.lbAction.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chkDevice2
            // 
            this.chkDevice2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.chkDevice2.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.chkDevice2, "");
            this.helpTopicProvider.SetHelpTopic(this.chkDevice2, "");
            this.chkDevice2.Location = new Point(69, 46);
            this.chkDevice2.Name = "chkDevice2";
            this.chkDevice2.Properties.AutoWidth = true;
            this.chkDevice2.Properties.Caption = "Secondary(mirror)";
            this.chkDevice2.Properties.CheckStyle = CheckStyles.Radio;
            this.chkDevice2.Properties.RadioGroupIndex = 2;
            this.chkDevice2.Size = new Size(110, 19);
            this.chkDevice2.TabIndex = 39;
            // 
            // chkDevice1
            // 
            this.chkDevice1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.chkDevice1, "");
            this.helpTopicProvider.SetHelpTopic(this.chkDevice1, "");
            this.chkDevice1.Location = new Point(69, 17);
            this.chkDevice1.Name = "chkDevice1";
            this.chkDevice1.Properties.AutoWidth = true;
            this.chkDevice1.Properties.Caption = "Primary";
            this.chkDevice1.Properties.CheckStyle = CheckStyles.Radio;
            this.chkDevice1.Properties.RadioGroupIndex = 2;
            this.chkDevice1.Size = new Size(59, 19);
            this.chkDevice1.TabIndex = 38;
            this.chkDevice1.TabStop = false;
            // 
            // lbDevice
            // 
            this.lbDevice.AutoSize = true;
            this.globalImageListManager.SetGlobalImages(this.lbDevice, null);
            this.helpTopicProvider.SetHelpFile(this.lbDevice, "");
            this.helpTopicProvider.SetHelpTopic(this.lbDevice, "");
            this.lbDevice.ImeMode = ImeMode.NoControl;
            this.lbDevice.Location = new Point(20, 19);
            this.lbDevice.Name = "lbDevice";
            this.lbDevice.Size = new Size(43, 13);
            this.lbDevice.TabIndex = 37;
            this.lbDevice.Text = "Device:";
            this.lbDevice.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // DeviceMirrorForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(624, 429);
            this.Controls.Add(this.doePageUnmirror);
            this.Controls.Add(this.doePageMirror);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "DeviceMirrorForm";
            this.Pages.AddRange(new DoePageControl[] {
            this.doePageMirror,
            this.doePageUnmirror});
            this.ShowSqlPage = true;
            this.Text = "Mirror Device - {0}";
            this.Controls.SetChildIndex(this.doePageMirror, 0);
            this.Controls.SetChildIndex(this.doePageUnmirror, 0);
            this.doePageMirror.ResumeLayout(false);
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((ISupportInitialize)(this.chkWritten2.Properties)).EndInit();
            ((ISupportInitialize)(this.chkWritten1.Properties)).EndInit();
            ((ISupportInitialize)(this.txtPath.Properties)).EndInit();
            this.doePageUnmirror.ResumeLayout(false);
            ((ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((ISupportInitialize)(this.chkAction2.Properties)).EndInit();
            ((ISupportInitialize)(this.chkAction1.Properties)).EndInit();
            ((ISupportInitialize)(this.chkDevice2.Properties)).EndInit();
            ((ISupportInitialize)(this.chkDevice1.Properties)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
