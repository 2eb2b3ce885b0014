// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace Quest.Toad.Parser
{
    /// <summary>One statement of a script, as the parser split it.</summary>
    public partial interface IParserChunk
    {
        string Text { get; }
        /// <summary>The line of the script the statement starts on (0 based).</summary>
        int Line { get; }
        Quest.QP5.ChunkTypes ChunkType { get; }
        bool CanBeParsed { get; }
        int MessageCount { get; }
        IEnumerable<IParserMessage> Messages { get; }
        XmlDocument ParseInfo(Quest.QP5.ParseInfoFlag flags);
        /// <summary>The parse tree as XML (PARSEINFO/CHUNK/...).</summary>
        XmlDocument ParseInfo();
    }
}
