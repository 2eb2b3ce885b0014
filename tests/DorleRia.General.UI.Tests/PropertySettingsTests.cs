using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Sys;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class PropertySettingsTests
    {
        /// <summary>An edited "ignore table organization" (a DB2 LUW compare option) asks for the compare to be refreshed.</summary>
        [Fact]
        public void LuwTableOrganizationEdited_ReportedAsChangedDB()
        {
            var pl = new CNSPLSettings();
            var luw = new PropertySettings.LUWSettings { PLsettings = pl };
            luw.Load(pl);

            luw.IgnoreTableOrganization = !luw.IgnoreTableOrganization;

            Assert.Equal(ChangeState.ChangedDB, luw.Changed);
        }

        /// <summary>The DB2 z/OS options, loaded from a store without bind or compiler options and left as they are, are unchanged.</summary>
        [Fact]
        public void ZosOptionsUntouched_NotChanged()
        {
            var pl = new CNSPLSettings();
            var zos = new PropertySettings.ZOSSettings { PLsettings = pl };
            zos.Load(pl);

            Assert.Equal(ChangeState.NotChanged, zos.Changed);
        }
    }
}
