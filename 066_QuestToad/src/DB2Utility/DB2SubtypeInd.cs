/*
 * Character subtype of a data type; _None is the zero default.
 */
using System;

namespace Quest.Toad.DB2Utility
{

    [Serializable]
    public enum DB2SubtypeInd
    {
        _None,
        SBCS,
        BIT,
        MIXED
    }
}
