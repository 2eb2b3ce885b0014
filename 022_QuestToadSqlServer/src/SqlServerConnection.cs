/*
 * Opens SqlClient sessions from SqlServerConnectMediator settings and writes parameters as
 * "@name", with batches split by GO. The current database serves as the schema: ChangeSchema
 * switches it and remembers it for when no connection is at hand.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;

namespace Quest.Toad.SqlServer
{
    /// <summary>
    /// A session to SQL Server through System.Data.SqlClient: named @parameters, GO batches, the
    /// current database as the schema, the server's version from the session.
    /// </summary>
    public class SqlServerConnection : Connection
    {
        public SqlServerConnection(Provider provider, ConnectMediator mediator)
            : base(provider, mediator)
        {
            StatementTerminator = ";";
            BatchTerminator = "GO";
        }

        protected override IDbConnection CreateConnection()
        {
            // The cast throws InvalidCastException when the options are not a
            // SqlServerConnectMediator.
            return new SqlConnection(((SqlServerConnectMediator)ConnectOptions).GetConnectString());
        }

        protected override DatabaseVersion DatabaseVersion()
        {
            SqlConnection connection = Db() as SqlConnection;
            // The version is "0" when no SqlConnection is open.
            return new DatabaseVersion(connection == null ? "0" : connection.ServerVersion);
        }

        public override string ParameterMarker
        {
            get { return "@"; }
        }

        public override string ParameterName(string fieldName)
        {
            return "@" + fieldName;
        }

        public override string BindingString(string fieldName)
        {
            return "@" + fieldName;
        }

        public override string UnnamedBinding(int index)
        {
            // Index 2 gives "@p2".
            return "@p" + index;
        }

        public override bool BatchSupported
        {
            get { return true; }
        }

        public override string DefaultSchema
        {
            // Null when there are no options or the database is the DatabaseDefault marker, so no
            // database is forced.
            get { return ConnectOptions == null || ConnectOptions.Database == ConnectMediator.DatabaseDefault ? null : ConnectOptions.Database; }
        }

        /// <summary>The current database is the "schema" of a SQL Server session.</summary>
        public override void ChangeSchema(IDbConnection conn, string database)
        {
            if (DoNotChangeCurrentSchema(database))
                return;
            // LastSchema is set only after ChangeDatabase returns, so a failed switch keeps the
            // previous value.
            conn.ChangeDatabase(database);
            LastSchema = database;
        }

        public override string CurrentSchema(IDbConnection connection)
        {
            // With no connection, the remembered database is returned instead.
            return connection == null ? LastSchema : connection.Database;
        }

        public override string ConnectionIdentifier(IDbConnection dbConnection)
        {
            SqlConnection connection = dbConnection as SqlConnection;
            return connection == null ? string.Empty : connection.DataSource + "/" + connection.Database;
        }
    }
}
