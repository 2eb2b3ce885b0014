/*
 * Builds the text of an Oracle script that creates one user and then grants its system privileges
 * and roles, sets its tablespace quotas and lets it switch to resource consumer groups. The
 * constructor only stores the user name, password, general properties and row tables. CreateScript
 * then calls five private builders in a fixed order and joins their text. CREATE USER comes first
 * because every later GRANT, ALTER USER and resource-manager block names that user. The builders
 * read the stored fields without changing them, so the same engine gives the same script on each
 * call.
 */
using System.Text;
using Quest.Toad.Db;
using System.Configuration;
using Quest.FastData;
using Quest.Toad.Doe;

namespace Quest.Toad.Oracle.Doe.Users {
    public sealed class UserCreateEngine {

        IConnection connection;
        ScriptInfo script;
        string userName;
        string newPassword;

        UserGeneralProperties userGeneralProperties;

        FastTable rolesTable;
        FastTable systemPrivsTable;
        FastTable objectGrantsReceivedTable;
        FastTable objectGrantsMadeTable;
        FastTable userTablespaceQuotaTable;
        FastTable userResourceGroupsTable;

        /// <summary>
        /// Format templates shared by the builders. The GRANT template has no terminator, so Roles
        /// can append the admin clause before adding the semicolon.
        /// </summary>
        string grant = "GRANT {0} TO {1}";
        string adminOp = " WITH ADMIN OPTION";
        string alterDef = "ALTER USER {0} DEFAULT ROLE {1};\n";
        string alterQuota = "ALTER USER {0} QUOTA {1} ON {2};\n";

        public UserCreateEngine(IConnection connection, string userName, string newPassword, ScriptInfo script, UserGeneralProperties userGeneralProperties, FastTable rolesTable, FastTable systemPrivsTable, FastTable objectGrantsReceivedTable, FastTable objectGrantsMadeTable, FastTable userTablespaceQuotaTable, FastTable userResourceGroupsTable) {
            this.connection = connection;
            this.userName = userName;
            this.newPassword = newPassword;
            this.script = script;
            this.userGeneralProperties = userGeneralProperties;
            this.rolesTable = rolesTable;
            this.systemPrivsTable = systemPrivsTable;
            this.objectGrantsReceivedTable = objectGrantsReceivedTable;
            this.objectGrantsMadeTable = objectGrantsMadeTable;
            this.userTablespaceQuotaTable = userTablespaceQuotaTable;
            this.userResourceGroupsTable = userResourceGroupsTable;
        }

        /// <summary>
        /// Builds a throwaway engine and returns its ToString, which is the instance CreateScript,
        /// so both entry points give identical text.
        /// </summary>
        public static string CreateScript(IConnection connection, string userName, string newPassword, ScriptInfo script, UserGeneralProperties userGeneralProperties, FastTable rolesTable, FastTable systemPrivsTable, FastTable objectGrantsReceivedTable, FastTable objectGrantsMadeTable, FastTable userTablespaceQuotaTable, FastTable userResourceGroupsTable) {
            UserCreateEngine e = new UserCreateEngine(connection, userName, newPassword, script, userGeneralProperties, rolesTable, systemPrivsTable, objectGrantsReceivedTable, objectGrantsMadeTable, userTablespaceQuotaTable, userResourceGroupsTable);
            return e.ToString();
        }

        /// <summary>
        /// Builders that have no qualifying rows add nothing, except Roles, which always emits a
        /// DEFAULT ROLE statement.
        /// </summary>
        public string CreateScript() {
            StringBuilder src = new StringBuilder();

            src.Append(CreateUser());
            src.Append(SystemPrivileges());
            src.Append(Roles());
            src.Append(Quotas());
            src.Append(ResourceGroups());

            return src.ToString();
        }

        public override string ToString() {
            return CreateScript();
        }

