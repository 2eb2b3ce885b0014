namespace Quest.Toad.DB2
{
    /// <summary>Names of the plug-in's files that its nodes refer to.</summary>
    internal static class Config
    {
        /// <summary>The help file of the application that the DB2 nodes' topics are in.</summary>
        public const string TOAD_HELP = "Toad.chm";
    }
}
