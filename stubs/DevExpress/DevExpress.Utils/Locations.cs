// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.Utils
{
    /// <summary>Where a caption stands beside its control.</summary>
    public enum Locations { Default, Top, Bottom, Left, Right }
}
