/*
 * Supplies the summary view of the connections widget: a legend control and three preview
 * ConnectionsWidget instances whose view models get fixed counts. Each sample sets its values and
 * then calls SetSeriesPoints, so its Used and Free chart points match those values before the
 * widget is added to Widgets.
 */
using Quest.Toad.DashboardWPF;
using Quest.Toad.DashboardWPF.ViewModels;
using Quest.Toad.Dashboard;
using Quest.Toad.DB2.DashboardWidgets.ConnectionsWidget;
using System.Windows;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    /// <summary>
    /// Connection summary View Model
    /// </summary>
    public class ConnectionsSummaryWidgetVM : SummaryWidgetVM
    {
        public override FrameworkElement CreateSummaryLegend()
        {
            return new ConnectionsSummaryLegend();
        }

        public override void SetPreviewViewModel()
        {
            // The cast assumes ConnectionsWidget supplies a ConnectionsWidgetVM as its ViewModel.
            // With MaxConnections 200 and ConnectionUsage 35, this sample charts 35 used and 165
            // free.
            var widget1 = new ConnectionsWidget.ConnectionsWidget() {SummaryName = "DB11 (nbusr11)"};
            ConnectionsWidgetVM vm1 = (ConnectionsWidgetVM)widget1.ViewModel;
            vm1.MaxConnections = 200;
            vm1.Connecting = 10;
            vm1.Connected = 25;
            vm1.WaitingForRequest = 5;
            vm1.UOW = 1;
            vm1.StatusUnknown = 3;
            vm1.ConnectionUsage = 35;
            vm1.SetSeriesPoints();

            var widget2 = new ConnectionsWidget.ConnectionsWidget() {SummaryName = "DB12 (nbusr12)"};
            ConnectionsWidgetVM vm2 = (ConnectionsWidgetVM)widget2.ViewModel;
            vm2.MaxConnections = 200;
            vm2.Connecting = 70;
            vm2.Connected = 100;
            vm2.WaitingForRequest = 5;
            vm2.UOW = 1;
            vm2.StatusUnknown = 3;
            vm2.ConnectionUsage = 119;
            vm2.SetSeriesPoints();

            // This sample uses a larger limit: 350 maximum with 220 in use charts 130 free.
            var widget3 = new ConnectionsWidget.ConnectionsWidget() { SummaryName = "DB13 (nbusr13)" };
            ConnectionsWidgetVM vm3 = (ConnectionsWidgetVM)widget3.ViewModel;
            vm3.MaxConnections = 350;
            vm3.Connecting = 70;
            vm3.Connected = 210;
            vm3.WaitingForRequest = 5;
            vm3.UOW = 1;
            vm3.StatusUnknown = 3;
            vm3.ConnectionUsage = 220;
            vm3.SetSeriesPoints();

            Widgets.Add(widget1);
            Widgets.Add(widget2);
            Widgets.Add(widget3);

        }
    }
}
