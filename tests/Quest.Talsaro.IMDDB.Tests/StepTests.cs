/*
 * Each step test loads the shared sales rows into a new dataset through SalesStore.Load. Inside
 * the callback it adds one step to the dataset before loading. It then reads columns of the loaded
 * dataset back through the in-memory database to check that step's effect: a filter, a column
 * transformation, a merge join or a validation rule. The last class drives TaskRunEngine with stub
 * tasks pushed straight into its private queue. It checks which tasks still run after a step logs
 * an error.
 */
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
            // AddNewDataSetStep returns the base step type, so the cast depends on the Filter step
            // type yielding a FilterStep.
            var step = (FilterStep)dsf.AddNewDataSetStep(DataSetFactStepType.Filter);
            var region = dsf.SourceStep.FactColumnsSourceConfigured.First(c => c.FriendlyName == "Region");
            // All three dictionaries of the filter class below are keyed by this same filter key
            // name, so they describe one column together.
            string key = region.FilterKeyName();
            // Only the value West is kept for Region.
            step.obj_FilterClass.FilterValue[key] = new[] { "West" };
            step.obj_FilterClass.AggregationValue[key] = new List<string>();
            step.obj_FilterClass.ExpressionValue[key] = new ExpressionValue(new Dictionary<string, ExpressionType> { { "All", ExpressionType.Expression } });
        });
        // The column is taken from the loaded dataset's configured columns, which is what the
        // query is run against, not from the source step used while configuring.
        var region2 = ds.FactColumnsConfigured.First(c => c.FriendlyName == "Region");
        var result = s.Imdb.GetFastDataTable(new MirandaList<FactColumn> { region2 }, ResultType.AllRows, string.Empty);
        // With the filter applied only West remains, even though the sales rows hold East as well.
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
            // A column transformation, with Day in DeletedCols, removes that column from the
            // dataset's configured columns.
            step.TransFormType = TransformType.ColumnTransformation;
            step.DeletedCols.Add(dsf.SourceStep.FactColumnsSourceConfigured.First(c => c.FriendlyName == "Day"));
        });
        // The names are sorted so the check does not depend on the order in which the columns are
        // configured.
        Assert.Equal(new[] { "Amount", "Region" }, ds.FactColumnsConfigured.Select(c => c.FriendlyName).OrderBy(x => x));
        var amount = ds.FactColumnsConfigured.First(c => c.FriendlyName == "Amount");
        // With no aggregation on Amount, each sales row stays a row of its own, so Region and
        // Amount give one row per sales row, three in all.
        amount.Aggregate = AggregateType.None;
        var result = s.Imdb.GetFastDataTable(new MirandaList<FactColumn> { ds.FactColumnsConfigured.First(c => c.FriendlyName == "Region"), amount }, ResultType.AllRows, string.Empty);
        Assert.Equal(3, result.Rows.Count);
    }
}

public class MergeJoinStepTests
{
    [Fact]
    public void MergeJoinStep_AddsTheOtherDatasetsColumnByTheKey()
    {
        var s = new SalesStore();
        // A second dataset that maps each area to a manager, used as the secondary side of the
        // join.
        var managers = new Quest.FastData.FastTable("managers");
        managers.Columns.Add("Area", typeof(string));
        managers.Columns.Add("Manager", typeof(string));
        managers.AddRowAccepted(new object[] { "East", "Ann" });
        managers.AddRowAccepted(new object[] { "West", "Bob" });
        // The managers dataset is loaded first so the join step below can refer to its Name and
        // FriendlyName.
        var other = s.Load("managers", managers);
        var ds = s.Load("joined", SalesStore.Sales(), dsf =>
        {
            var step = (MergeStep)dsf.AddNewDataSetStep(DataSetFactStepType.MergeJoin);
            var mine = dsf.SourceStep.FactColumnsSourceConfigured;
            step.PrimaryDatasetFact = dsf.Name;
            step.SecondaryDatasetFact = other.Name;
            step.SecondaryDatasetName = other.FriendlyName;
            step.SelectedJoinOperation = JoinType.InnerJoin;
            // The join key pairs this dataset's Region with the other dataset's Area.
            step.JoinKeyColumnList.Add(new KeyValuePair<FactColumn, FactColumn>(mine.First(c => c.FriendlyName == "Region"), other.FactColumnsConfigured.First(c => c.FriendlyName == "Area")));
            // The merge list names the other dataset's Manager column, paired with Region, as the
            // column to bring into the joined dataset.
            step.MergeColumnList.Add(new KeyValuePair<FactColumn, FactColumn>(mine.First(c => c.FriendlyName == "Region"), other.FactColumnsConfigured.First(c => c.FriendlyName == "Manager")));
        });
        var columns = new MirandaList<FactColumn> { ds.FactColumnsConfigured.First(c => c.FriendlyName == "Region"), ds.FactColumnsConfigured.First(c => c.FriendlyName == "Manager") };
        var result = s.Imdb.GetFastDataTable(columns, ResultType.AllRows, string.Empty);
        // Distinct and ordered because East occurs in more than one sales row. Every region must
        // carry the manager of the matching area.
        Assert.Equal(new[] { "East Ann", "West Bob" }, SalesStore.Rows(result).Select(r => r[0] + " " + r[1]).Distinct().OrderBy(x => x));
    }
}

