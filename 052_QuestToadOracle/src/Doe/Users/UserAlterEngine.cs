/*
 * Builds an Oracle script that moves one database user from its original settings to its edited
 * settings, as a single string. Each source is kept as a pair of current and original values:
 * general properties, plus tables of roles, system privileges, tablespace quotas, object grants
 * received, object grants made and resource consumer groups. AlterScript runs the section builders
 * in a fixed order and joins their output; each builder compares the changed rows of its table
 * against the matching original row and emits only the statements needed for the difference. The
 * connection is only used to look up database default tablespaces when the user's tablespace is
 * cleared.
 */
using System;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Trl.Tablespace;

namespace Quest.Toad.Oracle.Doe.Users
{
	/// <summary>
	/// Holds one edit session's before and after state; nothing is executed here, the class only
	/// returns script text.
	/// </summary>
	public sealed class UserAlterEngine
	{
		/// <summary>
		/// Used only to reach the TABLESPACEDEFAULTS lookup when a tablespace or quota target falls
		/// back to the database default.
		/// </summary>
		private IConnection connection;
		private ScriptInfo script;
		/// <summary>
		/// Composite format templates: the placeholders are filled by AppendFormat with already
		/// quoted names, so callers must keep the argument order shown in each template.
		/// </summary>
		private String alterUser = "ALTER USER {0} IDENTIFIED {1}";
		private String grant = "GRANT {0} TO {1}";
		private String revoke = "REVOKE {0} FROM {1}";
		private String adminOp = " WITH ADMIN OPTION";
		/// <summary>
		/// Unlike the other templates, the default-role and quota templates carry their own ";\n"
		/// terminator, so the code using them appends nothing after.
		/// </summary>
		private String alterDef = "ALTER USER {0} DEFAULT ROLE {1};\n";
		private String alterQuota = "ALTER USER {0} QUOTA {1} ON {2};\n";
        /// <summary>
        /// Object grant templates take privilege, owner, object and grantee in that order; owner
        /// and object are joined with a dot into a qualified name.
        /// </summary>
        private String grantObjectGrant = "GRANT {0} ON {1}.{2} TO {3}";
        private String revokeObjectGrant = "REVOKE {0} ON {1}.{2} FROM {3}";
        private String grantOp = " WITH GRANT OPTION";
		/// <summary>
		/// The edited user's name; Roles, Quotas, SystemPrivileges and GrantsReceived quote it,
		/// while ResourceGroups places it raw inside PL/SQL string literals.
		/// </summary>
		private string userName;
		private string newPassword;
		/// <summary>
		/// Each current/original pair below is compared field by field or row by row; a section
		/// only produces output where the two differ.
		/// </summary>
		private UserGeneralProperties userGeneralProperties;
		private UserGeneralProperties originalUserGeneralProperties;
		private FastTable rolesTable;
		private FastTable originalRolesTable;
		private FastTable systemPrivsTable;
		private FastTable originalSystemPrivsTable;
		private FastTable objectGrantsReceivedTable;
		private FastTable originalObjectGrantsReceivedTable;
		private FastTable objectGrantsMadeTable;
		private FastTable originalObjectGrantsMadeTable;
		private FastTable userTablespaceQuotaTable;
		private FastTable originalUserTablespaceQuotaTable;
        private FastTable userResourceGroupsTable;
        private FastTable originalUserResourceGroupsTable;

        /// <summary>
        /// Only stores its arguments; no comparison runs until AlterScript or ToString is called,
        /// so the tables must stay unchanged until then.
        /// </summary>
        public UserAlterEngine(IConnection connection, string userName, string newPassword, ScriptInfo script,
            UserGeneralProperties userGeneralProperties, UserGeneralProperties originalUserGeneralProperties, 
            FastTable rolesTable, FastTable originalRolesTable, 
            FastTable systemPrivsTable, FastTable originalSystemPrivsTable, 
            FastTable objectGrantsReceivedTable, FastTable originalObjectGrantsReceivedTable, 
            FastTable objectGrantsMadeTable, FastTable originalObjectGrantsMadeTable, 
            FastTable userTablespaceQuotaTable, FastTable originalUserTablespaceQuotaTable, 
            FastTable userResourceGroupsTable, FastTable originalUserResourceGroupsTable)
		{
			this.connection = connection;
			this.userName = userName;
			this.newPassword = newPassword;
			this.script = script;
			this.userGeneralProperties = userGeneralProperties;
			this.originalUserGeneralProperties = originalUserGeneralProperties;
			this.rolesTable = rolesTable;
			this.originalRolesTable = originalRolesTable;
			this.systemPrivsTable = systemPrivsTable;
			this.originalSystemPrivsTable = originalSystemPrivsTable;
			this.objectGrantsReceivedTable = objectGrantsReceivedTable;
			this.originalObjectGrantsReceivedTable = originalObjectGrantsReceivedTable;
			this.objectGrantsMadeTable = objectGrantsMadeTable;
			this.originalObjectGrantsMadeTable = originalObjectGrantsMadeTable;
			this.userTablespaceQuotaTable = userTablespaceQuotaTable;
			this.originalUserTablespaceQuotaTable = originalUserTablespaceQuotaTable;
            this.userResourceGroupsTable = userResourceGroupsTable;
            this.originalUserResourceGroupsTable = originalUserResourceGroupsTable;
		}

