// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using Quest.FastData;

namespace Quest.Toad.Trl
{
    /// <summary>
    /// A node whose data is the result of its SQL for the connection (a registered Sql, or a plain Statement),
    /// run with its Parameters; the rows come back as a FastTable and CreateTrl makes one child per row.
    /// </summary>
    public partial class BaseSqlTrl : CachedTrl
    {
        private FastTable _result;

        public BaseSqlTrl(string location) : base(location) { }
        public BaseSqlTrl(string location, IConnection conn) : base(location, conn) { }

        public Sql Sql { get; set; }
        /// <summary>SQL text used when no registered Sql is set.</summary>
        public string Statement { get; set; }
        public virtual object[] Parameters { get; set; }
        public object Tag { get; set; }

        public event EventHandler QueryDone;
        public event EventHandler QueryExecuted;

        public FastTable FastTable { get { return Data as FastTable; } }


        /// <summary>The SQL text to run (the Sql's version for the connection, else the Statement).</summary>
        protected virtual string SqlText { get { return Sql != null ? Sql.String(Connection, true) : Statement; } }

        /// <summary>Called with the session just before the query runs (e.g. to change the current schema).</summary>
        protected virtual void PreExecuteCommand(IDbConnection dbconnection) { }

        /// <summary>Runs the query and keeps its rows (an error is kept in Exception and gives an empty table).</summary>
        protected virtual void ExecuteQuery()
        {
            var conn = (Connection)Connection;
            IDbConnection db = conn.Db(ConnectionType.Trl);
            try
            {
                Exception = null;
                QueryExecuted?.Invoke(this, EventArgs.Empty);
                lock (conn.SyncObject(db))
                {
                    PreExecuteCommand(db);
                    if (OverridesCreateAdapter)
                    {
                        ToadDataAdapter adapter = CreateAdapter(db, null, false);
                        var tables = adapter == null ? null : adapter.Fill();
                        _result = tables != null && tables.Count > 0 ? tables[0] : new FastTable();
                    }
                    else
                    using (IDataReader reader = conn.Query(db, SqlText, Parameters))
                    {
                        var table = new FastTable();
                        table.Load(reader);
                        _result = table;
                    }
                }
            }
            catch (Exception ex)
            {
                Exception = ex;
                _result = new FastTable();
                try { conn.RollbackConnection(db); } catch (Exception) { }
            }
            finally { conn.Release(db); }
        }

        /// <summary>The adapter that reads the node's rows (by default one for the SQL text and parameters).</summary>
        protected virtual ToadDataAdapter CreateAdapter(IDbConnection connection, Quest.Toad.Filter.FilterInfo filterInfo, bool countOnly)
        {
            return ((Connection)Connection).Adapter(connection, SqlText, Parameters ?? new object[0]);
        }

        /// <summary>True when a derived node makes its own adapter (its rows are then read through it).</summary>
        private bool OverridesCreateAdapter
        {
            get
            {
                var m = GetType().GetMethod("CreateAdapter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                    null, new[] { typeof(IDbConnection), typeof(Quest.Toad.Filter.FilterInfo), typeof(bool) }, null);
                return m != null && m.DeclaringType != typeof(BaseSqlTrl);
            }
        }

        protected override object GenerateData
        {
            get
            {
                _result = null;
                ExecuteQuery();
                CacheData(_result ?? new FastTable());
                QueryDone?.Invoke(this, EventArgs.Empty);
                OnQueryDone(this);
                DoUpdated();
                return Data;
            }
        }

        protected virtual void OnQueryDone(object sender) { }

        protected virtual ITrl CreateTrl(FastRow row) { return null; }

        public override TrlCollection GetTrls()
        {
            var list = new TrlCollection();
            FastTable table = FastTable;
            if (table == null) return list;
            foreach (FastRow row in table.Rows)
            {
                ITrl trl = CreateTrl(row);
                if (trl != null) list.Add(trl);
            }
            return list;
        }

        public override int GetTrlCount() { FastTable t = FastTable; return t == null ? 0 : t.Rows.Count; }
    }
}
