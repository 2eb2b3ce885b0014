// Stand-in for DevExpress (not served): only the members the parts call - an editor rejected a value; the handler decides what happens.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public class InvalidValueExceptionEventArgs : EventArgs
    {
        public InvalidValueExceptionEventArgs(Exception exception, object value)
        {
            Exception = exception;
            Value = value;
            ErrorText = exception == null ? string.Empty : exception.Message;
            ExceptionMode = ExceptionMode.DisplayError;
        }

        public Exception Exception { get; private set; }
        public object Value { get; private set; }
        public string ErrorText { get; set; }
        public ExceptionMode ExceptionMode { get; set; }
    }
}
