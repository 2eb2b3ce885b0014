/*
 * Lists the tablespaces that an index on a partitioned table could use. Init must run first to
 * create the shared statement. The constructor binds the table name and schema, each result row
 * becomes a tablespace node, and the list data is wrapped in a FilterLiveCache.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;

using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Tablespace
{
	public sealed class TablespacesForIndexListTrl : SqlTrl, ITrlImages, ITrlType, ITrlHelpTopic
	{
		static private Sql sqlTablespaces;

		public TablespacesForIndexListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
		{
			Parameters = new object[] {parser.DatabaseObject, parser.Schema};
			Sql = sqlTablespaces;
		}

		public TablespacesForIndexListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
		{}

		/// <summary>
		/// Registers the text only for provider DB2 at version 9.0.
		/// </summary>
		public static void Init()
		{
			sqlTablespaces = new Sql(typeof(TablespacesForIndexListTrl), "TablespacesForIndexOnPartitionedTable", "Tablespaces for Index on Partitioned Table",
				sqlTablespacesforIndex, "DB2", "9.0");
		}

		/// <summary>
		/// Returns every tablespace that shares the database partition group and tablespace type of
		/// any tablespace holding a data partition of the given table, ordered by name. The
		/// placeholders take the table name, then the schema.
		/// </summary>
		static private string sqlTablespacesforIndex = @"
select s.tbspace, s.dbpgname, s.tbspacetype
  from syscat.tablespaces s
 where (s.dbpgname, s.tbspacetype) in 
   (select s.dbpgname, s.tbspacetype 
      from syscat.tables t, syscat.datapartitions d, syscat.tablespaces s
     where t.tabname = ? and t.tabschema = ? 
       and t.tabname = d.tabname and t.tabschema = d.tabschema
	   and d.tbspaceid = s.tbspaceid)
 order by s.tbspace
for fetch only with UR";

		public override string Name { get { return DB2Captions.Tablespaces;} }

		protected override ITrl CreateTrl(FastRow row)
		{
			TrlParser trlParser = new TrlParser(this);
			// Tablespaces have no schema, so a fixed text fills that part of the node's locator;
			// row[0] is the tablespace name with trailing blanks removed.
			trlParser.Schema = "QUEST_SCHEMA_PLACE_HOLDER";
			trlParser.DatabaseObject = row[0].ToString().TrimEnd();
			return new TablespaceTrl(trlParser.ToString(),Connection);
		}

		protected override object EncapsulateData(object data)
		{
			return new FilterLiveCache(this, data);
		}

		public int ImageIndex {get {return (int)ImageIndexes.Tablespaces;}}
		public int SelectedImageIndex {get {return ImageIndex;}}
		public int StateImageIndex {get {return -1;}}

		public bool InSchema {get {return false;}}
		public string ParentDescription {get {return null;}}
		public string SubFolder {get {return null;}}

        public string HelpTopic { get { return "121"; } }
        public string HelpFile { get { return "TS90.chm"; } }
	}
}
