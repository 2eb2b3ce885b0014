/*
 * Saves a 1000 by 700 dashboard with a 50-high footer and reloads it; the body height is 700 less
 * the header height, the footer height and a constant 9.
 */
using System.Xml;
using Quest.Analytics.Model;
using Xunit;

public class DashboardPropertiesTests
{
    [Fact]
    public void Reload_FitsTheBodyBetweenHeaderAndSavedFooter()
    {
        var saved = new DashboardProperties(1000, 700, "Fixed", "Basic", "Classic", null, false, "Workspace");
        saved.Footer.Height = 50;
        XmlElement xml = saved.GetXml(new XmlDocument());

        var loaded = new DashboardProperties();
        loaded.Load(xml);

        Assert.Equal(50, loaded.Footer.Height);
        Assert.Equal(700 - loaded.Header.Height - 50 - 9, loaded.Body.Height);
    }
}
