/*
 * Wraps an operating system process that runs a script, recording the script, a start time taken
 * at construction, a reader-writer lock, and kill and exit state. The start time feeds both the
 * pool key and the execution-limit check.
 */
namespace Toad.Scheduler.Helpers
{
    using System;
    using System.Diagnostics;
    using System.Threading;

    using Toad.Scheduler.BlockingRowsLib;

    internal class ToadProcess : Process
    {
        private DateTime startTime;

        internal ExecutionType ExecutionType { get; private set; }

        public ToadProcess(Script script)
        {
            this.Script = script;
            this.ExecutionType = script.ExecutionType;

            // Taken when this object is built, not when the process actually starts.
            this.startTime = DateTime.Now;
            this.ScriptAlreadyEnd = false;

            this.Lock = new ReaderWriterLockSlim();
        }

        public void Dispose()
        {
            this.Lock.Dispose();

            base.Dispose();
        }

        public Script Script { get; private set; }

        public ReaderWriterLockSlim Lock { get; private set; }

        internal Exception Exception { get; set; }

        public string GetScriptKey()
        {
            return ProcessPool.GetScriptKey(this.Script.Owner, this.Script.ScriptId, this.startTime);
        }

        public bool ExceedExecutionLimit()
        {
            // A limit of 0 turns the check off.
            if (this.Script.MaxExecutionTime == 0)
            {
                return false;
            }

            // Example: started at 10:00 with a 30 minute limit, this becomes true only after
            // 10:30.
            return this.startTime.AddMinutes(this.Script.MaxExecutionTime) < DateTime.Now;
        }

        public DateTime ScriptStartTime
        {
            get
            {
                return this.startTime;
            }
        }

        public bool Killed { get; set; }

        public string UserThatKilled { get; set; }

        public int ExitCodeNew { get; set; }

        public bool ScriptAlreadyEnd { get; set; }
    }
}
