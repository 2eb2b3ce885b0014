/*
 * Read-only document form that shows a FastTable in a grid, with editing, printing, publishing and
 * the context menu turned off. UpdateSource replaces the table and the caption, then resizes every
 * column.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Grid;
using Quest.Toad.Gui;
using Quest.FastData;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Util;

namespace Quest.WorkflowImplementation
{
    public partial class SimpleDataViewerForm : DocumentForm
    {

        /// <summary>
        /// Every instance gets this same fixed Guid, which the constructor sets before the designer
        /// controls are created.
        /// </summary>
        public const string DOCUMENT_FORM_GUID_STRING = "{62B05E7D-0DFE-444E-864B-F7F053B43C54}";

        public SimpleDataViewerForm()
        {
            this.Guid = new Guid(DOCUMENT_FORM_GUID_STRING);
            InitializeComponent();
        }


        public void UpdateSource(FastTable source, string caption)
        {

            this.Caption = caption;
            this.toadGridControl1.DataSource = source;
            this.toadGridControl1.ColumnAutoWidth = false;

            if (toadGridControl1 != null
                && toadGridControl1.GridView != null
                && toadGridControl1.GridView is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                DevExpress.XtraGrid.Views.Grid.GridView grid = toadGridControl1.GridView as DevExpress.XtraGrid.Views.Grid.GridView;

                // Columns fit their content but are capped at 250. For example, a best width of
                // 180 applies BestFit, while a best width of 320, or of exactly 250, sets the
                // width to 250.
                foreach (GridColumn col in grid.Columns)
                {
                    int width = col.GetBestWidth();
                    if (width < 250)
                    {
                        col.BestFit();
                    }
                    else
                    {
                        col.Width = 250;
                    }
                    
                }//end of loop
            }//end of if the grid view != null

        }//UpdateSource
    }//end of class SimpleDataViewerForm
}
