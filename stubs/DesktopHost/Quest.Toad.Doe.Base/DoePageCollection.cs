// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;

namespace Quest.Toad.Doe.Base
{
    /// <summary>The pages of an object editor; adding or removing one adds or removes its tab.</summary>
    public partial class DoePageCollection : Collection<DoePageControl>
    {
        internal event Action<DoePageControl> PageAdded;
        internal event Action<DoePageControl> PageRemoved;
        public void AddRange(DoePageControl[] pages) { foreach (var p in pages) Add(p); }
        protected override void InsertItem(int index, DoePageControl item) { base.InsertItem(index, item); PageAdded?.Invoke(item); }
        protected override void RemoveItem(int index) { var p = this[index]; base.RemoveItem(index); PageRemoved?.Invoke(p); }
    }
}
