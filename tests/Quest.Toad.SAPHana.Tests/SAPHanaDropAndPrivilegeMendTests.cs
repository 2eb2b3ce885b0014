using System.Windows.Forms;
using Quest.Toad.SAPHana.Doe;
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;
using Xunit;

namespace Quest.Toad.SAPHana.Tests
{
    public class SAPHanaDropAndPrivilegeMendTests
    {
        /// <summary>A HANA session object as the editors get it (never opened).</summary>
        private static SAPHanaConnection NewConnection()
        {
            Quest.Toad.SAPHana.Loading.SAPHanaSchemeRegistration.Register();
            System.Type driver = typeof(Sap.Data.Hana.HanaConnection);
            var med = new SAPHanaConnectMediator { Server = "hana1", PortNum = "30015", UserName = "SYSTEM" };
            var conn = new SAPHanaConnection(new SAPHana.SAPHanaProvider(), med);
            typeof(Quest.Toad.Db.Connection).GetField("_version", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(conn, new Quest.Toad.Db.DatabaseVersion("2.00.040.00"));
            return conn;
        }

        [Fact]
        public void DropForm_ShowDropOptionShowsTheCascadeRestrictPanel()
        {
            using (var form = new SAPHanaDropEditForm())
            {
                form.Show();
                var panel = (Control)typeof(SAPHanaDropEditForm).GetField("panelControl1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                form.ShowDropOption = false;
                Assert.False(panel.Visible);
                form.ShowDropOption = true;
                Assert.True(panel.Visible);
            }
        }

        [Fact]
        public void PrivilegeList_AllTypeHasItsSqlWithoutTypeFilter()
        {
            var conn = NewConnection();
            PrivilegeListTrl.Init();
            string sql = new PrivilegeListTrl(conn, PrivilegeType.ALL).Sql.String(conn);
            Assert.Contains("FROM PRIVILEGES", sql);
            Assert.Contains("NAME NOT IN", sql);
            Assert.DoesNotContain("TYPE = {{", sql);
        }
    }
}
