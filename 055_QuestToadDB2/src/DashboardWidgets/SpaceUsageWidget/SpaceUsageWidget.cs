/*
 * LUW-only dashboard widget that creates a SpaceUsageWidgetVM. Each GetWidgetControl call puts
 * ViewModel in a new WPF ContentControl, so what is drawn depends on how WPF presents that object.
 */
using Quest.Toad.Dashboard;
using Quest.Toad.Util;
using Quest.Toad.DB2.DashboardWidgets.InvalidObjectsWidget;
using Quest.Toad.DB2.DashboardWidgets.ViewModels;

namespace Quest.Toad.DB2.DashboardWidgets.SpaceUsageWidget
{
    /// <summary>Space Usage widget: shows its view model (SpaceUsageWidgetVM).</summary>
    public class SpaceUsageWidget : DB2DashboardWidgetBase
    {
        public SpaceUsageWidget()
        {
            this.DBType = DatabaseType.LUW;
        }

        public override string Name { get { return Global.GetString("Space Usage"); } }

        public override System.Windows.FrameworkElement GetWidgetControl()
        {
            return new System.Windows.Controls.ContentControl { Content = ViewModel };
        }

        public override WidgetVM CreateViewModel()
        {
            return new SpaceUsageWidgetVM();
        }
    }
}
