namespace Quest.Toad.DB2.Doe.Tablespace
{
    /// <summary>The database partitions a tablespace action applies to.</summary>
    public sealed class PartitionPropertyControl : ObjectPropertyControl
    {
    }
}
