using System.Windows.Input;
using Quest.Toad.Dashboard;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.DashboardWidgets
{
    /// <summary>A widget view model showing a node's data: the node is read on refresh and the data handed to OnAfterTrlUpdated.</summary>
    public abstract class TrlWidgetVM : WidgetVM
    {
        protected ITrl trl;

        public ITrl Trl
        {
            get { return trl; }
            set { trl = value; NotifyPropertyChanged("Trl"); }
        }

        /// <summary>Goes back to the previous node (none by default).</summary>
        public virtual ICommand GoBackCommand { get { return null; } }

        protected virtual ITrl GetContextTrl() { return trl; }

        protected virtual object GetDataObject(ITrl trl)
        {
            BaseTrl baseTrl = trl as BaseTrl;
            return baseTrl == null ? null : baseTrl.Data;
        }

        protected virtual void OnAfterTrlUpdated(object data) { }

        /// <summary>Handler for the node's Updated event: hands the node's new data to OnAfterTrlUpdated.</summary>
        protected void InternalTrlUpdated(object sender, System.EventArgs e)
        {
            ITrl updated = sender as ITrl ?? trl;
            if (updated != null)
                OnAfterTrlUpdated(GetDataObject(updated));
        }

        protected override void RefreshDataWidgetSpecific()
        {
            ITrl context = GetContextTrl();
            if (context != null)
                OnAfterTrlUpdated(GetDataObject(context));
        }
    }
}
