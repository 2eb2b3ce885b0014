/*
 * Lets an object report whether it supports scheduled jobs.
 */
namespace Quest.Toad.SAP.Trl
{
    #region public interface ISupportScheduleJob
    public interface ISupportScheduleJob
    {
        bool IsSupportScheduleJob();
    } 
    #endregion
}
