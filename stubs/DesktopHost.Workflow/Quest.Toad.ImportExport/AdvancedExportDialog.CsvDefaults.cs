// Stand-in for the desktop host's export dialog: what the automation designer calls.
using System.Collections.Generic;
using Quest.FastData;

namespace Quest.Toad.ImportExport
{
    public partial class AdvancedExportDialog
    {
        /// <summary>The dialog over the export options (XML), without tables.</summary>
        public AdvancedExportDialog(string exportOptionsXml) : this(new List<FastTable>(), exportOptionsXml)
        {
        }

        /// <summary>Makes the export a CSV file with the quote character and a header row.</summary>
        public void SetCSVDefaults(string quoteCharacter, bool includeHeader)
        {
            options.Format = ExportFormat.Csv;
            options.FileExtension = ".csv";
            CsvQuoteCharacter = quoteCharacter;
            CsvIncludeHeader = includeHeader;
        }

        public string CsvQuoteCharacter { get; private set; }

        public bool CsvIncludeHeader { get; private set; }
    }
}
