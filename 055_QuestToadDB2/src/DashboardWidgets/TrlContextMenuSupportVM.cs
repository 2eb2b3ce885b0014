using System.ComponentModel;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.DashboardWidgets
{
    /// <summary>A row of a widget list whose node offers the node's context menu.</summary>
    public class TrlContextMenuSupportVM : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public TrlContextMenuSupportVM() { }

        /// <summary>A row for the object, named by it.</summary>
        public TrlContextMenuSupportVM(ITrl trl)
        {
            Trl = trl;
            Name = trl == null ? null : trl.Name;
        }

        public ITrl Trl { get; set; }

        /// <summary>The name shown for the row.</summary>
        public string Name { get; set; }

        /// <summary>The image of the row's object type.</summary>
        public int ImageIndex { get; set; }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
