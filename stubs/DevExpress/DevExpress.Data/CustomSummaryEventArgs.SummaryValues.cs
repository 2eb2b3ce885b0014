// Stand-in for DevExpress.Data (not served): the data of a custom summary calculation.
namespace DevExpress.Data
{
    public partial class CustomSummaryEventArgs
    {
        public CustomSummaryProcess SummaryProcess { get; set; }
        public object TotalValue { get; set; }
        public object FieldValue { get; set; }
        public object Item { get; set; }
        public int RowHandle { get; set; }
    }
}
