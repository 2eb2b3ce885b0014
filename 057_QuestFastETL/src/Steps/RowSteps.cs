/*
 * Row-level steps built on the expression step. A filter and a deduplicator each split rows
 * between a main output and a second output. A search-and-replace step works on one column, a
 * column splitter reshapes the schema, and a CSV target writes a file. Steps without an expression
 * override Evaluate to return null and use column positions resolved once when the schema arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Quest.FastData;

namespace Quest.FastETL.Steps
{
    /// <summary>Sends rows whose expression is true to the first output and the others to the second.</summary>
    public class FilterStep : ExpressionRowStep
    {
        private readonly BaseOutput rejected = new BaseOutput("Filtered out");
        private FastTable schema;

        public override IETLOutput[] Outputs { get { return new IETLOutput[] { this, rejected }; } }
        protected override string ElementName { get { return "Filter"; } }

        protected override FastTable CreateOutputSchema(ETLEngine engine, FastTable table)
        {
            schema = table;
            // The second output gets its own copy of the schema, while the main output gets the
            // table itself.
            if (rejected.Input != null) rejected.Input.SetSchema(engine, table.Clone());
            return table;
        }

        protected override void ProcessRow(ETLEngine engine, object result, object[] row)
        {
            // Only a boolean true passes. False, a non-boolean value or an evaluation exception
            // all go to the rejected output.
            if (result is bool && (bool)result) SendRow(engine, row);
            else engine.SendRow(rejected, row);
        }

        protected override void LoadCompleted(ETLEngine engine)
        {
            // Both outputs are told the load has finished, the second one first.
            rejected.LoadCompleted(engine);
            base.LoadCompleted(engine);
        }
    }

    /// <summary>Passes on the first row of each set of equal key column values; repeats go to the second output.</summary>
    public class DeduplicateStep : ExpressionRowStep, IETLStepColumns
    {
        private readonly BaseOutput duplicates = new BaseOutput("Duplicates");
        private readonly HashSet<string> seen = new HashSet<string>();
        private int[] keyColumns;

        public string[] KeyColumns { get; set; }
        public override IETLOutput[] Outputs { get { return new IETLOutput[] { this, duplicates }; } }
        protected override string ElementName { get { return "Deduplicate"; } }

        ETLStepColumnsTypeEnum IETLStepColumns.ColumnTypes { get { return ETLStepColumnsTypeEnum.MultipleColumns; } }
        string[] IETLStepColumns.Columns { get { return KeyColumns; } set { KeyColumns = value; } }

        protected override object Evaluate(object[] row) { return null; }

        protected override FastTable CreateOutputSchema(ETLEngine engine, FastTable table)
        {
            // Clearing here drops the keys from any earlier run when a new schema arrives.
            seen.Clear();
            // When no key columns are set, all columns form the key.
            keyColumns = (KeyColumns == null || KeyColumns.Length == 0)
                ? Enumerable.Range(0, table.Columns.Count).ToArray()
                : KeyColumns.Select(c => GetColumn(table, c)).ToArray();
            if (duplicates.Input != null) duplicates.Input.SetSchema(engine, table.Clone());
            return table;
        }

        protected override void ProcessRow(ETLEngine engine, object result, object[] row)
        {
            string key = string.Join("\u0001", keyColumns.Select(i => Convert.ToString(row[i])));
            // HashSet.Add returns false for a key already seen, so the first row with a key passes
            // and later rows with that key go to Duplicates.
            if (seen.Add(key)) SendRow(engine, row);
            else engine.SendRow(duplicates, row);
        }

        protected override void LoadCompleted(ETLEngine engine)
        {
            duplicates.LoadCompleted(engine);
            base.LoadCompleted(engine);
        }
    }

    /// <summary>Replaces text in one column.</summary>
    public class SearchReplaceStep : ExpressionRowStep
    {
        private int column;

        public string ColumnName { get; set; }
        public string SearchText { get; set; }
        public string ReplaceText { get; set; }
        protected override string ElementName { get { return "SearchReplace"; } }

        protected override object Evaluate(object[] row) { return null; }

        protected override FastTable CreateOutputSchema(ETLEngine engine, FastTable table)
        {
            column = GetColumn(table, ColumnName);
            return table;
        }

        protected override void ProcessRow(ETLEngine engine, object result, object[] row)
        {
            // Only string values are changed. Skipping an empty SearchText avoids the exception
            // string.Replace throws for an empty search value, and a null ReplaceText removes the
            // found text.
            var s = column >= 0 ? row[column] as string : null;
            if (s != null && !string.IsNullOrEmpty(SearchText)) row[column] = s.Replace(SearchText, ReplaceText ?? "");
            // The row array is changed in place before it is sent.
            SendRow(engine, row);
        }
    }

    /// <summary>How a split column step cuts a column and which columns it drops afterwards.</summary>
    public class SplitExpression
    {
        public string ColumnName { get; set; }
        public string Separator { get; set; }
        public string[] NewColumns { get; set; }
        public List<string> ColumnsToDrop { get; set; } = new List<string>();
    }

    /// <summary>Cuts one column at a separator into new columns and drops the listed columns.</summary>
    public class SplitColumnStep : ExpressionRowStep
    {
        private int source;
        private int[] kept;

        public SplitExpression SplitExpression { get; set; } = new SplitExpression();
        protected override string ElementName { get { return "SplitColumn"; } }

        protected override object Evaluate(object[] row) { return null; }

        protected override FastTable CreateOutputSchema(ETLEngine engine, FastTable table)
        {
            source = GetColumn(table, SplitExpression.ColumnName);
            var output = new FastTable(table.TableName);
            // The output keeps the input columns not listed for dropping, in their order, then
            // adds the new columns as strings. For example, input Id, Name with Name dropped and
            // new columns First, Last gives Id, First, Last.
            kept = Enumerable.Range(0, table.Columns.Count).Where(i => !SplitExpression.ColumnsToDrop.Contains(table.Columns[i].ColumnName)).ToArray();
            foreach (int i in kept) output.Columns.Add(table.Columns[i].Clone());
            foreach (var c in SplitExpression.NewColumns ?? new string[0]) output.Columns.Add(c, typeof(string));
            return output;
        }

        protected override void ProcessRow(ETLEngine engine, object result, object[] row)
        {
            int n = (SplitExpression.NewColumns ?? new string[0]).Length;
            // A comma is used when no separator is set. Cutting "Ann Lee Smith" at a space into
            // two new columns gives "Ann", "Lee"; parts beyond the new columns are dropped, and
            // missing parts become null.
            var parts = (Convert.ToString(row[source]) ?? "").Split(new[] { SplitExpression.Separator ?? "," }, StringSplitOptions.None);
            // Source refers to a position in the input row, so the split column can be dropped
            // from the output and still be read.
            SendRow(engine, kept.Select(i => row[i]).Concat(Enumerable.Range(0, n).Select(i => (object)(i < parts.Length ? parts[i] : null))).ToArray());
        }
    }

    /// <summary>Writes the rows it gets to a CSV file.</summary>
    public class CsvExportStep : FastTableOutput
    {
        public string FileName { get; set; }

        /// <summary>The file written: FileName, with a number added when a file of that name already exists.</summary>
        public string UniqueFileName { get; private set; }

        protected override string ElementName { get { return "CsvExport"; } }

        public override void LoadCompleted(ETLEngine engine)
        {
            base.LoadCompleted(engine);
            // A relative FileName is placed under the error options' output folder when the engine
            // has error options.
            string folder = engine.ErrorOptions != null && !Path.IsPathRooted(FileName) ? engine.ErrorOptions.OutputFolder ?? "" : "";
            string path = Path.Combine(folder, FileName);
            UniqueFileName = path;
            // An existing file is not overwritten: if report.csv exists, report_1.csv is tried,
            // then report_2.csv, until a free name is found.
            for (int i = 1; File.Exists(UniqueFileName); i++)
                UniqueFileName = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_" + i + Path.GetExtension(path));
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(",", Table.Columns.Select(c => Quote(c.ColumnName))));
            foreach (FastRow r in Table) sb.AppendLine(string.Join(",", r.ItemArray.Select(v => Quote(Convert.ToString(v)))));
            File.WriteAllText(UniqueFileName, sb.ToString());
        }

        private static string Quote(string s)
        {
            s = s ?? "";
            // A field holding a comma, quote or line break is wrapped in quotes with its quotes
            // doubled, so a"b becomes "a""b"; a null becomes an empty field.
            return s.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
        }
    }
}
