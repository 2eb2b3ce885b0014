// Stand-in for the desktop host's errors: a statement the user cancelled.
using System;

namespace Quest.Toad.Exceptions
{
    public class CommandCanceledByUserDatabaseException : Exception
    {
        public CommandCanceledByUserDatabaseException() : base("The command was cancelled by the user.") { }
        public CommandCanceledByUserDatabaseException(string message) : base(message) { }
    }
}
