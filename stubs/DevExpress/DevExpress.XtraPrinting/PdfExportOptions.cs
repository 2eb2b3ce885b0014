// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraPrinting
{
    /// <summary>PDF export options.</summary>
    public class PdfExportOptions
    {
        /// <summary>Fonts (separated by ';') that are not embedded.</summary>
        public string NeverEmbeddedFonts { get; set; }
    }
}