public class ValidateStepTests
{
    [Fact]
    public void ValidateStep_ColumnRuleLeavesOutTheMatchingRows()
    {
        var s = new SalesStore();
        var ds = s.Load("validated", SalesStore.Sales(), dsf =>
        {
            var step = (ValidateStep)dsf.AddNewDataSetStep(DataSetFactStepType.Validate);
            // The rule works on column values rather than on the dataset as a whole.
            step.LevelOperation = Validatelevel.ColumnValidation;
            // Rows whose Region starts with W are collected by the rule. The assertion below
            // expects those rows to be gone from the dataset, leaving only East.
            step.ColumnValidationRule.ValidateRuleList.Add(new ValueRule
            {
                SourceColumnExpression = "[Region]", Operator = "starts with", SourceValue = "W", SourceExprType = DataType.String,
                validateAction = ValueRule.ValidateAction.CollectRow
            });
        });
        var region = ds.FactColumnsConfigured.First(c => c.FriendlyName == "Region");
        var result = s.Imdb.GetFastDataTable(new MirandaList<FactColumn> { region }, ResultType.AllRows, string.Empty);
        // Distinct because East occurs in more than one sales row.
        Assert.Equal(new[] { "East" }, SalesStore.Rows(result).Select(r => (string)r[0]).Distinct());
    }
}

public class TaskRunEngineTests
{
    /// <summary>
    /// A step that only records that it ran. When Fail is set, it reports failure by logging an
    /// error through logIt rather than by throwing.
    /// </summary>
    private class TestStep : Quest.Analytics.Application.DataStepTask
    {
        public bool Fail;
        public bool Ran;
        public override void runTask()
        {
            Ran = true;
            if (Fail)
                logIt(DataStepLogType.Error, "TST", "step failed");
        }
    }

    /// <summary>
    /// A data source task, which the engine treats differently from a plain step after a failure.
    /// </summary>
    private class TestSource : Quest.Analytics.Application.DataSourceTask
    {
        public bool Ran;
        public override void runTask() { Ran = true; }
    }

    [Fact]
    public void TaskRunEngine_AfterAFailedStepRunsTheNextDataSourceAndTheStepsAfterIt()
    {
        var s = new SalesStore();
        var engine = new Quest.Analytics.Application.TaskRunEngine { CurrentWorkbook = s.Workbook };
        var failing = new TestStep { Fail = true };
        var skipped = new TestStep();
        var source = new TestSource();
        var after = new TestStep();
        // The engine's private _tasks queue is reached through reflection so stub tasks can be
        // queued without real datasets. The queue order is: a failing step, a step, a data source,
        // then a step.
        var queue = (Queue<Quest.Analytics.Application.DataStepTask>)typeof(Quest.Analytics.Application.TaskRunEngine)
            .GetField("_tasks", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(engine);
        foreach (var task in new Quest.Analytics.Application.DataStepTask[] { failing, skipped, source, after })
        {
            // Every task is given the store's dataset before it is queued.
            task.DatasetFact = s.Dataset;
            queue.Enqueue(task);
        }

        engine.RunAll();
        // RunAll returns before the tasks finish, so allTaskDone is polled for up to 100 × 100 ms
        // = 10 s.
        for (int i = 0; i < 100 && !engine.allTaskDone; i++) System.Threading.Thread.Sleep(100);

        // The step right after the failure is skipped, but the next data source and the step after
        // it still run.
        Assert.False(skipped.Ran);
        Assert.True(source.Ran);
        Assert.True(after.Ran);
    }
}
