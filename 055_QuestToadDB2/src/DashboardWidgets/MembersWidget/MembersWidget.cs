/*
 * LUW-only dashboard widget that creates a MembersWidgetVM. Each GetWidgetControl call wraps
 * ViewModel in a new WPF ContentControl, so what is drawn depends on how WPF presents that view
 * model.
 */
using Quest.Toad.Dashboard;
using Quest.Toad.Util;
using Quest.Toad.DB2.DashboardWidgets.InvalidObjectsWidget;
using Quest.Toad.DB2.DashboardWidgets.ViewModels;

namespace Quest.Toad.DB2.DashboardWidgets.MembersWidget
{
    /// <summary>pureScale Members widget: shows its view model (MembersWidgetVM).</summary>
    public class MembersWidget : DB2DashboardWidgetBase
    {
        public MembersWidget()
        {
            this.DBType = DatabaseType.LUW;
        }

        public override string Name { get { return Global.GetString("pureScale Members"); } }

        public override System.Windows.FrameworkElement GetWidgetControl()
        {
            return new System.Windows.Controls.ContentControl { Content = ViewModel };
        }

        public override WidgetVM CreateViewModel()
        {
            return new MembersWidgetVM();
        }
    }
}
