using System.Collections.Generic;

namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects
{
    /// <summary>A database as the wizard lists it: whether it is chosen, its files and the name of the copy.</summary>
    public sealed class DatabaseWrapper
    {
        public DatabaseWrapper(Database database)
        {
            Database = database;
            DatabaseFiles = new List<DatabaseFileWrapper>();
            TargetDatabaseName = database.Name;
        }

        public Database Database { get; private set; }

        public string DatabaseName
        {
            get { return Database.Name; }
        }

        public string Status
        {
            get { return Database.Status; }
        }

        public bool Selected { get; set; }

        public string TargetDatabaseName { get; set; }

        public List<DatabaseFileWrapper> DatabaseFiles { get; private set; }
    }
}
