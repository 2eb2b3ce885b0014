/*
 * Carries the data of a class prepare event on top of the thread, request and suspend policy
 * fields: the reference type tag, which takes the type tag values, the reference type id, the type
 * signature and a status made of the class status bit flags.
 */
using System;
using Quest.Toad.Oracle.Debugger.Enums;

namespace Quest.Toad.Oracle.Debugger.EventArgs
{
    internal class ClassPrepareEventArgs : DebugEventArgs
    {
        private byte refTypeTag;
        private long refTypeId;
        private string signature;
        private int status;

        public ClassPrepareEventArgs(long threadId, int requestId, byte suspendPolicy, byte refTypeTag, long refTypeId, string signature, int status)
            : base(threadId, requestId, suspendPolicy)
        {
            this.refTypeTag = refTypeTag;
            this.refTypeId = refTypeId;
            this.signature = signature;
            this.status = status;
        }

        internal byte RefTypeTag
        {
            get { return refTypeTag; }
        }

        internal long RefTypeId
        {
            get { return refTypeId; }
        }

        internal string Signature
        {
            get { return signature; }
        }

        internal int Status
        {
            get { return status; }
        }
    }
}
