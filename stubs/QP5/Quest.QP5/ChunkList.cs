// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quest.QP5
{
    public class ChunkList : IEnumerable<Chunk>, IDisposable
    {
        private readonly List<Chunk> _chunks;
        internal ChunkList(List<Chunk> chunks) { _chunks = chunks; }
        public int Count { get { return _chunks.Count; } }
        public Chunk this[int index] { get { return _chunks[index]; } }
        public IEnumerator<Chunk> GetEnumerator() { return _chunks.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public void Dispose() { }
    }
}
