// Stand-in for the desktop application host framework (not in the repository): its MySQL provider, which the hub client derives from; sessions hand on to MySql.Data.
namespace Quest.Toad.MySQL
{
    /// <summary>How a MySQL session reaches its server: TCP socket, named pipe, shared memory, or the hub engine the guardian starts.</summary>
    public enum MySqlProtocolType { Socket, Pipe, Memory, HubEngine }
}
