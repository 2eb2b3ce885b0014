namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects
{
    /// <summary>A database file as the wizard lists it: where it is now and where the copy goes.</summary>
    public sealed class DatabaseFileWrapper
    {
        public DatabaseFileWrapper(DatabaseFile file)
        {
            File = file;
            TargetFileName = file.FileName;
        }

        public DatabaseFile File { get; private set; }

        public string SourceFileName
        {
            get { return File.FileName; }
        }

        public FileType Type
        {
            get { return File.Type; }
        }

        /// <summary>The path the file gets on the target server (the source path until changed).</summary>
        public string TargetFileName { get; set; }
    }
}
