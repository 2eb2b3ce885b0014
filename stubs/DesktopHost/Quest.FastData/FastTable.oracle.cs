// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.FastData
{
    public partial class FastTable
    {
        /// <summary>The first row whose column holds the value (compared as text), or null.</summary>
        public FastRow FindFirstRow(string columnName, object value)
        {
            string wanted = Convert.ToString(value);
            foreach (FastRow row in Rows)
            {
                if (string.Equals(Convert.ToString(row[columnName]), wanted, StringComparison.Ordinal))
                    return row;
            }
            return null;
        }
    }
}
