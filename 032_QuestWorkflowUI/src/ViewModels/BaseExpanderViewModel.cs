/*
 * Base view model for an expander that holds an observable list of item view models. Each item's
 * RemoveRequested event is subscribed to, so an item can ask to be removed. After list changes,
 * notifications are raised for ItemList, ExpanderHeader and IsItemListEmpty. The base constructor
 * receives null, so no workflow element events are registered.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.Common;
using Quest.WorkflowUI.Controls;
using NotificationResultEventArgs = Quest.WorkflowInterface.NotificationResultEventArgs;

namespace Quest.WorkflowUI.ViewModels
{
    public class BaseExpanderViewModel : WorkflowElementViewModel
    {
        ObservableCollection<BaseExpanderItemViewModel> itemList;

        public BaseExpanderViewModel() : base(null)
        {
            ItemList = new ObservableCollection<BaseExpanderItemViewModel>();
            // Runs on the empty new list, so it only raises the three notifications.
            UpdateList();
        }

        bool isBodyVisible;
        public bool IsBodyVisible
        {
            get { return isBodyVisible; }
            set
            {
                isBodyVisible = value;
                NotifyPropertyChanged("IsBodyVisible");
            }
        }

        /// <summary>
        /// Computed from ItemList and never raised on its own, so any change to the list must be
        /// followed by NotifyPropertyChanged("IsItemListEmpty") for bindings to update.
        /// </summary>
        public bool IsItemListEmpty
        {
            get
            {
                return this.ItemList.Count == 0;
            }
        }

        public ObservableCollection<BaseExpanderItemViewModel> ItemList
        {
            get { return itemList; }
            // Replacing the list does not subscribe to its items; UpdateList must be called to
            // hook their RemoveRequested events.
            set { itemList = value;
                NotifyPropertyChanged("ItemList");
            }
        }

        public virtual string ExpanderHeader
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// Raises only the header and emptiness notifications and adds nothing itself. AddNewItem,
        /// in turn, raises neither of them.
        /// </summary>
        protected virtual void CreateNewItem()
        {
            this.NotifyPropertyChanged("ExpanderHeader");
            NotifyPropertyChanged("IsItemListEmpty");
        }
        protected virtual void AddNewItem(BaseExpanderItemViewModel item)
        {
            this.ItemList.Add(item);
            item.RemoveRequested += Item_RemoveRequested;
        }
        /// <summary>
        /// Unsubscribes before removing, so the item no longer reaches this view model.
        /// </summary>
        protected virtual void RemoveItem(BaseExpanderItemViewModel item)
        {
            item.RemoveRequested -= Item_RemoveRequested;
            this.ItemList.Remove(item);
            this.NotifyPropertyChanged("ItemList");
            this.NotifyPropertyChanged("ExpanderHeader");
            NotifyPropertyChanged("IsItemListEmpty");
        }
        /// <summary>
        /// Removing the handler before adding it leaves exactly one subscription per item, whether
        /// or not the item was already hooked. Removing a handler that is not attached does
        /// nothing.
        /// </summary>
        public virtual void UpdateList()
        {
            foreach( BaseExpanderItemViewModel item in this.ItemList)
            {
                item.RemoveRequested -= Item_RemoveRequested;
                item.RemoveRequested += Item_RemoveRequested;
            }
            this.NotifyPropertyChanged("ItemList");
            this.NotifyPropertyChanged("ExpanderHeader");
            NotifyPropertyChanged("IsItemListEmpty");
        }

        /// <summary>
        /// Senders that are not BaseExpanderItemViewModel are ignored.
        /// </summary>
        private void Item_RemoveRequested(object sender, EventArgs e)
        {
            BaseExpanderItemViewModel item = sender as BaseExpanderItemViewModel;
            if(item !=null)
            {
                RemoveItem(item);
            }
        }

    }
}
