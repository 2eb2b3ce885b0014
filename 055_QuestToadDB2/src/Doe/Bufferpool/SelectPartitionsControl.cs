namespace Quest.Toad.DB2.Doe.Bufferpool
{
    /// <summary>The database partition groups a buffer pool is created on.</summary>
    public sealed class SelectPartitionsControl : ObjectPropertyControl
    {
    }
}
