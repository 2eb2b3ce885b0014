/*
 * A BackgroundWorker that takes a typed argument. RunWorkerAsync(T) passes the value to the base
 * worker. OnDoWork checks the argument against T before any DoWork handler runs. WorkerThreadStart
 * runs OnDoWork on the calling thread and collects the result, the cancel flag or a thrown
 * exception into completion arguments. It raises the completed event itself only when told the run
 * is synchronous.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Quest.Common.Attributes;

namespace Quest.Toad.SAPHana.Common.Async
{
    [UsableFromNonMainThread("Static members are thread safe only")]
    public sealed class AsyncWorker<T> : BackgroundWorker
    {
        /// <summary>
        /// Lauch async worker thread
        /// </summary>
        public void RunWorkerAsync(T tArgument)
        {
            base.RunWorkerAsync(tArgument);
        }

        [UsableFromNonMainThread("Called from pool thread")]
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // A null argument also fails the `is` test, so null never reaches the DoWork handlers.
            if (!(e.Argument is T))
                throw new InvalidOperationException(string.Format("Parameter of type: '{0}' of asynchronous call must be of type: '{1}'", e.Argument.GetType().FullName, typeof(T).FullName));
            base.OnDoWork(e);
        }

        private void WorkerThreadStart(object argument, bool bSynchronous)
        {
            object result = null;
            Exception error = null;
            bool cancelled = false;
            // Exceptions from handlers, and from the type check above, are stored in the
            // completion arguments rather than passed to the caller.
            try
            {
                DoWorkEventArgs e = new DoWorkEventArgs(argument);
                this.OnDoWork(e);
                if (e.Cancel)
                    cancelled = true;
                else
                    result = e.Result;
            }
            catch (Exception exception)
            {
                error = exception;
            }
            RunWorkerCompletedEventArgs workerCompletedEventArgs = new RunWorkerCompletedEventArgs(result, error, cancelled);
            // When the run is not synchronous, the completion arguments are built but no event is
            // raised here.
            if (bSynchronous)
                this.AsyncOperationCompleted(workerCompletedEventArgs);
        }

        private void AsyncOperationCompleted(object arg)
        {
            this.OnRunWorkerCompleted((RunWorkerCompletedEventArgs)arg);
        }
    }
}
