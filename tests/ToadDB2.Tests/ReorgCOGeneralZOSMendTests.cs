/*
 * Checks which limit options the z/OS reorg general property grid shows. Shown calls the options'
 * non-public PropertyFilter with the named property's descriptor and returns its answer, so the
 * test sees the grid's choice without building a grid.
 */
using System.ComponentModel;
using System.Reflection;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Reorg;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The z/OS reorg general options: the limit criteria the grid offers.</summary>
    public class ReorgCOGeneralZOSMendTests
    {
        private static bool Shown(object options, string name)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(options)[name];
            // The method is looked up on the runtime type of the options, matched by its single
            // PropertyDescriptor parameter.
            return (bool)options.GetType().GetMethod("PropertyFilter", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(PropertyDescriptor) }, null).Invoke(options, new object[] { property });
        }

        [Fact]
        public void LimitSwitchesSetToYes_OfferTheirValuesAndReportOnly()
        {
            // Tablespace mode with both limit switches off: neither limit value nor ReportOnly is
            // offered.
            var options = new ReorgCOGeneralZOS { ReorgMode = DB2BaseUtilObject.ReorgModeEnum.Tablespace, UseOffPosLimit = YesNoEnum.No, UseIndRefLimit = YesNoEnum.No };
            Assert.False(Shown(options, "OffPosLimit"));
            Assert.False(Shown(options, "IndRefLimit"));
            Assert.False(Shown(options, "ReportOnly"));

            // Turning both switches on must show both limit values and ReportOnly as well.
            options.UseOffPosLimit = YesNoEnum.Yes;
            options.UseIndRefLimit = YesNoEnum.Yes;

            Assert.True(Shown(options, "OffPosLimit"));
            Assert.True(Shown(options, "IndRefLimit"));
            Assert.True(Shown(options, "ReportOnly"));
        }
    }
}
