// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Quest.Toad.Doe
{
    /// <summary>The script an editor generates (statements run in order).</summary>
    public partial class ScriptInfo
    {
        private readonly List<string> _statements = new List<string>();
        public IList<string> Statements { get { return _statements; } }
        public void Add(string statement) { if (!string.IsNullOrEmpty(statement)) _statements.Add(statement); }
        public int Count { get { return _statements.Count; } }
        public override string ToString() { return string.Join(";" + Environment.NewLine, _statements) + (_statements.Count > 0 ? ";" : string.Empty); }
    }
}
