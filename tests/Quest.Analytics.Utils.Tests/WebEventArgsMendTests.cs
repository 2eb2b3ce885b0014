/*
 * Checks that a BindDatasetToView event carries the lower-case command binddatasettoview, both in
 * its Command property and in its JSON.
 */
using Quest.Analytics.Utils.Observers;
using Xunit;

public class WebEventArgsMendTests
{
    [Fact]
    public void BindDatasetToViewSendsItsOwnCommand()
    {
        var e = new WebEventArgs("view1", WebEventType.BindDatasetToView);
        Assert.Equal("binddatasettoview", e.Command);
        Assert.Contains("\"Command\":\"binddatasettoview\"", e.GetJSON());
    }
}
