// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    public partial class Piece
    {
        /// <summary>A piece has no finer kind than its chunk type.</summary>
        public ChunkTypes ChunkSubtype { get { return ChunkType; } }
    }
}
