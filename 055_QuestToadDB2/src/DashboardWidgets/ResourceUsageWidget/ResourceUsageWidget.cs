/*
 * LUW-only dashboard widget. On each call, GetWidgetControl wraps ViewModel in a new WPF
 * ContentControl, so what appears depends on how WPF presents the view model object.
 */
using Quest.Toad.Dashboard;
using Quest.Toad.Util;
using Quest.Toad.DB2.DashboardWidgets.InvalidObjectsWidget;
using Quest.Toad.DB2.DashboardWidgets.ViewModels;

namespace Quest.Toad.DB2.DashboardWidgets.ResourceUsageWidget
{
    /// <summary>Resource Usage widget: shows its view model (MembersWidgetVM).</summary>
    public class ResourceUsageWidget : DB2DashboardWidgetBase
    {
        public ResourceUsageWidget()
        {
            this.DBType = DatabaseType.LUW;
        }

        /// <summary>
        /// Name is looked up through Global.GetString every time it is read.
        /// </summary>
        public override string Name { get { return Global.GetString("Resource Usage"); } }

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
