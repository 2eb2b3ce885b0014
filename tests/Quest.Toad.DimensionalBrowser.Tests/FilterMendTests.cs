using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.FastData;
using Quest.Toad.DimensionalBrowser;
using Xunit;

/// <summary>
/// The viewer's filters: removing a field from a column filter, and adding a filter while another is closed.
/// The second needs an X display (DISPLAY).
/// </summary>
public class FilterMendTests
{
    [Fact]
    public void RemovingAFieldKeepsAComparisonWithAFunctionWithoutArguments()
    {
        var sold = new BinaryOperator(new OperandProperty("sold"), new FunctionOperator(FunctionOperatorType.Today, new CriteriaOperator[0]), BinaryOperatorType.Less);
        var criteria = new GroupOperator(GroupOperatorType.And, sold, new BinaryOperator("region", "East"));
        var helper = typeof(ToadDimensionalBrowser).GetNestedType("CriteriaHelper", BindingFlags.NonPublic);
        var result = (CriteriaOperator)helper.GetMethod("RemoveCriteriaByFieldName").Invoke(null, new object[] { "region", criteria });
        Assert.Equal(sold.ToString(), Assert.IsType<GroupOperator>(result).Operands.Single().ToString());
    }

    [Fact]
    public void FilterAddedWhileAnotherIsClosedDoesNotHang()
    {
        var main = new DesktopStart.MainWindow(new DesktopStart.PluginLoader());
        ToadDimensionalBrowser viewer = null;
        try
        {
            Quest.Toad.Util.Global.MainForm = main;
            main.Show();
            ViewerWindowTests.Pump(300);
            var dt = new System.Data.DataTable("sent");
            dt.Columns.Add("region", typeof(string));
            dt.Columns.Add("product", typeof(string));
            dt.Rows.Add("East", "Apple");
            dt.Rows.Add("West", "Pear");
            DimEngine.StartLoad(new FastTable(dt));
            viewer = ViewerWindowTests.Wait(() => Application.OpenForms.OfType<ToadDimensionalBrowser>().LastOrDefault());
            var tree = (TreeList)ViewerWindowTests.Field(viewer, "toadTreeList1");
            Func<string, TreeListNode> column = name => tree.Nodes.Cast<TreeListNode>().First(n => Convert.ToString(n.GetValue(0)) == "Columns")
                .Nodes.Cast<TreeListNode>().FirstOrDefault(n => string.Equals(Convert.ToString(n.GetValue(0)), name, StringComparison.OrdinalIgnoreCase));
            ViewerWindowTests.Wait(() => column("product"));
            var filters = (IList)ViewerWindowTests.Field(viewer, "_filters");

            tree.FocusedNode = column("region");
            ViewerWindowTests.Call(viewer, "barButtonItem1_ItemClick", null, null);
            object region = ViewerWindowTests.Wait(() => filters.Cast<object>().FirstOrDefault());

            // A filter on product is added on its worker thread while the UI thread, busy for a moment, then closes
            // the region filter, which takes the viewer's lock. TryEnter stands for that lock, so a worker holding it
            // while it waits for the UI thread fails the test instead of hanging it.
            tree.FocusedNode = column("product");
            ViewerWindowTests.Call(viewer, "barButtonItem1_ItemClick", null, null);
            Thread.Sleep(1000);
            object lockObj = ViewerWindowTests.Field(viewer, "_lockObj");
            bool locked = Monitor.TryEnter(lockObj, 5000);
            try
            {
                Assert.True(locked, "the filter worker holds the viewer's lock while it waits for the UI thread");
                ViewerWindowTests.Call(viewer, "DoFilterClose", region, true);
            }
            finally
            {
                if (locked) Monitor.Exit(lockObj);
            }

            ViewerWindowTests.Wait(() => filters.Count == 1 && filters[0] != region ? filters : null);
            Assert.Equal("product", ((Quest.Analytics.Model.FactColumn)ViewerWindowTests.Field(filters[0], "Column")).Name, true);
        }
        finally
        {
            ViewerWindowTests.Pump(500);
            if (viewer != null) viewer.CloseForce();
            main.Dispose();
            ViewerWindowTests.Pump(200);
        }
    }
}
