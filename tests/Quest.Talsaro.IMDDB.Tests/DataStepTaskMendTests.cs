/*
 * Checks that hasErrorCode finds an error logged by logIt through its code, and not through its
 * message text.
 */
using Quest.Analytics.Application;
using Quest.Analytics.Model.Enums;
using Xunit;

public class DataStepTaskMendTests
{
    [Fact]
    public void AnErrorLoggedWithACode_IsFoundByThatCode()
    {
        var task = new DataStepTask();

        task.logIt(DataStepLogType.Error, "MRG", "Merge step failed");

        Assert.True(task.hasErrorCode("MRG"));
        Assert.False(task.hasErrorCode("Merge step failed"));
    }
}
