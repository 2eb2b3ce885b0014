/*
 * Checks two HANA pieces. The drop form's ShowDropOption toggles the visibility of its
 * cascade/restrict panel. The privilege list for PrivilegeType.ALL renders SQL without a type
 * filter. The connection comes from SAPHanaDdlTests.NewConnection.
 */
using System.Windows.Forms;
using Quest.Toad.SAPHana.Doe;
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;
using Xunit;

namespace Quest.Toad.SAPHana.Tests
{
    public class SAPHanaDropAndPrivilegeMendTests
    {
        [Fact]
        public void DropForm_ShowDropOptionShowsTheCascadeRestrictPanel()
        {
            using (var form = new SAPHanaDropEditForm())
            {
                // The form is shown first because a WinForms control reports Visible as false
                // while its form is hidden.
                form.Show();
                var panel = (Control)typeof(SAPHanaDropEditForm).GetField("panelControl1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                // Setting false before true shows that the property drives the panel both ways.
                form.ShowDropOption = false;
                Assert.False(panel.Visible);
                form.ShowDropOption = true;
                Assert.True(panel.Visible);
            }
        }

        [Fact]
        public void PrivilegeList_AllTypeHasItsSqlWithoutTypeFilter()
        {
            var conn = SAPHanaDdlTests.NewConnection();
            PrivilegeListTrl.Init();
            string sql = new PrivilegeListTrl(conn, PrivilegeType.ALL).Sql.String(conn);
            Assert.Contains("FROM PRIVILEGES", sql);
            Assert.Contains("NAME NOT IN", sql);
            // No "TYPE = {{" placeholder remains in the rendered SQL, so ALL does not filter by
            // type.
            Assert.DoesNotContain("TYPE = {{", sql);
        }
    }
}
