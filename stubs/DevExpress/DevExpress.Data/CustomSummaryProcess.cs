// Stand-in for DevExpress.Data (not served): the stage of a custom summary calculation.
namespace DevExpress.Data
{
    public enum CustomSummaryProcess { Start, Calculate, Finalize }
}
