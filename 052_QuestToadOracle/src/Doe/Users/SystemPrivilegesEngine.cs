using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Doe.Utils;

namespace Quest.Toad.Oracle.Doe.Users
{
	public sealed class SystemPrivilegesEngine
	{

		public SystemPrivilegesEngine()
		{

		}

		#region Oracle Privilege Script generation region

		private static string grant = "GRANT {0} TO {1}";
		private static string revokeCommand = "REVOKE {0} FROM {1}";
		private static string adminOp = " WITH ADMIN OPTION";

		/// <summary>
		/// These privileges go through SYS PL/SQL package calls instead of a GRANT statement.
		/// </summary>
		private static string[] plsqlGrants = { "ENQUEUE ANY QUEUE",
											  "DEQUEUE ANY QUEUE",
											  "MANAGE ANY QUEUE",
											  "ADMINISTER RESOURCE MANAGER",
											  "ALTER OPERATOR",
											  "EXTENDS TYPE",
											  "ADMINISTER SECURITY",
											  "ALTER ANY EVALUATION CONTEXT",
											  "ALTER ANY RULE",
											  "ALTER ANY RULE SET",
											  "ALTER ANY SECURITY PROFILE",
											  "CREATE ANY RULE",
											  "CREATE ANY RULE SET",
											  "CREATE ANY SECURITY PROFILE",
											  "CREATE ANY EVALUATION CONTEXT",
											  "CREATE EVALUATION CONTEXT",
											  "CREATE RULE",
											  "CREATE RULE SET",
											  "CREATE SECURITY PROFILE",
											  "DEBUG CONNECT ANY",
											  "DEBUG CONNECT USER",
											  "DROP ANY EVALUATION CONTEXT",
											  "DROP ANY RULE",
											  "DROP ANY RULE SET",
											  "DROP ANY SECURITY PROFILE",
											  "EXECUTE ANY EVALUATION CONTEXT",
											  "EXECUTE ANY RULE",
											  "EXECUTE ANY RULE SET"};

		private static ArrayList plsqlGrantsList = new ArrayList(plsqlGrants);

		/// <summary>
		/// Listed in plsqlGrants as well, so the ENCRYPTION renaming below never applies to them.
		/// </summary>
		private static string[] encryptionGrants = { "ADMINISTER SECURITY",
                                                     "ALTER ANY SECURITY PROFILE",
                                                     "CREATE ANY SECURITY PROFILE",
                                                     "CREATE SECURITY PROFILE",
                                                     "DROP ANY SECURITY PROFILE" };

		private static ArrayList encryptionGrantsList = new ArrayList(encryptionGrants);

		/// <summary>
		/// Returns the script to provide the specified privilege to the specified grantee
		/// </summary>
		/// <param name="privilege">The privilege to grant to the grantee.</param>
		/// <param name="grantee">The name of the user to grant to </param>
		/// <param name="admin">True if should be part of admin privileges</param>
		public static string GrantPrivilegeScript(string privilege, string grantee, bool admin)
		{
            return BuildPrivilegeScript( privilege, grantee, admin, false );
		}

		/// <summary>
		/// Returns the script to delete the specified privilege from the specified grantee
		/// </summary>
		/// <param name="privilege">The privilege to revoke from the grantee.</param>
		/// <param name="grantee">The name of the user to revoke from </param>
		public static string RevokePrivilegeScript(string privilege, string grantee)
		{
			return BuildPrivilegeScript(privilege, grantee, false, true);
		}

