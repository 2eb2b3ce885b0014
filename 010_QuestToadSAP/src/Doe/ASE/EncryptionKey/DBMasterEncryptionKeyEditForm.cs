/*
 * Edits Sybase ASE encryption keys (master, dual master and database keys) and turns the edits
 * into CREATE and ALTER ENCRYPTION KEY SQL. HandleType decides which keys the form opens, and
 * Initialize builds one property object for master keys and one for database keys, then fills the
 * key-type combo. The combo's SelectedIndex (0 for master, anything else for database) is the
 * shared switch: it picks what the property grid shows, which rules CheckForErrors applies and
 * which branch GetScript writes. Initialize must run before GetScript, because it creates the
 * property objects and the snapshot used to detect changes when altering. Any validation error
 * stops script generation.
 */
namespace Quest.Toad.SAP.Doe.ASE.EncryptionKey
{
    using System;
    using Quest.Toad.Util;
    using Quest.Toad.Trl;
    using Quest.Toad.Doe;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using Db;
    using Doe;
    using Doe.Base;
    using Quest.Toad.Doe.Base;
    using Trl;
    using Trl.ASE.EncryptionKey;
    using Trl.ASE.User;
    using Util;
    using GlobalizedProperties;
    using Quest.Toad.Notification;

    /// <summary>
    /// Trl, Connection, IsCreate, IsAlter and the help and image managers are not declared here, so
    /// they come from SybaseBaseDoeForm or its ancestors.
    /// </summary>
    public sealed class DBMasterEncryptionKeyEditForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// Options for a master or dual master key. The grid shows them when the combo is at index
        /// 0, and GetScript reads them to build the master-key statements.
        /// </summary>
        private MasterKeyProperties _masterKeyProperties;
        /// <summary>
        /// Options for a database key, edited live through the property grid when the combo is past
        /// index 0.
        /// </summary>
        private DatabaseKeyProperties _databaseKeyProperties;
        /// <summary>
        /// Snapshot of the database key options, taken in Initialize only when an existing database
        /// key is altered. GetScript compares it with the live options so that DUAL_CONTROL and
        /// owner changes are written only when they differ, and it uses the old owner to address
        /// the existing key. It stays null in every other case.
        /// </summary>
        private DatabaseKeyProperties _originalDatabaseKeyProperties;
        /// <summary>
        /// The user in master whose login name matches the connection's user name, or null when
        /// none matches. GetScript uses it to switch the session back after impersonating a key
        /// owner.
        /// </summary>
        private UserTrl _currentUser;
        private IContainer components;
        private DoePageControl doeGeneral;
        private LabelControl labelControl1;
        private ComboBoxEdit cbKeyType;
        private LabelControl labelControl2;
        private TextEdit txtKeyName;
        private LivePropertyGrid lpgOptions;

        public DBMasterEncryptionKeyEditForm()
        {
            InitializeComponent();
            // The label is localized through Global.GetString rather than being a fixed literal.
            DatabaseType = Global.GetString("Encryption Key");
        }

