// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.ObjectModel;

namespace Quest.FastData
{
    /// <summary>The tables of a FastSet; a name finds a table regardless of case.</summary>
    public partial class FastTableCollection : Collection<FastTable>
    {
        public FastTable this[string name]
        {
            get
            {
                foreach (FastTable table in this)
                    if (string.Equals(table.TableName, name, StringComparison.OrdinalIgnoreCase))
                        return table;
                return null;
            }
        }

        public bool Contains(string name) { return this[name] != null; }

        public void Remove(string name)
        {
            FastTable table = this[name];
            if (table != null)
                Remove(table);
        }
    }
}
