/*
 * Lists auxiliary tables as one node per catalog row, either for one schema or for all schemas.
 * The constructor picks the schema-filtered query or the all-schema query from Init, depending on
 * whether the location names a schema. CreateTrl turns each row into an AuxTableTrl. It flags the
 * node to show its schema in the all-schema case and marks whether an index exists. The remaining
 * members supply images, help, the filter type and the extra columns a user can add, whose ids
 * line up with the query's select list.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;
using Quest.Toad.DB2.Filter;

#endregion

namespace Quest.Toad.DB2.Trl.AuxTable
{
	#region AuxTableListTrl
	public sealed class AuxTableListTrl : DB2FilteredSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable, ITrlHelpTopic, ITrlTypeExtended
	{
		#region Private Declares

        private readonly int imageIndex;
        private static Sql sqlAuxTableList;
        private static Sql sqlAuxTableListAll;

		#endregion
		
		#region Constructors
        /// <summary>
        /// Builds the location from the connection's type path, "AUXTABLE" and the schema. It then
        /// rejects a schema string that is itself a location; this check runs only after the
        /// chained constructor has finished.
        /// </summary>
        public AuxTableListTrl(IConnection conn, string schemaName)
            : this(TrlUtil.CombineLocation(new string[] { conn.TypeTrlPath, "AUXTABLE", schemaName }), conn)
        {
            TrlUtil.CheckStringIsNotTrl(schemaName, conn);
        }

        public AuxTableListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // A location with no schema selects the all-schema query, which has no placeholder, so
            // Parameters is left unset.
            if (base.Parser.Schema != null)
            {
                Sql = sqlAuxTableList;
                Parameters = new object[] { parser.Schema };
                Description = Global.GetString("Auxiliary Tables {0}", parser.Schema);
            }
            else
            {
                Sql = sqlAuxTableListAll;
                Description = Global.GetString("Auxiliary Tables");
            }

			// Combines image 462 with the auxiliary table image 111, once per instance; all three
			// image properties reuse the result.
			imageIndex = CompositeImageManager.CompositeImageIndex(new[] {462, 111});
		}

        public AuxTableListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
        }

        public static void Init()
        {
            // The inner join to sysauxrels keeps only tables with an auxiliary relation row, and
            // Type 'X' limits the rows to auxiliary tables. The left outer join to sysindexes
            // leaves INDEXNAME null when no index is defined on the table. The two queries differ
            // only in the T.Creator = ? condition.
            sqlAuxTableList = new Sql(typeof(AuxTableListTrl), "ListAuxiliaryTables",
                "List Auxiliary Tables",
@"select {{Count(Start)}} SYSIBM.RTRIM(T.NAME) as NAME, SYSIBM.RTRIM(T.CREATOR) as CREATOR,
                                         SYSIBM.RTRIM(T.DBNAME) as DBNAME, SYSIBM.RTRIM(T.TSNAME) as TSNAME,
                                         SYSIBM.RTRIM(T.CREATEDBY) as CREATEDBY, T.CREATEDTS, T.ALTEREDTS,
                                         SYSIBM.RTRIM(R.TBOWNER) as TBOWNER, R.TBNAME, R.COLNAME, R.PARTITION, T.REMARKS,
                                         I.NAME as INDEXNAME {{Count(End)}} 
                                     from sysibm.systables T
                                     left outer join sysibm.sysindexes I on " +
@" ((T.Creator, T.Name) = (I.TBCreator, I.TBName))
                                     join sysibm.sysauxrels R on ((T.Creator, T.Name) = (R.AuxTBOwner, R.AuxTBName))
                                     where T.Creator = ? " +
@" and T.Type = 'X'
                                       {{Filter}}
                                     {{Count(Start)}} ORDER BY NAME {{Count(End)}} 
                                    for fetch only with UR", "DB2ZOS", "8.1");
            sqlAuxTableListAll = new Sql(typeof(AuxTableListTrl), "ListAuxiliaryTablesAll",
                "List Auxiliary Tables for all schemas", 
@"select {{Count(Start)}} SYSIBM.RTRIM(T.NAME) as NAME, SYSIBM.RTRIM(T.CREATOR) as CREATOR,
                                         SYSIBM.RTRIM(T.DBNAME) as DBNAME, SYSIBM.RTRIM(T.TSNAME) as TSNAME,
                                         SYSIBM.RTRIM(T.CREATEDBY) as CREATEDBY, T.CREATEDTS, T.ALTEREDTS,
                                         SYSIBM.RTRIM(R.TBOWNER) as TBOWNER, R.TBNAME, R.COLNAME, R.PARTITION, T.REMARKS,
                                         I.NAME as INDEXNAME {{Count(End)}} 
                                     from sysibm.systables T
                                     left outer join sysibm.sysindexes I on  ((T.Creator, T.Name) = (I.TBCreator, I.TBName))
                                     join sysibm.sysauxrels R on ((T.Creator, T.Name) = (R.AuxTBOwner, R.AuxTBName))
                                     where T.Type = 'X'
                                       {{Filter}}
                                     {{Count(Start)}} ORDER BY NAME {{Count(End)}} 
                                    for fetch only with UR", "DB2ZOS", "8.1");
        }

        #endregion

		#region ITrl Members

		public override String Name
        {
            get { return Global.GetString("Auxiliary Tables"); }
        }
		#endregion
		
		#region FastTrl Methods

		/// <summary>
		/// Reads NAME and CREATOR by position, so their order at the start of the select list must
		/// not change.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
            // Starts from this list's location and swaps in the row's table name and schema to
            // form the child location.
            TrlParser tp = new TrlParser(this);
            tp.DatabaseObject = row[0].ToString().TrimEnd();
            tp.Schema = row[1].ToString().TrimEnd();
            AuxTableTrl auxtable = new AuxTableTrl(tp.Trl, Connection);

            // In the all-schema list, rows from different schemas can share a table name, so the
            // schema is shown.
            if (base.Parser.Schema == null)
            {
                auxtable.ShowSchema = true;
            }

            // INDEXNAME comes from the left outer join and is DBNull exactly when no index row
            // matched.
            if (row["INDEXNAME"] != DBNull.Value)
            {
                auxtable.IndexDefined = true;
            }

            return auxtable;
		}

		#endregion

		#region ITrlType Members

        public bool AvailableInSchema(string schema)
		{
			// Every schema may hold auxiliary tables, so no schema is excluded.
			return true;
		}
		public bool SupportsAllSchemas
		{
			get { return true; }
		}
		bool ITrlType.InSchema
		{
			get { return true; }
		}
		string ITrlType.ParentDescription
		{
			get { return null; }
		}

		public string SubFolder
		{
			get { return null; }
		}

		#endregion

		#region ITrlExtraColumnsAvailable Members
		
		public bool SupportsColumnCategories
		{
			get { return false; }
		}

		#endregion
		

		#region ITrlImage Members

		public Int32 ImageIndex
		{
			get { return imageIndex; }
		}

		public Int32 SelectedImageIndex
		{
			get { return imageIndex; }
		}

		public Int32 StateImageIndex
		{
			get { return -1; }
		}

		#endregion

		#region ITrlExtraColumnsAvailable Members
		/// <summary>
		/// Each id equals the ordinal of its column in the list query: "1" is CREATOR, "7" is
		/// TBOWNER, "10" is PARTITION and "11" is REMARKS. Ordinal 0, NAME, has no entry. A new
		/// list is built on every get.
		/// </summary>
		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
                columns.Add(new SimpleExtraColumn(Global.GetString("Owner"), "1", false));
                columns.Add(new SimpleExtraColumn(GlobalString.Database, "2", false));
                columns.Add(new SimpleExtraColumn(GlobalString.TableSpace, "3", false));
                columns.Add(new SimpleExtraColumn(GlobalString.CreatedBy, "4", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Created"), "5", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Altered"), "6", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Base Table Creator"), "7", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Base Table Name"), "8", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Base Column Name"), "9", false));
                columns.Add(new SimpleExtraColumn(GlobalString.Partition, "10", false));
                columns.Add(new SimpleExtraColumn(GlobalString.Remarks, "11", false));

				return columns;
			}
		}
		#endregion
		#region ITrlHelpTopic Members

		public string HelpTopic
		{
			get
			{				
				// A help topic exists only for DB2 for z/OS connections; all others get null.
				if (Connection.Type == "DB2ZOS") return "4";
				return null;
			}
		}

		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		#endregion

		public override Type FilterInfoType
		{
			get
			{
				return typeof(AuxTableFilterInfo);
			}
		}

		/// <summary>
		/// Wraps the fetched data in a FilterLiveCache bound to this list, as the other filtered
		/// lists here do.
		/// </summary>
		protected override object EncapsulateData(object data)
		{			
			return new FilterLiveCache(this, data);
		}

	}

	#endregion

}
