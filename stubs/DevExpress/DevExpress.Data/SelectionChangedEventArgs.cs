// Stand-in for DevExpress (not served): only the members the parts call.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    /// <summary>Tells which row's selection changed (Refresh and an invalid row: the whole selection).</summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, int.MinValue) { }

        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }

        public CollectionChangeAction Action { get; private set; }
        public int ControllerRow { get; private set; }
    }
}
