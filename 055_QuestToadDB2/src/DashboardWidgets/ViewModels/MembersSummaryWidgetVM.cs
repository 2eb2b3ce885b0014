/*
 * Builds a members summary from three hard-coded member widgets and supplies its legend element.
 * For each widget, the code sets a display name, casts its view model to MembersWidgetVM, and sets
 * fixed CPU, memory, colour and online values on it; all three widgets are then added to Widgets.
 */
using Quest.Toad.DashboardWPF.ViewModels;
using Quest.Toad.DB2.DashboardWidgets.MembersWidget;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class MembersSummaryWidgetVM : SummaryWidgetVM
    {
        public override void SetPreviewViewModel()
        {
            var items = new MembersWidget.MembersWidget();
            items.SummaryName = "DB11 (nbusr123)";
            // The cast throws InvalidCastException if ViewModel is not a MembersWidgetVM; vm is
            // reassigned for each later widget.
            var vm = (MembersWidgetVM)items.ViewModel;

            vm.CPUUsagePercent = 90;
            vm.MemoryUsagePercent = 80;
            // ARGB hex string: alpha FF, then red, green and blue bytes.
            vm.ConnCategoryColor = "#FF1653F9";
            vm.WidgetIsOffline = false;

            var item2 = new MembersWidget.MembersWidget();
            item2.SummaryName = "Database 48 (admin)";
            vm = (MembersWidgetVM)item2.ViewModel;

            vm.CPUUsagePercent = 60;
            vm.MemoryUsagePercent = 20;
            vm.ConnCategoryColor = "#FF26D167";
            vm.WidgetIsOffline = false;

            var item3 = new MembersWidget.MembersWidget();
            item3.SummaryName = "Database 3 (usr1)";
            vm = (MembersWidgetVM)item3.ViewModel;

            vm.CPUUsagePercent = 20;
            vm.MemoryUsagePercent = 50;
            vm.ConnCategoryColor = "#FFE153F9";
            vm.WidgetIsOffline = false;

            // The order of these additions sets the order of the widgets in the list.
            this.Widgets.Add(items);
            this.Widgets.Add(item2);
            this.Widgets.Add(item3);
        }

        public override System.Windows.FrameworkElement CreateSummaryLegend()
        {
            // A new legend instance is created on every call.
            return new MembersWidget.MembersSumaryLegend();
        }
    }
}
