/*
 * Adds DB2 node numbers and a ZOSSysAccelTab existence check to IConnection.
 */
using Quest.Toad.Db;

namespace Quest.Toad.DB2
{
    public interface IDB2ToadConnection : IConnection
    {
        short[] Nodes { get; }
        bool ZOSSysAccelTabExists();
    }
}
