/*
 * Kinds of column default, from none or NULL to special registers.
 */
using System;

namespace Quest.Toad.DB2Utility
{

    [Serializable]
    public enum DB2DefaultInd
    {
        None,
        NULL,
        Undefined,
        CURRENT_SQLID,
        USER,
        DataDefaultValue,
        SESSION_USER
    }
}
