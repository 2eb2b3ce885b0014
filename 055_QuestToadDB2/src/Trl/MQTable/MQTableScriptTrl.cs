/*
 * Fetches the DDL text of one materialized query table from the view catalog, binding the object
 * name and then the schema from the parsed TRL, and names itself after that table.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.MQTable
{
	public sealed class MQTableScriptTrl : SqlTrl
	{
		public MQTableScriptTrl(string trl, TrlParser parser, IConnection conn)
			:base(trl, conn)
		{
			this.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
			this.Sql = sqlScript;
		}
		public MQTableScriptTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		private static Sql sqlScript;

		public static void Init()
		{
			sqlScript = new Sql(
				typeof(MQTableScriptTrl),
				"MQTableScriptTrl",
				"Materialized Query Table DDL Script",
				@"
select Text
 from SysCat.Views 
where ViewName = ? and ViewSchema = ? 
  for fetch only with UR",
				"DB2", "8.1");

			// The z/OS texts are sorted by SeqNo so the rows of a multi-row definition come back
			// in sequence; the version 10 text aliases the statement column as text.
			sqlScript.Add(
				@"
select text
  from SysIbm.SysViews  
 where Name = ? and Creator = ? 
 order by SeqNo
   for fetch only with UR",
				"DB2ZOS", "8.1");

			sqlScript.Add(
				@"
select statement text
  from SysIbm.SysViews  
 where Name = ? and Creator = ? 
 order by SeqNo
   for fetch only with UR",
				"DB2ZOS", "10");
		}

		public override string Name
		{
			get
			{
				// Reparses Location on each call, giving, for example, GlobalString.MQTable
				// followed by "APP.SALES_MQT".
				TrlParser parser = new TrlParser(Location);
				return string.Format(GlobalString.MQTable + "{0}.{1}", parser.Schema, parser.DatabaseObject);
			}
		}
	}
}
