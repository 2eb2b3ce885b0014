/*
 * Wraps a user control that shows a session grid beside per-session detail tabs, plus separate
 * lock and wait grids. Each grid, view, the SQL editor and the plan control is exposed through a
 * read-only property so outside code can fill and configure them. Selection changes in the session
 * grid and the row menu's Kill Process command are passed on as events for subscribers to act on.
 * Text in the SQL Statement editor drives the query plan tab and both toolbar buttons, and each
 * does nothing while that text is empty.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Datagrid;
using Quest.Toad.Util;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Quest;
using DevExpress.XtraGrid;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraCharts;
using Quest.Toad.SAP.SQLOptimizer;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.SessionBrowser
{
  public partial class SessionBrowserControl : BaseUserImageListControl
  {
    public SessionBrowserControl()
    {
      // Creates every child control and wires the handlers below, so it must run before any
      // property is read.
      InitializeComponent();
    }

    /// <summary>
    /// Returns the designer field itself, so callers bind data and add columns on the live grid;
    /// sessionView alone allows multi-select.
    /// </summary>
    public DevExpress.XtraGrid.GridControl MainSessionGrid
    {
      get { return sessionGrid; }
    }

    public DevExpress.XtraGrid.Views.Grid.GridView MainSessionView
    {
      get { return sessionView; }
    }

    public GridControl MainLocksGrid
    {
      get { return allLocksGrid; }
    }

    public GridView MainLocksView
    {
      get { return allLocksView; }
    }

    public GridControl MainWaitsGrid
    {
      get { return allWaitsGrid; }
    }

    public GridView MainWaitsView
    {
      get { return allWaitsView; }
    }

    public GridControl SessionInfoGrid
    {
      get { return sessionInfoGrid; }
    }

    public GridView SessionInfoView
    {
      get { return sessionInfoView; }
    }

    public GridControl ProcessInfoGrid
    {
      get { return processInfoGrid; }
    }

    public GridView ProcessInfoView
    {
      get { return processInfoView; }
    }

    public GridControl IOInfoGrid
    {
      get { return ioInfoGrid; }
    }

    public GridView IOInfoView
    {
      get { return ioInfoView; }
    }

    public GridControl WaitInfoGrid
    {
      get { return waitInfoGrid; }
    }

    public GridView WaitInfoView
    {
      get { return waitInfoView; }
    }

    public Editor.EditorControl EditControl
    {
      get { return editorControl1; }
    }

    public Quest.Toad.ExplainPlan.ExplainPlanControl ExplainControl
    {
      get { return explainPlanControl1; }
    }

    public GridControl AccessInfoGrid
    {
      get { return accessInfoGrid; }
    }

    public GridView AccessInfoView
    {
      get { return accessInfoView; }
    }

    public GridControl LocksInfoGrid
    {
      get { return locksInfoGrid; }
    }

    public GridView LocksInfoView
    {
      get { return locksInfoView; }
    }

    /// <summary>
    /// Raised from sessionView_SelectionChanged with the grid's sender and args unchanged; with no
    /// subscriber the change is dropped.
    /// </summary>
    public new event DevExpress.Data.SelectionChangedEventHandler MainSessionViewSelectionChanged;
    private void sessionView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
    {
      if (MainSessionViewSelectionChanged != null)
        MainSessionViewSelectionChanged(sender, e);
    }
    private void xtraTabControl2_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
    { 
      // The plan is rebuilt on every switch to the Query Plan page, using the editor's connection
      // cast to Connection and "master" as the database.
      if (e.Page.Equals(explainTab) && !string.IsNullOrEmpty(editorControl1.Editor.Text))
      {
        explainPlanControl1.Explain((Connection)editorControl1.Connection, editorControl1.Editor.Text, "master", null);
      }
    }
    private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Copies the statement into a new EditorForm added to the main form's documents.
      if (!string.IsNullOrEmpty(editorControl1.Editor.Text))
      {
        Toad.Editor.EditorForm form = new Toad.Editor.EditorForm();
        form.ReceiveSql(editorControl1.Editor.Text);
        Global.MainForm.AddDocument(form);
      }
    }

    private void barButtonItem2_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (!string.IsNullOrEmpty(editorControl1.Editor.Text))
      {
        // Hands the statement, the editor's selected database and "dbo" to the optimizer launcher.
        SQLOptimizer.SQLOptimizer.LaunchSybaseOptimizerWStmt(editorControl1.Editor.Text, editorControl1.SelectedDatabase, "dbo");
      }
    }
    public event EventHandler KillSelected;
    private void sessionView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
    {
      // Only row menus are replaced, by a single Kill Process item; other grid menus keep their
      // default items.
      if (e.MenuType == GridMenuType.Row)
      {
        ((DXSubMenuItem)e.Menu).Items.Clear();
        DXMenuItem item1 = new DXMenuItem(@"Kill Process", new EventHandler(KillProcess), Global.ImageList.Images[152]);
        ((DXSubMenuItem)e.Menu).Items.Add(item1);
      }
    }

    private void KillProcess(object sender, System.EventArgs e)
    {
      // The handler gets no row data, so subscribers must read the selection from MainSessionView.
      if (KillSelected != null)
        KillSelected(sender, e);
    }

  }
}
