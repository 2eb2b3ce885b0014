/*
 * Checks the CREATE VIEW script that view attributes build for a new view, with no server. The
 * connection's private session and version fields are filled by reflection, so the attributes find
 * a session object and a server version without connecting. One test checks that an object view's
 * superview is qualified with the view's schema. The other checks that runs of whitespace in the
 * query are reduced except inside string literals and the comment.
 */
using System.Reflection;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Doe.View;
using Quest.Toad.Oracle.Trl.Views;
using Xunit;

namespace Quest.Toad.Oracle.Tests
{
    public class ViewDdlTests
    {
        /// <summary>A new view in SCOTT, as the view editor starts it (no server: the session is never opened).</summary>
        private static ViewAttributes NewView()
        {
            var conn = new OracleToadConnection(new OracleProvider(), new OracleConnectMediator { UserName = "SCOTT" });
            // The base class's private session field gets an unopened Oracle connection object,
            // and the version field a fixed server version.
            typeof(Connection).GetField("_db", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new Devart.Data.Oracle.OracleConnection());
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("19.0.0"));
            return new ViewAttributes(new ViewTrl(conn.TypeTrlPath + "VIEW/SCOTT/EMP_V", conn), true) { ViewName = "EMP_V" };
        }

        [Fact]
        public void ObjectSubviewNamesItsSuperviewInTheViewsSchema()
        {
            ViewAttributes view = NewView();
            view.ObjectIdentifier = true;
            view.TypeOwner = "SCOTT";
            view.TypeName = "EMP_T";
            view.Under = "PERSON_V";
            view.ViewQueryText = "select * from emp";

            // The superview is given without an owner and comes out prefixed with the view's own
            // schema.
            Assert.Contains("\nUNDER SCOTT.PERSON_V\n", view.GetCreateSQL().Replace("\r\n", "\n"));
        }

        [Fact]
        public void StringLiteralsKeepTheirSpaces()
        {
            ViewAttributes view = NewView();
            view.ViewQueryText = "select  ename || ',  ' || job as title\n\nfrom emp";
            view.Comment = "Staff  list";

            // The double space after select and the blank line collapse to one, while the spaces
            // inside the quoted literal and in the comment text stay as typed.
            Assert.Equal("CREATE VIEW SCOTT.EMP_V\nAS select ename || ',  ' || job as title\nfrom emp;\nCOMMENT ON TABLE SCOTT.EMP_V IS 'Staff  list';",
                view.GetCreateSQL().Replace("\r\n", "\n"));
        }
    }
}