        /// <summary>
        /// One-shot entry point: builds a throwaway engine and returns its script through ToString,
        /// so both public paths produce identical text.
        /// </summary>
        public static string AlterScript(IConnection connection, string userName, string newPassword, ScriptInfo script,
            UserGeneralProperties userGeneralProperties, UserGeneralProperties originalUserGeneralProperties,
            FastTable rolesTable, FastTable originalRolesTable, 
            FastTable systemPrivsTable, FastTable originalSystemPrivsTable,
            FastTable objectGrantsReceivedTable, FastTable originalObjectGrantsReceivedTable, 
            FastTable objectGrantsMadeTable, FastTable originalObjectGrantsMadeTable, 
            FastTable userTablespaceQuotaTable, FastTable originalUserTablespaceQuotaTable, 
            FastTable userResourceGroupsTable, FastTable originalUserResourceGroupsTable)
		{
            UserAlterEngine engine = new UserAlterEngine(connection, userName, newPassword, script, 
                userGeneralProperties, originalUserGeneralProperties, 
                rolesTable, originalRolesTable, 
                systemPrivsTable, originalSystemPrivsTable, 
                objectGrantsReceivedTable, originalObjectGrantsReceivedTable, 
                objectGrantsMadeTable, originalObjectGrantsMadeTable, 
                userTablespaceQuotaTable, originalUserTablespaceQuotaTable, 
                userResourceGroupsTable, originalUserResourceGroupsTable);
			return engine.ToString();
		}

		/// <summary>
		/// Section order sets statement order in the script: user attributes first, then system
		/// privileges, quotas, object grants received and made, consumer groups, and default roles
		/// last.
		/// </summary>
		public string AlterScript()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(AlterUser());
			sb.Append(SystemPrivileges());
			sb.Append(Quotas());
			sb.Append(GrantsReceived());
			sb.Append(GrantsMade());
            sb.Append(ResourceGroups());
			// Passing whether anything was written so far makes Roles re-emit the DEFAULT ROLE
			// statement after any other change, even if no role row changed; with no earlier
			// output and no role change it writes nothing.
			sb.Append(Roles(sb.Length>0));
            
			return sb.ToString();
		}

		/// <summary>
		/// Returns the full generated script, so printing or string-converting an engine yields the
		/// SQL.
		/// </summary>
		public override string ToString()
		{
			return this.AlterScript();
		}

