// Stand-in for the desktop host's export dialog: the form the dimensional viewer opens on its tables (default options).
using System.Collections.Generic;
using System.Linq;
using Quest.FastData;

namespace Quest.Toad.ImportExport
{
    public partial class AdvancedExportDialog
    {
        public AdvancedExportDialog(IList<FastTable> tables)
            : this(tables.ToList(), null)
        {
        }
    }
}
