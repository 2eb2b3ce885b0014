/*
 * Turns rows from the server's join-index catalog into browsable tree nodes and builds the CREATE
 * and DROP statements for them. JoinIndexListTrl runs SqlListIndexes, and each result row goes
 * through CreateTrl to become one JoinIndexTrl that carries a JoinIndexData with the owner and
 * base table name. JoinIndexTrl adds a general tab and a columns tab in front of its inherited
 * children. Its script is rebuilt from the columns tab's rows, one join condition per row. Both
 * static Init methods must run before the Sql objects are used, because the query texts are only
 * registered there.
 */
using System;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Cache;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Windows.Forms;
using System.Data.Common;
using Quest.FastData;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.SAP;

namespace Quest.Toad.SAP.Trl.SA.JoinIndex
{
    /// <summary>
    /// Holds the owner and table name read from one list row. It travels into JoinIndexTrl as the
    /// constructor's data object and is handed back to the constructor again when the node is
    /// cloned.
    /// </summary>
    public sealed class JoinIndexData
    {
        public string TableName
        {
            get;
            set;
        }
        public string Owner
        {
            get;
            set;
        }
    }

    /// <summary>
    /// JoinIndex list TRL factory.
    /// </summary>
    public sealed class JoinIndexListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ISupportScheduleJob
    {
        /// <summary>
        /// The same query text is registered for each IQ and SQLAnywhere version listed in Init.
        /// </summary>
        public static readonly Sql SqlListIndexes = new Sql(typeof(JoinIndexListTrl), "SqlListIndexes", "List join indexes");
        private readonly string _database;

        public JoinIndexListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(JoinIndexListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = SqlListIndexes;
        }

        /// <summary>
        /// Reads the columns by name, so the row's column order does not matter. A column that is
        /// missing or null leaves its value as an empty string, and a DBNull value also becomes
        /// empty because DBNull.ToString returns "".
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {            
            string indexName = string.Empty;            
            string tablename = string.Empty;
            string owner = string.Empty;           

            if ((row["joinindex_name"] != null))
            {
                indexName = row["joinindex_name"].ToString();
            }
            
            if ((row["table_name"] != null))
            {
                tablename = row["table_name"].ToString();
            }
            if ((row["user_name"] != null))
            {
                owner = row["user_name"].ToString();
            }
            
            JoinIndexData data = new JoinIndexData()
            {
                TableName = tablename,
                Owner = owner
            };
            // The index name, owner and table name go into the TRL string, and data rides along as
            // the object payload.
            JoinIndexTrl t = new JoinIndexTrl(_database, indexName, owner, tablename, data, Connection);

            return t;
        }

        /// <summary>
        /// The list query joins the join-index table, its creator, the virtual table and every
        /// participating table. It groups per join index, so list(t.table_name) folds the joined
        /// tables into one comma list in the "columns" result. ORDER BY 2 sorts by joinindex_name.
        /// </summary>
        public static void Init()
        {
            System.Text.StringBuilder sb = new StringBuilder();
            sb.AppendLine("SELECT  ");
            sb.AppendLine("j.joinindex_id, j.joinindex_name, u.user_name, ");
            sb.AppendLine("jvt.table_name, list(t.table_name) as \"columns\",it.create_time, jvt.remarks  ");
            sb.AppendLine("FROM SYS.SYSIQJOININDEX J, SYS.SYSUSERPERMS U, SYS.SYSTABLE T,   ");
            sb.AppendLine("SYS.SYSTABLE JVT, SYS.SYSIQTABLE IT, SYS.SYSIQJOINIXTABLE IJT  ");
            sb.AppendLine("WHERE IJT.joinindex_id = J.joinindex_id AND T.table_id = IJT.table_id  ");
            sb.AppendLine("AND U.user_id = J.creator AND IT.table_id = J.jvt_id AND JVT.table_id = IT.table_id  ");
            sb.AppendLine("GROUP BY J.joinindex_id, J.joinindex_name, U.user_name, JVT.table_name,  IT.create_time, JVT.remarks   ");
            sb.AppendLine("ORDER BY 2 ; ");

            SqlListIndexes.Add(sb.ToString(), @"IQ", "12.7.0");
            SqlListIndexes.Add(sb.ToString(), @"IQ", "12.0.0");

            SqlListIndexes.Add(sb.ToString(), @"IQ", "15.0.0");

            SqlListIndexes.Add(sb.ToString(), @"SQLAnywhere", "9.0.0");
            SqlListIndexes.Add(sb.ToString(), @"SQLAnywhere", "12.0.0");
            SqlListIndexes.Add(sb.ToString(), @"SQLAnywhere", "15.0.0");
        }


