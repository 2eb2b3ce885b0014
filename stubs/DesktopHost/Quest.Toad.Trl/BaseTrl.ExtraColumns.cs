// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Trl
{
    public partial class BaseTrl
    {
        /// <summary>The values of the extra columns the browser list shows for the node (none by default).</summary>
        public virtual List<TrlExtraColumnValue> ExtraColumns { get { return null; } }
        /// <summary>Takes the values of the extra columns read with the list.</summary>
        public virtual void SetExtraColumns(List<TrlExtraColumnValue> extra) { }
    }
}
