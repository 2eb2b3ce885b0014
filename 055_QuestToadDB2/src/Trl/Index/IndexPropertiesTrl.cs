/*
 * Reads the catalog properties of one index. Init fills a static Sql with one text per server
 * family and version label. Each constructor binds that Sql with the index name and schema taken
 * from the parsed location, so Init must run first. SetColumnCaptions gives the NULLKEYS column
 * its caption.
 */
using System;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Index
{
	public class IndexPropertiesTrl : DB2BaseSqlTrl
	{
		/// <summary>
		/// Shared by all instances and null until Init runs.
		/// </summary>
		private static Sql sqlDescribeIndex;

		public IndexPropertiesTrl(string trl, TrlParser parser, IConnection conn):base(trl,conn)
		{
			// The order matches the query placeholders: index name first, then schema
			// (IndName/IndSchema on LUW, Name/Creator on z/OS).
			Parameters = new object[] { parser.DatabaseObject, parser.Schema };
			Sql = sqlDescribeIndex;
		}

		public IndexPropertiesTrl(string trl, IConnection conn):this(trl, new TrlParser(trl), conn)
		{
		}

		/// <summary>
		/// Each LUW step adds columns: 9.0 adds Level2pctfree and Pagesplit, 9.7 adds Compression,
		/// 10.0 adds PERIODPOLICY and 10.5 adds nullkeys. From 9.0 the tablespace join is a LEFT
		/// OUTER JOIN, so an index with no matching tablespace row still returns a row with a null
		/// TbSpace; the 8.1 comma join returns no row. The z/OS 10 column bt_wo_overlaps is 'Y'
		/// only when ibmreqd is 'O' and exactly two SYSKEYS rows of the index have PERIOD 'B' or
		/// 'C'. If only one such row exists, it is 'N'.
		/// </summary>
		public static void Init()
		{
			// LUW 8.1 or higher
			sqlDescribeIndex = new Sql(typeof(IndexTrl), "IndexProperties", "Index Properties", @"select indname as Name, indschema as Schema, i.Definer,  
       i.tabname as Table_Name, i.tabschema as Table_Schema, 
       t.TbSpace, indextype, uniquerule, i.system_required,
       i.Create_time as Created, i.stats_time as Last_Statistics,  
       i.pctfree, i.minpctused, 
       reverse_scans, 
       case when b.Type = 'N' then 'Y' else 'N' end as SpecificationOnly,
       i.remarks 
  from Syscat.Indexes i, Syscat.Tables b, Syscat.Tablespaces t
   where IndName = ? and IndSchema = ? 
     and i.TbSpaceID = t.TbSpaceID 
     and (i.TabSchema, i.TabName) = (b.TabSchema, b.TabName) 
     for fetch only with UR"
			               , "DB2", "8.1");

			// LUW 9.0 or higher
			sqlDescribeIndex.Add(@"
SELECT IndName as Name, IndSchema as Schema, i.Definer,  
       i.Tabname as Table_Name, i.Tabschema as Table_Schema, 
       t.TbSpace, Indextype, Uniquerule, i.System_Required,
       i.Create_time as Created, i.Stats_time as Last_Statistics, 
       i.Pctfree, i.Level2pctfree, Minpctused, Pagesplit, 
       Reverse_scans,
       case when b.Type = 'N' then 'Y' else 'N' end as SpecificationOnly,
       i.Remarks 
FROM Syscat.Indexes i
INNER JOIN Syscat.Tables b
  ON (i.TabSchema, i.TabName) = (b.TabSchema, b.TabName)  
LEFT OUTER JOIN Syscat.Tablespaces t
  ON i.TbSpaceID = t.TbSpaceID 

WHERE IndName = ? and IndSchema = ? 
FOR FETCH ONLY WITH UR"
			               , "DB2", "9.0");


			// LUW 9.7
			sqlDescribeIndex.Add(@"
SELECT IndName as Name, IndSchema as Schema, i.Definer,  
     i.Tabname as Table_Name, i.Tabschema as Table_Schema, 
     t.TbSpace, Indextype, Uniquerule, i.System_Required, i.Compression,
     i.Create_time as Created, i.Stats_time as Last_Statistics, 
     i.Pctfree, i.Level2pctfree, Minpctused, Pagesplit, 
     Reverse_scans,
     case when b.Type = 'N' then 'Y' else 'N' end as SpecificationOnly,
     i.Remarks 

FROM Syscat.Indexes i
INNER JOIN Syscat.Tables b
  ON (i.TabSchema, i.TabName) = (b.TabSchema, b.TabName)  
LEFT OUTER JOIN Syscat.Tablespaces t
  ON i.TbSpaceID = t.TbSpaceID 

WHERE IndName = ? and IndSchema = ? 
FOR FETCH ONLY WITH UR"
				           , "DB2", "9.7");

			// LUW 10
			sqlDescribeIndex.Add(@"
SELECT IndName as Name, IndSchema as Schema, i.Definer,  
     i.Tabname as Table_Name, i.Tabschema as Table_Schema, 
     t.TbSpace, Indextype, Uniquerule, i.System_Required, i.Compression,
     i.Create_time as Created, i.Stats_time as Last_Statistics, 
     i.Pctfree, i.Level2pctfree, Minpctused, Pagesplit, 
     Reverse_scans, i.PERIODPOLICY, 
     case when b.Type = 'N' then 'Y' else 'N' end as SpecificationOnly,
     i.Remarks 

FROM Syscat.Indexes i
INNER JOIN Syscat.Tables b
  ON (i.TabSchema, i.TabName) = (b.TabSchema, b.TabName)  
LEFT OUTER JOIN Syscat.Tablespaces t
  ON i.TbSpaceID = t.TbSpaceID 

WHERE IndName = ? and IndSchema = ? 
FOR FETCH ONLY WITH UR"
				           , "DB2", "10.0");
            // LUW 10.5
            sqlDescribeIndex.Add(@"
SELECT IndName as Name, IndSchema as Schema, i.Definer,  
     i.Tabname as Table_Name, i.Tabschema as Table_Schema, 
     t.TbSpace, Indextype, Uniquerule, i.System_Required, i.Compression,
     i.Create_time as Created, i.Stats_time as Last_Statistics, 
     i.Pctfree, i.Level2pctfree, Minpctused, Pagesplit, 
     Reverse_scans, i.PERIODPOLICY, 
     case when b.Type = 'N' then 'Y' else 'N' end as SpecificationOnly,
     i.Remarks, i.nullkeys 

FROM Syscat.Indexes i
INNER JOIN Syscat.Tables b
  ON (i.TabSchema, i.TabName) = (b.TabSchema, b.TabName)  
LEFT OUTER JOIN Syscat.Tablespaces t
  ON i.TbSpaceID = t.TbSpaceID 

WHERE IndName = ? and IndSchema = ? 
FOR FETCH ONLY WITH UR"
                    , "DB2", "10.5");
            
            // MVS 8.1 or higher
            sqlDescribeIndex.Add(@"
select SYSIBM.RTRIM(Name) as Name, SYSIBM.RTRIM(Creator) as Creator, UniqueRule  
  from Sysibm.SysIndexes
 where Name = ? and Creator = ? 
   for fetch only with UR"
			               , "DB2ZOS", "8.1");



            // MVS 10
            sqlDescribeIndex.Add(@"
select SYSIBM.RTRIM(i.Name) as Name, SYSIBM.RTRIM(i.Creator) as Creator, i.UniqueRule, 
   case
    when i.ibmreqd = 'O' 
     and (select count(*) from SYSIBM.SYSKEYS
           where IXCREATOR = i.creator and IXNAME = i.name
             and (PERIOD = 'B' or PERIOD = 'C')) = 2 
    then 'Y'
    else 'N'
   end as bt_wo_overlaps
  from Sysibm.SysIndexes i
 where i.Name = ? and i.Creator = ? 
   for fetch only with UR"
                       , "DB2ZOS", "10.0");
        }

        /// <summary>
        /// A null table is skipped. Otherwise only NULLKEYS gets a caption, and only the LUW 10.5
        /// text selects that column.
        /// </summary>
        protected override void SetColumnCaptions(FastTable table)
        {
            if (table == null)
            {
                return;
            }
            TrlUtil.SetColumnCaption(table, "NULLKEYS", DB2Captions.NullKeys);
        }

        #region ITrl Members
		public override string Name { get { return Quest.Toad.DB2.Common.GlobalString.IndexProperties; } }
		#endregion
	}
}
