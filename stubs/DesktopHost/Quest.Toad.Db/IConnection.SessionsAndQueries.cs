// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Trl;

namespace Quest.Toad.Db
{
    /// <summary>The members of a connection the plug-ins use through IConnection.</summary>
    public partial interface IConnection
    {
        IDbConnection Db();
        void Release(IDbConnection connection);
        void RollbackConnection(IDbConnection connection);
        void CommitConnection(IDbConnection connection);
        TrlScheme Scheme { get; }
        ConnectMediator ConnectOptions { get; }
        ITrl TypeTrl { get; }
        string TypeTrlPath { get; }
        ITrl SchemaTrl { get; }
        string Type { get; }
        string DbType { get; }
        DatabaseVersion Version { get; }
        string ServerDescription { get; }
        string Description { get; }
        void Commit();
        void Rollback();
        bool CheckForTransactions();
        IDataParameter CreateParameter(string datatype, string other);
        ToadDataAdapter Adapter(IDbConnection connection, string sql, params object[] parameter);
        ToadDataAdapter Adapter(string sql, params object[] parameter);
        IDataReader Query(string sql, params object[] parameters);
        IDataReader Query(IDbConnection db, string sql, params object[] parameters);
        int Execute(string sql, params object[] parameters);
        string CurrentSchema(IDbConnection connection);
    }
}
