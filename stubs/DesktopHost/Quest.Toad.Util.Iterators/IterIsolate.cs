// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

namespace Quest.Toad.Util.Iterators
{
    /// <summary>Iterates over a copy of a collection, so the loop may change the original.</summary>
    public partial class IterIsolate : IEnumerable
    {
        private readonly ArrayList _copy;
        public IterIsolate(IEnumerable source) { _copy = new ArrayList(); if (source != null) foreach (var o in source) _copy.Add(o); }
        public IEnumerator GetEnumerator() { return _copy.GetEnumerator(); }
    }
}
