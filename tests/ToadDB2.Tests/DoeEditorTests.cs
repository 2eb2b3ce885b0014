/*
 * Exercises the object editors without a database. NamesMultiForm is a small DB2BaseMultiDoeForm
 * over a bare TreeList whose rows hold one name each. Its GetNodeNotificationInfo turns a node
 * into "ALTER name" and its NoneSelected adds one error, so the multi-editor tests can see which
 * nodes GetScript visits and how it joins their statements. The other tests check the record-id
 * sizes the index key dialog derives, the container size dialog's starting state, and the BACKUP
 * and RESTORE commands DatabaseLUWCommandProperties builds when no user is given.
 */
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Doe.DatabaseLUW;
using Quest.Toad.DB2.Doe.Tablespace;
using Quest.Toad.Doe;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The object editors (src/Doe): multi-object scripting and the tablespace space calculator.</summary>
    public class DoeEditorTests
    {
        /// <summary>A multi-object editor whose nodes script their own name.</summary>
        private sealed class NamesMultiForm : DB2BaseMultiDoeForm
        {
            public NamesMultiForm()
            {
                // A plain TreeList is enough here: Add appends nodes to it, and node[0] in
                // GetNodeNotificationInfo reads the name from the first cell.
                TreeList = new DevExpress.XtraTreeList.TreeList();
            }

            public TreeListNode Add(string name, bool selected)
            {
                TreeListNode node = TreeList.AppendNode(new object[] { name }, null);
                // The Checked flag is what marks a node for scripting.
                node.Checked = selected;
                return node;
            }

            protected override void NoneSelected(ScriptInfo retInfo)
            {
                // GetScript calls this when no node is checked; the single error it adds is what
                // the none-selected test counts.
                retInfo.Errors.Add(new ScriptError("No objects selected", "Select an object"));
            }

            protected override NotificationInfo GetNodeNotificationInfo(TreeListNode node)
            {
                // Each checked node adds one statement. The expected text shows that GetScript
                // ends each one with ';' and a newline, so T1 gives "ALTER T1;\n".
                return new NotificationInfo(ObjectActivityAltered, null).Append("ALTER " + node[0]);
            }

            private static Quest.Toad.Notification.ObjectActivity ObjectActivityAltered
            {
                get { return Quest.Toad.Notification.ObjectActivity.Altered; }
            }
        }

        [Fact]
        public void MultiEditor_ScriptsOnlyTheCheckedObjects()
        {
            using (NamesMultiForm form = new NamesMultiForm())
            {
                // T2 stays unchecked, so only T1 and T3 should reach the script, in tree order.
                form.Add("T1", true);
                form.Add("T2", false);
                form.Add("T3", true);

                ScriptInfo script = form.GetScript();

                Assert.Empty(script.Errors);
                Assert.Equal("ALTER T1;\nALTER T3;\n", script.ToString());
            }
        }

        [Fact]
        public void MultiEditor_NothingChecked_ReportsNoneSelected()
        {
            using (NamesMultiForm form = new NamesMultiForm())
            {
                form.Add("T1", false);

                ScriptInfo script = form.GetScript();

                Assert.Single(script.Errors);
                // With nothing checked, no node is scripted, so no notification is collected
                // either.
                Assert.Empty(script.NotificationInfo);
            }
        }

        /// <summary>
        /// The expected record-id size is 4 when the tablespace is neither large nor partitioned, 6
        /// when it is one of the two, and 8 when it is both.
        /// </summary>
        [Theory]
        [InlineData(false, false, 4)]
        [InlineData(true, false, 6)]
        [InlineData(false, true, 6)]
        [InlineData(true, true, 8)]
        public void IndexKeySizes_NonLeafEntriesAddTheRecordId(bool largeTablespace, bool partitioned, int ridSize)
        {
            // The previous values seed the dialog: average key 20, smallest key 10, 15 percent
            // free.
            var previous = new IndexAvgLengthEditorDialog.IndexAvgLengthEditorData { AvgKeySize = 20, MinKeySize = 10, PctFree = 15 };
            using (var dialog = new IndexAvgLengthEditorDialog(TSPageSize._4KB, largeTablespace, partitioned, null, previous))
            {
                var data = (IndexAvgLengthEditorDialog.IndexAvgLengthEditorData)dialog.EditorData;

                Assert.Equal(20m, dialog.AvgLength);
                Assert.Equal(15m, data.PctFree);
                // Non-leaf entries add the record id to each key size; a large partitioned case
                // gives 10 + 8 = 18 and 20 + 8 = 28.
                Assert.Equal(10m + ridSize, data.MinKeySizeNLeaf);
                Assert.Equal(20m + ridSize, data.AvgKeySizeNLeaf);
            }
        }

        [Fact]
        public void IndexKeySizes_NoSmallestKey_UsesTheAverage()
        {
            // A smallest key size of 0 counts as not given.
            var previous = new IndexAvgLengthEditorDialog.IndexAvgLengthEditorData { AvgKeySize = 30, MinKeySize = 0, PctFree = 10 };
            using (var dialog = new IndexAvgLengthEditorDialog(TSPageSize._4KB, false, false, null, previous))
            {
                var data = (IndexAvgLengthEditorDialog.IndexAvgLengthEditorData)dialog.EditorData;

                // The average of 30 is copied into MinKeySize.
                Assert.Equal(30m, data.MinKeySize);
            }
        }

        [Fact]
        public void ContainerSizeDialog_StartsAsIncreaseInPages()
        {
            // A new dialog opens on the first action, index 0, with an empty unit and a zero
            // amount.
            using (var dialog = new ContainerStorageEditorDialog(true))
            {
                Assert.Equal(0, dialog.ActionIndex);
                Assert.Equal(string.Empty, dialog.Unit);
                Assert.Equal(0L, dialog.Amount);
            }
        }

        [Fact]
        public void DatabaseCommand_BackupWithoutUser_KeepsItsOptions()
        {
            // Default BackupCmdProps with no user set; the script must still carry its partition
            // clause and must have no USER clause.
            var command = new DatabaseLUWCommandProperties(DatabaseLUWCommandProperties.CommandTypeEnum.BackupDB)
            {
                Name = "SAMPLE",
                BackupOptions = new Quest.Toad.DB2.Utilities.Backup.BackupCmdProps()
            };

            // GetScript(false) returns a list of commands, and the first one holds the BACKUP
            // DATABASE statement.
            string script = command.GetScript(false)[0].Command;

            Assert.StartsWith("BACKUP DATABASE", script);
            Assert.Contains("ON ALL DBPARTITIONNUMS", script);
            Assert.DoesNotContain("USER", script);
        }

        [Fact]
        public void DatabaseCommand_RestoreWithoutUser_HasNoUserClause()
        {
            // This is the restore counterpart of the backup case: default options with no user
            // must give a RESTORE DATABASE statement without USER.
            var command = new DatabaseLUWCommandProperties(DatabaseLUWCommandProperties.CommandTypeEnum.RestoreDB)
            {
                Name = "SAMPLE",
                RestoreOptions = new Quest.Toad.DB2.Utilities.Restore.RestoreCmdProps()
            };

            string script = command.GetScript(false)[0].Command;

            Assert.StartsWith("RESTORE DATABASE", script);
            Assert.DoesNotContain("USER", script);
        }
    }
}
