/*
 * Lists the objects in one schema that an alias of a single kind could target. The kind comes from
 * a one-letter '(X)' suffix on the schema segment of the path. The constructor splits that suffix
 * off and binds the schema and the letter to the two ? placeholders; Init must first fill the
 * static Sql with the DB2 8.1 and 9.7 forms. CreateTrl then maps each row's db2type to a node
 * class.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.DB2.Trl.Alias;
using Quest.FastData;
using Quest.Toad.DB2.Trl.Sequence;
using Quest.Toad.DB2.Trl.Module;
using Quest.Toad.DB2.Trl.Nickname;

namespace Quest.Toad.DB2.Trl.Alias
{
    public sealed class AliasObjectSpecificListTrl : SqlTrl, ITrlImages
	{
		private static Sql sqlAliasTargetList;
        /// <summary>
        /// The alias target type parsed from this instance's schema segment. When a schema has no
        /// "(X)" suffix, it stays null.
        /// </summary>
        private string sAliasTargetType;

		/// <summary>
		/// Parses a schema segment such as 'APP(S)'. LastIndexOf('(') gives 3 and the segment ends
		/// with ')', so the target type becomes 'S' and the schema becomes 'APP'. The '(' must not
		/// be the first character, and only one character after it is taken. With no suffix, the
		/// whole segment is the schema and the type stays null.
		/// </summary>
		public AliasObjectSpecificListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
            string tmpTarget = parser.Schema;
            // Any exception during parsing, such as from a null schema, is caught and ignored, and
            // the parameters use the values reached so far; with a null schema both parameters are
            // null.
            try
            {
                int i = tmpTarget.LastIndexOf('(');

                if (i > 0 && tmpTarget.EndsWith(")"))
                {
                    tmpTarget = tmpTarget.TrimEnd(new char[] { '\"' });
                    sAliasTargetType = tmpTarget.Substring(i + 1, 1);
                    tmpTarget = tmpTarget.Substring(0, i);
                }
            }
            catch (Exception)
            {
            } 
            // The letter fills the 'alias_type = ?' test. It matches the 'T', 'M' and 'S'
            // alias_type codes that AliasListTrl puts into child paths.
            Parameters = new object[] { tmpTarget, sAliasTargetType };
			Sql = sqlAliasTargetList;
            // Description keeps the raw segment, suffix included.
            Description = Global.GetString("Alias Specific Objects {0}", parser.Schema);
		}

		public AliasObjectSpecificListTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

        public override string Name
        {
            get
            {
                return Global.GetString("Alias Specific Objects");
            }
        }


        public static void Init()
        {
            // DB2 8.1 form: knows only table targets, tagged alias_type 'T', so an 'M' or 'S'
            // letter matches no rows here.
            sqlAliasTargetList = new Sql(typeof(AliasObjectSpecificListTrl),
                                  "Alias Specific Objects",
                                  "Alias Specific Objects",
                                  @"WITH ALIASTARGETS
        (targetschema, targetname, alias_type, db2type) as (
        select tabschema as targetschema, tabname as targetname, 'T' as alias_type, type as db2type  
        from syscat.tables
        where type in ('T', 'U', 'V', 'W', 'N', 'A', 'G')
        )
        select targetname, alias_type, db2type from ALIASTARGETS          
        where targetSchema = ? and alias_type = ? 
        order by targetname
        for fetch only with UR", "DB2", "8.1");

            // DB2 9.7 form: adds modules ('M') and sequences ('S'), leaving out sequences whose
            // definertype is 'S'.
            sqlAliasTargetList.Add(@"WITH ALIASTARGETS
        (targetschema, targetname, alias_type, db2type) as (
        select tabschema as targetschema, tabname as targetname, 'T' as alias_type, type as db2type
        from syscat.tables
        where type in ('T', 'U', 'V', 'W', 'N', 'A', 'G')   
        union all  
        select moduleschema as targetschema, modulename as targetname, 'M' as alias_type, 'M' as db2type
        from syscat.modules                
        union all  
        select seqschema as targetschema, seqname as targetname, 'S' as alias_type, 'S' as db2type        
        from syscat.sequences s
        where definertype <> 'S'
        )
        select targetname, alias_type, db2type from ALIASTARGETS          
        where targetSchema = ? and alias_type = ? 
        order by targetname
        for fetch only with UR", "DB2", "9.7");


        }
		/// <summary>
		/// Unlike AliasObjectListTrl, db2type 'M' here means a module, because this query tags
		/// modules 'M'. Codes without a case, including 'U' and 'G', become TableTrl.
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
                case "S":
                    return new SequenceTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "M":
                    return new ModuleTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "T":
                    return new TableTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                case "A":
                    return new AliasTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
                default:
                    return new TableTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
            }
		}

		#region ITrlImages Members

		/// <summary>
		/// Same constant image index as AliasObjectListTrl.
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
