/*
 * Runs one integration test against a MariaDB server over ODBC. The test creates a table whose
 * geometry column has no size and finds its Columns node through the batch lookup. It checks that
 * both columns are listed in table order, then drops the table.
 */
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Odbc.Tests
{
    /// <summary>059's Columns tab of a MariaDB table over ODBC. Needs TOAD_MARIA_* as OdbcJobsTests.</summary>
    public sealed class ColumnTabImplementationMendTests
    {
        [Fact]
        public void AColumnWithNoSizeIsListedInTheColumnsTab()
        {
            using (Connection conn = OdbcJobsTests.Connect("Odbc", "TOAD_MARIA"))
            {
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table if exists t84_places");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create table t84_places(id int, spot geometry)");
                ITrl columns = DesktopStart.Batch.Find(conn, "Tables/t84_places/Columns");
                // The spot column has no length, yet it must still be listed after id.
                Assert.Equal(new[] { "id", "spot" }, DesktopStart.Nodes.Children(columns).Select(c => c.Name));
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table t84_places");
            }
        }
    }
}
