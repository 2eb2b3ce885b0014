/*
 * Builds the design-time preview for a resource usage summary widget and supplies its legend
 * control. SetPreviewViewModel creates three resource usage widgets and gives each a summary name.
 * Through the widget's view model, cast to MembersWidgetVM, it sets CPU and memory percentages, a
 * category colour and the online flag. It then adds the three widgets to the inherited Widgets
 * collection in order. CreateSummaryLegend returns a new legend control on every call.
 */
using System.Windows;
using Quest.Toad.DB2.DashboardWidgets.ResourceUsageWidget;
using Quest.Toad.DashboardWPF.ViewModels;
using Quest.Toad.Dashboard;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class ResourceUsageSummaryWidgetVM : SummaryWidgetVM
    {
        public override void SetPreviewViewModel()
        {
            Quest.Toad.DB2.DashboardWidgets.ResourceUsageWidget.ResourceUsageWidget w1 = new DB2.DashboardWidgets.ResourceUsageWidget.ResourceUsageWidget();
            w1.SummaryName = "DB11 (nbusr123)";
            // The cast throws InvalidCastException if a ResourceUsageWidget exposes any other view
            // model type.
            MembersWidgetVM vm1 = (MembersWidgetVM)w1.ViewModel;
            vm1.CPUUsagePercent = 90;
            vm1.MemoryUsagePercent = 80;
            vm1.ConnCategoryColor = "#FF1653F9";
            vm1.WidgetIsOffline = false;

            Quest.Toad.DB2.DashboardWidgets.ResourceUsageWidget.ResourceUsageWidget w2 = new DB2.DashboardWidgets.ResourceUsageWidget.ResourceUsageWidget();
            w2.SummaryName = "Database 48 (admin)";
            MembersWidgetVM vm2 = (MembersWidgetVM)w2.ViewModel;
            vm2.CPUUsagePercent = 60;
            vm2.MemoryUsagePercent = 20;
            vm2.ConnCategoryColor = "#FF26D167";
            vm2.WidgetIsOffline = false;

            Quest.Toad.DB2.DashboardWidgets.ResourceUsageWidget.ResourceUsageWidget w3 = new DB2.DashboardWidgets.ResourceUsageWidget.ResourceUsageWidget();
            w3.SummaryName = "Database 3 (usr1)";
            MembersWidgetVM vm3 = (MembersWidgetVM)w3.ViewModel;
            vm3.CPUUsagePercent = 20;
            vm3.MemoryUsagePercent = 50;
            vm3.ConnCategoryColor = "#FFE153F9";
            vm3.WidgetIsOffline = false;

            // The casts assume ResourceUsageWidget implements IWidgetSingle; otherwise they throw
            // at runtime.
            Widgets.Add((IWidgetSingle)w1);
            Widgets.Add((IWidgetSingle)w2);
            Widgets.Add((IWidgetSingle)w3);
        }

        public override FrameworkElement CreateSummaryLegend()
        {
            return new ResourceUsageSumaryLegend();
        }
    }
}
