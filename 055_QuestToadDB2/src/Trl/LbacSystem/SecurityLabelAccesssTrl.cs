/*
 * Shows a grid of the grants made through one security label of one security policy. The
 * constructor takes the policy name from the path's first extra segment and the label name from
 * its object segment. These fill the query's two placeholders, in that order. When loading
 * finishes, Done sets the column captions and replaces the single-letter grantee-type and
 * access-type codes with readable text, then calls the base handling.
 */
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;
using System;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
	public sealed class SecurityLabelAccesssTrl : DB2BaseGridViewTrl
	{
		protected internal override Quest.Toad.Db.Sql GenerateSql()
		{
			// The label join matches on both label id and policy id, so a label id is matched only
			// within its own policy. Rows are sorted by grantee.
			string sql = @"
SELECT  GRANTEE, GRANTEETYPE, GRANTOR, ACCESSTYPE, GRANT_TIME
FROM SYSCAT.SECURITYLABELACCESS la
INNER JOIN SYSCAT.SECURITYLABELS l
  ON l.SECLABELID = la.SECLABELID
  AND la.SECPOLICYID = l.SECPOLICYID  
INNER JOIN SYSCAT.SECURITYPOLICIES p
  ON p.SECPOLICYID = la.SECPOLICYID

WHERE p.SECPOLICYNAME = ? AND l.SECLABELNAME = ?
ORDER BY GRANTEE
FOR FETCH ONLY WITH UR
";
			return new Quest.Toad.Db.Sql(GetType(), GetType().FullName, "Security Label Access", sql, "DB2", "9.5");
		}

		protected override void Done(object sender, EventArgs args)
		{
			SetColumnCaptions((System.Collections.Generic.IDictionary<string, string>)new System.Collections.Generic.Dictionary<string, string>
			{
				{
					"GRANTEE",
					DB2Captions.Grantee
				},
				{
					"GRANTEETYPE",
					DB2Captions.GranteeType
				},
				{
					"GRANTOR",
					DB2Captions.Grantor
				},
				{
					"ACCESSTYPE",
					Global.GetString("Access Type")
				},
				{
					"GRANT_TIME",
					DB2Captions.CreationTime
				}
			});
			// GRANTEETYPE codes U, G and R become user, group and role. ACCESSTYPE codes B, R and
			// W become both read and write, read, and write.
			SetCellValues(new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, string>>
			{
				{
					"GRANTEETYPE",
					(System.Collections.Generic.IDictionary<string, string>)new System.Collections.Generic.Dictionary<string, string>
					{
						{
							"U",
							GlobalString.User
						},
						{
							"G",
							GlobalString.Group
						},
						{
							"R",
							GlobalString.Role
						}
					}
				},
				{
					"ACCESSTYPE",
					(System.Collections.Generic.IDictionary<string, string>)new System.Collections.Generic.Dictionary<string, string>
					{
						{
							"B",
							DbConstant.AccessBothReadWrite
						},
						{
							"R",
							DbConstant.AccessRead
						},
						{
							"W",
							DbConstant.AccessWrite
						}
					}
				}
			});
			base.Done(sender, args);
		}

		public SecurityLabelAccesssTrl(string trl, Quest.Toad.Db.IConnection conn)
			: base(trl, conn)
		{
			Name = Global.GetString("Access");
			// Without at least one extra path segment there is no policy name, so construction
			// fails with an ArgumentException.
			if (base.Parser.Extra == null || base.Parser.Extra.Length < 1)
			{
				throw new ArgumentException("Bad sec label TRL path.");
			}
			// Policy name first and label name second, matching the order of the placeholders in
			// the query.
			Parameters = new object[2] { base.Parser.Extra[0], base.Parser.DatabaseObject };
		}

		public override string HelpTopic => "Security_Labels\\Security_Label_Access.htm";
	}
}
