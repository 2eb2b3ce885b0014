// Stand-in for the COM interop of SQL Server 2000 DTS (not served; a COM server of Windows): only the members the parts call.
using System.Collections.Generic;

namespace DTS
{
    /// <summary>The tasks of a package.</summary>
    public class Tasks
    {
        private readonly List<Task> _items = new List<Task>();

        public Task New(string className) { return new Task(className); }
        public void Add(Task task) { _items.Add(task); }
        public int Count { get { return _items.Count; } }
    }
}
