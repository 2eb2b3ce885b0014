namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects
{
    /// <summary>The kind of a database file.</summary>
    public enum FileType
    {
        Data,
        Log,
        Filestream
    }
}
