/*
 * Defines the DB2Quote SQL function, whose call returns its argument double-quoted by
 * DB2TrlParser; the constructor is private, so instances come only from Init.
 */
using System.Text;

using Quest.Toad.Util;

namespace Quest.Toad.DB2
{
	public sealed class DB2QuoteFunction : Db.SqlFunction
	{
		private DB2QuoteFunction()
			: base("DB2Quote")
		{
		}

		public override string ImplementCall(Db.Connection conn, string function, string par)
		{
			return DB2TrlParser.DoubleQuote(par);
		}

		public override string DescribeCall(string function)
		{
			return Global.GetString("Take the first argument and returns it quoted for DB2 syntax.");
		}

		public static void Init()
		{
			new DB2QuoteFunction();
		}
	}
}
