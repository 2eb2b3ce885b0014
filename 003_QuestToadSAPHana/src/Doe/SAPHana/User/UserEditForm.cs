/*
 * Edits a database user: the form gathers a login name, a restricted flag, authentication methods
 * from the provider control, role grants in a grid and privilege controls, then turns them into
 * one SQL script. Initialize gives each privilege control the current create/alter mode and the
 * Trl. In alter mode it also records which authentication methods the loaded user had on and binds
 * the login box to the role data. GetScript validates first and returns only error notes if any
 * rule fails. Otherwise it emits either CREATE USER plus extra X509 identities, or per-method
 * ALTER statements, followed by SAML, role and privilege statements. In alter mode the Init*
 * fields and the provider control's initial selections are compared with the current choices, so
 * only differences are scripted.
 */
using Quest.Toad.SAPHana.Doe.SAPHana.Role;
using Quest.Toad.SAPHana.Trl.SAPHana.User;

namespace Quest.Toad.SAPHana.Doe.SAPHana.User
{
    /// <summary>
    /// The mode flags IsCreate, IsAlter and IsCreateLike come from the base form, and nearly every
    /// method below branches on them; Trl is expected to be a UserTrl, the only type HandleType
    /// accepts.
    /// </summary>
    public sealed class UserEditForm : SAPHanaBaseDoeForm
    {
        private System.Collections.Generic.List<string> m_initSelectPermission;
        private System.Collections.Generic.List<string> OldSelectedRoll;
        /// <summary>
        /// Maps each initially selected SAML provider to its external identity, taken from the
        /// provider control in InitPickerControl; GetSamlProviderScript diffs the grid against it
        /// to decide which identities to add, replace or drop.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> OldSelectedSaml;
        /// <summary>
        /// These four flags record which authentication methods the loaded user had enabled, filled
        /// only in alter mode; the script methods emit ENABLE or DISABLE only when the current
        /// checkbox differs from the recorded flag.
        /// </summary>
        private bool InitEablePassword;
        private bool InitEableSamlProvider;
        private bool InitEableKerberrs;
        private bool InitEableIssuer;
        /// <summary>
        /// External identity the loaded user had at start in alter mode; GetKerberosScript compares
        /// the edited identity with it to choose between ADD, DROP-then-ADD or no statement.
        /// </summary>
        private string InitKerberrs;
        /// <summary>
        /// Role grant model behind the grid and the login-name binding, built in InitPickerControl
        /// outside design mode; GetGrantRoleScript reads it, so it must exist before GetScript
        /// runs.
        /// </summary>
        private RoleEditData editData;
        private System.ComponentModel.IContainer components;
        /// <summary>
        ///  constructor
        /// </summary>
        public UserEditForm()
        {
            InitializeComponent();
            this.DatabaseType = Quest.Toad.Util.Global.GetString("User");            
        }

        /// <summary>
        /// Override of the base initialization hook. InitPickerControl runs first so
        /// OldSelectedSaml and editData are set, then each of the four configured privilege
        /// controls gets the same mode flags, the USER grantee type, its own privilege kind and the
        /// Trl.
        /// </summary>
        protected override void Initialize()
        {
            m_initSelectPermission = new System.Collections.Generic.List<string>();
            InitPickerControl();
            this.systemPrivilege.IsAlter = IsAlter;
            this.systemPrivilege.IsCreate = IsCreate;
            this.systemPrivilege.IsCreateLike = IsCreateLike;            
            this.systemPrivilege.GranteeType = Quest.Toad.SAPHana.Trl.SAPHana.Granted.GranteeType.USER;
            this.systemPrivilege.PrivilegeType = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.PrivilegeType.SYSTEMPRIVILEGE;
            this.systemPrivilege.Trl = Trl;

            this.objectPrivilege.IsAlter = IsAlter;
            this.objectPrivilege.IsCreate = IsCreate;
            this.objectPrivilege.IsCreateLike = IsCreateLike;            
            this.objectPrivilege.GranteeType = Quest.Toad.SAPHana.Trl.SAPHana.Granted.GranteeType.USER;
            this.objectPrivilege.PrivilegeType = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.PrivilegeType.OBJECTPRIVILEGE;
            this.objectPrivilege.Trl = Trl;

            this.applicationPrivilege.IsAlter = IsAlter;
            this.applicationPrivilege.IsCreate = IsCreate;
            this.applicationPrivilege.IsCreateLike = IsCreateLike;
            this.applicationPrivilege.GranteeType = Quest.Toad.SAPHana.Trl.SAPHana.Granted.GranteeType.USER;
            this.applicationPrivilege.PrivilegeType = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.PrivilegeType.APPLICATIONPRIVILEGE;
            this.applicationPrivilege.Trl = Trl;

            this.analyticPrivilege.IsAlter = IsAlter;
            this.analyticPrivilege.IsCreate = IsCreate;
            this.analyticPrivilege.IsCreateLike = IsCreateLike;
            this.analyticPrivilege.GranteeType = Quest.Toad.SAPHana.Trl.SAPHana.Granted.GranteeType.USER;
            this.analyticPrivilege.PrivilegeType = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.PrivilegeType.ANALYTICALPRIVILEGE;
            this.analyticPrivilege.Trl = Trl;
            
            // Alter and create-like both start from an existing user, but only alter locks fields
            // and records the starting authentication state, because create-like goes down the
            // CREATE USER path in GetScript.
            if (IsCreate == false)
            {
                if (IsAlter == true)
                {
                    // The login name and restricted flag are read-only in alter mode because the
                    // alter path in GetScript emits no statement that changes either of them.
                    this.loginEdit.Enabled = false;
                    this.ceRestricted.Enabled = false;
                    // The as-cast yields null for any other Trl type, and the next line would then
                    // throw; HandleType accepts only UserTrl for this form.
                    var userTrl = this.Trl as UserTrl;
                    this.InitEableIssuer = userTrl.UserData.IS_X509_ENABLED;
                    this.InitEableKerberrs = userTrl.UserData.IS_KERBEROS_ENABLED;
                    this.InitEablePassword = userTrl.UserData.IS_PASSWORD_ENABLED;
                    this.InitEableSamlProvider = userTrl.UserData.IS_SAML_ENABLED;
                    this.InitKerberrs = userTrl.UserData.EXTERNAL_IDENTITY;
                    // The checkbox shows the loaded restricted state while staying disabled.
                    ceRestricted.Checked = userTrl.UserData.IS_RESTRICTED;
                }
                // The system and object privilege controls get the loaded login name here; the
                // analytic and application controls get it only inside GetScript.
                systemPrivilege.EditData.Name = objectPrivilege.EditData.Name = this.loginEdit.Text;                
            }

        }

