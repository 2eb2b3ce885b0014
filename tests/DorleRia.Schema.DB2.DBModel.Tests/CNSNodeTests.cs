using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class CNSNodeTests
    {
        /// <summary>
        /// A column whose permissions an editor has read (the editors copy them to the new column) still lists its
        /// items, with its grants under the Grant key.
        /// </summary>
        [Fact]
        public void GetItems_AfterPermissionsWereRead_ListsTheGrants()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T1 (A INTEGER);", "CREATE TABLE APP.T1 (A INTEGER);");
            var table = ((CNS2Database)rm.ServerFirst).GetNodesFullList().OfType<CNS2Table>().Single();
            var column = (CNSNode)table.Columns.Single();
            Assert.Empty(column.Permissions);

            var items = column.GetItems();

            Assert.Empty(items[SQLObject.Grant]);
        }
    }
}
