/*
 * Checks the ASE database and schedule editors and the SQL Anywhere column and user Trls against
 * scripted or displayed text. Connections come from SybaseDdlTests.NewConnection. Unopened then
 * stores a fresh provider connection object, never opened, in Connection's _db field, so catalog
 * reads come back empty. The editor tests reach private controls through SybaseEditorTests.Field.
 */
using System.Reflection;
using DevExpress.XtraEditors;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.ASE.Database;
using Quest.Toad.SAP.Doe.ASE.ScheduleJob;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;
using Quest.Toad.SAP.Trl.SA.Column;
using Quest.Toad.SAP.Trl.SA.User;
using Xunit;

namespace Quest.Toad.SAP.Tests
{
    public class SybaseObjectsMendTests
    {
        /// <summary>A session never opened: the catalog lists it reads come back empty.</summary>
        private static SybaseConnection Unopened(SybaseConnection conn, System.Data.IDbConnection db)
        {
            // The driver object is stored as given and is not opened here.
            typeof(Connection).GetField("_db", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, db);
            return conn;
        }

        private static SybaseConnection SAConnection()
        {
            return Unopened(SybaseDdlTests.NewConnection(new SQLAnywhereProvider(), new SQLAnywhereConnectMediator(), "17.0.0"),
                new iAnywhere.Data.SQLAnywhere.SAConnection());
        }

        [Fact]
        public void AseDatabaseAlter_MasterPasswordAloneIsScripted()
        {
            var conn = Unopened(SybaseDdlTests.NewConnection(new SybaseProvider(), new SybaseConnectMediator(), "16.0.0"),
                new Sybase.Data.AseClient.AseConnection());
            using (var form = new DatabaseEditForm())
            {
                form.Connection = conn;
                form.Trl = new DatabaseTrl(conn, "sales", null, "dbo");
                // With IsAlter set, the script is built by comparing the current options with
                // _originalOptions.
                form.IsAlter = true;
                SybaseEditorTests.Field<TextEdit>(form, "databaseEdit").Text = "sales";
                var options = SybaseEditorTests.Field<DatabaseOption>(form, "_dbOptions");
                options.EncryptDatabase = true;
                // The clone is taken before the password is set, so the only difference between
                // the original and current options is MasterPassword.
                typeof(DatabaseEditForm).GetField("_originalOptions", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, options.Clone());
                options.MasterPassword = "secret";

                string sql = form.GetScript().NotificationInfo[0].Sql.Replace("\r\n", "\n");
                Assert.Contains("SET ENCRYPTION PASSWD 'secret' FOR KEY MASTER", sql);
            }
        }

        [Fact]
        public void AseScheduleAlter_ScheduleWithoutRepeatUnitIsScripted()
        {
            var conn = SybaseDdlTests.NewConnection(new SybaseProvider(), new SybaseConnectMediator(), "15.7.0");
            // The interval is 0 and the repeat unit is empty, which is the case under test.
            // Description "old" is changed to "new" below.
            var data = new SchedJobData { ID = "3", ScheduleName = "nightly", Description = "old", TriggerEveryInreval = "0", TriggerEveryIntervalUnit = "" };
            using (var form = new ScheduleEditForm())
            {
                form.Open(new ScheduleTrl("sybmgmtdb", conn, "nightly", "sa", data), true);
                SybaseEditorTests.Field<ScheduleCreateStep1>(form, "scheduleCreateStep11").ScheduleDescription = "new";

                var script = form.GetScript();
                Assert.Empty(script.Errors);
                // The changed description appears as the @sdesc argument.
                Assert.Contains("@sdesc = 'new'", script.NotificationInfo[0].Sql);
            }
        }

        [Fact]
        public void SAColumn_NumericShowsPrecisionAndScale()
        {
            // Length 10 is not shown for numeric. The text uses Precision 12 and Scale 2 instead.
            var data = new ColumnData { Datatype = "numeric", Length = 10, Precision = 12, Scale = 2 };
            var column = new ColumnTrl("db1", "orders", "DBA", "amount", data, SAConnection());

            Assert.Equal("numeric(12, 2)", column.Datatype);
        }

        [Fact]
        public void SAUserOrGroup_GroupSourceCreatesQuotedGroup()
        {
            var group = new UserOrGroupTrl("db1", "sales team", new UserOrGroupData { IsGroup = true }, SAConnection());

            // The name contains a space, so it is double-quoted in both statements. A group is
            // scripted as a user and then granted group.
            Assert.Equal("create user \"sales team\"\ngrant group to \"sales team\"", group.Source.Replace("\r\n", "\n"));
        }
    }
}