		/// <summary>
		/// Folds every changed general property into one ALTER USER statement: the first change
		/// starts it with the quoted user name and each later change is appended as a tab-indented
		/// clause. For example, a new password plus a lock change gives "ALTER USER name IDENTIFIED
		/// BY pw", then "\n\tACCOUNT LOCK", then ";\n".
		/// </summary>
		private string AlterUser()
		{
			StringBuilder sb = new StringBuilder();

            // Auth
			if (userGeneralProperties.Authentication != originalUserGeneralProperties.Authentication)
			{
				// Stays as the placeholder text only if the new authentication value matches none
				// of the three handled cases.
				string authType = "UNKNOWN AUTHENTICATION";
				switch (userGeneralProperties.Authentication)
				{
					case UserAuthenticationEnum.Database:
						authType = String.Format("BY {0}", userGeneralProperties.NewPassword);
						break;
					case UserAuthenticationEnum.Enterprise:
						authType = String.Format("GLOBALLY AS '{0}'", userGeneralProperties.ExternalName);
						break;
					case UserAuthenticationEnum.System:
						authType = String.Format("EXTERNALLY");
						break;
				}
				// An authentication change takes priority over a password typed without changing
				// the mode; the else branch below only runs when the mode is unchanged.
				sb.AppendFormat(alterUser, DoeUtils.QuoteSql(userGeneralProperties.UserName), authType);
			}
            else if (!string.IsNullOrEmpty(userGeneralProperties.NewPassword))
			{
                // Password-only change keeps database authentication and re-identifies the user
                // with the new password.
                sb.AppendFormat(alterUser, DoeUtils.QuoteSql(userGeneralProperties.UserName), String.Format("BY {0}", userGeneralProperties.NewPassword));
			}

            // Default Tablespace
			if (userGeneralProperties.DefaultTablespace != originalUserGeneralProperties.DefaultTablespace)
			{
				// A null new tablespace means revert to the database default, so the default
				// permanent tablespace name is looked up through the connection.
				String tablespaceName=String.Empty;
				if (userGeneralProperties.DefaultTablespace == null)
				{
					// The lookup path is built from the schema location plus a fixed suffix; a new
					// TablespaceDefaults object is created for every such lookup.
					TablespaceDefaults tsDefault = new TablespaceDefaults(connection.SchemaTrl.Location + "/TABLESPACEDEFAULTS", connection);
					tablespaceName = tsDefault.DefaultPermanentTablespace;
				}
				else
				{
					tablespaceName = userGeneralProperties.DefaultTablespace.Name;
				}
				
				// The builder can only ever start with "ALTER USER" or be empty, so this test
				// chooses between adding a clause to the open statement and starting it.
				if (sb.Length > 0 && sb.ToString().StartsWith("ALTER USER"))
					sb.AppendFormat("\n\tDEFAULT TABLESPACE {0}", tablespaceName);
				else
					sb.AppendFormat("ALTER USER {0} DEFAULT TABLESPACE {1}", DoeUtils.QuoteSql(userGeneralProperties.UserName), tablespaceName );
			}

            // Temp Tablespace
			if (userGeneralProperties.TemporaryTablespace != originalUserGeneralProperties.TemporaryTablespace)
			{
				String tablespaceName = String.Empty;
				if (userGeneralProperties.TemporaryTablespace == null)
				{
					TablespaceDefaults tsDefault = new TablespaceDefaults(connection.SchemaTrl.Location + "/TABLESPACEDEFAULTS", connection);
					tablespaceName = tsDefault.DefaultTemporaryTablespace;
				}
				else
				{
					tablespaceName = userGeneralProperties.TemporaryTablespace.Name;
				}

				// Same merge rule as the default tablespace: continue the open ALTER USER
				// statement or start one if nothing was written yet.
				if (sb.Length > 0 && sb.ToString().StartsWith("ALTER USER"))
					sb.AppendFormat("\n\tTEMPORARY TABLESPACE {0}", tablespaceName);
				else
					sb.AppendFormat("ALTER USER {0} TEMPORARY TABLESPACE {1}", DoeUtils.QuoteSql(userGeneralProperties.UserName), tablespaceName);
			}

            // Default Quota
			if (userGeneralProperties.DefaultTablespaceUnlimitedQuota != originalUserGeneralProperties.DefaultTablespaceUnlimitedQuota ||
                 userGeneralProperties.DefaultTablespaceQuota != originalUserGeneralProperties.DefaultTablespaceQuota ||
                 userGeneralProperties.DefaultTablespaceQuotaUnits != originalUserGeneralProperties.DefaultTablespaceQuotaUnits)
			{
				// Any change to the unlimited flag, amount or units rewrites the whole quota;
				// UNLIMITED is used unless the flag is explicitly false.
				String quota = "UNLIMITED";
				if (userGeneralProperties.DefaultTablespaceUnlimitedQuota == false)
				{
					// A limited quota is rendered from the amount and unit by the DoeUtils helper.
					quota = DoeUtils.GetUnitsValue(userGeneralProperties.DefaultTablespaceQuota, userGeneralProperties.DefaultTablespaceQuotaUnits);
				}
				// The quota applies to the new default tablespace, or to the database default
				// permanent tablespace when none is set, matching what the tablespace clause above
				// resolves to.
				String quotaTablespaceName = userGeneralProperties.DefaultTablespace != null
					? userGeneralProperties.DefaultTablespace.Name
					: new TablespaceDefaults(connection.SchemaTrl.Location + "/TABLESPACEDEFAULTS", connection).DefaultPermanentTablespace;
				if (sb.Length > 0 && sb.ToString().StartsWith("ALTER USER"))
					sb.AppendFormat("\n\tQUOTA {0} ON {1}", quota, quotaTablespaceName);
				else
					sb.AppendFormat("ALTER USER {0} QUOTA {1} ON {2}", DoeUtils.QuoteSql(userGeneralProperties.UserName), quota, quotaTablespaceName);
			}

            // Temp Quota
			if (userGeneralProperties.TemporaryTablespaceUnlimitedQuota != originalUserGeneralProperties.TemporaryTablespaceUnlimitedQuota ||
                 userGeneralProperties.TemporaryTablespaceQuota != originalUserGeneralProperties.TemporaryTablespaceQuota ||
                 userGeneralProperties.TemporaryTablespaceQuotaUnits != originalUserGeneralProperties.TemporaryTablespaceQuotaUnits)
			{
				// Same rule as the default quota, but for the temporary tablespace settings.
				String quota = "UNLIMITED";
				if (userGeneralProperties.TemporaryTablespaceUnlimitedQuota == false)
				{
					quota = DoeUtils.GetUnitsValue(userGeneralProperties.TemporaryTablespaceQuota, userGeneralProperties.TemporaryTablespaceQuotaUnits);
				}
				// Falls back to the database default temporary tablespace when the user has none
				// selected.
				String quotaTablespaceName = userGeneralProperties.TemporaryTablespace != null
					? userGeneralProperties.TemporaryTablespace.Name
					: new TablespaceDefaults(connection.SchemaTrl.Location + "/TABLESPACEDEFAULTS", connection).DefaultTemporaryTablespace;
				if (sb.Length > 0 && sb.ToString().StartsWith("ALTER USER"))
					sb.AppendFormat("\n\tQUOTA {0} ON {1}", quota, quotaTablespaceName);
				else
					sb.AppendFormat("ALTER USER {0} QUOTA {1} ON {2}", DoeUtils.QuoteSql(userGeneralProperties.UserName), quota, quotaTablespaceName);
			}

            // Profile
			if (userGeneralProperties.ResourceProfile != originalUserGeneralProperties.ResourceProfile)
			{
				// The profile value is written as is, without quoting.
				if (sb.Length > 0 && sb.ToString().StartsWith("ALTER USER"))
					sb.AppendFormat("\n\tPROFILE {0}", userGeneralProperties.ResourceProfile);
				else
					sb.AppendFormat("ALTER USER {0} PROFILE {1}", DoeUtils.QuoteSql(userGeneralProperties.UserName), userGeneralProperties.ResourceProfile);
			}

            // Password Expired
			if (userGeneralProperties.PasswordExpired != originalUserGeneralProperties.PasswordExpired )
			{
				// Only a change of the expired flag emits PASSWORD EXPIRE; the opposite direction
				// still writes the same clause.
				if (sb.Length > 0 && sb.ToString().StartsWith("ALTER USER"))
					sb.Append("\n\tPASSWORD EXPIRE");
				else
					sb.AppendFormat("ALTER USER {0} PASSWORD EXPIRE", DoeUtils.QuoteSql(userGeneralProperties.UserName));
			}
			
            // Account Locked
            if (userGeneralProperties.AccountLocked != originalUserGeneralProperties.AccountLocked)
			{
                // The new locked flag picks the keyword: true gives ACCOUNT LOCK, false gives
                // ACCOUNT UNLOCK.
                string accountLockStatus = userGeneralProperties.AccountLocked ? "LOCK" : "UNLOCK";

                if (sb.Length > 0 && sb.ToString().StartsWith("ALTER USER"))
                    sb.AppendFormat("\n\tACCOUNT {0}", accountLockStatus);
                else
                    sb.AppendFormat("ALTER USER {0} ACCOUNT {1}", DoeUtils.QuoteSql(userGeneralProperties.UserName), accountLockStatus);
            }

            // Closes the single open ALTER USER statement; an empty builder stays empty, so an
            // unchanged user yields no text here.
            if (sb.Length > 0 && !sb.ToString().Contains(";"))
                sb.Append(";\n");

			return sb.ToString();
		}

