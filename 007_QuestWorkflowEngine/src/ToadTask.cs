/*
 * Starts a delegate on the thread pool and returns at once with an object the caller polls for
 * progress and completion and uses to cancel. The work reports through SetProgress and checks
 * IsCancellationRequested. Completion is recorded by a continuation or by an explicit
 * FinalizeProcess call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    /// <summary>
    /// Runs engine work (open, save, run all) on a worker thread and reports its progress; Cancel
    /// raises the cancel handler given at start and leaves the work to look at
    /// IsCancellationRequested.
    /// </summary>
    public class ToadTask : IToadTask
    {
        public IRunningOperation RunBackgroundWithCancel(Action action, string description, EventHandler cancelInvoked)
        {
            var operation = new RunningOperation(description, cancelInvoked);
            operation.Start(action);
            return operation;
        }

        private class RunningOperation : IRunningOperation
        {
            private readonly EventHandler cancelInvoked;
            private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
            private Task task;
            private bool finalized;

            public RunningOperation(string description, EventHandler cancelInvoked)
            {
                ProgressText = description;
                // Stays -1 until the work calls SetProgress.
                Progress = -1;
                this.cancelInvoked = cancelInvoked;
            }

            public void Start(Action action)
            {
                task = Task.Run(action);
                // The continuation runs whether the action completed or threw, so IsRunning turns
                // false in either case.
                task.ContinueWith(t => finalized = true);
            }

            /// <summary>
            /// False once the continuation has run or FinalizeProcess was called, whichever comes
            /// first; IsTaskRunning follows the task alone.
            /// </summary>
            public bool IsRunning { get { return !finalized; } }
            public bool IsTaskRunning { get { return task != null && !task.IsCompleted; } }
            public bool IsCancellationRequested { get { return cancellation.IsCancellationRequested; } }
            public int Progress { get; private set; }
            public string ProgressText { get; private set; }

            public void SetProgress(string text, int progress)
            {
                ProgressText = text;
                Progress = progress;
            }

            public void Cancel()
            {
                // Only the first call cancels and raises the handler; repeated calls do nothing.
                if (cancellation.IsCancellationRequested) return;
                // The token is never passed to the action, so the work stops only if it polls
                // IsCancellationRequested.
                cancellation.Cancel();
                cancelInvoked?.Invoke(this, EventArgs.Empty);
            }

            public void FinalizeProcess()
            {
                finalized = true;
            }
        }
    }
}
