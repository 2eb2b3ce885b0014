// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Dashboard;

namespace Quest.Toad.MonitorClientLib.ViewModels
{
    /// <summary>A monitor chart widget view model: the chart's points are read again on each refresh.</summary>
    public abstract class MonitorWidgetVM : WidgetVM
    {
        protected virtual void SetDataSource() { }

        protected override void RefreshDataWidgetSpecific()
        {
            SetDataSource();
        }
    }
}
