/*
 * These tests check the state that the SAP HANA editors keep before anything is loaded from a
 * server. They cover an object selection whose name is set before its list exists, and equality
 * between new and named column models. They also cover a remote source configuration handler that
 * parses adapter XML, fills its grid, then reports default values and required fields left empty.
 * None of them sets a server version on the helper connection.
 */
using Quest.Toad.SAPHana.Controls;
using Quest.Toad.SAPHana.Doe.SAPHana.RemoteSource;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Xunit;

namespace Quest.Toad.SAPHana.Tests
{
    public class SAPHanaEditorModelTests
    {
        /// <summary>A HANA session object as the editors get it (never opened).</summary>
        private static SAPHanaConnection NewConnection()
        {
            Quest.Toad.SAPHana.Loading.SAPHanaSchemeRegistration.Register();
            System.Type driver = typeof(Sap.Data.Hana.HanaConnection);
            var med = new SAPHanaConnectMediator { Server = "hana1", PortNum = "30015", UserName = "SYSTEM" };
            // Unlike the helper in the DDL tests, this one sets no server version, because the
            // tests here only need the connection as a parent for translators.
            return new SAPHanaConnection(new SAPHana.SAPHanaProvider(), med);
        }

        [Fact]
        public void ObjectSelection_NameSetBeforeObjectsAreLoadedIsKept()
        {
            var data = new ObjectSelectionData(null, false);
            // No object list has been loaded yet, so the name must be stored as given and not
            // looked up.
            data.SelectedObjectName = "ORDERS";
            Assert.Equal("ORDERS", data.SelectedObjectName);
            // The name matches no loaded object, so the selected translator stays null.
            Assert.Null(data.SelectedObjectTrl);
        }

        [Fact]
        public void ColumnEditors_CompareNewColumnWithoutName()
        {
            var newType = new Quest.Toad.SAPHana.Doe.SAPHana.DataType.ColumnProperties(null, Table_Type.COLUMN);
            var namedType = new Quest.Toad.SAPHana.Doe.SAPHana.DataType.ColumnProperties(null, Table_Type.COLUMN) { ColumnName = "C1" };
            // An unnamed new column must not equal a named one, or the editor would treat a new
            // column as unchanged.
            Assert.False(newType.Equals(namedType));

            var table = new TableTrl("SALES", "ORDERS", null, null, NewConnection());
            var newColumn = new Quest.Toad.SAPHana.Doe.SAPHana.Table.ColumnProperties(table, Table_Type.COLUMN);
            var namedColumn = new Quest.Toad.SAPHana.Doe.SAPHana.Table.ColumnProperties(table, Table_Type.COLUMN) { ColumnName = "C1" };
            Assert.False(newColumn.Equals(namedColumn));
            // Two unnamed columns on the same table compare equal, so a column that was added and
            // left untouched counts as no change.
            Assert.True(newColumn.Equals(new Quest.Toad.SAPHana.Doe.SAPHana.Table.ColumnProperties(table, Table_Type.COLUMN)));
        }

        [Fact]
        public void RemoteSourceEditor_SkipsConfigurationEntriesWithoutType()
        {
            // The comment entry has no type attribute, so the handler skips it. The user entry is
            // required and has no default, so it is the only empty required field.
            const string xml = "<RemoteSourceConfiguration>"
                + "<ConnectionProperties name=\"configurations\" displayName=\"Configurations\">"
                + "<PropertyGroup name=\"generic\"/>"
                + "<PropertyEntry name=\"server\" displayName=\"Server\" type=\"STRING\" defaultValue=\"db1\"/>"
                + "</ConnectionProperties>"
                + "<CredentialProperties name=\"credentials\" displayName=\"Credentials\">"
                + "<CredentialEntry name=\"credential\">"
                + "<user displayName=\"User\" type=\"STRING\" isRequired=\"true\"/>"
                + "<comment displayName=\"Note\"/>"
                + "</CredentialEntry>"
                + "</CredentialProperties>"
                + "</RemoteSourceConfiguration>";
            var handler = new ConfigurationXmlHandler(xml, null);
            // The grid has to be filled before properties can be read, because the values come
            // from the grid rows built here.
            handler.FillGridControl(false);
            // The server entry's defaultValue becomes its current value.
            Assert.Equal("db1", handler.GetConnectionProperties()["server"]);
            // Empty required fields are reported by display name ("User"), not by element name.
            Assert.Equal(new[] { "User" }, handler.GetAllEmptyRequiredFields());
        }
    }
}
