using System.Reflection;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Doe.Table;
using Quest.Toad.Oracle.Trl.Tables;
using Xunit;

namespace Quest.Toad.Oracle.Tests
{
    public class OracleEditorTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        [Fact]
        public void TableEditor_ScriptsCreateTableFromItsFields()
        {
            var conn = new OracleToadConnection(new OracleProvider(), new OracleConnectMediator { UserName = "SCOTT" });
            // No server here: the session is the client's connection object, never opened (the editor's lists of
            // schemas and partitions stay empty), and the version is given.
            typeof(Connection).GetField("_db", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new Devart.Data.Oracle.OracleConnection());
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("19.0.0"));
            var node = new TableTrl(conn.TypeTrlPath + "TABLE/SCOTT/EMP", conn, string.Empty);

            // The editor as the browser opens it on a table node (its designer resources lay out its pages), for a new table.
            using (var form = new TableEditForm { Connection = conn })
            {
                Assert.True(form.CanHandle(node));
                form.Open(node, false);
                form.Show();

                var name = Field<Control>(Field<object>(form, "tableNameOwnerType"), "textBoxTableName");
                var columns = Field<object>(form, "tableColumnsControl");
                var add = Field<Button>(columns, "buttonAddColumn");
                Application.DoEvents();
                Assert.True(name.Enabled && add.Enabled);
                name.Text = "ORDERS";
                add.PerformClick();
                Field<Control>(columns, "textBoxTableComment").Text = "Orders of the day";

                var script = form.GetScript();
                Assert.Empty(script.Errors);
                Assert.Equal("CREATE TABLE SCOTT.ORDERS\n(\nCOLUMN_1 VARCHAR2(30),\nCOLUMN_2 VARCHAR2(30))\n\nNOLOGGING\nNOCACHE;\nCOMMENT ON TABLE SCOTT.ORDERS IS 'Orders of the day';\n",
                    script.ToString().Replace("\r\n", "\n"));
            }
        }
    }
}
