namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// A node whose TRL carries the database name in its Schema part (SQL Server objects live in a
    /// database, and the owner travels in Extra[1]).
    /// </summary>
    public interface ITrlWithDatabaseAsSchema
    {
    }
}
