/*
 * Checks that the database itself enforces its permission rules, by calling procedures and plain
 * SQL as different users through hub.Sql and expecting MySqlException. Each test creates its own
 * user with a distinct name, since the database is shared by every test in the run.
 */
using MySql.Data.MySqlClient;
using Xunit;

namespace ToadBIAppServer.Tests
{
    /// <summary>
    /// The rules the hub database keeps whoever calls it.
    /// </summary>
    [Collection("hub")]
    public class SchemaRuleTests
    {
        private readonly AppServerFixture hub;

        public SchemaRuleTests(AppServerFixture hub)
        {
            this.hub = hub;
        }

        [Fact]
        public void OnlyAnAdministratorCreatesUsers()
        {
            hub.Sql("CALL hub_create_user('erin', 'Erin E', '', 'erinpw12')");
            // erin is a plain user, so creating another user fails with a message mentioning
            // administrator.
            var refused = Assert.Throws<MySqlException>(() => hub.Sql("CALL hub_create_user('frank', 'Frank F', '', 'frankpw1')", "erin", "erinpw12"));
            Assert.Contains("administrator", refused.Message);
        }

        [Fact]
        public void ALicenceKeyIsNeverAcceptedWithoutTheLicenceService()
        {
            // Refused even for hubadmin, with a message mentioning licence.
            var refused = Assert.Throws<MySqlException>(() => hub.Sql("CALL hub_set_license('ANY-KEY', NULL)"));
            Assert.Contains("licence", refused.Message);
        }

        [Fact]
        public void APlainUserCannotWriteTheLicenceOrRolesDirectlyNorThroughHubExec()
        {
            hub.Sql("CALL hub_create_user('hank', 'Hank H', '', 'hankpw12')");
            // Direct INSERT and UPDATE on the protected tables, and the same UPDATE routed through
            // hub_exec, must all be denied to a plain user.
            Assert.Contains("denied", Assert.Throws<MySqlException>(() => hub.Sql("INSERT INTO hub_license (license_key) VALUES ('ANY-KEY')", "hank", "hankpw12")).Message);
            Assert.Contains("denied", Assert.Throws<MySqlException>(() => hub.Sql("UPDATE hub_users SET role = 'ADMIN' WHERE username = 'hank'", "hank", "hankpw12")).Message);
            Assert.Contains("denied", Assert.Throws<MySqlException>(() => hub.Sql("CALL hub_exec('UPDATE hub_information_schema.hub_users SET role = ''ADMIN''')", "hank", "hankpw12")).Message);
        }

        [Fact]
        public void AnotherUsersObjectCannotBeChangedWithoutManageRights()
        {
            hub.Sql("CALL hub_register_object('data_hubadmin', 'budget', 'DATASET', 'Budget')");
            hub.Sql("CALL hub_create_user('gina', 'Gina G', '', 'ginapw12')");
            // gina neither owns nor manages budget, so renaming it must fail with any
            // MySqlException.
            Assert.Throws<MySqlException>(() => hub.Sql("CALL hub_object_set_display_name('data_hubadmin', 'budget', 'Mine')", "gina", "ginapw12"));
        }
    }
}
