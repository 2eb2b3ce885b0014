using Quest.DataCompare.PL.Enumerators;

namespace Quest.DataCompare.PL
{
    /// <summary>
    /// An object of a compared server (database, table, column, index...): its name, its parent and
    /// the server's connection reached through the parents.
    /// </summary>
    public abstract class DatabaseEntity
    {
        public string Name { get; set; }

        public DatabaseEntity Parent { get; set; }

        public abstract SQLObject ItemType { get; }

        /// <summary>The key the entity is kept under in its parent's lists.</summary>
        public virtual string FullName
        {
            get { return Name; }
        }

        /// <summary>The name quoted the way the entity's server quotes identifiers.</summary>
        public string NameQuoted
        {
            get
            {
                Server server = Server;
                return server == null ? Name : server.Quote(Name);
            }
        }

        /// <summary>The server this entity belongs to (itself for a server).</summary>
        public Server Server
        {
            get
            {
                DatabaseEntity e = this;
                while (e != null && !(e is Server))
                    e = e.Parent;
                return (Server)e;
            }
        }

        public BaseConnection Connection
        {
            get
            {
                Server server = Server;
                return server == null ? null : server.ServerConnection;
            }
        }

        /// <summary>Called once the entity is named (InitEntity), to create its lists.</summary>
        public virtual void OnCreated()
        {
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
