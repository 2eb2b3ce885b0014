// Stand-in for DevExpress XtraPrinting (not served): links a printable control (a grid) to a printing system,
// whose rows it then gives.
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace DevExpress.XtraPrinting
{
    public partial class PrintableComponentLink : Component
    {
        public PrintableComponentLink() { }
        public PrintableComponentLink(PrintingSystem ps) { PrintingSystem = ps; }

        public PrintingSystem PrintingSystem { get; set; }
        public object Component { get; set; }

        public void SetDataObject(object data)
        {
            Component = data;
        }

        public void CreateDocument(PrintingSystem ps)
        {
            PrintingSystem = ps;
            object component = Component;
            ps.RowsProvider = () => Rows(component);
        }

        public void CreateDocument()
        {
            if (PrintingSystem != null)
                CreateDocument(PrintingSystem);
        }

        private static IEnumerable<string[]> Rows(object component)
        {
            DevExpress.XtraGrid.GridControl grid = component as DevExpress.XtraGrid.GridControl;
            object source = grid != null ? grid.DataSource : component;
            // Only a DataTable or DataView source gives rows, so any other source yields an empty
            // document. DevExpress instead prints the control as it is shown.
            DataTable table = source as DataTable ?? (source is DataView ? ((DataView)source).Table : null);
            if (table == null)
                yield break;
            string[] header = new string[table.Columns.Count];
            for (int i = 0; i < header.Length; i++) header[i] = table.Columns[i].ColumnName;
            yield return header;
            foreach (DataRow row in table.Rows)
            {
                string[] cells = new string[table.Columns.Count];
                for (int i = 0; i < cells.Length; i++) cells[i] = System.Convert.ToString(row[i]);
                yield return cells;
            }
        }
    }
}
