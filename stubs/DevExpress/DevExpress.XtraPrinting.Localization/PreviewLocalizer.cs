// Stand-in for DevExpress XtraPrinting (not served): the preview's texts in English.
namespace DevExpress.XtraPrinting.Localization
{
    public static partial class PreviewLocalizer
    {
        public static string GetString(PreviewStringId id)
        {
            switch (id)
            {
                case PreviewStringId.FileFilter_Bmp: return "BMP Bitmap Format";
                case PreviewStringId.FileFilter_Gif: return "GIF Graphics Interchange Format";
                case PreviewStringId.FileFilter_Jpg: return "JPEG File Interchange Format";
                case PreviewStringId.FileFilter_Png: return "PNG Portable Network Graphics Format";
                case PreviewStringId.FileFilter_Tiff: return "TIFF Tag Image File Format";
                case PreviewStringId.FileFilter_Emf: return "EMF Enhanced Windows Metafile";
                case PreviewStringId.FileFilter_Wmf: return "WMF Windows Metafile";
                case PreviewStringId.FileFilter_Pdf: return "PDF Document";
                case PreviewStringId.FileFilter_Text: return "Text Document";
                case PreviewStringId.FileFilter_Csv: return "CSV Document";
                case PreviewStringId.FileFilter_Mht: return "MHT Document";
                case PreviewStringId.FileFilter_Xls: return "XLS Document";
                case PreviewStringId.FileFilter_Rtf: return "Rich Text Document";
                case PreviewStringId.FileFilter_Htm: return "HTML Document";
                case PreviewStringId.DlgCaption_ExportFile: return "Export To";
                // Ids without a case give their enum name, whereas DevExpress gives a localized
                // text for every id.
                default: return id.ToString();
            }
        }
    }
}
