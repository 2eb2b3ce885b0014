/*
 * Object kinds in an ASE dependency list, numbered 0 to 12. StoredProc and Procedure are separate
 * members, and Null is the last.
 */
using System;

namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
    #region enum ObjDependency
    public enum ObjDependency:int
    {
        Table = 0,
        StoredProc = 1,
        Procedure = 2,
        Trigger = 3,
        View = 4,
        Default = 5,
        Rule = 6,
        UDDT = 7,
        Function = 8,
        ForeignKey = 9,
        Index = 10,
        MaterializedView = 11,
        Null = 12
    }
    #endregion
}
