namespace Quest.Toad.SqlServer
{
    /// <summary>The plug-in's options: the batch separator of its scripts and whether lists show system objects.</summary>
    public sealed class SqlServerSettings
    {
        private static readonly SqlServerSettings _instance = new SqlServerSettings();

        private SqlServerSettings()
        {
            BatchSeparator = "GO";
            ShowSystemObjects = false;
        }

        public static SqlServerSettings Instance
        {
            get { return _instance; }
        }

        public string BatchSeparator { get; set; }

        public bool ShowSystemObjects { get; set; }
    }
}
