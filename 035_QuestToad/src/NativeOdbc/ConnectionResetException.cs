/*
 * Exception that carries only a message, with no extra state.
 */
using System;

namespace Quest.Toad.NativeOdbc {
    public sealed class ConnectionResetException : Exception {
        public ConnectionResetException(string message)
            : base(message) {
        }
    }
}
