/*
 * Checks which options the LUW reorg property grid offers for each execution mode. Shown calls the
 * options' non-public PropertyFilter the same way the grid would.
 */
using System.ComponentModel;
using System.Reflection;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Utilities.Reorg;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The LUW reorg command options: which options the grid offers for the chosen mode.</summary>
    public class ReorgCmdPropLUWMendTests
    {
        private static bool Shown(object options, string name)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(options)[name];
            return (bool)options.GetType().GetMethod("PropertyFilter", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(PropertyDescriptor) }, null).Invoke(options, new object[] { property });
        }

        [Fact]
        public void OnlineTableReorg_OffersTheOnlineOptionsOnly()
        {
            // A table reorg in online mode must offer NoTruncate and EnumInplaceCommands.
            var options = new ReorgCmdPropLUW("APP", "ORDERS") { ObjectType = DB2ObjTypeEnum.Table, ExecutionMode = ReorgExecutionMode.Online };

            Assert.True(Shown(options, "NoTruncate"));
            Assert.True(Shown(options, "EnumInplaceCommands"));

            // Switching the same object to offline mode hides NoTruncate, so the filter follows
            // the mode in effect each time it is asked.
            options.ExecutionMode = ReorgExecutionMode.Offline;
            Assert.False(Shown(options, "NoTruncate"));
        }
    }
}
