using System;
using System.Collections.Generic;
using Quest.DataCompare.PL.Enumerators;

namespace Quest.DataCompare.PL
{
    /// <summary>
    /// A compared server: its connection, how it quotes names and brackets a script's
    /// transaction, and its databases (created by the back end).
    /// </summary>
    public abstract class Server : DatabaseEntity
    {
        protected BaseConnection m_ioConnection;
        private readonly Dictionary<string, Database> databases = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);

        public override SQLObject ItemType
        {
            get { return SQLObject.Server; }
        }

        public BaseConnection ServerConnection
        {
            get { return m_ioConnection; }
        }

        public abstract ServerType ServerType { get; }

        public virtual bool HasDatabaseConcept
        {
            get { return false; }
        }

        public virtual string BeginTranStatement
        {
            get { return "BEGIN TRANSACTION;"; }
        }

        public virtual string CommitStatement
        {
            get { return "COMMIT;"; }
        }

        public virtual string Quote(string name)
        {
            return name;
        }

        /// <summary>Whether the exception comes from the server's provider (a failed statement rather than a bug).</summary>
        public virtual bool IsSpecificSqlException(Exception e)
        {
            return false;
        }

        protected abstract Database newDbObject();

        /// <summary>The database of this server with the name (created and named on first use).</summary>
        public Database GetDatabase(string name)
        {
            Database db;
            if (!databases.TryGetValue(name, out db))
            {
                db = newDbObject();
                db.Parent = this;
                db.Name = name;
                db.OnCreated();
                databases.Add(name, db);
            }
            return db;
        }
    }
}
