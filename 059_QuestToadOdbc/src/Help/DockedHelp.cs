/*
 * Hosts a browser in a docked tool window that shows HTML help link pages. On load it opens
 * helpnavlinks.htm from the application data folder when that file exists there, and otherwise
 * from the application folder. When a document group change arrives through the notification
 * manager, it switches to the link page for that group. The control subscribes to notifications in
 * its constructor and unsubscribes in Dispose, and it makes a hosting ToolWindow closable.
 */
using ActiproSoftware.UIStudio.Dock;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using System;
using System.ComponentModel;
using System.IO;

namespace Quest.Toad.Odbc.Help
{
  public sealed class DockedHelp : ToolWinControl, IDocumentGroupEventSink
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components;
    private Quest.Toad.WebBrowser.BrowserControlAx HelpBrowserControl;

    public DockedHelp()
    {
      //
      // Required for Windows Form Designer support
      //
      this.InitializeComponent();
      NotificationManager.AddSubscriber(this);

      ParentChanged += new EventHandler(AnalystBrowserControl_ParentChanged);
    }

    /// <summary>
    /// Prefers the copy under ApplicationDataDirectory; any exception while checking the file or
    /// navigating is swallowed, leaving the browser on whatever it showed before.
    /// </summary>
    private void DockedHelp_Load(object sender, EventArgs e)
    {
      try
      {
        if (File.Exists(Global.ApplicationDataDirectory + @"\Help\helpnavlinks.htm"))
        {
          HelpBrowserControl.LocationURL = Global.ApplicationDataDirectory + @"\Help\helpnavlinks.htm";
        }
        else
        {
          HelpBrowserControl.LocationURL = Global.ApplicationDirectory + @"\Help\helpnavlinks.htm";
        }
      }
      catch { }
    }

    /// <summary>
    /// Changes CanClose only when the new parent is a ToolWindow and this control is visible; any
    /// other parent is left untouched.
    /// </summary>
    private void AnalystBrowserControl_ParentChanged(object sender, EventArgs e)
    {
      ToolWindow tabparent = Parent as ToolWindow;
      if (tabparent != null && Visible)
      {
        tabparent.CanClose = ActiproSoftware.ComponentModel.DefaultableBoolean.True;
      }
    }


    /// <summary>
    /// Group pages always come from ApplicationDirectory, not the data folder. The Editor group and
    /// any unlisted group keep the current page.
    /// </summary>
    public void GroupChanged(object sender, DocumentGroupChangedEventArgs args)
    {

      switch (args.Group)
      {
        case Gui.DocumentGroup.DocumentGroupEnum.DatabaseAutomation:
          HelpBrowserControl.LocationURL = Global.ApplicationDirectory + @"\Help\AutomateLinks.htm";
          break;
        case Gui.DocumentGroup.DocumentGroupEnum.Tools:
          HelpBrowserControl.LocationURL = Global.ApplicationDirectory + @"\Help\ToolsLinks.htm";
          break;
        case Gui.DocumentGroup.DocumentGroupEnum.Overview:
          HelpBrowserControl.LocationURL = Global.ApplicationDirectory + @"\Help\OverviewLinks.htm";
          break;
        case Gui.DocumentGroup.DocumentGroupEnum.QueryBuilder:
          HelpBrowserControl.LocationURL = Global.ApplicationDirectory + @"\Help\QueryLinks.htm";
          break;
        case Gui.DocumentGroup.DocumentGroupEnum.Reports:
          HelpBrowserControl.LocationURL = Global.ApplicationDirectory + @"\Help\ReportLinks.htm";
          break;
        case Gui.DocumentGroup.DocumentGroupEnum.DatabaseUnderstanding:
          HelpBrowserControl.LocationURL = Global.ApplicationDirectory + @"\Help\UnderstandLinks.htm";
          break;
        case Gui.DocumentGroup.DocumentGroupEnum.Editor:
          break;
      }



    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      // Runs whether or not disposing is true, which pairs it with the AddSubscriber call in the
      // constructor.
      NotificationManager.RemoveSubscriber(this);
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DockedHelp));
      this.HelpBrowserControl = new Quest.Toad.WebBrowser.BrowserControlAx();
      this.SuspendLayout();
      // 
      // HelpBrowserControl
      // 
      resources.ApplyResources(this.HelpBrowserControl, "HelpBrowserControl");
      this.helpTopicProvider.SetHelpFile(this.HelpBrowserControl, resources.GetString("HelpBrowserControl.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.HelpBrowserControl, resources.GetString("HelpBrowserControl.HelpTopic"));
      this.HelpBrowserControl.LocationURL = null;
      this.HelpBrowserControl.Name = "HelpBrowserControl";
      this.toolTip.SetSuperTip(this.HelpBrowserControl, null);
      // 
      // DockedHelp
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.HelpBrowserControl);
      this.helpTopicProvider.SetHelpFile(this, resources.GetString("$this.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this, resources.GetString("$this.HelpTopic"));
      this.Name = "DockedHelp";
      this.toolTip.SetSuperTip(this, null);
      this.Load += new System.EventHandler(this.DockedHelp_Load);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
