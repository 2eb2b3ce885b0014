using System;
using System.IO;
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
        /// <summary>The review grid's Type column shows each script object's kind, named as the type lists name it.</summary>
        [Fact]
        public void ReviewGrid_TypeColumn_ShowsTheObjectKinds()
        {
            string path = Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);\nCREATE VIEW APP.V_CUSTOMER AS SELECT ID FROM APP.CUSTOMER;");
            var rm = new CNS2RootManager();
            rm.SetServerFirst(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, Path = path, IsFake = true, DbType = "DB2/LINUXX8664" });
            var filter = (CNS2DDLFilterComponent)rm.FilterComponent;
            filter.Init();
            filter.RefreshList();

            using (var form = new Form())
            {
                var review = new MigrationReviewCtrl { Dock = DockStyle.Fill };
                form.Controls.Add(review);
                form.Show();
                review.DataSource = filter.GetIDsListPreview();

                DataGridView grid = ReviewGridTests.FindGrid(review);
                DataGridViewColumn name = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "Name" && c.Visible);
                DataGridViewColumn type = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "DisplayType" && c.Visible);
                var kinds = grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible)
                    .ToDictionary(r => Convert.ToString(r.Cells[name.Index].Value), r => Convert.ToString(r.Cells[type.Index].Value));
                Assert.Equal(CNSSwitcher.Instance.GetTypeName(SQLObject.Table), kinds["CUSTOMER"]);
                Assert.Equal(CNSSwitcher.Instance.GetTypeName(SQLObject.View), kinds["V_CUSTOMER"]);
            }
        }
    }
}
