/*
 * Answers whether the constraint named by the location is a primary key. The query turns
 * CONSTRAINT_TYPE into the text 'true' or 'false', and PrimaryKey parses the first row of that
 * result.
 */
using System;
using System.Windows.Forms;

using Quest.FastData;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;

using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Indexes {
	/// <summary>
	/// Description of IndexConstraintTrl.
	/// </summary>
	public sealed class IndexConstraintTrl : SqlTrl
	{
		public bool PrimaryKey {
			get {
				FastTable t = this.FastTable;
				// A constraint that is not found gives no rows, and that case reads as false
				// rather than raising an error.
				if (t.Rows.Count == 0) {
					return false;
				}
				// The DECODE in the SQL yields only 'true' or 'false', so bool.Parse always gets
				// text it accepts.
				return bool.Parse(t.Rows[0]["PRIMARY_KEY"].ToString());
			}
		}
		
		public IndexConstraintTrl(string trl, Connection conn) : base(trl, conn) {
			Sql = ListIndexConstraint;

			TrlParser trlParser = new TrlParser(trl);
			this.Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
		}
		
		
		
		private static readonly Sql ListIndexConstraint = new Sql(typeof(IndexConstraintTrl),
		"ListIndexConstraint",
		"Index Constraint.");
		
		/// <summary>
		/// :f1 is the constraint owner and :f2 is the constraint name, both taken from the
		/// location.
		/// </summary>
		private static string indexConstraintSql = @"select DECODE(CONSTRAINT_TYPE, 'P', 'true', 'false') ""PRIMARY_KEY"" from sys.{0}_CONSTRAINTS where owner = :f1 and constraint_name = :f2";
		public static void Init() {
			ListIndexConstraint.Add(string.Format(indexConstraintSql, "DBA"), "Oracle", "8.1", "DBA");
			ListIndexConstraint.Add(string.Format(indexConstraintSql, "ALL"), "Oracle", "8.1", "NONDBA");
		}
	}
}
