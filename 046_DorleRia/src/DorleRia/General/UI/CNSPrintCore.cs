/*
 * Wraps DevExpress printing and export for a grid control. Printing and preview take one of two
 * routes: a supplied XtraReport filled through the overridable FillReport hook, or GridLink
 * rendering the grid into PrintSystemCore. SaveAs builds the link document first, then ExecExport
 * asks the user for a file name and format. The chosen filter string is then routed to the
 * grid-based ExportTo. The static filter strings serve both as dialog entries and as the keys
 * later compared to pick a format, so lists and comparisons must use the same fields.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;

using System.IO;
using System.Collections;
using DorleRia.Schema.Common.PlInterfaces;


using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Localization;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace DorleRia.General.UI
{
  public class CNSPrintCore
  {
    #region Print/Export properties

    /// <summary>
    /// String keys passed to ExecExport to choose which filter entry is preselected; Graphic
    /// switches the offered list to image formats.
    /// </summary>
    public class PSFileType
    {
      public const string Graphic = "Graphic";
      public const string Pdf = "Pdf";
      public const string Txt = "Txt";
      public const string Csv = "Csv";
      public const string Mht = "Mht"; 
      public const string Xls = "Xls";
      public const string Rtf = "Rtf"; 
      public const string Htm = "Htm";
    }
    
    /// <summary>
    /// Printing system that the link-based methods render into; ExecExport also reads its
    /// Document.Name as the default file name.
    /// </summary>
    private PrintingSystem m_PrintSystemCore;
    private WhoUseIt m_UsedBy;

    /// <summary>
    /// Each entry is a "description|pattern" pair for SaveFileDialog.Filter, built once from
    /// localized text; after the dialog closes, the selected entry is matched against these fields
    /// by value to decide the output format.
    /// </summary>
    private static string filterBmp = PreviewLocalizer.GetString(PreviewStringId.FileFilter_Bmp) + "|*.bmp";
    private static string filterGif = PreviewLocalizer.GetString(PreviewStringId.FileFilter_Gif) + "|*.gif";
    private static string filterJpg = PreviewLocalizer.GetString(PreviewStringId.FileFilter_Jpg) + "|*.jpg";
    private static string filterPng = PreviewLocalizer.GetString(PreviewStringId.FileFilter_Png) + "|*.png";
    private static string filterTiff = PreviewLocalizer.GetString( PreviewStringId.FileFilter_Tiff ) + "|*.tiff";
    private static string filterEmf = PreviewLocalizer.GetString( PreviewStringId.FileFilter_Emf ) + "|*.emf";
    private static string filterWmf = PreviewLocalizer.GetString( PreviewStringId.FileFilter_Wmf ) + "|*.wmf";
    private static string filterPdf = PreviewLocalizer.GetString( PreviewStringId.FileFilter_Pdf ) + " (*.pdf)|*.pdf";
    private static string filterTxt = PreviewLocalizer.GetString( PreviewStringId.FileFilter_Text ) + " (*.txt)|*.txt";
    private static string filterCsv = PreviewLocalizer.GetString( PreviewStringId.FileFilter_Csv ) + " (*.csv)|*.csv";
    private static string filterMht = PreviewLocalizer.GetString( PreviewStringId.FileFilter_Mht ) + " (*.mht)|*.mht";
    private static string filterXls = PreviewLocalizer.GetString( PreviewStringId.FileFilter_Xls ) + " (*.xls)|*.xls";
    private static string filterRtf = PreviewLocalizer.GetString( PreviewStringId.FileFilter_Rtf ) + " (*.rtf)|*.rtf";
    /// <summary>
    /// The pattern part holds two extensions, so this one entry covers both .htm and .html files.
    /// </summary>
    private static string filterHtm = PreviewLocalizer.GetString( PreviewStringId.FileFilter_Htm ) + " (*.htm, *.html)|*.htm,*.html";
    #endregion
    #region Public properties
    public PrintingSystem PrintSystemCore
    {
      get
      {
        return m_PrintSystemCore;
      }
      set
      {
        // Assigns only when the reference differs; there are no other side effects.
        if ( m_PrintSystemCore != value )
        {
          m_PrintSystemCore = value;
        }
      }
    }

    public WhoUseIt UsedBy
    {
      get
      {
        return m_UsedBy;
      }
      set
      {
        m_UsedBy = value;
      }
    }

    private PrintableComponentLink m_GridLink;

    /// <summary>
    /// Must be set before PrintGrid(grid, usedby), PreviewGrid(grid, usedby) and SaveAs, because
    /// each of them dereferences it.
    /// </summary>
    public PrintableComponentLink GridLink
    {
      get
      {
        return m_GridLink;
      }
      set
      {
        if ( m_GridLink != value )
        {
          m_GridLink = value;
        }
      }
    }
    #endregion

    #region Methods
    /// <summary>
    ///  Just clear interface method
    /// </summary>
    /// <param name="list"></param>
    protected virtual void FillReport(params object[] list)
    {
    }

    /// <summary>
    ///  "Print grid..."
    /// </summary>
    public void PrintGrid( GridControl grid, WhoUseIt usedby, object server1, object server2, XtraReport report)
    {
      // Arguments go in by position: report, the data source as an ArrayList (null if it is
      // another type), then both server objects. An override must read them in that order; the
      // base does nothing, so the report prints unchanged.
      FillReport(new object[]{ report, grid.DataSource as ArrayList, server1, server2});
      report.PrintDialog();
    }

    /// <summary>
    ///  Prints, developing grid.
    /// </summary>
    public void PrintGrid( GridControl grid, WhoUseIt usedby )
    {
      GridLink.Component = grid;
      // The document must be created before the print dialog, so that the dialog works on pages
      // built from the current grid.
      GridLink.CreateDocument( PrintSystemCore );
      PrintSystemCore.PrintDlg();
    }

    /// <summary>
    /// Prints data from virtual or column view. 
    /// Create  "full" report usedby "vitrual" view table or 'compressed'
    /// report (used by "column view)
    /// </summary>
    public void PreviewGrid(GridControl grid, WhoUseIt usedby, object server1, object server2, XtraReport report)
    {
      // Same positional argument layout as in PrintGrid; only the final call differs, showing a
      // preview instead of a print dialog.
      FillReport(new object[]{ report, grid.DataSource as ArrayList, server1, server2});
      report.ShowPreview();
    }

    /// <summary>
    ///  Show print preview.
    /// </summary>
    public void PreviewGrid( GridControl grid, WhoUseIt usedby )
    {
      GridLink.Component = grid;
      GridLink.CreateDocument( PrintSystemCore );
      // Opens the preview of the document that was just rebuilt into PrintSystemCore.
      PrintSystemCore.PreviewFormEx.Show();
    }

    /// <summary>
    ///  Copies data to clipboard, saves to htm stream and then converts htm stream to text
    /// </summary>
    public void CopyToClipboard( GridControl grid, WhoUseIt usedby )
    {
      // Holds the HTML export in memory; the finally block closes it even if the export or the
      // clipboard call throws.
      Stream stream = new MemoryStream();

      try
      {
        grid.ExportToHtml(stream);
        // ExportToHtml leaves the position at the end of the stream; without rewinding, ReadToEnd
        // would return an empty string.
        stream.Seek(0, SeekOrigin.Begin);
        StreamReader reader = new StreamReader(stream);
        string htmlText = reader.ReadToEnd();
        // The clipboard receives the HTML markup as a plain string.
        Clipboard.SetDataObject(htmlText);
      }
      finally
      {
        stream.Close();
      }
    }

    public void SaveAs( GridControl grid, WhoUseIt usedby)
    {
      GridLink.Component = grid;
      // The document is built before ExecExport so that PrintSystemCore.Document.Name is available
      // as the default file name.
      GridLink.SetDataObject( grid );
      GridLink.CreateDocument( PrintSystemCore );
      ExecExport(PSFileType.Htm, true, grid);
    }

    private string ExecExport(string fileType, bool permitHtml, GridControl Grid)
    {
      // Graphic selects the image list; every other type selects the text list, which currently
      // holds Txt and Csv.
      ArrayList allowedFilterItems = (fileType == PSFileType.Graphic) ? GetImageFilterItems() : GetFilterItems(permitHtml);
      // Finds the position of the requested format's filter in the offered list; a type not named
      // here falls back to 0. Example: Csv with the list {Txt, Csv} gives 1.
      int index = (fileType == PSFileType.Pdf) ? allowedFilterItems.IndexOf(filterPdf) :
                    (fileType == PSFileType.Txt) ? allowedFilterItems.IndexOf(filterTxt) :
                    (fileType == PSFileType.Csv) ? allowedFilterItems.IndexOf(filterCsv) :
                    (fileType == PSFileType.Mht) ? allowedFilterItems.IndexOf(filterMht) :
                    (fileType == PSFileType.Xls) ? allowedFilterItems.IndexOf(filterXls) :
                    (fileType == PSFileType.Rtf) ? allowedFilterItems.IndexOf(filterRtf) :
                    (fileType == PSFileType.Htm) ? allowedFilterItems.IndexOf(filterHtm) :
                    0;
      SaveFileDialog sfd = new SaveFileDialog();
      sfd.Title = PreviewLocalizer.GetString(PreviewStringId.DlgCaption_ExportFile);
      sfd.FileName = PrintSystemCore.Document.Name;
      sfd.Filter = string.Join("|", (string[])allowedFilterItems.ToArray(typeof(string)));
      // FilterIndex is 1-based, so the 0-based position is shifted: Csv at position 1 becomes
      // FilterIndex 2.
      sfd.FilterIndex = index + 1;
      // A cancelled dialog or an empty name returns an empty string and writes nothing.
      if (sfd.ShowDialog() != DialogResult.OK || sfd.FileName.Length == 0)
      {
        return string.Empty;
      }
      // Maps the user's 1-based choice back to its filter string, which ExportTo compares against
      // the static fields.
      string export = (string)allowedFilterItems[sfd.FilterIndex - 1];
      ExportTo(export, sfd.FileName, Grid);
      return sfd.FileName;
    }

    /// <summary>
    /// Handles only the CSV and TXT entries; any other filter string writes nothing.
    /// </summary>
    private void ExportTo(string export, string FileName, GridControl Grid)
    {
      if (export == filterCsv)
      {
        // Uses the current culture's list separator, for example "," under en-US or ";" in many
        // European cultures.
        string CSV_SEPARATOR = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;

        // If the main view is not a GridView, no header or rows are added, and the file holds only
        // line breaks.
        GridView view = Grid.MainView as GridView;
        string str = string.Empty;
        if (view != null)
        {
          for (int i = 0; i <= view.Columns.Count - 1; i++)
          {
            // Header row: each caption is escaped by CsvField and followed by the separator.
            str = str + CsvField(view.Columns[i].Caption, CSV_SEPARATOR) + CSV_SEPARATOR;
          }
        }

        str.TrimEnd(CSV_SEPARATOR.ToCharArray());
        str += "\n";

        if (view != null)
        {
          // Values 0 to RowCount-1 are passed to GetRowCellValue as row handles, one line per row.
          for (int i = 0; i <= view.RowCount - 1; i++)
          {
            for (int j = 0; j <= view.Columns.Count - 1; j++)
            {
              str = str + CsvField(view.GetRowCellValue(i, view.Columns[j]), CSV_SEPARATOR) + CSV_SEPARATOR;
            }
            str.TrimEnd(CSV_SEPARATOR.ToCharArray()); 
            str += "\n";
          }
        }

        str.TrimEnd("\n".ToCharArray());
        // Overwrites any existing file (append is false) and writes with ASCII encoding.
        using (StreamWriter sw = new StreamWriter(FileName, false, System.Text.Encoding.ASCII))
        {
          sw.Write(str);
          sw.Close();
        }
      }
      else if (export == filterTxt)
      {
        // The TXT choice writes the grid's HTML export to the chosen path.
        Grid.ExportToHtml(FileName);          
      }
    }

    /// <summary>
    /// Quotes a field when it contains the separator, a double quote, CR or LF, doubling any inner
    /// quotes. Example with ";": a"b;c becomes "a""b;c". Convert.ToString turns null into an empty
    /// string.
    /// </summary>
    private static string CsvField(object value, string separator)
    {
      string s = Convert.ToString(value);
      if (s.IndexOf(separator, StringComparison.Ordinal) >= 0 || s.IndexOf('"') >= 0 || s.IndexOf('\n') >= 0 || s.IndexOf('\r') >= 0)
      {
        s = "\"" + s.Replace("\"", "\"\"") + "\"";
      }
      return s;
    }

    /// <summary>
    /// Exports the PrintSystemCore document according to the filter string. The wait cursor is
    /// restored in the finally block even if an export throws.
    /// </summary>
    private void ExportTo(string export, string fileName)
    {
      // Yields the enum member name "Auto", which is passed as the character set for the MHT and
      // HTML exports.
      string characterSet = System.Runtime.InteropServices.CharSet.Auto.ToString();

      CursorStorage.SetCursor(Cursors.WaitCursor);
      try
        {
        if (export == filterPdf)
        {
          PrintSystemCore.ExportToPdf(fileName);
        }
        else if (export == filterTxt)
        {
          PrintSystemCore.ExportToText(fileName);
        }
        else if (export == filterCsv)
        {
          TextExportOptions options = new TextExportOptions();
          // CSV goes through the text exporter with the culture separator, and strings containing
          // the separator are quoted.
          options.Separator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
          options.QuoteStringsWithSeparators = true;
          PrintSystemCore.ExportToText(fileName, options);
        }
        else if (export == filterMht)
        {
          MhtExportOptions options = new MhtExportOptions();
          options.CharacterSet = characterSet;
          PrintSystemCore.ExportToMht(fileName, options);
        }
        else if (export == filterXls)
        {
          XlsExportOptions options = new XlsExportOptions(TextExportMode.Text);
          PrintSystemCore.ExportToXls(fileName, options);
        }
        else if (export == filterRtf)
        {
          PrintSystemCore.ExportToRtf(fileName);
        }
        else if (export == filterHtm)
        {
          HtmlExportOptions options = new HtmlExportOptions();
          options.CharacterSet = characterSet;
          PrintSystemCore.ExportToHtml(fileName, options);
        }
        else
        {
          // Anything not matched above is treated as an image format; an unknown string yields
          // null and nothing is exported.
          ImageFormat imageFormat = GetImageFormat(export);
          if (imageFormat != null)
          {
            PrintSystemCore.ExportToImage(fileName, imageFormat);
          }
        }
      }
      finally
      {
        CursorStorage.RestoreCursor();
      }
    }

    /// <summary>
    /// Maps an image filter string to its ImageFormat, or returns null if the string is not one of
    /// the image filters.
    /// </summary>
    private ImageFormat GetImageFormat(string s)
    {
      if (s == filterBmp) return ImageFormat.Bmp;
      else if (s == filterGif) return ImageFormat.Gif;
      else if (s == filterJpg) return ImageFormat.Jpeg;
      else if (s == filterPng) return ImageFormat.Png;
      else if (s == filterTiff) return ImageFormat.Tiff;
      else if (s == filterEmf) return ImageFormat.Emf;
      else if (s == filterWmf) return ImageFormat.Wmf;
      return null;
    }

    private ArrayList GetFilterItems(bool permitHtml)
    {
      // Returns a new list on each call; the order Txt then Csv fixes the indices used in
      // ExecExport.
      ArrayList res = new ArrayList(new string[] { filterTxt, filterCsv });
      return res;
    }

    private ArrayList GetImageFilterItems()
    {
      // The order here fixes the FilterIndex values for image exports: Bmp is 1 and Wmf is 7.
      return new ArrayList(new string[] { filterBmp, filterGif, filterJpg, filterPng, filterTiff, filterEmf, filterWmf });
    }
    #endregion
  }
}
