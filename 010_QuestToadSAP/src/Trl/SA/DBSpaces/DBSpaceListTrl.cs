/*
 * Lists the dbspaces of a connection and holds the SQL that dbspace nodes use for their info, file
 * and view-creation queries. Init fills five static Sql objects with text for each server type
 * (IQ, SQL Anywhere) and version, and must run before any of them is used. The constructor sets
 * the list query. CreateTrl builds a DBSpaceTrl from each SYSDBSPACE row and passes column 3 along
 * unchanged, so the item can tell catalog dbspaces from others. Queries with a {{StringQuote(?)}}
 * placeholder take the dbspace name as their single parameter.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.Base;

namespace Quest.Toad.SAP.Trl.SA.DBSpaces
{
    public sealed class DBSpaceListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ISupportScheduleJob
    {
        /// <summary>
        /// Private, used only by this list; the other Sql fields are public so other nodes can run
        /// them.
        /// </summary>
        private static readonly Sql _listDBSpaces = new Sql(typeof (DBSpaceListTrl), "DB Spaces", "List of DB Spaces");
        public static readonly Sql DBSpacesInfo = new Sql(typeof(DBSpaceListTrl), "DB Space Info", "Information of given DB Space");
        public static readonly Sql DBSpacesFileInfo = new Sql(typeof(DBSpaceListTrl), "DB Space File Info", "All File Information of given DB Space");
        /// <summary>
        /// Joins only SYSDBFILE and SYSDBSPACE, so it still returns files for a dbspace that has no
        /// SYSIQDBSPACE or SYSIQDBFILE row.
        /// </summary>
        public static readonly Sql DBSpacesFileInfo2 = new Sql(typeof(DBSpaceListTrl), "DB Space File Info for catalog DBSpace", "All File Information of given DB Space");

      public static readonly Sql ListDBSpacesForView = new Sql(typeof(DBSpaceListTrl), "ListDBSpacesForCreatingMaterializedView", "List db spaces for creating materialized view");
      public static void Init()
        {
            // The same select * text is added for six server and version pairs; CreateTrl reads
            // its columns by position, so the SYSDBSPACE column order matters.
            _listDBSpaces.Add("select * from SYSDBSPACE order by dbspace_name asc", "IQ", "12.7.0");
            _listDBSpaces.Add("select * from SYSDBSPACE order by dbspace_name asc", "IQ", "12.0.0");
            _listDBSpaces.Add("select * from SYSDBSPACE order by dbspace_name asc", "IQ", "15.0.0");
            _listDBSpaces.Add("select * from SYSDBSPACE order by dbspace_name asc", "SQLAnywhere", "9.0.0");
            _listDBSpaces.Add("select * from SYSDBSPACE order by dbspace_name asc", "SQLAnywhere", "12.0.0");
            _listDBSpaces.Add("select * from SYSDBSPACE order by dbspace_name asc", "SQLAnywhere", "15.0.0");

            // The IQ query is a union of IQ dbspaces, joined to SYSIQDBSPACE with 'T'/'F' flags
            // turned into words, and store_type 1 dbspaces labelled Catalog with N/A fields. The
            // outer filter on Name applies to both branches. For example, online 'T' gives
            // 'Online', and any value other than 'T' or 'F' gives 'Unknown'.
            DBSpacesInfo.Add(@"SELECT *
        FROM (SELECT sdbs.dbspace_name AS 'Name',
               siqdbs.segment_type AS 'Type',
               case siqdbs.online when 'T' then 'Online' when 'F' then 'Offline' else 'Unknown' end AS 'Status',
               case siqdbs.read_write when 'T' then 'Write' when 'F' then 'Read' else 'Unknown' end AS 'Mode',
               case siqdbs.striping_on when 'T' then 'On' when 'F' then 'Off' else 'Unknown' end AS 'Striping',
               convert(char(8),siqdbs.stripe_size_kb) + 'KB' as 'StripingSize'
            FROM SYSDBSPACE sdbs, SYSIQDBSPACE siqdbs
            WHERE sdbs.dbspace_id = siqdbs.dbspace_id
          UNION
            SELECT sdbs.dbspace_name AS 'Name',
               'Catalog' AS 'Type',
               'N/A' AS 'Status',
               'N/A' AS 'Mode',
               'N/A' AS 'Striping',
                '0' AS 'StripingSize'
            FROM SYSDBSPACE sdbs
            WHERE sdbs.store_type = 1) P
        WHERE P.Name = {{StringQuote(?)}}", "IQ", "12.7.0");

            // For SQL Anywhere the page totals come from DB_EXTENDED_PROPERTY FileSize and
            // FreePages of the named dbspace, cast to integers.
            DBSpacesInfo.Add(@"SELECT file_id, dbspace_name, file_name, CAST( DB_EXTENDED_PROPERTY( 'FileSize', dbspace_name ) AS INTEGER ) AS page_count, CAST( DB_EXTENDED_PROPERTY( 'FreePages', dbspace_name ) AS INTEGER ) AS free_page_count FROM SYS.SYSFILE where dbspace_name =  {{StringQuote(?)}}", "SQLAnywhere", "9.0.0");

            // Inner joins across four tables, so only dbspaces with IQ dbspace and IQ file rows
            // return anything. read_write 'T' shows as RW and every other value as RO.
            DBSpacesFileInfo.Add(@" select 
           sdb.dbspace_name as [DBSpaceName],
           sdbfile.dbfile_name as DBFileName,
           sdbfile.file_name as Path,
           iqdbfile.online as Online,
           iqdbfile.reserve_size /128 as [Reserve],
           iqdbfile.block_count/128 as DBFileSize,
           case iqdbfile.read_write when 'T' then 'RW' else 'RO' end as RWMode
           from 
           sysdbspace sdb
           join sysiqdbspace siqdb on sdb.dbspace_id = siqdb.dbspace_id
           join sysdbfile sdbfile on sdb.dbspace_id = sdbfile.dbspace_id
           join sysiqdbfile iqdbfile on sdbfile.dbfile_id = iqdbfile.dbfile_id
           where sdb.dbspace_name = {{StringQuote(?)}}", "IQ", "12.7.0");

            // From IQ 16.0.0 the system procedure sp_iqfile is called with the quoted name in
            // place of the join.
            DBSpacesFileInfo.Add("sp_iqfile {{StringQuote(?)}}", "IQ", "16.0.0");
            // SQL Anywhere has no IQ space or file tables, so its files come from SYS.SYSFILE.
            DBSpacesFileInfo.Add(@"SELECT dbspace_name AS [DBSpaceName], file_name AS Path FROM SYS.SYSFILE where dbspace_name = {{StringQuote(?)}}", "SQLAnywhere", "9.0.0");

            // IQ and SQL Anywhere get identical text.
            DBSpacesFileInfo2.Add(@"SELECT 
                  D.dbspace_name,
                  F.dbfile_name,
                  F.file_name
            FROM SYS.SYSDBFILE F, SYS.SYSDBSPACE D 
            WHERE F.dbspace_id = D.dbspace_id 
            AND D.dbspace_name = {{StringQuote(?)}}", "IQ", "12.7.0");

            DBSpacesFileInfo2.Add(@"SELECT 
                  D.dbspace_name,
                  F.dbfile_name,
                  F.file_name
            FROM SYS.SYSDBFILE F, SYS.SYSDBSPACE D 
            WHERE F.dbspace_id = D.dbspace_id 
            AND D.dbspace_name = {{StringQuote(?)}}", "SQLAnywhere", "9.0.0");

            // The left join keeps dbspaces without files, with File null, and returns a dbspace
            // once for each of its files. The 'temporary' dbspace and store_type 2 rows are left
            // out. One string is shared by both server types.
            string query = @"SELECT 
                      D.dbspace_name as Name,
                      F.file_name as File
                      FROM  SYS.SYSDBSPACE D 
                      left join SYS.SYSDBFILE F on F.dbspace_id = D.dbspace_id 
                      where dbspace_name not in ('temporary') and D.store_type!=2";
            DBSpaceListTrl.ListDBSpacesForView.Add(query, "SQLAnywhere", "9.0.0");
            DBSpaceListTrl.ListDBSpacesForView.Add(query, "IQ", "12.7.0");
        }

        public DBSpaceListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof (DBSpaceListTrl), null, null, null, null, conn), conn)
        {
            Sql = _listDBSpaces;
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            string name = string.Empty;

            // Column 2 is read as the name, with null becoming empty. Column 3 is passed without a
            // null check; DBSpaceTrl treats null as not catalog and a value whose text is "1" as
            // catalog.
            if(row[2] != null)
            {
                name = row[2].ToString();
            }

            return new DBSpaceTrl(this.Connection, name, row[3]);
        }

        #region ITrlImages Members

        public bool InSchema { get { return false; } }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        public int ImageIndex
        {
            get { return (int) DBObjectNodeType.DBSpace; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        public override string Description
        {
            get { return Global.GetString("List of DB Spaces"); }
        }

        public override string Name
        {
            get { return Global.GetString("DBSpaces"); }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }
}
