/*
 * Shows a review for a script with one table and one view. It then reads the visible rows of its
 * grid into a map from the Name column to the DisplayType column, and checks that the table, the
 * view and their schema are each shown by the kind's word.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class ReviewColumnsTests
    {
        /// <summary>
        /// The review grid's Type column shows each script object's kind in words (Table, View, Schema), whichever of the
        /// kind's names the runtime gives it.
        /// </summary>
        [Fact]
        public void ReviewGrid_TypeColumn_ShowsTheObjectKinds()
        {
            using (var form = new Form())
            {
                var review = ReviewGridTests.ShowReview(form, "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);\nCREATE VIEW APP.V_CUSTOMER AS SELECT ID FROM APP.CUSTOMER;");

                DataGridView grid = ReviewGridTests.FindGrid(review);
                // Single throws unless exactly one visible column is bound to the property, so a
                // hidden duplicate column is skipped, not read.
                DataGridViewColumn name = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "Name" && c.Visible);
                DataGridViewColumn type = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "DisplayType" && c.Visible);
                // ToDictionary throws if two visible rows share a name. The APP row is expected to
                // be listed as the schema of both objects.
                var kinds = grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible)
                    .ToDictionary(r => Convert.ToString(r.Cells[name.Index].Value), r => Convert.ToString(r.Cells[type.Index].Value));
                Assert.Equal("Table", kinds["CUSTOMER"]);
                Assert.Equal("View", kinds["V_CUSTOMER"]);
                Assert.Equal("Schema", kinds["APP"]);
            }
        }
    }
}
