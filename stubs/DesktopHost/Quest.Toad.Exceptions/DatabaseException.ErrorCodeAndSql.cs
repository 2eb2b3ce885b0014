// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Exceptions
{
    public partial class DatabaseException
    {
        public DatabaseException(string messageTitle, string errorCode, IConnection connection, Exception innerException)
            : base(messageTitle, innerException)
        {
            Connection = connection;
            ErrorCode = errorCode;
        }

        public string ErrorCode { get; private set; }

        public DatabaseException(string message, int errorCode, IConnection connection) : base(message)
        {
            Connection = connection;
            ErrorCode = errorCode.ToString();
        }

        public DatabaseException(string message, string sql, IConnection connection, System.Data.IDbConnection dbConnection, Exception innerException)
            : base(message, innerException)
        {
            Connection = connection;
            Sql = sql;
        }

        /// <summary>The statement that failed, when known.</summary>
        public string Sql { get; private set; }
    }
}
