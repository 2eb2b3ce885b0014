using System.Text;

namespace Quest.Toad.SqlServer.Common
{
    /// <summary>
    /// A script built for an object: its text, and the SET ANSI_NULLS / QUOTED_IDENTIFIER lines
    /// that must run before it.
    /// </summary>
    public class ScriptClass
    {
        public ScriptClass(StringBuilder script)
        {
            Script = script == null ? string.Empty : script.ToString();
        }

        public ScriptClass(string script)
        {
            Script = script ?? string.Empty;
        }

        public string Script { get; set; }

        public string AnsiNullsAndQIScript { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(AnsiNullsAndQIScript) ? Script : AnsiNullsAndQIScript + Script;
        }
    }
}