        /// <summary>
        /// Sets up the provider control and the role grid. With no Trl or no connection it returns
        /// early, leaving OldSelectedSaml null and editData unset, which GetSamlProviderScript (in
        /// alter mode) and GetGrantRoleScript both rely on.
        /// </summary>
        private void InitPickerControl()
        {
            OldSelectedRoll = new System.Collections.Generic.List<string>();
            if (this.Trl == null)
            {
                return;
            }
            var dbConn = this.Trl.Connection;            
            if (dbConn == null)
            {
                return;
            }
            this.samlProvideControl.IsCreate = this.IsCreate;
            this.samlProvideControl.IsAlter = this.IsAlter;
            this.samlProvideControl.Trl = this.Trl;
            // This stores the control's InitSelectSaml reference after the control has been given
            // the mode flags and Trl.
            this.OldSelectedSaml = this.samlProvideControl.InitSelectSaml;
            // In design mode no role data is built or bound.
            if (Quest.Toad.Util.Global.InDesignMode == false)
            {
                if (IsCreate)
                {
                    editData = new RoleEditData(Trl.Connection, "", Quest.Toad.SAPHana.Trl.SAPHana.Granted.GranteeType.USER);
                }
                // Alter and create-like load the existing user's grants by Trl.Name; create-like
                // then blanks the name so a new one is typed, while the loaded grants stay as the
                // starting selection.
                if (IsAlter || IsCreateLike)
                {
                    editData = new RoleEditData(Trl.Connection, Trl.Name, Quest.Toad.SAPHana.Trl.SAPHana.Granted.GranteeType.USER);
                    if (IsCreateLike)
                    {
                        editData.Name = string.Empty;
                    }
                }
                // OnPropertyChanged pushes each edit-value change of the login box into
                // editData.Name, so the role script uses the current name.
                this.loginEdit.DataBindings.Add("EditValue", editData, "Name", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
                // The grid shows editData.Grantees directly, so the checkbox handlers below change
                // the same objects the role script reads.
                this.gridList.DataSource = this.editData.Grantees;
                this.gridView1.ExpandAllGroups();
            }
        }

        /// <summary>
        /// Lets the base form know this editor handles only UserTrl objects.
        /// </summary>
        protected override bool HandleType(Quest.Toad.Trl.ITrl trl)
        {
            return trl is UserTrl;
        }

        /// <summary>
        /// Adds one ScriptError per failed rule to script.Errors. Each error names the general page
        /// and the control to focus, and GetScript stops once any are present.
        /// </summary>
        private void CheckForErrors(Quest.Toad.Doe.ScriptInfo script)
        {
            if (string.IsNullOrEmpty(this.loginEdit.Text))
            {
                Quest.Toad.Doe.ScriptError error = new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Missing User Name"),
                    Quest.Toad.Util.Global.GetString("You need to enter a user name"),
                    this.doeGeneral, this.loginEdit, null);

                script.Errors.Add(error);            
            }

            // Turning off all four authentication methods is rejected in every mode.
            if (this.samlProvideControl.EableIssuer == false && this.samlProvideControl.EableKerberrs == false && this.samlProvideControl.EablePassword == false && this.samlProvideControl.EableSamlProvider == false)
            {
                Quest.Toad.Doe.ScriptError error = new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("You should choose at last one provider"),
                    Quest.Toad.Util.Global.GetString("You should choose at last one provider"),
                    this.doeGeneral, this.samlProvideControl, null);

                script.Errors.Add(error);
            }
            // An empty password is an error only on create; in alter an empty password keeps the
            // current one, and GetPasswordScript writes nothing for it.
            if (IsCreate && this.samlProvideControl.EablePassword &&  string.IsNullOrEmpty(this.samlProvideControl.Password) )
            {
                Quest.Toad.Doe.ScriptError error = new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Missing Password"),
                    Quest.Toad.Util.Global.GetString("You need to enter a password"),
                    this.doeGeneral, this.samlProvideControl, null);

                script.Errors.Add(error);
            }
            if (IsCreate && this.samlProvideControl.EablePassword && this.samlProvideControl.Password.Equals(this.samlProvideControl.ConfirmPassword) == false)
            {
                Quest.Toad.Doe.ScriptError error = new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Password values do not match"),
                    Quest.Toad.Util.Global.GetString("Password values do not match"),
                    this.doeGeneral, this.samlProvideControl, null);

