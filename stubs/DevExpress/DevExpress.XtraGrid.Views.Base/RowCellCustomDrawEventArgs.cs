// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class RowCellCustomDrawEventArgs : EventArgs
    {
        /// <summary>
        /// Appearance starts blank in this stub; in DevExpress it holds the cell's appearance from
        /// the view.
        /// </summary>
        public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, object cellValue, Graphics graphics, Rectangle bounds) { RowHandle = rowHandle; Column = column; CellValue = cellValue; Graphics = graphics; Bounds = bounds; Appearance = new AppearanceObject(); }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string DisplayText { get; set; }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }
}
