/*
 * Lists the objects in one schema that an alias could point at and turns each row into the
 * matching object node. Init fills a static Sql with DB2 8.1, DB2 9.7 and DB2ZOS query forms, and
 * it must run before any instance is built. The constructor binds the schema, and CreateTrl picks
 * the node class from each row's db2type value.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.View;
using Quest.FastData;
using Quest.Toad.DB2.Trl.Sequence;
using Quest.Toad.DB2.Trl.Module;
using Quest.Toad.DB2.Trl.Nickname;
using Quest.Toad.DB2.Trl.MQTable;
using Quest.Toad.DB2.Trl.CloneTable;
using Quest.Toad.DB2.Trl.AuxTable;
using Quest.Toad.DB2.Trl.CGTTable;

namespace Quest.Toad.DB2.Trl.Alias
{
    public sealed class AliasObjectListTrl : SqlTrl, ITrlImages
	{
		private static Sql sqlAliasTargetList;

		public AliasObjectListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
            // The schema is passed three times because the DB2 9.7 form has one ? placeholder in
            // each of its three union branches.
            Parameters = new object[] { parser.Schema, parser.Schema, parser.Schema };
			Sql = sqlAliasTargetList;
            Description = Global.GetString("Alias Objects {0}", parser.Schema);
		}

		public AliasObjectListTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

        public override string Name
        {
            get
            {
                return Global.GetString("Alias Objects");
            }
        }


        public static void Init()
        {
            // DB2 8.1 form: returns Syscat.Tables rows of the listed types, with the catalog type
            // passed through as db2type for CreateTrl.
            sqlAliasTargetList = new Sql(typeof(AliasObjectListTrl),
                                  "Alias Objects",
                                  "Alias Objects",
                                  @"
select TabName, 'T' as Alias_Type, type as db2type from Syscat.Tables 
 where TabSchema = ? 
   and Type in ('T', 'U', 'V', 'W', 'N', 'A', 'G')
 order by TabName 
   for fetch only with UR", "DB2", "8.1");

            // DB2 9.7 form: adds sequences and modules. Modules get db2type 'D' rather than 'M'
            // because CreateTrl maps 'M' to MQTableTrl. Sequences whose DefinerType is 'S' are
            // left out.
            sqlAliasTargetList.Add(@"
 select TabName, 'T' as Alias_Type, type as db2type from Syscat.Tables 
  where TabSchema = ? 
    and Type in ('T', 'U', 'V', 'W', 'N', 'A', 'G')   
  union all
 select SeqName as TabName, 'S' as Alias_Type, 'S' as db2type from Syscat.Sequences
  where SeqSchema = ?
    and DefinerType <> 'S'
  union all   
 select ModuleName as TabName, 'T' as Alias_Type, 'D' as db2type from Syscat.Modules 
  where ModuleSchema = ?
  order by TabName
    for fetch only with UR", "DB2", "9.7");

            // DB2ZOS form: reads SysIbm.SysTables by Creator and trims the name in SQL.
            sqlAliasTargetList.Add(@"
select sysibm.rtrim(Name) as name, 'T' as Alias_Type, type as db2type
  from SysIbm.SysTables
 where Creator = ?
   and Type in ('T', 'V', 'M', 'G', 'C')
 order by Name
   for fetch only with UR", "DB2ZOS", "8.1");


        }
		/// <summary>
		/// Chooses the node class from the DB2TYPE column; each child path is Location plus the
		/// trimmed, encoded name at position 0. For example, db2type 'D' gives a ModuleTrl and 'W'
		/// a ViewTrl. The column is read as DB2TYPE because DB2 returns an unquoted alias such as
		/// db2type in upper case.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
            switch (row["DB2TYPE"].ToString())
            {
                case "V":
                case "W":
                    return new ViewTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "N":
                    return new NicknameTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "C":
                    return new CloneTableTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "G":
                    return new CGTTableTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "S":
                    return new SequenceTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "D":
                    return new ModuleTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "X":
                    return new AuxTableTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "M":
                    return new MQTableTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "P":
                case "H":
                case "T":
                    return new TableTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "A":
                    return new AliasTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                // Codes without a case, such as 'U' from the DB2 queries, are shown as tables.
                default:
                    return new TableTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
            }
		}

		#region ITrlImages Members

		/// <summary>
		/// Same constant image index as AliasObjectSpecificListTrl.
		/// </summary>
		public int ImageIndex
		{
			get
			{
				return 111;
			}
		}

		public int SelectedImageIndex
		{
			get
			{
				return this.ImageIndex;
			}
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		#endregion
	}
}
