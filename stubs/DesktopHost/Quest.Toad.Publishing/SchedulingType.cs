// Stand-in for the desktop host's publishing: when a published dataset is refreshed.
namespace Quest.Toad.Publishing
{
    public enum SchedulingType
    {
        RunOnce,
        Scheduled,
        OutputReport,
        // hub client (019):
        OnDemand, Advanced, DoNow, None, GenerationScript
    }
}
