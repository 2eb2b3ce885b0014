// Stand-in for the desktop host's TRL helpers: the column TRLs of a table TRL (its child nodes).
using System.Collections.Generic;

namespace Quest.Toad.Trl
{
    public static partial class TrlExtensions
    {
        public static IEnumerable<ITrl> GetColumnTrls(this ITrl trl)
        {
            return trl == null ? new TrlCollection() : trl.GetTrls();
        }
    }
}