		/// <summary>
		/// Returns the grant or revoke script for the provided privilege
		/// </summary>
		/// <param name="privilege">The privilege to grant or revoke to the grantee.</param>
		/// <param name="grantee">The name of the user to grant to </param>
		/// <param name="admin">True if should have the ADMIN OPTION appended; not used if revoke is true</param>
		/// <param name="revoke">True if a revoke script is desired; otherwise false for the grant privilege script</param>
		private static string BuildPrivilegeScript(string privilege, string grantee, 
			                                       bool admin, bool revoke)
		{
			#region debugPrivilege
			// The DEBUG CONNECT privileges always produce an empty script, for grant and revoke
			// alike.
			if (privilege == "DEBUG CONNECT USER" || privilege == "DEBUG CONNECT ANY")
			{
				return string.Empty;
			}
			#endregion

			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			// Gives "TRUE" or "FALSE", which are PL/SQL boolean literals for the admin option
			// argument.
			string sadmin = admin.ToString().ToUpper();

			if (plsqlGrantsList.Contains(privilege))
			{
				#region grants
				switch (privilege)
				{
					case "ADMINISTER RESOURCE MANAGER":
						{
							string s1 = String.Format("SYS.DBMS_RESOURCE_MANAGER_PRIVS.GRANT_SYSTEM_PRIVILEGE(\n\tGRANTEE_NAME\t=> '{0}',\n\tPRIVILEGE_NAME\t=> 'ADMINISTER_RESOURCE_MANAGER',\n\tADMIN_OPTION\t=> {1});\n", grantee, sadmin);

							if (revoke)
							{
								s1 = String.Format("SYS.DBMS_RESOURCE_MANAGER_PRIVS.REVOKE_SYSTEM_PRIVILEGE(\n\tREVOKEE_NAME\t=> '{0}',\n\tPRIVILEGE_NAME\t=> 'ADMINISTER_RESOURCE_MANAGER');\n", grantee);
							}

							buffer.Append("BEGIN\n");
							buffer.Append(s1);
							buffer.Append("END;\n\n");

							break;
						}

					case "ENQUEUE ANY QUEUE":
					case "DEQUEUE ANY QUEUE":
					case "MANAGE ANY QUEUE":
						{
							// "ENQUEUE ANY QUEUE" becomes "ENQUEUE_ANY", the name the queue admin
							// package uses.
							string name = privilege.Replace(' ','_');
							name = name.Remove(name.LastIndexOf("_QUEUE"));
						
							string s1 = String.Format("SYS.DBMS_AQADM.GRANT_SYSTEM_PRIVILEGE (\n\tPRIVILEGE\t=> '{0}',\n\tGRANTEE\t=> '{1}',\n\tADMIN_OPTION\t=> {2});\n", name, grantee, sadmin);

							if (revoke)
							{
								s1 = string.Format("SYS.DBMS_AQADM.REVOKE_SYSTEM_PRIVILEGE (\n\tPRIVILEGE\t=> '{0}',\n\tGRANTEE\t=> '{1}');\n", name, grantee);
							}

							buffer.Append("BEGIN\n");
							buffer.Append(s1);
							buffer.Append("END;\n\n");

							break;
						}

					default:
						{
							// Listed PL/SQL privileges that match no branch, such as ALTER
							// OPERATOR, EXTENDS TYPE and the SECURITY ones, produce an empty
							// script.
							if (privilege.Contains(" RULE") || privilege.Contains(" CONTEXT"))
							{
								string s1 = "SYS.DBMS_RULE_ADM.{0}";

								if (privilege.Equals("CREATE EVALUATION CONTEXT") || 
									privilege.Equals("CREATE RULE") ||
									privilege.Equals("CREATE RULE SET"))
								{
									// The non-ANY create privileges use constants ending in _OBJ,
									// e.g. "CREATE RULE" gives SYS.DBMS_RULE_ADM.CREATE_RULE_OBJ.
									s1 += "_OBJ";
								}

								// The privilege is passed as a package constant, unquoted, not as
								// a string literal.
								s1 = string.Format(s1, privilege.Replace(' ', '_'));

								string s2 = string.Format("SYS.DBMS_RULE_ADM.GRANT_SYSTEM_PRIVILEGE(\n\tPRIVILEGE\t=> {0},\n\tGRANTEE\t=> '{1}',\n\tGRANT_OPTION\t=> {2});\n", s1, grantee, sadmin);

								if (revoke)
								{
									s2 = string.Format("SYS.DBMS_RULE_ADM.REVOKE_SYSTEM_PRIVILEGE(\n\tPRIVILEGE\t=> {0},\n\tREVOKEE\t=> '{1}');\n", s1, grantee);
								}

								buffer.Append("BEGIN\n");
								buffer.Append(s2);
								buffer.Append("END;\n\n");
							}

							break;
						}
				}
				#endregion
			}
			else
			{
				#region grand/revoke

				// These privileges are issued with ENCRYPTION in place of SECURITY, e.g. "CREATE
				// ENCRYPTION PROFILE".
				if(encryptionGrantsList.Contains(privilege))
				{
					privilege = privilege.Replace("SECURITY", "ENCRYPTION");
				}

				if (revoke)
				{
					buffer.AppendFormat(revokeCommand, privilege, grantee);
				}
				else
				{
					buffer.AppendFormat(grant, privilege, grantee);
					if (admin)
					{
						buffer.Append(adminOp);
					}
				}

				buffer.Append(";\n");
				#endregion
			}

			return buffer.ToString();
		}
		#endregion


	}
}
