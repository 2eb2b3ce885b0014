/*
 * Shows the users attached to one trusted context in a grid, using one of two catalog queries
 * depending on the platform. On LUW it reads SYSCAT.SURROGATEAUTHIDS; on z/OS it joins
 * SYSIBM.SYSCONTEXT to SYSIBM.SYSCONTEXTAUTHIDS. Both queries take the context name, from the
 * parsed location, as their only parameter. When loading ends, Done sets captions and code-to-text
 * mappings that fit the columns of whichever query was used.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.DB2.Trl.Security
{
    public sealed class TrustedContextUsersTrl: DB2BaseGridViewTrl
    {
        protected internal override Sql GenerateSql()
        {
            // The LUW text is tagged "DB2" 9.5 and the z/OS text below "DB2ZOS" 9.1; each has a
            // single ? for the context name.
            var sql = NewSql("Trusted Context Users",
@"
SELECT SURROGATEAUTHID, SURROGATEAUTHIDTYPE, CONTEXTROLE, AUTHENTICATE, GRANT_TIME
FROM SYSCAT.SURROGATEAUTHIDS
WHERE TRUSTEDIDTYPE = 'C' AND TRUSTEDID = ?
ORDER BY SURROGATEAUTHID
FOR FETCH ONLY WITH UR", "DB2", "9.5");

			// An AUTHID starting with '&' is an external security profile, so it is split out:
			// '&PROF1' gives TYPE 'EXTERNAL SECURITY PROFILE' and AUTHID 'PROF1', while 'USR1'
			// gives 'AUTHID' and 'USR1'.
			sql.Add(@"
SELECT
  CASE WHEN SUBSTR(a.AUTHID, 1, 1) = '&' THEN 'EXTERNAL SECURITY PROFILE' ELSE 'AUTHID' END AS TYPE,
  CASE WHEN SUBSTR(a.AUTHID, 1, 1) = '&' THEN SUBSTR(a.AUTHID,2,LENGTH(a.AUTHID)-1) ELSE a.AUTHID END AS AUTHID,
  a.AUTHENTICATE, a.ROLE, a.CREATEDTS, a.SECURITYLABEL

FROM SYSIBM.SYSCONTEXT c
INNER JOIN SYSIBM.SYSCONTEXTAUTHIDS a
  ON a.CONTEXTID = c.CONTEXTID
WHERE c.NAME = ?
ORDER BY a.AUTHID
FOR FETCH ONLY WITH UR", "DB2ZOS", "9.1");
            return sql;
        }

        protected override void Done(object sender, EventArgs args)
		{
			// The captions must name the columns of the query that ran, so this uses the same
			// LUW/z/OS split as the SQL.
			if (CoreExtensions.IsLuw(Connection))
			{
				SetColumnCaptions(new Dictionary<string, string>
					{
						{"SURROGATEAUTHID", DB2Captions.AuthorizationID },
						{"SURROGATEAUTHIDTYPE", Util.Global.GetString("Authorization type")},
						{"CONTEXTROLE", "Context Role"},
						{"AUTHENTICATE", Util.Global.GetString("Authentication required")},
						{"GRANT_TIME", Util.Global.GetString("Grant time")}
					});
				// SURROGATEAUTHIDTYPE codes 'U' and 'G' show as user and group, and AUTHENTICATE
				// shows through the shared yes/no map.
				SetCellValues(new Dictionary<string, IDictionary<string, string>>
					{
						{
							"SURROGATEAUTHIDTYPE",
							new Dictionary<string, string>
							{
								{"U", GlobalString.User},
								{"G", GlobalString.Group}
							}
						},
						{"AUTHENTICATE", DB2BaseSqlTrl.DictionaryYesNo}
					});
			}
			else
			{
				SetColumnCaptions(new Dictionary<string, string>
				{
					{"TYPE", DB2Captions.Type },
					{"AUTHID", DB2Captions.AuthorizationID },
					{"SECURITYLABEL", DB2Captions.SecurityLabel },
					{"ROLE", "Role" },
					{"AUTHENTICATE", Util.Global.GetString("Authentication required") },
					{"CREATEDTS", DB2Captions.CreationTime }
				});
				SetCellValues(new Dictionary<string, IDictionary<string, string>>
				{
					{ "AUTHENTICATE", DB2BaseSqlTrl.DictionaryYesNo}
				});
			}
			// Runs only after the captions and cell maps are set.
			base.Done(sender, args);
		}

		public TrustedContextUsersTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Name = Util.Global.GetString("Users");
            // This one value binds to the lone ? in either query.
            Parameters = new object[]{Parser.DatabaseObject,};
        }

        public override string HelpTopic => "1003";
    }
}
