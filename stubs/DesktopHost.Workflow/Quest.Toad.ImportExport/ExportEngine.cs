// Stand-in for the desktop host's export engine: writes each table to the file the export options name, as CSV or as an Excel workbook (.xlsx).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using Quest.FastData;

namespace Quest.Toad.ImportExport
{
    public class ExportEngine
    {
        private readonly ExportOptions options;
        private readonly FastTable[] tables;
        private volatile bool cancel;

        public ExportEngine(string exportOptionsXml, FastTable[] tables)
        {
            options = ExportOptions.FromXml(exportOptionsXml);
            this.tables = tables ?? new FastTable[0];
            LogFileName = Path.Combine(Path.GetTempPath(), "export_" + Guid.NewGuid().ToString("N") + ".log");
        }

        public bool SyncTableObjectsWithSetting { get; set; }
        public bool UseCurrentConnection { get; set; }
        public List<StatusObject> OuterExportedList { get; set; }
        public bool HadError { get; private set; }
        public Exception ExportException { get; private set; }
        public string LogFileName { get; private set; }

        public void Cancel()
        {
            cancel = true;
        }

        public void DeleteLog(string logFileName)
        {
            if (!string.IsNullOrEmpty(logFileName) && File.Exists(logFileName))
                File.Delete(logFileName);
        }

        /// <summary>Exports on the calling thread; errors are kept in ExportException.</summary>
        public void BeginExportNotInThread(EntryPointType entryPoint)
        {
            try
            {
                for (int i = 0; i < tables.Length && !cancel; i++)
                {
                    FastTable table = tables[i];
                    if (table == null)
                        continue;
                    string path = options.FullPath;
                    if (tables.Length > 1)
                        path = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_" + (i + 1) + Path.GetExtension(path));
                    // Without Overwrite an existing CSV file is an error, while an Excel export adds its sheet to the
                    // existing workbook (this stand-in's workbook has the one sheet, which it writes again).
                    if (File.Exists(path) && !options.Overwrite && options.Format == ExportFormat.Csv)
                        throw new IOException("The file '" + path + "' already exists.");
                    string dir = Path.GetDirectoryName(path);
                    if (!string.IsNullOrEmpty(dir))
                        Directory.CreateDirectory(dir);
                    if (options.Format == ExportFormat.Csv)
                        WriteCsv(table, path);
                    else
                        WriteXlsx(table, path);
                    File.AppendAllText(LogFileName, "Exported " + table.Rows.Count + " rows to " + path + Environment.NewLine);
                    if (OuterExportedList != null)
                        OuterExportedList.Add(new ExportObjectData { Table = table, FinalFileName = path, Status = "Success" });
                }
            }
            catch (Exception ex)
            {
                HadError = true;
                ExportException = ex;
            }
        }

        private static string Text(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            if (value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static void WriteCsv(FastTable table, string path)
        {
            using (StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                writer.WriteLine(string.Join(",", table.Columns.Select(c => Csv(c.ColumnName))));
                foreach (FastRow row in table.Rows)
                    writer.WriteLine(string.Join(",", row.ItemArray.Select(v => Csv(Text(v)))));
            }
        }

        private static string Csv(string text)
        {
            if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        private static void WriteXlsx(FastTable table, string path)
        {
            if (File.Exists(path))
                File.Delete(path);
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                Entry(zip, "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                Entry(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                string sheetName = SecurityElement.Escape(string.IsNullOrEmpty(table.TableName) ? "Sheet1" : (table.TableName.Length > 31 ? table.TableName.Substring(0, 31) : table.TableName));
                Entry(zip, "xl/workbook.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"" + sheetName + "\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Entry(zip, "xl/_rels/workbook.xml.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                StringBuilder sheet = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
                sheet.Append("<row r=\"1\">");
                foreach (FastColumn column in table.Columns)
                    sheet.Append(Cell(column.ColumnName));
                sheet.Append("</row>");
                int r = 2;
                foreach (FastRow row in table.Rows)
                {
                    sheet.Append("<row r=\"").Append(r++).Append("\">");
                    foreach (object value in row.ItemArray)
                        sheet.Append(Cell(value));
                    sheet.Append("</row>");
                }
                sheet.Append("</sheetData></worksheet>");
                Entry(zip, "xl/worksheets/sheet1.xml", sheet.ToString());
            }
        }

        private static string Cell(object value)
        {
            if (value == null || value is DBNull)
                return "<c/>";
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return "<c><v>" + Convert.ToString(value, CultureInfo.InvariantCulture) + "</v></c>";
                default:
                    return "<c t=\"inlineStr\"><is><t>" + SecurityElement.Escape(Text(value)) + "</t></is></c>";
            }
        }

        private static void Entry(ZipArchive zip, string name, string content)
        {
            ZipArchiveEntry entry = zip.CreateEntry(name);
            using (StreamWriter writer = new StreamWriter(entry.Open(), new UTF8Encoding(false)))
                writer.Write(content);
        }
    }
}
