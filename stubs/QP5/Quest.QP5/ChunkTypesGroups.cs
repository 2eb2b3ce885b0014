// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    /// <summary>Groups of ChunkTypes reached from the enum (ChunkTypes.Ddl).</summary>
    public static class ChunkTypesGroups
    {
        extension(ChunkTypes)
        {
            public static DdlChunkTypes Ddl { get { return DdlChunkTypes.Instance; } }
        }
    }
}
