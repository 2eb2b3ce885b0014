// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    public partial class FastRow : IFastRow
    {
        public object this[FastColumn column]
        {
            get { return this[Table.Columns.IndexOf(column)]; }
            set { this[Table.Columns.IndexOf(column)] = value; }
        }
    }
}
