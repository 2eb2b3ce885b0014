// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Quest.QP5
{
    /// <summary>Recursive-descent reader of one DB2 statement into the QP5 parse-tree shape.</summary>
    internal partial class StatementBuilder
    {
        private readonly List<Token> _t;
        private readonly string _text;
        private int _p;

        public StatementBuilder(List<Token> tokens, string text) { _t = tokens; _text = text; }

        public XElement Build(out ChunkTypes type)
        {
            var chunk = new XElement("CHUNK");
            type = BuildStatement(chunk);
            chunk.SetAttributeValue("type", ChunkTypeName(type));
            return new XElement("PARSEINFO", chunk);
        }

        private static string ChunkTypeName(ChunkTypes type)
        {
            switch (type)
            {
                case ChunkTypes.CreateTable: return ChunkTypes.CHUNK_TABLE.ToString();
                case ChunkTypes.AlterTable: return ChunkTypes.CHUNK_TABLE.ToString();
                case ChunkTypes.CreateView: return ChunkTypes.CHUNK_VIEW.ToString();
                case ChunkTypes.CreateFunction: return ChunkTypes.CHUNK_FUNCTION.ToString();
                default: return ChunkTypes.CHUNK_OTHER.ToString();
            }
        }
    }
}
