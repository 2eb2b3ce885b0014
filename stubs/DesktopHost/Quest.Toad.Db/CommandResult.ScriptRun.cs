// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.FastData;

namespace Quest.Toad.Db
{
    public partial class CommandResult
    {
        public CommandResult(IConnection connection) : this() { Connection = connection; }

        /// <summary>A statement's outcome as the script engine reports it: rows, when it ran, how long, and where in the script.</summary>
        public CommandResult(IConnection connection, ToadDataAdapter adapter, FastTable result, DateTime started, TimeSpan elapsed,
            Exception exception, object tag, int line, string statement) : this(connection, adapter, result)
        {
            Started = started; Elapsed = elapsed; Exception = exception; Line = line; Statement = statement;
        }

        public DateTime Started { get; set; }
        public TimeSpan Elapsed { get; set; }
        public int Line { get; set; }
        /// <summary>The script run the statement belongs to.</summary>
        public Guid ScriptGuid { get; set; }
    }
}
