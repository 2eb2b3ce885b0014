// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    /// <summary>What a chunk's parse information holds.</summary>
    [System.Flags]
    public enum ParseInfoFlag
    {
        None = 0,
        XML_RAISE_01A00007 = 1,
        XREF = 2,
        MARK_WORD = 4,
        KeepLabels = 5,
        KeepOffsetInfo = 6,
        ProcessIncludes = 7,
        Xml = 8,
        KeepComments = 9,
        SEMANTIC_INFO = 10,
        DATE_TIME = 11,
        DELETED_TEXT = 12,
        COMMENTS = 13,
        Terminate = 14,
        Tokens = 15,
        DetailedColumns = 16,
        AllPins = 17,
    }
}
