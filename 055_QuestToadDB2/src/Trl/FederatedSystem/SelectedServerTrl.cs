/*
 * Holds the query for the attributes of one federated server in SYSCAT.SERVERS. Init must set the
 * shared static Sql before construction, because the constructor copies it.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
	public sealed class SelectedServerTrl : DB2BaseSqlTrl
	{
		private static Sql m_sqlServerAttributes;

		public SelectedServerTrl(string trl, IConnection connection)
			: base(trl, connection)
		{
			// The server name is bound from DatabaseObject when present, otherwise from Schema;
			// both branches use the same query.
			TrlParser tp = new TrlParser(trl);
			if (tp.DatabaseObject != null)
			{
				Parameters = new object[] { tp.DatabaseObject, };
				Sql = m_sqlServerAttributes;
			}
			else
			{
				Parameters = new object[] { tp.Schema, };
				Sql = m_sqlServerAttributes;
			}
		}

		public static void Init()
		{
			m_sqlServerAttributes = new Sql(
				typeof(SelectedServerTrl),
				"ServerAttributes",
				"Show Server Attrib",
				@"
SELECT s.wrapname, s.servername, s.servertype, s.serverversion, s.remarks
      FROM syscat.servers s
WHERE s.servername = ? 
FOR READ ONLY WITH UR", "DB2", "9.7");
		}
	}
}
