/*
 * Character encoding scheme of a table or tablespace; None is zero.
 */
using System;

namespace Quest.Toad.DB2Utility
{
    [Serializable]
    public enum DB2EncodingTypeInd
    {
        None,
        ASCII,
        EBCDIC,
        UNICODE
    }
}
