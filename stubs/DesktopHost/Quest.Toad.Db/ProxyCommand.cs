// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>A command on one of a connection's sessions; disposing it hands the session back when asked to.</summary>
    public partial class ProxyCommand : IDisposable
    {
        private readonly Connection _owner;
        private readonly IDbConnection _session;
        private readonly bool _release;

        public ProxyCommand(Connection owner, IDbConnection session, bool release, IDbCommand command)
        {
            _owner = owner;
            _session = session;
            _release = release;
            Command = command;
        }

        public IDbCommand Command { get; private set; }

        public IDataReader ExecuteReader() { return Command.ExecuteReader(); }

        public int ExecuteNonQuery() { return Command.ExecuteNonQuery(); }

        public void Dispose()
        {
            Command.Dispose();
            if (_release) _owner.Release(_session);
        }
    }
}
