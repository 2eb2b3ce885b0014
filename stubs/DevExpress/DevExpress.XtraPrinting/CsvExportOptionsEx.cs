// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraPrinting
{
    /// <summary>Options of a CSV export.</summary>
    public partial class CsvExportOptionsEx
    {
        public string Separator { get; set; } = ",";
        public DevExpress.Export.ExportType ExportType { get; set; }
        public TextExportMode TextExportMode { get; set; }
        public bool QuoteStringsWithSeparators { get; set; } = true;
    }
}
