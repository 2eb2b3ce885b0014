// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    public partial class Shell
    {
        /// <summary>A line matching this pattern is a client command, not SQL.</summary>
        public string UserBatchRegexp { get; set; }
        /// <summary>The character that starts a named parameter (":name").</summary>
        public string ParameterPrefix { get; set; }
        /// <summary>Whether double quotes quote identifiers (MySQL ANSI_QUOTES).</summary>
        public bool MySqlAnsiQuotes { get; set; }
    }
}
