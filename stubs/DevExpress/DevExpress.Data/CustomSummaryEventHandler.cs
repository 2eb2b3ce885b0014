// Stand-in for DevExpress.Data (not served): handles a custom summary calculation.
namespace DevExpress.Data
{
    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
}
