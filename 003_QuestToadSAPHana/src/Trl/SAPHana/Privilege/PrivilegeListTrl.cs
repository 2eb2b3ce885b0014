/*
 * Lists available privileges, either of one PrivilegeType or of all types, and wraps each row as a
 * PrivilegeTrl. Init builds one query text and derives the all-types variant from it by string
 * replacement. The constructor chooses between the two texts by checking whether the type is ALL.
 */
using System.Text;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Privilege
{
	public sealed class PrivilegeListTrl : SqlTrl
	{
		private static readonly Sql PrivilegeListSql = new Sql(typeof(PrivilegeListTrl), "PrivilegeListSql", "Get list of Privileges sql");
		private static readonly Sql AllPrivilegeListSql = new Sql(typeof(PrivilegeListTrl), "AllPrivilegeListSql", "Get all of Privileges sql");

		public PrivilegeListTrl(IConnection conn, PrivilegeType type) : base(TrlStrings.CreateNewStringTrl(typeof(PrivilegeListTrl), null, null, null, null, conn), conn)
		{
			// ALL selects AllPrivilegeListSql, the same list without the TYPE filter.
			if (type == PrivilegeType.ALL)
			{
				Sql = AllPrivilegeListSql;
			}
			else
			{
				Sql = PrivilegeListSql;
			}
			
			// The type name is the only parameter and fills the TYPE filter (the ALL text has none).
			Parameters = new object[] { System.Enum.GetName(typeof(PrivilegeType), type) };
		}

		protected override ITrl CreateTrl(FastRow row)
		{
			// Each row is parsed into PrivilegeData here, so a TYPE text outside PrivilegeType
			// makes Enum.Parse throw at this point.
			return new PrivilegeTrl(new PrivilegeData(row), Connection);
		}

		public static void Init()
		{
			StringBuilder builder = new StringBuilder();
			// The inner union reports ATTACH DEBUGGER as SYSTEMPRIVILEGE whatever its catalog
			// type, and adds activity-restriction structured privileges as ANALYTICALPRIVILEGE.
			builder.Append("SELECT *\r\n");
			builder.Append("                                FROM (SELECT TYPE, NAME\r\n");
			builder.Append("                                        FROM PRIVILEGES\r\n");
			builder.Append("                                       WHERE NAME != 'ATTACH DEBUGGER'\r\n");
			builder.Append("                                      UNION\r\n");
			builder.Append("                                      SELECT 'SYSTEMPRIVILEGE' AS TYPE, NAME\r\n");
			builder.Append("                                        FROM PRIVILEGES\r\n");
			builder.Append("                                       WHERE NAME = 'ATTACH DEBUGGER'\r\n");
			builder.Append("                                      UNION\r\n");
			builder.Append("                                      SELECT 'ANALYTICALPRIVILEGE' AS TYPE,\r\n");
			builder.Append("                                             STRUCTURED_PRIVILEGE_NAME AS NAME\r\n");
			builder.Append("                                        FROM STRUCTURED_PRIVILEGES\r\n");
			builder.Append("                                       WHERE RESTRICTION_TYPE = 'ACTIVITYRESTRICTION')\r\n");
			// The spacing and line breaks here must stay exactly as written, because the Replace
			// call below matches this text literally. Any change would leave the TYPE filter in
			// the ALL query.
			builder.Append("                               WHERE     TYPE = {{StringQuote(?)}}\r\n");
			// The listed names are excluded from both query texts.
			builder.Append("                                     AND NAME NOT IN\r\n");
			builder.Append("                                            ('CREATE VIRTUAL TABLE',\r\n");
			builder.Append("                                             'PROCESS REMOTE SUBSCRIPTION EXCEPTION',\r\n");
			builder.Append("                                             'CREATE VIRTUAL FUNCTION',\r\n");
			builder.Append("                                             'CREATE REMOTE SUBSCRIPTION',\r\n");
			builder.Append("                                             'CREATE VIRTUAL TABLE',\r\n");
			builder.Append("                                             'AGENT MESSAGING')\r\n");
			// Rows are sorted by type, then by name in descending order.
			builder.Append("                              ORDER BY TYPE, NAME DESC ");

			PrivilegeListSql.Add(builder.ToString(), "SAP Hana", "1.0");
			// ALL lists every type: the same text with the TYPE filter taken out.
			AllPrivilegeListSql.Add(builder.ToString().Replace("WHERE     TYPE = {{StringQuote(?)}}\r\n                                     AND", "WHERE"), "SAP Hana", "1.0");

		}

		public TrlCollection GetTrls()
		{
			// Invalidates this list in LiveCache before the base retrieval. The method is declared
			// without override, so it runs only when called through a PrivilegeListTrl reference.
			Quest.Toad.Cache.LiveCache.InvalidateCache(this);			
			return base.GetTrls();
		}
	}
}
