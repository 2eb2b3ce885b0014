// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;

namespace Quest.Toad.Doe
{
    /// <summary>An object in the drop dialog's list.</summary>
    public partial class DropListItem
    {
        public DropListItem(ITrl trl) { Trl = trl; }
        public ITrl Trl { get; private set; }
        public override string ToString() { return Trl == null ? string.Empty : Trl.Name; }
    }
}
