/*
 * Opens the dataset editor of the z/OS unload options for a tablespace whose image copy list is
 * empty, closes it, and writes the editor's result back. The dataset, volume and sequence that
 * were entered as one pipe-joined value must remain split into their three properties.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.DB2.Utilities.Unload;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The z/OS unload options: the source image copy picked from the list.</summary>
    public class UnloadCOGeneralPropZOSMendTests
    {
        [Fact]
        public void ClosingTheImageCopyList_KeepsDatasetVolumeAndSequence()
        {
            DB2AnsweringConnection.Start();
            // The tablespace has no further image copies listed.
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", query => DB2AnsweringConnection.Rows(
                new[] { "DSNAME", "FILESEQNO", "DSVOLSER", "START_RBA", "ICTYPE", "TIMESTAMP" }));
            // Dataset is given as name|volume|sequence, and the asserts expect the three parts in
            // Dataset, VolSer and SeqNo.
            var options = new UnloadCOGeneralPropZos(conn, TrlScheme.CreateTrl(conn.TypeTrlPath + "TABLESPACE/DB1/TS1", conn)) { Dataset = "APP.COPY1|VOL001|1" };
            PropertyDescriptor dataset = TypeDescriptor.GetProperties(options)["Dataset"];

            // The editor helper from the recover test opens and closes the UI editor, and its
            // result goes back through the descriptor as the grid would send it.
            dataset.SetValue(options, RecoverCmdPropertiesZOSMendTests.EditAndClose((UITypeEditor)dataset.GetEditor(typeof(UITypeEditor)), options, options.Dataset));

            Assert.Equal(new[] { "APP.COPY1", "VOL001", "1" }, new[] { options.Dataset, options.VolSer, options.SeqNo });
        }
    }
}
