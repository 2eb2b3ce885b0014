/*
 * Lists the data partitions of a database, table or index. Init registers the ASE text for each
 * Sql object in this class. The first constructor lists every partition with the private
 * ListPartitions. The second takes any Sql and its parameters, and extends the location with each
 * non-empty string parameter. The base runs the query and calls CreateTrl for each row, which
 * builds a PartitionTrl with no data object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Base;
using Quest.Toad.SAP.Trl.Base;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Cache;

namespace Quest.Toad.SAP.Trl.ASE.Partition
{
    public class PartitionListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType
    {
        /// <summary>
        /// Database name handed on to every child PartitionTrl.
        /// </summary>
        private readonly string _database;
        private static
            readonly
                Sql
            ListPartitions =
                new
                    Sql(typeof(PartitionListTrl), "PartitionList",
                        "List of Data Partitions");

        /// <summary>
        /// These public Sql objects can be passed to the second constructor together with the
        /// parameters their texts expect.
        /// </summary>
        public static readonly Sql ListTablePartitions = new Sql(typeof(PartitionListTrl), "ListTablePartitions", "List of Data Partitions of table");
        public static readonly Sql ListIndexPartitions = new Sql(typeof(PartitionListTrl), "ListIndexPartitions", "List of Data Partitions of index");
        public static readonly Sql PartitionKey = new Sql(typeof(PartitionListTrl), "PartitionKey", "Column of Data Partitions of table");
        public static readonly Sql PartitionType = new Sql(typeof(PartitionListTrl), "PartitionType", "Type of Data Partitions of table");
        public static readonly Sql ObjectMainPartitionName = new Sql(typeof(PartitionListTrl), "ObjectMainPartitionName", "SQL for fetching object's main partition name.");

        public
            PartitionListTrl(
            string database,
            IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(
                       typeof(
                           PartitionListTrl),
                       database,
                       null,
                       null,
                       null,
                       conn),
                   conn)
        {
            _database =
                database;
            Sql = ListPartitions;
        }

        /// <summary>
        /// Parameters are stored for the query and are also folded into the location, so lists
        /// built with different parameters get different locations.
        /// </summary>
        public
            PartitionListTrl(
            string database,
            IConnection conn,
            Sql sql,
            params object[]
            parameters)
            : base(
                LocationFromParameters
                    (TrlStrings.CreateNewStringTrl(
                         typeof(
                             PartitionListTrl),
                         database,
                         null, null, null,
                         conn),
                     parameters),
                conn)
        {
            _database =
                database;
            Sql = sql;
            Parameters =
                parameters;
        }

        #region Misc functions

        /// <summary>
        /// Removes trailing slashes, then appends "/" and each parameter that is a non-empty
        /// string. Other types and empty strings are skipped. For example "A/B/" with {"dbo", "t1",
        /// 5} gives "A/B/dbo/t1".
        /// </summary>
        public static string LocationFromParameters
            (string location,
             object[] parameters)
        {
            location =
                location
                    .TrimEnd('/');
            foreach
                (object param
                 in parameters)
            {
                string ps =
                    param as
                        string;
                if
                    (!string.IsNullOrEmpty
                        (ps))
                {
                    location +=
                        "/" + ps;
                }
            }
            return location;
        }

        #endregion
        /// <summary>
        /// The partition_name column wins when it is not null; otherwise the name column is used.
        /// The child gets null data, so its PData stays null.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string tableName = string.Empty;

            if (row["partition_name"] != null)
            {
                tableName = row["partition_name"].ToString();
            }
            else
            {
                tableName = row["name"].ToString();
            }

            return
                new PartitionTrl
                    (_database, tableName, null, Connection);
        }

        #region Init

        /// <summary>
        /// Every text is registered under the "ASE" key with the same version string. The
        /// constructors only select the Sql objects, so the texts exist only after this runs.
        /// </summary>
        public static void Init()
        {
            StringBuilder sqlStr = new StringBuilder();
            // Joins each partition to its object, segment, index and the syscomments row that
            // holds the partition condition.
            sqlStr.AppendLine("select sp.name,sp.crdate,tablename=so.name,segment=ss.name,condition = sc.text ");
            sqlStr.AppendLine("from syspartitions sp,sysobjects so,syssegments ss,sysindexes si,syscomments sc ");
            sqlStr.AppendLine("where ");
            sqlStr.AppendLine("sp.id = so.id and sc.partitionid = sp.partitionid and sc.id = si.conditionid and si.id = sp.id ");
            sqlStr.AppendLine("and ss.segment = sp.segment ");
            ListPartitions.Add(sqlStr.ToString(), "ASE", "11.0.0");

            StringBuilder sb = new StringBuilder();
            // number counts the object's partitions with indid below 2. partition_type looks up
            // the 'PN' entry in spt_values and becomes 'roundrobin' when nothing matches. The
            // object id is inserted unquoted.
            sb.AppendLine(@"select number = (select count(*) from syspartitions p  where p.id = o.id and p.indid < 2 ), 
                      partition_type = isnull((select v.name from master.dbo.spt_values v where v.type = 'PN' and v.number = i.partitiontype), 'roundrobin') 
                      from sysobjects o, sysindexes i
                      where i.id = o.id and o.id={{Unquote(?)}} and i.indid <2 ");
            PartitionType.Add(sb.ToString(), "ASE", "11.0.0");

            sb = new StringBuilder();
            // *= is the outer join syntax, so columns without a matching sysxtypes or systypes row
            // still appear. The type name is taken from xtname, then get_xtypename, then the
            // systypes name. The same object id fills both placeholders, and rows are ordered by
            // key position.
            sb.AppendLine(@"select distinct column_name = c.name, column_type = isnull(x.xtname, isnull(get_xtypename(c.xtype,c.xdbid), t.name)) 
                      from syscolumns c, sysxtypes x, systypes t, syspartitionkeys p 
                      where c.id = {{Unquote(?)}} and c.xtype *= x.xtid and c.usertype *= t.usertype 
                      and p.id = {{Unquote(?)}} and c.colid = p.colid 
                      order by p.position");
            PartitionKey.Add(sb.ToString(), "ASE", "11.0.0");
            sb = new StringBuilder();
            // Names that valid_name rejects are wrapped in double quotes. When indid is 1, the
            // data partition name cdataptnname is shown instead of the partition name.
            sb.AppendLine(@"select Partition_Name = case when p.indid = 1 then (case when valid_name(p.cdataptnname)=0 then '""' + p.cdataptnname + '""' else p.cdataptnname end) else (case when valid_name(p.name ,255)=0 then '""' + p.name + '""' else p.name end) end, Segment = s.name, ");
            // Round-robin partitions get an empty condition, and other types get their syscomments
            // text.
            sb.AppendLine(@"Condition = case when isnull((select v.name from master.dbo.spt_values v where v.type = 'PN' and v.number = i.partitiontype), 'roundrobin') ='roundrobin' then '' else c.text end ");
            sb.AppendLine("from syspartitions p ");
            sb.AppendLine("inner join sysobjects o on p.id = o.id");
            sb.AppendLine("left join sysindexes i on i.id = p.id  and i.indid = p.indid");
            sb.AppendLine("left join syssegments s on s.segment = p.segment ");
            sb.AppendLine("left join syscomments c on c.partitionid = p.partitionid and c.id = i.conditionid ");
            sb.AppendLine("where ");
            // The table name and owner are both compared as quoted string literals.
            sb.AppendLine(" o.name = {{StringQuote(?)}} and user_name(o.uid) = {{StringQuote(?)}}");
            sb.AppendLine("and p.indid < 2 and i.conditionid is not null and p.name like '%'");
            ListTablePartitions.Add(sb.ToString(), "ASE", "11.0.0");

            sb = new StringBuilder();
            // Lists the partitions of indexes on a table that match the owner and the index name
            // LIKE pattern, ordered by the first column. When indid is 1, the data partition name
            // is shown.
            sb.AppendLine(@"SELECT partition_name =
                              CASE WHEN p.indid = 1 THEN p.cdataptnname ELSE p.name END,
                           segment = s.name,
                           status3 = isnull (i.status3, 0),
                           status = isnull (p.status, 0), p.name as local_index
                      FROM syspartitions p,
                           sysobjects o,
                           sysindexes i,
                           syssegments s
                     WHERE     p.id = o.id AND i.id = p.id
                           AND  o.name = {{StringQuote(?)}} AND user_name(o.uid) = {{StringQuote(?)}}
                           AND p.indid > 0
                           AND i.indid < 255
                           AND i.indid = p.indid
                           AND s.segment = p.segment
                           AND i.conditionid IS NOT NULL
                           AND p.name LIKE '%'
                           AND i.name LIKE {{StringQuote(?)}}
                    ORDER BY 1");
            ListIndexPartitions.Add(sb.ToString(), "ASE", "11.0.0");

            StringBuilder sb4 = new StringBuilder();
            // Lists user tables (type 'U') and the segment of their base index row, filtered by
            // owner and name LIKE patterns. Names that valid_name rejects are returned in double
            // quotes.
            sb4.Append(@"SELECT u.name,
                                     objectname =
                                        CASE
                                           WHEN valid_name (o.name) = 0 THEN '""' + o.name + '""'
                                           ELSE o.name
                                        END,
                                     s.name segment_name
                                FROM sysobjects o,
                                     sysusers u,
                                     sysindexes i,
                                     syssegments s
                               WHERE     u.uid = o.uid
                                     AND i.id = o.id
                                     AND s.segment = i.segment
                                     AND i.indid < 2
                                     AND o.type = 'U'
                                     AND u.name LIKE {{StringQuote(?)}}
                                     AND o.name LIKE {{StringQuote(?)}}
                              ORDER BY objectname");
            ObjectMainPartitionName.Add(sb4.ToString(), "ASE", "11.0.0");
        }

        /// <summary>
        /// Image 634 is used for both the normal and the selected state, and -1 for no state image.
        /// </summary>
        public int ImageIndex
        {
            get { return 634; }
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
            get { return Global.GetString("List of Data Partitions"); }
        }

        public override string Name
        {
            get { return Global.GetString("Data Partitions"); }
        }

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
