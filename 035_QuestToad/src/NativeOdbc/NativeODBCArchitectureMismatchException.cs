/*
 * Exception that carries a separate title alongside its message, which a caller can show as a
 * dialog caption.
 */
using System;

namespace Quest.Toad.NativeOdbc {
    public sealed class NativeODBCArchitectureMismatchException : Exception {
        string messageTitleToShow;
        public NativeODBCArchitectureMismatchException( string messageTitle, string message ) : base( message ) {
            messageTitleToShow = messageTitle;
        }

        public string MessageTitle {
            get { return messageTitleToShow; }
        }
    }
}
