/*
 * Represents one remote source. It keeps its RemoteSourceData, which is replaced by an empty
 * instance when null is passed. It also keeps a table of remote objects that is loaded on first
 * use and then reused. GetRemoteDatabases, GetRemoteSchemas and GetRemoteTables all share that
 * cached table: whichever of them is called first runs ListRemoteDatabase with this node's Name,
 * and later calls on the same instance filter the stored rows without querying the server again.
 * The drop statement is built with SAPHanaSqlBuilder, and the node shows one info tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource
{
    public sealed class RemoteSourceTrl : BaseSchemaObjectWithSourceTrl, ITrlDrop, ICloneable, ITrlType
    {
        /// <summary>
        /// Only the constructor assigns this field, and it falls back to a new RemoteSourceData
        /// when the argument is null, so SourceData does not return null.
        /// </summary>
        private RemoteSourceData _remoteSourceData;
        /// <summary>
        /// Stays null until the first of the three Get methods loads it. It is never cleared
        /// afterwards, so remote objects added later only show up in a new instance.
        /// </summary>
        private FastData.FastTable _remoteDatabases;

        public RemoteSourceTrl(string remoteSourceName, RemoteSourceData remoteSourceData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(RemoteSourceTrl), null, remoteSourceName, null, remoteSourceData, conn), conn)
        {
            if (remoteSourceData != null &&  remoteSourceData != null)
            {
                _remoteSourceData = remoteSourceData;
            }
            else
            {
                _remoteSourceData = new RemoteSourceData();
            }

            _remoteDatabases = null;
        }

        public RemoteSourceData SourceData
        {
            get { return _remoteSourceData; }
        }

        /// <summary>
        /// Returns the distinct non-null REMOTE_DATABASE_NAME values, left in row order and not
        /// sorted. For example, rows (DB1,S1,T1), (DB1,S2,T2) and (DB2,S3,T3) give [DB1, DB2]. The
        /// list is empty when there are no rows or the column is absent.
        /// </summary>
        public List<string> GetRemoteDatabases()
        {
            List<string> databaseNames = new List<string>();
            if (_remoteDatabases == null)
            {
                _remoteDatabases = LoadRemoteDatebase();
            }

            if (_remoteDatabases.Rows.Count == 0)
            {
                return databaseNames;
            }

            if (this._remoteDatabases.Columns.Contains("REMOTE_DATABASE_NAME"))
            { 
                databaseNames = this._remoteDatabases.Rows.Where(w => w["REMOTE_DATABASE_NAME"] != null).Select(s => s["REMOTE_DATABASE_NAME"].ToString()).Distinct().ToList();
            }

            return databaseNames;
        }

        /// <summary>
        /// Keeps the rows whose database name equals databaseName exactly (a case-sensitive string
        /// ==) and returns their distinct owners sorted with the default string comparer. For
        /// example, with databaseName DB1, rows (DB1,SYS), (DB1,APP), (DB1,APP) and (DB2,X) give
        /// [APP, SYS]. A null databaseName matches no row.
        /// </summary>
        public List<string> GetRemoteSchemas(string databaseName)
        {
            List<string> schemaNames = new List<string>();
            if (_remoteDatabases == null)
            {
                _remoteDatabases = LoadRemoteDatebase();
            }

            if (_remoteDatabases.Rows.Count == 0)
            {
                return schemaNames;
            }

            if (this._remoteDatabases.Columns.Contains("REMOTE_DATABASE_NAME") && this._remoteDatabases.Columns.Contains("REMOTE_OWNER_NAME"))
            {
                 schemaNames = this._remoteDatabases.Rows.Where(w => w["REMOTE_DATABASE_NAME"] != null && w["REMOTE_OWNER_NAME"] != null && w["REMOTE_DATABASE_NAME"].ToString() == databaseName ).Select(s => s["REMOTE_OWNER_NAME"].ToString()).Distinct().ToList(); 
                 schemaNames.Sort();
            }

            return schemaNames;
        }

        /// <summary>
        /// Works like GetRemoteSchemas but filters on both the database and the owner, then returns
        /// the distinct REMOTE_OBJECT_NAME values sorted. For example, DB1/APP over rows
        /// (DB1,APP,T2), (DB1,APP,T1) and (DB1,SYS,T3) gives [T1, T2].
        /// </summary>
        public List<string> GetRemoteTables(string databaseName, string schemaName)
        {
            List<string> tableNames = new List<string>();
            if (_remoteDatabases == null)
            {
                _remoteDatabases = LoadRemoteDatebase();
            }

            if (_remoteDatabases.Rows.Count == 0)
            {
                return tableNames;
            }

            if (this._remoteDatabases.Columns.Contains("REMOTE_DATABASE_NAME") && this._remoteDatabases.Columns.Contains("REMOTE_OWNER_NAME") && this._remoteDatabases.Columns.Contains("REMOTE_OBJECT_NAME"))
            {
                tableNames = this._remoteDatabases.Rows.Where(w => w["REMOTE_DATABASE_NAME"] != null && w["REMOTE_OWNER_NAME"] != null && 
                    w["REMOTE_DATABASE_NAME"].ToString() == databaseName && w["REMOTE_OWNER_NAME"].ToString() == schemaName).Select(s => s["REMOTE_OBJECT_NAME"].ToString()).Distinct().ToList();
                tableNames.Sort();
            }

            return tableNames;
        }

        /// <summary>
        /// Shows only the remote source info tab, built for this node and connection.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            TrlCollection tabs = new TrlCollection();
            tabs.Add(RemoteSourceInfoTab.CreateTrl(this, Connection));
            return tabs;
        }

        
        public override string Description
        {
            get { return Global.GetString("Remote Source - ") + Parser.DatabaseObject; }
        }

        public override int ImageIndex
        {
            get { return (int)BarIcons.Remote_Source; }
        }

        public override List<TrlExtraColumnValue> ExtraColumns
        {
            get { return null; }
        }

        /// <summary>
        /// The options argument is ignored. The builder runs with Batch off and emits a drop for
        /// this node's Name.
        /// </summary>
        public string GetDropSql(object options)
        {
            SAPHanaSqlBuilder sb = new SAPHanaSqlBuilder(Connection) {Batch = false};
            sb.DropRemoteSource(Name);
            return sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        protected override string GetTrlSource()
        {
            SAPHanaSqlBuilder sql = new SAPHanaSqlBuilder(Connection){ Batch = true };
            return sql.ToString();
        }

        /// <summary>
        /// The copy shares the same RemoteSourceData object but starts with an empty cache, so its
        /// first Get call queries the server again.
        /// </summary>
        public object Clone()
        {
            return new RemoteSourceTrl(Name, _remoteSourceData, Connection);
        }

        public override bool InSchema {
            get { return false; }
        }

        public override string ParentDescription { get { return null; } }

        public override string SubFolder { get { return null; } }

        /// <summary>
        /// Runs ListRemoteDatabase with Name as its only parameter and fills a new FastTable. Each
        /// call is a round trip to the server, which is why the Get methods cache the result.
        /// </summary>
        private FastData.FastTable LoadRemoteDatebase()
        {
            FastData.FastTable var = new FastData.FastTable();
            Connection.Adapter(InitSql.ListRemoteDatabase.String(Connection, false), new object[] { Name }).Fill(var);
            return var;
        }
    }
}
