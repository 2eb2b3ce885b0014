/*
 * Dashboard widget that creates a ConnectionsWidgetVM as its view model. It shows the ViewModel
 * property inside a WPF ContentControl, so what appears depends on how WPF presents that object.
 */
using Quest.Toad.Dashboard;
using Quest.Toad.Util;
using Quest.Toad.DB2.DashboardWidgets.InvalidObjectsWidget;
using Quest.Toad.DB2.DashboardWidgets.ViewModels;

namespace Quest.Toad.DB2.DashboardWidgets.ConnectionsWidget
{
    /// <summary>Connections widget: shows its view model (ConnectionsWidgetVM).</summary>
    public class ConnectionsWidget : DB2DashboardWidgetBase
    {
        public ConnectionsWidget()
        {
            // Unlike the LUW-only widgets, Both leaves this widget unrestricted by database type.
            this.DBType = DatabaseType.Both;
        }

        public override string Name { get { return Global.GetString("Connections"); } }

        public override System.Windows.FrameworkElement GetWidgetControl()
        {
            return new System.Windows.Controls.ContentControl { Content = ViewModel };
        }

        public override WidgetVM CreateViewModel()
        {
            return new ConnectionsWidgetVM();
        }
    }
}
