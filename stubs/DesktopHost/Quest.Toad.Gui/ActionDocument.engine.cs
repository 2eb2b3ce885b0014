// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.ComponentModel;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Module;

namespace Quest.Toad.Gui
{
    /// <summary>A document that runs a query reports its start (cancellable), failure and completion.</summary>
    public partial class ActionDocument : IEngineExecute
    {
        public event EventHandler BeforeEngineExecute;
        public event EventHandler<ExceptionEventArgs> AfterEngineException;
        public event EventHandler AfterEngineCompleted;

        /// <summary>Raises BeforeEngineExecute; false when a handler cancelled.</summary>
        protected bool RaiseBeforeEngineExecuteEvent()
        {
            var e = new CancelEventArgs();
            BeforeEngineExecute?.Invoke(this, e);
            return !e.Cancel;
        }

        protected void RaiseAfterEngineCompletedEvent()
        {
            AfterEngineCompleted?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseAfterEngineExceptionEvent(Exception exception)
        {
            AfterEngineException?.Invoke(this, new ExceptionEventArgs(exception));
        }

        /// <summary>Whether the document must first be saved to a file before it can be added to a project.</summary>
        protected virtual bool MustBeSavedForProject()
        {
            return string.IsNullOrEmpty(FileName) || IsModified;
        }

        /// <summary>Publishes the document's file to the hub; no hub can be reached here, so publishing fails.</summary>
        protected virtual void DoPublish()
        {
            throw new InformationException(Quest.Toad.Util.Global.GetString("The hub is not available: publishing needs a connection to the hub server."));
        }
    }
}