		/// <summary>
		/// Emits GRANT or REVOKE for each changed role row, then rebuilds the complete default role
		/// list when anything changed. The flag starts as whether earlier sections wrote output and
		/// is set true when any role's Default column differs from its original.
		/// </summary>
		private string Roles(bool isChanded)
		{
			StringBuilder sb = new StringBuilder();
			// A null change set means no role rows were edited, and then nothing, not even the
			// DEFAULT ROLE statement, is written.
			DataTable dt = rolesTable.GetChanges(new DefaultFastConversion());
			if (dt != null)
			{
				// Keying the change table by Name lets the default-role pass below find a changed
				// row with Rows.Find.
				dt.PrimaryKey = new DataColumn[] { dt.Columns["Name"] };
				foreach (DataRow dataRow in dt.Rows)
				{
					// Columns are stored as text and parsed, so each value must read "True" or
					// "False"; other text makes Boolean.Parse throw.
					bool isGranted = Boolean.Parse(dataRow["Granted"].ToString());
					string roleName = dataRow["Name"].ToString();
					if (!roleName.Equals(DoeUtils.AllIdentifier))
					{
						// Rows with no original match are skipped, so only roles present in the
						// original table can be scripted.
						FastRow originalFastRow = originalRolesTable.FindFirstRow("Name", roleName);
						if (originalFastRow != null)
						{
							bool isAdmin = Boolean.Parse(dataRow["Admin"].ToString());
							bool isGrantedChanged = dataRow["Granted"].ToString() != originalFastRow["Granted"].ToString();
							bool isAdminChanged = dataRow["Admin"].ToString() != originalFastRow["Admin"].ToString();
							// A default flag change alone produces no GRANT or REVOKE; it only
							// forces the DEFAULT ROLE statement below.
							if (dataRow["Default"].ToString() != originalFastRow["Default"].ToString())
								isChanded = true;
							
							// A change of the Granted flag wins over an Admin change; granting
							// uses the new Admin flag to decide on WITH ADMIN OPTION.
							if (isGrantedChanged)
							{
								if (isGranted)
								{
									sb.AppendFormat(grant, roleName, DoeUtils.QuoteSql(userName));
									if (isAdmin)
										sb.Append(adminOp);
									sb.Append(";\n");
								}
								else
								{
									sb.AppendFormat(revoke, roleName, DoeUtils.QuoteSql(userName));
									sb.Append(";\n");
								}
							}
							else if (isAdminChanged)
							{ // no granted change, only admin  change
								// When only the admin flag moved, the role is revoked and granted
								// again so the admin option ends up matching the new flag.
								sb.AppendFormat(revoke, roleName, DoeUtils.QuoteSql(userName));
								sb.Append(";\n");
								sb.AppendFormat(grant, roleName, DoeUtils.QuoteSql(userName));
								if (isAdmin)
									sb.Append(adminOp);
								sb.Append(";\n");
							}
						}
					}
				}
				// Oracle's DEFAULT ROLE replaces the whole list, so it is rebuilt from every
				// original role rather than from the changed ones only.
				if (isChanded || sb.Length > 0)
				{
					// Collects quoted role names; its ToString joins them with commas.
					CommaDelimitedStringCollection updatedDefaultRoleNames = new CommaDelimitedStringCollection();
					// For each role, a changed row's Default flag overrides the original one;
					// unchanged roles keep their original Default flag.
					foreach (FastRow fastRow in originalRolesTable.Rows)
					{
						string roleName = fastRow["Name"].ToString();
						if (!roleName.Equals(DoeUtils.AllIdentifier))
						{
							bool isDefault = Boolean.Parse(fastRow["Default"].ToString());
							// Finds the edited row for this role through the Name primary key set
							// above.
							DataRow dr = dt.Rows.Find(roleName);
							if (dr != null)
							{
								// Holds the edited Default value, not whether it changed; a true
								// value keeps or adds the role in the list.
								bool isDefaultChanged = Boolean.Parse(dr["Default"].ToString());
								if (isDefaultChanged)
									updatedDefaultRoleNames.Add(DoeUtils.QuoteSql(roleName));
							}
							else
								if (isDefault)
									updatedDefaultRoleNames.Add(DoeUtils.QuoteSql(roleName));
						}
					}
					// The comma join gets a space after each comma, so roles A and B give "A, B";
					// an empty list writes DEFAULT ROLE NONE.
					if (updatedDefaultRoleNames.Count > 0)
						sb.AppendFormat(alterDef, DoeUtils.QuoteSql(userName), updatedDefaultRoleNames.ToString().Replace(",", ", "));
					else
						sb.AppendFormat(alterDef, DoeUtils.QuoteSql(userName), "NONE");
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Same comparison pattern as Roles, but the GRANT and REVOKE text comes from
		/// SystemPrivilegesEngine and there is no default list to rebuild.
		/// </summary>
		private string SystemPrivileges()
		{
			StringBuilder sb = new StringBuilder();
			// Only rows changed in the edited table are visited; a null result means no privilege
			// was edited.
			DataTable dt = systemPrivsTable.GetChanges(new DefaultFastConversion());
			if (dt != null)
			{
                foreach (DataRow dataRow in dt.Rows)
				{
					bool isGranted = Boolean.Parse(dataRow["Granted"].ToString());
					string privName = dataRow["Name"].ToString();
					if (!privName.Equals(DoeUtils.AllIdentifier))
					{
						// Matches by privilege name; edited rows without an original match produce
						// nothing.
						FastRow originalFastRow = originalSystemPrivsTable.FindFirstRow("Name", privName);
						if (originalFastRow != null)
						{
							bool isAdmin = Boolean.Parse(dataRow[@"Admin"].ToString());
							bool isGrantedChanged = dataRow["Granted"].ToString() != originalFastRow["Granted"].ToString();
							bool isAdminChanged = dataRow["Admin"].ToString() != originalFastRow["Admin"].ToString();

							if (isGrantedChanged)
							{
								if (isGranted)
								{
                                    // Grants with the new Admin flag so the admin option follows
                                    // the edited value.
                                    sb.Append(SystemPrivilegesEngine.GrantPrivilegeScript(privName, DoeUtils.QuoteSql(userName), isAdmin));
								}
								else
								{
                                    sb.Append(SystemPrivilegesEngine.RevokePrivilegeScript(privName, DoeUtils.QuoteSql(userName)));
					            }
							}
							else if (isAdminChanged)
							{ // no granted change, only admin  change
                                // An admin-only change is scripted as revoke then re-grant with
                                // the new admin flag.
                                sb.Append(SystemPrivilegesEngine.RevokePrivilegeScript(privName, DoeUtils.QuoteSql(userName)));
                                sb.Append(SystemPrivilegesEngine.GrantPrivilegeScript(privName, DoeUtils.QuoteSql(userName), isAdmin));
							}
						}
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes one ALTER USER ... QUOTA statement per changed tablespace row.
		/// </summary>
		private string Quotas()
		{
			StringBuilder sb = new StringBuilder();
			DataTable dt = userTablespaceQuotaTable.GetChanges(new DefaultFastConversion());
			if (dt != null)
			{
				foreach (DataRow dataRow in dt.Rows)
				{
					// The Name column holds the tablespace name, used unquoted in the statement.
					string tablespaceName = dataRow["Name"].ToString();
					if (!tablespaceName.Equals(DoeUtils.AllIdentifier))
					{
						FastRow originalFastRow = originalUserTablespaceQuotaTable.FindFirstRow("Name", tablespaceName);
						if (originalFastRow != null)
						{
							// Rows with no unlimited flag, no amount and no units are skipped
							// entirely, so clearing all three fields writes nothing.
							bool isUnlimited = Boolean.Parse(dataRow["Unlimited"].ToString());
							string quota = dataRow["Quota"].ToString();
							string units = dataRow["Units"].ToString();
							// Unlimited is checked first so an unlimited row ignores whatever
							// amount and units it still carries.
							if (isUnlimited || !String.IsNullOrEmpty(quota) || !String.IsNullOrEmpty(units))
							{
								// Each column is compared as text against the original row; any
								// one difference triggers a statement.
								bool isUnlimitedChanged = dataRow["Unlimited"].ToString() != originalFastRow["Unlimited"].ToString();
								bool isQuotaChanged = dataRow["Quota"].ToString() != originalFastRow["Quota"].ToString();
								bool isUnitsChanged = dataRow["Units"].ToString() != originalFastRow["Units"].ToString();
								if (isUnlimitedChanged || isQuotaChanged || isUnitsChanged)
								{
									// Unlimited wins: the statement gets QUOTA UNLIMITED on this
									// tablespace.
									if (isUnlimited)
									{
										sb.AppendFormat(this.alterQuota, DoeUtils.QuoteSql(userName), @"UNLIMITED", tablespaceName);
									}
									else
									{
										// A new amount or unit writes the limited quota; otherwise
										// only the unlimited flag was turned off.
										if (isQuotaChanged || isUnitsChanged)
										{
											// Only the first letter of the unit is appended, so an
											// amount of 100 with a unit starting with M gives
											// 100M.
											if (!String.IsNullOrEmpty(units))
												quota += units.Substring(0, 1);
											sb.AppendFormat(this.alterQuota, DoeUtils.QuoteSql(userName), quota, tablespaceName);
										}
										else
										{
											// Unlimited was switched off with amount and units
											// unchanged, so the quota is set to 0.
											sb.AppendFormat(this.alterQuota, DoeUtils.QuoteSql(userName), "0", tablespaceName);
										}
									}
								}
							}
						}
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Scripts grants on other owners' objects to this user, matching edited and original rows
		/// by their ID column because the same privilege name can repeat across objects.
		/// </summary>
		private string GrantsReceived()
		{
			StringBuilder sb = new StringBuilder();
			DataTable dt = objectGrantsReceivedTable.GetChanges(new DefaultFastConversion());
			if (dt != null)
			{
				foreach (DataRow dataRow in dt.Rows)
				{
					bool isGranted = Boolean.Parse(dataRow["Granted"].ToString());
					string privName = dataRow["Privilege"].ToString();
					
					if (!privName.Equals(DoeUtils.AllIdentifier))
					{
                        // ID identifies one grant row; an edited row whose ID has no original is
                        // skipped.
                        FastRow originalFastRow = originalObjectGrantsReceivedTable.FindFirstRow("ID", dataRow["ID"].ToString());
						if ( originalFastRow != null )
						{
							bool isGrantable = Boolean.Parse(dataRow["Grantable"].ToString());
							string ownerName = dataRow["Owner"].ToString();
							string objectName = dataRow["ObjectName"].ToString();
							
							bool isGrantedChanged = dataRow["Granted"].ToString() != originalFastRow["Granted"].ToString();
                            bool isGrantableChanged = dataRow["Grantable"].ToString() != originalFastRow["Grantable"].ToString();
                            
                            // A Granted change emits GRANT, with WITH GRANT OPTION when grantable,
                            // or REVOKE; a Grantable-only change is handled below.
                            if (isGrantedChanged )
							{
								if (isGranted)
								{
									sb.AppendFormat(grantObjectGrant, privName, DoeUtils.QuoteSql(ownerName), DoeUtils.QuoteSql(objectName), DoeUtils.QuoteSql(userName));
									if (isGrantable)
										sb.Append(grantOp);
									sb.Append(";\n");
								}
								else
								{
									sb.AppendFormat(revokeObjectGrant, privName, DoeUtils.QuoteSql(ownerName), DoeUtils.QuoteSql(objectName), DoeUtils.QuoteSql(userName));
									sb.Append(";\n");
								}
							}
							else if (isGrantableChanged ) 
							{ // no granted change, only grantable change
								// The grant option is reset by revoking and granting again with
								// the new Grantable flag.
								sb.AppendFormat(revokeObjectGrant, privName, DoeUtils.QuoteSql(ownerName), DoeUtils.QuoteSql(objectName), DoeUtils.QuoteSql(userName));
								sb.Append(";\n");
								sb.AppendFormat(grantObjectGrant, privName, DoeUtils.QuoteSql(ownerName), DoeUtils.QuoteSql(objectName), DoeUtils.QuoteSql(userName));
								if (isGrantable)
									sb.Append(grantOp);
								sb.Append(";\n");
							}
						}
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Same logic as GrantsReceived, but for grants on objects to other users: the grantee
		/// comes from each row instead of this user's name.
		/// </summary>
		private string GrantsMade()
		{
			StringBuilder sb = new StringBuilder();
			DataTable dt = objectGrantsMadeTable.GetChanges(new DefaultFastConversion());
			if (dt != null)
			{
				foreach (DataRow dataRow in dt.Rows)
				{
					bool isGranted = Boolean.Parse(dataRow["Granted"].ToString());
					string privName = dataRow["Privilege"].ToString();

					if (!privName.Equals(DoeUtils.AllIdentifier))
					{
						// Rows are matched by ID in the original grants-made table; unmatched rows
						// produce nothing.
						FastRow originalFastRow = originalObjectGrantsMadeTable.FindFirstRow("ID", dataRow["ID"].ToString());
						if ( originalFastRow != null )
						{
							bool isGrantable = Boolean.Parse(dataRow["Grantable"].ToString());
							string ownerName = dataRow["Owner"].ToString();
							string objectName = dataRow["ObjectName"].ToString();
							// Each statement targets this row's grantee, quoted like the owner and
							// object names.
							string granteeName  = dataRow["Grantee"].ToString();

							bool isGrantedChanged = dataRow["Granted"].ToString() != originalFastRow["Granted"].ToString();
							bool isGrantableChanged = dataRow["Grantable"].ToString() != originalFastRow["Grantable"].ToString();

							if (isGrantedChanged )
							{
								if (isGranted )
								{
									// Grants to the row's grantee on the owner's object, adding
									// WITH GRANT OPTION when grantable.
									sb.AppendFormat(grantObjectGrant, privName, DoeUtils.QuoteSql(ownerName), DoeUtils.QuoteSql(objectName), DoeUtils.QuoteSql(granteeName));
									if (isGrantable)
										sb.Append(grantOp);
									sb.Append(";\n");
								}
								else
								{
									sb.AppendFormat(revokeObjectGrant, privName, DoeUtils.QuoteSql(ownerName), DoeUtils.QuoteSql(objectName), DoeUtils.QuoteSql(granteeName));
									sb.Append(";\n");
								}
							}
							else if (isGrantableChanged )
							{ // no granted change, only grantable change
								sb.AppendFormat(revokeObjectGrant, privName, DoeUtils.QuoteSql(ownerName), DoeUtils.QuoteSql(objectName), DoeUtils.QuoteSql(granteeName));
								sb.Append(";\n");
								sb.AppendFormat(grantObjectGrant, privName, DoeUtils.QuoteSql(ownerName), DoeUtils.QuoteSql(objectName), DoeUtils.QuoteSql(granteeName));
								if (isGrantable)
									sb.Append(grantOp);
								sb.Append(";\n");
							}
						}
					}
				}
			}
			return sb.ToString();
		}

        /// <summary>
        /// Emits PL/SQL blocks that grant or revoke the right to switch to a resource consumer
        /// group, and that set the user's initial group. Each row is matched to its original by
        /// group name.
        /// </summary>
        private string ResourceGroups()
        {
            // Grant and revoke run inside a fresh pending area: any leftover pending area is
            // cleared, a new one is created and then submitted. The grantable placeholder takes a
            // bare TRUE or FALSE literal.
            string grantGroupSwitchScript = @"BEGIN
	SYS.DBMS_RESOURCE_MANAGER.clear_pending_area();
	SYS.DBMS_RESOURCE_MANAGER.create_pending_area();
	SYS.DBMS_RESOURCE_MANAGER_PRIVS.GRANT_SWITCH_CONSUMER_GROUP ('{0}', '{1}', {2});
	SYS.DBMS_RESOURCE_MANAGER.submit_pending_area();
END;

";
            // Same pending area sequence as the grant, wrapping REVOKE_SWITCH_CONSUMER_GROUP,
            // which takes only the user and group names.
            string revokeGroupSwitchScript = @"BEGIN
	SYS.DBMS_RESOURCE_MANAGER.clear_pending_area();
	SYS.DBMS_RESOURCE_MANAGER.create_pending_area();
	SYS.DBMS_RESOURCE_MANAGER_PRIVS.REVOKE_SWITCH_CONSUMER_GROUP ('{0}', '{1}');
	SYS.DBMS_RESOURCE_MANAGER.submit_pending_area();
END;

";
            // Sets the user's initial consumer group; it is only emitted after a grant of the
            // switch right to that group.
            string setInitialConsumerGroupScript = @"BEGIN
	SYS.DBMS_RESOURCE_MANAGER.SET_INITIAL_CONSUMER_GROUP ('{0}', '{1}');
END;

";

            StringBuilder sb = new StringBuilder();

            DataTable dt = this.userResourceGroupsTable.GetChanges(new DefaultFastConversion());
            if (dt != null)
            {
                foreach (DataRow dataRow in dt.Rows)
                {
                    // The Switch column is the granted flag for consumer groups.
                    bool isGranted = Boolean.Parse(dataRow["Switch"].ToString());
                    string groupName = dataRow["Name"].ToString();
                    if (!groupName.Equals(DoeUtils.AllIdentifier))
                    {
                        FastRow originalFastRow = this.originalUserResourceGroupsTable.FindFirstRow("Name", groupName);
                        if (originalFastRow != null)
                        {
                            // The edited Grantable and Initial flags are used when a grant is
                            // written.
                            bool isGrantable = Boolean.Parse(dataRow["Grantable"].ToString());
                            bool isInitial = Boolean.Parse(dataRow["Initial"].ToString());

                            bool isGrantedChanged = dataRow["Switch"].ToString() != originalFastRow["Switch"].ToString();
                            bool isGrantableChanged = dataRow["Grantable"].ToString() != originalFastRow["Grantable"].ToString();
                            bool isInitialChanged = dataRow["Initial"].ToString() != originalFastRow["Initial"].ToString();

                            // A Switch change grants (and sets the initial group if flagged) or
                            // revokes; otherwise a Grantable or Initial change re-creates the
                            // grant.
                            if (isGrantedChanged)
                            {
                                if (isGranted)
                                {
                                    // Boolean text upper-cased gives TRUE or FALSE, which the
                                    // PL/SQL call reads as a boolean literal.
                                    sb.AppendFormat(grantGroupSwitchScript, this.userName, groupName, isGrantable.ToString().ToUpper());
                                    if (isInitial)
                                    {
                                        // The initial group is set right after the grant, so the
                                        // user already holds the switch right.
                                        sb.AppendFormat(setInitialConsumerGroupScript, this.userName, groupName);
                                    }
                                }
                                else
                                {
                                    sb.AppendFormat(revokeGroupSwitchScript, this.userName, groupName);
                                }
                            }
                            else if (isGrantableChanged|| isInitialChanged)
                            {
                                // A Grantable or Initial change is applied by revoking and
                                // granting again, then setting the initial group if flagged;
                                // clearing Initial alone writes no statement to unset it.
                                sb.AppendFormat(revokeGroupSwitchScript, this.userName, groupName);
                                sb.AppendFormat(grantGroupSwitchScript, this.userName, groupName, isGrantable.ToString().ToUpper());
                                if (isInitial)
                                {
                                    sb.AppendFormat(setInitialConsumerGroupScript, this.userName, groupName);
                                }
                            }
                        }
                    }
                }
            }

            return sb.ToString();
        }
	}
}
