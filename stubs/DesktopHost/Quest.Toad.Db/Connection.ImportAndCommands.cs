// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>The total cost of the last explained statement.</summary>
        public virtual double TotalCost { get { return 0; } }

        /// <summary>Whether a column of the database type cannot be exported.</summary>
        public virtual bool IsUnsupportedExportType(string type) { return false; }
        public virtual bool IsUnsupportedExportType(Type type) { return false; }

        /// <summary>Whether a column of the type cannot be imported.</summary>
        public virtual bool IsUnsupportedImportType(string type) { return false; }
        public virtual bool IsUnsupportedImportType(Type type) { return false; }

        /// <summary>The column name an import uses for a source column name.</summary>
        public virtual string ImportConvertColumnName(string originalName) { return originalName; }
    
        /// <summary>The transaction the session is in (the connection's explicit one), else null.</summary>
        public virtual System.Data.IDbTransaction GetExistingTransaction(System.Data.IDbConnection connection) { return _transaction as System.Data.IDbTransaction; }

        /// <summary>Sets a parameter's provider type from a database type name.</summary>
        public void AssignParameterType(System.Data.IDataParameter par, string datatype) { AssignParameterType(par, datatype, null); }

        /// <summary>A command on a session of its own (released when the command is disposed).</summary>
        public ProxyCommand CreateCommand(string sql, params object[] parameters)
        {
            System.Data.IDbConnection db = Db(ConnectionType.Execute);
            return new ProxyCommand(this, db, true, CreateCommand(db, sql, parameters));
        }

        /// <summary>A session outside the connection's transaction.</summary>
        public System.Data.IDbConnection DbWithoutTransaction() { return Db(ConnectionType.NonTransaction); }

        /// <summary>Runs a statement on the given session.</summary>
        public virtual int Execute(System.Data.IDbConnection db, string sql, params object[] parameters)
        {
            lock (SyncObject(db))
            {
                using (System.Data.IDbCommand cmd = CreateCommand(db, sql, parameters))
                    return cmd.ExecuteNonQuery();
            }
        }
    }
}
