// Stand-in for the desktop host's FastData row: null tests by column.
using System;

namespace Quest.FastData
{
    public partial class FastRow
    {
        public bool IsNull(string columnName)
        {
            object value = this[columnName];
            return value == null || value is DBNull;
        }
    }
}
