/*
 * Change state of a compared object; the last four names alias the first four values.
 */
using System;

namespace Quest.Toad.DB2Utility
{

    [Serializable]
    public enum ObjStateInd
    {
        NoChanges,
        Added,
        Removed,
        Modified,
        NotAltered = NoChanges,
        Changed = Modified,
        Created = Added,
        Dropped = Removed,
    }
}
