/*
 * Builds a tablespace pair by hand on top of a compare loaded from two identical scripts, and
 * checks the RESIZE clause its alter script writes. Both sides get the same first container and a
 * second container whose size differs: in one pair it is larger on the first side, in the other it
 * is smaller.
 */
using System;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    public class CNS2PairTablespaceTests
    {
        /// <summary>
        /// A database-managed tablespace whose second container grew, or shrank, while its first one kept its size: the
        /// alter resizes the second container, sized against the container of the same name on the other side.
        /// </summary>
        [Fact]
        public void ScriptAlter_ResizesTheChangedSecondContainer()
        {
            // The identical table scripts only supply a root manager with two servers; the
            // tablespaces under test are built by hand below.
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);");
            Func<ICNSNode, long, CNS2Tablespace_UDB> tablespace = (db, secondSize) =>
            {
                var node = (CNS2Tablespace_UDB)NodeActivator.CreateNode(typeof(CNS2Tablespace_UDB), "TS1", db);
                // Each node is database-managed, with both containers as files of the same change
                // type, so only the second size varies between calls.
                node.ManagedBy = CNS2Tablespace.StorageManagementInd.DATABASE;
                node.ContainerAdd(new CNS2Tablespace_UDB.TSContainer("/db/c1", (SizeExt)1000, CNS2Tablespace_UDB.TSContainer.TypeInd.File, 0, CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.CannotChange));
                node.ContainerAdd(new CNS2Tablespace_UDB.TSContainer("/db/c2", (SizeExt)secondSize, CNS2Tablespace_UDB.TSContainer.TypeInd.File, 0, CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.CannotChange));
                return node;
            };
            var grow = NodeActivator.CreatePair(typeof(CNS2PairTablespace), tablespace(rm.ServerFirst, 1000), tablespace(rm.ServerSecond, 500), (ICNSPair)rm.GetRootPair());
            var shrink = NodeActivator.CreatePair(typeof(CNS2PairTablespace), tablespace(rm.ServerFirst, 500), tablespace(rm.ServerSecond, 1000), (ICNSPair)rm.GetRootPair());

            // The first side's second container is 1000 and the second side's is 500, and the
            // RESIZE names the second container with 1000, the first side's size.
            Assert.Contains("ALTER TABLESPACE TS1\r\n  RESIZE (File '/db/c2' 1000)\r\n    ON DBPARTITIONNUM (0)", grow.ScriptAlter(new ScriptBuilder(false)));
            // With the sizes reversed, the clause again carries the first side's value, 500.
            Assert.Contains("ALTER TABLESPACE TS1\r\n  RESIZE (File '/db/c2' 500)\r\n    ON DBPARTITIONNUM (0)", shrink.ScriptAlter(new ScriptBuilder(false)));
        }
    }
}
