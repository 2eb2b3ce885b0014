/*
 * Byte-sized type tags. The values are unique but neither consecutive nor ordered, so code must
 * compare exact values rather than ranges.
 */
namespace Quest.Toad.Oracle.Debugger.Enums
{
    enum TagType : byte
    {
        Array = 91,
        Byte = 66,
        Char = 67,
        Object = 76,
        Float = 70,
        Double = 68,
        Int = 73,
        Long = 74,
        Short = 83,
        Void = 86,
        Boolean = 90,
        String = 115,
        Thread = 116,
        ThreadGroup = 103,
        ClassLoader = 108,
        ClassObject = 99
    }
}
