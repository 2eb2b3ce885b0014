// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
    /// <summary>Builds the INSERT, UPDATE and DELETE commands of a DB2 data adapter from its SELECT (as DbCommandBuilder does).</summary>
    public class DB2CommandBuilder : DbCommandBuilder
    {
        public DB2CommandBuilder() { QuotePrefix = "\""; QuoteSuffix = "\""; }

        public DB2CommandBuilder(DB2DataAdapter adapter) : this() { DataAdapter = adapter; }

        public new DB2DataAdapter DataAdapter { get { return (DB2DataAdapter)base.DataAdapter; } set { base.DataAdapter = value; } }

        public new DB2Command GetInsertCommand() { return (DB2Command)base.GetInsertCommand(); }

        public new DB2Command GetUpdateCommand() { return (DB2Command)base.GetUpdateCommand(); }

        public new DB2Command GetDeleteCommand() { return (DB2Command)base.GetDeleteCommand(); }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }

        protected override string GetParameterName(int parameterOrdinal) { return "?"; }

        protected override string GetParameterName(string parameterName) { return "?"; }

        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "?"; }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter) { }
    }
}
