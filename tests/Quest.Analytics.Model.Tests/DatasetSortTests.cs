/*
 * Checks the order in which DatasetSort puts datasets to refresh, when report depends on orders
 * and orders depends on customers.
 */
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Xunit;

public class DatasetSortTests
{
    [Fact]
    public void DatasetsRefreshAfterTheOnesTheyDependOn()
    {
        var orders = new DataSetFact { Name = "orders" };
        var customers = new DataSetFact { Name = "customers" };
        var report = new DataSetFact { Name = "report" };
        // AddToDependentDataSets records the named dataset as one that this dataset depends on.
        report.AddToDependentDataSets("orders");
        orders.AddToDependentDataSets("customers");
        var sort = new DatasetSort { AllDataSets = new List<DataSetFact> { report, orders, customers } };

        var sequence = sort.GetSequenceForRefresh(new List<string> { "report", "orders", "customers" }, false);

        // Each dataset comes after the one it depends on, whatever order the names were listed in.
        Assert.Equal(new[] { "customers", "orders", "report" }, sequence.Select(d => d.Name));
    }

    [Fact]
    public void AStaleDatasetBehindARefreshedOneIsRefreshedToo()
    {
        var orders = new DataSetFact { Name = "orders", RefreshStatus = RefreshStatus.RefreshedSuccessfully };
        var customers = new DataSetFact { Name = "customers" };
        var report = new DataSetFact { Name = "report" };
        report.AddToDependentDataSets("orders");
        orders.AddToDependentDataSets("customers");
        var sort = new DatasetSort { AllDataSets = new List<DataSetFact> { report, orders, customers } };

        // Only report is asked for, yet customers comes first because it is stale behind orders;
        // orders itself is left out because it has already refreshed successfully.
        var sequence = sort.GetSequenceForRefresh(new List<string> { "report" }, false);

        Assert.Equal(new[] { "customers", "report" }, sequence.Select(d => d.Name));
    }
}