        protected override bool HandleType(ITrl trl)
        {
            // Returns true only for a trl on this form's connection whose parser type is
            // ENCRYPTIONKEY, that names a concrete object, and that is an EncryptionKeyTrl flagged
            // as a database, master or dual master key. Every other trl returns false.
            if (trl.Connection == Connection && trl.Parser.Type == "ENCRYPTIONKEY" &&
                !string.IsNullOrEmpty(trl.Parser.DatabaseObject))
            {
                EncryptionKeyTrl encryptionKeyTrl = trl as EncryptionKeyTrl;
                if (encryptionKeyTrl != null)
                {
                    if (encryptionKeyTrl.EncryptionKeyData.IsDatabaseKey
                        || encryptionKeyTrl.EncryptionKeyData.IsDualMasterKey
                        || encryptionKeyTrl.EncryptionKeyData.IsMasterKey)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        protected override void Initialize()
        {
            base.Initialize();
            Trl = Trl;
            
            // SingleOrDefault returns null when no login matches and throws if more than one user
            // in master has the same login name.
            _currentUser =
                (UserTrl)
                new UserListTrl("master", Connection).GetTrls()
                    .SingleOrDefault(s => ((UserTrl)s).LoginName == Trl.Connection.ConnectOptions.UserName);

            _masterKeyProperties = new MasterKeyProperties(Trl);
            _databaseKeyProperties = new DatabaseKeyProperties(Trl);

            // Index 0 is always the master key. The second item is added only when the connection
            // is version 16.0 or later and the schema is master, so index 1 means database key.
            // For example, a 15.x connection offers only "Master key".
            cbKeyType.Properties.Items.Add("Master key");

            if (Trl.Connection.Version >= new DatabaseVersion(16, 0) && Trl.Parser.Schema.Equals("master"))
            {
                cbKeyType.Properties.Items.Add("Database key");
            }

            EncryptionKeyTrl encryptionKeyTrl = Trl as EncryptionKeyTrl;
            if (IsAlter && encryptionKeyTrl != null)
            {
                // Altering a master or dual master key marks the options as an alter and copies
                // the dual flag, so GetScript writes "DUAL MASTER" where needed. The combo is
                // locked so the key type cannot change.
                if (encryptionKeyTrl.EncryptionKeyData.IsDualMasterKey || encryptionKeyTrl.EncryptionKeyData.IsMasterKey)
                {
                    _masterKeyProperties.IsAlter = true;
                    _masterKeyProperties.Dual = ((EncryptionKeyTrl)Trl).EncryptionKeyData.IsDualMasterKey;

                    cbKeyType.Enabled = false;
                }
                else if (IsAlter && encryptionKeyTrl != null && encryptionKeyTrl.EncryptionKeyData.IsDatabaseKey)
                {
                    // The clone is taken right after IsAlter is set and before the user can edit
                    // anything, so it keeps the values loaded for the existing key. Setting index
                    // 1 then fires cbKeyType_SelectedIndexChanged, which keeps the name box
                    // disabled because IsAlter is true.
                    txtKeyName.Text = Trl.Name;
                    _databaseKeyProperties.IsAlter = true;
                    _originalDatabaseKeyProperties = (DatabaseKeyProperties)_databaseKeyProperties.Clone();

                    cbKeyType.SelectedIndex = 1;
                }
                else
                {
                    cbKeyType.SelectedIndex = 0;
                }
            }
            else
            {
                cbKeyType.SelectedIndex = 0;
            }

            // The name box starts disabled; the selection handler enables it only for a database
            // key being created. The explicit refresh binds the grid even when setting
            // SelectedIndex raised no change event.
            txtKeyName.Enabled = false;
            RefreshPropertyGrid();
        }

        /// <summary>
        /// Validation runs first. If it finds any error, the result holds only two guidance lines
        /// and no SQL. Otherwise one branch writes master-key SQL or database-key SQL, and the
        /// whole text goes into a single notification.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo scriptInfo = new ScriptInfo();
            CheckForErrors(scriptInfo);

            NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.None, Trl);

            if (scriptInfo.Errors.Count > 0)
            {
                notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
                notificationInfo.Append("\n");
                notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                scriptInfo.NotificationInfo.Add(notificationInfo);
                return scriptInfo;
            }

            StringBuilder script = new StringBuilder();

            if (cbKeyType.SelectedIndex == 0)
            {
                // The "DUAL " prefix turns every master-key statement below into its DUAL MASTER
                // form.
                string masterKeyType = _masterKeyProperties.Dual ? "DUAL " : string.Empty;

                if (IsCreate)
                {
                    script.AppendFormat("CREATE ENCRYPTION KEY {0}MASTER\n\tFOR AES\n\tWITH PASSWD '{1}'\n", masterKeyType,
                        EscapeLiteral(_masterKeyProperties.Password));
                    script.AppendLine(Connection.BatchTerminator);
                }

                // The ALTER header is written only when an alter option is chosen. It carries the
                // current key password, which every option except DropEncryption and ModifyOwner
                // needs.
                if (_masterKeyProperties.AlterOption != AlterMasterKeyEnum.None)
                {
                    script.AppendFormat("ALTER ENCRYPTION KEY {0}MASTER\n", masterKeyType);

                    if (_masterKeyProperties.AlterOption != AlterMasterKeyEnum.DropEncryption &&
                        _masterKeyProperties.AlterOption != AlterMasterKeyEnum.ModifyOwner)
                    {
                        script.AppendFormat("\tWITH PASSWD '{0}'\n", EscapeLiteral(_masterKeyProperties.Password));
                    }
                }

                // With AlterOption None no clause is added. Example: ModifyEncryption with
                // ForRecovery off and ChangePassword "secret1" writes "ALTER ENCRYPTION KEY
                // MASTER", then the WITH PASSWD line with the current password, then "MODIFY
                // ENCRYPTION" and "WITH PASSWD 'secret1'".
                switch (_masterKeyProperties.AlterOption)
                {
                    case AlterMasterKeyEnum.AddEncryption:
                        script.AppendLine("\tADD ENCRYPTION");
                        // Choosing automatic startup replaces the user password clause entirely,
                        // which is why CheckForErrors skips the new-password check in that case.
                        if (_masterKeyProperties.ForAutomaticStartup)
                        {
                            script.AppendLine("\tFOR AUTOMATIC_STARTUP");
                        }
                        else
                        {
                            string forRecovery = _masterKeyProperties.ForRecovery ? " FOR RECOVERY" : string.Empty;
                            script.AppendFormat("\tWITH PASSWD '{0}' FOR USER {1}{2}", EscapeLiteral(_masterKeyProperties.ChangePassword),
                                _masterKeyProperties.User.Name, forRecovery);
                        }
                        break;
                    case AlterMasterKeyEnum.ModifyEncryption:
                        script.AppendLine("\tMODIFY ENCRYPTION");
                        if (_masterKeyProperties.ForAutomaticStartup)
                        {
                            script.AppendLine("\tFOR AUTOMATIC_STARTUP");
                        }
                        else
                        {
                            string forRecovery = _masterKeyProperties.ForRecovery ? " FOR RECOVERY" : string.Empty;
                            script.AppendFormat("\tWITH PASSWD '{0}'{1}", EscapeLiteral(_masterKeyProperties.ChangePassword), forRecovery);
                        }
                        break;
                    case AlterMasterKeyEnum.DropEncryption:
                        script.AppendLine("\tDROP ENCRYPTION");
                        // A DropPurpose outside these three values leaves DROP ENCRYPTION with no
                        // FOR clause.
                        switch (_masterKeyProperties.DropPurpose)
                        {
                            case DropPurposeEnum.ForUser:
                                script.AppendFormat("\tFOR USER {0}", _masterKeyProperties.User.Name);
                                break;
                            case DropPurposeEnum.ForRecovery:
                                script.Append("\tFOR RECOVERY");
                                break;
                            case DropPurposeEnum.ForAutomaticStartup:
                                script.Append("\tFOR AUTOMATIC_STARTUP");
                                break;
                        }
                        break;
                    case AlterMasterKeyEnum.RegenerateKey:
                        script.AppendLine("\tREGENERATE KEY");
                        // REGENERATE KEY may run without a new password. CheckForErrors checks the
                        // length only when a password was typed.
                        if (!string.IsNullOrEmpty(_masterKeyProperties.ChangePassword))
                        {
                            script.AppendFormat("\tWITH PASSWD '{0}'", EscapeLiteral(_masterKeyProperties.ChangePassword));
                        }
                        break;
                    case AlterMasterKeyEnum.RecoverEncryption:
                        script.AppendFormat("\tRECOVER ENCRYPTION\n\tWITH PASSWD '{0}'", EscapeLiteral(_masterKeyProperties.ChangePassword));
                        break;
                    case AlterMasterKeyEnum.ModifyOwner:
                        script.AppendFormat("\tMODIFY OWNER {0}", _masterKeyProperties.Owner.Name);
                        break;
                }
            }
            else
            {
                // For each master password supplied, the script finds that key in master, switches
                // to the key's owner with setuser, and sets the session encryption password for
                // it. If the key is not found, the SET statement is written without a setuser.
                // SingleOrDefault throws if more than one key matches.
                if (!string.IsNullOrEmpty(_databaseKeyProperties.MasterPassword))
                {
                    EncryptionKeyTrl masterKeyTrl = (EncryptionKeyTrl)
                                                    new EncryptionKeyListTrl("master", Connection).GetTrls()
                                                        .SingleOrDefault(s => ((EncryptionKeyTrl)s).EncryptionKeyData.IsMasterKey);
                    if (masterKeyTrl != null)
                    {
                        script.AppendFormat("setuser \"{0}\"\n{1}\n", masterKeyTrl.EncryptionKeyData.Owner, Connection.BatchTerminator);
                    }

                    script.AppendFormat("SET ENCRYPTION PASSWD '{0}' FOR KEY MASTER\n", EscapeLiteral(_databaseKeyProperties.MasterPassword));
                    script.AppendLine(Connection.BatchTerminator);
                }

                // The dual master password is used only when the database key is set to
                // DualControl; with any other setting the typed value is ignored.
                if (!string.IsNullOrEmpty(_databaseKeyProperties.DualMasterPassword) &&
                    _databaseKeyProperties.DualControl == DualControlEnum.DualControl)
                {
                    EncryptionKeyTrl dualMasterKeyTrl = (EncryptionKeyTrl)
                                                        new EncryptionKeyListTrl("master", Connection).GetTrls().SingleOrDefault(
                                                            s => ((EncryptionKeyTrl)s).EncryptionKeyData.IsDualMasterKey);
                    if (dualMasterKeyTrl != null)
                    {
                        script.AppendFormat("setuser \"{0}\"\n{1}\n", dualMasterKeyTrl.EncryptionKeyData.Owner, Connection.BatchTerminator);
                    }

                    script.AppendFormat("SET ENCRYPTION PASSWD '{0}' FOR KEY DUAL MASTER\n", EscapeLiteral(_databaseKeyProperties.DualMasterPassword));
                    script.AppendLine(Connection.BatchTerminator);
                }

                // Any setuser emitted above leaves the session impersonating a key owner;
                // switching back to the current login before the CREATE or ALTER makes that
                // statement run as the user who opened the editor. When no user in master has a
                // login name matching the connection's user name, a bare setuser restores the
                // original identity.
                if (script.Length > 0)
                {
                    string setUser = _currentUser != null ? string.Format("setuser \"{0}\"", _currentUser.Name) : "setuser";
                    script.AppendFormat("{0}\n{1}\n", setUser, Connection.BatchTerminator);
                }

                // On create, the statement names the key as owner.keyname. The WITH options
                // written below continue this same statement before its batch terminator.
                if (IsCreate)
                {
                    script.AppendFormat("CREATE ENCRYPTION KEY {0}.{1}\n\tFOR DATABASE ENCRYPTION\n",
                        _databaseKeyProperties.Owner.Name, txtKeyName.Text);
                }

                // Options are collected separately so that a WITH block is written only if at
                // least one option is set.
                StringBuilder optionsScript = new StringBuilder();
                if (_databaseKeyProperties.KeyLength)
                {
                    optionsScript.AppendLine("\t\tKEYLENGTH 256");
                }
                if (_databaseKeyProperties.UseMasterKey)
                {
                    optionsScript.AppendLine("\t\tMASTER KEY");
                }
                if (_databaseKeyProperties.InitVectorRandom)
                {
                    optionsScript.AppendLine("\t\tINIT_VECTOR RANDOM");
                }

                // The DUAL_CONTROL clause is always written on create. On alter it is written only
                // when the setting differs from the snapshot taken in Initialize.
                if (IsCreate || (IsAlter && _originalDatabaseKeyProperties.DualControl != _databaseKeyProperties.DualControl))
                {
                    switch (_databaseKeyProperties.DualControl)
                    {
                        case DualControlEnum.NoDualControl:
                            optionsScript.AppendLine("\t\tNO DUAL_CONTROL");
                            break;
                        case DualControlEnum.DualControl:
                            optionsScript.AppendLine("\t\tDUAL_CONTROL");
                            break;
                    }
                }

                if (optionsScript.Length > 0)
                {
                    // On create the WITH block continues the CREATE statement. On alter a full
                    // "ALTER ENCRYPTION KEY owner.name FOR DATABASE ENCRYPTION MODIFY ENCRYPTION"
                    // header goes first, using the original owner, because an owner change is only
                    // written afterwards.
                    string modifyKeyDefinition = IsAlter
                                                     ? string.Format("ALTER ENCRYPTION KEY {0}.{1}\n\tFOR DATABASE ENCRYPTION\n\tMODIFY ENCRYPTION\n",
                                                         _originalDatabaseKeyProperties.Owner.Name, txtKeyName.Text)
                                                     : string.Empty;

                    script.AppendFormat("{0}\tWITH\n", modifyKeyDefinition);
                    script.Append(optionsScript.ToString()).AppendLine(Connection.BatchTerminator);
                }

                // The owner change is a separate batch. It addresses the key by its original
                // owner, since the new owner takes effect only when this statement runs.
                if (IsAlter && _originalDatabaseKeyProperties.Owner.Name != _databaseKeyProperties.Owner.Name)
                {
                    script.AppendFormat("ALTER ENCRYPTION KEY {0}.{1}\n", _originalDatabaseKeyProperties.Owner.Name,
                        txtKeyName.Text);
                    script.AppendFormat("MODIFY OWNER {0}\n", _databaseKeyProperties.Owner.Name);
                    script.AppendLine(Connection.BatchTerminator);
                }
            }

            notificationInfo.Append(script.ToString());
            scriptInfo.NotificationInfo.Add(notificationInfo);

            return scriptInfo;
        }

        /// <summary>
        /// Doubles single quotes so that a password stays one SQL string literal; for example ab'c
        /// becomes ab''c inside the quotes. A null input returns null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Each error records the page and the control to focus, so that choosing it in the error
        /// list leads the user to the bad field.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (cbKeyType.SelectedIndex == 0)
            {
                if (_masterKeyProperties.AlterOption != AlterMasterKeyEnum.DropEncryption
                    && _masterKeyProperties.AlterOption != AlterMasterKeyEnum.ModifyOwner)
                {
                    // The current key password needs at least 6 characters for every master-key
                    // case except DropEncryption and ModifyOwner, which is the same rule GetScript
                    // uses when it writes the password. For example, "abc12" fails.
                    if (string.IsNullOrEmpty(_masterKeyProperties.Password) || _masterKeyProperties.Password.Length < 6)
                    {
                        ScriptError scriptError = new ScriptError(Global.GetString("Incorrect password"),
                            Global.GetString("You need to enter a password at least 6 characters long"),
                            doeGeneral, lpgOptions, _masterKeyProperties.Password);
                        script.Errors.Add(scriptError);
                    }
                }

                // A new password of at least 6 characters is required for add or modify encryption
                // without automatic startup, and always for recovery. These are exactly the cases
                // where GetScript writes ChangePassword unconditionally.
                if ((_masterKeyProperties.AlterOption == AlterMasterKeyEnum.AddEncryption &&
                     !_masterKeyProperties.ForAutomaticStartup) ||
                    (_masterKeyProperties.AlterOption == AlterMasterKeyEnum.ModifyEncryption &&
                     !_masterKeyProperties.ForAutomaticStartup) ||
                    _masterKeyProperties.AlterOption == AlterMasterKeyEnum.RecoverEncryption)
                {
                    if (string.IsNullOrEmpty(_masterKeyProperties.ChangePassword) ||
                        _masterKeyProperties.ChangePassword.Length < 6)
                    {
                        ScriptError scriptError = new ScriptError(Global.GetString("Incorrect new password"),
                            Global.GetString("You need to enter new password at least 6 characters long"),
                            doeGeneral, lpgOptions, _masterKeyProperties.ChangePassword);
                        script.Errors.Add(scriptError);
                    }
                }

                if (_masterKeyProperties.AlterOption == AlterMasterKeyEnum.RegenerateKey &&
                    !string.IsNullOrEmpty(_masterKeyProperties.ChangePassword) &&
                    _masterKeyProperties.ChangePassword.Length < 6)
                {
                    ScriptError scriptError = new ScriptError(Global.GetString("New password length"),
                        Global.GetString("New password must be at least 6 characters long"), doeGeneral, lpgOptions,
                        _masterKeyProperties.ChangePassword);
                    script.Errors.Add(scriptError);
                }
            }
            else if (string.IsNullOrEmpty(txtKeyName.Text))
            {
                ScriptError scriptError = new ScriptError(Global.GetString("Missing key name"),
                    Global.GetString("You need to enter a key name"), doeGeneral, txtKeyName, null);
                script.Errors.Add(scriptError);
            }
        }

