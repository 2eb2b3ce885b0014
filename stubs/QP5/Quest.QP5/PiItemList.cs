// Replacement for the SQL parser library QP5 (not served): the items a parse-tree query selected.
using System.Collections.Generic;

namespace Quest.QP5
{
    public class PiItemList : List<PiItem>
    {
        public PiItemList() { }
        public PiItemList(IEnumerable<PiItem> items) : base(items) { }
    }
}
