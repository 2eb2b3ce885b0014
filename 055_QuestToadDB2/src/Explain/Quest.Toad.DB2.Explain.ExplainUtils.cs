/*
 * Decides whether a parsed script chunk's type can be explained. One list of chunk types applies
 * to every language, and a second list is accepted only when the language is lngLUW. Both lists
 * are instance fields, so a caller creates an ExplainUtils and calls IsExplainable once per chunk.
 */
using System;
using Quest.QP5;
using System.Linq;

namespace Quest.Toad.DB2.Explain
{
    class ExplainUtils
    {
    
        /// <summary>
        /// Chunk types that can be explained whatever the language. IsExplainable checks this list
        /// first.
        /// </summary>
        private ChunkTypes[] explainableChunks = new []
        {
            ChunkTypes.htcSQLChunk,
            ChunkTypes.htcSQLCREATE_FUNCTION,
            ChunkTypes.htcSQLCREATE_PROCEDURE,
            ChunkTypes.htcSQLCREATE_TRIGGER,
            ChunkTypes.htcSQLCREATE_VIEW,
            ChunkTypes.htcSQLCREATE_INDEX,
            ChunkTypes.htcSQLCREATE_AUXILIARY_TABLE,
            ChunkTypes.htcSQLCREATE_TABLESPACE,
            ChunkTypes.htcSQLCREATE_TABLE,
            ChunkTypes.htcInstruction,
            ChunkTypes.htcBlock
        };

        /// <summary>
        /// Extra chunk types accepted only for Language.lngLUW, on top of explainableChunks.
        /// </summary>
        private ChunkTypes[] explainableLUWAddition = new []
        {
            ChunkTypes.htcSQLCREATE_METHOD_BODY,
            ChunkTypes.htcSQLMETHODSPEC,
            ChunkTypes.htcSQLEXPLICITCREATEMETHOD,
            ChunkTypes.htcSQLCREATE_ALIAS,
            ChunkTypes.htcSQLCREATE_CONSTRAINT,
            ChunkTypes.htcSQLCREATE_SEQUENCE,
            ChunkTypes.htcSQLCREATE_HIERARCHY,
            ChunkTypes.htcSQLCREATE_BUFFERPOOL
        };

        ///<summary>
        /// Returns if chunk type can be explayned
        ///</summary>
        public bool IsExplainable(ChunkTypes chunkType, Language language)
        {
            if (explainableChunks.Contains(chunkType))
            {
                return true;
            }
            // Example: htcSQLCREATE_SEQUENCE returns true for lngLUW, but for any other language
            // it falls through to false.
            if (language == Language.lngLUW && explainableLUWAddition.Contains(chunkType))
            {
                return true;
            }
            return false;
        }
    }
}
