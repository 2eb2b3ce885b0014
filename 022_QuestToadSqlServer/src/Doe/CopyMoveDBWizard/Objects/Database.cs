namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects
{
    /// <summary>A database of the source server (master..sysdatabases).</summary>
    public sealed class Database
    {
        public Database(string name, int id)
        {
            Name = name;
            Id = id;
        }

        public string Name { get; private set; }
        public int Id { get; private set; }
        public string Status { get; set; }

        /// <summary>master, tempdb, model and msdb (database ids 1 to 4) are not copied.</summary>
        public bool IsSystem
        {
            get { return Id >= 1 && Id <= 4; }
        }
    }
}
