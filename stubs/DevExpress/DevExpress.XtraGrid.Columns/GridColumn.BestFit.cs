// Stand-in for DevExpress (not served): a column's width fitted to its caption and values.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        /// <summary>The width the caption needs (values are measured by the grid that shows them; none here).</summary>
        public int GetBestWidth()
        {
            Size size = TextRenderer.MeasureText(Caption ?? FieldName ?? string.Empty, SystemFonts.DefaultFont);
            return size.Width + 16;
        }

        public void BestFit()
        {
            Width = GetBestWidth();
        }
    }
}
