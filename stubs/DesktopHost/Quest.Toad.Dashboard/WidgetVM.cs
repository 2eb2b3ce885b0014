// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.ComponentModel;
using Quest.Toad.Db;

namespace Quest.Toad.Dashboard
{
    /// <summary>Base of a dashboard widget's view model: its connection, property change notice and refresh.</summary>
    public abstract partial class WidgetVM : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public IConnection Connection { get; set; }

        /// <summary>Order of the widget on the dashboard.</summary>
        public double OrderValue { get; set; }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Reloads the widget's data.</summary>
        public void RefreshData()
        {
            RefreshDataWidgetSpecific();
        }

        protected virtual void RefreshDataWidgetSpecific() { }

        /// <summary>Fills the widget with sample data for the widget gallery.</summary>
        public virtual void SetPreviewViewModel() { }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }
    }
}
