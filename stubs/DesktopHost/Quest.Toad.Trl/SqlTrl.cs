// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using Quest.FastData;

namespace Quest.Toad.Trl
{
    /// <summary>
    /// A node whose data is the result of its Sql for the connection, run with its Parameters; the rows come
    /// back as a FastTable and CreateTrl makes one child per row.
    /// </summary>
    public partial class SqlTrl : CachedTrl
    {
        public SqlTrl(string location, IConnection conn) : base(location, conn) { }

        public Sql Sql { get; set; }
        public virtual object[] Parameters { get; set; }

        public event EventHandler QueryDone;
        public event EventHandler QueryExecuted;

        public FastTable FastTable { get { return Data as FastTable; } }

        /// <summary>The SQL text to run (the Sql's version for the connection).</summary>
        protected virtual string SqlText { get { return Sql == null ? null : Sql.String(Connection, true); } }

        protected override object GenerateData
        {
            get
            {
                FastTable table = null;
                try
                {
                    Exception = null;
                    QueryExecuted?.Invoke(this, EventArgs.Empty);
                    table = ((Connection)Connection).QueryTable(SqlText, Parameters);
                }
                catch (Exception ex)
                {
                    Exception = ex;
                    table = new FastTable();
                }
                CacheData(table);
                QueryDone?.Invoke(this, EventArgs.Empty);
                OnQueryDone(this);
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
