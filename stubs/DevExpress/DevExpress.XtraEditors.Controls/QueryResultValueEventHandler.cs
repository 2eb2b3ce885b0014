// Stand-in for DevExpress XtraEditors (not served).
namespace DevExpress.XtraEditors.Controls
{
    public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);
}