        /// <summary>
        /// Any index other than 0, including -1 when nothing is selected, shows the database key
        /// options.
        /// </summary>
        private void RefreshPropertyGrid()
        {
            if (cbKeyType.SelectedIndex == 0)
            {
                lpgOptions.SelectedObject = _masterKeyProperties;
            }
            else
            {
                lpgOptions.SelectedObject = _databaseKeyProperties;
            }
        }

        private void cbKeyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The key name can be edited only for a database key that is being created. When
            // altering, the name comes from the existing key and stays fixed.
            txtKeyName.Enabled = cbKeyType.SelectedIndex != 0 && !IsAlter;
            RefreshPropertyGrid();
        }

        /// <summary>
        /// Disposes the designer container before the base form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the General page: the key-type combo, the key name box and the
        /// options grid. It also wires cbKeyType_SelectedIndexChanged, so the index changes made
        /// later in Initialize go through that handler.
        /// </summary>
        private void InitializeComponent()
        {
            doeGeneral = new DoePageControl();
            lpgOptions = new LivePropertyGrid();
            txtKeyName = new TextEdit();
            labelControl2 = new LabelControl();
            cbKeyType = new ComboBoxEdit();
            labelControl1 = new LabelControl();
            doeGeneral.SuspendLayout();
            ((ISupportInitialize)txtKeyName.Properties).BeginInit();
            ((ISupportInitialize)cbKeyType.Properties).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();

            globalImageListManager.SetGlobalImages(toolTip, null);

            doeGeneral.Controls.Add(lpgOptions);
            doeGeneral.Controls.Add(txtKeyName);
            doeGeneral.Controls.Add(labelControl2);
            doeGeneral.Controls.Add(cbKeyType);
            doeGeneral.Controls.Add(labelControl1);
            doeGeneral.Description = null;
            helpTopicProvider.SetHelpFile(doeGeneral, "");
            helpTopicProvider.SetHelpTopic(doeGeneral, "");
            doeGeneral.ImageIndex = 44;
            doeGeneral.Location = new Point(144, 31);
            doeGeneral.Name = "doeGeneral";
            doeGeneral.ShowLabel = false;
            doeGeneral.ShowPage = true;
            doeGeneral.Size = new Size(480, 365);
            doeGeneral.TabIndex = 0;
            doeGeneral.Text = "General";

            lpgOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            helpTopicProvider.SetHelpFile(lpgOptions, "");
            helpTopicProvider.SetHelpTopic(lpgOptions, "");
            lpgOptions.HelpVisible = true;
            lpgOptions.Location = new Point(0, 52);
            lpgOptions.Name = "lpgOptions";
            lpgOptions.PropertySort = PropertySort.Categorized;
            lpgOptions.Size = new Size(480, 313);
            lpgOptions.TabIndex = 11;

            txtKeyName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            helpTopicProvider.SetHelpFile(txtKeyName, "");
            helpTopicProvider.SetHelpTopic(txtKeyName, "");
            txtKeyName.Location = new Point(59, 26);
            txtKeyName.Name = "txtKeyName";
            txtKeyName.Size = new Size(409, 20);
            txtKeyName.TabIndex = 10;

            helpTopicProvider.SetHelpFile(labelControl2, "");
            helpTopicProvider.SetHelpTopic(labelControl2, "");
            labelControl2.Location = new Point(6, 29);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new Size(47, 13);
            labelControl2.TabIndex = 9;
            labelControl2.Text = "Key name";

            cbKeyType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbKeyType.EditValue = "Master key";
            helpTopicProvider.SetHelpFile(cbKeyType, "");
            helpTopicProvider.SetHelpTopic(cbKeyType, "");
            cbKeyType.Location = new Point(59, 0);
            cbKeyType.Name = "cbKeyType";
            cbKeyType.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cbKeyType.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cbKeyType.Size = new Size(409, 20);
            cbKeyType.TabIndex = 8;
            cbKeyType.SelectedIndexChanged += cbKeyType_SelectedIndexChanged;

            helpTopicProvider.SetHelpFile(labelControl1, "");
            helpTopicProvider.SetHelpTopic(labelControl1, "");
            labelControl1.Location = new Point(6, 3);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new Size(43, 13);
            labelControl1.TabIndex = 7;
            labelControl1.Text = "Key type";

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(624, 429);
            Controls.Add(doeGeneral);
            helpTopicProvider.SetHelpFile(this, "toad.chm");
            helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            MinimumSize = new Size(600, 400);
            Name = "DBMasterEncryptionKeyEditForm";
            Pages.AddRange(new DoePageControl[] { doeGeneral });
            ShowSqlPage = true;
            Text = "DBMasterEncryptionKeyEditForm";
            Controls.SetChildIndex(doeGeneral, 0);
            doeGeneral.ResumeLayout(false);
            doeGeneral.PerformLayout();
            ((ISupportInitialize)txtKeyName.Properties).EndInit();
            ((ISupportInitialize)cbKeyType.Properties).EndInit();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
