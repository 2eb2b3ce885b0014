/*
 * Exception that also serves as an error notification: it carries a header and the wrapped
 * exception as details, always reports error severity of the exception type, and writes itself to
 * the workflow log when it is constructed.
 */
using System;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine {
    public class WorkflowException : Exception, IWorkflowNotification {
        private readonly string message;
        private readonly string header;
        private readonly Exception exception;

        public override string Message {
            get { return message; }
        }

        public string Header {
            get { return header; }
        }

        public object Details {
            get { return exception; }
        }

        public NotificationSeverityEnum Severity {
            get { return NotificationSeverityEnum.Error; }
        }

        public NotificationTypeEnum Type {
            get { return NotificationTypeEnum.Exception; }
        }

        /// <summary>
        /// An empty message is replaced by the wrapped exception's message, and a blank header
        /// becomes "Error". The error is logged on construction, even if the exception is never
        /// thrown.
        /// </summary>
        public WorkflowException(string message, string header, Exception ex = null) : base(message, ex) {
            this.message = string.IsNullOrEmpty(message) && ex != null ? ex.Message : message;
            this.header = string.IsNullOrWhiteSpace(header) ? "Error" : header;
            exception = ex;
            LogError();
        }

        private void LogError() {
            WorkflowLogging.LogError(exception, message);
            // Only one level of inner exception is logged separately.
            if(exception != null && exception.InnerException != null) 
                WorkflowLogging.LogError(exception.InnerException);
        }
    }
}
