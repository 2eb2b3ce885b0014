using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.CloudDB.TeamServer;
using Quest.Toad.ConnectionManager;
using Quest.Toad.DimensionalBrowser;
using Xunit;

/// <summary>
/// The viewer's toolbar "Publish" (ToadDimPublish) hands its saved view to the hub client's publishing, whose first step
/// offers the saved hub connection to publish to (the host's connection dialog). Needs an X display (DISPLAY).
/// </summary>
public class PublishToolbarTests
{
    [Fact]
    public void PublishOffersTheSavedHubConnectionForTheSavedView()
    {
        string file = Path.Combine(Path.GetTempPath(), "dimpublish" + Guid.NewGuid().ToString("N") + ".tdm");
        File.WriteAllText(file, "view");
        var hub = new TeamServerConnectMediator { Host = "127.0.0.1", Port = 1, UserName = "hubadmin" };
        ConnectionHierarchy.Instance.Add(hub);
        var main = new DesktopStart.MainWindow(new DesktopStart.PluginLoader());
        var viewer = new ToadDimensionalBrowser(false);
        object[] offered = null;
        var dialogs = new Timer { Interval = 200 };
        dialogs.Tick += (s, e) =>
        {
            foreach (ConnectionForm f in Application.OpenForms.OfType<ConnectionForm>().Where(f => f.Modal && f.Visible).ToList())
            {
                offered = f.Controls.OfType<ListBox>().Single().Items.Cast<object>().ToArray();
                f.DialogResult = DialogResult.Cancel;
            }
            // the hub client's notice that no hub connection was opened
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.GetType().Name.Contains("MessageBox")).ToList()) f.Close();
        };
        try
        {
            Quest.Toad.Util.Global.MainForm = main;
            main.Show();
            main.ActiveDocument = viewer;
            viewer.FileName = file;
            viewer.IsModified = false;
            dialogs.Start();

            ToadDimensionalBrowser.ToadDimPublish();

            Assert.Contains(hub, offered);
        }
        finally
        {
            dialogs.Stop();
            ConnectionHierarchy.Instance.Items.Remove(hub);
            viewer.CloseForce();
            main.Dispose();
            File.Delete(file);
        }
    }
}
