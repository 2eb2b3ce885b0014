// Stand-in for the desktop host's connection list: a saved connection as a list entry.
namespace Quest.Toad.ConnectionManager
{
    public class ConnectionNode
    {
        public ConnectionNode(ConnectMediator connectOptions)
        {
            ConnectOptions = connectOptions;
        }

        public ConnectMediator ConnectOptions { get; private set; }
    }
}
