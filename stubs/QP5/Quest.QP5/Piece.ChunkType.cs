// Replacement for the SQL parser library QP5 (not served): a statement piece seen as a parsable part of a chunk.
namespace Quest.QP5
{
    public partial class Piece
    {
        /// <summary>The kind of statement the piece is (the replacement parser does not classify pieces).</summary>
        public ChunkTypes ChunkType { get; internal set; }
    }
}
