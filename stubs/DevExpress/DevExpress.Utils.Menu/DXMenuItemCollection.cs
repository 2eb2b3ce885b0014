// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;

namespace DevExpress.Utils.Menu
{
    /// <summary>The items of a menu; changes between BeginUpdate and EndUpdate are shown together.</summary>
    public class DXMenuItemCollection : List<DXMenuItem>
    {
        private int updateCount;

        public bool IsUpdating { get { return updateCount > 0; } }

        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount > 0)
                updateCount--;
        }
    }
}
