/*
 * Writes a one-row table to a temporary CSV file through both writer overloads, DataTable and
 * IDataReader, and reads the lines back; each file gets a GUID name and is deleted afterwards.
 */
using System;
using System.Data;
using System.IO;
using Quest.Analytics.Utils;
using Xunit;

public class CsvFileMendTests
{
    static DataTable Table()
    {
        var table = new DataTable();
        table.Columns.Add("Name");
        table.Columns.Add("Note");
        // The first value holds a comma and the second embedded quotes, the two cases that force
        // quoting.
        table.Rows.Add("bolt, M6", "say \"hi\"");
        return table;
    }

    [Fact]
    public void ValuesWithCommaOrQuoteAreQuoted()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
        CsvFile.CsvFileWriter(Table(), path);
        // Inner quotes are doubled, so say "hi" is written as "say ""hi""" inside its own quotes.
        Assert.Equal(new[] { "Name,Note", "\"bolt, M6\",\"say \"\"hi\"\"\"" }, File.ReadAllLines(path));
        File.Delete(path);
    }

    [Fact]
    public void ReaderExportHeaderHoldsColumnNames()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
        using (var reader = Table().CreateDataReader())
            CsvFile.CsvFileWriter(reader, path);
        // The reader overload takes its header from the reader's field names.
        Assert.Equal("Name,Note", File.ReadAllLines(path)[0]);
        File.Delete(path);
    }
}
