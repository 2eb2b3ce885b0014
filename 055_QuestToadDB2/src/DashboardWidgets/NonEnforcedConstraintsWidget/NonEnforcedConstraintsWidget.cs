/*
 * LUW-only dashboard widget that creates a NonEnforcedConstraintsWidgetVM. Each GetWidgetControl
 * call places ViewModel in a new WPF ContentControl, so what appears depends on how WPF presents
 * that object.
 */
using Quest.Toad.Dashboard;
using Quest.Toad.Util;
using Quest.Toad.DB2.DashboardWidgets.InvalidObjectsWidget;
using Quest.Toad.DB2.DashboardWidgets.ViewModels;

namespace Quest.Toad.DB2.DashboardWidgets.NonEnforcedConstraintsWidget
{
    /// <summary>Non-enforced Constraints widget: shows its view model (NonEnforcedConstraintsWidgetVM).</summary>
    public class NonEnforcedConstraintsWidget : DB2DashboardWidgetBase
    {
        public NonEnforcedConstraintsWidget()
        {
            this.DBType = DatabaseType.LUW;
        }

        public override string Name { get { return Global.GetString("Non-enforced Constraints"); } }

        public override System.Windows.FrameworkElement GetWidgetControl()
        {
            return new System.Windows.Controls.ContentControl { Content = ViewModel };
        }

        public override WidgetVM CreateViewModel()
        {
            return new NonEnforcedConstraintsWidgetVM();
        }
    }
}
