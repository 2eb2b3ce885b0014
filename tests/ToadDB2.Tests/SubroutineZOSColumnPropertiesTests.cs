using System;
using System.Data;
using System.Linq;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Doe.SubroutineZOS;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>z/OS routine editor: a returned table column typed by a distinct type, and its AS LOCATOR option.</summary>
    public class SubroutineZOSColumnPropertiesTests
    {
        /// <summary>
        /// A z/OS connection with no server whose catalog knows two distinct types: APP.PHOTO sourced on BLOB and
        /// APP.MONEY sourced on INTEGER. The program's start (its loader on plugins.txt) runs first.
        /// </summary>
        private static DB2ToadConnection Zos()
        {
            DB2AnsweringConnection.Start();
            return DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", command =>
            {
                var table = new DataTable();
                if (command.CommandText.Contains("SYSDATATYPES"))
                {
                    table.Columns.Add("NAME");
                    table.Columns.Add("SOURCETYPEID", typeof(int));
                    string name = command.Parameters.Cast<IDataParameter>().Select(p => Convert.ToString(p.Value)).FirstOrDefault(v => v == "PHOTO" || v == "MONEY");
                    if (name != null) table.Rows.Add(name, name == "PHOTO" ? 404 : 500);
                }
                return table;
            });
        }

        [Fact]
        public void DistinctTypeChangedFromLobToInteger_DropsTheLocator()
        {
            var conn = Zos();
            var owner = new SubroutineZOSProperties { Schema = "APP" };
            var column = new ColumnProperties(owner, conn) { Name = "PICTURE" };
            column.DatatypeTrl = ((ITrlList)column.DatatypeContext).GetTrls().Cast<ITrl>().Single(t => t.Name == "Distinct Type");
            column.DistinctType = new DistinctTypeTrl(conn.TypeTrlPath + "DISTINCTTYPE/APP/PHOTO", conn);
            column.AsLocator = true;
            Assert.EndsWith(" AS LOCATOR", column.ToString());

            column.DistinctType = new DistinctTypeTrl(conn.TypeTrlPath + "DISTINCTTYPE/APP/MONEY", conn);

            Assert.DoesNotContain("LOCATOR", column.ToString());
            Assert.False(column.AsLocator);
            // A plain INTEGER column is offered no locator either.
            var count = new ColumnProperties(owner, conn) { Name = "CNT", AsLocator = true };
            Assert.Equal("CNT INTEGER", count.ToString());
        }
    }
}