        /// <summary>
        /// Emits one CREATE USER statement, with its clauses in this order: identification,
        /// tablespaces, quotas, profile, password expiry. An account lock follows as a separate
        /// ALTER USER.
        /// </summary>
        string CreateUser() {
            StringBuilder src = new StringBuilder();

            // Authentication values not handled by the switch leave this placeholder text in the
            // IDENTIFIED clause.
            string ident = "UNKNOWN AUTHENTICATION";
            switch (userGeneralProperties.Authentication) {
                case UserAuthenticationEnum.Database:
                    ident = string.Format("BY {0}", newPassword);
                    break;

                case UserAuthenticationEnum.Enterprise:
                    ident = string.Format("GLOBALLY AS '{0}'", userGeneralProperties.ExternalName);
                    break;

                case UserAuthenticationEnum.System:
                    ident = "EXTERNALLY";
                    break;
            }

            src.AppendFormat("CREATE USER {0} IDENTIFIED {1}", userName, ident);

            if (userGeneralProperties.DefaultTablespace != null) {
                src.AppendFormat("\n\tDEFAULT TABLESPACE {0}", userGeneralProperties.DefaultTablespace.Name);
            }

            if (userGeneralProperties.TemporaryTablespace != null) {
                src.AppendFormat("\n\tTEMPORARY TABLESPACE {0}", userGeneralProperties.TemporaryTablespace.Name);
            }

            string quota;

            // Each tablespace that is set gets its own QUOTA clause. It is UNLIMITED when the
            // unlimited flag is set; otherwise the amount and units are combined by GetUnitsValue.
            if (userGeneralProperties.DefaultTablespace != null) {
                quota = "UNLIMITED";
                if (userGeneralProperties.DefaultTablespaceUnlimitedQuota == false) {
                    quota = Utils.DoeUtils.GetUnitsValue(userGeneralProperties.DefaultTablespaceQuota, userGeneralProperties.DefaultTablespaceQuotaUnits);
                }
                src.AppendFormat("\n\tQUOTA {0} ON {1}", quota, userGeneralProperties.DefaultTablespace.Name);
            }

            if (userGeneralProperties.TemporaryTablespace != null) {
                quota = "UNLIMITED";
                if (userGeneralProperties.TemporaryTablespaceUnlimitedQuota == false) {
                    quota = Utils.DoeUtils.GetUnitsValue(userGeneralProperties.TemporaryTablespaceQuota, userGeneralProperties.TemporaryTablespaceQuotaUnits);
                }
                src.AppendFormat("\n\tQUOTA {0} ON {1}", quota, userGeneralProperties.TemporaryTablespace.Name);
            }

            if (userGeneralProperties.ResourceProfile != null) {
                src.AppendFormat("\nPROFILE {0}", userGeneralProperties.ResourceProfile.Name);
            }

            if (userGeneralProperties.PasswordExpired) {
                src.Append("\nPASSWORD EXPIRE");
            }

            // This closes the CREATE USER statement, so the lock below has to be a separate
            // statement.
            src.Append(";\n\n");

            if (userGeneralProperties.AccountLocked) {
                src.AppendFormat("ALTER USER {0} ACCOUNT LOCK;\n", Utils.DoeUtils.QuoteSql(userGeneralProperties.UserName));
            }

            return src.ToString();
        }

        /// <summary>
        /// Grants every role whose row is marked granted, then sets the default roles in one
        /// statement.
        /// </summary>
        string Roles() {
            StringBuilder src = new StringBuilder();

            CommaDelimitedStringCollection alterDefaultRoles = new CommaDelimitedStringCollection();

            foreach (FastRow row in rolesTable.Rows)
            {
                // bool.Parse accepts only "True" or "False" in any letter case, so any other cell
                // text throws FormatException and no script is returned.
                bool granted = bool.Parse(row["Granted"].ToString());
                string name = row["Name"].ToString();

                // Rows named AllIdentifier are skipped here, as in every other builder.
                if (granted && (name != Utils.DoeUtils.AllIdentifier)) {
                    bool adminOption = bool.Parse(row["Admin"].ToString());
                    bool defaultOption = bool.Parse(row["Default"].ToString());

                    // For example, role DBA with Admin true gives "GRANT DBA TO SCOTT WITH ADMIN
                    // OPTION;".
                    src.AppendFormat(grant, name, userName);
                    if (adminOption) {
                        src.Append(adminOp);
                    }
                    src.Append(";\n");

                    if (defaultOption) {
                        alterDefaultRoles.Add(name);
                    }
                }
            }

            // CommaDelimitedStringCollection.ToString joins the names with commas, so default
            // roles A and B give "ALTER USER SCOTT DEFAULT ROLE A,B;".
            if (alterDefaultRoles.Count > 0) { // Setting Default Roles in one go
                src.AppendFormat(alterDef, userName, alterDefaultRoles.ToString());
            } else { // Disabling existing Default Roles
                src.AppendFormat(alterDef, userName, "NONE");
            }

            return src.ToString();
        }

