// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    public partial class Chunk : IParsable
    {
        ChunkTypes IParsable.ChunkSubtype { get { return (ChunkTypes)ChunkSubtype; } }

        /// <summary>The kind of statement the chunk holds (its chunk type).</summary>
        public ChunkTypes ContentType { get { return ChunkType; } }
    }
}
