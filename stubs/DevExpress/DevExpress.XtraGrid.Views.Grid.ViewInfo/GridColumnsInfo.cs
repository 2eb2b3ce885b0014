// Stand-in for DevExpress XtraGrid (not served): the laid-out column headers of a grid view.
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridColumnsInfo
    {
        private readonly List<GridColumnInfoArgs> m_columns = new List<GridColumnInfoArgs>();

        public int ColumnsCount { get { return m_columns.Count; } }

        public void Add(GridColumnInfoArgs info) { m_columns.Add(info); }

        public GridColumnInfoArgs this[GridColumn column]
        {
            get { return m_columns.Find(c => ReferenceEquals(c.Column, column)); }
        }
    }
}
