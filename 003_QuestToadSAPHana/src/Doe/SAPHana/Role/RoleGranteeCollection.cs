/*
 * Builds a checklist of grantees that a maintainer can tick and turns the ticks into SAP HANA
 * GRANT and REVOKE script text. Each constructor reads the full grantee list, drops SYSTEM, the
 * named role and the connected user, and sorts the rest by name. It marks an entry granted when
 * the role-specific list holds the same name. The grantee type chosen at construction is kept, so
 * both SQL builders reload that same current list and diff it against the entries.
 */
using Quest.Toad.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.Granted;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using IConnection = Quest.Toad.Db.IConnection;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Role
{
	public class RoleGranteeCollection : ObservableCollection<RoleGrantee>
	{
		private readonly IConnection connection;
		/// <summary>
		/// Passed to GranteeTrlList when the SQL builders reload current grants; the first
		/// constructor fixes it to ROLE.
		/// </summary>
		private GranteeType m_granteeType;
		public RoleGranteeCollection(string roleName, IConnection connection)
		{
			this.connection = connection;
			var currentGrantee = new GranteeTrlList(connection, GranteeType.ROLE, roleName).GetTrls().ToList();
			
			m_granteeType = GranteeType.ROLE;
			foreach (var tl in new GranteeTrlList(connection).GetTrls().
				Where(w => w.Name != "SYSTEM").OrderBy(o => o.Name).Cast<GranteeTrl>())
			{
				if (tl.GranteeData.Name != roleName && !tl.GranteeData.Name.Equals(connection.ConnectOptions.UserName))
				{
					var grantGrantee = currentGrantee.FirstOrDefault(f =>
						((GranteeTrl)f).GranteeData.Name == tl.GranteeData.Name) as GranteeTrl;

					// A matched entry takes the current grant's data, so its IsGrantable starts as
					// the existing admin option and the builders can detect a change.
					this.Add(grantGrantee is null ? new RoleGrantee { IsGrant = false, Grantee = tl.GranteeData } : new RoleGrantee { IsGrant = true, Grantee = grantGrantee.GranteeData });
				}
			}
		}
		public RoleGranteeCollection(string roleName, GranteeType granteeType, IConnection connection)
		{
			this.connection = connection;
			m_granteeType = granteeType;
			var currentGrantee = new GranteeTrlList(connection, granteeType, roleName).GetTrls().ToList();
			foreach (var tl in new GranteeTrlList(connection).GetTrls().
				Where(w => w.Name != "SYSTEM" && (w as GranteeTrl).GranteeData.Type == GranteeType.ROLE).OrderBy(o => o.Name).Cast<GranteeTrl>())
			{
				if (tl.GranteeData.Name != roleName && !tl.GranteeData.Name.Equals(connection.ConnectOptions.UserName))
				{
					var currentGranteData = currentGrantee.FirstOrDefault(f =>
						((GranteeTrl)f).GranteeData.Name == tl.GranteeData.Name) as GranteeTrl;

					if (currentGranteData is not null)
					{
						// The granted entry keeps the current grant's data but takes Creator from
						// the full list's entry.
						currentGranteData.GranteeData.Creator = tl.GranteeData.Creator;
						this.Add(new RoleGrantee { IsGrant = true, Grantee = currentGranteData.GranteeData });
					}
					else
					{
						this.Add(new RoleGrantee { IsGrant = false, Grantee = tl.GranteeData });
					}
				}
			}
		}

		public string GetRoleGranteeSql(string roleName, bool forCreateScript = false)
		{
			// Count only sets the initial capacity; the builder grows as lines are appended.
			var sb = new StringBuilder(Count);
			var currentGrantee = new GranteeTrlList(connection, m_granteeType, roleName).GetTrls().ToList();
			foreach (var grantee in this)
			{
				var tGrantee = currentGrantee.FirstOrDefault(f =>
					((GranteeTrl)f).GranteeData.Name == grantee.Grantee.Name && !forCreateScript) as GranteeTrl;
				var forGrant = grantee.Grantee.Name;
				if (connection.Scheme.NeedsQuoteInSql(connection, forGrant))
				{
					forGrant = connection.Scheme.Quote(connection, forGrant, true);
				}
				if (tGrantee is not null)
				{
					if (!grantee.IsGrant)
					{
						sb.AppendLine($"REVOKE {roleName} FROM {forGrant};");
					}
					else if (grantee.Grantee.IsGrantable != tGrantee.GranteeData.IsGrantable)
					{
						// An admin-option change is applied by revoking and granting again; a
						// granted entry with an unchanged option emits nothing.
						sb.AppendLine($"REVOKE {roleName} FROM {forGrant};");
						sb.AppendLine(grantee.Grantee.IsGrantable ? $"GRANT {roleName} TO {forGrant} WITH ADMIN OPTION;" : $"GRANT {roleName} TO {forGrant};");
					}
				}
				else
				{
					if (grantee.IsGrant)
					{
						sb.AppendLine(grantee.Grantee.IsGrantable ? $"GRANT {roleName} TO {forGrant} WITH ADMIN OPTION;" : $"GRANT {roleName} TO {forGrant};");
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Reverses the direction of GetRoleGranteeSql: each ticked entry is granted to userName
		/// rather than receiving a role.
		/// </summary>
		public string GetUserGranteeSql(string userName)
		{
			var sb = new StringBuilder(Count);
			var currentGrantee = new GranteeTrlList(connection, m_granteeType, userName).GetTrls().ToList();
			string forGrant = string.Empty;
			foreach (var grantee in this)
			{
				var tGrantee = currentGrantee.FirstOrDefault(f =>
					((GranteeTrl)f).GranteeData.Name == grantee.Grantee.Name) as GranteeTrl;
				forGrant = grantee.Grantee.Name;
				if(connection.Scheme.NeedsQuoteInSql(connection, forGrant))
				{
					forGrant = connection.Scheme.Quote(connection, forGrant, true);
				}
				if (tGrantee is not null)
				{
					if (!grantee.IsGrant)
					{
						if (grantee.Grantee.CreatedBySysRepo)
						{
							// Repository-created roles go through the procedure calls, with single
							// quotes doubled inside the literal arguments.
							sb.AppendLine($"CALL REVOKE_ACTIVATED_ROLE('{grantee.Grantee.Name?.Replace("'", "''")}', '{userName?.Replace("'", "''")}');");
						}
						else
						{
							sb.AppendLine($"REVOKE {forGrant} FROM {userName};");
						}
					}
					else if (grantee.Grantee.IsGrantable != tGrantee.GranteeData.IsGrantable && !grantee.Grantee.CreatedBySysRepo)
					{
						// A changed admin option is only applied to roles not created by the
						// repository; for those, a mismatch emits nothing.
						sb.AppendLine($"REVOKE {forGrant} FROM {userName};");
						sb.AppendLine(grantee.Grantee.IsGrantable ? $"GRANT {forGrant} TO {userName} WITH ADMIN OPTION;" : $"GRANT {forGrant} TO {userName};");
					}
				}
				else
				{
					if (grantee.IsGrant)
					{
						if (grantee.Grantee.CreatedBySysRepo)
						{
							sb.AppendLine($"CALL GRANT_ACTIVATED_ROLE('{grantee.Grantee.Name?.Replace("'", "''")}', '{userName?.Replace("'", "''")}');");
						}
						else
						{
							sb.AppendLine(grantee.Grantee.IsGrantable ? $"GRANT {forGrant} TO {userName} WITH ADMIN OPTION;" : $"GRANT {forGrant} TO {userName};");
						}
					}
				}
			}
			return sb.ToString();
		}
	}
}
