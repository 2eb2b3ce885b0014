/*
 * Holds debugger-side records of threads and classes, each filled from raw identifiers and status
 * values. JdwpThreadStatus is a plain field bag, while JdwpVMClass and JdwpVMThread keep their
 * data in private fields behind read-only properties. Both of those constructors take an optional
 * shared list and add the new instance to it under a lock on that list, so construction doubles as
 * registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Quest.Toad.Oracle.Debugger.Enums;

namespace Quest.Toad.Oracle.Debugger
{
    #region JdwpThreadStatus
    internal sealed class JdwpThreadStatus
    {
        /// <summary>
        /// Plain mutable fields with no validation; callers set and read them directly.
        /// </summary>
        internal long ThreadId;
        internal int ThreadStatus;
        internal int SuspendStatus;

    }//class JdwpThreadStatus
    #endregion JdwpThreadStatus

    #region JdwpVMClass
    internal sealed class JdwpVMClass
    {
        private byte refTypeTag;
        private long typeID;
        private string signature;
        private long status;
        private bool isJava;

        private string owner;
        private string name;
        private ClassType type;

        /// <summary>
        /// The list may be null, in which case the object is built but not registered anywhere.
        /// </summary>
        public JdwpVMClass(List<JdwpVMClass> list, byte refTypeTag, long typeId, string signature, long status)
        {
            this.refTypeTag = refTypeTag;
            this.typeID = typeId;
            this.signature = signature;

            // Owner, name, kind and the Java flag are worked out once here from the signature, so
            // the getters below return these cached results and never re-parse.
            JdwpHelper.DecodeSignature(signature, out this.type, out this.owner, out this.name, out this.isJava);
            this.status = status;

            if (list != null)
            {
                // Locking on the list itself serializes the check-and-add against any other code
                // that also locks this same list object.
                lock (list)
                {
                    if (!list.Contains(this))
                    {
                        list.Add(this);
                    }
                }
            }

        }//JdwpVMClass

        internal string Owner
        {
            get
            {
                return this.owner;
            }
        }

        internal string Name
        {
            get
            {
                return this.name;
            }
        }

        internal byte RefTypeTag
        {
            get
            {
                return this.refTypeTag;
            }

        }
        internal long TypeID
        {
            get
            {
                return this.typeID;
            }

        }

        internal string Signature
        {
            get
            {
                return this.signature;
            }
        }

        internal long Status
        {
            get
            {
                return this.status;
            }
        }

        internal bool IsJava
        {
            get
            {
                return this.isJava;
            }
        }


    }//class JdwpVMClass
    #endregion JdwpVMClass

    #region JdwpVMThread
    internal sealed class JdwpVMThread
    {
        private long threadID;

        /// <summary>
        /// Registers itself in the optional shared list exactly as JdwpVMClass does, but stores
        /// only the thread ID.
        /// </summary>
        public JdwpVMThread(List<JdwpVMThread> list, long threadID)
        {
            this.threadID = threadID;

            if (list != null)
            {
                lock (list)
                {
                    if (!list.Contains(this))
                    {
                        list.Add(this);
                    }
                }
            }



        }//JdwpVMThread

        internal long ThreadID
        {
            get
            {
                return this.threadID;
            }

        }

        

    }//class JdwpVMThread
    #endregion JdwpVMThread
}//namespace
