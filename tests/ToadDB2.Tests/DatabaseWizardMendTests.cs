/*
 * Drives the LUW create-database wizard through reflection, because its grant button, permissions
 * table, grants script and container list are private fields and its page changes are private
 * handlers. Field reads a named private instance field. Next calls a page's _CloseFromNext handler
 * with a null sender and a fresh PageEventArgs, just as pressing Next on that page does. Each test
 * calls DB2AnsweringConnection.Start before it builds the wizard.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Quest.FastData;
using Quest.Toad.Controls.Wizard;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Wizards.DatabaseLUW;
using Quest.Toad.TreeList;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The LUW create database wizard: its permission grants and tablespace containers.</summary>
    public class DatabaseWizardMendTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        private static T Field<T>(DatabaseWizard wizard, string name)
        {
            return (T)typeof(DatabaseWizard).GetField(name, Private).GetValue(wizard);
        }

        private static void Next(DatabaseWizard wizard, string page)
        {
            // The handler name is page + "_CloseFromNext"; if no such method exists, GetMethod
            // returns null and the Invoke call throws.
            typeof(DatabaseWizard).GetMethod(page + "_CloseFromNext", Private).Invoke(wizard, new object[] { null, new PageEventArgs(null, 0) });
        }

        [Fact]
        public void GranteeWithoutPrivileges_GetsNoGrantStatement()
        {
            DB2AnsweringConnection.Start();
            using (var wizard = new DatabaseWizard())
            {
                // The parameters page is closed first, following the wizard's page order, before
                // grantee rows are added.
                Next(wizard, "pageDBParms");
                var addUser = Field<BarButtonItem>(wizard, "grantAddUserButton");
                // Two clicks add two grantee rows. ALICE is given no privilege and BOB is given
                // CONNECT only.
                addUser.PerformClick();
                addUser.PerformClick();
                var grants = Field<FastTable>(wizard, "permissionsTable");
                grants.Rows[0]["GRANTEE"] = "ALICE";
                grants.Rows[1]["GRANTEE"] = "BOB";
                grants.Rows[1]["CONNECT"] = DbConstant.GrantYes;

                // Closing the permissions page builds grantsScript. A grantee with no privilege
                // set must produce no GRANT, so the script starts with BOB's statement.
                Next(wizard, "pageDBPermissions");

                string script = Field<string>(wizard, "grantsScript");
                Assert.StartsWith("GRANT CONNECT ON DATABASE TO USER BOB", script);
                Assert.DoesNotContain("ALICE", script);
            }
        }

        [Fact]
        public void TemporaryTablespaceMoveUp_MovesTheFocusedContainerUp()
        {
            DB2AnsweringConnection.Start();
            using (var wizard = new DatabaseWizard())
            {
                var containers = Field<ToadTreeList>(wizard, "tempTSContainerList");
                var moveUp = Field<SimpleButton>(wizard, "btnTempTSMoveUp");
                containers.AppendNode(new object[] { "File", "/db2/temp1", string.Empty }, null);
                TreeListNode second = containers.AppendNode(new object[] { "File", "/db2/temp2", string.Empty }, null);
                containers.FocusedNode = second;
                // With the second of two nodes focused, the button must be enabled before it is
                // clicked.
                Assert.True(moveUp.Enabled);

                // OnClick is protected, so it is called through reflection to raise the same click
                // a press would raise.
                typeof(Button).GetMethod("OnClick", Private).Invoke(moveUp, new object[] { EventArgs.Empty });

                // After the click, the node that was focused must come first, ahead of /db2/temp1.
                Assert.Same(second, containers.Nodes[0]);
            }
        }
    }
}
