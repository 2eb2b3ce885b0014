/*
 * Lets a user edit one table's per-user privileges and turns those edits into GRANT and REVOKE
 * statements. Assigning TableTrl fills the read-only name and owner boxes, keeps the table's
 * existing user-permission data, and loads the user list into the picker's navigator grid. Each
 * time the focused user changes, the permission grid shows that user's table. On a user's first
 * visit the table is built from the existing grants, and the original state is kept in a hidden
 * column. GetScript walks the picker's map of users to tables and compares each row's checkboxes
 * with that hidden original value to decide which statement, if any, to emit.
 */
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraGrid.Views.Base;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Table {
    public partial class TablePermissionEditControl : Quest.Toad.Controls.BaseUserControl {
        /// <summary>
        /// Query registered per server type in the static constructor; UserList runs it to fill the
        /// navigator grid of users.
        /// </summary>
        private static readonly Sql SqlListUsers =
            new Sql(typeof(TablePermissionEditControl),
                "SqlTableListUser",
                "List users");

        /// <summary>
        /// The order of this list fixes both the row order of each user's permission grid and the
        /// order of statements for each user in GetScript.
        /// </summary>
        private static readonly List<string> TablePermissionNames = new List<string>();

        private TableTrl tableTrl;
        /// <summary>
        /// Existing grants for the table, one row per grantee with a column per permission name;
        /// FindPermission reads it to seed each user's grid.
        /// </summary>
        private FastTable fastTableTablePermission;

        static TablePermissionEditControl() {
            StringBuilder sb = new StringBuilder();
            // Only U.user_name and R.remarks stay selected, because the other columns sit inside
            // SQL block comments; the joins that fed them still run but add no columns. The plain
            // JOIN on SYS.SYSLOGINPOLICY drops any user without a matching login policy row, while
            // every other join is outer and keeps the user.
            sb.AppendLine("SELECT  ");
            sb.AppendLine("/*U.user_id, U.object_id,*/ U.user_name/*, IFNULL( AG.auth, 'N', 'Y' ) AS user_group,  ");
            sb.AppendLine("IFNULL( AP.auth, 'N', 'Y' ) AS publishauth, M.\"consolidate\",  ");
            sb.AppendLine("IFNULL( AD.auth, 'N', 'Y' ) AS dbaauth,  ");
            sb.AppendLine("IFNULL( AR.auth, 'N', 'Y' ) AS resourceauth,  ");
            sb.AppendLine("IFNULL( AM.auth, 'N', 'Y' ) AS remotedbaauth,  ");
            sb.AppendLine("IFNULL( AB.auth, 'N', 'Y' ) AS backupauth,  ");
            sb.AppendLine("IFNULL( AV.auth, 'N', 'Y' ) AS validateauth,  ");
            sb.AppendLine("IFNULL( AF.auth, 'N', 'Y' ) AS profileauth,  ");
            sb.AppendLine("IFNULL( ARF.auth, 'N', 'Y' ) AS readfileauth,  ");
            sb.AppendLine("IFNULL( ARCF.auth, 'N', 'Y' ) AS readclientfileauth, IFNULL( AWCF.auth, 'N', 'Y' ) AS writeclientfileauth,  ");
            sb.AppendLine("U.login_policy_id, L.login_policy_name, U.password_creation_time, U.expire_password_on_login, ");
            sb.AppendLine("S.last_login_time, S.failed_logins, S.locked, S.reason_locked, T.type_name, M.\"address\",  ");
            sb.AppendLine("M.frequency, M.send_time*/, R.remarks/* IFNULL( AUADM.auth, 'N', 'Y' ) AS useradminauth,  ");
            sb.AppendLine("IFNULL( ASADM.auth, 'N', 'Y' ) AS spaceadminauth, IFNULL( AMADM.auth, 'N', 'Y' ) AS mpxadminauth,  ");
            sb.AppendLine("IFNULL( APADM.auth, 'N', 'Y' ) AS permsadminauth,IFNULL( AOPER.auth, 'N', 'Y' ) AS operatorauth */ ");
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

            // Both registrations share one query text, so any change to the builder above affects
            // both server types.
            SqlListUsers.Add(sb.ToString(), "IQ", "12.7.0");
            SqlListUsers.Add(sb.ToString(), "SQLAnywhere", "9.0.0");

            // These strings double as column names in the table's user-permission data
            // (FindPermission indexes rows by them) and as the keyword in GRANT/REVOKE;
            // GetScript writes "Reference" as REFERENCES.
            TablePermissionNames.Add("Select");
            TablePermissionNames.Add("Insert");
            TablePermissionNames.Add("Delete");
            TablePermissionNames.Add("Update");
            TablePermissionNames.Add("Alter");
            TablePermissionNames.Add("Reference");
        }

        public TablePermissionEditControl() {
            InitializeComponent();
            // The picker's permission grid is made editable so the Grant, With Grant and Revoke
            // checkboxes can be toggled; GetScript reads those edits back.
            permissionPickerControl.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;

            permissionPickerControl.TopGroupCaption = "Users";
        }

        #region Public Interface

        public TableTrl TableTrl {
            get {
                return tableTrl;
            }
            set {
                // The form's designer code assigns null to this property, and the null check below
                // also covers that case at run time.
                if (Global.InDesignMode) {
                    return;
                }

                if (value == null) {
                    return;
                }

                tableTrl = value;

                TableName = tableTrl.Name;

                // The owner is the first entry of the parser's Extra list; GetScript reads the
                // same entry again and does not use this text box.
                TableOwner = tableTrl.Parser.Extra[0];
                // Set before the navigator table below, because the focus handler calls
                // FindPermission, which reads this field, if loading that table raises the focus
                // event.
                fastTableTablePermission = tableTrl.TableUserPermissions.FastTable;

                permissionPickerControl.SqlFetchGridControlNavigatorFastTable = UserList();
            }
        }

        public PermissionPickerControl PermissionPickerControl {
            get {
                return permissionPickerControl;
            }
        }

        public string TableName {
            get {
                return textEdit_tableName.Text;
            }
            set {
                textEdit_tableName.Text = value;
            }
        }

        public string TableOwner {
            get {
                return textEdit_tableOwner.Text;
            }
            set {
                textEdit_tableOwner.Text = value;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This gets all the users for the specified database
        /// </summary>
        private FastTable UserList() {
            // Reads the user list without caching, on the table's connection, under a location
            // built from the table's own location.
            SybaseShowTrlNoCache showTrlNoCache = new SybaseShowTrlNoCache(tableTrl.Location + "/TABLEUSERLIST",
                tableTrl.Connection, null) {
                Name = "ProcedureUsers"
            };
            showTrlNoCache.Sql = SqlListUsers;
            return showTrlNoCache.FastTable;
        }

        /// <summary>
        /// Doubles each double quote so the name can sit inside the quoted identifiers that
        /// GetScript writes; for example a"b becomes a""b. Null passes through as null.
        /// </summary>
        private static string EscapeIdentifier(string identifier) {
            return identifier == null ? null : identifier.Replace("\"", "\"\"");
        }

        public StringBuilder GetScript() {
            StringBuilder builder = new StringBuilder();
            // Holds one permission table per user row; only users present as keys in this map get
            // any statements.
            Dictionary<FastRow, FastTable> dictionaryFastRowFastTable = permissionPickerControl.DictionaryFastRowMapFastTable;
            string tableOwner = EscapeIdentifier(tableTrl.Parser.Extra[0]);
            string tableName = EscapeIdentifier(tableTrl.Name);
            foreach (FastRow rowUser in dictionaryFastRowFastTable.Keys) {
                string userName = EscapeIdentifier(rowUser["user_name"].ToString());
                FastTable tablePerms = dictionaryFastRowFastTable[rowUser];
                foreach (string permissionName in TablePermissionNames) {
                    // Each row whose Permission Name matches is handled, so the output follows the
                    // TablePermissionNames order and not the grid's row order.
                    foreach (FastRow row in tablePerms.Rows) {
                        string rowPermissionName = row["Permission Name"].ToString();
                        if (permissionName.Equals(rowPermissionName)) {
                            bool grant = false;
                            bool withGrant = false;
                            bool revoke = false;
                            // hideVal holds the number FindPermission read for this permission: 0
                            // for none, 1 for granted, 2 for granted with grant option.
                            string oldValue = row["hideVal"].ToString(); ;
                            // Grant
                            bool.TryParse(row["Grant"].ToString(), out grant);
                            // With Grant
                            bool.TryParse(row["With Grant"].ToString(), out withGrant);
                            // Revoke
                            bool.TryParse(row["Revoke"].ToString(), out revoke);
                            string keyword = permissionName.Equals("Reference") ? "References" : permissionName;

                            // The tests run in priority order, so at most one statement is emitted
                            // per row: Grant wins over With Grant, which wins over Revoke. For
                            // example, a row stored as 1 with both Grant and With Grant ticked
                            // fails this first test because its old value is already 1, then falls
                            // through to GRANT ... with grant option.
                            if( grant && !oldValue.Equals("1")) {
                                // Each statement is followed by a newline and the connection's
                                // batch terminator, so every statement ends its own batch.
                                builder.AppendLine(string.Format("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\";\n{4} ", keyword, tableOwner, tableName, userName, tableTrl.Connection.BatchTerminator));
                            }
                            else if( withGrant && !oldValue.Equals("2")) {
                                builder.AppendLine(string.Format("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\" with grant option;\n{4} ", keyword, tableOwner, tableName, userName, tableTrl.Connection.BatchTerminator));
                            }
                            else if (revoke && !oldValue.Equals("0") ) {
                                builder.AppendLine(string.Format("REVOKE {0} ON \"{1}\".\"{2}\" FROM \"{3}\";\n{4} ", keyword, tableOwner, tableName, userName, tableTrl.Connection.BatchTerminator));
                            }
                            else if( !grant && !withGrant && !revoke && !oldValue.Equals("0")) {
                                // Clearing every checkbox on a permission that was held, meaning
                                // an old value other than 0, also revokes it, the same as ticking
                                // Revoke.
                                builder.AppendLine(string.Format("REVOKE {0} ON \"{1}\".\"{2}\" FROM \"{3}\";\n{4} ", keyword, tableOwner, tableName, userName, tableTrl.Connection.BatchTerminator));
                            }
                        }
                    }
                }
            }

            return builder;
        }
        #endregion

        private void permissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged(object sender, FocusedRowChangedEventArgs e) {
            // Runs on each change of the focused user in the navigator grid and rebinds the
            // permission grid to that user's table.
            FastRow userRow = permissionPickerControl.CurrentSqlFetchGridControlNavigatorFastRow();
            Dictionary<FastRow, FastTable> dictionaryFastRowFastTable = permissionPickerControl.DictionaryFastRowMapFastTable;
            string pName = userRow["user_name"].ToString();

            // A user with no entry in the picker's map gets a fresh table seeded from the existing
            // grants. A user with an entry gets the stored table back, so earlier checkbox edits
            // show again.
            if (!dictionaryFastRowFastTable.ContainsKey(userRow)) {
                FastTable permissionFastTable = new FastTable();
                permissionFastTable.Columns.Add("Permission Name");
                permissionFastTable.Columns.Add("Grant").DataType = typeof(bool);
                permissionFastTable.Columns.Add("With Grant").DataType = typeof(bool);
                permissionFastTable.Columns.Add("Revoke").DataType = typeof(bool);
                // hideVal keeps the original state for GetScript to compare against; the column
                // order here must match the array FindPermission returns.
                permissionFastTable.Columns.Add("hideVal");

                foreach (string permName in TablePermissionNames) {
                    permissionFastTable.AddRowAccepted(FindPermission(pName, permName));
                }

                FastUtil.HideColumn(permissionFastTable, "hideVal");

                permissionPickerControl.SqlFetchGridControlPermission.DataSource = permissionFastTable;

                return;
            }

            FastUtil.HideColumn(dictionaryFastRowFastTable[userRow], "hideVal");
            permissionPickerControl.SqlFetchGridControlPermission.DataSource = dictionaryFastRowFastTable[userRow];
        }

        private object[] FindPermission(string pName, string permissionName) {
            // Scans the grant rows for the grantee named pName. A matching row whose value for
            // this permission is 0 is skipped and the scan goes on, because continue inside the
            // switch continues the foreach.
            foreach (FastRow row in fastTableTablePermission.Rows) {
                string rowName = row["grantee"].ToString();
                if (rowName.Equals(pName)) {
                    int val = 0;
                    bool grant = false;
                    bool withGrant = false;
                    bool revoke = false;
                    string hideVal = string.Empty;
                    if (row[permissionName] != System.DBNull.Value && row[permissionName] != null) {
                        // A null, DBNull or non-numeric cell leaves val at 0.
                        int.TryParse(row[permissionName].ToString(), out val);
                    }
                    switch (val) {
                        case 0:
                            continue;
                        case 1:
                            // A value of 1 becomes With Grant only when the data has an
                            // is_grantable column holding Y; val stays 1 either way, so hideVal
                            // records 1.
                            if (row.Table.Columns.Contains("is_grantable") && row["is_grantable"].ToString().Equals("Y") ) {
                                withGrant = true;
                            }
                            else
                            {
                                grant = true;
                            }
                            break;
                        case 2:
                            withGrant = true;
                            break;
                    }

                    // Revoke always starts unticked; the values follow the Permission Name, Grant,
                    // With Grant, Revoke, hideVal column order.
                    return new object[] { permissionName, grant, withGrant, revoke , val };
                }
            }
            // When no grantee row has a nonzero value, every box is unticked and 0 is stored as
            // the original state.
            return new object[] { permissionName, false, false, false, 0 };
        }

    }
}
