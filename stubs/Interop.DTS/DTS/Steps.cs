// Stand-in for the COM interop of SQL Server 2000 DTS (not served; a COM server of Windows): only the members the parts call.
using System.Collections.Generic;

namespace DTS
{
    /// <summary>The steps of a package.</summary>
    public class Steps
    {
        private readonly List<Step> _items = new List<Step>();

        public Step New() { return new Step(); }
        public void Add(Step step) { _items.Add(step); }
        public int Count { get { return _items.Count; } }
    }
}
