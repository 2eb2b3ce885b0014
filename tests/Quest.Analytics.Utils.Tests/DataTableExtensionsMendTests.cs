/*
 * Checks the publish renaming: spaces become underscores, trailing spaces are trimmed, and a name
 * that would clash with a later column gets a digit.
 */
using System.Data;
using System.Linq;
using Quest.Analytics.Utils;
using Xunit;

public class DataTableExtensionsMendTests
{
    [Fact]
    public void PublishRenameDoesNotClashWithLaterColumn()
    {
        var dt = new DataTable();
        dt.Columns.Add("A B");
        dt.Columns.Add("A_B");
        dt.Columns.Add("Total ");
        dt.AdjustColumnNamesForTeamServerPublish();
        // A B would become A_B, which the second column already holds, so the first column ends as
        // A_B1 and the second keeps its name.
        Assert.Equal(new[] { "A_B1", "A_B", "Total" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
    }
}
