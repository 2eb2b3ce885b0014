/*
 * Progress stages, from Start (0) through InProgress and Finish to Error (3).
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ProgressStatus
    {
        Start = 0,
        InProgress = 1,
        Finish = 2,
        Error = 3
    }
}
