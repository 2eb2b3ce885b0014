/*
 * Saves an axis that has only a title to XML, loads it into a new axis, and checks that the unset
 * dual axis stays null.
 */
using System.Xml;
using Quest.Analytics.Model;
using Xunit;

public class ChartAxisTests
{
    [Fact]
    public void AxisWithoutDual_ReloadsWithoutDual()
    {
        var doc = new XmlDocument();
        var saved = new ChartAxis { TITLE = "Sales" };

        var loaded = new ChartAxis();
        loaded.Load(saved.GetXml(doc));

        Assert.Equal("Sales", loaded.TITLE);
        Assert.Null(loaded.DUAL_AXIS);
    }
}
