/*
 * Three xUnit tests on model objects: a bar chart swapping one fact column for another, and two
 * save-and-reload round trips through XmlElement. The chart needs a database, which NullDb
 * provides as a transparent remoting proxy over IIMDBInterface. The round-trip tests set one
 * value, write the object with GetXml, read it into a fresh instance with Load and compare that
 * value.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Xunit;

public class ModelRoundTripMendTests
{
    [Fact]
    public void ReplacingDimensionWithNumeric_LeavesCallersColumnUntouched()
    {
        // Seeding the paper list lets the chart be built without an installed printer.
        if (WebPrintHelper.paperSizes.Count == 0)
            WebPrintHelper.paperSizes.Add(new PaperSize("Workspace", 600, 600));
        // The proxy is cast to the interface, so every call the Workbook or chart makes on its
        // database goes through NullDb.Invoke.
        var db = (IIMDBInterface)new NullDb().GetTransparentProxy();
        var chart = new BarChart(new Workbook(db), ChartType.BarChart);
        var oldFc = new FactColumn { DataType = DataType.Dimension };
        var newFc = new FactColumn { DataType = DataType.Numeric };

        // The old column is a dimension and the new one numeric; the assertion checks that the
        // swap does not mark the numeric column to be treated as a dimension.
        chart.ReplaceReference(oldFc, newFc, true, false);

        Assert.False(newFc.IsTreatAsDim);
    }

    [Fact]
    public void ContainerTop_SurvivesGetXmlAndLoad()
    {
        var saved = new ContainerProperty { Top = 40 };
        XmlElement xml = saved.GetXml(new XmlDocument());

        var loaded = new ContainerProperty();
        loaded.Load(xml);

        Assert.Equal(40, loaded.Top);
        Assert.False(saved.Compare(loaded));
    }

    [Fact]
    public void NamedFilterExpressionValues_SurviveGetXmlAndLoad()
    {
        var saved = new NamedFilter { FilterName = "Big", FilterClass = new Filter() };
        var exp = new ExpressionValue();
        exp.ExpressionList.Add("[Sales] > 100", ExpressionType.Expression);
        saved.FilterClass.ExpressionValue.Add("Sales", exp);
        var doc = new XmlDocument();
        // NamedFilter.Load is given the enclosing NamedFilters element, so the element GetXml
        // returns is appended under a root of that name first.
        XmlElement root = doc.CreateElement("NamedFilters");
        root.AppendChild(saved.GetXml(doc));

        var loaded = new NamedFilter();
        loaded.Load(root);

        // The loaded type is found under the Sales entry of ExpressionValue, keyed by the
        // expression text itself.
        Assert.Equal(ExpressionType.Expression, loaded.FilterClass.ExpressionValue["Sales"].ExpressionList["[Sales] > 100"]);
    }

    // A database stand-in that answers every call with its return type's default.
    private class NullDb : RealProxy
    {
        public NullDb() : base(typeof(IIMDBInterface)) { }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Type ret = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            // typeof(void) reports IsValueType as true, hence its own check; value types get a
            // boxed default (0, false, an empty struct), and reference types and void get null.
            object value = ret.IsValueType && ret != typeof(void) ? Activator.CreateInstance(ret) : null;
            // No out arguments are returned (null, count 0), so the value travels back as the
            // method's result.
            return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }
    }
}
