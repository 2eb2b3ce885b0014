// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    [System.Flags]
    public enum ParseInfoFlag
    {
        None = 0,
        XML_RAISE_01A00007 = 1,
        XREF = 2,
        MARK_WORD = 4,
        KeepLabels = 8,
        KeepOffsetInfo = 16,
        ProcessIncludes = 32,
        Xml = 64,
        KeepComments = 128,
        SEMANTIC_INFO = 256,
        DATE_TIME = 512,
        DELETED_TEXT = 1024,
        COMMENTS = 2048,
        Terminate = 4096,
        Tokens = 8192,
        DetailedColumns = 16384,
        AllPins = 32768,
        RootFirstTokenValue = 65536,
        RecurseSubs = 131072,
        Operators = 262144,
        SetSyntacticSugarParseMode = 524288,
        // hub client part (019):
        ParseUserObjects = 1048576,
        TopLevelOnly = 2097152,
        NoDepthMarking = 4194304,
        // SAP ASE/SA part (010):
        DefParseInfo = None, CHUNK_INFO = 8388608, CREATE_INFO = 16777216, FUNC_INFO = 33554432, NoChunkAttributes = 67108864, ParseFunction = 134217728, SoupWithoutAttributes = 268435456, TOKEN = 536870912, ValidateSyntax = 1073741824,
        // DB2 part (055):
        PARSEINFO_XPATH = XREF | Xml, Declaration = SEMANTIC_INFO, Offsets = KeepOffsetInfo, INCLUDE_SOURCE_POSITION_IN_XML = KeepOffsetInfo | Xml, StructuredParseTrees = DetailedColumns
    }
}
