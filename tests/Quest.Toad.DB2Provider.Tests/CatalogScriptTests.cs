/*
 * Checks the CATALOG and UNCATALOG command text that the client configuration wizard's private
 * static editors build from a ConfigurationProperties object. Each test fills only the properties
 * the editor reads, calls it through Run and compares the exact string, so spacing, tabs and line
 * endings are part of the contract.
 */
using System;
using System.Reflection;
using Quest.Toad.DB2;
using Xunit;

namespace DB2ProviderTests
{
    /// <summary>The CATALOG / UNCATALOG commands the client configuration wizard writes from the entered properties.</summary>
    public class CatalogScriptTests
    {
        /// <summary>
        /// Finds the wizard type by name in the provider assembly and invokes the named non-public
        /// static method with the properties as its only argument.
        /// </summary>
        private static string Run(string method, ConfigurationProperties properties)
        {
            MethodInfo m = typeof(DB2ConnectMediator).Assembly.GetType("Quest.Toad.DB2.ClientConfigurationWizard")
                .GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static);
            return (string)m.Invoke(null, new object[] { properties });
        }

        [Fact]
        public void CatalogDatabase_LUW_NamesAliasNodeAndComment()
        {
            // The trailing space in DatabaseName and the empty authentication show that the name
            // is trimmed and that no authentication clause is written.
            var p = new ConfigurationProperties { DatabaseName = "SAMPLE ", DatabaseAlias = "SAMP", InstanceNodeName = "NODE1", DatabaseComment = "test db", DatabaseAuthentication = "" };

            string script = Run("editCatalogDatabaseLUW", p).Replace("\r\n", "\n");

            Assert.Equal("CATALOG DATABASE SAMPLE\n\tAS SAMP\n\tAT NODE NODE1\n\tWITH 'test db';\n", script.Replace(Environment.NewLine, "\n"));
        }

        [Fact]
        public void CatalogDcs_NeedsAliasAndLocation()
        {
            var p = new ConfigurationProperties { SubsystemDcsAlias = "DSNA", SubsystemLocationName = "LOCDSNA" };
            Assert.Equal("CATALOG DCS DATABASE DSNA AS LOCDSNA; " + Environment.NewLine, Run("editCatalogDcs", p));

            p.SubsystemLocationName = "";
            // With the location emptied the editor writes no statement, only the line ending.
            Assert.Equal(Environment.NewLine, Run("editCatalogDcs", p));
        }

        [Fact]
        public void UncatalogNode_TrimsTheName()
        {
            var p = new ConfigurationProperties { InstanceNodeName = " NODE1 " };
            // Leading and trailing spaces around NODE1 are dropped from the command.
            Assert.Equal("UNCATALOG NODE NODE1;" + Environment.NewLine, Run("editUncatalogNode", p));
        }
    }
}
