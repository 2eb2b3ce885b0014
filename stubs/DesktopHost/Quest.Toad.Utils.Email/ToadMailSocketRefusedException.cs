// Stand-in for the desktop host's mail errors: the server could not be reached.
using System;

namespace Quest.Toad.Utils.Email
{
    public class ToadMailSocketRefusedException : Exception
    {
        public ToadMailSocketRefusedException(string message) : base(message) { }
        public ToadMailSocketRefusedException(string message, Exception inner) : base(message, inner) { }
    }
}
