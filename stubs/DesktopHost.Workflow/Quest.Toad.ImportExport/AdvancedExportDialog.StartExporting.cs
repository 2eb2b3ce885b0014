// Stand-in for the desktop host's export dialog: the form the dimensional viewer opens on its tables (default options);
// accepted, it exports the tables (unless the caller only collects the options: DisableStartExporting).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.FastData;

namespace Quest.Toad.ImportExport
{
    public partial class AdvancedExportDialog
    {
        public AdvancedExportDialog(IList<FastTable> tables)
            : this(tables.ToList(), null)
        {
        }

        /// <summary>The export that follows an accepted dialog: the tables go to the chosen file (one file a table).</summary>
        private void StartExporting()
        {
            if (Tables == null || Tables.Count == 0)
                return;
            if (string.IsNullOrEmpty(options.FileName))
                options.FileName = string.IsNullOrEmpty(Tables[0].TableName) ? "export" : Tables[0].TableName;
            var engine = new ExportEngine(ExportOptionsXml, Tables.ToArray());
            engine.BeginExportNotInThread(EntryPointType.Application);
            if (engine.HadError)
                MessageBox.Show(engine.ExportException.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
