// Stand-in for the desktop host's Local Storage provider (its bundled MySQL-family database): the settings of its connection.
using Quest.Toad.MySQL;

namespace Quest.Toad.LocalStorage
{
    /// <summary>The settings of the Local Storage connection (host, port, user and password of its server).</summary>
    public class LocalStorageConnectMediator : MySqlConnectMediator
    {
        public override string ProviderType { get { return "Local Storage"; } }
    }
}
