/*
 * Exception type that carries only a message, with no inner exception or extra data.
 */
using System;

namespace Quest.Toad.SAPHana.Util
{
    public sealed class ConnectionResetException : Exception
    {
        public ConnectionResetException(string message) : base(message) { }
    }
}
