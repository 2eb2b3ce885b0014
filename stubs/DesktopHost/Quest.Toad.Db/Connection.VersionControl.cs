// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using Quest.Toad.VersionControl;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>Whether statements run in a transaction even when the connection is in auto-commit (off unless the provider sets it).</summary>
        protected bool ForceUsingTransaction { get; set; }

        /// <summary>A parameter of the provider with no type set.</summary>
        public IDataParameter CreateParameter() { return CreateParameter(null, null); }

        /// <summary>An adapter for the query on the given session, its positional markers bound to the values in order.</summary>
        public ToadDataAdapter AdapterSpecialExecute(IDbConnection connection, string sql, object[] values)
        {
            return Adapter(connection, sql, values ?? new object[0]);
        }

        /// <summary>Cancels what runs on the session (the stand-in keeps no running command per session, so there is nothing to cancel).</summary>
        public virtual void Cancel(IDbConnection connection) { }

        private IVersionControlExtension versionControlExtension;

        /// <summary>The provider's version control support, made once per connection.</summary>
        public IVersionControlExtension GetVersionControlExtension()
        {
            if (versionControlExtension == null)
                versionControlExtension = CreateVersionControlExtension();
            return versionControlExtension;
        }
    }
}
