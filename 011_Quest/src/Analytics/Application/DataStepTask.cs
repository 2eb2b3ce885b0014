/*
 * Base class for one dataset processing step. run clears the previous logs, marks the task Running
 * and calls the overridable runTask; in a finally block it then sets Error or Success depending on
 * whether any error was logged. Subclasses report progress through logIt, which stores each
 * message by type and forwards it to ObserverTask.EVOnTaskLogMessage when that has handlers. Every
 * write to status goes through ObserverTask.OnTaskStatusChange.
 */
#region Using Directives

using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using System;

#endregion Using Directives

namespace Quest.Analytics.Application
{
    public class DataStepTask : IDatasetTask
    {
        protected System.Collections.Generic.List<string> _log;

        public DataStepTask()
        {
            stopOnRunError = true;
            _log = new System.Collections.Generic.List<string>();
            _warnings = new System.Collections.Generic.List<string>();
            _errors = new System.Collections.Generic.List<string>();
            _errorCodes = new System.Collections.Generic.List<string>();
            runSequence = 0;
        }

        /// <summary>
        /// logIt appends to _errors and _errorCodes together, so index n of one always matches
        /// index n of the other.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _errors;
        private readonly System.Collections.Generic.List<string> _errorCodes;
        private readonly System.Collections.Generic.List<string> _warnings;

        public int runSequence { get; set; }

        public virtual string runDescription { get { return ""; } }
        public virtual string runDisplayLabel { get; set; }

        public System.Collections.Generic.List<string> log { get { return _log; } }

        public bool stopOnRunError { get; set; }

        /// <summary>
        /// Set through the field rather than through status, so the starting Waiting value raises
        /// no status-change notification.
        /// </summary>
        private DataSetStepStatus _status = DataSetStepStatus.Waiting;

        public DataSetStepStatus status
        {
            get { return _status; }
            // Notifies ObserverTask on every assignment, even when the value is unchanged.
            set
            {
                _status = value;
                ObserverTask.OnTaskStatusChange(this, this);
            }
        }

        public DataSetFact DatasetFact { get; set; }
        public Workbook CurrentWorkbook { get; set; }
        public IIMDBInterface IMDDB { get; set; }

        /// <summary>
        /// True once any Error-type message has been logged since the last clearLogs; onDone uses
        /// it to choose between Error and Success.
        /// </summary>
        public bool hasError
        {
            get
            {
                return System.Linq.Enumerable.Count(_errors) > 0;
            }
        }

        public bool hasWarning { get { return System.Linq.Enumerable.Count(_warnings) > 0; } }

        public int stepId { get; set; }

        public bool hasErrorCode(string ecode)
        {
            // Compares against the codes passed to logIt with the errors.
            var matches = System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<string>(_errorCodes), c => c == ecode);
            // False when no error was logged since clearLogs; Info and Warning messages never
            // store their codes.
            return System.Linq.Enumerable.Count(matches) > 0;
        }

        public virtual void runTask()
        {
        }

        public void clearLogs()
        {
            _errors.Clear();
            _errorCodes.Clear();
            _log.Clear();
            _warnings.Clear();
        }

        public void run()
        {
            // Clearing first means hasError and the error codes describe only this run.
            clearLogs();
            onStart(this);
            try
            {
                runTask();
            }
            finally
            {
                // The finally block means onDone runs even when runTask throws, so the final
                // status and the done notification are still reported before the exception
                // propagates.
                onDone(this);
            }
        }

        public void logIt(DataStepLogType logType, string ecode, string msg)
        {
            if (logType == DataStepLogType.Error)
            {
                _errors.Add(msg);
                _errorCodes.Add(ecode);
            }
            else if (logType == DataStepLogType.Warning)
            {
                _warnings.Add(msg);
            }

            _log.Add(msg);

            if (ObserverTask.EVOnTaskLogMessage != null)
            {
                ObserverTask.EVOnTaskLogMessage(this, this, logType, ecode, msg);
            }
        }

        public void onDone(object sender)
        {
            if (hasError)
            {
                status = DataSetStepStatus.Error;
            }
            else
            {
                status = DataSetStepStatus.Success;
            }

            ObserverTask.OnTaskDone(sender, this);
        }

        public void onStart(object sender)
        {
            status = DataSetStepStatus.Running;
            ObserverTask.OnTaskStart(sender, this);
        }

        /// <summary>
        /// Returns the same list that logIt fills with error messages, not a copy.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> configurationErrors
        {
            get { return _errors; }
        }
    }
}
