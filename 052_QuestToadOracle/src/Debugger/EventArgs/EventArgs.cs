/*
 * Event argument types raised by the debugger. DebugEventArgs holds the thread id, request id and
 * suspend policy common to every event. StepEventArgs adds the location, the event kind and the
 * execution state to report. ExceptionEventArgs is a step event fixed to the Exception kind and
 * state that adds the exception object id and a second location. FatalErrorEventArgs carries a
 * message and exception and belongs to no thread or request.
 */
using System;
using System.Net.Sockets;
using Quest.Toad.Oracle.Debugger.Enums;

namespace Quest.Toad.Oracle.Debugger.EventArgs
{
    internal class DebugEventArgs : System.EventArgs 
    {
        private long threadId;
        private int requestId;
        private byte suspendPolicy;

        public DebugEventArgs(long threadId, int requestId, byte suspendPolicy)
        {
            this.threadId = threadId;
            this.suspendPolicy = suspendPolicy;
            this.requestId = requestId;
        }

        internal long ThreadId 
        {
            get { return threadId; }
        }

        internal int RequestId 
        {
            get { return requestId; }
        }

        internal byte SuspendPolicy 
        {
            get { return suspendPolicy; }
        }
    }

    /// <summary>
    /// Derives from StepEventArgs, so handlers that accept step events also receive exceptions with
    /// a location.
    /// </summary>
    internal sealed class ExceptionEventArgs : StepEventArgs 
    {
        private int requestId;
        private long exceptionId;
        private JdwpLocation exceptionLocation;

        /// <summary>
        /// The request id goes both to the base and to a private field; RequestId reads the base
        /// copy.
        /// </summary>
        public ExceptionEventArgs(long threadId, int requestId, byte suspendPolicy, JdwpLocation location, long exceptionId, JdwpLocation exceptionLocation): 
            base(threadId, requestId, suspendPolicy, location, EventKindType.Exception, Quest.Toad.Debugger.ExecutionState.Exception) 
        {
            this.requestId = requestId;
            this.exceptionId = exceptionId;
            this.exceptionLocation = exceptionLocation;
        }

        internal JdwpLocation ExceptionLocation 
        {
            get { return exceptionLocation; }
        }

        internal long ExceptionId 
        {
            get { return exceptionId; }
        }
    }

    internal sealed class FatalErrorEventArgs : DebugEventArgs 
    {
        private string message;
        private Exception exception;

        /// <summary>
        /// Thread id, request id and suspend policy are all zero because the error belongs to no
        /// event.
        /// </summary>
        public FatalErrorEventArgs(string message, Exception exception) : base(0, 0, 0) 
        {
            this.message = message;
            this.exception = exception;
        }

        internal string Message 
        {
            get { return message; }
        }

        internal Exception Exception 
        {
            get { return exception; }
        }
    }

    /// <summary>
    /// The event kind and the execution state are both stored, so one argument type serves several
    /// kinds of stop.
    /// </summary>
    internal class StepEventArgs : DebugEventArgs 
    {
        private JdwpLocation location;
        private EventKindType type;
        private Quest.Toad.Debugger.ExecutionState executionState;

        public StepEventArgs(long threadId, int requestId, byte suspendPolicy, JdwpLocation location, EventKindType type, Quest.Toad.Debugger.ExecutionState executionState)
            : base(threadId, requestId, suspendPolicy) 
        {
            this.location = location;
            this.type = type;
            this.executionState = executionState;
        }

        internal JdwpLocation Location 
        {
            get { return location; }
        }

        internal EventKindType Type 
        {
            get { return type; }
        }

        internal Quest.Toad.Debugger.ExecutionState ExecutionState 
        {
            get { return executionState; }
        }
    }
}
