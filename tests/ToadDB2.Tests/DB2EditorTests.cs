using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Doe.EventMonitor;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    public class DB2EditorTests
    {
        private static DesktopStart.PluginLoader loader;

        /// <summary>The program's start (its loader on plugins.txt), once: the plug-ins' schemes and editors.</summary>
        private static DesktopStart.PluginLoader Start()
        {
            if (loader == null)
            {
                loader = new DesktopStart.PluginLoader();
                loader.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins.txt"));
            }
            return loader;
        }

        [Fact]
        public void Start_RegistersTheOracleAndDB2Schemes_AndOffersADB2FunctionTheFunctionEditor()
        {
            Start();
            var oracle = new Quest.Toad.Oracle.OracleToadConnection(new Quest.Toad.Oracle.OracleProvider(), new Quest.Toad.Oracle.OracleConnectMediator { UserName = "SCOTT" });
            ITrl synonym = TrlScheme.CreateTrl(oracle.TypeTrlPath + "SYNONYM/SCOTT/EMP_SYN/SCOTT/EMP/", oracle);
            Assert.IsType<Quest.Toad.Oracle.Trl.Synonyms.SynonymTrl>(synonym);
            Assert.Equal("SCOTT.EMP_SYN", TrlScheme.ObjectName(synonym));

            var db2 = new DB2ToadConnection(new DB2Provider(), new DB2ConnectMediator { Database = "SAMPLE", UserName = "db2inst1" });
            ITrl function = TrlScheme.CreateTrl(db2.TypeTrlPath + "FUNCTION/DB2INST1/TOTAL_SALES", db2);
            using (var form = Start().EditorsFor(function).First())
                Assert.IsType<Quest.Toad.DB2.Doe.Function.FunctionForm>(form);
        }

        [Fact]
        public void Start_OffersAnOracleIndexTheIndexEditor()
        {
            Start();
            var oracle = new Quest.Toad.Oracle.OracleToadConnection(new Quest.Toad.Oracle.OracleProvider(), new Quest.Toad.Oracle.OracleConnectMediator { UserName = "SCOTT" });
            ITrl index = TrlScheme.CreateTrl(oracle.TypeTrlPath + "INDEX/SCOTT/PK_EMP", oracle);
            var forms = Start().EditorsFor(index).ToList();
            Assert.Contains(forms, f => f is Quest.Toad.Oracle.Doe.Index.IndexEditForm);
            forms.ForEach(f => f.Dispose());
        }

        [Fact]
        public void EventMonitorFlush_OpenedOnItsNode_ScriptsTheBufferFlushSetInItsGrid()
        {
            Start();
            var conn = new DB2ToadConnection(new DB2Provider(), new DB2ConnectMediator { Database = "SAMPLE", UserName = "db2inst1" });
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("11.5.0"));
            ITrl node = TrlScheme.CreateTrl(conn.TypeTrlPath + "EVENTMONITOR/QUEST_SCHEMA_PLACE_HOLDER/ORDERS_MON", conn);

            // The editor as the host opens one on a node (its designer resources lay out its page and grid).
            using (var form = new EventMonitorFlushForm { Connection = conn })
            {
                Assert.True(form.CanHandle(node));
                form.Open(node, true);
                var grid = (PropertyGrid)typeof(EventMonitorFlushForm).GetField("propertyGrid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                TypeDescriptor.GetProperties(grid.SelectedObject)["Buffer"].SetValue(grid.SelectedObject, YesNoEnum.Yes);

                var script = form.GetScript();
                Assert.Empty(script.Errors);
                Assert.Equal("FLUSH EVENT MONITOR \"ORDERS_MON\" BUFFER;\n\nCOMMIT;", script.NotificationInfo[0].Sql.Replace("\r\n", "\n"));
            }
        }
    }
}
