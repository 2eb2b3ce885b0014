using Quest.Toad.DB2Wrapper;

namespace Quest.Toad.DB2.Doe.DatabaseLUW
{
    /// <summary>The dialog that runs database commands (backup, restore, roll forward, quiesce...) through the CLP.</summary>
    public class DatabaseLUWCommandForm : DB2BaseDoeForm
    {
        /// <summary>One command of the script and what it must run in (a connection, an attachment, the CLP or the shell).</summary>
        public sealed class DatabaseLUWCommand
        {
            public DatabaseLUWCommand(DB2CLPServer.Required required, string command)
            {
                Required = required;
                Command = command;
            }

            public DB2CLPServer.Required Required { get; private set; }

            public string Command { get; private set; }
        }
    }
}
