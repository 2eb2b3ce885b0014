// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.FastData
{
    public partial class FastColumn
    {
        public FastColumn(string columnName, Type dataType, string caption) : this(columnName, dataType)
        {
            Caption = caption;
        }
    }
}
