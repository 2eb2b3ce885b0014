// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Card
{
    public partial class CardOptionsBehavior
    {
        public bool AllowExpandCollapse { get; set; } = true;
    }
}
