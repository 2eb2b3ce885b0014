/*
 * Queues the valid, active steps of a dataset and runs them one at a time, each on its own
 * highest-priority STA thread. The engine subscribes to the static ObserverTask events. Its
 * handler for EVOnTaskDone dequeues the finished task and starts the next one; after an error it
 * skips ahead to the next DataSourceTask. When nothing is left to run it unsubscribes and raises
 * EVOnAllTaskCompleted. The queue head is the task currently running or about to run. Log messages
 * and status changes are written to the workbook refresh log and re-raised through the engine's
 * own events.
 */
#region Using Directives

using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using System.Collections.Generic;
using System.Threading;

#endregion Using Directives

namespace Quest.Analytics.Application
{
    public class TaskRunEngine
    {
        private readonly Queue<DataStepTask> _tasks;

        public TaskRunEngine()
        {
            _tasks = new Queue<DataStepTask>();
            hasError = false;
            UnSubscribeEvents();
            SubscribeEvents();
        }

        //for each iteration, we need to first unsubscribe the events and then subscribe the events,
        // otherwise original objects handler will be being used that causes write is not accepted by db.
        private void UnSubscribeEvents()
        {
            ObserverTask.EVOnTaskStart -= new EVOnTaskStart(OnTaskStart);
            ObserverTask.EVOnTaskDone -= new EVOnTaskDone(OnTaskDone);
            ObserverTask.EVOnTaskStatusChange -= new EVOnTaskStatusChange(OnTaskStatusChange);
            ObserverTask.EVOnTaskLogMessage -= new EVOnTaskLogMessage(OnTaskLogMessage);
        }

        private void SubscribeEvents()
        {
            ObserverTask.EVOnTaskStart += new EVOnTaskStart(OnTaskStart);
            ObserverTask.EVOnTaskDone += new EVOnTaskDone(OnTaskDone);
            ObserverTask.EVOnTaskStatusChange += new EVOnTaskStatusChange(OnTaskStatusChange);
            ObserverTask.EVOnTaskLogMessage += new EVOnTaskLogMessage(OnTaskLogMessage);
        }

        public Workbook CurrentWorkbook { get; set; }
        public event NewTaskQueuedHander EVOnNewTaskQueued;

        public event TaskLogMessageHandler EVOnTaskLogMessage;

        public event TaskStatusChangeHandler EVOnTaskStatusChange;

        public event AllTaskCompletedHandler EVOnAllTaskCompleted;

        public event EVOnRowScanProgress EVOnRowScanStart;

        public event EVOnRowScanProgress EVOnRowScanDone;

        public event EVOnNewTaskStart EVOnNewTaskStart;

        private bool _hasError;

        public bool hasError
        {
            get { return _hasError; }
            set { _hasError = value; }
        }

        public bool allTaskDone { get { return _tasks.Count == 0; } }

        public int TasksCount { get { return _tasks.Count; } }

        /// <summary>
        /// stepId is the step's position among all of datasetFact.Steps, skipped steps included, so
        /// tasks can index Steps[stepId] directly. For example, with steps A (inactive), B and C, B
        /// gets stepId 1 and C gets stepId 2.
        /// </summary>
        public void AddTasks(DataSetFact datasetFact)
        {
            var tasks = datasetFact.Steps;
            int i = 0;
            foreach (var dataStep in tasks)
            {
                if (dataStep.IsValid && dataStep.IsActive)
                {
                    dataStep.InitStepTaskTask();
                    dataStep.task.DatasetFact = datasetFact;
                    dataStep.task.stepId = i;
                    dataStep.task.CurrentWorkbook = this.CurrentWorkbook;
                    dataStep.task.IMDDB = this.CurrentWorkbook.IMDDB;
                    // Assigning status goes through ObserverTask.OnTaskStatusChange before the
                    // task is queued.
                    dataStep.task.status = DataSetStepStatus.Waiting;
                    QueueTask(dataStep.task as DataStepTask);
                }
                i++;
            }
        }

        private void QueueTask(DataStepTask task)
        {
            _tasks.Enqueue(task);
            EVOnNewTaskQueued?.Invoke(this, task);
        }

        /// <summary>
        /// Resets every queued task to Waiting, then starts only the head; the remaining tasks are
        /// started one by one from OnTaskDone. The queue must not be empty, since Queue.Peek throws
        /// on an empty queue.
        /// </summary>
        public void RunAll()
        {
            foreach (var dataStepTask in _tasks)
            {
                dataStepTask.clearLogs();
                dataStepTask.status = DataSetStepStatus.Waiting;

                if (dataStepTask.hasError)
                {
                    dataStepTask.status = DataSetStepStatus.Error;
                }
            }

            var current = _tasks.Peek();

            // If the head is in Error, nothing is started here.
            if (current.status != DataSetStepStatus.Error)
            {
                RunJobInThread(current);
            }
        }

