namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    /// <summary>View model of a pureScale member / resource usage widget: CPU and memory use of the connection's server.</summary>
    public class MembersWidgetVM : TrlWidgetVM
    {
        private double cpuUsagePercent;
        private double memoryUsagePercent;
        private string connCategoryColor;
        private bool widgetIsOffline;

        public double CPUUsagePercent
        {
            get { return cpuUsagePercent; }
            set { cpuUsagePercent = value; NotifyPropertyChanged("CPUUsagePercent"); }
        }

        public double MemoryUsagePercent
        {
            get { return memoryUsagePercent; }
            set { memoryUsagePercent = value; NotifyPropertyChanged("MemoryUsagePercent"); }
        }

        /// <summary>Colour of the connection's category ("#AARRGGBB").</summary>
        public string ConnCategoryColor
        {
            get { return connCategoryColor; }
            set { connCategoryColor = value; NotifyPropertyChanged("ConnCategoryColor"); }
        }

        public bool WidgetIsOffline
        {
            get { return widgetIsOffline; }
            set { widgetIsOffline = value; NotifyPropertyChanged("WidgetIsOffline"); }
        }
    }
}
