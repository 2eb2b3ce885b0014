/*
 * Provides a DevExpress form control that gathers the settings for a new text configuration
 * object: name, owner, collation choice, term-break algorithm and minimum and maximum term
 * lengths. The control is built empty by the constructor, and assigning Trl afterwards connects it
 * to a database. That setter fills the owner list, asks the server for its CHAR and NCHAR
 * collations to caption the collation choices, and preselects the connected user as owner. Callers
 * then read the user's choices through read-only properties. Switching the term-break algorithm
 * enables or disables the minimum length and resets the maximum length.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Columns;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.Base;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.SA.User;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.ConfigurationObject
{
    public class TextConfigurationObjectAddControl : BaseUserControl
    {
        #region Fields, Constructors

        /// <summary>
        /// Statement text is attached in the static constructor, registered through Add with the
        /// "IQ" and "15.0.0" arguments.
        /// </summary>
        private static readonly Sql SqlOwners = new Sql(typeof(TextConfigurationObjectAddControl), "SqlOwners", "List owners");

        /// <summary>
        /// Builds one query returning every user in SYS.SYSUSER, sorted by user_name. Each
        /// authority gets its own left outer join on SYS.SYSUSERAUTHORITY filtered by auth name.
        /// The three-argument IFNULL then yields 'N' when no row matched and 'Y' when one did, so a
        /// user holding only DBA shows dbaauth 'Y' and every other flag 'N'. The login policy join
        /// is inner, so only users with a matching SYS.SYSLOGINPOLICY row are returned.
        /// </summary>
        static TextConfigurationObjectAddControl()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("SELECT  "); 
            sb.AppendLine("U.user_name,U.user_id, U.object_id,  IFNULL( AG.auth, 'N', 'Y' ) AS user_group,  ");
            sb.AppendLine("IFNULL( AP.auth, 'N', 'Y' ) AS publishauth, M.\"consolidate\",  ");
            sb.AppendLine("IFNULL( AD.auth, 'N', 'Y' ) AS dbaauth, IFNULL( AR.auth, 'N', 'Y' ) AS resourceauth,  ");
            sb.AppendLine("IFNULL( AM.auth, 'N', 'Y' ) AS remotedbaauth, IFNULL( AB.auth, 'N', 'Y' ) AS backupauth,  ");
            sb.AppendLine("IFNULL( AV.auth, 'N', 'Y' ) AS validateauth, IFNULL( AF.auth, 'N', 'Y' ) AS profileauth,  ");
            sb.AppendLine("IFNULL( ARF.auth, 'N', 'Y' ) AS readfileauth, IFNULL( ARCF.auth, 'N', 'Y' ) AS readclientfileauth,  ");
            sb.AppendLine("IFNULL( AWCF.auth, 'N', 'Y' ) AS writeclientfileauth, U.login_policy_id, L.login_policy_name,  ");
            sb.AppendLine("U.password_creation_time, U.expire_password_on_login, S.last_login_time, S.failed_logins,  ");
            sb.AppendLine("S.locked, S.reason_locked, T.type_name, M.\"address\", M.frequency, M.send_time, R.remarks,  ");
            sb.AppendLine("IFNULL( AUADM.auth, 'N', 'Y' ) AS useradminauth, IFNULL( ASADM.auth, 'N', 'Y' ) AS spaceadminauth,  ");
            sb.AppendLine("IFNULL( AMADM.auth, 'N', 'Y' ) AS mpxadminauth, IFNULL( APADM.auth, 'N', 'Y' ) AS permsadminauth, ");
            sb.AppendLine("IFNULL( AOPER.auth, 'N', 'Y' ) AS operatorauth  ");
            sb.AppendLine("FROM SYS.SYSUSER U LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AG ON AG.user_id = U.user_id AND AG.auth = 'GROUP'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AP ON AP.user_id = U.user_id AND AP.auth = 'PUBLISH'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AD ON AD.user_id = U.user_id AND AD.auth = 'DBA'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AR ON AR.user_id = U.user_id AND AR.auth = 'RESOURCE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AM ON AM.user_id = U.user_id AND AM.auth = 'REMOTE DBA'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AB ON AB.user_id = U.user_id AND AB.auth = 'BACKUP'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AV ON AV.user_id = U.user_id AND AV.auth = 'VALIDATE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AF ON AF.user_id = U.user_id AND AF.auth = 'PROFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ARF ON ARF.user_id = U.user_id AND ARF.auth = 'READFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ARCF ON ARCF.user_id = U.user_id AND ARCF.auth = 'READCLIENTFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AWCF ON AWCF.user_id = U.user_id AND AWCF.auth = 'WRITECLIENTFILE'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AUADM ON AUADM.user_id = U.user_id AND AUADM.auth = 'User Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ASADM ON ASADM.user_id = U.user_id AND ASADM.auth = 'Space Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AMADM ON AMADM.user_id = U.user_id AND AMADM.auth = 'MULTIPLEX Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY APADM ON APADM.user_id = U.user_id AND APADM.auth = 'Perms Admin'  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AOPER ON AOPER.user_id = U.user_id AND AOPER.auth = 'Operator'  ");
            sb.AppendLine("JOIN SYS.SYSLOGINPOLICY L ON L.login_policy_id = U.login_policy_id  ");
            sb.AppendLine("LEFT OUTER JOIN dbo.sa_get_user_status() S ON S.user_id = U.user_id  ");
            sb.AppendLine("LEFT OUTER JOIN ( SYS.SYSREMOTEUSER M JOIN SYS.SYSREMOTETYPE T ON T.type_id = M.type_id ) ON M.user_id = U.user_id  ");
            sb.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = U.object_id  ");
            sb.AppendLine("ORDER BY U.user_name; ");
            SqlOwners.Add(sb.ToString(), "IQ", "15.0.0");
        }

        /// <summary>
        /// Stays null until a non-null value is assigned through Trl outside design mode.
        /// </summary>
        private ITrl trl;

        private IContainer components;
        private XtraTabControl xtraTabControl;
        private XtraTabPage xtraTabPage_general;
        private XtraTabPage xtraTabPage_termBreaker;
        private LabelControl labelControl2;
        private TextEdit textEdit_configurationObjectName;
        private LabelControl labelControl1;
        private TreeListColumn treeListColumn_tableColumn;
        private RadioGroup radioGroup_databaseCollation;
        private LabelControl labelControl7;
        private RadioGroup radioGroup_termBreaker;
        private LabelControl labelControl10;
        private LabelControl labelControl9;
        private LabelControl labelControl8;
        private TrlListComboBox comboBox_owner;
        private SpinEdit seMinimumTermLength;
        private SpinEdit seMaximumTermLength;

        public ITrl Trl
        {
            get => trl;
            // Ignores null and design-mode assignments, so the previous connection and list
            // contents stay in place in those cases.
            set
            {
                if (Quest.Toad.Util.Global.InDesignMode)
                    return;
                if (value == null)
                    return;

                trl = value;

                // The owner combo gets its own user-or-group list, built from the same schema and
                // connection.
                comboBox_owner.Trl = new UserOrGroupListTrl(trl.Parser.Schema, trl.Connection);

                string databaseCharCollation = null;
                string databaseNcharCollation = null;

                //Add default database collations to charCollation and nCharCollation
                using (var readDatabaseCharCollation = trl.Connection.Query(@"select DB_PROPERTY('Collation')", new object[0]))
                {
                    // DB_PROPERTY returns a single row, so column 0 of the first row is the
                    // database's CHAR collation name.
                    readDatabaseCharCollation.Read();
                    databaseCharCollation = readDatabaseCharCollation.GetString(0);
                }

                using (var readDatabaseNCharCollation = trl.Connection.Query(@"select DB_PROPERTY('NcharCollation')", new object[0]))
                {
                    readDatabaseNCharCollation.Read();
                     databaseNcharCollation = readDatabaseNCharCollation.GetString(0);
                }

                //Clear char collation
                radioGroup_databaseCollation.Properties.Items.Clear();

                // The rebuilt items keep the designer's values "default_char" and "default_nchar",
                // so DatabaseCollation returns the same keys. Only the captions change to show the
                // live collation, for example "CHAR (UCA)".
                radioGroup_databaseCollation.Properties.Items.Add(new RadioGroupItem("default_char", $@"CHAR ({databaseCharCollation})"));
                radioGroup_databaseCollation.Properties.Items.Add(new RadioGroupItem("default_nchar", $@"NCHAR ({databaseNcharCollation})"));

                var userName = trl.Connection.ConnectOptions.UserName;
                // Preselects the login user as owner, looked up by name in the list assigned
                // above.
                comboBox_owner.SelectItemByName(userName);
            }
        }

        /// <summary>
        /// Leading and trailing spaces are removed, so a name of only spaces comes back as an empty
        /// string.
        /// </summary>
        public string ConfigurationObjectName => textEdit_configurationObjectName.Text.Trim();
        public string ConfigurationObjectOwner => comboBox_owner.Text;
        /// <summary>
        /// Returns the item value ("default_char" or "default_nchar"), not the caption. It indexes
        /// by SelectedIndex, which the constructor sets to 0.
        /// </summary>
        public string DatabaseCollation => radioGroup_databaseCollation.Properties.Items[radioGroup_databaseCollation.SelectedIndex].Value.ToString();
        /// <summary>
        /// The spinner range is 1 to 60, and decimal.ToInt32 truncates any fraction toward zero, so
        /// 4.7 becomes 4.
        /// </summary>
        public int MinimumTermLength => decimal.ToInt32(seMinimumTermLength.Value);
        public int MaximumTermLength => decimal.ToInt32(seMaximumTermLength.Value);
        /// <summary>
        /// Returns "GENERIC" or "NGRAM", the values given to the items in InitializeComponent.
        /// </summary>
        public string TermBreaker => radioGroup_termBreaker.Properties.Items[radioGroup_termBreaker.SelectedIndex].Value.ToString();

        public TextConfigurationObjectAddControl()
        {
            InitializeComponent();

            // Gives both radio groups a selected item before any user action, so the indexers in
            // DatabaseCollation and TermBreaker read a real item. This also defaults the term
            // breaker to Generic.
            radioGroup_databaseCollation.SelectedIndex = 0;
            radioGroup_termBreaker.SelectedIndex = 0;
        }
        #endregion

        #region Process GUI events

        #region RadioGroup events

        /// <summary>
        /// Index 1 is the "NGRAM" item because of the item order in InitializeComponent, so
        /// reordering those items changes which algorithm this code treats as N-gram. Choosing
        /// N-gram disables the minimum length and sets the maximum to 4. Choosing Generic
        /// re-enables the minimum and sets the maximum to 20. Either choice overwrites a maximum
        /// the user has already typed.
        /// </summary>
        private void radioGroup_termBreaker_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = radioGroup_termBreaker.SelectedIndex;

            // Minimum term length is not valid for N-gram term-breaker. So, make it disable
            seMinimumTermLength.Enabled = (selectedIndex != 1);

            // Set default value of maximum term length, it is different for Generic and N-gram
            if (selectedIndex == 1)
                seMaximumTermLength.Value = 4;
            else
                seMaximumTermLength.Value = 20;
        }
        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base class release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out two tabs, General and Term breaker. The collation captions set here are only
        /// initial text; the Trl setter replaces them with the server's collations. Both length
        /// spinners are limited to 1 to 60, with the minimum starting at 1 and the maximum at 20,
        /// which matches the Generic default set by the change handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl = new XtraTabControl();
            this.xtraTabPage_general = new XtraTabPage();
            this.comboBox_owner = new TrlListComboBox();
            this.radioGroup_databaseCollation = new RadioGroup();
            this.labelControl7 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.textEdit_configurationObjectName = new TextEdit();
            this.labelControl1 = new LabelControl();
            this.xtraTabPage_termBreaker = new XtraTabPage();
            this.labelControl10 = new LabelControl();
            this.labelControl9 = new LabelControl();
            this.labelControl8 = new LabelControl();
            this.radioGroup_termBreaker = new RadioGroup();
            this.treeListColumn_tableColumn = new TreeListColumn();
            this.seMaximumTermLength = new SpinEdit();
            this.seMinimumTermLength = new SpinEdit();
            ((ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.xtraTabPage_general.SuspendLayout();
            ((ISupportInitialize)(this.comboBox_owner.Properties)).BeginInit();
            ((ISupportInitialize)(this.radioGroup_databaseCollation.Properties)).BeginInit();
            ((ISupportInitialize)(this.textEdit_configurationObjectName.Properties)).BeginInit();
            this.xtraTabPage_termBreaker.SuspendLayout();
            ((ISupportInitialize)(this.radioGroup_termBreaker.Properties)).BeginInit();
            ((ISupportInitialize)(this.seMaximumTermLength.Properties)).BeginInit();
            ((ISupportInitialize)(this.seMinimumTermLength.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl, "");
            this.xtraTabControl.Location = new Point(0, 0);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.xtraTabPage_general;
            this.xtraTabControl.Size = new Size(478, 335);
            this.xtraTabControl.TabIndex = 0;
            this.xtraTabControl.TabPages.AddRange(new XtraTabPage[] {
            this.xtraTabPage_general,
            this.xtraTabPage_termBreaker});
            // 
            // xtraTabPage_general
            // 
            this.xtraTabPage_general.Controls.Add(this.comboBox_owner);
            this.xtraTabPage_general.Controls.Add(this.radioGroup_databaseCollation);
            this.xtraTabPage_general.Controls.Add(this.labelControl7);
            this.xtraTabPage_general.Controls.Add(this.labelControl2);
            this.xtraTabPage_general.Controls.Add(this.textEdit_configurationObjectName);
            this.xtraTabPage_general.Controls.Add(this.labelControl1);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_general, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_general, "");
            this.xtraTabPage_general.Name = "xtraTabPage_general";
            this.xtraTabPage_general.Size = new Size(472, 307);
            this.xtraTabPage_general.Text = "General";
            // 
            // comboBox_owner
            // 
            this.comboBox_owner.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.comboBox_owner, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBox_owner, "");
            this.comboBox_owner.Location = new Point(160, 38);
            this.comboBox_owner.Name = "comboBox_owner";
            this.comboBox_owner.Size = new Size(294, 20);
            this.comboBox_owner.TabIndex = 7;
            this.comboBox_owner.Trl = null;
            this.comboBox_owner.TrlWithOwner = null;
            // 
            // radioGroup_databaseCollation
            // 
            this.radioGroup_databaseCollation.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.radioGroup_databaseCollation, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroup_databaseCollation, "");
            this.radioGroup_databaseCollation.Location = new Point(23, 90);
            this.radioGroup_databaseCollation.Name = "radioGroup_databaseCollation";
            this.radioGroup_databaseCollation.Properties.Items.AddRange(new RadioGroupItem[] {
            new RadioGroupItem("default_char", "CHAR (ISO_BINENG)"),
            new RadioGroupItem("default_nchar", "NCHAR (UCA)")});
            this.radioGroup_databaseCollation.Size = new Size(431, 50);
            this.radioGroup_databaseCollation.TabIndex = 6;
            // 
            // labelControl7
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl7, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl7, "");
            this.labelControl7.Location = new Point(23, 71);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new Size(244, 13);
            this.labelControl7.TabIndex = 5;
            this.labelControl7.Text = "Database collation for configuration object is used:";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new Point(23, 41);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(135, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Configuration object owner:";
            // 
            // textEdit_configurationObjectName
            // 
            this.textEdit_configurationObjectName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.textEdit_configurationObjectName, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_configurationObjectName, "");
            this.textEdit_configurationObjectName.Location = new Point(160, 12);
            this.textEdit_configurationObjectName.Name = "textEdit_configurationObjectName";
            this.textEdit_configurationObjectName.Size = new Size(294, 20);
            this.textEdit_configurationObjectName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new Point(3, 15);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(154, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Text configuration object name:";
            // 
            // xtraTabPage_termBreaker
            // 
            this.xtraTabPage_termBreaker.Controls.Add(this.seMinimumTermLength);
            this.xtraTabPage_termBreaker.Controls.Add(this.seMaximumTermLength);
            this.xtraTabPage_termBreaker.Controls.Add(this.labelControl10);
            this.xtraTabPage_termBreaker.Controls.Add(this.labelControl9);
            this.xtraTabPage_termBreaker.Controls.Add(this.labelControl8);
            this.xtraTabPage_termBreaker.Controls.Add(this.radioGroup_termBreaker);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_termBreaker, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_termBreaker, "");
            this.xtraTabPage_termBreaker.Name = "xtraTabPage_termBreaker";
            this.xtraTabPage_termBreaker.Size = new Size(472, 307);
            this.xtraTabPage_termBreaker.Text = "Term breaker";
            // 
            // labelControl10
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl10, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl10, "");
            this.labelControl10.Location = new Point(7, 132);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new Size(106, 13);
            this.labelControl10.TabIndex = 4;
            this.labelControl10.Text = "Maximum term length:";
            // 
            // labelControl9
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl9, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl9, "");
            this.labelControl9.Location = new Point(7, 88);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new Size(102, 13);
            this.labelControl9.TabIndex = 2;
            this.labelControl9.Text = "Minimum term length:";
            // 
            // labelControl8
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl8, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl8, "");
            this.labelControl8.Location = new Point(6, 14);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new Size(105, 13);
            this.labelControl8.TabIndex = 1;
            this.labelControl8.Text = "Term break algorithm:";
            // 
            // radioGroup_termBreaker
            // 
            this.radioGroup_termBreaker.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.radioGroup_termBreaker, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroup_termBreaker, "");
            this.radioGroup_termBreaker.Location = new Point(6, 32);
            this.radioGroup_termBreaker.Name = "radioGroup_termBreaker";
            this.radioGroup_termBreaker.Properties.Items.AddRange(new RadioGroupItem[] {
            new RadioGroupItem("GENERIC", "Generic"),
            new RadioGroupItem("NGRAM", "N-gram")});
            this.radioGroup_termBreaker.Size = new Size(220, 50);
            this.radioGroup_termBreaker.TabIndex = 0;
            this.radioGroup_termBreaker.SelectedIndexChanged += new EventHandler(this.radioGroup_termBreaker_SelectedIndexChanged);
            // 
            // treeListColumn_tableColumn
            // 
            this.treeListColumn_tableColumn.Caption = "Columns";
            this.treeListColumn_tableColumn.FieldName = "Columns";
            this.treeListColumn_tableColumn.MinWidth = 33;
            this.treeListColumn_tableColumn.Name = "treeListColumn_tableColumn";
            this.treeListColumn_tableColumn.Visible = true;
            this.treeListColumn_tableColumn.VisibleIndex = 0;
            this.treeListColumn_tableColumn.Width = 92;
            // 
            // seMaximumTermLength
            // 
            this.seMaximumTermLength.EditValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.helpTopicProvider.SetHelpFile(this.seMaximumTermLength, "");
            this.helpTopicProvider.SetHelpTopic(this.seMaximumTermLength, "");
            this.seMaximumTermLength.Location = new Point(7, 149);
            this.seMaximumTermLength.Name = "seMaximumTermLength";
            this.seMaximumTermLength.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.seMaximumTermLength.Properties.MaxValue = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.seMaximumTermLength.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seMaximumTermLength.Size = new Size(103, 20);
            this.seMaximumTermLength.TabIndex = 6;
            // 
            // seMinimumTermLength
            // 
            this.seMinimumTermLength.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.helpTopicProvider.SetHelpFile(this.seMinimumTermLength, "");
            this.helpTopicProvider.SetHelpTopic(this.seMinimumTermLength, "");
            this.seMinimumTermLength.Location = new Point(8, 105);
            this.seMinimumTermLength.Name = "seMinimumTermLength";
            this.seMinimumTermLength.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.seMinimumTermLength.Properties.MaxValue = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.seMinimumTermLength.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seMinimumTermLength.Size = new Size(103, 20);
            this.seMinimumTermLength.TabIndex = 7;
            // 
            // TextConfigurationObjectAddControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TextConfigurationObjectAddControl";
            this.Size = new Size(478, 335);
            ((ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.xtraTabPage_general.ResumeLayout(false);
            this.xtraTabPage_general.PerformLayout();
            ((ISupportInitialize)(this.comboBox_owner.Properties)).EndInit();
            ((ISupportInitialize)(this.radioGroup_databaseCollation.Properties)).EndInit();
            ((ISupportInitialize)(this.textEdit_configurationObjectName.Properties)).EndInit();
            this.xtraTabPage_termBreaker.ResumeLayout(false);
            this.xtraTabPage_termBreaker.PerformLayout();
            ((ISupportInitialize)(this.radioGroup_termBreaker.Properties)).EndInit();
            ((ISupportInitialize)(this.seMaximumTermLength.Properties)).EndInit();
            ((ISupportInitialize)(this.seMinimumTermLength.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