        private void RunJobInThread(DataStepTask t)
        {
            // run executes on this new thread, so the task's notifications, and the start of the
            // next task from OnTaskDone, happen off the caller's thread.
            var thread = new Thread(new ThreadStart(t.run));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Priority = ThreadPriority.Highest;
            thread.Start();
        }

        private void OnTaskStart(object sender, DataStepTask t)
        {
        }

        private void OnTaskDone(object sender, DataStepTask t)
        {
            bool noJob = true;

            // The head is the task that just finished, so it is removed first.
            if (_tasks.Count > 0)
            {
                _tasks.Dequeue();
            }

            if (_tasks.Count > 0)
            {
                DataStepTask nextTask = _tasks.Peek();

                bool bFind = false;
                // After an error, the non-source steps that follow are skipped until a
                // DataSourceTask is reached; without an error, the next task runs whatever its
                // type. For example, if Source1 fails with Filter, Merge and Source2 queued behind
                // it, Filter and Merge are dequeued and Source2 runs.
                if (t.status == DataSetStepStatus.Error && !(nextTask is DataSourceTask))
                {
                    while (_tasks.Count > 0 && !(nextTask is DataSourceTask))
                    {
                        // The skipped step is removed; the DataSourceTask it finds stays at the
                        // head so it is dequeued only after it has run.
                        _tasks.Dequeue();
                        nextTask = _tasks.Count > 0 ? _tasks.Peek() : null;
                        if (nextTask is DataSourceTask)
                        {
                            bFind = true;
                        }
                    }
                }
                else
                {
                    bFind = true;
                }

                // bFind stays false only when the skip loop emptied the queue, which leaves noJob
                // true and ends the run.
                if (bFind && nextTask != null)
                {
                    //Next task is data extraction task, need make sure previous data frame is dropped before start extraction from new data frame
                    if (nextTask is DataSourceTask)
                    {
                        EVOnNewTaskStart?.Invoke(true);
                    }
                    else
                    {
                        EVOnNewTaskStart?.Invoke(false);
                    }

                    noJob = false;
                    RunJobInThread(nextTask);
                }
            }

            if (noJob)
            {
                // Once unsubscribed, this engine no longer receives ObserverTask events from tasks
                // started later.
                UnSubscribeEvents();
                EVOnAllTaskCompleted?.Invoke(this);
            }
        }

        /// <summary>
        /// Unsubscribes again on finalization, ignoring any exception.
        /// </summary>
        ~TaskRunEngine()
        {
            try
            {
                UnSubscribeEvents();
            }
            catch
            {
            }
        }

        private void OnTaskLogMessage(object sender, DataStepTask t, DataStepLogType logType, string code, string msg)
        {
            if (CurrentWorkbook.RefreshLog != null)
            {
                CurrentWorkbook.RefreshLog.WriteLog("{" + t.DatasetFact.FriendlyName + "} " + msg);
            }

            // The flag only latches: once an Error or Blocked message arrives it stays true.
            // RunAll does not reset it; only an outside assignment does.
            if (!hasError) hasError = logType == DataStepLogType.Error || logType == DataStepLogType.Blocked;

            this.EVOnTaskLogMessage?.Invoke(this, msg);

            // The codes RowScanStart and RowScanDone double as progress signals and are re-raised
            // as the row-scan events.
            if (code == "RowScanStart")
            {
                this.EVOnRowScanStart?.Invoke();
            }
            else if (code == "RowScanDone")
            {
                this.EVOnRowScanDone?.Invoke();
            }
        }

        private void OnTaskStatusChange(object sender, DataStepTask t)
        {
            if (CurrentWorkbook.RefreshLog != null)
            {
                // Each status change writes two lines, the label and then the status, each
                // prefixed with the dataset's friendly name in braces.
                CurrentWorkbook.RefreshLog.WriteLog("{" + t.DatasetFact.FriendlyName + "} Executing task: " + t.runDisplayLabel);
                CurrentWorkbook.RefreshLog.WriteLog("{" + t.DatasetFact.FriendlyName + "} Status: " + t.status);
            }

            this.EVOnTaskStatusChange?.Invoke(this, t);
        }

        public delegate void NewTaskQueuedHander(object sender, DataStepTask task);

        public delegate void TaskLogMessageHandler(object sender, string msg);

        public delegate void TaskStatusChangeHandler(object sender, DataStepTask task);

        public delegate void AllTaskCompletedHandler(object sender);

        public void ClearTaskList()
        {
            _tasks.Clear();
        }

        /// <summary>
        /// Passes the signal straight on to the workbook's IMDDB.
        /// </summary>
        public void SignalDataLoad(DataScanSignalType SignalType)
        {
            this.CurrentWorkbook.IMDDB.SignalDataLoadIterator(SignalType);
        }
    }
}
