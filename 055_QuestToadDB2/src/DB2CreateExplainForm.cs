/*
 * Runs a modal dialog that asks where to create explain tables: a tablespace and, on "DB2ZOS"
 * connections, first a database, plus a create-index option. The caller constructs the dialog with
 * a connection, calls Show with a message and a warning, and then reads Tablespace, Database and
 * CreateIndex. Show builds two static Sql definitions on first use, wraps them in SqlTrl objects
 * and binds these to the combo boxes. The TextChanged handlers then enable the Yes button and pass
 * the chosen database to the tablespace query as its parameter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Doe.Components;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2 {
    public sealed class DB2CreateExplainForm : BaseModalForm {
        /// <summary>
        /// Database list query, built on the first Show call and then shared by every instance; it
        /// holds only a "DB2ZOS" 8.1 variant, so only the z/OS branch of Show uses it.
        /// </summary>
        private static Sql explainDBSql;

        /// <summary>
        /// Tablespace list query with variants keyed by connection type and version; the "DB2ZOS"
        /// variants take a "?" parameter that trlCbDatabase_TextChanged fills with the chosen
        /// database name.
        /// </summary>
        private static Sql explainTSSql;

        private readonly DB2ToadConnection connection;

        private TrlComboBoxEdit trlCbDatabase;
        private TrlComboBoxEdit trlCbTablespace;
        private PictureBox pbImage;
        private LabelControl lblMessage;
        private LabelControl lblConnection1;
        private LabelControl lblConnection2;
        private LabelControl lblDatabase;
        private LabelControl lblTablespace;
        private XtraUserControl pnlButtons;
        private SimpleButton btnCancel;
        private SimpleButton btnYes;
        private CheckEdit ckbCreateIndex;
        private LabelControl lblWarning;

        /// <summary>
        /// Draws the stock warning icon at the top-left corner of the picture box on every repaint.
        /// </summary>
        private void pbImage_Paint(object sender, PaintEventArgs e) {
            e.Graphics.DrawIcon(SystemIcons.Warning, 0, 0);
        }

        public DB2CreateExplainForm(DB2ToadConnection conn) {
            InitializeComponent();
            connection = conn;
            lblConnection2.Text = conn.ToString();
        }

        /// <summary>
        /// Returns an empty string when nothing is entered; for "DB2" connections a name picked
        /// from the fetched list is quoted by the connection's scheme only if that scheme says it
        /// needs quoting, while typed text and "DB2ZOS" values come back as entered.
        /// </summary>
        public string Tablespace {
            get {
                var res = trlCbTablespace.Text;
                if (string.IsNullOrEmpty(res)) {
                    res = string.Empty;
                } else if (connection.Type == "DB2") {
                    if (trlCbTablespace.IsPreExistedSelect && connection.Scheme.NeedsQuoteInSql(connection, res)) {
                        res = connection.Scheme.Quote(connection, res, true);
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when no database is entered.
        /// </summary>
        public string Database {
            get {
                if (string.IsNullOrEmpty(trlCbDatabase.Text)) {
                    return string.Empty;
                }
                return trlCbDatabase.Text;
            }
        }

        public bool CreateIndex {
            get {
                return ckbCreateIndex.Checked;
            }
        }

        /// <summary>
        /// Sets up the controls for the connection type, blocks until the user closes the dialog,
        /// and returns Yes from btnYes or Cancel from btnCancel.
        /// </summary>
        public DialogResult Show(string message, string warning) {
            lblMessage.Text = message;
            if (explainTSSql == null) {
                explainTSSql = new Sql(typeof(SqlTrl), "ListExplainTablespaces", "List Tablespaces for Explain Tables", "SELECT TBSPACE FROM SYSCAT.TABLESPACES WHERE DATATYPE = 'A' AND TBSPACE NOT LIKE 'SYS%' AND TBSPACE NOT LIKE 'IBM%' ORDER BY 1 FOR FETCH ONLY WITH UR", "DB2", "8.1");
                explainTSSql.Add("SELECT TBSPACE FROM SYSCAT.TABLESPACES WHERE DATATYPE IN ('L', 'A') AND TBSPACE NOT LIKE 'SYS%' AND TBSPACE NOT LIKE 'IBM%' ORDER BY 1 FOR FETCH ONLY WITH UR", "DB2", "9.1");
                explainTSSql.Add("SELECT SYSIBM.RTRIM(NAME) AS NAME FROM SYSIBM.SYSTABLESPACE WHERE DBNAME = ? AND TYPE <> 'O' AND IMPLICIT <> 'Y' AND PGSIZE >= 8 AND ENCODING_SCHEME = 'E' ORDER BY 1 FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
                explainTSSql.Add("SELECT SYSIBM.RTRIM(NAME) AS NAME FROM SYSIBM.SYSTABLESPACE WHERE DBNAME = ? AND TYPE <> 'O' AND IMPLICIT <> 'Y' AND PGSIZE >= 8 AND ENCODING_SCHEME = 'U' ORDER BY 1 FOR FETCH ONLY WITH UR", "DB2ZOS", "9.1");
            }
            if (explainDBSql == null) {
                explainDBSql = new Sql(typeof(SqlTrl), "ListExplainDatabases", "List Databases for Explain Tables", "SELECT SYSIBM.RTRIM(NAME)NAME FROM SYSIBM.SYSDATABASE WHERE SYSIBM.RTRIM(NAME) NOT IN ('DSNDB01', 'DSNDB06', 'DSNDB07', 'DSNRLST') ORDER BY 1 FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
            }

            // Each call builds a new SqlTrl whose key combines the connection type's location with
            // a fixed suffix.
            string explainTablespaceKey = String.Concat(connection.TypeTrl.Location, "EXPLAINTABLESPACE/QUEST_SCHEMA_PLACE_HOLDER");
            var explainTablespaceTrl = new SqlTrl(explainTablespaceKey, connection);

            // Yes stays disabled until a TextChanged handler sees a non-empty selection.
            btnYes.Enabled = false;
            // Non-z/OS path: the database row and warning are hidden, and the tablespace controls
            // move into the database row's place so the form shows no empty gap.
            if (connection.Type != "DB2ZOS") {
                lblDatabase.Visible = false;
                trlCbDatabase.Visible = false;
                lblWarning.Visible = false;
                lblTablespace.Location = lblDatabase.Location;
                trlCbTablespace.Location = trlCbDatabase.Location;
                explainTablespaceTrl.Sql = explainTSSql;
                explainTablespaceTrl.Description = DB2Captions.Tablespaces;
                // Clears any cached result so the list is fetched again for this connection.
                explainTablespaceTrl.InvalidateCache();
                trlCbTablespace.Trl = explainTablespaceTrl;
            } else {
                // The z/OS path forces the option off and hides it, so CreateIndex returns false
                // there.
                ckbCreateIndex.Checked = false;
                ckbCreateIndex.Visible = false;

                if (!string.IsNullOrEmpty(warning)) {
                    lblWarning.Text = warning;
                } else {
                    lblWarning.Visible = false;
                }

                string explainDatabaseKey = String.Concat(connection.TypeTrl.Location, "EXPLAINDATABASES/QUEST_SCHEMA_PLACE_HOLDER");
                var explainDatabaseTrl = new SqlTrl(explainDatabaseKey, connection);

                explainDatabaseTrl.Sql = explainDBSql;
                explainDatabaseTrl.Description = GlobalString.Databases;
                explainDatabaseTrl.InvalidateCache();
                trlCbDatabase.Trl = explainDatabaseTrl;

                // The tablespace list stays disabled because the z/OS query cannot run until a
                // database name is supplied as its parameter.
                lblTablespace.Enabled = false;
                trlCbTablespace.Enabled = false;
                explainTablespaceTrl.Sql = explainTSSql;
                explainTablespaceTrl.Description = DB2Captions.Tablespaces;
                explainTablespaceTrl.InvalidateCache();
                trlCbTablespace.Trl = explainTablespaceTrl;
            }
            ShowDialog(Global.MainForm);
            return DialogResult;
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DB2CreateExplainForm));
            lblConnection1 = new LabelControl();
            lblConnection2 = new LabelControl();
            trlCbDatabase = new TrlComboBoxEdit();
            trlCbTablespace = new TrlComboBoxEdit();
            lblDatabase = new LabelControl();
            lblTablespace = new LabelControl();
            pbImage = new PictureBox();
            lblMessage = new LabelControl();
            pnlButtons = new XtraUserControl();
            btnCancel = new SimpleButton();
            btnYes = new SimpleButton();
            ckbCreateIndex = new CheckEdit();
            lblWarning = new LabelControl();
            ((ISupportInitialize)trlCbDatabase.Properties).BeginInit();
            ((ISupportInitialize)trlCbTablespace.Properties).BeginInit();
            ((ISupportInitialize)pbImage).BeginInit();
            pnlButtons.SuspendLayout();
            ((ISupportInitialize)ckbCreateIndex.Properties).BeginInit();
            SuspendLayout();
            // 
            // lblConnection1
            // 
            resources.ApplyResources(lblConnection1, "lblConnection1");
            helpTopicProvider.SetHelpFile(lblConnection1, "");
            helpTopicProvider.SetHelpTopic(lblConnection1, "");
            lblConnection1.Name = "lblConnection1";
            // 
            // lblConnection2
            // 
            resources.ApplyResources(lblConnection2, "lblConnection2");
            helpTopicProvider.SetHelpFile(lblConnection2, "");
            helpTopicProvider.SetHelpTopic(lblConnection2, "");
            lblConnection2.Name = "lblConnection2";
            // 
            // trlCbDatabase
            // 
            resources.ApplyResources(trlCbDatabase, "trlCbDatabase");
            trlCbDatabase.DisplayType = default(TrlDisplayType);
            helpTopicProvider.SetHelpFile(trlCbDatabase, "");
            helpTopicProvider.SetHelpTopic(trlCbDatabase, "");
            trlCbDatabase.IsPreExistedSelect = false;
            trlCbDatabase.LocalFilterinfo = null;
            trlCbDatabase.Name = "trlCbDatabase";
            trlCbDatabase.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            trlCbDatabase.TextChanged += new EventHandler(trlCbDatabase_TextChanged);
            // 
            // trlCbTablespace
            // 
            resources.ApplyResources(trlCbTablespace, "trlCbTablespace");
            trlCbTablespace.DisplayType = default(TrlDisplayType);
            helpTopicProvider.SetHelpFile(trlCbTablespace, "");
            helpTopicProvider.SetHelpTopic(trlCbTablespace, "");
            trlCbTablespace.IsPreExistedSelect = false;
            trlCbTablespace.LocalFilterinfo = null;
            trlCbTablespace.Name = "trlCbTablespace";
            trlCbTablespace.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            trlCbTablespace.TextChanged += new EventHandler(trlCbTablespace_TextChanged);
            // 
            // lblDatabase
            // 
            resources.ApplyResources(lblDatabase, "lblDatabase");
            helpTopicProvider.SetHelpFile(lblDatabase, "");
            helpTopicProvider.SetHelpTopic(lblDatabase, "");
            lblDatabase.Name = "lblDatabase";
            // 
            // lblTablespace
            // 
            resources.ApplyResources(lblTablespace, "lblTablespace");
            helpTopicProvider.SetHelpFile(lblTablespace, "");
            helpTopicProvider.SetHelpTopic(lblTablespace, "");
            lblTablespace.Name = "lblTablespace";
            // 
            // pbImage
            // 
            helpTopicProvider.SetHelpFile(pbImage, "");
            helpTopicProvider.SetHelpTopic(pbImage, "");
            resources.ApplyResources(pbImage, "pbImage");
            pbImage.Name = "pbImage";
            toolTip.SetSuperTip(pbImage, null);
            pbImage.TabStop = false;
            pbImage.Paint += new PaintEventHandler(pbImage_Paint);
            // 
            // lblMessage
            // 
            resources.ApplyResources(lblMessage, "lblMessage");
            lblMessage.Appearance.Options.UseTextOptions = true;
            lblMessage.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblMessage.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            lblMessage.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            helpTopicProvider.SetHelpFile(lblMessage, "");
            helpTopicProvider.SetHelpTopic(lblMessage, "");
            lblMessage.Name = "lblMessage";
            // 
            // pnlButtons
            // 
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnYes);
            resources.ApplyResources(pnlButtons, "pnlButtons");
            helpTopicProvider.SetHelpFile(pnlButtons, "");
            helpTopicProvider.SetHelpTopic(pnlButtons, "");
            pnlButtons.Name = "pnlButtons";
            toolTip.SetSuperTip(pnlButtons, null);
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            helpTopicProvider.SetHelpFile(btnCancel, "");
            helpTopicProvider.SetHelpTopic(btnCancel, "");
            btnCancel.Name = "btnCancel";
            // 
            // btnYes
            // 
            resources.ApplyResources(btnYes, "btnYes");
            btnYes.DialogResult = DialogResult.Yes;
            helpTopicProvider.SetHelpFile(btnYes, "");
            helpTopicProvider.SetHelpTopic(btnYes, "");
            btnYes.Name = "btnYes";
            // 
            // ckbCreateIndex
            // 
            resources.ApplyResources(ckbCreateIndex, "ckbCreateIndex");
            helpTopicProvider.SetHelpFile(ckbCreateIndex, "");
            helpTopicProvider.SetHelpTopic(ckbCreateIndex, "");
            ckbCreateIndex.Name = "ckbCreateIndex";
            ckbCreateIndex.Properties.Caption = resources.GetString("ckbCreateIndex.Properties.Caption");
            // 
            // lblWarning
            // 
            resources.ApplyResources(lblWarning, "lblWarning");
            lblWarning.Appearance.Options.UseTextOptions = true;
            lblWarning.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblWarning.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            lblWarning.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            helpTopicProvider.SetHelpFile(lblWarning, "");
            helpTopicProvider.SetHelpTopic(lblWarning, "");
            lblWarning.Name = "lblWarning";
            // 
            // DB2CreateExplainForm
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(pnlButtons);
            Controls.Add(lblMessage);
            Controls.Add(pbImage);
            Controls.Add(lblTablespace);
            Controls.Add(lblDatabase);
            Controls.Add(trlCbTablespace);
            Controls.Add(trlCbDatabase);
            Controls.Add(lblConnection2);
            Controls.Add(lblConnection1);
            Controls.Add(ckbCreateIndex);
            Controls.Add(lblWarning);
            FormBorderStyle = FormBorderStyle.Sizable;
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "DB2CreateExplainForm";
            SizeGripStyle = SizeGripStyle.Show;
            toolTip.SetSuperTip(this, null);
            Load += new EventHandler(DB2CreateExplainForm_Load);
            ((ISupportInitialize)trlCbDatabase.Properties).EndInit();
            ((ISupportInitialize)trlCbTablespace.Properties).EndInit();
            ((ISupportInitialize)pbImage).EndInit();
            pnlButtons.ResumeLayout(false);
            ((ISupportInitialize)ckbCreateIndex.Properties).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// On "DB2ZOS" a non-empty database is enough to enable Yes, even while the tablespace is
        /// blank. The tablespace text is cleared on every change, since an earlier pick may belong
        /// to another database; this also raises trlCbTablespace_TextChanged.
        /// </summary>
        private void trlCbDatabase_TextChanged(object sender, EventArgs e) {
            if (!string.IsNullOrEmpty(trlCbDatabase.Text)) {
                lblTablespace.Enabled = true;
                ((SqlTrl)trlCbTablespace.Trl).Parameters = new object[] { trlCbDatabase.Text };
                ((SqlTrl)trlCbTablespace.Trl).InvalidateCache();
                trlCbTablespace.Enabled = true;
                btnYes.Enabled = true;
            } else {
                lblTablespace.Enabled = false;
                trlCbTablespace.Enabled = false;
                btnYes.Enabled = false;
            }
            trlCbTablespace.Text = string.Empty;
        }

        /// <summary>
        /// Acts only on "DB2" connections; for other types the Yes button is left as the database
        /// handler set it.
        /// </summary>
        private void trlCbTablespace_TextChanged(object sender, EventArgs e) {
            if (connection.Type == "DB2") {
                if (string.IsNullOrEmpty(trlCbTablespace.Text)) {
                    btnYes.Enabled = false;
                    return;
                }
                btnYes.Enabled = true;
            }
        }

        /// <summary>
        /// Resizes the containing form to 500 by 300 pixels each time the dialog loads.
        /// </summary>
        private void DB2CreateExplainForm_Load(object sender, EventArgs e) {
            Form form = FindForm();
            if (form != null) {
                form.Size = new Size(500, 300);
            }
        }
    }
}
