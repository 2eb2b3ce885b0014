/*
 * Lists Syscat.Tables rows of type T, U, S, G or N, either for one schema or for all schemas, and
 * builds one child item per row. Init must run before any constructor, because the constructor
 * assigns one of the two static Sql objects that Init fills. Whether the parsed location carries a
 * schema decides which query is used and whether it gets a parameter. CreateTrl chooses the child
 * class from the row's Type code and builds the child's location from the encoded names.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Index
{
    public sealed class IndexObjectListTrl : DB2FilteredSqlTrl, ITrlImages
    {
        #region Sql
        /// <summary>
        /// Both are null until Init runs. The schema query takes the schema as its single
        /// parameter, and the other query covers every schema.
        /// </summary>
        private static Sql ListIndexObjectSql;
        private static Sql ListAllIndexObjectSql;

        #endregion

        #region Constructor
        public IndexObjectListTrl( string trl, TrlParser  parser, IConnection conn )            
            : base(trl, conn)
		{
            // With a schema, the schema query is bound to it and the description is formatted as
            // the Tables caption followed by the schema name.
            if (Parser.Schema != null)
            {
                Parameters = new object[] { parser.Schema };
                Sql = ListIndexObjectSql;
                Description = Global.GetString("{0} {1}", GlobalString.Tables, parser.Schema);
            }
            else
            {
                Sql = ListAllIndexObjectSql;
                Description = GlobalString.Tables;
            }
        }

        public IndexObjectListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        {
            
        }
        #endregion

        #region Initializer
		public static void Init()
		{
			// create sql
            ListIndexObjectSql = new Sql(typeof(IndexObjectListTrl), "Index Objects", "List index objects");
            ListIndexObjectSql.Add(
@"select {{Count(Start)}} TabName, Remarks, TabSchema,  Definer, TBSpace, Index_TBSpace, Type {{Count(End)}} from Syscat.Tables where TabSchema = ? and Type in ('T', 'U', 'S', 'G', 'N') {{Filter}} {{Count(Start)}}ORDER BY TABNAME{{Count(End)}} for fetch only with UR"   
                			        , "DB2", "8.1");
			ListAllIndexObjectSql = new Sql(typeof(IndexObjectListTrl), "All Index Objects", "List all index objects");
            ListAllIndexObjectSql.Add(
@"select {{Count(Start)}} TabName, Remarks, TabSchema,  Definer, TBSpace, Index_TBSpace, Type {{Count(End)}} from Syscat.Tables where Type in ('T', 'U', 'S', 'G', 'N') {{Filter}} {{Count(Start)}}ORDER BY TabSchema, TABNAME{{Count(End)}} for fetch only with UR"
							, "DB2", "8.1");
		}
        #endregion
		protected override ITrl CreateTrl(FastRow row)
		{
			ObjectTrl trl;
			string loc;
			bool all = false;

			if( Parser.Schema == null )
			{
				// In the all-schema query row[2] is TabSchema and row[0] is TabName, so the child
				// location gains a schema segment and a table segment. Trailing blanks are trimmed
				// before each name is encoded.
				loc = Location + "/" + TrlParser.Encode(row[2].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[0].ToString().TrimEnd());
				all = true;
			}
			else
			{
				loc = Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd());
			}

			// Codes "N", "S" and "G" get their own item classes. "T", "U" and any other code
			// become a TableTrl that keeps the code in Type. row[1] is the Remarks column in both
			// queries.
			switch(row["TYPE"].ToString())
			{
				case "N": trl = new Quest.Toad.DB2.Trl.Nickname.NicknameTrl(loc, row[1] as string, Connection); break;
                case "S": trl = new Quest.Toad.DB2.Trl.MQTable.MQTableTrl(loc, row[1] as string, Connection); break;
                case "G": trl = new Quest.Toad.DB2.Trl.CGTTable.CGTTableTrl(loc, row[1] as string, Connection); break;
                default: trl = new Quest.Toad.DB2.Trl.Table.TableTrl(loc, row[1] as string, Connection) {Type = row["TYPE"].ToString()}; break;
			}

			// The schema is shown only in the all-schema listing, where tables from different
			// schemas appear together.
			trl.ShowSchema = all;

			return trl;
		}
		#region ITrl Members

		public override string Name { get { return GlobalString.Tables; } }

		/// <summary>
		/// Loaded data is wrapped in a FilterLiveCache tied to this list.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new Toad.Cache.FilterLiveCache(this, data);
		}

		#endregion

        #region Filter
	    /// <summary>
	    /// Compares the raw Connection.Type string; any type other than "DB2ZOS" or "DB2" falls
	    /// back to the base filter info.
	    /// </summary>
	    public override Type FilterInfoType
	    {
	        get
	        {
	            if (Connection.Type == "DB2ZOS") return typeof(DB2.Filter.TableFilterInfo);
	            if (Connection.Type == "DB2") return typeof(DB2.Filter.TableFilterInfoLUW);
	            return base.FilterInfoType;
	        }
	    }
	    #endregion

        #region ITrlImages Members

        public int ImageIndex { get { return 111; } }

        public int SelectedImageIndex { get { return ImageIndex; } }

        public int StateImageIndex { get { return -1; } }

        #endregion
    }
}
