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
        MARK_WORD = 4
    }
}
