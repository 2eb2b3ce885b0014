// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Quest.QP5;

namespace Quest.Toad.Parser
{
    /// <summary>The parser of a connection over a QP5 shell.</summary>
    public partial class ParserShell : IParser
    {
        /// <summary>
        /// Wraps a QP5 shell as an IParser: Chunks lazily splits the script through the shell and
        /// wraps each chunk, passing its members straight through, with HasErrorMessages true
        /// whenever any message exists.
        /// </summary>
        public ParserShell(Shell shell) { Shell = shell; }
        public Shell Shell { get; private set; }

        public static void SetQp5SystemMessage() { }

        public virtual IEnumerable<IParserChunk> Chunks(string script)
        {
            foreach (Chunk c in Shell.Chunks(script)) yield return new ChunkWrapper(c);
        }

        private sealed class ChunkWrapper : ParserChunk
        {
            private readonly Chunk _chunk;
            public ChunkWrapper(Chunk chunk) { _chunk = chunk; }
            public Chunk Chunk { get { return _chunk; } }
            public string Text { get { return _chunk.Text; } }
            public int Line { get { return _chunk.Line; } }
            public ChunkTypes ChunkType { get { return _chunk.ChunkType; } }
            public IEnumerable<IParsable> Pieces { get { return _chunk.Pieces; } }
            public bool CanBeParsed { get { return _chunk.CanBeParsed; } }
            public int MessageCount { get { return _chunk.Messages.Count; } }
            public IEnumerable<IParserMessage> Messages { get { return _chunk.Messages.Select(m => (IParserMessage)new MessageWrapper(m)); } }
            public XmlDocument ParseInfo(ParseInfoFlag flags) { return _chunk.ParseInfo(flags); }
            public XmlDocument ParseInfo() { return _chunk.ParseInfo(); }
            public bool HasErrorMessages { get { return _chunk.Messages.Count > 0; } }
            public void Dispose() { }
        }

        private sealed class MessageWrapper : IParserMessage
        {
            private readonly Message _message;
            public MessageWrapper(Message message) { _message = message; }
            public string Text { get { return _message.Text; } }
        }
    }
}
