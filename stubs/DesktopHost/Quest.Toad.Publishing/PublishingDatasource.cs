// Stand-in for the desktop host's publishing: a connection a published object reads from.
using Quest.Toad.Db;

namespace Quest.Toad.Publishing
{
    public class PublishingDatasource
    {
        public string Name { get; set; }
        public IConnection Connection { get; set; }
        public KeyType KeyType { get; set; }
        public bool HasPrivateKey { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Schema { get; set; }
        public bool SchemaSpecific { get; set; }
    }
}
