/*
 * A user control that hosts the menu, toolbar and status bar for a schema comparison view, and
 * hands each command to an ISchemaCompare object set from outside. Setup runs in order: the
 * designer code builds the bars, then MyInitializeComponent hooks handlers and publishes the bar
 * manager, images and filter panel through the interface. When the link parameters raise
 * StateChanged, the status captions, enabled flags and filter check items are rebuilt from the
 * comparison state. Filter edits go through UpdateFilter, which uses the FilterUpdating counter so
 * that only the outermost call copies the menu state into the stored filter, saves options and
 * re-applies it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DorleRia.General.Sys;
using DorleRia.General.UI.SchemaCompareBase;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.UI.Filter;
using DorleRia.General.UI.Help;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.Base;
namespace DorleRia.General.UI
{
  public class SchemaCompareBaseMain : UCBaseDC
  {
    #region // Access to localized Strings of this Assembly
    /// <summary>
    /// These static readonly fields are read from the resources once, when the type is first used,
    /// so later changes to the UI culture do not change them.
    /// </summary>
    public static readonly string Schema_UI_Main_NoConnection = Properties.Resources.Schema_UI_Main_NoConnection;
    public static readonly string Schema_UI_Main_Processing = Properties.Resources.Schema_UI_Main_Processing;
    public static readonly string Schema_UI_Main_Ready = Properties.Resources.Schema_UI_Main_Ready;
    public static readonly string Schema_UI_Main_Version = Properties.Resources.Schema_UI_Main_Version;
    #endregion

    private DevExpress.XtraBars.BarManager barManagerDC;

    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraBars.Bar BarStatus;
    private DevExpress.XtraBars.Bar barMain;
    private DevExpress.XtraBars.Bar barToolbar;
    private DevExpress.XtraBars.BarButtonItem barButtonItemStartWizard;
    private DevExpress.XtraBars.BarSubItem barSubItemFile;
    private DevExpress.XtraBars.BarStaticItem barStaticItemState;
    private DevExpress.XtraBars.BarSubItem barSubItemTools;
    private DevExpress.XtraBars.BarSubItem barSubItemHelp;
    private DevExpress.XtraBars.BarButtonItem barButtonItemOpen;
    private DevExpress.XtraBars.BarButtonItem barButtonItemSave;
    private DevExpress.XtraBars.BarButtonItem barButtonItemRefresh;
    private DevExpress.XtraBars.BarButtonItem barButtonItemSynchronize;
    private DevExpress.XtraBars.BarStaticItem barStaticItemConnection1;
    private DevExpress.XtraBars.BarStaticItem barStaticItemConnection2;
    private DevExpress.XtraBars.BarButtonItem barButtonItemAbout;
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraBars.BarButtonItem barButtonItemSaveAs;
    private DevExpress.XtraBars.BarSubItem barSubItemRecentFiles;
    private DevExpress.XtraBars.BarButtonItem barButtonItemExit;
    private DevExpress.XtraBars.BarButtonItem barButtonItemOptions;
    private DevExpress.XtraBars.BarButtonItem barButtonItemCheckAll;
    private DevExpress.XtraBars.BarButtonItem barButtonItemHelp;
    private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
    private DevExpress.XtraBars.BarButtonItem barProgressCancel;
    private DevExpress.XtraBars.BarEditItem barProgressItem;
    private bool m_CouldRefresh;
    private bool m_CouldCheck;
    private bool m_CouldPrint;
    private bool m_CouldSynchronize;
    private bool m_CouldSave;
    private bool m_CouldSaveAs;
    private bool m_CouldCreateNewProject;
    private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerRecent;
    private DevExpress.XtraBars.BarCheckItem barCheckItemFEquals;
    private DevExpress.XtraBars.BarCheckItem barCheckItemFDifferent;
    private DevExpress.XtraBars.BarCheckItem barCheckItemFMissing;
    private DevExpress.XtraBars.BarCheckItem barCheckItemFAdditional;
    private bool m_CouldOpen;
    private DevExpress.XtraBars.BarSubItem barSubItemView;
    private DevExpress.XtraBars.BarButtonItem barButtonItemCreateSnapshot;
    private DevExpress.XtraBars.BarButtonItem barButtonItemPageSetup;
    private DevExpress.XtraBars.BarButtonItem barButtonItemPrintPreview;
    private DevExpress.XtraBars.BarButtonItem barButtonItemPrint;
    private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
    private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit2;
    private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit3;
    private BarFilterContainer blcFilterObjectList;
    private BarStaticItem bitemVersion;
    /// <summary>
    /// Nesting depth of filter updates; any value above zero means a filter update or a
    /// programmatic check change is in progress.
    /// </summary>
    private int m_FilterUpdating;
    /// <summary>
    /// Supplied from outside through SchemaCompareIntf; nearly every handler dereferences it
    /// without a null check.
    /// </summary>
    private ISchemaCompare m_SchemaCompareIntf;
    /// <summary>
    /// Everything in the block below depends on SchemaCompareIntf and its LinkParameters being
    /// non-null when this runs; otherwise no handler is attached and the version caption and images
    /// keep their designer values. Each of the four filter check items gets two CheckedChanged
    /// handlers, one that updates the filter and one that touches the state item's image.
    /// RaiseRefreshStates is called after the StateChanged subscription, so the handler can run and
    /// fill in captions and enabled flags right away.
    /// </summary>
    protected virtual void MyInitializeComponent()
    {
      GUID = "EE2AC9CC-3995-4205-8247-3BE7F1265D4A";

      if (SchemaCompareIntf != null && SchemaCompareIntf.LinkParameters != null)
      {
        SchemaCompareIntf.LinkParameters.Options.BarManager = this.barManagerDC;
        bitemVersion.Caption = Schema_UI_Main_Version + SchemaCompareIntf.LinkParameters.Version;
        barManagerDC.Images = SchemaCompareIntf.LinkParameters.Images;
        SchemaCompareIntf.FilteredPanel = blcFilterObjectList;
        
        SchemaCompareIntf.LinkParameters.StateChanged += new StateEventHandler(this.schemaComparePanelDC_StateChanged);
				barSubItemView.CloseUp += new EventHandler(this.barSubItemFilterEx_CloseUp);
        barCheckItemFAdditional.CheckedChanged += new ItemClickEventHandler(this.barCheckItemFAdditional_CheckedChanged);
        barCheckItemFDifferent.CheckedChanged += new ItemClickEventHandler(this.barCheckItemFAdditional_CheckedChanged);
        barCheckItemFEquals.CheckedChanged += new ItemClickEventHandler(this.barCheckItemFAdditional_CheckedChanged);
        barCheckItemFMissing.CheckedChanged += new ItemClickEventHandler(this.barCheckItemFAdditional_CheckedChanged);

        barButtonItemAbout.ItemClick += new ItemClickEventHandler(this.barButtonItemAbout_ItemClick);
        barButtonItemHelp.ItemClick += new ItemClickEventHandler(this.barButtonItemHelp_ItemClick);
        barCheckItemFEquals.CheckedChanged += new ItemClickEventHandler(this.barCheckItemFEquals_CheckedChanged);
        barCheckItemFDifferent.CheckedChanged += new ItemClickEventHandler(this.barCheckItemFEquals_CheckedChanged);
        barCheckItemFMissing.CheckedChanged += new ItemClickEventHandler(this.barCheckItemFEquals_CheckedChanged);
        barCheckItemFAdditional.CheckedChanged += new ItemClickEventHandler(this.barCheckItemFEquals_CheckedChanged);

        SchemaCompareIntf.LinkParameters.RaiseRefreshStates();
        barStaticItemConnection1.Caption = Schema_UI_Main_NoConnection;
        barStaticItemConnection2.Caption = Schema_UI_Main_NoConnection;
        barButtonItemPageSetup.ItemClick += new ItemClickEventHandler(this.barButtonItemPageSetup_ItemClick);
        barButtonItemPrintPreview.ItemClick += new ItemClickEventHandler(this.barButtonItemPrintPreview_ItemClick);
        barButtonItemPrint.ItemClick += new ItemClickEventHandler(this.barButtonItemPrint_ItemClick);
        SchemaCompareIntf.FilteredPanel.OnButtonClick += new EventHandlerAdv(FilteredPanel_OnButtonClick);
      }

      

    }

    /// <summary>
    /// Checked changes only count while the item is enabled; the state handler disables all four
    /// filter items when there is nothing to refresh.
    /// </summary>
    private void barCheckItemFAdditional_CheckedChanged(object sender, ItemClickEventArgs e)
    {
      if ((sender as BarCheckItem).Enabled)
        UpdateFilter();
    }

    /// <summary>
    /// Closing the View menu, which holds the filter container, commits any filter edits made in
    /// it.
    /// </summary>
    private void barSubItemFilterEx_CloseUp(object sender, System.EventArgs e)
    {
      UpdateFilter();
    }

    /// <summary>
    /// Asks the link parameters to raise the state events again; any exception is passed to the
    /// options' DoRaiseException instead of escaping the menu event.
    /// </summary>
    private void barSubItemFilterEx_Popup(object sender, System.EventArgs e)
    {
      try
      {
        SchemaCompareIntf.LinkParameters.RaiseRefreshStates();
      }
      catch (Exception ex)
      {
        SchemaCompareIntf.LinkParameters.Options.DoRaiseException(this, ex);
      }
    }

    private void barCheckItemFEquals_CheckedChanged(object sender, ItemClickEventArgs e)
    {
      int idx = barStaticItemState.ImageIndex;
      string caption = barStaticItemState.Caption;
      try
      {
        barStaticItemState.ImageIndex = 23;
      }
      finally
      {
        barStaticItemState.ImageIndex = idx;
        barStaticItemState.Caption = caption;
      }
    }

		/// <summary>
		/// Copies the filter menu into the stored filter: the panel writes its object choices into
		/// ObjFilter, then each check item sets one flag: Equals to Equal, Different to Modified,
		/// Additional to Added, Missing to Deleted.
		/// </summary>
		private void ApplyFilterMenu()
		{
      FilterObjects filterObjects = SchemaCompareIntf.Filter.ObjFilter;
      SchemaCompareIntf.FilteredPanel.ApplyChanges(filterObjects);
			SchemaCompareIntf.Filter.DiffFilter.Equal = barCheckItemFEquals.Checked;
			SchemaCompareIntf.Filter.DiffFilter.Modified = barCheckItemFDifferent.Checked;
            SchemaCompareIntf.Filter.DiffFilter.Added = barCheckItemFAdditional.Checked;
            SchemaCompareIntf.Filter.DiffFilter.Deleted = barCheckItemFMissing.Checked;
		}


		private void barFilterFirstLevelCollection_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			UpdateFilter();
		}

		/// <summary>
		/// Обработка изменения любого фильтра.
		/// </summary>
		public void UpdateFilter()
		{
			FilterUpdating ++;
			try
			{
				if (FilterUpdating == 1)
				{
					OnFilterMenuChanged();		
				}
			}
			finally
			{
				FilterUpdating --;
			}
		}

		/// <summary>
		/// Does nothing unless the menu differs from the stored filter. AutoFilter is off while the
		/// values are copied and the options saved, and the finally block turns it back on even if
		/// either step throws; TryToApplyFilter then runs once, outside that block.
		/// </summary>
		private void OnFilterMenuChanged()
		{
			if (MenuFilterChanged)
			{
				SchemaCompareIntf.Filter.AutoFilter = false;
				try
				{
					ApplyFilterMenu();
          SchemaCompareIntf.LinkParameters.Options.Save();
				}
				finally
				{
					SchemaCompareIntf.Filter.AutoFilter = true;
				}
				SchemaCompareIntf.Filter.DiffFilter.TryToApplyFilter();
			}
		}

		/// <summary>
		/// Checks every unchecked check item linked in the View submenu while the counter is
		/// raised, so the per-item CheckedChanged calls skip; the single UpdateFilter after the
		/// counter drops then applies all of them together.
		/// </summary>
		private void barButtonItemSelectAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			FilterUpdating ++;
			try
			{
				if(FilterUpdating == 1)
				{
					foreach(LinkPersistInfo li in barSubItemView.LinksPersistInfo)
					{
						if((li.Item is BarCheckItem) && !((BarCheckItem)li.Item).Checked)
						{
							((BarCheckItem)li.Item).Checked = true;
						}
					}
				}
			}
			finally
			{
				FilterUpdating --;
			}

			UpdateFilter();
		}

		/// <summary>
		/// False when no interface is set. Otherwise true if the filter panel reports a change
		/// against ObjFilter or any of the four check items disagrees with its flag in DiffFilter.
		/// </summary>
		public bool MenuFilterChanged
		{
			get
			{
				if (SchemaCompareIntf == null)
					return false;

              FilterObjects filterObjects = SchemaCompareIntf.Filter.ObjFilter;
			  return SchemaCompareIntf.FilteredPanel.IsFilterChanged(filterObjects) ||
					barCheckItemFEquals.Checked != SchemaCompareIntf.Filter.DiffFilter.Equal ||
						barCheckItemFDifferent.Checked != SchemaCompareIntf.Filter.DiffFilter.Modified ||
							barCheckItemFAdditional.Checked != SchemaCompareIntf.Filter.DiffFilter.Added ||
                barCheckItemFMissing.Checked != SchemaCompareIntf.Filter.DiffFilter.Deleted;
			}
		}

		/// <summary>
		/// Builds the status caption for one connection. A missing connection gives the
		/// no-connection text. For a snapshot with a non-empty definition the short snapshot label
		/// is appended after a space; with an empty definition the result is the long snapshot
		/// label alone. Any result still empty falls back to the no-connection text.
		/// </summary>
		public static string PrintConnection(ConnectionOptions co)
		{
			if(co.NotExists)
				return Schema_UI_Main_NoConnection;
			string res = co.GetFullDef(".");
			if (co.IsFake)
			{
				if(res != string.Empty)
				{
                    res += " " + DorleRia.General.UI.Properties.Resources.Schema_UI_Main_ConnCaption_Snap;
				}
				else
				{
                    res += DorleRia.General.UI.Properties.Resources.Schema_UI_Main_ConnCaption_Snapshot;
				}
			}
			if(res == string.Empty)
				res = Schema_UI_Main_NoConnection;
			return res;
		}

		/// <summary>
		/// Tooltip text for a server: empty when the connection does not exist, when a snapshot has
		/// no path, or when any step throws; "Snapshot" for a snapshot with a path; otherwise the
		/// connection's ToString.
		/// </summary>
		private string CreateServerToolTip(ICNSNode iServer)
		{
			try
			{
				if(iServer.Connection.Parameters.NotExists)
					return string.Empty;
				string sRet = string.Empty;
				if(iServer.Connection.Parameters.IsFake)
				{
					if(iServer.Connection.Parameters.Path != null && iServer.Connection.Parameters.Path != string.Empty)
						sRet += "Snapshot";
				}
				else
					sRet += iServer.Connection.ToString();
				return sRet;
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Connection captions are updated only while connected or processing, and each only for a
		/// non-null server; in any other state both show the no-connection text.
		/// </summary>
		private void schemaComparePanelDC_StateChanged(object sender, WizardEventArgs args)
		{
			if(args.LinkParameters.State.ConnectedToServers || args.LinkParameters.State.Processing)
			{
				if(args.LinkParameters.SourceServer != null)
				{
          barStaticItemConnection1.Caption = PrintConnection(args.LinkParameters.SourceServer.Connection.Parameters);
          barStaticItemConnection1.Hint = CreateServerToolTip(args.LinkParameters.SourceServer);
				}
				if(args.LinkParameters.TargetServer != null)
				{
          barStaticItemConnection2.Caption = PrintConnection(args.LinkParameters.TargetServer.Connection.Parameters);
          barStaticItemConnection2.Hint = CreateServerToolTip(args.LinkParameters.TargetServer);
				}
			}
			else
			{
        barStaticItemConnection1.Caption = Schema_UI_Main_NoConnection;
        barStaticItemConnection2.Caption = Schema_UI_Main_NoConnection;
			}
			if (args.LinkParameters.State.Processing)
			{
				barStaticItemState.Caption = Schema_UI_Main_Processing;
			}
			else
			{
                barStaticItemState.Caption = Schema_UI_Main_Ready;
			}

			// The command flags follow from one rule: commands need a live connection and no
			// running job. Example: connected and processing gives CouldCheck false, so refresh,
			// save, save as, print and synchronize are off, while open and new project stay on.
			CouldCheck = !args.LinkParameters.State.Processing && args.LinkParameters.State.ConnectedToServers;
            CouldRefresh = (CouldCheck);
			CouldOpen = true;
			CouldCreateNewProject = true;
			CouldSave = CouldRefresh;
			CouldSaveAs = CouldRefresh;
            CouldSynchronize = CouldCheck;
			CouldPrint = CouldRefresh;

			barButtonItemCheckAll.Enabled = CouldCheck;
			barButtonItemRefresh.Enabled = CouldRefresh;
			barButtonItemOpen.Enabled = CouldOpen;
			barButtonItemSave.Enabled = CouldSave;
			barButtonItemSaveAs.Enabled = CouldSaveAs;
			barButtonItemRefresh.Enabled = CouldRefresh;
			barButtonItemSynchronize.Enabled = barButtonItemCheckAll.Enabled;
			barButtonItemPrintPreview.Enabled = CouldPrint;
			barButtonItemPrint.Enabled = CouldPrint;
			barButtonItemOptions.Enabled = true;
			// The recent files submenu is enabled only when RecreateRecentList returns true after
			// refilling the link container.
			barSubItemRecentFiles.Enabled = SchemaCompareIntf.RecreateRecentList(barLinkContainerRecent);
			barButtonItemHelp.Enabled = true;

			barCheckItemFAdditional.Enabled = CouldRefresh;
			barCheckItemFDifferent.Enabled = CouldRefresh;
			barCheckItemFEquals.Enabled = CouldRefresh;
			barCheckItemFMissing.Enabled = CouldRefresh;
      
			// Copies the stored filter into the check items. CheckedChanged fires, but the raised
			// counter makes UpdateFilter skip, so no apply or save follows.
			FilterObjects filterObjects = SchemaCompareIntf.Filter.ObjFilter;
			FilterUpdating ++;
			try
			{
				barCheckItemFEquals.Checked = SchemaCompareIntf.Filter.DiffFilter.Equal;
				barCheckItemFDifferent.Checked = SchemaCompareIntf.Filter.DiffFilter.Modified;
				barCheckItemFAdditional.Checked = SchemaCompareIntf.Filter.DiffFilter.Added;
				barCheckItemFMissing.Checked = SchemaCompareIntf.Filter.DiffFilter.Deleted;
			}
			finally
			{
				FilterUpdating --;
			}
      // Runs last, after the check items and enabled flags are set.
      SchemaCompareIntf.FilteredPanel.UpdateControl();

    }

    /// <summary>
    /// BeginInvoke queues UpdateFilter on the control's thread, so it runs after the panel's click
    /// handling has returned rather than inside it.
    /// </summary>
    private void FilteredPanel_OnButtonClick(object sender, EventArgsAdv e)
    {
      this.BeginInvoke(new MethodInvoker(UpdateFilter));
    }

    /// <summary>
    /// Shows help for the GUID of the helper found for this control; nothing happens when none is
    /// found, and errors are passed to DoRaiseException.
    /// </summary>
    private void barButtonItemHelp_ItemClick(object sender, ItemClickEventArgs e)
    {
      IGUIDHelper helper = HelpSystem.Instance.GetIGUIDControl(this);
      if (helper != null)
      {
        try
        {
          HelpSystem.Instance.ShowHelp(helper.GUID, true);
        }
        catch (Exception ex)
        {
          SchemaCompareIntf.LinkParameters.Options.DoRaiseException(this, ex);
        }
      }
    }

    private void barButtonItemSynchronize_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.Synchronize();
    }

    private void barButtonItemStartWizard_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.NewProject();
    }

    private void barButtonItemAbout_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.ShowAbout();
    }

    /// <summary>
    /// Toggles the selection: each click flips CheckedAll to the opposite of its current value.
    /// </summary>
    private void barButtonItemCheckAll_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.CheckedAll = !SchemaCompareIntf.CheckedAll;
    }

    private void barButtonItemExit_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.Exit();
    }

    private void barButtonItemRefresh_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.RefreshData();
    }

    private void barButtonItemOptions_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.ShowOptionsDialog();
    }

    private void barButtonItemSave_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.Save();
    }

    private void barButtonItemSaveAs_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.SaveAs(string.Empty);
    }

    private void barButtonItemOpen_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.Open(string.Empty);
    }

    private void barButtonItemCreateSnapshot_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.MakeSnapshot();
    }

    private void barButtonItemPageSetup_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.PageSetup();
    }

    private void barButtonItemPrintPreview_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.PrintPreview();
    }

    private void barButtonItemPrint_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.Print();
    }

    private void barButtonItemScripting_ItemClick(object sender, ItemClickEventArgs e)
    {
      SchemaCompareIntf.ScriptWiward();
    }

    /// <summary>
    /// The designer code must run first, because MyInitializeComponent reads the bar items it
    /// creates.
    /// </summary>
    public SchemaCompareBaseMain()
    {
      Trace.WriteLine("Start SchemaCompareBaseMain");
      InitializeComponent();
      MyInitializeComponent();
    }

    /// <summary>
    /// The components container owns the bar manager and editor items created with it, so disposing
    /// it releases them.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-generated layout: a bottom status bar with the state text, two connection captions,
    /// a hidden progress bar and cancel button and the version text; a main menu with File, View,
    /// Tools and Help; and a toolbar holding the main commands and the four filter check items.
    /// Most captions and images come from the resource file.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchemaCompareBaseMain));
      this.barManagerDC = new DevExpress.XtraBars.BarManager(this.components);
      this.BarStatus = new DevExpress.XtraBars.Bar();
      this.barStaticItemState = new DevExpress.XtraBars.BarStaticItem();
      this.barStaticItemConnection1 = new DevExpress.XtraBars.BarStaticItem();
      this.barStaticItemConnection2 = new DevExpress.XtraBars.BarStaticItem();
      this.barProgressItem = new DevExpress.XtraBars.BarEditItem();
      this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
      this.barProgressCancel = new DevExpress.XtraBars.BarButtonItem();
      this.bitemVersion = new DevExpress.XtraBars.BarStaticItem();
      this.barMain = new DevExpress.XtraBars.Bar();
      this.barSubItemFile = new DevExpress.XtraBars.BarSubItem();
      this.barButtonItemStartWizard = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItemOpen = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItemSave = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItemSaveAs = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItemCreateSnapshot = new DevExpress.XtraBars.BarButtonItem();
      this.barSubItemRecentFiles = new DevExpress.XtraBars.BarSubItem();
      this.barLinkContainerRecent = new DevExpress.XtraBars.BarLinkContainerItem();
      this.barButtonItemPageSetup = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItemPrintPreview = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItemPrint = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItemExit = new DevExpress.XtraBars.BarButtonItem();
      this.barSubItemView = new DevExpress.XtraBars.BarSubItem();
      this.blcFilterObjectList = new DorleRia.General.UI.Filter.BarFilterContainer();
      this.barSubItemTools = new DevExpress.XtraBars.BarSubItem();
      this.barButtonItemRefresh = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItemSynchronize = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItemOptions = new DevExpress.XtraBars.BarButtonItem();
      this.barSubItemHelp = new DevExpress.XtraBars.BarSubItem();
      this.barButtonItemHelp = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItemAbout = new DevExpress.XtraBars.BarButtonItem();
      this.barToolbar = new DevExpress.XtraBars.Bar();
      this.barButtonItemCheckAll = new DevExpress.XtraBars.BarButtonItem();
      this.barCheckItemFEquals = new DevExpress.XtraBars.BarCheckItem();
      this.barCheckItemFMissing = new DevExpress.XtraBars.BarCheckItem();
      this.barCheckItemFDifferent = new DevExpress.XtraBars.BarCheckItem();
      this.barCheckItemFAdditional = new DevExpress.XtraBars.BarCheckItem();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
      this.repositoryItemPopupContainerEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
      this.repositoryItemPopupContainerEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
      ((System.ComponentModel.ISupportInitialize)(this.barManagerDC)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit3)).BeginInit();
      this.SuspendLayout();
      // 
      // barManagerDC
      // 
      this.barManagerDC.AllowCustomization = false;
      this.barManagerDC.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.BarStatus,
            this.barMain,
            this.barToolbar});
      this.barManagerDC.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManagerDC.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManagerDC.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManagerDC.Categories2")))});
      this.barManagerDC.DockControls.Add(this.barDockControlTop);
      this.barManagerDC.DockControls.Add(this.barDockControlBottom);
      this.barManagerDC.DockControls.Add(this.barDockControlLeft);
      this.barManagerDC.DockControls.Add(this.barDockControlRight);
      this.barManagerDC.Form = this;
      this.barManagerDC.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemStartWizard,
            this.barSubItemFile,
            this.barStaticItemState,
            this.barSubItemTools,
            this.barSubItemHelp,
            this.barButtonItemOpen,
            this.barButtonItemSave,
            this.barButtonItemRefresh,
            this.barButtonItemCheckAll,
            this.barButtonItemSynchronize,
            this.barStaticItemConnection1,
            this.barStaticItemConnection2,
            this.barButtonItemAbout,
            this.barButtonItemSaveAs,
            this.barSubItemRecentFiles,
            this.barButtonItemExit,
            this.barButtonItemOptions,
            this.barButtonItemHelp,
            this.barProgressItem,
            this.barProgressCancel,
            this.barLinkContainerRecent,
            this.barCheckItemFEquals,
            this.barCheckItemFDifferent,
            this.barCheckItemFMissing,
            this.barCheckItemFAdditional,
            this.barSubItemView,
            this.barButtonItemCreateSnapshot,
            this.barButtonItemPageSetup,
            this.barButtonItemPrintPreview,
            this.barButtonItemPrint,
            this.blcFilterObjectList,
            this.bitemVersion});
      this.barManagerDC.MainMenu = this.barMain;
      this.barManagerDC.MaxItemId = 56;
      this.barManagerDC.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1,
            this.repositoryItemPopupContainerEdit1,
            this.repositoryItemPopupContainerEdit2,
            this.repositoryItemPopupContainerEdit3});
      this.barManagerDC.StatusBar = this.BarStatus;
      // 
      // BarStatus
      // 
      this.BarStatus.BarName = "StatusBar";
      this.BarStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
      this.BarStatus.DockCol = 0;
      this.BarStatus.DockRow = 0;
      this.BarStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
      this.BarStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemState),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticItemConnection1, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticItemConnection2, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barProgressItem, "", false, true, true, 123),
            new DevExpress.XtraBars.LinkPersistInfo(this.barProgressCancel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bitemVersion)});
      this.BarStatus.OptionsBar.AllowQuickCustomization = false;
      this.BarStatus.OptionsBar.DisableClose = true;
      this.BarStatus.OptionsBar.DrawDragBorder = false;
      this.BarStatus.OptionsBar.UseWholeRow = true;
      resources.ApplyResources(this.BarStatus, "BarStatus");
      // 
      // barStaticItemState
      // 
      resources.ApplyResources(this.barStaticItemState, "barStaticItemState");
      this.barStaticItemState.Id = 2;
      this.barStaticItemState.Name = "barStaticItemState";
      this.barStaticItemState.TextAlignment = System.Drawing.StringAlignment.Near;
      // 
      // barStaticItemConnection1
      // 
      resources.ApplyResources(this.barStaticItemConnection1, "barStaticItemConnection1");
      this.barStaticItemConnection1.Id = 10;
      this.barStaticItemConnection1.Name = "barStaticItemConnection1";
      this.barStaticItemConnection1.TextAlignment = System.Drawing.StringAlignment.Near;
      // 
      // barStaticItemConnection2
      // 
      resources.ApplyResources(this.barStaticItemConnection2, "barStaticItemConnection2");
      this.barStaticItemConnection2.Id = 11;
      this.barStaticItemConnection2.Name = "barStaticItemConnection2";
      this.barStaticItemConnection2.TextAlignment = System.Drawing.StringAlignment.Near;
      // 
      // barProgressItem
      // 
      resources.ApplyResources(this.barProgressItem, "barProgressItem");
      this.barProgressItem.Edit = this.repositoryItemProgressBar1;
      this.barProgressItem.EditValue = 0;
      this.barProgressItem.Id = 18;
      this.barProgressItem.Name = "barProgressItem";
      this.barProgressItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      // 
      // repositoryItemProgressBar1
      // 
      this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
      this.repositoryItemProgressBar1.ShowTitle = true;
      // 
      // barProgressCancel
      // 
      resources.ApplyResources(this.barProgressCancel, "barProgressCancel");
      this.barProgressCancel.Enabled = false;
      this.barProgressCancel.Id = 19;
      this.barProgressCancel.Name = "barProgressCancel";
      this.barProgressCancel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      // 
      // bitemVersion
      // 
      this.bitemVersion.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
      this.bitemVersion.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      resources.ApplyResources(this.bitemVersion, "bitemVersion");
      this.bitemVersion.Id = 55;
      this.bitemVersion.Name = "bitemVersion";
      this.bitemVersion.RightIndent = 22;
      this.bitemVersion.TextAlignment = System.Drawing.StringAlignment.Far;
      // 
      // barMain
      // 
      this.barMain.BarName = "MainMenu";
      this.barMain.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
      this.barMain.DockCol = 0;
      this.barMain.DockRow = 0;
      this.barMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.barMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemView),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemTools),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemHelp)});
      this.barMain.OptionsBar.AllowQuickCustomization = false;
      this.barMain.OptionsBar.DisableClose = true;
      this.barMain.OptionsBar.DrawDragBorder = false;
      this.barMain.OptionsBar.MultiLine = true;
      this.barMain.OptionsBar.UseWholeRow = true;
      resources.ApplyResources(this.barMain, "barMain");
      // 
      // barSubItemFile
      // 
      resources.ApplyResources(this.barSubItemFile, "barSubItemFile");
      this.barSubItemFile.CategoryGuid = new System.Guid("ecebd707-3a28-4209-8fcb-53af925ee965");
      this.barSubItemFile.Id = 1;
      this.barSubItemFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStartWizard),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOpen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSave, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSaveAs),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCreateSnapshot),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemRecentFiles, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPageSetup, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrintPreview),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExit, true)});
      this.barSubItemFile.Name = "barSubItemFile";
      // 
      // barButtonItemStartWizard
      // 
      resources.ApplyResources(this.barButtonItemStartWizard, "barButtonItemStartWizard");
      this.barButtonItemStartWizard.CategoryGuid = new System.Guid("ecebd707-3a28-4209-8fcb-53af925ee965");
      this.barButtonItemStartWizard.Id = 0;
      this.barButtonItemStartWizard.ImageIndex = 11;
      this.barButtonItemStartWizard.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
      this.barButtonItemStartWizard.Name = "barButtonItemStartWizard";
      this.barButtonItemStartWizard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStartWizard_ItemClick);
      // 
      // barButtonItemOpen
      // 
      resources.ApplyResources(this.barButtonItemOpen, "barButtonItemOpen");
      this.barButtonItemOpen.Id = 5;
      this.barButtonItemOpen.ImageIndex = 15;
      this.barButtonItemOpen.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
      this.barButtonItemOpen.Name = "barButtonItemOpen";
      this.barButtonItemOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemOpen_ItemClick);
      // 
      // barButtonItemSave
      // 
      resources.ApplyResources(this.barButtonItemSave, "barButtonItemSave");
      this.barButtonItemSave.Id = 6;
      this.barButtonItemSave.ImageIndex = 14;
      this.barButtonItemSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
      this.barButtonItemSave.Name = "barButtonItemSave";
      this.barButtonItemSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSave_ItemClick);
      // 
      // barButtonItemSaveAs
      // 
      resources.ApplyResources(this.barButtonItemSaveAs, "barButtonItemSaveAs");
      this.barButtonItemSaveAs.Id = 13;
      this.barButtonItemSaveAs.Name = "barButtonItemSaveAs";
      this.barButtonItemSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSaveAs_ItemClick);
      // 
      // barButtonItemCreateSnapshot
      // 
      resources.ApplyResources(this.barButtonItemCreateSnapshot, "barButtonItemCreateSnapshot");
      this.barButtonItemCreateSnapshot.Id = 39;
      this.barButtonItemCreateSnapshot.Name = "barButtonItemCreateSnapshot";
      this.barButtonItemCreateSnapshot.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCreateSnapshot_ItemClick);
      // 
      // barSubItemRecentFiles
      // 
      resources.ApplyResources(this.barSubItemRecentFiles, "barSubItemRecentFiles");
      this.barSubItemRecentFiles.Id = 14;
      this.barSubItemRecentFiles.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barLinkContainerRecent)});
      this.barSubItemRecentFiles.Name = "barSubItemRecentFiles";
      // 
      // barLinkContainerRecent
      // 
      resources.ApplyResources(this.barLinkContainerRecent, "barLinkContainerRecent");
      this.barLinkContainerRecent.Id = 20;
      this.barLinkContainerRecent.Name = "barLinkContainerRecent";
      // 
      // barButtonItemPageSetup
      // 
      resources.ApplyResources(this.barButtonItemPageSetup, "barButtonItemPageSetup");
      this.barButtonItemPageSetup.CategoryGuid = new System.Guid("ecebd707-3a28-4209-8fcb-53af925ee965");
      this.barButtonItemPageSetup.Id = 40;
      this.barButtonItemPageSetup.Name = "barButtonItemPageSetup";
      // 
      // barButtonItemPrintPreview
      // 
      resources.ApplyResources(this.barButtonItemPrintPreview, "barButtonItemPrintPreview");
      this.barButtonItemPrintPreview.CategoryGuid = new System.Guid("ecebd707-3a28-4209-8fcb-53af925ee965");
      this.barButtonItemPrintPreview.Id = 41;
      this.barButtonItemPrintPreview.Name = "barButtonItemPrintPreview";
      // 
      // barButtonItemPrint
      // 
      resources.ApplyResources(this.barButtonItemPrint, "barButtonItemPrint");
      this.barButtonItemPrint.CategoryGuid = new System.Guid("ecebd707-3a28-4209-8fcb-53af925ee965");
      this.barButtonItemPrint.Id = 42;
      this.barButtonItemPrint.Name = "barButtonItemPrint";
      // 
      // barButtonItemExit
      // 
      resources.ApplyResources(this.barButtonItemExit, "barButtonItemExit");
      this.barButtonItemExit.Id = 15;
      this.barButtonItemExit.Name = "barButtonItemExit";
      this.barButtonItemExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExit_ItemClick);
      // 
      // barSubItemView
      // 
      resources.ApplyResources(this.barSubItemView, "barSubItemView");
      this.barSubItemView.Id = 31;
      this.barSubItemView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.blcFilterObjectList)});
      this.barSubItemView.Name = "barSubItemView";
      // 
      // blcFilterObjectList
      // 
      resources.ApplyResources(this.blcFilterObjectList, "blcFilterObjectList");
      this.blcFilterObjectList.DataSource = ((System.Collections.ArrayList)(resources.GetObject("blcFilterObjectList.DataSource")));
      this.blcFilterObjectList.FilledForDB = default(DBInd);
      this.blcFilterObjectList.Id = 54;
      this.blcFilterObjectList.Name = "blcFilterObjectList";
      // 
      // barSubItemTools
      // 
      resources.ApplyResources(this.barSubItemTools, "barSubItemTools");
      this.barSubItemTools.Id = 3;
      this.barSubItemTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSynchronize),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOptions)});
      this.barSubItemTools.Name = "barSubItemTools";
      // 
      // barButtonItemRefresh
      // 
      resources.ApplyResources(this.barButtonItemRefresh, "barButtonItemRefresh");
      this.barButtonItemRefresh.Id = 7;
      this.barButtonItemRefresh.ImageIndex = 17;
      this.barButtonItemRefresh.Name = "barButtonItemRefresh";
      this.barButtonItemRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRefresh_ItemClick);
      // 
      // barButtonItemSynchronize
      // 
      resources.ApplyResources(this.barButtonItemSynchronize, "barButtonItemSynchronize");
      this.barButtonItemSynchronize.Id = 9;
      this.barButtonItemSynchronize.ImageIndex = 13;
      this.barButtonItemSynchronize.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F9);
      this.barButtonItemSynchronize.Name = "barButtonItemSynchronize";
      this.barButtonItemSynchronize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSynchronize_ItemClick);
      // 
      // barButtonItemOptions
      // 
      resources.ApplyResources(this.barButtonItemOptions, "barButtonItemOptions");
      this.barButtonItemOptions.Id = 16;
      this.barButtonItemOptions.ImageIndex = 16;
      this.barButtonItemOptions.Name = "barButtonItemOptions";
      this.barButtonItemOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemOptions_ItemClick);
      // 
      // barSubItemHelp
      // 
      resources.ApplyResources(this.barSubItemHelp, "barSubItemHelp");
      this.barSubItemHelp.Id = 4;
      this.barSubItemHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAbout)});
      this.barSubItemHelp.Name = "barSubItemHelp";
      // 
      // barButtonItemHelp
      // 
      resources.ApplyResources(this.barButtonItemHelp, "barButtonItemHelp");
      this.barButtonItemHelp.Id = 17;
      this.barButtonItemHelp.ImageIndex = 18;
      this.barButtonItemHelp.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F1);
      this.barButtonItemHelp.Name = "barButtonItemHelp";
      // 
      // barButtonItemAbout
      // 
      resources.ApplyResources(this.barButtonItemAbout, "barButtonItemAbout");
      this.barButtonItemAbout.Id = 12;
      this.barButtonItemAbout.Name = "barButtonItemAbout";
      // 
      // barToolbar
      // 
      this.barToolbar.BarName = "Toolbar";
      this.barToolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
      this.barToolbar.DockCol = 0;
      this.barToolbar.DockRow = 1;
      this.barToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.barToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStartWizard),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOpen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemFEquals, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemFMissing),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemFDifferent),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemFAdditional),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonItemSynchronize, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
      this.barToolbar.OptionsBar.AllowQuickCustomization = false;
      this.barToolbar.OptionsBar.DisableClose = true;
      this.barToolbar.OptionsBar.DrawDragBorder = false;
      resources.ApplyResources(this.barToolbar, "barToolbar");
      // 
      // barButtonItemCheckAll
      // 
      resources.ApplyResources(this.barButtonItemCheckAll, "barButtonItemCheckAll");
      this.barButtonItemCheckAll.Id = 8;
      this.barButtonItemCheckAll.ImageIndex = 65;
      this.barButtonItemCheckAll.Name = "barButtonItemCheckAll";
      this.barButtonItemCheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCheckAll_ItemClick);
      // 
      // barCheckItemFEquals
      // 
      resources.ApplyResources(this.barCheckItemFEquals, "barCheckItemFEquals");
      this.barCheckItemFEquals.CloseSubMenuOnClick = false;
      this.barCheckItemFEquals.Id = 27;
      this.barCheckItemFEquals.ImageIndex = 1;
      this.barCheckItemFEquals.ImageIndexDisabled = 1;
      this.barCheckItemFEquals.Name = "barCheckItemFEquals";
      // 
      // barCheckItemFMissing
      // 
      resources.ApplyResources(this.barCheckItemFMissing, "barCheckItemFMissing");
      this.barCheckItemFMissing.CloseSubMenuOnClick = false;
      this.barCheckItemFMissing.Id = 29;
      this.barCheckItemFMissing.ImageIndex = 4;
      this.barCheckItemFMissing.ImageIndexDisabled = 4;
      this.barCheckItemFMissing.Name = "barCheckItemFMissing";
      // 
      // barCheckItemFDifferent
      // 
      resources.ApplyResources(this.barCheckItemFDifferent, "barCheckItemFDifferent");
      this.barCheckItemFDifferent.CloseSubMenuOnClick = false;
      this.barCheckItemFDifferent.Id = 28;
      this.barCheckItemFDifferent.ImageIndex = 3;
      this.barCheckItemFDifferent.ImageIndexDisabled = 3;
      this.barCheckItemFDifferent.Name = "barCheckItemFDifferent";
      // 
      // barCheckItemFAdditional
      // 
      resources.ApplyResources(this.barCheckItemFAdditional, "barCheckItemFAdditional");
      this.barCheckItemFAdditional.CloseSubMenuOnClick = false;
      this.barCheckItemFAdditional.Id = 30;
      this.barCheckItemFAdditional.ImageIndex = 2;
      this.barCheckItemFAdditional.ImageIndexDisabled = 2;
      this.barCheckItemFAdditional.Name = "barCheckItemFAdditional";
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
      // 
      // repositoryItemPopupContainerEdit1
      // 
      resources.ApplyResources(this.repositoryItemPopupContainerEdit1, "repositoryItemPopupContainerEdit1");
      this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons"))))});
      this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
      // 
      // repositoryItemPopupContainerEdit2
      // 
      resources.ApplyResources(this.repositoryItemPopupContainerEdit2, "repositoryItemPopupContainerEdit2");
      this.repositoryItemPopupContainerEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemPopupContainerEdit2.Buttons"))))});
      this.repositoryItemPopupContainerEdit2.Name = "repositoryItemPopupContainerEdit2";
      // 
      // repositoryItemPopupContainerEdit3
      // 
      resources.ApplyResources(this.repositoryItemPopupContainerEdit3, "repositoryItemPopupContainerEdit3");
      this.repositoryItemPopupContainerEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemPopupContainerEdit3.Buttons"))))});
      this.repositoryItemPopupContainerEdit3.Name = "repositoryItemPopupContainerEdit3";
      // 
      // SchemaCompareBaseMain
      // 
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Name = "SchemaCompareBaseMain";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.barManagerDC)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit3)).EndInit();
      this.ResumeLayout(false);
    }

    #region Visual Control
    /// <summary>
    /// These Could properties only store a flag; they change no item themselves, and the state
    /// handler copies them into each item's Enabled.
    /// </summary>
    public bool CouldRefresh
    {
      get { return m_CouldRefresh; }
      set
      {
        if(m_CouldRefresh != value)
          m_CouldRefresh = value;
      }
    }

    public bool CouldCheck
    {
      get { return m_CouldCheck; }
      set
      {
        if (m_CouldCheck != value)
          m_CouldCheck = value;
      }
    }

    public bool CouldSynchronize
    {
      get { return m_CouldSynchronize; }
      set
      {
        if (m_CouldSynchronize != value)
          m_CouldSynchronize = value;
      }
    }


    public bool CouldSave
    {
      get { return m_CouldSave; }
      set
      {
        if (m_CouldSave != value)
          m_CouldSave = value;
      }
    }

    public bool CouldSaveAs
    {
      get { return m_CouldSaveAs; }
      set
      {
        if (m_CouldSaveAs != value)
          m_CouldSaveAs = value;
      }
    }

    public bool CouldCreateNewProject
    {
      get { return m_CouldCreateNewProject; }
      set
      {
        if (m_CouldCreateNewProject != value)
          m_CouldCreateNewProject = value;
      }
    }

    public bool CouldOpen
    {
      get { return m_CouldOpen; }
      set
      {
        if (m_CouldOpen != value)
          m_CouldOpen = value;
      }
    }

    public bool CouldPrint
    {
      get { return m_CouldPrint; }
      set
      {
        if (m_CouldPrint != value)
          m_CouldPrint = value;
      }
    }
    #endregion

    public ISchemaCompare SchemaCompareIntf
    {
      set
      {
        m_SchemaCompareIntf = value;
      }
      get
      {
        return m_SchemaCompareIntf;
      }
    }

    /// <summary>
    /// Subscriptions are forwarded to the link parameters, so SchemaCompareIntf and its
    /// LinkParameters must be set before adding or removing a handler, or a NullReferenceException
    /// follows.
    /// </summary>
    public event ScriptGenEventHandler ScriptGenerated
    {
      add
      {
        SchemaCompareIntf.LinkParameters.ScriptGenerated += value;
      }
      remove
      {
        SchemaCompareIntf.LinkParameters.ScriptGenerated -= value;
      }
    }

    public event ProjectChangedEventHandler ProjectModified
    {
      add
      {
        SchemaCompareIntf.LinkParameters.ProjectModified += value;
      }
      remove
      {
        SchemaCompareIntf.LinkParameters.ProjectModified -= value;
      }
    }

    /// <summary>
    /// When the owning application type is Plugins, adding and removing handlers has no effect.
    /// </summary>
    public event DorleRia.General.UI.Help.HelpEventHandler HelpActivated
    {
        add
        { if (SchemaCompareIntf.LinkParameters.UsedBy.ApplicationType != ApplicationInd.Plugins)
        SchemaCompareIntf.LinkParameters.Options.HelpActivated += value; }
        remove
        { if (SchemaCompareIntf.LinkParameters.UsedBy.ApplicationType != ApplicationInd.Plugins)
        SchemaCompareIntf.LinkParameters.Options.HelpActivated -= value; }
    }

    public WhoUseIt UsedBy
    {
      get{return SchemaCompareIntf.LinkParameters.UsedBy;}
    }

    /// <summary>
    /// Release returns false; Beta returns true once the current time passes ExpirationDate;
    /// unknown kinds return true. A trial keeps its start day in the registry under a value named
    /// after the full name of the assembly that called this method. If that value is missing,
    /// today's short date is written and the result is false. If it is present, the expiration
    /// becomes the stored day plus TrialDays, is stored in options, and the result is true once
    /// that moment has passed. If the stored text cannot be read as a date, the result is true.
    /// </summary>
    public static bool IsNotLicensed(ICNSOptions options)
    {
      const string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quest Software\CompareTools";
      var assembly = Assembly.GetCallingAssembly();
      var valueName = assembly.GetName().ToString();
      object o;
      var isFirstStart = false;
      var curTime = DateTime.Now;
      var raise = false;
      var expirationDate = options.ExpirationDate;

      switch (options.License)
      {
        case LicType.Release:
          return false;
        case LicType.Beta:
          return curTime > expirationDate;
        case LicType.Trial:
          if (RegistryHelperA.KeyExists(key))
          {
            o = RegistryHelperA.GetValue(key, valueName, null);
            if (o != null)
            {
              isFirstStart = true;
              try
              {
                options.ExpirationDate = Convert.ToDateTime(o).AddDays(options.TrialDays);
                raise = Convert.ToDateTime(o).AddDays(options.TrialDays).CompareTo(DateTime.Now) < 0;
              }
              catch
              {
                raise = true;
              }
            }
            else
            {
              RegistryHelperA.CreateKey(key);
              RegistryHelperA.SetValue(key, valueName, DateTime.Now.ToShortDateString(), true);
              return false;
            }
          }
          else
          {
            if (!isFirstStart)
            {
              RegistryHelperA.CreateKey(key);
              RegistryHelperA.SetValue(key, valueName, DateTime.Now.ToShortDateString(), true);
              return false;
            }
            else
              return true;
          }
          return raise;

        default:
          return true;

      }

    }

    /// <summary>
    /// Hides all three bars, lets the comparison object adjust its own menus, then turns off bar
    /// customization and the toolbars popup.
    /// </summary>
    public void PrepareMenuForTOAD()
    {
      barMain.Visible = false;
      barToolbar.Visible = false;
      BarStatus.Visible = false;
      SchemaCompareIntf.PrepareMenuForTOAD();
      barManagerDC.AllowCustomization = false;
      barManagerDC.AllowShowToolbarsPopup = false;
    }
    
    /// <summary>
    /// Returns the status captions in a fixed order: state, source connection, target connection.
    /// </summary>
    public string[] GetBarList()
    {
      string[] strMenus = new string[]{this.barStaticItemState.Caption, this.barStaticItemConnection1.Caption, this.barStaticItemConnection2.Caption}; 
      return strMenus;
    }

		private int FilterUpdating
    {
		  get { return m_FilterUpdating; }
		  set { m_FilterUpdating = value; }
		}
	}
}
