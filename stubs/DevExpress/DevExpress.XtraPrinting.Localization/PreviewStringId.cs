// Stand-in for DevExpress XtraPrinting (not served): the names of the preview's texts.
namespace DevExpress.XtraPrinting.Localization
{
    public enum PreviewStringId
    {
        FileFilter_Bmp, FileFilter_Gif, FileFilter_Jpg, FileFilter_Png, FileFilter_Tiff, FileFilter_Emf, FileFilter_Wmf,
        FileFilter_Pdf, FileFilter_Text, FileFilter_Csv, FileFilter_Mht, FileFilter_Xls, FileFilter_Rtf, FileFilter_Htm,
        DlgCaption_ExportFile
    }
}
