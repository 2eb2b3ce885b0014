/*
 * Defines the Schema SQL function, whose call always returns an empty string whatever its
 * argument; the private constructor leaves Init as the only way to create it.
 */
using System.Text;

using Quest.Toad.Util;

namespace Quest.Toad.DB2
{
	public sealed class DB2SchemaFunction : Db.SqlFunction
	{
		private DB2SchemaFunction()
			: base("Schema")
		{
		}

		public override string ImplementCall(Db.Connection conn, string function, string par)
		{
			//this function handles @Schema as a zero-length string
			return "";
		}

		public override string DescribeCall(string function)
		{
			return Global.GetString("Preparing queries w\\o schema (stub).");
		}

		public static void Init()
		{
			new DB2SchemaFunction();
		}
	}
}