                script.Errors.Add(error);
            }
            // This mismatch check applies in every mode and tests Password for null first;
            // string.Equals is ordinal and case-sensitive, so Password "Abc" with ConfirmPassword
            // "abc" adds this error.
            if (this.samlProvideControl.EablePassword && this.samlProvideControl.Password != null && this.samlProvideControl.Password.Equals(this.samlProvideControl.ConfirmPassword) == false)
            {
                Quest.Toad.Doe.ScriptError error = new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Password values do not match"),
                    Quest.Toad.Util.Global.GetString("Password values do not match"),
                    this.doeGeneral, this.samlProvideControl, null);

                script.Errors.Add(error);
            }
        }

        /// <summary>
        /// Statements go in dependency order: the user is created or altered first, then SAML
        /// identities, role grants and privileges that name the user, and the forced password
        /// change last.
        /// </summary>
        public override Quest.Toad.Doe.ScriptInfo GetScript()
        {
            Quest.Toad.Doe.ScriptInfo scriptInfo = new Quest.Toad.Doe.ScriptInfo();

            CheckForErrors(scriptInfo);

            Quest.Toad.Doe.NotificationInfo ninfo = new Quest.Toad.Doe.NotificationInfo(Quest.Toad.Notification.ObjectActivity.None, this.Trl);
            // When validation fails no SQL is built; the notification carries only two comment
            // lines that point to the error list.
            if (scriptInfo.Errors.Count > 0)
            {
                ninfo.Append(Quest.Toad.Util.Global.GetString("-- Errors encountered generating script"));
                ninfo.Append("\n");
                ninfo.Append(Quest.Toad.Util.Global.GetString("-- Select items in the error list to the left"));

                scriptInfo.NotificationInfo.Add(ninfo);

                return scriptInfo;
            }
            // This builder is used only on the create path; alter statements are composed as
            // literal strings in the Get*Script methods.
            var sqlBuilder = new SQL.SAPHanaSqlBuilder(this.Connection) { Batch = true };
            // Create and create-like both take this branch, because only IsAlter selects the ALTER
            // path.
            if (this.IsAlter == false)
            {
                // For a disabled method, CreateUser receives an empty string in place of the
                // password or the Kerberos identity.
                var password = this.samlProvideControl.EablePassword ? this.samlProvideControl.Password : string.Empty;
                var externalId = this.samlProvideControl.EableKerberrs ? this.samlProvideControl.ExternalId : string.Empty;
                // externalid holds the SAML external identity from the chosen row and is separate
                // from externalId, the Kerberos identity above.
                string sam = string.Empty;
                string externalid = string.Empty;
                // Only the first selected SAML row goes into CREATE USER. GetSamlProviderScript
                // skips the first selected row when creating.
                if (this.samlProvideControl.EableSamlProvider && this.samlProvideControl.SamlDataSource.Rows.Count > 0)
                {

                    // FindFirstRow returns the first row whose Selected column is true; when none
                    // is selected, sam and externalid stay empty.
                    var selectRow = this.samlProvideControl.SamlDataSource.FindFirstRow("Selected", true);
                    if (selectRow != null)
                    {
                        sam = selectRow["Identity_Privoder"].ToString();
                        bool any = false;
                        // TryParse leaves any false when the cell is not a boolean string; with
                        // any true, the external identity passed is empty.
                        bool.TryParse(selectRow["ANY"].ToString(), out any);
                        externalid = any ? string.Empty : selectRow["External_Identity"].ToString();
                    }
                }
                object[] objItems = null;
                // Only the first X509 row goes into CREATE USER. The rows after it are added with
                // ADD IDENTITY once the user exists.
                if (this.samlProvideControl.IssuerDataSource.Rows.Count > 0)
                {
                    // objItems stays null when the issuer table has no rows.
                    objItems = (object[])this.samlProvideControl.IssuerDataSource.Rows[0].ItemArray;
                }

                sqlBuilder.CreateUser(this.loginEdit.Text, password, sam, externalid, externalId, objItems, this.ceRestricted.Checked);
                ninfo.Append(sqlBuilder.ToString());
                var issuerScript = new System.Text.StringBuilder();
                var issuerIndex = 0;
                // Every issuer row is visited whether or not EableIssuer is set, and the first is
                // skipped; for example three rows yield two ADD IDENTITY statements, for the
                // second and third rows.
                foreach (Quest.FastData.FastRow item in this.samlProvideControl.IssuerDataSource)
                {
                    if (issuerIndex > 0)
                    {
                        issuerScript.AppendLine(string.Format("ALTER USER {0} ADD IDENTITY {1} ISSUER {2} FOR X509 ;", this.loginEdit.Text, item["Issued_To"].ToString(), item["Issued_By"].ToString()));
                    }
                    issuerIndex++;
                }
                ninfo.Append(issuerScript.ToString());
            }
            else
            {                
                // Alter writes password, Kerberos and X509 changes here; SAML changes are added by
                // the next call in both modes.
                GetAlterScript(ninfo);
            }

            // Runs in both modes; on create it adds only the selected SAML rows after the first
            // one.
            GetSamlProviderScript(ninfo);
            
            GetGrantRoleScript(ninfo);
            ninfo.Append(this.systemPrivilege.GetSql());
            ninfo.Append(this.objectPrivilege.GetSql());

            // The analytic and application controls receive the current login name just before
            // generating, whereas the system and object controls receive it through
            // loginEdit_EditValueChanged.
            this.analyticPrivilege.EditData.Name = this.loginEdit.Text;
            ninfo.Append(this.analyticPrivilege.GetSql());
            this.applicationPrivilege.EditData.Name = this.loginEdit.Text;
            ninfo.Append(this.applicationPrivilege.GetSql());

            // The forced password change is built by its own builder, and its text is appended in
            // both create and alter modes.
            if (samlProvideControl.ForceChangePassword)
            {
                SQL.SAPHanaSqlBuilder builder = new SQL.SAPHanaSqlBuilder(this.Trl.Connection) { Batch = true };                
                ninfo.Append(builder.ForceUserChangePassword(this.loginEdit.Text).ToString());
            }

            // Used when every step appended only whitespace, for example an alter in which no part
            // produced text; a single "No changes detected" comment is returned instead.
            if (string.IsNullOrEmpty(ninfo.ToString().Trim()))
            {
                ninfo.Append(Quest.Toad.Util.Global.GetString("-- No changes detected"));
                scriptInfo.NotificationInfo.Add(ninfo);
                return scriptInfo;
            }
            
            scriptInfo.NotificationInfo.Add(ninfo);
            return scriptInfo;

        }

        /// <summary>
        /// Create and create-like ask editData for the full grant script; alter asks for the alter
        /// script.
        /// </summary>
        private void GetGrantRoleScript(Quest.Toad.Doe.NotificationInfo ninfo)
        {
            var sb = new System.Text.StringBuilder();
            if (IsCreate || IsCreateLike)
            {
                sb.Append(editData.GetCreateSqlForUser());
            }
            else
            {
                sb.Append(editData.GetAlterSqlForUser());
            }
            ninfo.Append(sb.ToString());
        }

        /// <summary>
        /// Diffs the selected SAML rows against OldSelectedSaml. In alter mode provider starts as a
        /// copy of the old map, otherwise empty. Each selected row that is still present is removed
        /// from it, so the entries left afterwards were deselected and get DROP IDENTITY.
        /// </summary>
        private void GetSamlProviderScript(Quest.Toad.Doe.NotificationInfo ninfo)
        {
            var script = new System.Text.StringBuilder();
            System.Collections.Generic.Dictionary<string, string> provider = new System.Collections.Generic.Dictionary<string, string>();
            if (this.IsAlter)
            {
                foreach (var item in OldSelectedSaml)
                {
                    provider.Add(item.Key, item.Value);
                }
            }

            if (this.samlProvideControl.EableSamlProvider)
            {
                string external_id = string.Empty;
                int index = 0;
                foreach (Quest.FastData.FastRow item in this.samlProvideControl.SamlDataSource)
                {
                    // Column 0 holds the selection flag and is cast straight to bool.
                    if ((bool)item[0])
                    {

                        external_id = item["External_Identity"].ToString();
                        bool any = false;
                        bool.TryParse(item["Any"].ToString(), out any);
                        // When creating, the row at index 0 adds no statement here, because
                        // CreateUser already received the first selected provider. Index counts
                        // selected rows only.
                        if (this.IsAlter == false && index == 0)
                        {
                            index = 0;
                        }
                        else if (this.OldSelectedSaml.ContainsKey(item["Identity_Privoder"].ToString()) == false)
                        {
                            // A provider not in the old map is new. For example, user u1, provider
                            // P and identity bob give ALTER USER u1 ADD IDENTITY 'bob' FOR SAML
                            // PROVIDER P ; and ANY replaces the quoted identity when that flag is
                            // set.
                            script.AppendLine(string.Format("ALTER USER {0} ADD IDENTITY {2} FOR SAML PROVIDER {1} ;", this.loginEdit.Text, item["Identity_Privoder"].ToString(), any ? "ANY" : "'" + external_id + "'"));
                        }
                        else
                        {
                            // A kept provider whose identity changed is dropped and re-added,
                            // because DROP IDENTITY works per provider; for example, old map P to
                            // alice with row P to bob gives DROP, then ADD 'bob'.
                            if (external_id != OldSelectedSaml[item["Identity_Privoder"].ToString()])
                            {
                                script.AppendLine(string.Format("ALTER USER {0} DROP IDENTITY FOR SAML PROVIDER {1};", this.loginEdit.Text, item["Identity_Privoder"].ToString()));
                                script.AppendLine(string.Format("ALTER USER {0} ADD IDENTITY {2} FOR SAML PROVIDER {1} ;", this.loginEdit.Text, item["Identity_Privoder"].ToString(), any ? "ANY" : "'" + external_id + "'"));
                            }
                            // Removed whether or not it changed, so the leftover loop does not
                            // drop it.
                            provider.Remove(item["Identity_Privoder"].ToString());
                        }
                        index++;
                    }
                }
                // In create mode provider starts empty, so this loop adds nothing there.
                foreach (var key in provider)
                {
                    script.AppendLine(string.Format("ALTER USER {0} DROP IDENTITY FOR SAML PROVIDER {1};", this.loginEdit.Text, key.Key));
                }
                // SAML is enabled only when the loaded user had it off.
                if (this.IsAlter && this.InitEableSamlProvider == false)
                {

                    script.AppendLine(string.Format("ALTER USER {0} ENABLE SAML;", this.loginEdit.Text));
                }
            }
            else
            {
                // With SAML unchecked, alter emits DISABLE only if it was on, and the existing
                // identities are left in place.
                if (this.IsAlter)
                {
                    if (this.InitEableSamlProvider)
                    {
                        script.AppendLine(string.Format("ALTER USER {0} DISABLE SAML;", this.loginEdit.Text));
                    }
                }
            }
            ninfo.Append(script.ToString());
        }

        /// <summary>
        /// Each step compares the current choices with the state recorded in Initialize and appends
        /// nothing when they match.
        /// </summary>
        private void GetAlterScript(Quest.Toad.Doe.NotificationInfo ninfo)
        {
            this.GetPasswordScript(ninfo);
            this.GetKerberosScript(ninfo);
            this.GetX509Script(ninfo);
        }

        /// <summary>
        /// With Kerberos checked: a new identity and no old one give ADD; a changed identity gives
        /// DROP, ADD and ENABLE; the same identity gives nothing; an empty field gives DROP. ENABLE
        /// follows if Kerberos was off at start. Unchecked emits DISABLE only if it was on. For
        /// example, old a@R and new b@R on an enabled user give DROP, ADD 'b@R', ENABLE.
        /// </summary>
        private void GetKerberosScript(Quest.Toad.Doe.NotificationInfo ninfo)
        {
            var startScript = string.Format("ALTER USER {0} ", this.loginEdit.Text);
            var logoffScript = new System.Text.StringBuilder();
            if (this.samlProvideControl.EableKerberrs)
            {
                if (string.IsNullOrEmpty(this.samlProvideControl.ExternalId) == false)
                {
                    if (string.IsNullOrEmpty(this.InitKerberrs))
                    {
                        logoffScript.AppendLine(startScript + string.Format("ADD IDENTITY '{0}' FOR KERBEROS;", this.samlProvideControl.ExternalId));
                    }
                    else if (this.samlProvideControl.ExternalId != this.InitKerberrs)
                    {
                        logoffScript.AppendLine(startScript + "DROP IDENTITY FOR KERBEROS;");
                        logoffScript.AppendLine(startScript + string.Format("ADD IDENTITY '{0}' FOR KERBEROS;", this.samlProvideControl.ExternalId));
                        logoffScript.AppendLine(string.Format("ALTER USER {0} ENABLE KERBEROS;", this.loginEdit.Text));
                    }
                }
                else
                {
                    // With Kerberos checked, an empty identity field emits DROP IDENTITY.
                    logoffScript.AppendLine(startScript + "DROP IDENTITY FOR KERBEROS;");
                }

                if (this.InitEableKerberrs == false)
                {
                    logoffScript.AppendLine(string.Format("ALTER USER {0} ENABLE KERBEROS;", this.loginEdit.Text));
                }
            }
            else
            {
                if (this.InitEableKerberrs)
                {
                    logoffScript.AppendLine(string.Format("ALTER USER {0} DISABLE KERBEROS;", this.loginEdit.Text));
                }
            }
            ninfo.Append(logoffScript.ToString());
        }

        /// <summary>
        /// A new password is written only when both boxes are filled. Double quotes inside it are
        /// doubled to fit the double-quoted literal, so pa"ss is written as "pa""ss".
        /// </summary>
        private void GetPasswordScript(Quest.Toad.Doe.NotificationInfo ninfo)
        {
            var startScript = string.Format("ALTER USER {0} ", this.loginEdit.Text);
            var logoffScript = new System.Text.StringBuilder();
            if (this.samlProvideControl.EablePassword)
            {
                if (string.IsNullOrEmpty(this.samlProvideControl.ConfirmPassword) == false && string.IsNullOrEmpty(this.samlProvideControl.Password) == false)
                {
                    logoffScript.AppendLine(startScript + string.Format("PASSWORD \"{0}\";", this.samlProvideControl.Password.Replace("\"", "\"\"")));
                }
                // ENABLE PASSWORD follows when the loaded user had password login off, whether or
                // not a new password was typed.
                if (this.InitEablePassword == false)
                {
                    logoffScript.AppendLine(string.Format("ALTER USER {0} ENABLE PASSWORD;", this.loginEdit.Text));
                }
            }
            else
            {
                if (this.InitEablePassword)
                {
                    logoffScript.AppendLine(string.Format("ALTER USER {0} DISABLE PASSWORD;", this.loginEdit.Text));
                }
            }
            ninfo.Append(logoffScript.ToString());
        }

        /// <summary>
        /// Diffs the issuer rows against the control's InitSelectIssuer, keyed by Issued_To with
        /// the issuer as value. Every row is considered, not only selected ones, and values are
        /// inserted into the statements as they are.
        /// </summary>
        private void GetX509Script(Quest.Toad.Doe.NotificationInfo ninfo)
        {
            var logoffScript = new System.Text.StringBuilder();
            if (this.samlProvideControl.EableIssuer)
            {
                System.Collections.Generic.Dictionary<string, string> provider = new System.Collections.Generic.Dictionary<string, string>();
                if (this.IsAlter)
                {
                    foreach (var item in this.samlProvideControl.InitSelectIssuer)
                    {
                        // In alter mode provider is a working copy; matched rows are removed from
                        // it, so the entries left are dropped afterwards.
                        provider.Add(item.Key, item.Value);
                    }
                }

                var external_id = string.Empty;
                var index = 0;
                var comment = string.Empty;
                foreach (Quest.FastData.FastRow item in this.samlProvideControl.IssuerDataSource)
                {
                    if (this.IsAlter == false && index == 0)
                    {
                        index = 0;
                    }
                    else if (this.samlProvideControl.InitSelectIssuer.ContainsKey(item["Issued_To"].ToString()) == false)
                    {
                        logoffScript.AppendLine(string.Format("ALTER USER {0} ADD IDENTITY {1} ISSUER {2} FOR X509 ;" + comment, this.loginEdit.Text, item["Issued_To"].ToString(), item["Issued_By"].ToString()));                        
                    }
                    else
                    {
                        // A known Issued_To produces no statement and is kept off the drop list.
                        provider.Remove(item["Issued_To"].ToString());
                    }
                    index++;
                }
                foreach (var key in provider)
                {
                    // The DROP statement uses the issuer stored in the initial map for that key.
                    logoffScript.AppendLine(string.Format("ALTER USER {0} DROP IDENTITY {1} ISSUER {2} FOR X509;", this.loginEdit.Text, key.Key, key.Value));
                }
                // ENABLE X509 is emitted only when the loaded user had it off.
                if (this.InitEableIssuer == false)
                {
                    logoffScript.AppendLine(string.Format("ALTER USER {0} ENABLE X509;", this.loginEdit.Text));
                }
            }
            else
            {
                if (this.InitEableIssuer)
                {
                    logoffScript.AppendLine(string.Format("ALTER USER {0} DISABLE X509;", this.loginEdit.Text));
                }
            }
            ninfo.Append(logoffScript.ToString());
        }

        private void UserEditForm_Load(object sender, System.EventArgs e)
        {

        }

        private void UserEditForm_ActivePageChanged(object sender, System.EventArgs e)
        {
        }

        

        /// <summary>
        /// Keeps the grantee name of the system and object privilege controls in step with the
        /// login box; clearing the box leaves the previous name in place.
        /// </summary>
        private void loginEdit_EditValueChanged(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(this.loginEdit.Text) == false)
            {
                systemPrivilege.EditData.Name = objectPrivilege.EditData.Name = this.loginEdit.Text;
            }
        }

        #region Engine
        /// <summary>
        /// Writes the editor's Checked value to the focused RoleGrantee inside the change event
        /// itself, then refreshes the view so the grid shows the model's state.
        /// </summary>
        private void checkEditGrant_EditValueChanged(object sender, System.EventArgs e)
        {
            var grantee = gridView1.GetFocusedRow() as RoleGrantee;
            if(grantee != null)
            {
                var checkEdit = sender as DevExpress.XtraEditors.CheckEdit;
                if(checkEdit != null)
                {
                    grantee.IsGrant = checkEdit.Checked;
                    gridView1.RefreshData();
                }
            }
        }

        /// <summary>
        /// Same pattern as the grant handler, for the nested Grantee.IsGrantable flag.
        /// </summary>
        private void checkEditGrantable_EditValueChanged(object sender, System.EventArgs e)
        {
            var grantee = gridView1.GetFocusedRow() as RoleGrantee;
            if (grantee != null)
            {
                var checkEdit = sender as DevExpress.XtraEditors.CheckEdit;
                if (checkEdit != null)
                {
                    grantee.Grantee.IsGrantable = checkEdit.Checked;
                    gridView1.RefreshData();
                }
            }
        }

        /// <summary>
        /// Cancels editing of the grantable cell for grantees whose CreatedBySysRepo is set; the
        /// grant checkbox in the same row stays editable.
        /// </summary>
        private void gridView1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var grantee = gridView1.GetRow(gridView1.FocusedRowHandle) as RoleGrantee;
            if (grantee != null)
            {
                if (grantee.Grantee.CreatedBySysRepo == true)
                {
                    var column = gridView1.FocusedColumn;
                    if(column != null && column.FieldName == "Grantee.IsGrantable")
                    {
                        e.Cancel = true;
                    }
                    
                }
            }
        }
        #endregion

        /// <summary>
        /// Releases the designer container's components when disposing, then lets the base form
        /// dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();                
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.samlProvideControl = new UserProvideControl();
            this.plTop = new DevExpress.XtraEditors.PanelControl();
            this.ceRestricted = new DevExpress.XtraEditors.CheckEdit();
            this.lbLogin = new Quest.Toad.Controls.ToadLabel();
            this.loginEdit = new DevExpress.XtraEditors.TextEdit();
            this.lblRestricted = new Quest.Toad.Controls.ToadLabel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.lbPage2 = new System.Windows.Forms.Label();
            this.doePagePermissions = new global::Quest.Toad.Doe.Base.DoePageControl();
            this.gridList = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.checkEditGrant = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.checkEditGrantable = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.doePageSystemPrivilege = new Quest.Toad.Doe.Base.DoePageControl();
            this.systemPrivilege = new Controls.Privilege.GrantedPrivilegeControl();
            this.doePageObjectPrivilege = new Quest.Toad.Doe.Base.DoePageControl();
            this.objectPrivilege = new Controls.Privilege.GrantedPrivilegeControl();
            this.doePageAnalyticPrivilege = new Quest.Toad.Doe.Base.DoePageControl();
            this.analyticPrivilege = new Controls.Privilege.GrantedPrivilegeControl();
            this.doePagePackagePrivilege = new Quest.Toad.Doe.Base.DoePageControl();
            this.packagePrivilege = new Controls.Privilege.GrantedPrivilegeControl();
            this.doePageApplicationPrivilege = new Quest.Toad.Doe.Base.DoePageControl();
            this.applicationPrivilege = new Controls.Privilege.GrantedPrivilegeControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceRestricted.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.doePagePermissions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGrant)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGrantable)).BeginInit();
            this.doePageSystemPrivilege.SuspendLayout();
            this.doePageObjectPrivilege.SuspendLayout();
            this.doePageAnalyticPrivilege.SuspendLayout();
            this.doePagePackagePrivilege.SuspendLayout();
            this.doePageApplicationPrivilege.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.samlProvideControl);
            this.doeGeneral.Controls.Add(this.plTop);
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // samlProvideControl
            // 
            this.samlProvideControl.ConfirmPassword = "";
            this.samlProvideControl.Connetion = null;
            resources.ApplyResources(this.samlProvideControl, "samlProvideControl");
            this.samlProvideControl.EableIssuer = false;
            this.samlProvideControl.EableKerberrs = false;
            this.samlProvideControl.EablePassword = true;
            this.samlProvideControl.EableSamlProvider = false;
            this.samlProvideControl.ExternalId = "";
            this.samlProvideControl.ForceChangePassword = false;
            this.helpTopicProvider.SetHelpFile(this.samlProvideControl, "");
            this.helpTopicProvider.SetHelpTopic(this.samlProvideControl, "");
            this.samlProvideControl.InitSelectIssuer = null;
            this.samlProvideControl.InitSelectSaml = null;
            this.samlProvideControl.IsAlter = false;
            this.samlProvideControl.IsCreate = false;
            this.samlProvideControl.Name = "samlProvideControl";
            this.samlProvideControl.Password = "";
            this.samlProvideControl.Trl = null;
            // 
            // plTop
            // 
            this.plTop.Controls.Add(this.ceRestricted);
            this.plTop.Controls.Add(this.lbLogin);
            this.plTop.Controls.Add(this.loginEdit);
            this.plTop.Controls.Add(this.lblRestricted);
            resources.ApplyResources(this.plTop, "plTop");
            this.helpTopicProvider.SetHelpFile(this.plTop, "");
            this.helpTopicProvider.SetHelpTopic(this.plTop, "");
            this.plTop.Name = "plTop";
            // 
            // ceRestricted
            // 
            this.helpTopicProvider.SetHelpFile(this.ceRestricted, "");
            this.helpTopicProvider.SetHelpTopic(this.ceRestricted, "");
            resources.ApplyResources(this.ceRestricted, "ceRestricted");
            this.ceRestricted.Name = "ceRestricted";
            this.ceRestricted.Properties.Caption = resources.GetString("ceRestricted.Properties.Caption");
            // 
            // lbLogin
            // 
            resources.ApplyResources(this.lbLogin, "lbLogin");
            this.helpTopicProvider.SetHelpFile(this.lbLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.lbLogin, "");
            this.lbLogin.Name = "lbLogin";
            // 
            // loginEdit
            // 
            resources.ApplyResources(this.loginEdit, "loginEdit");
            this.helpTopicProvider.SetHelpFile(this.loginEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.loginEdit, "");
            this.loginEdit.Name = "loginEdit";
            this.loginEdit.EditValueChanged += new System.EventHandler(this.loginEdit_EditValueChanged);
            // 
            // lblRestricted
            // 
            resources.ApplyResources(this.lblRestricted, "lblRestricted");
            this.helpTopicProvider.SetHelpFile(this.lblRestricted, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRestricted, "");
            this.lblRestricted.Name = "lblRestricted";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.lbPage2);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Name = "panelControl2";
            // 
            // lbPage2
            // 
            this.helpTopicProvider.SetHelpFile(this.lbPage2, "");
            this.helpTopicProvider.SetHelpTopic(this.lbPage2, "");
            resources.ApplyResources(this.lbPage2, "lbPage2");
            this.lbPage2.Name = "lbPage2";
            // 
            // doePagePermissions
            // 
            this.doePagePermissions.Controls.Add(this.gridList);
            resources.ApplyResources(this.doePagePermissions, "doePagePermissions");
            this.helpTopicProvider.SetHelpFile(this.doePagePermissions, "");
            this.helpTopicProvider.SetHelpTopic(this.doePagePermissions, "");
            this.doePagePermissions.ImageIndex = 44;
            this.doePagePermissions.Name = "doePagePermissions";
            this.doePagePermissions.ShowLabel = false;
            this.doePagePermissions.ShowPage = true;
            // 
            // gridList
            // 
            resources.ApplyResources(this.gridList, "gridList");
            this.helpTopicProvider.SetHelpFile(this.gridList, "");
            this.helpTopicProvider.SetHelpTopic(this.gridList, "");
            this.gridList.MainView = this.gridView1;
            this.gridList.Name = "gridList";
            this.gridList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.checkEditGrant,
            this.checkEditGrantable});
            this.gridList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn4});
            this.globalImageListManager.SetGlobalImages(this.gridView1, null);
            this.gridView1.GridControl = this.gridList;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsFind.AlwaysVisible = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView1_ShowingEditor);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.ColumnEdit = this.checkEditGrant;
            this.gridColumn1.FieldName = "IsGrant";
            this.gridColumn1.MaxWidth = 40;
            this.gridColumn1.MinWidth = 40;
            this.gridColumn1.Name = "gridColumn1";
            // 
            // checkEditGrant
            // 
            resources.ApplyResources(this.checkEditGrant, "checkEditGrant");
            this.globalImageListManager.SetGlobalImages(this.checkEditGrant, null);
            this.checkEditGrant.Name = "checkEditGrant";
            this.checkEditGrant.EditValueChanged += new System.EventHandler(this.checkEditGrant_EditValueChanged);
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "Grantee.Name";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.ColumnEdit = this.checkEditGrantable;
            this.gridColumn4.FieldName = "Grantee.IsGrantable";
            this.gridColumn4.MaxWidth = 80;
            this.gridColumn4.MinWidth = 80;
            this.gridColumn4.Name = "gridColumn4";
            // 
            // checkEditGrantable
            // 
            resources.ApplyResources(this.checkEditGrantable, "checkEditGrantable");
            this.globalImageListManager.SetGlobalImages(this.checkEditGrantable, null);
            this.checkEditGrantable.Name = "checkEditGrantable";
            this.checkEditGrantable.EditValueChanged += new System.EventHandler(this.checkEditGrantable_EditValueChanged);
            // 
            // doePageSystemPrivilege
            // 
            this.doePageSystemPrivilege.Controls.Add(this.systemPrivilege);
            resources.ApplyResources(this.doePageSystemPrivilege, "doePageSystemPrivilege");
            this.helpTopicProvider.SetHelpFile(this.doePageSystemPrivilege, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageSystemPrivilege, "");
            this.doePageSystemPrivilege.ImageIndex = 44;
            this.doePageSystemPrivilege.Name = "doePageSystemPrivilege";
            this.doePageSystemPrivilege.ShowLabel = false;
            this.doePageSystemPrivilege.ShowPage = true;
            // 
            // systemPrivilege
            // 
            this.systemPrivilege.Connetion = null;
            resources.ApplyResources(this.systemPrivilege, "systemPrivilege");
            this.helpTopicProvider.SetHelpFile(this.systemPrivilege, "");
            this.helpTopicProvider.SetHelpTopic(this.systemPrivilege, "");
            this.systemPrivilege.Name = "systemPrivilege";
            this.systemPrivilege.Trl = null;
            // 
            // doePageObjectPrivilege
            // 
            this.doePageObjectPrivilege.Controls.Add(this.objectPrivilege);
            resources.ApplyResources(this.doePageObjectPrivilege, "doePageObjectPrivilege");
            this.helpTopicProvider.SetHelpFile(this.doePageObjectPrivilege, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageObjectPrivilege, "");
            this.doePageObjectPrivilege.ImageIndex = 44;
            this.doePageObjectPrivilege.Name = "doePageObjectPrivilege";
            this.doePageObjectPrivilege.ShowLabel = false;
            this.doePageObjectPrivilege.ShowPage = true;
            // 
            // objectPrivilege
            // 
            this.objectPrivilege.Connetion = null;
            resources.ApplyResources(this.objectPrivilege, "objectPrivilege");
            this.helpTopicProvider.SetHelpFile(this.objectPrivilege, "");
            this.helpTopicProvider.SetHelpTopic(this.objectPrivilege, "");
            this.objectPrivilege.Name = "objectPrivilege";
            this.objectPrivilege.Trl = null;
            // 
            // doePageAnalyticPrivilege
            // 
            this.doePageAnalyticPrivilege.Controls.Add(this.analyticPrivilege);
            resources.ApplyResources(this.doePageAnalyticPrivilege, "doePageAnalyticPrivilege");
            this.helpTopicProvider.SetHelpFile(this.doePageAnalyticPrivilege, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageAnalyticPrivilege, "");
            this.doePageAnalyticPrivilege.ImageIndex = 44;
            this.doePageAnalyticPrivilege.Name = "doePageAnalyticPrivilege";
            this.doePageAnalyticPrivilege.ShowLabel = false;
            this.doePageAnalyticPrivilege.ShowPage = true;
            // 
            // analyticPrivilege
            // 
            this.analyticPrivilege.Connetion = null;
            resources.ApplyResources(this.analyticPrivilege, "analyticPrivilege");
            this.helpTopicProvider.SetHelpFile(this.analyticPrivilege, "");
            this.helpTopicProvider.SetHelpTopic(this.analyticPrivilege, "");
            this.analyticPrivilege.Name = "analyticPrivilege";
            this.analyticPrivilege.Trl = null;
            // 
            // doePagePackagePrivilege
            // 
            this.doePagePackagePrivilege.Controls.Add(this.packagePrivilege);
            resources.ApplyResources(this.doePagePackagePrivilege, "doePagePackagePrivilege");
            this.helpTopicProvider.SetHelpFile(this.doePagePackagePrivilege, "");
            this.helpTopicProvider.SetHelpTopic(this.doePagePackagePrivilege, "");
            this.doePagePackagePrivilege.ImageIndex = 44;
            this.doePagePackagePrivilege.Name = "doePagePackagePrivilege";
            this.doePagePackagePrivilege.ShowLabel = false;
            this.doePagePackagePrivilege.ShowPage = false;
            // 
            // packagePrivilege
            // 
            this.packagePrivilege.Connetion = null;
            resources.ApplyResources(this.packagePrivilege, "packagePrivilege");
            this.helpTopicProvider.SetHelpFile(this.packagePrivilege, "");
            this.helpTopicProvider.SetHelpTopic(this.packagePrivilege, "");
            this.packagePrivilege.Name = "packagePrivilege";
            this.packagePrivilege.Trl = null;
            // 
            // doePageApplicationPrivilege
            // 
            this.doePageApplicationPrivilege.Controls.Add(this.applicationPrivilege);
            resources.ApplyResources(this.doePageApplicationPrivilege, "doePageApplicationPrivilege");
            this.helpTopicProvider.SetHelpFile(this.doePageApplicationPrivilege, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageApplicationPrivilege, "");
            this.doePageApplicationPrivilege.ImageIndex = 44;
            this.doePageApplicationPrivilege.Name = "doePageApplicationPrivilege";
            this.doePageApplicationPrivilege.ShowLabel = false;
            this.doePageApplicationPrivilege.ShowPage = true;
            // 
            // applicationPrivilege
            // 
            this.applicationPrivilege.Connetion = null;
            resources.ApplyResources(this.applicationPrivilege, "applicationPrivilege");
            this.helpTopicProvider.SetHelpFile(this.applicationPrivilege, "");
            this.helpTopicProvider.SetHelpTopic(this.applicationPrivilege, "");
            this.applicationPrivilege.Name = "applicationPrivilege";
            this.applicationPrivilege.Trl = null;
            // 
            // UserEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePagePackagePrivilege);
            this.Controls.Add(this.doePageApplicationPrivilege);
            this.Controls.Add(this.doePageAnalyticPrivilege);
            this.Controls.Add(this.doePageObjectPrivilege);
            this.Controls.Add(this.doePageSystemPrivilege);
            this.Controls.Add(this.doePagePermissions);
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "UserEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral,
            this.doePagePermissions,
            this.doePageSystemPrivilege,
            this.doePageObjectPrivilege,
            this.doePageAnalyticPrivilege,
            this.doePagePackagePrivilege,
            this.doePageApplicationPrivilege});
            this.ShowSqlPage = true;
            this.Load += new System.EventHandler(this.UserEditForm_Load);
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.Controls.SetChildIndex(this.doePagePermissions, 0);
            this.Controls.SetChildIndex(this.doePageSystemPrivilege, 0);
            this.Controls.SetChildIndex(this.doePageObjectPrivilege, 0);
            this.Controls.SetChildIndex(this.doePageAnalyticPrivilege, 0);
            this.Controls.SetChildIndex(this.doePageApplicationPrivilege, 0);
            this.Controls.SetChildIndex(this.doePagePackagePrivilege, 0);
            this.doeGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            this.plTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceRestricted.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.doePagePermissions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGrant)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditGrantable)).EndInit();
            this.doePageSystemPrivilege.ResumeLayout(false);
            this.doePageObjectPrivilege.ResumeLayout(false);
            this.doePageAnalyticPrivilege.ResumeLayout(false);
            this.doePagePackagePrivilege.ResumeLayout(false);
            this.doePageApplicationPrivilege.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private global::Quest.Toad.Doe.Base.DoePageControl doeGeneral;
        private DevExpress.XtraEditors.TextEdit loginEdit;
        private Quest.Toad.Controls.ToadLabel lbLogin;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private System.Windows.Forms.Label lbPage2;

        private Quest.Toad.Controls.ToadLabel lblRestricted;
        private Quest.Toad.Doe.Base.DoePageControl doePagePermissions;
        private DevExpress.XtraEditors.PanelControl plTop;
        
        /// <summary>
        /// Holds the password, Kerberos, SAML and X509 choices and their data tables; validation
        /// and every identity script method read from it.
        /// </summary>
        private UserProvideControl samlProvideControl;
        private Quest.Toad.Doe.Base.DoePageControl doePageSystemPrivilege;
        private Controls.Privilege.GrantedPrivilegeControl systemPrivilege;
        private Quest.Toad.Doe.Base.DoePageControl doePageObjectPrivilege;
        private Controls.Privilege.GrantedPrivilegeControl objectPrivilege;
        private DevExpress.XtraGrid.GridControl gridList;
        /// <summary>
        /// View over editData.Grantees; the checkbox handlers and ShowingEditor act on its focused
        /// row.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEditGrant;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEditGrantable;
       

        private readonly System.Collections.ArrayList _currentMembers = new System.Collections.ArrayList();
        private Quest.Toad.Doe.Base.DoePageControl doePageAnalyticPrivilege;
        private Quest.Toad.Doe.Base.DoePageControl doePagePackagePrivilege;
        private Quest.Toad.Doe.Base.DoePageControl doePageApplicationPrivilege;
        private Controls.Privilege.GrantedPrivilegeControl analyticPrivilege;
        private Controls.Privilege.GrantedPrivilegeControl applicationPrivilege;
        private Controls.Privilege.GrantedPrivilegeControl packagePrivilege;
        /// <summary>
        /// Read only on the create path, where it becomes CreateUser's restricted argument; in
        /// alter mode it shows the loaded value while disabled.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ceRestricted;
    }
}
