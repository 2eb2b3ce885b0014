/*
 * Saves the sales data set as an XML element and loads it into a new DataSetFact, checking its
 * name, column order and that Amount stays numeric.
 */
using System;
using System.IO;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Talsaro.IMDDB;
using Xunit;

public class DatasetXmlTests
{
    [Fact]
    public void DatasetSavedAsXml_LoadsBackWithItsColumns()
    {
        var s = new SalesStore();
        s.Dataset.Name = "sales";
        var doc = new System.Xml.XmlDocument();
        var xml = s.Dataset.GetXml(doc);
        var loaded = new DataSetFact();
        // The loaded set is given the original's data sheet as parent before Load is called.
        loaded.ParentDataSheet = s.Workbook.DataSheet;
        loaded.Load(xml);
        Assert.Equal("sales", loaded.Name);
        Assert.Equal(new[] { "Region", "Amount", "Day" }, loaded.FactColumnsConfigured.Select(c => c.FriendlyName));
        // Index 1 is Amount, the double column of the sample table.
        Assert.Equal(DataType.Numeric, loaded.FactColumnsConfigured[1].DataType);
    }
}
