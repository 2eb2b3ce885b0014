/*
 * Fetches the properties of one z/OS synonym: its name, creator, target table, and the target's
 * type read from SYSTABLES. Init must run before construction, because the constructor binds the
 * static query and passes the parsed Schema and DatabaseObject, in that order, as the creator and
 * name parameters.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Synonym;
using Quest.Toad.DB2.Common;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl
{
	public sealed class SynonymPropertiesTrl : SqlTrl
	{
		private static Sql sqlDescribeSynonym;

		public SynonymPropertiesTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
			this.Sql = sqlDescribeSynonym;
		}

		public SynonymPropertiesTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn) { }

		public static void Init()
		{
			// The LEFT OUTER JOIN keeps the synonym row even when no SYSTABLES row matches; TYPE
			// is then NULL, as it is for any type other than T, V or A.
			sqlDescribeSynonym = new Sql(typeof(SynonymTrl), "SynonymProperties", "SynonymProperties",
										 @"SELECT
        sysibm.rtrim(a.name) as NAME, sysibm.rtrim(a.creator) as CREATOR,
        sysibm.rtrim(a.tbCreator) as TBCREATOR, sysibm.rtrim(a.tbname) as TBNAME,
        case sysibm.rtrim(b.type)
        when 'T' then 'Table'
        when 'V' then 'View'
        when 'A' then 'Alias'
        end as TYPE
        FROM sysibm.syssynonyms a LEFT OUTER JOIN sysibm.systables b
        ON a.tbcreator = b.creator
        AND a.tbname = b.name
        WHERE a.creator = ? and a.name = ?
        ORDER BY a.creator, a.name for fetch only with ur", "DB2ZOS", "8.1");
		}

		public override string Name
		{
			get { return GlobalString.SynonymProperties; }
		}

		protected override ITrl CreateTrl(FastRow row)
		{
			// Trailing blanks are trimmed from the first column before it is encoded into the
			// child trl.
			return new SynonymPropertiesTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
		}
	}
}
