using System.Collections.Generic;
using Quest.Toad.Trl;

namespace DesktopStart
{
    /// <summary>The child nodes of a browser node: its list (ITrlList) when it is one, else its own GetTrls.</summary>
    public static class Nodes
    {
        public static IEnumerable<ITrl> Children(ITrl trl)
        {
            var trlList = trl as ITrlList;
            TrlCollection children = trlList != null ? trlList.GetTrls() : trl.GetTrls();
            return children ?? new TrlCollection();
        }
    }
}
