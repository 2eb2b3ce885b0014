// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Quest.QP5
{
    /// <summary>One statement of a script with its parse tree (root PARSEINFO/CHUNK).</summary>
    public partial class Chunk : IDisposable
    {
        private readonly PiItem _root;
        internal Chunk(string text, int offset, int line, ChunkTypes type, XElement tree, List<Message> messages)
        {
            Text = text; Offset = offset; Line = line; ChunkType = type; Messages = messages;
            _root = new PiItem(new XDocument(new XElement("ROOT", tree)).Root, text);
        }
        public string Text { get; private set; }
        public int Offset { get; private set; }
        public int Line { get; private set; }
        public ChunkTypes ChunkType { get; private set; }
        public int ChunkSubtype { get; set; }
        public IList<Message> Messages { get; private set; }
        /// <summary>Queries the parse tree; the root is reached as /PARSEINFO/CHUNK.</summary>
        public PiItem SelectSingleItem(string xpath) { return _root.SelectSingleItem(xpath.StartsWith("/PARSEINFO") ? "." + xpath : xpath); }
        public void Dispose() { }
    }
}
