/*
 * These tests check SQL Server explain plans and connection handling without a reachable server. A
 * SHOWPLAN XML document, wrapped in a one-row command result, is turned into the tool's plan XML,
 * with its total cost, scan object name and missing index script checked. Further tests cover
 * explain with no connection, the connect string and provider name, login list loading, the
 * mapping of SQL type errors, property-based equality of linked server login mappings, and the
 * copy database server test.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects;
using Quest.Toad.SqlServer.Trl.Logins;
using Xunit;

namespace Quest.Toad.SqlServer.Tests
{
    public class ExplainAndConnectTests
    {
        /// <summary>
        /// The plan has one statement with a total cost of 0.0328, one missing index group with an
        /// impact of 87.5, and one clustered index scan on PK_Orders.
        /// </summary>
        private const string ShowPlan = @"<ShowPlanXML xmlns=""http://schemas.microsoft.com/sqlserver/2004/07/showplan"" Version=""1.5"">
  <BatchSequence><Batch><Statements>
    <StmtSimple StatementText=""SELECT * FROM dbo.Orders WHERE CustomerId = 5"" StatementType=""SELECT"" StatementSubTreeCost=""0.0328"" StatementEstRows=""12"">
      <QueryPlan>
        <MissingIndexes>
          <MissingIndexGroup Impact=""87.5"">
            <MissingIndex Database=""[Sales]"" Schema=""[dbo]"" Table=""[Orders]"">
              <ColumnGroup Usage=""EQUALITY""><Column Name=""[CustomerId]"" ColumnId=""2"" /></ColumnGroup>
              <ColumnGroup Usage=""INCLUDE""><Column Name=""[Total]"" ColumnId=""4"" /></ColumnGroup>
            </MissingIndex>
          </MissingIndexGroup>
        </MissingIndexes>
        <RelOp NodeId=""0"" PhysicalOp=""Clustered Index Scan"" LogicalOp=""Clustered Index Scan"" EstimateRows=""12"" EstimateIO=""0.03"" EstimateCPU=""0.0028"" EstimatedTotalSubtreeCost=""0.0328"">
          <IndexScan><Object Database=""[Sales]"" Schema=""[dbo]"" Table=""[Orders]"" Index=""[PK_Orders]"" /></IndexScan>
        </RelOp>
      </QueryPlan>
    </StmtSimple>
  </Statements></Batch></BatchSequence>
</ShowPlanXML>";

        [Fact]
        public void ActualPlanBecomesPlanXmlWithCostAndMissingIndex()
        {
            SqlServerConnection connection = NoServer.Connection();
            var table = new FastTable();
            // The plan is looked up under the column name that SQL Server gives to the SHOWPLAN
            // XML result.
            table.Columns.Add(ConstStrings.SqlSysColumnName_Microsoft_SQL_Server_2005_XML_Showplan, typeof(string));
            table.AddRowAccepted(new object[] { ShowPlan });
            // The command keeps the SET STATISTICS XML ON and OFF wrapper, as it looks when an
            // actual plan is captured.
            var result = new CommandResult { Result = table, Command = "SET STATISTICS XML ON;\nSELECT * FROM dbo.Orders WHERE CustomerId = 5\nSET STATISTICS XML OFF;", Connection = connection };

            using (var explain = new SqlServerExplain())
            {
                Assert.True(explain.AddActualExecutionPlan(result, false));
                XElement plan = XElement.Parse(explain.DataSetAsExplainXML);
                XElement scan = plan.Descendants("PlanElement").Single(e => (string)e.Attribute("operation") == "Clustered Index Scan");
                // The object name joins the Database, Schema, Table and Index attributes with
                // dots.
                Assert.Equal("[Sales].[dbo].[Orders].[PK_Orders]", (string)scan.Attribute("object_name"));
                // The total comes from StatementSubTreeCost, 0.0328, and is compared to four
                // decimal places.
                Assert.Equal(0.0328, explain.TotalCost, 4);
                XElement missing = plan.Element("MissingIndexes").Elements().First();
                var index = (SqlServerExplainIndexInfo)explain.GetMissingIndexesFromXml(missing, connection).Single();
                // The EQUALITY columns become the index key list and the INCLUDE columns go into
                // the INCLUDE clause. The name passed in is used as given.
                Assert.Equal("CREATE NONCLUSTERED INDEX [IX_Orders] ON [Sales].[dbo].[Orders] ([CustomerId]) INCLUDE ([Total])", index.GetCreateScript("IX_Orders"));
                // The Impact attribute, 87.5, is put into the message with a percent sign.
                Assert.Equal("Missing index impact is 87.5%", explain.GetMissingIndexesImpactMessageFromXml(missing, connection));
            }
        }

        [Fact]
        public void ExplainWithoutConnectionReturnsTheErrorXml()
        {
            using (var explain = new SqlServerExplain())
            {
                // With a null connection, no exception is raised. A single plan element carries
                // the error text in its error_h attribute.
                explain.Explain(null, "SELECT 1", null, null);

                XElement plan = XElement.Parse(explain.DataSetAsExplainXML);
                Assert.Contains("connection", (string)plan.Descendants("PlanElement").Single().Attribute("error_h"));
            }
        }

        [Fact]
        public void ConnectStringCarriesServerPortAndDecryptedPassword()
        {
            string text = NoServer.Mediator().GetConnectString();

            // The port follows the address after a comma, as SqlClient expects, and the password
            // appears decrypted.
            Assert.Contains("Data Source=127.0.0.1,1", text);
            Assert.Contains("Password=secret", text);
            Assert.Equal("sqlserver://sa@127.0.0.1", new SqlServerProvider().Trl(NoServer.Mediator()));
        }

        [Fact]
        public void LoginListReachesSqlClientAndFailsWithoutServer()
        {
            LoginListTrl.Init();
            SqlServerConnection connection = NoServer.Connection();

            var logins = LoginListTrl.GetLoginListTrl(connection);

            // Data loads on first access, so the SqlException shows that the query went through
            // SqlClient to the loopback address, where no server is listening.
            Assert.Throws<System.Data.SqlClient.SqlException>(() => logins.Data);
        }

        [Fact]
        public void SqlTypeErrorIsReportedAsDatabaseError()
        {
            using (var wrapper = new SqlServerExceptionWrapper())
            {
                var args = new Quest.Toad.Exceptions.ExceptionEventArgs(new System.Data.SqlTypes.SqlTypeException("value out of range"));

                // The handler replaces the exception in the event arguments instead of returning a
                // new one.
                wrapper.HandleException(this, args);

                var error = Assert.IsType<Quest.Toad.Exceptions.DatabaseException>(args.Exception);
                Assert.Equal("SQL Server Database Error", error.Message);
                // The original SqlTypeException is kept as the inner exception, so its message is
                // not lost.
                Assert.IsType<System.Data.SqlTypes.SqlTypeException>(error.InnerException);
            }
        }

        [Fact]
        public void LinkedServerLoginMappingComparesByProperties()
        {
            var mapping = Quest.Toad.SqlServer.Doe.LinkedServers.LoginMappedProperties.Default;
            var copy = mapping.CloneDeep();

            // The == operator compares the mappings' properties, so a deep clone equals the
            // original until one property changes.
            Assert.True(mapping == copy);
            copy.RemoteLoginName = "remote";
            Assert.True(mapping != copy);
        }

        [Fact]
        public void CopyDatabaseServerTestFailsWithoutServer()
        {
            var server = new Server(NoServer.Mediator());

            Assert.False(server.IsTestOK());
            // The server object exposes the mediator's password decrypted, even though the
            // connection test failed.
            Assert.Equal("secret", server.Password);
        }
    }
}
