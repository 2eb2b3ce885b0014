/*
 * Cache kinds for the dashboard, Object through Statement, numbered 0 to 5.
 */
using System;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA
{
    #region public enum CacheType : int
    public enum CacheType : int
    {
        Object = 0,
        Pool = 1,
        Procedure = 2,
        Memory = 3,
        Module = 4,
        Statement = 5
    }
    #endregion
}
