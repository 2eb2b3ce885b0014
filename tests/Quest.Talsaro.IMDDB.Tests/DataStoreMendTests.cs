/*
 * SharedTimeColumn builds a time column named shared_time from a clone of the store's Day column,
 * assigns it to one data set, registers it with the connector and writes one time value for rows 1
 * and 2. The test makes two such columns, for data sets a and b with different times, unregisters
 * b's, and expects a's dimension data to hold only a's time.
 */
using System;
using System.Linq;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Xunit;

public class TimeColumnMendTests
{
    private static STSDBTimeColumn SharedTimeColumn(SalesStore s, string dataSet, DateTime value)
    {
        var fc = (FactColumn)s.Column("Day").Clone();
        fc.InternalName = "shared_time";
        fc.DataType = DataType.Time;
        var col = (STSDBTimeColumn)s.Imdb.stsdbConnector.InitDBColumn(fc);
        col.DataSetName = dataSet;
        // Registered the way the catalog lists a column shared by several data sets.
        s.Imdb.stsdbConnector.mRegisteredDBObjects.Add(col);
        // The table is created, opened read-write, written inside a transaction, committed and
        // closed, in that order.
        col.CreateFmrtable();
        col.Open(OpenMode.ReadWrite);
        col.StartTransaction();
        col.AddNewDimValue(value, new uint[] { 1, 2 });
        col.CommitTransaction();
        col.Close(true);
        return col;
    }

    [Fact]
    public void UnregisteringASharedTimeColumn_KeepsOnlyTheTimesStillInUse()
    {
        var s = new SalesStore();
        var kept = SharedTimeColumn(s, "a", new DateTime(2024, 1, 5, 10, 30, 0));
        var dropped = SharedTimeColumn(s, "b", new DateTime(2024, 1, 5, 14, 5, 9));
        // Only the column of data set b is unregistered; the 14:05:09 value is expected to be gone
        // from what a's column returns.
        dropped.Unregister();
        Assert.Equal(new DateTime?[] { new DateTime(2024, 1, 5, 10, 30, 0) }, kept.GetDimData().Select(kv => kv.Value));
    }
}