        /// <summary>
        /// ImageIndex.
        /// </summary>
        public int ImageIndex { get { return 130; } }

        /// <summary>
        /// SelectedImageIndex.
        /// </summary>
        public int SelectedImageIndex { get { return ImageIndex; } }

        /// <summary>
        /// StateImageIndex.
        /// </summary>
        public int StateImageIndex { get { return -1; } }

        /// <summary>
        /// Description.
        /// </summary>
        public override string Description { get { return Global.GetString("List of join Indexes"); } }

        /// <summary>
        /// Name.
        /// </summary>
        public override string Name { get { return Global.GetString("Join Indexes"); } }

        /// <summary>
        /// InSchema.
        /// </summary>
        public bool InSchema { get { return true; } }

        /// <summary>
        /// ParentDescription.
        /// </summary>
        public string ParentDescription { get { return null; } }

        /// <summary>
        /// SubFolder.
        /// </summary>
        public string SubFolder { get { return null; } }

        protected override object EncapsulateData(object data)
        {
            // Use new Live Cache.
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// The second argument is the result column position. Counting from 0 the query returns
        /// joinindex_id, joinindex_name, user_name, table_name, columns, create_time and remarks,
        /// so "2" shows user_name as Owner and "6" shows remarks as Comment.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>
                                                   {
                        
                    new SimpleExtraColumn(Global.GetString("Owner"),"2", true),
                    new SimpleExtraColumn(Global.GetString("Table Name"),"3"),
                    new SimpleExtraColumn(Global.GetString("Columns"),"4"),
                    new SimpleExtraColumn(Global.GetString("Create Time"),"5"),
                    new SimpleExtraColumn(Global.GetString("Comment"),"6")
                                                   };
                return columns;
            }
        }
        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }

    /// <summary>
    /// JoinIndex TRL repository factory.
    /// </summary>
    public sealed class JoinIndexTrl : BaseDatabaseObjectWithSourceTrl, ICloneable, ITrlDrop,ISupportScheduleJob
    {
        /// <summary>
        /// The same instance passed to the constructor, cast to JoinIndexData. Passing any other
        /// type throws InvalidCastException.
        /// </summary>
        private JoinIndexData joinIndexData;
        public static readonly Sql SqlIndexInfo = new Sql(typeof(JoinIndexTrl), "SqlJoinIndexInfo1", "Retrieving detail information of index");
        public static readonly Sql SqlListJoinIndexColumns = new Sql(typeof(JoinIndexTrl), "SqlListJoinIndexColumns", "Listing columns with the specific JoinIndex");
        /// <summary>
        /// Constructor of the JoinIndex TRL factory.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="indexName"></param>
        /// <param name="owner"></param>
        /// <param name="tableName"></param>
        /// <param name="data"></param>
        /// <param name="conn"></param>
        public JoinIndexTrl(string database, string indexName, string owner, string tableName, Object data, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(JoinIndexTrl), database, indexName, owner, tableName, null, data, conn), conn)
        {
            this.joinIndexData = (JoinIndexData)data;
        }

        public JoinIndexData JoinIndexData
        {
            get
            {
                return joinIndexData;
            }
        }

        /// <summary>
        /// Description.
        /// </summary>
        public override string Description
        {
            get { return Global.GetString("JoinIndex - ") + Parser.DatabaseObject; }
        }

        /// <summary>
        /// The columns tab is inserted at 0 first and the general tab at 0 after it. The final
        /// order is general, columns, then the inherited children.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            TrlCollection col = base.GetTrls();
            col.Insert(0, JoinIndexTab.CreateColumnsTrl(this, Connection));            
            col.Insert(0, JoinIndexTab.CreateTrl(this, Connection));

            return col;
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        public static void Init()
        {
            // Looks up a single join index by name and by creator. The creator is resolved through
            // user_id() from the owner name, so the two parameters must be given in the order
            // name, owner.
            var sb = new StringBuilder();
            sb.AppendLine("SELECT   ");
            sb.AppendLine("j.joinindex_id, j.joinindex_name,user_name(creator) as [user_name] ");
            sb.AppendLine("FROM SYS.SYSIQJOININDEX J   ");
            sb.AppendLine("where joinindex_name = {{StringQuote(?)}} and creator =user_id({{StringQuote(?)}})  ");

            SqlIndexInfo.Add(sb.ToString(), @"IQ", "15.0.0");

            // Returns one row per join-column pair, with owner, table and column for the left and
            // right sides plus key_type. It is filtered by join index name and then by creator
            // user name, and only an IQ 15.0.0 text is registered.
            var joinIndexColumns = new StringBuilder();
            joinIndexColumns.AppendLine("SELECT ");
            joinIndexColumns.AppendLine("LU.user_name ltOwner, LT.table_name ltName, LC.column_name ltColumnName, key_type,  ");
            joinIndexColumns.AppendLine("RU.user_name rtOwner, RT.table_name rtName, RC.column_name rtColumnName  ");
            joinIndexColumns.AppendLine("/*,LT.table_id, LC.column_id, RT.table_id, RC.column_id, key_type, order_num, left_order_num, right_order_num*/  ");
            joinIndexColumns.AppendLine("FROM SYS.SYSIQJOINIXCOLUMN C, SYS.SYSUSERPERMS LU, SYS.SYSUSERPERMS RU, ");
            joinIndexColumns.AppendLine("SYS.SYSTABLE LT, SYS.SYSTABLE RT, SYS.SYSCOLUMN LC, SYS.SYSCOLUMN RC  ");
            joinIndexColumns.AppendLine(",SYS.SYSIQJOINIDX joinIndex,SYS.SYSUSER sysUser ");
            joinIndexColumns.AppendLine("WHERE  ");
            joinIndexColumns.AppendLine("joinIndex.joinindex_id = C.joinindex_id and LT.table_id = C.left_table_id AND LU.user_id = LT.creator  ");
            joinIndexColumns.AppendLine("AND (LC.column_id = C.left_column_id AND LC.table_id = LT.table_id) AND RT.table_id = C.right_table_id  ");
            joinIndexColumns.AppendLine("AND RU.user_id = RT.creator AND (RC.column_id = C.right_column_id AND RC.table_id = RT.table_id)  ");
            joinIndexColumns.AppendLine("and sysuser.user_id = joinIndex.creator ");
            joinIndexColumns.AppendLine("and joinIndex.joinindex_name = {{StringQuote(?)}} and sysUser.[user_name]={{StringQuote(?)}} ");
            joinIndexColumns.AppendLine("--order by 7,8 ; ");
            SqlListJoinIndexColumns.Add(joinIndexColumns.ToString(), @"IQ", "15.0.0");

        }
        public override Int32 ImageIndex
        {
            get { return 130; }
        }

        protected override string GetTrlSource()
        {
            // Reuses the columns tab's query result instead of issuing a separate query.
            var trl = (SybaseShowTrl)JoinIndexTab.CreateColumnsTrl(this, Connection);
            var data = (FastTable)trl.Data;
            var builder = new SASqlBuilder(Connection) { Batch = true };
            var columnsList = new string[data.Rows.Count];
            // Each row becomes a quoted equality. For example, ltName ORDERS, ltColumnName
            // CUST_ID, rtName CUSTOMER and rtColumnName ID produce
            // "ORDERS"."CUST_ID"="CUSTOMER"."ID".
            for (int i = 0; i < data.Rows.Count; i++)
            {
                columnsList[i] = string.Format(@"""{0}"".""{1}""=""{2}"".""{3}""", data.Rows[i]["ltName"], data.Rows[i]["ltColumnName"], data.Rows[i]["rtName"], data.Rows[i]["rtColumnName"]);
            }
            var JoinIndexName = Parser.Extra[0];
            var index = Name;
            // Owners, table names and key_type are taken from the first row only, so at least one
            // column row is needed and every pair is treated as joining the same two tables.
            var fromTable = data.Rows[0]["ltName"].ToString();
            var fromOwner = data.Rows[0]["ltOwner"].ToString();
            var toTable = data.Rows[0]["rtName"].ToString();
            var rtOwner = data.Rows[0]["rtOwner"].ToString();
            var columns = columnsList;
            var key_type = data.Rows[0]["key_type"].ToString();

            builder.CreateJoinIndex(JoinIndexName, index, key_type, fromTable, fromOwner, toTable, rtOwner, columns);            
            return builder.ToString();
        }


        public object Clone()
        {
            // Rebuilds the node from the parsed TRL string. Parser.Schema is passed as the
            // database, Parser.Extra[0] and Parser.Extra[2] as the owner and table arguments, and
            // the existing JoinIndexData object is reused.
            return new JoinIndexTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), Parser.Extra[2].ToString(), JoinIndexData, Connection);
        }

        public bool IsSupportScheduleJob()
        {
            return true;
        }

        public string GetDropSql(object options)
        {
            // Builds the statement with Global.CurrentConnection rather than this node's
            // Connection. Parser.Extra[0] is passed alongside the name.
            SASqlBuilder builder = new SASqlBuilder(Global.CurrentConnection) { Batch = true };
            builder.DropJoinIndex(Name, Parser.Extra[0]);
            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
    }
}
