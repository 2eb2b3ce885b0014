namespace Quest.Toad.DB2.Testing
{
    /// <summary>The database explorer the auto-tester drives (opens the tested objects' editors in it).</summary>
    internal sealed class DbExplorerWrapper
    {
    }
}
