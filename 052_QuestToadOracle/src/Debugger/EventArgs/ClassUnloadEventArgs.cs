/*
 * Reuses the class prepare shape with only a signature; tag, id and status are passed as zero.
 */
using System;

namespace Quest.Toad.Oracle.Debugger.EventArgs
{
    internal sealed class ClassUnloadEventArgs : ClassPrepareEventArgs
    {
        public ClassUnloadEventArgs(long threadId, int requestId, byte suspendPolicy, string signature)
            : base(threadId, requestId, suspendPolicy, 0, 0, signature, 0) { }
    }
}
