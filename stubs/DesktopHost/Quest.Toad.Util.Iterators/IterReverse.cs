// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

namespace Quest.Toad.Util.Iterators
{
    /// <summary>Iterates over a copy of a collection from the last item to the first.</summary>
    public partial class IterReverse : IEnumerable
    {
        private readonly ArrayList _copy = new ArrayList();
        public IterReverse(IEnumerable source) { if (source != null) foreach (var o in source) _copy.Insert(0, o); }
        public IEnumerator GetEnumerator() { return _copy.GetEnumerator(); }
    }
}
