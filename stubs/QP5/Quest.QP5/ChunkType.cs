// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.QP5
{
    /// <summary>
    /// A kind of chunk coarser than ChunkTypes: a chunk's ChunkTypes value compares equal to SQL_CHUNK
    /// when the chunk is a statement (not a comment, blank or unknown text).
    /// </summary>
    public sealed partial class ChunkType
    {
        private readonly Func<ChunkTypes, bool> matches;
        private ChunkType(Func<ChunkTypes, bool> matches) { this.matches = matches; }

        public static readonly ChunkType SQL_CHUNK = new ChunkType(t => t != ChunkTypes.Unknown && t != ChunkTypes.Comment && t != ChunkTypes.COMMENT && t != ChunkTypes.COMMENT_BLOCK && t != ChunkTypes.Empty && t != ChunkTypes.Blank && t != ChunkTypes.Text);

        public static bool operator ==(ChunkTypes type, ChunkType kind) { return !ReferenceEquals(kind, null) && kind.matches(type); }
        public static bool operator !=(ChunkTypes type, ChunkType kind) { return !(type == kind); }
        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }
}
