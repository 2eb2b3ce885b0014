// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows;

namespace Quest.Toad.DashboardWPF.ViewModels
{
    /// <summary>A summary widget view model: a figure with a legend.</summary>
    public abstract class SummaryWidgetVM : Quest.Toad.Dashboard.WidgetVM
    {
        public virtual FrameworkElement CreateSummaryLegend() { return null; }

        /// <summary>The small widgets the summary shows side by side.</summary>
        public System.Collections.ObjectModel.ObservableCollection<object> Widgets { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
    }
}
