// Stand-in for DevExpress XtraSpreadsheet (not served): the base of the spreadsheet dialogs' view models (property-change notification).
using System.ComponentModel;

namespace DevExpress.XtraSpreadsheet.Forms
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
