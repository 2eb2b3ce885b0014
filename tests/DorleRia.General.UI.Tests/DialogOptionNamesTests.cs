using System;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.Tests;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class DialogOptionNamesTests
    {
        private static CompareStatus CustomerStatus(bool ignoreRemarks)
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);\nCOMMENT ON TABLE APP.CUSTOMER IS 'people';",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL);\nCOMMENT ON TABLE APP.CUSTOMER IS 'clients';", r =>
                {
                    var settings = new PropertySettings();
                    settings.CommonPL.IgnoreRemarks = ignoreRemarks;
                    settings.CommonPL.Save(r.PLSettings);
                });
            return rm.GetFullPairList().Single(p => p.FullID.Name == "CUSTOMER").GetCompareStatus();
        }

        /// <summary>
        /// The options dialog's "ignore remarks" (saved under the dialog's option name) reaches the compare: two
        /// tables that differ only in their comment are identical with it on and different with it off.
        /// </summary>
        [Fact]
        public void IgnoreRemarksFromTheDialog_CommentOnlyDifferenceIgnored()
        {
            Assert.Equal(CompareStatus.Identical, CustomerStatus(true));
            Assert.Equal(CompareStatus.Different, CustomerStatus(false));
        }
    }
}
