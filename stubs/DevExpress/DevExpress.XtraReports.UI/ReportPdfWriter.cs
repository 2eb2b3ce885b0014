// Stand-in for DevExpress XtraReports (not served): lays the report's tables out as text lines on Letter pages and writes them as a PDF (Helvetica, no embedded fonts).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// Write converts the report's sizes from hundredths of an inch to points (times 0.72, so 850
    /// by 1100 becomes 612 by 792) and collects text lines: one per table row and data record, or,
    /// with no data, the preview's wrapped rows. It then splits the lines into pages, repeats the
    /// page-header rows at the top of each page, and WritePdf writes the pages out. Unlike
    /// DevExpress's PDF export, in data mode only table cells in the detail and page-header bands
    /// print, and other controls and bands are skipped. Fonts, colors, borders and alignment are
    /// ignored.
    /// </summary>
    internal sealed class ReportPdfWriter
    {
        private const float FontSize = 9f;
        private const float LineHeight = 14f;
        private readonly XtraReport report;

        internal ReportPdfWriter(XtraReport report)
        {
            this.report = report;
        }

        internal void Write(string path)
        {
            float pageWidth = report.PageWidth * 0.72f;
            float pageHeight = report.PageHeight * 0.72f;
            float left = report.Margins.Left * 0.72f;
            float top = pageHeight - report.Margins.Top * 0.72f;
            float bottom = report.Margins.Bottom * 0.72f;

            Band detail = report.Bands[BandKind.Detail];
            DataView data = Data(report.DataSource);
            // A report without data prints what its preview shows, its page header among its other rows, once.
            bool asPreview = detail != null && data == null;

            List<string[]> header = new List<string[]>();
            List<float[]> headerWidths = new List<float[]>();
            Band pageHeader = report.Bands[BandKind.PageHeader];
            if (pageHeader != null && !asPreview)
                foreach (XRControl c in pageHeader.Controls)
                    foreach (XRTableRow row in Rows(c))
                    {
                        header.Add(CellTexts(row, null));
                        headerWidths.Add(CellWidths(row));
                    }

            List<string[]> lines = new List<string[]>();
            List<float[]> widths = new List<float[]>();
            if (asPreview)
            {
                // Every band's rows, panels and cell-held controls included: a cell as wide as it is set, the cells
                // without a width sharing the rest, and a cell's text carried on to further lines, as a growing cell does.
                float usable = pageWidth - left - report.Margins.Right * 0.72f;
                foreach (XRControl[] row in report.ReportCells())
                {
                    float[] rowWidths = Array.ConvertAll(row, cell => cell.Width * 0.72f);
                    float set = 0;
                    int unset = 0;
                    foreach (float w in rowWidths)
                        if (w > 0) set += w; else unset++;
                    for (int i = 0; i < rowWidths.Length; i++)
                        if (rowWidths[i] <= 0)
                            rowWidths[i] = Math.Max(usable - set, 0) / unset;
                    List<string>[] cellLines = new List<string>[row.Length];
                    int count = 0;
                    for (int i = 0; i < row.Length; i++)
                    {
                        cellLines[i] = Wrap(row[i].Text, rowWidths[i] - 4);
                        count = Math.Max(count, cellLines[i].Count);
                    }
                    for (int l = 0; l < count; l++)
                    {
                        lines.Add(Array.ConvertAll(cellLines, cell => l < cell.Count ? cell[l] : string.Empty));
                        widths.Add(rowWidths);
                    }
                }
            }
            else if (detail != null)
            {
                foreach (DataRowView record in data)
                    foreach (XRControl c in detail.Controls)
                        foreach (XRTableRow row in Rows(c))
                        {
                            lines.Add(CellTexts(row, record));
                            widths.Add(CellWidths(row));
                        }
            }

            List<StringBuilder> pages = new List<StringBuilder>();
            StringBuilder page = null;
            float y = 0;
            for (int i = 0; i < lines.Count || page == null; i++)
            {
                if (page == null || y - LineHeight < bottom)
                {
                    page = new StringBuilder();
                    pages.Add(page);
                    y = top;
                    for (int h = 0; h < header.Count; h++)
                    {
                        WriteLine(page, header[h], headerWidths[h], left, y);
                        y -= LineHeight;
                    }
                }
                if (i < lines.Count)
                {
                    WriteLine(page, lines[i], widths[i], left, y);
                    y -= LineHeight;
                }
            }
            WritePdf(path, pages, pageWidth, pageHeight);
        }

        private static IEnumerable<XRTableRow> Rows(XRControl control)
        {
            XRTable table = control as XRTable;
            if (table != null && table.Visible)
                foreach (XRTableRow row in table.Rows)
                    yield return row;
        }

        private static string[] CellTexts(XRTableRow row, DataRowView record)
        {
            string[] texts = new string[row.Cells.Count];
            for (int i = 0; i < texts.Length; i++)
            {
                XRTableCell cell = row.Cells[i];
                XRBinding binding = cell.DataBindings["Text"];
                if (binding != null && record != null && record.DataView.Table.Columns.Contains(binding.DataMember))
                    texts[i] = Convert.ToString(record[binding.DataMember], CultureInfo.CurrentCulture);
                else
                    texts[i] = cell.Text ?? string.Empty;
            }
            return texts;
        }

        private static float[] CellWidths(XRTableRow row)
        {
            float[] w = new float[row.Cells.Count];
            for (int i = 0; i < w.Length; i++)
                w[i] = row.Cells[i].Width * 0.72f;
            return w;
        }

        private static DataView Data(object source)
        {
            if (source == null)
                return null;
            DataView view = source as DataView;
            if (view != null)
                return view;
            DataTable table = source as DataTable;
            if (table != null)
                return table.DefaultView;
            IListSource listSource = source as IListSource;
            if (listSource != null)
                return Data(listSource.GetList());
            return null;
        }

        private static void WriteLine(StringBuilder page, string[] texts, float[] widths, float left, float y)
        {
            float x = left;
            for (int i = 0; i < texts.Length; i++)
            {
                float width = widths[i] > 0 ? widths[i] : 80f;
                // A data-mode cell is cut to the text that fits its width, so a record's row
                // always takes one line, while DevExpress grows a CanGrow cell to show the rest.
                string text = Fit(texts[i], width);
                page.AppendFormat(CultureInfo.InvariantCulture, "BT /F1 {0} Tf {1:0.##} {2:0.##} Td ({3}) Tj ET\n", FontSize, x + 2, y, Escape(text));
                x += width;
            }
        }

        private static string Fit(string text, float width)
        {
            text = text.Replace("\t", "    ");
            int length = 0;
            for (float used = 0; length < text.Length && (used += CharWidth(text[length])) <= width; )
                length++;
            return text.Substring(0, Math.Max(length, Math.Min(1, text.Length)));
        }

        /// <summary>A cell's text as the lines it takes at the width: its own lines, each broken after the last word that fits.</summary>
        private static List<string> Wrap(string text, float width)
        {
            List<string> lines = new List<string>();
            foreach (string paragraph in (text ?? string.Empty).Replace("\r", string.Empty).Replace("\t", "    ").Split('\n'))
            {
                string rest = paragraph;
                do
                {
                    string line = Fit(rest, width);
                    int space = line.Length < rest.Length ? line.LastIndexOf(' ') : -1;
                    if (space > 0)
                        line = line.Substring(0, space + 1);
                    lines.Add(line.TrimEnd());
                    rest = rest.Substring(line.Length);
                }
                while (rest.Length > 0);
            }
            return lines;
        }

        // Helvetica's advance widths (thousandths of the font size) of the characters from the space to the tilde.
        private static readonly short[] HelveticaWidths =
        {
            278, 278, 355, 556, 556, 889, 667, 191, 333, 333, 389, 584, 278, 333, 278, 278,
            556, 556, 556, 556, 556, 556, 556, 556, 556, 556, 278, 278, 584, 584, 584, 556,
            1015, 667, 667, 722, 722, 667, 611, 778, 722, 278, 500, 667, 556, 833, 722, 778,
            667, 778, 722, 667, 611, 722, 667, 944, 667, 667, 611, 278, 278, 278, 469, 556,
            333, 556, 556, 500, 556, 556, 278, 556, 556, 222, 222, 500, 222, 833, 556, 556,
            556, 556, 333, 500, 278, 556, 500, 722, 500, 500, 500, 334, 260, 334, 584
        };

        private static float CharWidth(char c)
        {
            return (c >= 32 && c <= 126 ? HelveticaWidths[c - 32] : 556) * FontSize / 1000f;
        }

        private static string Escape(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '(' || c == ')' || c == '\\')
                    sb.Append('\\').Append(c);
                else if (c < 32 || c > 126)
                    sb.Append('?');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        private static void WritePdf(string path, List<StringBuilder> pages, float width, float height)
        {
            List<string> objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
                kids.AppendFormat("{0} 0 R ", 4 + i * 2);
            objects.Add(string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", kids.ToString().Trim(), pages.Count));
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            foreach (StringBuilder page in pages)
            {
                string content = page.ToString();
                objects.Add(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.##} {1:0.##}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>",
                    width, height, objects.Count + 2));
                objects.Add(string.Format("<< /Length {0} >>\nstream\n{1}endstream", Encoding.ASCII.GetByteCount(content), content));
            }

            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                List<long> offsets = new List<long>();
                Write(fs, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(fs.Position);
                    Write(fs, string.Format("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]));
                }
                long xref = fs.Position;
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1);
                foreach (long offset in offsets)
                    sb.AppendFormat("{0:D10} 00000 n \n", offset);
                sb.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Count + 1, xref);
                Write(fs, sb.ToString());
            }
        }

        private static void Write(Stream s, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            s.Write(bytes, 0, bytes.Length);
        }
    }
}
