// Stand-in for the desktop host's FastData progress reporting.
namespace Quest.FastData
{
    public interface IFastProgress
    {
        bool Cancelled { get; set; }
        int FinishedSteps { get; set; }
        int TotalSteps { get; set; }
    }
}
