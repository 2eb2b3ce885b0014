/*
 * Edits an extended stored procedure on an ASE connection. Initialize fills the name, owner and
 * library fields from the loaded Trl when altering, or preselects the current user as owner when
 * creating. GetScript first runs CheckForErrors; if any error is found, the returned script holds
 * only a comment notification. Otherwise it builds a batch that switches to the current database
 * and issues CREATE PROCEDURE ... AS EXTERNAL NAME. An alter is done as a DROP followed by a
 * CREATE, and only when the library or owner changed.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Doe.Base;
using Quest.Toad.Doe;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.XtraEditors;

namespace Quest.Toad.SAP.Doe.ASE.Procedure {
    public partial class ExtendedStoredProcedureEditForm : SybaseBaseDoeForm {
        /// <summary>
        /// Set only in Initialize when IsAlter; GetScript compares the fields against it to detect
        /// changes and to name the owner in the DROP.
        /// </summary>
        private ExtendedStoredProcedureTrl _originalESPInfo;

        public ExtendedStoredProcedureEditForm() {
            InitializeComponent();
            DatabaseType = Global.GetString("Extended Stored Procedure");
        }

        /// <summary>
        /// Adds one ScriptError per empty field, naming the general page and the offending control.
        /// Only null or empty text is rejected, so a name of spaces passes here.
        /// </summary>
        private void CheckForErrors(ScriptInfo script) {
            if (string.IsNullOrEmpty(txtESPName.Text)) {
                var error = new ScriptError(Global.GetString("Missing ESP name"), Global.GetString("You need to enter a ESP name"), doeGeneral, txtESPName, null);
                script.Errors.Add(error);
            }
            if (string.IsNullOrEmpty(txtLibraryName.Text)) {
                var error = new ScriptError(Global.GetString("Missing DLL or shared library"), Global.GetString("You need to select a DLL or shared library"), doeGeneral, txtLibraryName, null);
                script.Errors.Add(error);
            }
        }

        protected override void Initialize() {
            ownerCombo.Trl = new UserListTrl(Trl.Parser.Schema, Trl.Connection);

            // On alter the name box is disabled, because the same name is used in both the DROP
            // and the re-CREATE.
            if (IsAlter) {
                _originalESPInfo = (ExtendedStoredProcedureTrl)Trl;

                txtESPName.Enabled = false;
                txtESPName.Text = _originalESPInfo.ExtenedStoredProcedureData.ProcedureName;
                ownerCombo.SelectItemByName(_originalESPInfo.ExtenedStoredProcedureData.Owner);
                txtLibraryName.Text = _originalESPInfo.ExtenedStoredProcedureData.DllName;
            } else if (IsCreate) {
                var currentUserTrl = new CurrentUserTrl(Trl.Parser.Schema, Trl.Connection);
                // If the current-user query returns no rows, no owner is preselected.
                if (currentUserTrl.GetTrlCount() > 0) {
                    var current = (UserTrl)currentUserTrl.GetTrls()[0];
                    ownerCombo.SelectItemByName(current.Name);
                }
            }
        }

        public override ScriptInfo GetScript() {
            var script = new ScriptInfo();
            CheckForErrors(script);

            // Used as is on the error path; the create branch replaces it with a fresh one.
            var notification = new NotificationInfo(ObjectActivity.Create, Trl);
            if (script.Errors.Count > 0) {
                notification.Append(Global.GetString("-- Errors extended stored procedure generating script"));
                notification.Append("\n");
                notification.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notification);
                return script;
            }

            var sb = new AseSqlBuilder(Connection) { Batch = true };

            // When altering with the same library and owner, no DROP or CREATE is appended, and
            // the notification from above receives only the builder's text.
            if (IsCreate) {
                notification = new NotificationInfo(ObjectActivity.Create, Trl);

                sb.AppendLine(string.Format("USE {0}", Trl.Connection.CurrentSchema(Trl.Connection.Db())));
                sb.AppendLine(Connection.BatchTerminator);

                // Only the library text has single quotes doubled, e.g. O'Neil.dll becomes
                // 'O''Neil.dll'. Owner and name are inserted unescaped.
                sb.Append(string.Format("CREATE PROCEDURE {0}.{1} AS EXTERNAL NAME '{2}'", ownerCombo.Text, txtESPName.Text.Trim(), txtLibraryName.Text.Trim().Replace("'", "''")));
            } else if (IsAlter) {
                if (_originalESPInfo.ExtenedStoredProcedureData.DllName != txtLibraryName.Text.Trim() ||
                    _originalESPInfo.ExtenedStoredProcedureData.Owner != ownerCombo.Text.Trim()) {
                    // On an owner change a Drop notification is added for the old object. The
                    // Create notification targets a clone whose Parser.Extra[0] is set to the new
                    // owner text, leaving Trl itself unchanged.
                    if (_originalESPInfo.ExtenedStoredProcedureData.Owner != ownerCombo.Text.Trim()) {
                        script.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Drop, Trl));

                        var trl = (ExtendedStoredProcedureTrl)((ExtendedStoredProcedureTrl)Trl).Clone();
                        trl.Parser.Extra[0] = ownerCombo.Text.Trim();
                        notification = new NotificationInfo(ObjectActivity.Create, trl);
                    }

                    sb.AppendLine(string.Format("USE {0}", Trl.Connection.CurrentSchema(Trl.Connection.Db())));
                    sb.AppendLine(Connection.BatchTerminator);

                    // The DROP uses the original owner, and the batch terminator ends it before
                    // the CREATE.
                    sb.Append(string.Format("DROP procedure {0}.{1}\n{2}\n", _originalESPInfo.ExtenedStoredProcedureData.Owner, txtESPName.Text.Trim(), Connection.BatchTerminator));
                    sb.Append(string.Format("CREATE PROCEDURE {0}.{1} AS EXTERNAL NAME '{2}'", ownerCombo.Text, txtESPName.Text.Trim(), txtLibraryName.Text.Trim().Replace("'", "''")));
                }
            }

            notification.Append(sb.ToString());
            script.NotificationInfo.Add(notification);

            return script;
        }

        protected override bool HandleType(ITrl trl) {
            return trl is ExtendedStoredProcedureTrl;
        }

        private void btnSearchDLL_Click(object sender, EventArgs e) {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            dialog.Title = "Browse";
            dialog.Filter = "Dynamic Link Library Files(*.dll)|*.dll|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK) {
                // SafeFileName holds only the first selected file's name without its folder, so
                // only that bare name reaches the library field.
                string fileName = dialog.SafeFileName;
                txtLibraryName.Text = fileName;
            }
        }
    }
}
