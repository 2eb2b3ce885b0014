/*
 * Value kinds for scheduled job settings: string, enum as int, or int.
 */
using System;

namespace Quest.Toad.SAP.Trl.ASE.ScheduledJobs
{
    #region enum GType
    public enum GType : int
    {
        String = 0,
        EnumInt = 1,
        Int = 2,
    }
    #endregion
}
