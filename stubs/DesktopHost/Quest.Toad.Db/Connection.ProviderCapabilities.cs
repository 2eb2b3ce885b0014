// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>Whether the user may change the password of this connection's login.</summary>
        public virtual bool CanChangePassword { get { return false; } }

        /// <summary>Asks for a new password and sets it; true when it was changed.</summary>
        public virtual bool ChangePassword() { return false; }

        /// <summary>Whether the provider's ODBC driver reports column sizes and types exactly.</summary>
        public virtual bool OdbcAccurateColumnInformation() { return true; }

        /// <summary>Whether reads may grow their fetch size as rows come in.</summary>
        public virtual bool SupportsBlockSizeOptimization { get { return false; } }

        /// <summary>The column types a user may pick when the application creates a table here.</summary>
        public virtual List<string> GetAvailableColumnTypes()
        {
            return new List<string> { GetSimpleStringDatatype(255), GetIntegerDatatype(), GetBigIntegerDatatype(), GetDateDatatype(), GetTimeDatatype(), GetDateTimeDatatype() };
        }

        public virtual string GetDateDatatype() { return "DATE"; }

        /// <summary>Forgets the lock object of a session that was closed.</summary>
        public virtual void RemoveSyncObject(IDbConnection dbConnection) { }

        /// <summary>Builds the command of a query on a session (the session is released with the command when release is set).</summary>
        protected virtual ProxyCommand PrepareQuery(IDbConnection connection, bool release, string sql, object[] parameters)
        {
            return new ProxyCommand(this, connection, release, CreateCommand(connection, sql, parameters));
        }
    }
}
