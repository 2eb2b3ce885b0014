// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows;
using Quest.Toad.Db;

namespace Quest.Toad.Dashboard
{
    /// <summary>A dashboard widget: its control, view model, settings and the connection it shows.</summary>
    public abstract class WidgetBase
    {
        protected IConnection m_connection;
        private WidgetSettingsBase settings;
        private WidgetVM viewModel;

        public WidgetSettingsBase Settings
        {
            get { return settings ?? (settings = CreateSettings()); }
        }

        public WidgetVM ViewModel
        {
            get { return viewModel ?? (viewModel = CreateViewModel()); }
        }

        public IConnection Connection
        {
            get { return m_connection; }
            set { m_connection = value; AssignConnectionToVM(); }
        }

        public abstract string Name { get; }

        public virtual string DashboardTitle { get { return Name; } }

        public virtual string Description { get { return string.Empty; } }

        /// <summary>The lowest server version the widget works with (none by default).</summary>
        public virtual DatabaseVersion MinimalSupportedVersion { get { return null; } }

        public abstract FrameworkElement GetWidgetControl();

        public abstract WidgetVM CreateViewModel();

        public virtual WidgetSettingsBase CreateSettings() { return new WidgetSettingsBase(); }

        public virtual void AssignConnectionToVM()
        {
            ViewModel.Connection = m_connection;
        }
    }
}
