using System;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Table
{
    public partial class TableTrl
    {
        /// <summary>
        /// The table's PROPERTIES node (one row of catalog properties), as its children hold it;
        /// null when the table has none.
        /// </summary>
        public ITrl GetPropertyTrl()
        {
            TrlCollection children = GetTrls();
            if (children != null)
            {
                foreach (ITrl child in children)
                {
                    if (child != null && child.Location != null && child.Location.EndsWith("/PROPERTIES", StringComparison.Ordinal))
                        return child;
                }
            }
            return null;
        }
    }
}
