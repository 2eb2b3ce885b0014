// Stand-in for the desktop host's connection interface: the members the analytics parts call.
using System.Data;

namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        IDbConnection Db(ConnectionType type);
        ConnectionCapabilities Capabilities { get; }
        void ChangeSchema(IDbConnection conn, string database);
        string LastSchema { get; }
        /// <summary>True while the connection's session is open.</summary>
        bool Open { get; }
    }
}
