/*
 * List node for authorities, placed under the ROLE location segment with a fixed schema segment.
 * Its query is a Sql built from the name ShowAuthorities alone, with no SQL text given here.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Parser;
using Quest.FastData;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.DB2.DB;
using Quest.Toad.Loading;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Security {
	// Placeholder for role For DB2 V9.
	public sealed class AuthorityListTrl : DB2BaseObjectListTrl {
		public AuthorityListTrl(IConnection conn)
			: this(TrlUtil.CombineLocation(conn.TypeTrlPath, "ROLE", "QUEST_SCHEMA_PLACE_HOLDER"), conn) {
		}

		public AuthorityListTrl(string trl, IConnection conn) : base(Quest.Toad.DB2.Common.GlobalString.Authorities, 114, null, trl, conn) {
		}

		protected internal override Sql GenerateSql() {
			return new Sql("ShowAuthorities");
		}
	}
}
