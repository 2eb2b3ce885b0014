using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Exceptions;
using Xunit;

namespace Quest.Toad.Odbc.Tests
{
    /// <summary>
    /// A failed Connect in the window: the error (here the PostgreSQL driver's, with no server on its default socket,
    /// two lines) is shown in the host's error window, the status keeps one line and the panel stays. Needs DISPLAY.
    /// </summary>
    public sealed class ConnectErrorTests
    {
        [Fact]
        public void FailedConnectShowsTheErrorWindowAndKeepsThePanel()
        {
            using (var main = new DesktopStart.MainWindow(OdbcJobsTests.Loader()))
            using (var dialogs = new Timer { Interval = 200 })
            {
                main.Show();
                ((CheckEdit)main.Controls.Find("ceDataSource", true).Single()).Checked = false;
                main.Controls.Find("cmbDataSources", true).Single().Text = "PostgreSQL Unicode";
                ExceptionForm shown = null;
                dialogs.Tick += (s, e) => { shown = shown ?? Application.OpenForms.OfType<ExceptionForm>().FirstOrDefault(); shown?.Close(); };
                dialogs.Start();

                ((Button)main.Controls.Find("connectButton", true).Single()).PerformClick();

                Assert.NotNull(shown);
                Assert.DoesNotContain("\n", main.Controls.Find("status", true).Single().Text);
                Assert.True(main.Controls.Find("connectPanel", true).Single().Visible);
            }
        }
    }
}
