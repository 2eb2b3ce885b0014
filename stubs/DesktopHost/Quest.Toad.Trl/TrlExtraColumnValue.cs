// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Trl
{
    public partial class TrlExtraColumnValue
    {
        public TrlExtraColumnValue(TrlExtraColumn column, object value) { Column = column; Value = value; }
        public TrlExtraColumn Column { get; private set; }
        public object Value { get; private set; }
    }
}
