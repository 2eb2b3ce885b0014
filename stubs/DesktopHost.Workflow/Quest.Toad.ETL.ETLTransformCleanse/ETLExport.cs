// Stand-in for the desktop host's Transform and Cleanse export: writes a run's rows to the file its export options name.
using System;
using System.IO;
using System.Text;
using System.Threading;
using Quest.FastData;
using Quest.FastETL;
using Quest.Toad.ETL;
using Quest.Toad.ImportExport;

namespace Quest.Toad.ETL.ETLTransformCleanse
{
    /// <summary>Exports the rows of a transform-and-cleanse run (CSV text here) in the background.</summary>
    public class ETLExport
    {
        private readonly ETLExceptionOptions errorOptions;

        public ETLExport(ETLExceptionOptions errorOptions)
        {
            this.errorOptions = errorOptions;
        }

        public bool Processing { get; private set; }

        public Exception ExportException { get; private set; }

        /// <summary>Starts writing the source's rows to the file of the export options (XML); the file name goes to source.FileName.</summary>
        public void StartExport(ETLActiveSource source, string exportOptionsXml, bool overwrite)
        {
            Processing = true;
            ExportException = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    ExportOptions options = ExportOptions.FromXml(exportOptionsXml);
                    FastTable table = source.WaitForInitialTable();
                    string file = options.FullPath;
                    if (File.Exists(file) && !overwrite)
                        throw new IOException("File " + file + " already exists.");
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < table.Columns.Count; i++)
                        sb.Append(i > 0 ? "," : string.Empty).Append(Quote(table.Columns[i].ColumnName));
                    sb.AppendLine();
                    foreach (FastRow row in table)
                    {
                        for (int i = 0; i < table.Columns.Count; i++)
                            sb.Append(i > 0 ? "," : string.Empty).Append(Quote(Convert.ToString(row[i])));
                        sb.AppendLine();
                    }
                    File.WriteAllText(file, sb.ToString());
                    source.FileName = file;
                }
                catch (Exception ex)
                {
                    ExportException = ex;
                }
                finally
                {
                    Processing = false;
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private static string Quote(string value)
        {
            value = value ?? string.Empty;
            return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }
}
