/*
 * Looking up Id gives column 0, even though OrderId, added after it, also contains that text.
 */
using System.Data;
using Quest.Analytics.Model;
using Xunit;

public class DataTableExtensionsTests
{
    [Fact]
    public void AnExactColumnNameWinsOverALaterColumnThatContainsIt()
    {
        var table = new DataTable();
        table.Columns.Add("Id");
        table.Columns.Add("OrderId");

        Assert.Equal(0, table.GetDataTableColumnIndex("Id"));
    }
}
