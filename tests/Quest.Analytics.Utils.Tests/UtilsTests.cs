/*
 * Round-trip checks for CSV writing, GZip, the password and string encryption helpers and pipe
 * delivery. Each test works alone: temp files get a GUID name and are deleted, and pipe names get
 * a random eight-hex-digit suffix, so parallel runs cannot collide.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using Quest.Analytics.Utils;
using Quest.Analytics.Utils.Web;
using Xunit;

public class UtilsTests
{
    [Fact]
    public void CsvWriterWritesHeaderAndRowsWithNullsEmpty()
    {
        var table = new DataTable();
        table.Columns.Add("Name");
        table.Columns.Add("Qty", typeof(int));
        table.Rows.Add("bolt", 3);
        // DBNull is written as an empty field, so this row becomes nut followed by a bare comma.
        table.Rows.Add("nut", DBNull.Value);
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
        CsvFile.CsvFileWriter(table, path);
        Assert.Equal(new[] { "Name,Qty", "bolt,3", "nut," }, File.ReadAllLines(path));
        File.Delete(path);
    }

    [Fact]
    public void GZipRoundTrips()
    {
        // 5000 repeated characters compress well, so the packed array must be shorter than the
        // input.
        var data = Encoding.UTF8.GetBytes(new string('x', 5000) + "end");
        var packed = data.GZIPCompress();
        Assert.True(packed.Length < data.Length);
        Assert.Equal(data, packed.GZIPDecompress());
    }

    [Fact]
    public void AesAndTripleDesRoundTrip()
    {
        // Both calls pass false; encrypt and decrypt must agree on that flag for the text to come
        // back.
        var aes = PasswordCrypto.EncryptAES("s3cret", false);
        Assert.NotEqual("s3cret", aes);
        Assert.Equal("s3cret", PasswordCrypto.DecryptAES(aes, false));
        // A text that is not this key's ciphertext comes back empty rather than throwing.
        Assert.Equal(string.Empty, PasswordCrypto.DecryptAES(Convert.ToBase64String(new byte[16]), false));
        Assert.Equal("pa55", PasswordCrypto.Decrypt(PasswordCrypto.Encrypt("pa55")));
        // The non-ASCII ö checks that the text survives the encoding in both directions.
        Assert.Equal("wörd", StringEncryption.Decrypt(StringEncryption.Encrypt("wörd", true), true));
    }

    [Fact]
    public void PipeServerDeliversACommandToTheOtherEnd()
    {
        var name = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var received = new ManualResetEvent(false);
        PipeCommand got = null;
        using (var listener = new PipeServer(name))
        using (var sender = new PipeServer(name + "client"))
        {
            // The callback is attached before Start, so a command cannot arrive before it is set.
            listener.PipeCallback += c => { got = c; received.Set(); };
            listener.Start();
            var cmd = new PipeCommand(PipeAction.ReloadPage);
            // The parameter checks that Params travel with the command, not just the action.
            cmd.Params["page"] = "home";
            Assert.True(sender.SendCommand(cmd));
            Assert.True(received.WaitOne(5000));
        }
        // got is read after both servers are disposed; the wait above ensured the callback had
        // already set it.
        Assert.Equal(PipeAction.ReloadPage, got.Action);
        Assert.Equal("home", got.Params["page"]);
    }
}
