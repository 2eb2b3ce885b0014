// Stand-in for the desktop host's mail errors: the server refused the message size.
using System;

namespace Quest.Toad.Utils.Email
{
    public class ToadMailSmtpMessageSizeOutOfRangeException : Exception
    {
        public ToadMailSmtpMessageSizeOutOfRangeException(string message) : base(message) { }
        public ToadMailSmtpMessageSizeOutOfRangeException(string message, Exception inner) : base(message, inner) { }
    }
}
