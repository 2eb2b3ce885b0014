using System.Collections;
using DevExpress.XtraReports.UI;

namespace Quest.Toad.DB2.BatchAnalysis
{
    /// <summary>
    /// Base of the analysis reports: a report over a list of report items (one detail row each),
    /// saved as a PDF file.
    /// </summary>
    public class ItemsXtraReport : XtraReport
    {
        public ItemsXtraReport(IEnumerable items)
        {
            DataSource = items;
        }

        /// <summary>Writes the report to the file (PDF).</summary>
        public void Save(string fileName)
        {
            ExportToPdf(fileName);
        }
    }
}
