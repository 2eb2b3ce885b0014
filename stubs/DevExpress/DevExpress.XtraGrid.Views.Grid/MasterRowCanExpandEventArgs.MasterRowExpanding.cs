// Stand-in for DevExpress XtraGrid (not served): the master row asked about.
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class MasterRowCanExpandEventArgs
    {
        public int RowHandle { get; set; }
        public int RelationIndex { get; set; }
        public bool Allow { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);

    public partial class GridView
    {
        public event MasterRowCanExpandEventHandler MasterRowExpanding;
    }
}
