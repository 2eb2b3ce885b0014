/*
 * Lock outcome kinds: normal 0, timed out 1, deadlock 2.
 */
namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA
{
    #region public enum LockType : int
    public enum LockType : int
    {
        NormalLock = 0,
        TimeOutLock = 1,
        DeadLock = 2
    }
    #endregion
}
