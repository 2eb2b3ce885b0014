/*
 * Looks up the name of the table that owns a given constraint in a given schema. The constructor
 * takes the schema and object name from the parsed URI as its two query parameters, Init registers
 * the query text in a DBA and a non-DBA variant, and the fetched data is wrapped in a
 * DBObjectLiveCache tied to this node.
 */
using System;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.Tables
{
	/// <summary>
	/// Summary description for ConstraintTableNameTrl.
	/// </summary>
	public sealed class ConstraintTableNameTrl : SqlTrl
	{
		private static readonly Sql ListConstraintTableName = new Sql(
			typeof(ConstraintTableNameTrl),
			"ListConstraintTableName",
			"List table name for a specific constraint.");

		private static string sqlGetTableName = @"Select table_name from 
  {0}
   where owner = :f2
   and constraint_name = :f1";

		public ConstraintTableNameTrl(string uri, IConnection conn)
			: base(uri, conn)
		{
			Sql = ListConstraintTableName;
			TrlParser parser = new TrlParser(uri);
			this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
		}

		public static void Init()
		{
			// Both variants come from one template; only the dictionary view put into {0} differs.
			ListConstraintTableName.Add(String.Format(sqlGetTableName, "SYS.DBA_CONSTRAINTS"), "Oracle", "8.1", "DBA");
			ListConstraintTableName.Add(String.Format(sqlGetTableName, "SYS.ALL_CONSTRAINTS"), "Oracle", "8.1", "NONDBA");
		}

		protected override object EncapsulateData(object data)
		{

			return new DBObjectLiveCache(this, data);
		}
	}
}
