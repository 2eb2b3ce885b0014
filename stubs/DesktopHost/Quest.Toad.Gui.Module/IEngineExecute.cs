// Stand-in for the desktop host's engine documents: a document that runs SQL and reports start, failure and completion.
using System;
using Quest.Toad.Exceptions;

namespace Quest.Toad.Gui.Module
{
    public interface IEngineExecute
    {
        event EventHandler BeforeEngineExecute;
        event EventHandler<ExceptionEventArgs> AfterEngineException;
        event EventHandler AfterEngineCompleted;
        void RaiseAfterEngineExceptionEvent(Exception exception);
    }
}
