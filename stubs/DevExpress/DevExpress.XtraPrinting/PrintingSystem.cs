// Stand-in for DevExpress XtraPrinting (not served): the document a report or a printable control is laid out
// into, and its exports (text, CSV, HTML/MHT, RTF, XLS as tab-separated text, PDF through the report writer,
// images of the text).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public partial class PrintingSystem : Component
    {
        private readonly PrintingSystemDocument m_document = new PrintingSystemDocument();

        public PrintingSystemDocument Document { get { return m_document; } }

        /// <summary>Gives the rows of the document (each a list of cell texts); set by the report or link that fills it.</summary>
        public Func<IEnumerable<string[]>> RowsProvider { get; set; }

        /// <summary>Writes the document as PDF; set by a report.</summary>
        public Action<string> PdfWriter { get; set; }

        public Form PreviewFormEx
        {
            get
            {
                Form form = new Form { Text = Document.Name ?? "Preview", Width = 800, Height = 600 };
                form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = ToText("\t"), Font = new Font(FontFamily.GenericMonospace, 9f) });
                return form;
            }
        }

        public void PrintDlg()
        {
            // Only shows the dialog and prints nothing, unlike DevExpress, which prints the
            // document once the dialog is confirmed.
            using (PrintDialog dialog = new PrintDialog())
                dialog.ShowDialog();
        }

        private IEnumerable<string[]> Rows()
        {
            return RowsProvider == null ? Enumerable.Empty<string[]>() : RowsProvider();
        }

        private string ToText(string separator)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string[] row in Rows())
                sb.AppendLine(string.Join(separator, row));
            return sb.ToString();
        }

        public void ExportToText(string fileName)
        {
            File.WriteAllText(fileName, ToText("\t"));
        }

        public void ExportToText(string fileName, TextExportOptions options)
        {
            string sep = options.Separator ?? "\t";
            StringBuilder sb = new StringBuilder();
            foreach (string[] row in Rows())
                sb.AppendLine(string.Join(sep, row.Select(c => options.QuoteStringsWithSeparators && c != null && c.Contains(sep) ? "\"" + c.Replace("\"", "\"\"") + "\"" : c)));
            File.WriteAllText(fileName, sb.ToString());
        }

        public void ExportToCsv(string fileName)
        {
            ExportToText(fileName, new TextExportOptions { Separator = ",", QuoteStringsWithSeparators = true });
        }

        private string ToHtml()
        {
            StringBuilder sb = new StringBuilder("<html><head><title>" + WebUtility.HtmlEncode(Document.Name ?? string.Empty) + "</title></head><body><table>");
            foreach (string[] row in Rows())
                sb.Append("<tr>" + string.Concat(row.Select(c => "<td>" + WebUtility.HtmlEncode(c ?? string.Empty) + "</td>")) + "</tr>");
            return sb.Append("</table></body></html>").ToString();
        }

        public void ExportToHtml(string fileName) { File.WriteAllText(fileName, ToHtml()); }
        public void ExportToHtml(string fileName, HtmlExportOptions options) { File.WriteAllText(fileName, ToHtml(), Encoding.GetEncoding(options.CharacterSet ?? "utf-8")); }

        public void ExportToMht(string fileName) { ExportToMht(fileName, new MhtExportOptions()); }

        public void ExportToMht(string fileName, MhtExportOptions options)
        {
            string body = ToHtml();
            File.WriteAllText(fileName, "MIME-Version: 1.0\r\nContent-Type: text/html; charset=\"" + (options.CharacterSet ?? "utf-8") + "\"\r\n\r\n" + body);
        }

        public void ExportToRtf(string fileName)
        {
            using (RichTextBox box = new RichTextBox())
            {
                // The RTF holds the document as plain tab-separated text, without the table layout
                // DevExpress exports.
                box.Text = ToText("\t");
                box.SaveFile(fileName, RichTextBoxStreamType.RichText);
            }
        }

        /// <summary>
        /// Writes tab-separated text, not an Excel workbook as DevExpress does.
        /// </summary>
        public void ExportToXls(string fileName) { ExportToText(fileName); }
        public void ExportToXls(string fileName, XlsExportOptions options) { ExportToText(fileName); }
        public void ExportToXlsx(string fileName) { ExportToText(fileName); }

        public void ExportToPdf(string fileName)
        {
            if (PdfWriter != null)
                PdfWriter(fileName);
            else
                ExportToText(fileName);
        }

        public void ExportToImage(string fileName, ImageFormat format)
        {
            string text = ToText("    ");
            using (Font font = new Font(FontFamily.GenericMonospace, 9f))
            {
                Size size;
                using (Bitmap probe = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(probe))
                    size = Size.Ceiling(g.MeasureString(text.Length == 0 ? " " : text, font));
                using (Bitmap bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height)))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.White);
                        g.DrawString(text, font, Brushes.Black, 0, 0);
                    }
                    bitmap.Save(fileName, format);
                }
            }
        }
    }

    /// <summary>The document of a printing system: its name and its first bookmark.</summary>
    public partial class PrintingSystemDocument
    {
        public string Name { get; set; } = "Document";
        public string Bookmark { get; set; }
    }
}
