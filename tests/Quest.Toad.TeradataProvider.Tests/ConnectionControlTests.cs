/*
 * Shows that the Teradata connection panel reads its fields from the mediator it is initialized
 * with and writes text edits straight back to it, with no save call in between. Controls are
 * looked up by name through every nested container, because Find is called with searchAllChildren
 * true.
 */
using System.Windows.Forms;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Teradata;
using Quest.Toad.Util;
using Xunit;

namespace Quest.Toad.TeradataProvider.Tests
{
    public class ConnectionControlTests
    {
        [DisplayFact]
        public void PanelShowsTheMediatorAndWritesEditsBack()
        {
            var m = new TeradataConnectMediator();
            m.HostName = "tdprod";
            m.UserName = "dbc";
            m.Password = Encryption.Encrypt("secret");

            var panel = (TeradataConnectionControl)new Quest.Toad.Teradata.TeradataProvider().CreateConnectionPanel(null);
            panel.InitUI(m, ConnectionFormStyle.Normal);

            Control login = panel.Controls.Find("editCtrlLogin", true)[0];
            Control host = panel.Controls.Find("cmbServers", true)[0];
            Assert.Equal("dbc", login.Text);
            Assert.Equal("tdprod", host.Text);

            host.Text = "tdtest";
            login.Text = "sysdba";
            Assert.Equal("tdtest", m.HostName);
            Assert.Equal("sysdba", m.UserName);
        }
    }
}
