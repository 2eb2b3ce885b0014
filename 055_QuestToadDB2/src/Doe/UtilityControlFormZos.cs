using System.Collections.Generic;
using System.Linq;
using Quest.FastData;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// Controls running z/OS utilities: the selected utilities (by UTILID) are stopped with
    /// -TERM UTILITY(utilid); the view's node is refreshed afterwards.
    /// </summary>
    public class UtilityControlFormZos : DB2CommandListForm
    {
        private List<FastRow> selectedList;

        public UtilityControlFormZos()
            : base("Terminate Utilities", "Terminate", 100)
        {
        }

        /// <summary>The utility rows chosen in the view (each with its UTILID).</summary>
        public List<FastRow> SelectedList
        {
            get { return selectedList; }
            set
            {
                selectedList = value;
                ListItems(value, CommandFor);
            }
        }

        /// <summary>The nodes whose data is refreshed after the utilities are stopped.</summary>
        public TrlCollection TrlList { get; set; }

        private static string CommandFor(FastRow row)
        {
            return "-TERM UTILITY(" + row["UTILID"].ToString().Trim() + ")";
        }

        protected override void RunAction()
        {
            if (selectedList == null || Connection == null)
                return;
            RunCommands(selectedList.Select(CommandFor).ToList(), RefreshNodes);
        }

        private void RefreshNodes()
        {
            if (TrlList != null)
                foreach (ITrl trl in TrlList)
                {
                    CachedTrl cached = trl as CachedTrl;
                    if (cached != null)
                        cached.InvalidateCache();
                }
        }
    }
}
