// Stand-in for DevExpress XtraGrid (not served): the kinds of view a grid control offers.
using System.Drawing;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
        {
            collection.Add(new GridInfoRegistrator());
        }
            public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        /// <summary>
        /// Returns the main view whatever the point, while DevExpress returns the view under that
        /// point, which can be a detail view or none.
        /// </summary>
        public BaseView GetViewAt(Point point) { return MainView; }
        public void ExportToHtml(string fileName) { using (var w = new System.IO.StreamWriter(fileName)) WriteHtml(w); }
        public void ExportToHtml(System.IO.Stream stream) { var w = new System.IO.StreamWriter(stream); WriteHtml(w); w.Flush(); }
        private void WriteHtml(System.IO.TextWriter w) { w.WriteLine("<html><body><table border=\"1\">"); var table = DataSource as System.Data.DataTable; if (table == null && DataSource is System.Data.DataView) table = ((System.Data.DataView)DataSource).Table; if (table != null) { w.Write("<tr>"); foreach (System.Data.DataColumn c in table.Columns) w.Write("<th>" + System.Net.WebUtility.HtmlEncode(c.ColumnName) + "</th>"); w.WriteLine("</tr>"); foreach (System.Data.DataRow r in table.Rows) { w.Write("<tr>"); foreach (object v in r.ItemArray) w.Write("<td>" + System.Net.WebUtility.HtmlEncode(System.Convert.ToString(v)) + "</td>"); w.WriteLine("</tr>"); } } w.WriteLine("</table></body></html>"); }
            public bool ShowOnlyPredefinedDetails { get; set; }
    }
}
