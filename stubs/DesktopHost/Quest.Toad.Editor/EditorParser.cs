// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Editor
{
    public static partial class EditorParser
    {
        /// <summary>The parts of a dotted object name (quoted parts kept whole, quotes removed).</summary>
        public static System.Collections.ArrayList ParseObjectName(string name, Quest.Toad.Trl.TrlScheme scheme)
        {
            var parts = new System.Collections.ArrayList();
            if (string.IsNullOrEmpty(name)) return parts;
            var current = new System.Text.StringBuilder(); bool quoted = false;
            foreach (char c in name)
            {
                if (c == '"') { quoted = !quoted; continue; }
                if (c == '.' && !quoted) { parts.Add(current.ToString().Trim()); current.Clear(); continue; }
                current.Append(c);
            }
            parts.Add(current.ToString().Trim());
            return parts;
        }
    }
}
