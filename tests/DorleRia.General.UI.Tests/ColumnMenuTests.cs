/*
 * Checks that a right-click on the report page's visible Selected column header opens a column
 * menu whose first item is Select All, and that clicking it ticks every report item. The test
 * builds a model from two DDL scripts and adds its report items, all unticked, to the page's
 * Source on a shown form. It scrolls the column into view and sends the grid a right mouse-up
 * through reflection. It then walks the grid parent's type hierarchy to read the private
 * _columnMenu field and clicks the menu's first item.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.Tests;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class ColumnMenuTests
    {
        /// <summary>A right-click on the report page's Selected header opens its column menu; its Select All ticks every row.</summary>
        [Fact]
        public void ReportPage_SelectedHeaderMenu_SelectAllTicksTheRows()
        {
            // The first script has ORDERS and a wider NAME than the second, so the two models
            // differ and the report has items.
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(40) NOT NULL);\nCREATE TABLE APP.ORDERS (ORDER_ID INTEGER NOT NULL);",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(20) NOT NULL);");

            using (var form = new Form { Width = 900, Height = 600 })
            {
                var page = new MigrationReportCtrl(new CNSParameters()) { Dock = DockStyle.Fill };
                form.Controls.Add(page);
                // The form is shown so that the grid is created and laid out; cell rectangles are
                // only measured for displayed cells.
                form.Show();
                var items = Report.PrepareReportItems(rm).ToList();
                foreach (ReportItem item in items)
                {
                    // Every item starts unticked, so Select All has to change each one for the
                    // final check to pass.
                    item.Selected = false;
                    page.Source.Add(item);
                }
                DataGridView grid = ReviewGridTests.FindGrid(page);
                DataGridViewColumn selected = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "Selected" && c.Visible);
                // GetCellDisplayRectangle gives an empty rectangle for a column scrolled out of
                // view, so the Selected column is made the first one displayed.
                grid.FirstDisplayedScrollingColumnIndex = selected.Index;
                // Row index -1 is the column header row; false asks for the whole header cell
                // rather than its clipped visible part.
                var header = grid.GetCellDisplayRectangle(selected.Index, -1, false);
                // OnMouseUp is protected on Control, so reflection calls it to send a right-button
                // release at the centre of the header, as a real click would.
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, header.X + header.Width / 2, header.Y + header.Height / 2, 0) });

                // The field may be declared on a base class of the grid's parent, so the loop
                // climbs BaseType until GetField finds it there.
                Type control = grid.Parent.GetType();
                while (control.GetField("_columnMenu", BindingFlags.Instance | BindingFlags.NonPublic) == null) control = control.BaseType;
                var menu = (ContextMenuStrip)control.GetField("_columnMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid.Parent);
                ToolStripItem selectAll = menu.Items.Cast<ToolStripItem>().First();
                Assert.Equal("Select All", selectAll.Text);
                selectAll.PerformClick();
                menu.Close();
                // Assert.All passes on an empty list, so this check keeps the test from passing
                // with no items at all.
                Assert.NotEmpty(items);
                Assert.All(items, i => Assert.True(i.Selected));
            }
        }
    }
}
