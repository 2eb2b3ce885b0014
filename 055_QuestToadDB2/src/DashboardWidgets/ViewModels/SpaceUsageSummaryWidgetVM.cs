/*
 * Defines a summary dashboard widget for space usage across databases. It supplies its own legend
 * and, for previews, three sample SpaceUsageWidget entries with fixed figures. It also carries a
 * settable ResourceDictionary for the resource-service interface.
 */
using System.Windows;
using Quest.Toad.Dashboard;
using Quest.Toad.DashboardWPF.ViewModels;
using Quest.Toad.Db;
using Quest.Toad.DB2.SpaceManager;
using Quest.Toad.DB2.DashboardWidgets.SpaceUsageWidget;
using DevExpress.Xpf.Charts;


namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class SpaceUsageSummaryWidgetVM : SummaryWidgetVM, DashboardWPF.IResourceService
    {
        public override FrameworkElement CreateSummaryLegend()
        {
            // A new legend control is created on each call.
            FrameworkElement retVal = new SpaceUsageSummaryLegend();
            return retVal; ;
        }

        /// <summary>
        /// populate some dummy data in case we have nothing to return
        /// </summary>
        public override void SetPreviewViewModel()
        {
            // Each sample widget goes through the same steps: set a label, fill its view model's
            // figures, rebuild the chart points from them, then add it to Widgets. In each sample
            // the four parts add up to TsTotal: 20 + 40 + 10 + 30 = 100 here, and 10 + 20 + 0 + 70
            // and 5 + 45 + 10 + 40 in the other two.
            SpaceUsageWidget.SpaceUsageWidget testVM1 = new SpaceUsageWidget.SpaceUsageWidget();
            testVM1.SummaryName = "DB11 (nbusr11)";
            // This relies on the widget's ViewModel being a SpaceUsageWidgetVM. Any other type
            // gives null, and the next assignment throws.
            SpaceUsageWidgetVM viewModel1 = testVM1.ViewModel as SpaceUsageWidgetVM;
            viewModel1.TsTotal = 100;
            viewModel1.Tsfree = 20;
            viewModel1.TsFreeSMS = 30;
            viewModel1.TsReserved = 10;
            viewModel1.TsUsed = 40;
            // Clearing first leaves exactly four points, in the order Free, Used, Reserved, SMS
            // Free, whatever points the widget started with.
            viewModel1.Points.Clear();
            viewModel1.Points.Add(new SeriesPoint("Free", viewModel1.Tsfree));
            viewModel1.Points.Add(new SeriesPoint("Used", viewModel1.TsUsed));
            viewModel1.Points.Add(new SeriesPoint("Reserved", viewModel1.TsReserved));
            viewModel1.Points.Add(new SeriesPoint("SMS Free", viewModel1.TsFreeSMS));
            Widgets.Add(testVM1);

            SpaceUsageWidget.SpaceUsageWidget testVM2 = new SpaceUsageWidget.SpaceUsageWidget();
            testVM2.SummaryName = "DB12 (nbusr12)";
            SpaceUsageWidgetVM viewModel2 = testVM2.ViewModel as SpaceUsageWidgetVM;
            viewModel2.TsTotal = 100;
            viewModel2.Tsfree = 10;
            viewModel2.TsFreeSMS = 70;
            // A zero part still gets its point, so the chart keeps all four entries.
            viewModel2.TsReserved = 0;
            viewModel2.TsUsed = 20;
            viewModel2.Points.Clear();
            viewModel2.Points.Add(new SeriesPoint("Free", viewModel2.Tsfree));
            viewModel2.Points.Add(new SeriesPoint("Used", viewModel2.TsUsed));
            viewModel2.Points.Add(new SeriesPoint("Reserved", viewModel2.TsReserved));
            viewModel2.Points.Add(new SeriesPoint("SMS Free", viewModel2.TsFreeSMS));
            Widgets.Add(testVM2); ;

            SpaceUsageWidget.SpaceUsageWidget testVM3 = new SpaceUsageWidget.SpaceUsageWidget();
            testVM3.SummaryName = "DB13 (nbusr13)";
            SpaceUsageWidgetVM viewModel3 = testVM3.ViewModel as SpaceUsageWidgetVM;
            viewModel3.TsTotal = 100;
            viewModel3.Tsfree = 5;
            viewModel3.TsFreeSMS = 40;
            viewModel3.TsReserved = 10;
            viewModel3.TsUsed = 45;
            viewModel3.Points.Clear();
            viewModel3.Points.Add(new SeriesPoint("Free", viewModel3.Tsfree));
            viewModel3.Points.Add(new SeriesPoint("Used", viewModel3.TsUsed));
            viewModel3.Points.Add(new SeriesPoint("Reserved", viewModel3.TsReserved));
            viewModel3.Points.Add(new SeriesPoint("SMS Free", viewModel3.TsFreeSMS));
            Widgets.Add(testVM3);
        }

        /// <summary>
        /// This property belongs to the resource-service interface; nothing in this class sets or
        /// reads it.
        /// </summary>
        public System.Windows.ResourceDictionary Resources { get; set; }
    }
}
