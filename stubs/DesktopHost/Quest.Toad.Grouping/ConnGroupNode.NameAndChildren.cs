// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Grouping
{
    /// <summary>
    /// A group of the saved connection list, named by its path ("DB2\HOST\INSTANCE"). Its
    /// children are the groups one level below it (added ones and those saved connections use)
    /// and the saved connections whose group path is this group's.
    /// </summary>
    public partial class ConnGroupNode
    {
        public const char PathSeparator = '\\';

        public override bool IsGroup { get { return true; } }

        public string Name
        {
            get
            {
                string path = Path ?? string.Empty;
                int i = path.LastIndexOf(PathSeparator);
                return i < 0 ? path : path.Substring(i + 1);
            }
        }

        public string Description { get; set; }

        /// <summary>The sub-group of that name (made when missing).</summary>
        public ConnGroupNode AddGroup(string name, string description)
        {
            string path = string.IsNullOrEmpty(Path) ? name : Path + PathSeparator + name;
            ConnectionHierarchy hierarchy = Hierarchy ?? ConnectionHierarchy.Instance;
            hierarchy.AddGroupPath(path);
            return new ConnGroupNode(path) { Hierarchy = hierarchy, Description = description };
        }

        public int ChildCount { get { return Children().Count; } }

        public Node Child(int index) { return Children()[index]; }

        private List<Node> Children()
        {
            ConnectionHierarchy hierarchy = Hierarchy ?? ConnectionHierarchy.Instance;
            var result = new List<Node>();
            var groups = new List<string>();
            string prefix = string.IsNullOrEmpty(Path) ? string.Empty : Path + PathSeparator;
            foreach (string p in hierarchy.GroupPaths())
            {
                if (!p.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || p.Length == prefix.Length)
                    continue;
                string rest = p.Substring(prefix.Length);
                int i = rest.IndexOf(PathSeparator);
                string child = prefix + (i < 0 ? rest : rest.Substring(0, i));
                if (!groups.Exists(g => string.Equals(g, child, StringComparison.OrdinalIgnoreCase)))
                    groups.Add(child);
            }
            foreach (string g in groups)
                result.Add(new ConnGroupNode(g) { Hierarchy = hierarchy });
            foreach (ConnectMediator m in hierarchy.Items)
                if (string.Equals(m.GroupPath ?? string.Empty, Path ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                    result.Add(new ConnHostNode(m) { Hierarchy = hierarchy });
            return result;
        }
    }
}
