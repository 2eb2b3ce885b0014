// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.QP5;

namespace Quest.Toad.Db
{
    /// <summary>A statement the editor hands to the connection before running it (cross-connection queries).</summary>
    public partial class SpecialExecuteContext
    {
        public enum SpecialExecuteProcessing { Blocking, NonBlocking, Handled, Executed, /* SAP ASE/SA part (010): */ NoProcessing, /* hub client (019): */ Before, Hinted, /* DB2 part (055): */ Completed, Discrete, GetResult, None, Unspecified }

        public SpecialExecuteContext() { }
        public SpecialExecuteContext(Connection connection, IDbConnection dbConnection, Chunk chunk) { Connection = connection; DbConnection = dbConnection; Chunk = chunk; Sql = chunk == null ? null : chunk.Text; }

        public Connection Connection { get; set; }
        public IDbConnection DbConnection { get; set; }
        public Chunk Chunk { get; set; }
        public string Sql { get; set; }
        public bool Handled { get; set; }
        public SpecialExecuteProcessing Processing { get; set; }
        public void SetSql(string sql) { Sql = sql; Handled = true; }
    }
}
