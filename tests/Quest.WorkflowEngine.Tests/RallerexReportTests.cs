/*
 * Publishes in-memory tables as datasets to a hub database provided by HubFixture, which xUnit
 * creates once and shares among this class's tests. The first test publishes under two containers,
 * one included and one not. It then reads the hub's catalog with root SQL to confirm that only the
 * included one arrived.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quest.FastData;
using Quest.Toad.Publishing;
using Quest.WorkflowEngine.Reports;
using ToadLocalDB.Tests;
using Xunit;

namespace Quest.WorkflowEngine.Tests
{
    public class RallerexReportTests : IClassFixture<HubFixture>
    {
        private readonly HubFixture hub;

        public RallerexReportTests(HubFixture hub) { this.hub = hub; }

        [Fact]
        public void TheHubReportPublishesTheIncludedOutputsOfAStep()
        {
            using (var connection = hub.Connect())
            {
                var sales = new FastTable();
                sales.Columns.Add("region", typeof(string));
                sales.Columns.Add("total", typeof(decimal));
                sales.Rows.Add(new object[] { "North", 12.5m });
                var options = new MultiDatasetPublishingOptions { OverwriteObject = true, ObjectType = (int)ObjectType.Dataset };
                var containers = new BindingList<DimContainer>
                {
                    new DimContainer { Name = "sales", Position = 0, Include = true, PublishAction = new PublishingAction() },
                    new DimContainer { Name = "skipped", Position = 0, Include = false, PublishAction = new PublishingAction() },
                };

                // The checks follow Start(false) directly, so publishing must be finished when it
                // returns. PublishingResults serves as the failure message.
                var engine = options.CreatePublishingEngine(containers, new List<FastTable> { sales }, connection);
                engine.Start(false);

                Assert.True(engine.FinishedSteps == 1, engine.PublishingResults);
                Assert.Equal("DATASET", hub.RootSql("SELECT object_type FROM hub_information_schema.hub_objects WHERE database_name = 'data_hubadmin' AND object_name = 'sales'").Trim());
                Assert.Equal("", hub.RootSql("SELECT object_type FROM hub_information_schema.hub_objects WHERE object_name = 'skipped'").Trim());
            }
        }

        [Fact]
        public void NoEngineIsMadeWithoutTheOutputs()
        {
            var options = new MultiDatasetPublishingOptions();
            // With no containers and null tables and connection, there is nothing to publish and
            // no engine is made.
            Assert.Null(options.CreatePublishingEngine(new BindingList<DimContainer>(), null, null));
        }
    }
}
