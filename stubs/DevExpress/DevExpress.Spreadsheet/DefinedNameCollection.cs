// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Linq;

namespace DevExpress.Spreadsheet
{
    public partial class DefinedNameCollection : IEnumerable<DefinedName>
    {
        private readonly List<DefinedName> _names = new List<DefinedName>();
        public bool Contains(string name) { return _names.Any(n => n.Name == name); }
        public DefinedName GetDefinedName(string name) { return _names.FirstOrDefault(n => n.Name == name); }
        public DefinedName Add(string name, string refersTo) { var d = new DefinedName { Name = name, RefersTo = refersTo }; _names.Add(d); return d; }
        public int Count { get { return _names.Count; } }
        public IEnumerator<DefinedName> GetEnumerator() { return _names.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _names.GetEnumerator(); }
    }
}
