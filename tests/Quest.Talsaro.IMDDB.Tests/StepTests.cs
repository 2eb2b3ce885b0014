using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Xunit;

public class FilterStepTests
{
    [Fact]
    public void FilterStep_DeletesRowsThatDoNotMatch()
    {
        var s = new SalesStore();
        var ds = s.Load("filtered", SalesStore.Sales(), dsf =>
        {
            var step = (FilterStep)dsf.AddNewDataSetStep(DataSetFactStepType.Filter);
            var region = dsf.SourceStep.FactColumnsSourceConfigured.First(c => c.FriendlyName == "Region");
            string key = region.FilterKeyName();
            step.obj_FilterClass.FilterValue[key] = new[] { "West" };
            step.obj_FilterClass.AggregationValue[key] = new List<string>();
            step.obj_FilterClass.ExpressionValue[key] = new ExpressionValue(new Dictionary<string, ExpressionType> { { "All", ExpressionType.Expression } });
        });
        var region2 = ds.FactColumnsConfigured.First(c => c.FriendlyName == "Region");
        var result = s.Imdb.GetFastDataTable(new MirandaList<FactColumn> { region2 }, ResultType.AllRows, string.Empty);
        Assert.Equal(new[] { "West" }, SalesStore.Rows(result).Select(r => (string)r[0]));
    }
}

public class TransformStepTests
{
    [Fact]
    public void TransformStep_DropsTheDeletedColumnAndKeepsTheRows()
    {
        var s = new SalesStore();
        var ds = s.Load("transformed", SalesStore.Sales(), dsf =>
        {
            var step = (TransformStep)dsf.AddNewDataSetStep(DataSetFactStepType.Transform);
            step.TransFormType = TransformType.ColumnTransformation;
            step.DeletedCols.Add(dsf.SourceStep.FactColumnsSourceConfigured.First(c => c.FriendlyName == "Day"));
        });
        Assert.Equal(new[] { "Amount", "Region" }, ds.FactColumnsConfigured.Select(c => c.FriendlyName).OrderBy(x => x));
        var amount = ds.FactColumnsConfigured.First(c => c.FriendlyName == "Amount");
        amount.Aggregate = AggregateType.None;
        var result = s.Imdb.GetFastDataTable(new MirandaList<FactColumn> { ds.FactColumnsConfigured.First(c => c.FriendlyName == "Region"), amount }, ResultType.AllRows, string.Empty);
        Assert.Equal(3, result.Rows.Count);
    }
}
