namespace Quest.Toad.SqlServer.Doe.Job
{
    /// <summary>A step of a job being edited: a T-SQL command run in a database.</summary>
    internal sealed class JobStepInfo
    {
        public JobStepInfo(string name, string command, string databaseName)
        {
            Name = name;
            Command = command;
            DatabaseName = databaseName;
            Subsystem = "TSQL";
        }

        public string Name { get; set; }
        public string Command { get; set; }
        public string DatabaseName { get; set; }
        public string Subsystem { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
