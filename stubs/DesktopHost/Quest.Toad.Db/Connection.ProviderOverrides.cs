// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Parser;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>Turns on the provider's extra error reporting on a physical connection.</summary>
        public virtual void EnableAdvancedErrorHandling(IDbConnection dbConnection) { }

        public virtual void DisableAdvancedErrorHandling(IDbConnection dbConnection) { }

        /// <summary>Errors the provider queued while a command ran (none by default).</summary>
        public virtual List<Exception> GetQueuedExceptions(IDbConnection dbConnection, CommandResult result) { return new List<Exception>(); }

        /// <summary>Closes the connection at once, without waiting for running commands.</summary>
        public virtual void ForceClose() { Close(); }

        public virtual ToadObjectType GetToadObjectType(string trlType) { return ToadObjectType.Unknown; }

        /// <summary>Whether a statement returns rows (decided by the provider; unknown by default).</summary>
        public virtual QueryResultType ReturnsResultSet(IParserChunk chunk) { return QueryResultType.None; }

        protected virtual void OnAfterCommandCancel(IDbCommand command) { }

        public virtual DataTable CreateDataTable(FastTable table) { return table.ToDataTable(); }

        /// <summary>Whether long-running work may reuse the background connections.</summary>
        protected virtual bool ReuseLongConnections { get { return true; } }

        /// <summary>The provider's type for a column type of a hub data source (unchanged by default).</summary>
        public virtual string TransformHubDatatype(Quest.Toad.Trl.ITrl colTrl, string datatype, ref int size, ref int scale) { return datatype; }

        public virtual bool CanCreateDashboardForConnection { get { return false; } }

        public virtual bool CanOpenCompareForConnection { get { return false; } }

        /// <summary>Whether the provider's command line processor can be used.</summary>
        public virtual bool CanUseCLP { get { return false; } }

        /// <summary>Writes a date value as an SQL literal; false when the provider leaves it to the caller.</summary>
        public virtual bool DateValueToSQLLiteral(object value, out bool isString, out string valueAsString)
        {
            isString = false;
            valueAsString = null;
            return false;
        }

        /// <summary>Whether the connection was made with a default given by the user.</summary>
        public virtual bool SpecifiedDefault { get { return false; } }

        /// <summary>Text shown for the connection in lists (none by default).</summary>
        public virtual string Hint { get { return null; } }

        public virtual string ExtraHint { get { return null; } }

        protected virtual void SetDebugInfo(DatabaseVersion ver, string hostdebuginfo) { }

        protected virtual void ResetDebugInfo() { }

        private readonly System.Collections.Generic.List<string> startupSql = new System.Collections.Generic.List<string>();

        /// <summary>Statements a new session of this connection starts with (kept in order; the stand-in host only keeps them).</summary>
        public System.Collections.Generic.IList<string> StartupSql { get { return startupSql; } }

        protected void AddStartupSql(string statement)
        {
            if (!string.IsNullOrEmpty(statement) && !startupSql.Contains(statement)) startupSql.Add(statement);
        }
    
        /// <summary>Index of the overlay drawn on the connection's image (set by the provider's connection).</summary>
        public int ImageOverlayIndex { get; set; }

        /// <summary>Puts the command in the open transaction, starting one when the connection is not in auto-commit.</summary>
        protected void EnsureTransaction(IDbCommand command)
        {
            if (_transaction == null && !AutoCommit)
                _transaction = BeginTransaction(command.Connection);
            IDbTransaction tx = _transaction as IDbTransaction;
            if (tx != null)
                command.Transaction = tx;
        }
    
        /// <summary>Keys of a saved DB2 connection's extra parameters: the chosen ODBC driver, and that it is the 64-bit one.</summary>
        public const string DB2ODBCDriverName = "DB2ODBCDriverName";
        public const string DB2ODBCDriver64BitSuffix = "DB2ODBCDriver64BitSuffix";
    }
}