        /// <summary>
        /// Delegates each statement to SystemPrivilegesEngine and passes the user name through
        /// RealObjectName first.
        /// </summary>
        string SystemPrivileges() {
            StringBuilder src = new StringBuilder();

            foreach (FastRow row in systemPrivsTable.Rows)
            {
                string name = row["Name"].ToString();
                bool granted = bool.Parse(row["Granted"].ToString());

                if (granted && (name != Utils.DoeUtils.AllIdentifier)) {
                    bool adminOption = bool.Parse(row["Admin"].ToString());
                    string gps = SystemPrivilegesEngine.GrantPrivilegeScript(name, Quest.Toad.Oracle.Common.Utils.RealObjectName(userName), adminOption);
                    // Rows for which the delegate returns null or empty text add nothing.
                    if (string.IsNullOrEmpty(gps) == false) {
                        src.Append(gps);
                    }
                }
            }

            return src.ToString();
        }

        /// <summary>
        /// Writes one ALTER USER QUOTA statement for each tablespace row.
        /// </summary>
        string Quotas() {
            StringBuilder src = new StringBuilder();

            foreach (FastRow row in userTablespaceQuotaTable.Rows)
            {
                string name = row["Name"].ToString();
                bool unlimited = bool.Parse(row["Unlimited"].ToString());
                string quota = row["Quota"].ToString();

                if (name != Utils.DoeUtils.AllIdentifier) {
                    if (unlimited) {
                        src.AppendFormat(alterQuota, userName, "UNLIMITED", name);
                    } else {
                        // A limited row with an empty quota is skipped, so no statement is written
                        // for it.
                        if (string.IsNullOrEmpty(quota) == false) {
                            string units = row["Units"].ToString();
                            if (string.IsNullOrEmpty(units) == false) {
                                // Only the first letter of the units is kept, so quota "10" with
                                // units "MB" becomes "10M".
                                quota += units.Substring(0, 1);
                            }
                            src.AppendFormat(alterQuota, userName, quota, name);
                        }
                    }
                }
            }

            return src.ToString();
        }

        /// <summary>
        /// For each group that the user may switch to, writes an anonymous PL/SQL block that clears
        /// and creates a pending area, grants the switch and submits the area. If Initial is set, a
        /// second block makes the group the initial one.
        /// </summary>
        string ResourceGroups() {
            StringBuilder src = new StringBuilder();

            foreach (FastRow row in userResourceGroupsTable.Rows)
            {
                bool switch_group = bool.Parse(row["Switch"].ToString());
                string name = row["Name"].ToString();

                if (switch_group && (name != Utils.DoeUtils.AllIdentifier)) {
                    // Uppercasing turns "True" or "False" into the PL/SQL literals TRUE or FALSE,
                    // which are passed unquoted as the grant option argument.
                    string grantable = row["Grantable"].ToString().ToUpper();
                    bool initial = bool.Parse(row["Initial"].ToString());

                    src.Append("BEGIN\n");
                    src.Append("\tSYS.DBMS_RESOURCE_MANAGER.clear_pending_area();\n");
                    src.Append("\tSYS.DBMS_RESOURCE_MANAGER.create_pending_area();\n");
                    src.AppendFormat("\tSYS.DBMS_RESOURCE_MANAGER_PRIVS.GRANT_SWITCH_CONSUMER_GROUP ('{0}', '{1}', {2});\n", Quest.Toad.Oracle.Common.Utils.RealObjectName(userName), name, grantable);
                    src.Append("\tSYS.DBMS_RESOURCE_MANAGER.submit_pending_area();\n");
                    src.Append("END;\n\n");

                    // The initial-group block is emitted only after the switch grant for the same
                    // group.
                    if (initial) {
                        src.Append("BEGIN\n");
                        src.AppendFormat("\tSYS.DBMS_RESOURCE_MANAGER.SET_INITIAL_CONSUMER_GROUP ('{0}', '{1}');\n", Quest.Toad.Oracle.Common.Utils.RealObjectName(userName), name);
                        src.Append("END;\n\n");
                    }
                }
            }

            return src.ToString();
        }
    }
}
