using System;
using System.IO;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class ConnectPageTests
    {
        private static DB2ConnectMediator Ddl(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, text);
            var mediator = new DB2ConnectMediator();
            mediator.ExtraParameters["isDDL"] = "Yes";
            mediator.ExtraParameters["DDLProvider"] = "DB2";
            mediator.ExtraParameters["DDLFiles"] = path + ";";
            return mediator;
        }

        /// <summary>
        /// The wizard's connect page: once both sides have DDL scripts, the commander's servers become the
        /// parameters' source and target and the parameters raise their state change (the wizard's Next follows it).
        /// </summary>
        [Fact]
        public void BothSidesPicked_ServersSetAndStateRaised()
        {
            using (var commander = new CNSCommander())
            {
                var parameters = new CNSParameters();
                int raised = 0;
                parameters.StateChanged += (s, a) => raised++;
                var page = new ConnectToDBPage(parameters, commander);

                page.DualConnect.SourceConnOpts = Ddl("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40));");
                Assert.False(parameters.Connected);
                Assert.Equal(0, raised);

                page.DualConnect.TargetConnOpts = Ddl("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(20));");
                Assert.True(parameters.Connected);
                Assert.Same(commander.RootManager.ServerFirst, parameters.SourceServer);
                Assert.Same(commander.RootManager.ServerSecond, parameters.TargetServer);
                Assert.Equal(1, raised);
            }
        }

        /// <summary>
        /// A DDL side reaches the wizard's arguments as a side without a server (as the DDL compare entry
        /// starts its source), so the script hand-off offers the current connection instead of opening a DB2 one.
        /// </summary>
        [Fact]
        public void DdlSides_ReachWizardArgsAsSidesWithoutServer()
        {
            using (var commander = new CNSCommander())
            {
                var args = new ConnectDlgEventArgs { Connect1 = new ConnectParams(), Connect2 = new ConnectParams() };
                var page = new ConnectToDBPage(new CNSParameters(), commander) { ConnectArgs = args };
                var target = Ddl("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(20));");

                page.DualConnect.SourceConnOpts = Ddl("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40));");
                page.DualConnect.TargetConnOpts = target;

                Assert.Equal(ConnectionTypeInd.UnRegisteredD, args.Connect1.ConnectionType);
                Assert.Equal(ConnectionTypeInd.UnRegisteredD, args.Connect2.ConnectionType);
                Assert.Equal(target.ExtraParameters["DDLFiles"].TrimEnd(';'), args.Connect2.ToStructure().Path);
            }
        }
    }
}
