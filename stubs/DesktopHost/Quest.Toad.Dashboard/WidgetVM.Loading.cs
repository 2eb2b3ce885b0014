// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Dashboard
{
    public abstract partial class WidgetVM
    {
        /// <summary>Set once the view model is disposed.</summary>
        protected bool disposedValue;

        /// <summary>Whether the widget shows a connection chooser (widgets that need no connection turn it off).</summary>
        public bool ConnectableWidget { get; set; } = true;

        /// <summary>Runs a data read with the wait indicator on; the context names what is read.</summary>
        protected T RunLoadingDataMethod<T>(Func<T> method, object context)
        {
            IsLoading = true;
            try
            {
                return method();
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
