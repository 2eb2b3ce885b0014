// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Db
{
    /// <summary>The outcome of one command: its text, the rows it affected or read, and the error it ended with, if any.</summary>
    public partial class CommandResult
    {
        public CommandResult()
        {
        }

        public CommandResult(string statement, int rowsAffected, Exception exception)
        {
            Statement = statement;
            RowsAffected = rowsAffected;
            Exception = exception;
        }

        public string Statement { get; set; }
        public int RowsAffected { get; set; }
        public Exception Exception { get; set; }
        /// <summary>Rows a background reading has read so far.</summary>
        public int RowsRead { get; set; }
    }
}
