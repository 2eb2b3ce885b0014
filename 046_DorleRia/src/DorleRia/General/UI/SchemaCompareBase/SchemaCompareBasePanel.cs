/*
 * Runs a two-sided schema comparison view: a tree of paired objects on the left, and on the right
 * two script editors with message grids. All of it is driven by one shared CNSParameters object
 * and one CNSCommander. Opening a project starts a chain of asynchronous commands whose results
 * arrive in OnCmdStop. A loaded project requests both servers, the m_states bits record when each
 * side has answered, and two successful connections request the root pair. That result rebuilds
 * the tree and raises TreeBuild, which clears the editors and reapplies the filter. Tree
 * selections pass through a delayed message queue before the editors, sync scripts, report counts
 * and message grids are refilled. Connect, open, save, synchronize, options and snapshot actions
 * build argument objects and hand them to protected virtual hooks; the base versions do nothing or
 * return false, so a subclass supplies the dialogs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.Filter;
using DorleRia.General.UI.Recentlist;
using DorleRia.General.UI.Base;
using DorleRia.Schema.Common.PlInterfaces;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using System.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;
using System.Reflection;
using System.IO;
using Quest.Toad.Gui.Confirmations;
using System.Diagnostics;
using System.Threading;

namespace DorleRia.General.UI.SchemaCompareBase
{
	/// <summary>
	/// Base panel that subclasses extend by overriding the DoInvoke* hooks and
	/// PreinitializeComponent; the public methods supply the commands that a host menu or toolbar
	/// calls.
	/// </summary>
	public class SchemaCompareBasePanel : UCBaseDC, ISupportInitialize, ISchemaCompare, ICNSInstantiated, IInstantiated
	{
		#region 1. Inner classes

		/// <summary>
		/// Bit flags that OnCmdStop combines in m_states. Each server side counts as answered once
		/// either its Connected or its NotConnected bit is set.
		/// </summary>
		[Flags]
		public enum States : uint
		{
			None = 0,
				ConnectedFirst = 0x00000001,
				ConnectedSecond = 0x00000002,
				NotConnectedFirst = 0x00000004,
				NotConnectedSecond = 0x00000008,
				ConnectEditingFirst = 0x00000010,
				ConnectEditingSecond = 0x00000020,
				PairTreeBuilding = 0x00000040,
				RestoreServers = 0x00000080,
		}

		/// <summary>
		/// Per-status child counts for the summary report; FirstOnly feeds the report's Missing
		/// value and SecondOnly its Adding value.
		/// </summary>
		struct StatusCounts
		{
			public int FirstOnly;
			public int SecondOnly;
			public int Equal;
			public int NonEqual;
		}
		#endregion

		#region 0. Private constants
		private const double c_dPairTreeBuildingQuota = 100.0;
		#endregion
		#region 2. Internal data structs
		/// <summary>
		/// Connection and progress flags shared by the command callbacks; OnCmdStop clears the four
		/// connect bits before it requests the servers again.
		/// </summary>
		private States m_states;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.ImageList il_checklist;
		private DevExpress.XtraBars.BarManager bm_highlight;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		protected DorleRia.Schema.Common.Pl.CNSCommander cnscmder;
		private object m_oEnvironment;
		private IProgressStatus m_ProgressStatusCtrl;
		/// <summary>
		/// Set by FillDataTable when the selected node has no pair tuple; OnScriptsFilled then
		/// clears the editors instead of showing the scripts.
		/// </summary>
		private bool m_isFlagReset;
		/// <summary>
		/// Holds the most recent selection and later raises SendObject with it, so the editors are
		/// filled from the latest queued selection.
		/// </summary>
		private DelayedMessage m_MessageQueue;
		private IFilterPanel m_FilteredPanel;
		private DevExpress.XtraEditors.GroupControl gcTree;
		protected TreeControl treeControl;
		private UICompareEditorPanel2 editorControl;
		private System.Windows.Forms.Panel pnlLeft;
		private DevExpress.XtraEditors.SplitterControl splitter1;
		private DevExpress.Utils.ImageCollection imageListDB;
		/// <summary>
		/// Set by Tree_OnUnlock so that the next DoSendMessage rebuilds the message grids even when
		/// the selected node has no pair tuple.
		/// </summary>
		private bool m_isCheckedChanges;
		private InitRegisteredListHandler m_RegisteredListHandler;
		private TOADSettingsMethodInvoker m_TOADSettings;
		/// <summary>
		/// Node whose messages were last bound; when the same node is selected again,
		/// PerformMessages(false) skips regathering and reordering.
		/// </summary>
		private SyncTreeNode m_LastMessagesNode;
		private CNSParameters m_LinkParameters;
		#endregion

		#region 3. Resources Strings
		public static readonly string Schema_UI_Main_NoConnection = Properties.Resources.Schema_UI_Main_NoConnection;
		public static readonly string Schema_UI_Panel_SourceScript = Properties.Resources.Schema_UI_Panel_SourceScript;
		public static readonly string Schema_UI_Panel_TargetScript = Properties.Resources.Schema_UI_Panel_TargetScript;
		public static readonly string Schema_UI_Panel_Project = Properties.Resources.Schema_UI_Panel_Project;
		public static readonly string Schema_UI_Panel_OpenProject = Properties.Resources.Schema_UI_Panel_OpenProject;
		public static readonly string Schema_UI_Panel_Untitled = Properties.Resources.Schema_UI_Panel_Untitled;
		public static readonly string Schema_UI_Panel_ParamsChanged = Properties.Resources.Schema_UI_Panel_ParamsChanged;
		public static readonly string Schema_UI_Panel_ProjectChanged =Properties.Resources.Schema_UI_Panel_ProjectChanged;
		public static readonly string Schema_UI_Panel_Recompare = Properties.Resources.Schema_UI_Panel_Recompare;
		#endregion


		#region Designer Generated Code

		#region 1. Constructors, Destructors
		/// <summary>
		/// Backing lists for the two message grids. They are bound as DataSource and then mutated
		/// in place, so RefreshDataSource must follow each change.
		/// </summary>
		private ArrayList alMessagess1 = new ArrayList();
		private ArrayList alMessagess2 = new ArrayList();
		private CNSPrintReport m_cnsPrintReport = new CNSPrintReport();

		/// <summary>
		/// This constructor only hooks Load; it does not create child controls, which only the
		/// parameterized constructor does through InitializeComponent.
		/// </summary>
		public SchemaCompareBasePanel():
			base()
		{
			Load += new EventHandler(SchemaCompareBasePanel_Load);
		}

		/// <summary>
		/// The order matters: the subclass hook runs first, then the controls are created, then the
		/// parameters are stored, and only then are events wired to controls that now exist.
		/// </summary>
		public SchemaCompareBasePanel(CNSParameters oParams):
				this()
		{
			Trace.WriteLine("Start SchemaCompareBasePanel");
			PreinitializeComponent();
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			LinkParameters = oParams;
			MyInitializeComponents();
		}

		/// <summary>
		/// Runs before any child control is created, so an override must not touch treeControl or
		/// editorControl.
		/// </summary>
		protected virtual void PreinitializeComponent()
		{
		}

		/// <summary>
		/// Hands the environment object to the tree, then, when parameters exist, wires the tree,
		/// editor, grid, options and progress events that the rest of the class depends on.
		/// </summary>
		private void MyInitializeComponents()
		{
			treeControl.SetInstance(GetInstance());
			// Without parameters the panel keeps bare controls: no message queue, no progress
			// control and no event wiring.
			if (LinkParameters == null)
				return;
			LinkParameters.InstanceAssembly = Assembly.GetExecutingAssembly();
			editorControl.LinkParameters = LinkParameters;
			m_MessageQueue = new DelayedMessage();
			m_MessageQueue.SendObject += new TimerEventHandler(MessageQueue_SendObject);
			LinkParameters.RaiseRefreshStates();
			treeControl.Tree.AfterSelect += new TreeViewEventHandler(Tree_AfterSelect);
			treeControl.Tree.OnUnlock += new EventHandler(Tree_OnUnlock);
			treeControl.Tree.TreeBuild += new BuildTreeEventHandler(Tree_TreeBuild);
			editorControl.SyncControl1.StateChanged += new EventHandler(SyncControl1_StateChanged);
			editorControl.SyncControl2.StateChanged += new EventHandler(SyncControl1_StateChanged);
			((Control)editorControl.SyncControl1.Grid).DoubleClick += new EventHandler(Grid_DoubleClick);
			((Control)editorControl.SyncControl2.Grid).DoubleClick += new EventHandler(Grid_DoubleClick);
			// Option and filter notifications are subscribed only when the database type is known;
			// Load applies options under the same condition.
			if (LinkParameters.UsedBy.DBType != DBTypeInd.Unknown)
			{
				CNSOptions.OptionsChanged += new OptionsEventHandler(Options_OptionsChanged);
				LinkParameters.Options.OnApplyFilter += new EventHandler(Instance_OnApplyFilter);
			}
			// The progress control comes from a new ProgressWCancelList, and every later progress
			// call goes through ProgressStatusCtrl.
			ProgressWCancelList progressList = new ProgressWCancelList(2);
			progressList.ProgressStatusCtrl.UseExtendedErrorPage = false;
			ProgressStatusCtrl = progressList.ProgressStatusCtrl;
			progressList.LinkParameters = LinkParameters;
			treeControl.PostInitializeComponent();
			treeControl.Tree.ScriptsFilled += new EventHandler(OnScriptsFilled);
		}

		/// <summary>
		/// Detaches the handlers that MyInitializeComponents added, saves the options, and on a
		/// disposing call also closes the commander's managers and disposes designer components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Any exception during teardown, for example when LinkParameters is null, is
			// swallowed, so base.Dispose always runs.
			try
			{
				treeControl.Tree.ScriptsFilled -= new EventHandler(OnScriptsFilled);
				CNSOptions.OptionsChanged -= new OptionsEventHandler(Options_OptionsChanged);
				LinkParameters.Options.OnApplyFilter -= new EventHandler(Instance_OnApplyFilter);
				LinkParameters.Options.Save();
				if( disposing )
				{
					m_MessageQueue.SendObject -= new TimerEventHandler(MessageQueue_SendObject);
					if (cnscmder != null)
						cnscmder.CloseCmdManagers();
					if(components != null)
					{
						components.Dispose();
					}
				}
			}
			catch (Exception)
			{
			}

			base.Dispose( disposing );
		}
		#endregion


		#region 2. Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()

		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchemaCompareBasePanel));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.il_checklist = new System.Windows.Forms.ImageList(this.components);
			this.bm_highlight = new DevExpress.XtraBars.BarManager(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.cnscmder = new DorleRia.Schema.Common.Pl.CNSCommander();
			this.gcTree = new DevExpress.XtraEditors.GroupControl();
			this.treeControl = new DorleRia.General.UI.TreeControl();
			this.pnlLeft = new System.Windows.Forms.Panel();
			this.editorControl = new DorleRia.General.UI.UICompareEditorPanel2();
			this.splitter1 = new DevExpress.XtraEditors.SplitterControl();
			((System.ComponentModel.ISupportInitialize)(this.bm_highlight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcTree)).BeginInit();
			this.gcTree.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeControl)).BeginInit();
			this.pnlLeft.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			resources.ApplyResources(this.pnlMain, "pnlMain");
			this.pnlMain.Name = "pnlMain";
			// 
			// il_checklist
			// 
			this.il_checklist.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_checklist.ImageStream")));
			this.il_checklist.TransparentColor = System.Drawing.Color.Teal;
			this.il_checklist.Images.SetKeyName(0, "");
			this.il_checklist.Images.SetKeyName(1, "");
			this.il_checklist.Images.SetKeyName(2, "");
			this.il_checklist.Images.SetKeyName(3, "");
			this.il_checklist.Images.SetKeyName(4, "");
			this.il_checklist.Images.SetKeyName(5, "");
			this.il_checklist.Images.SetKeyName(6, "");
			this.il_checklist.Images.SetKeyName(7, "");
			this.il_checklist.Images.SetKeyName(8, "");
			this.il_checklist.Images.SetKeyName(9, "");
			// 
			// bm_highlight
			// 
			this.bm_highlight.DockControls.Add(this.barDockControlTop);
			this.bm_highlight.DockControls.Add(this.barDockControlBottom);
			this.bm_highlight.DockControls.Add(this.barDockControlLeft);
			this.bm_highlight.DockControls.Add(this.barDockControlRight);
			this.bm_highlight.Form = this;
			this.bm_highlight.MaxItemId = 0;
			// 
			// cnscmder
			// 
			resources.ApplyResources(this.cnscmder, "cnscmder");
			this.cnscmder.Name = "cnscmder";
			this.cnscmder.TabStop = false;
			// 
			// gcTree
			// 
			this.gcTree.Controls.Add(this.treeControl);
			resources.ApplyResources(this.gcTree, "gcTree");
			this.gcTree.Name = "gcTree";
			// 
			// treeControl
			// 
			resources.ApplyResources(this.treeControl, "treeControl");
			this.treeControl.GUID = null;
			this.treeControl.Name = "treeControl";
			// 
			// pnlLeft
			// 
			this.pnlLeft.Controls.Add(this.gcTree);
			resources.ApplyResources(this.pnlLeft, "pnlLeft");
			this.pnlLeft.Name = "pnlLeft";
			// 
			// editorControl
			// 
			resources.ApplyResources(this.editorControl, "editorControl");
			this.editorControl.LinkParameters = null;
			this.editorControl.Name = "editorControl";
			this.editorControl.SyncImageList = null;
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// SchemaCompareBasePanel
			// 
			this.Controls.Add(this.editorControl);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlLeft);
			this.Controls.Add(this.cnscmder);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "SchemaCompareBasePanel";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.bm_highlight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcTree)).EndInit();
			this.gcTree.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeControl)).EndInit();
			this.pnlLeft.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion


		#region 2. Properties
		#region 2.1 Proper ties of interface ICNSInstantiated
		/// <summary>
		/// Returns the object stored by SetInstance. Callers cast it to CNSInstance, so it must be
		/// a CNSInstance or null.
		/// </summary>
		public object GetInstance()
		{
			return this.m_oEnvironment;
		}
		public void SetInstance(object oEnvironment)
		{
			this.m_oEnvironment = oEnvironment;
		}
		#endregion
		#region 2.2 Current control
		public InitRegisteredListHandler RegisteredListHandler
		{
			get
			{
				return this.m_RegisteredListHandler;
			}
			set
			{
				this.m_RegisteredListHandler = value;
			}
		}

		public TOADSettingsMethodInvoker UpdateTOADSettings
		{
			get { return m_TOADSettings; }
			set { m_TOADSettings = value; }
		}


		[Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(
		System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public CNSParameters LinkParameters
		{
			get { return this.m_LinkParameters; }
			// Also pushes the new parameters into the environment instance when one has already
			// been set, so both refer to the same object.
			set
			{
				this.m_LinkParameters = value;
				CNSInstance isci = (CNSInstance)GetInstance();
				if (isci != null)
					isci.LinkParameters = (ICNSCtlParameters)value;
			}
		}

		public DevExpress.Utils.ImageCollection Images
		{
			get { return imageListDB; }
			// Propagates the image collection to the parameters and to the editor; LinkParameters
			// must already be set.
			set		
			{
				imageListDB = value;
				LinkParameters.Images = value;
				editorControl.SyncImageList = value;
			}
		}
		
		public WhoUseIt UsedBy
		{
			get{ return this.LinkParameters.UsedBy;}
		}

		protected IProgressStatus ProgressStatusCtrl
		{
			get { return this.m_ProgressStatusCtrl; }
			set
			{
				if( this.m_ProgressStatusCtrl != value )
				{
					this.m_ProgressStatusCtrl = value;
				}
			}
		}
		#endregion

		#endregion


		#region 4. Methods
		#region 4.1 Event handling

		/// <summary>
		/// Subscriptions are forwarded to LinkParameters, so they need the parameters to exist and
		/// move with them.
		/// </summary>
		public event ScriptGenEventHandler ScriptGenerated
		{
			add { this.LinkParameters.ScriptGenerated += value; }
			remove { this.LinkParameters.ScriptGenerated -= value; }
		}

		public event ProjectChangedEventHandler ProjectModified
		{
			add { this.LinkParameters.ProjectModified += value; }
			remove { this.LinkParameters.ProjectModified -= value; }
		}

		/// <summary>
		/// Removes itself first, so the check-box images and options are applied on the first Load
		/// only.
		/// </summary>
		private void SchemaCompareBasePanel_Load(object sender, EventArgs e)
		{
			Load -= new EventHandler(SchemaCompareBasePanel_Load);
			if (treeControl != null)
				treeControl.Tree.CheckBoxImages = il_checklist;
			if (LinkParameters == null)
				return;
			if (LinkParameters.UsedBy.DBType != DBTypeInd.Unknown)
				ApplyNewOptions();
		}

		/// <summary>
		/// The base hook returns false, so NewProject does nothing unless a subclass shows a dialog
		/// and returns true.
		/// </summary>
		protected virtual bool DoInvokeFormConnect(
			object sender, ConnectDlgEventArgs args)
		{
			return false;
		}

		protected virtual bool DoInvokeFormSaveProject(
			object sender, DorleRia.Schema.Common.Pl.CNSInstance instance, DorleRia.Schema.Common.Pl.CNSCommander cmd, string file)
		{
			return false;
		}

		protected virtual bool DoInvokeFormOpenProject(
			object sender, OpenProjectEventArgs args)
		{
			return false;
		}

		protected virtual void DoInvokeSynchronize(
			object sender, SyncWizardEventArgs args)
		{
		}

		protected virtual void DoInvokeShowOptionsDialog(
			object sender, OptionsEventArgs args)
		{
		}

		protected virtual void DoInvokeMakeSnapshot(
			object sender, ConnectDlgEventArgs args)
		{
		}
		#endregion

		#region 4.2 Public methods
		/// <summary>
		/// Hands the two stored connections to the connect hook. On acceptance it writes them back,
		/// saves the options and starts a compare without a new command manager.
		/// </summary>
		public virtual bool NewProject()
		{
			bool ret = false;
			ConnectDlgEventArgs args = new ConnectDlgEventArgs();
			args.Parameters = LinkParameters;
			args.InstanceEnvironment  = (CNSInstance) GetInstance();
			// Entries 0 and 1 of ConnectionList are the first and second sides; the list must hold
			// at least two ConnectParams.
			args.Connect1 = (ConnectParams)LinkParameters.Options.ConnectionList[0];
			args.Connect2 = (ConnectParams)LinkParameters.Options.ConnectionList[1];
			args.GetServersDelegate = new MethodInvoker( this.treeControl.Tree.GetServers);
			if( DoInvokeFormConnect(this, args) )
			{
				try
				{
					LinkParameters.Options.ConnectionList[0] = args.Connect1;
					LinkParameters.Options.ConnectionList[1] = args.Connect2;
					// Registered connection parameters are updated only when an application type
					// is defined.
					if (UsedBy.ApplicationType != ApplicationInd.UNDEF)
					{
						LinkParameters.Options.UpdateRegisteredParameters(
							args.Connect1);
						LinkParameters.Options.UpdateRegisteredParameters(
							args.Connect2);
					}
					LinkParameters.Options.Save();
					// Passing false makes DoStartCompare set ReallyCreateNewProject to true.
					DoStartCompare(false);
					ret = true;
				}
				catch(Exception e)
				{
					LinkParameters.Options.DoRaiseException
						(this, e, ExceptionTypes.serious, string.Empty);
				}
			}
			return ret;
		}

		public virtual void ShowAbout()
		{
		}
		public bool CheckedAll 
		{
			get
			{
				return LinkParameters.State.IsCheckedAll;
			}
			// The check is applied to the tree even when the stored value is unchanged, so setting
			// the same value again still rechecks or unchecks every node.
			set
			{
				if(LinkParameters.State.IsCheckedAll != value)
				{
					LinkParameters.State.IsCheckedAll = value;
				}
				ApplyCheckState(value);
			}
		}
		public void Exit()
		{
			Application.Exit();
		}
		/// <summary>
		/// Control.Invoke runs the settings delegate on the UI thread and waits for it, so the
		/// settings are synchronized before the compare starts with a new command manager.
		/// </summary>
		public void RefreshData()
		{
			// Synchronize settings options with plsettings options
			this.Invoke(UpdateTOADSettings, new object[] { this.LinkParameters.PLSettings });
			this.DoStartCompare(true);
		}
		/// <summary>
		/// Returns false only when the settings call or the hook throws; otherwise it returns
		/// whatever ReturnState the hook left in args.
		/// </summary>
		public virtual bool Synchronize()
		{
			SyncWizardEventArgs args = new SyncWizardEventArgs();
			args.LinkParameters = LinkParameters;
			args.LinkParameters.InstanceEnvironment = this.GetInstance() ;    
			
			args.InstanceEnvironment = (CNSInstance) GetInstance(); 

			args.Tree = this.treeControl.Tree;
			// Starts false, so the recompare prompt appears only when the hook sets
			// RecompareAfter.
			args.RecompareAfter = false;
			try
			{
				// Synchronize settings options with plsettings options
				this.Invoke(UpdateTOADSettings, new object[] { args.LinkParameters.PLSettings });  
				DoInvokeSynchronize(this, args);
				
			}
			catch(Exception e)
			{
				LinkParameters.Options.DoRaiseException
					(this, e, ExceptionTypes.serious, string.Empty);
				return false;
			}

			LinkParameters.RaiseRefreshStates();

			// The user must confirm with OK before the full recompare through RefreshData runs.
			if (args.RecompareAfter && (MessageBox.Show(Schema_UI_Panel_ProjectChanged, Schema_UI_Panel_Recompare, MessageBoxButtons.OKCancel)== DialogResult.OK))
			{
				RefreshData();
			}
			return args.ReturnState;
		}
		/// <summary>
		/// With an empty name a file dialog picks the project. A chosen file then starts a new
		/// command manager with this panel's handlers attached and loads the file through
		/// DoOpenProject.
		/// </summary>
		public void Open(string filename)
		{
			ICNSCommander cmder = GetCurrentCommander();
			cmder.SetPLSettings(LinkParameters.Options.PLSettings, LogicalCommandArgs.Empty);
			string strTestFilename = filename;

			bool bOpenAllowed = true;
			try
			{
				// Cancelling the dialog clears bOpenAllowed, so nothing is started or loaded.
				if (strTestFilename == string.Empty)
				{
					OpenFileDialog OpenDialog = new OpenFileDialog();
					OpenDialog.DefaultExt = LinkParameters.ProjectExtension;
					OpenDialog.FileName = String.Empty;
					// The filter has the form "<prefix> <project label> (*.<ext>)|*.<ext>", with
					// the extension taken from ProjectExtension.
					OpenDialog.Filter = LinkParameters.ProgramPrefix +
						" " + Schema_UI_Panel_Project +
						" (*." + LinkParameters.ProjectExtension +
						")|*."+
						LinkParameters.ProjectExtension;
                    
					OpenDialog.RestoreDirectory = true;
					OpenDialog.Title = Schema_UI_Panel_OpenProject;
					if(OpenDialog.ShowDialog(this) == DialogResult.OK)
						strTestFilename = OpenDialog.FileName;
					else
						bOpenAllowed = false;
				}
				if (bOpenAllowed)
				{
					// Waits in 100 ms steps until the control has a window handle, because the
					// command callbacks post work with BeginInvoke, which needs one.
					while (this.Handle == IntPtr.Zero)
						Thread.Sleep(100);
					cmder = GetCurrentCommander();
					cmder.CreateCmdManager(false);                
					cmder.Start();
					cmder.CmdStart += new CmdStartEventHandler(OnCmdStart);
					cmder.CmdExecuting += new CmdExecutingEventHandler(OnCmdExecuting);
					// Removing before adding keeps OnCmdStop from being attached twice when Open
					// runs more than once.
					cmder.CmdStop -= new CmdStopEventHandler(OnCmdStop);
					cmder.CmdStop += new CmdStopEventHandler(OnCmdStop);

					DoOpenProject(strTestFilename);
				}
			}
			catch(Exception e)
			{
				LinkParameters.Options.DoRaiseException(this, e);
			}
		}

		public void PrepareMenuForTOAD()
		{
		}

		/// <summary>
		/// Builds the recent-files submenu only in PUBLISHER mode, with Open as the handler for
		/// picking an entry; in any other mode it returns false.
		/// </summary>
		public bool RecreateRecentList(DevExpress.XtraBars.BarLinkContainerItem item)
		{
			if (LinkParameters.UsedBy.ManageMode == ManageModeInd.PUBLISHER)
			{
				// create event args
				RecentItems recent = new RecentItems();
				RecentEventArgs args = new RecentEventArgs();

				args.InvokedControl = this;
				args.ShowRecent = LinkParameters.Options.GeneralPageOptions.ShowRecentlyUsed;
				args.RecentList = LinkParameters.Options.RecentFiles;
				args.RecentLimitCount = LinkParameters.Options.GeneralPageOptions.RecentlyFileListCount;
				args.Container = item;
				args.RecentType = RecentOpenType.UseBeginInvoke;

				recent.Open = new OpenEventHandler(Open);
				return recent.RecreateRecentList(args);
			}
			return false;
		}

		// In this schema version, make snapshot. 
		public virtual void MakeSnapshot()
		{
			// Attaches progress forwarding to the commander before the hook runs; the base hook
			// does nothing.
			cnscmder.CmdExecuting += new CmdExecutingEventHandler(OnCmdExecuting);
			ConnectDlgEventArgs args = new ConnectDlgEventArgs();
			args.InstanceEnvironment = (CNSInstance) GetInstance();
			args.Connect1 = (ConnectParams)LinkParameters.Options.ConnectionList[0];
			args.Connect2 = (ConnectParams)LinkParameters.Options.ConnectionList[1];
			args.ProgressStatusCtrl = ProgressStatusCtrl;
			args.Commander = cnscmder;
			DoInvokeMakeSnapshot(this, args);
		}
		/// <summary>
		/// A project that has never been saved goes through the dialog path of SaveAs; otherwise it
		/// is saved under its current name.
		/// </summary>
		public bool Save()
		{
			if (LinkParameters.ProjectFileName == string.Empty)
				return SaveAs(string.Empty);
			return SaveAs(LinkParameters.ProjectFileName);
		}
		/// <summary>
		/// With an empty name the hook receives no commander and no file and only the modified flag
		/// is cleared. With a name, success also records it as ProjectFileName.
		/// </summary>
		public virtual bool SaveAs(string filename)
		{
			bool ret;
			if (filename == string.Empty)
			{
				ret = DoInvokeFormSaveProject(this, (CNSInstance)GetInstance(), null, null);
				if (ret)
					LinkParameters.IsProjectModified = false;
				return ret;
			}

			ret = DoInvokeFormSaveProject(this, (CNSInstance)GetInstance(), cnscmder, filename);
			if (ret)
			{
				LinkParameters.IsProjectModified = false;
				LinkParameters.ProjectFileName = filename;
			}

			return ret;
		}
		public FilterSchema Filter
		{
			get { return LinkParameters.Options.Filter; }
		}

		public string FileName
		{
			get { return LinkParameters.ProjectFileName; }
		}

		public bool IsProjectModified
		{
			get { return LinkParameters.IsProjectModified; }
		}
		public void PageSetup()
		{
			m_cnsPrintReport.ShowPageSetupDialog();
		}
		/// <summary>
		/// Resets the root manager's id and resolve lists, clears and refills the root pair, then
		/// builds the report from it. SourceServer must implement IHasRootManager.
		/// </summary>
		public void PrintPreview()
		{
			CNSPrintEventArgs args = new CNSPrintEventArgs();
			
			args.RootManager = ((IHasRootManager)LinkParameters.SourceServer).RootManager;
			// The chained assignment sets both lists to null.
			args.RootManager.SyncIdList
				= args.RootManager.ResolveList = null;
			args.RootManager.ClearRootPair(false);
			args.RootManager.GetRootPair().Fill();
			args.Version = LinkParameters.Version;

			m_cnsPrintReport.FillReport(args);
			m_cnsPrintReport.CreateDocument();

			m_cnsPrintReport.ShowPreviewDialog();
		}
		public void Print()
		{
			CNSPrintEventArgs args = new CNSPrintEventArgs();
			args.RootManager = ((IHasRootManager)LinkParameters.SourceServer).RootManager;
			args.RootManager.SyncIdList
				= args.RootManager.ResolveList = null;
			args.RootManager.ClearRootPair(false);
			args.RootManager.GetRootPair().Fill();
			args.Version = LinkParameters.Version;

			m_cnsPrintReport.FillReport(args);
			m_cnsPrintReport.CreateDocument();

			m_cnsPrintReport.PrintDialog();
		}
		public void ScriptWiward()
		{			
			ConnectDlgEventArgs connectDlg = new ConnectDlgEventArgs();
			connectDlg.InstanceEnvironment = (CNSInstance) GetInstance();
			connectDlg.Parameters = LinkParameters;
			connectDlg.Parameters.InstanceEnvironment = connectDlg.InstanceEnvironment;
		}
		#region 4.2.1 ISchemaCompare members
		/// <summary>
		/// Like the other forwarded events, subscriptions live on LinkParameters.
		/// </summary>
		public event StateEventHandler StateChanged
		{
			add { LinkParameters.StateChanged += value; }
			remove { LinkParameters.StateChanged -= value; }
		}
		#endregion

		public DBInd DBIndex
		{
			get { return LinkParameters.DBIndex; }
		}
		public IFilterPanel FilteredPanel
		{
			get { return m_FilteredPanel; }
			// Subscribes to the change event of each newly assigned panel; assigning the same
			// panel again adds no duplicate handler.
			set
			{
				if(value != m_FilteredPanel)
				{
					m_FilteredPanel = value;
					m_FilteredPanel.ChangeSourceList +=
						new EventHandlerAdv(m_FilteredPanel_ChangeSourceList);
				}
			}
		}
		#endregion

		#region 4.3 Public virtual methods
		public virtual void ShowOptionsDialog()
		{
			OptionsEventArgs args = new OptionsEventArgs();
			args.LinkParameters = LinkParameters;
			DoInvokeShowOptionsDialog(this, args);
		}

		public virtual void BeginInit()
		{
		}

		public virtual void EndInit()
		{
		}
		#endregion


		#region Some calls from callbacks
		/// <summary>
		/// Points the tree at the progress control and starts building the pair tree; the build
		/// finishes asynchronously through the command callbacks. Exceptions are reported as
		/// serious.
		/// </summary>
		protected void DoStartCompare( bool bCreateCmdManager )
		{
			treeControl.Tree.ReallyCreateNewProject = !bCreateCmdManager;
			try
			{
				treeControl.Tree.Callback = ProgressStatusCtrl;
				treeControl.Tree.BuildPairTree( bCreateCmdManager );
				LinkParameters.State.IsCheckedAll = false;
			}
			catch(Exception e)
			{
				LinkParameters.Options.DoRaiseException
					(this, e, ExceptionTypes.serious, string.Empty);
			}
		}
		#endregion

		#region Callbacks
		/// <summary>
		/// Copies the general-page options and the settings from the sender's parameters into this
		/// panel's own, then applies them.
		/// </summary>
		private void Options_OptionsChanged(object sender, OptionsEventArgs args)
		{
			LinkParameters.Options.GeneralPageOptions = args.LinkParameters.Options.GeneralPageOptions;
			LinkParameters.Options.PLSettings = args.LinkParameters.Options.PLSettings;
			ApplyNewOptions();
			// The recompare question is asked only when the change needs a refresh and both
			// servers are connected; an OK answer returns after RefreshData.
			if (args.NeedRefresh && LinkParameters.State.ConnectedToServers
				&& MessageBox.Show(Schema_UI_Panel_ParamsChanged, Schema_UI_Panel_Recompare, MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				RefreshData();
				return;
			}
			// Otherwise the current selection is requeued, so the editors redraw under the new
			// options.
			if (treeControl.Tree.SelectedNode != null)
				m_MessageQueue.DelayedObject = new TreeViewEventArgs(treeControl.Tree.SelectedNode);
		}

		/// <summary>
		/// A successful build clears the editors and reapplies the filter. A failure puts a short
		/// error text on the progress control, or on LinkParameters.Progress when there is none.
		/// </summary>
		private void Tree_TreeBuild(object sender, BuildTreeEventArgs args)
		{
			if (args.StopArgs.ExecutionResult == LogicalCommandResult.Successful)
			{
				ResetReferences();
				FilterSimple();
				return;
			}
			if (ProgressStatusCtrl != null)
			{
				// The full warning is raised only when the command was not cancelled and the panel
				// is not in PUBLISHER mode.
				if (!args.StopArgs.CmdCanceled && LinkParameters.UsedBy.ManageMode != ManageModeInd.PUBLISHER)
					LinkParameters.Options.DoRaiseException
						(this, args.StopArgs.ErrorException, ExceptionTypes.warning, string.Empty);
				ProgressStatusCtrl.SetErrorText(ErrorSystem.GetShortExceptionText(args.StopArgs.ErrorException));
				return;
			}
			LinkParameters.Progress.Progress.SetErrorText(ErrorSystem.GetShortExceptionText(args.StopArgs.ErrorException));
		}

		private void ResetReferences()
		{
			ResetNodeReferences();
		}

		/// <summary>
		/// Empties the text diff, both syntax editors and both message grids.
		/// </summary>
		private void ResetNodeReferences()
		{
			editorControl.UpdateTextDiff(string.Empty, string.Empty);
			editorControl.SyncControl1.SyntaxEditor.ResetText();
			editorControl.SyncControl2.SyntaxEditor.ResetText();
			editorControl.SyncControl1.Grid.DataSource = null;
			editorControl.SyncControl2.Grid.DataSource = null;
		}

		/// <summary>
		/// Applies the stored settings and look and feel, then passes the settings to the commander
		/// and the message visibility to both sync controls.
		/// </summary>
		private void ApplyNewOptions()
		{
			ICNSCommander cmder = GetCurrentCommander();
			// AutoFilter is switched off for the block and its previous value restored in finally,
			// even when an assignment throws.
			bool autoFilter = Filter.AutoFilter;
			Filter.AutoFilter = false;
			try
			{
				LinkParameters.PLSettings = LinkParameters.Options.PLSettings;
				if (UsedBy.ApplicationType != ApplicationInd.UNDEF)
					LinkParameters.Options.ApplyStyle(LinkParameters.Options.GeneralPageOptions.LookAndFeel);
			}
			finally
			{
				Filter.AutoFilter = autoFilter;
			}
			cmder.SetPLSettings(LinkParameters.Options.PLSettings, LogicalCommandArgs.Empty);
			editorControl.SyncControl1.DoCheckMessageState(LinkParameters.Options.GeneralPageOptions.ShowMessages);
			editorControl.SyncControl2.DoCheckMessageState(LinkParameters.Options.GeneralPageOptions.ShowMessages);
			SyntaxEditorAdv.SetEnableSyntaxHighlight(Assembly.GetExecutingAssembly(), true);
		}

		/// <summary>
		/// Checks or unchecks every tree node, then asks the parameters to raise a state refresh.
		/// </summary>
		private void ApplyCheckState(bool value)
		{
			DoCheckInverse(value);
			LinkParameters.RaiseRefreshStates();
		}

		private void DoCheckInverse(bool check)
		{
			if (check)
			{
				treeControl.CheckAll();
				return;
			}
			treeControl.UncheckAll();
		}

		/// <summary>
		/// The event's Tag carries the two compared documents, whose texts become the diff unless
		/// FillDataTable flagged a reset.
		/// </summary>
		private void OnScriptsFilled(object sender, EventArgs e)
		{
			CNSComparedDocs doc = (CNSComparedDocs) ((EventArgsAdv) e).Tag;
			if(m_isFlagReset)
				ResetNodeReferences();
			else
			{
				string script1 = ((ITextDocument)doc.DocFirst).GetText();
				string script2 = ((ITextDocument)doc.DocSecond).GetText();
				editorControl.UpdateTextDiff(script1, script2);
            }
		}
		private void Instance_OnApplyFilter(object sender, EventArgs e)
		{
            FilterSimple();
        }
		/// <summary>
		/// Remembers the selection, applies the filter, then restores the selection or clears the
		/// editors. The finally block runs even when FilterApply throws, and the exception still
		/// propagates.
		/// </summary>
		private bool FilterSimple()
		{
			SyncTreeNode selectednode = (SyncTreeNode) treeControl.Tree.SelectedNode;
			bool ret;
            try
			{
				FilterEventArgs args = new FilterEventArgs() ;
				args.Filter = this.Filter ;
				ret = this.treeControl.Tree.FilterApply(args);
			}
			finally
			{
                // A node removed by the filter has a null TreeView, so it cannot be reselected and
                // the editors are cleared instead.
                if( selectednode != null && selectednode.TreeView != null )
                {
                    treeControl.Tree.SelectedNode = selectednode;
                }
                else
                {
                    ResetNodeReferences();
                }
			}
            return ret;
        }

		/// <summary>
		/// Falls back to the parent's tuple when the node has none; a root node without a tuple
		/// gives null.
		/// </summary>
		private static SyncTreeView.Tuple GetCurrentICNSNode(SyncTreeNode node)
		{
			if (node == null)
				return null;
			SyncTreeView.Tuple ret = node.RefNode;
			if (ret == null && node.Parent != null)
				ret = node.Parent.RefNode; 
			return ret;
		}

		private void Tree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// to not to fill editors on each node selection (up, down, etc...)
			m_MessageQueue.DelayedObject = e;			
		}

		/// <summary>
		/// The queue may raise SendObject off the UI thread, so the work is marshalled with Invoke
		/// before any control is touched.
		/// </summary>
		private void MessageQueue_SendObject(object sender, TimerEventArgs args)
		{
			if (InvokeRequired)
			{
				Invoke(new TimerEventHandler(DoSendMessage), new object[] { this, args });
				return;
			}
			DoSendMessage(this, args);
		}

		/// <summary>
		/// Clears the editors, fills them for the queued node, then rebuilds the message grids.
		/// Exceptions from either stage are reported, not rethrown.
		/// </summary>
		private void DoSendMessage(object sender, TimerEventArgs args)
		{
			TreeViewEventArgs e = (TreeViewEventArgs) args.DelayedObject;			
			try
			{
				SyncTreeNode selNode = (SyncTreeNode)e.Node;
				SyncTreeView.Tuple incsTreeNode = GetCurrentICNSNode(selNode);
				try
				{
					ResetReferences();
					incsTreeNode = FillDataTable(incsTreeNode, selNode);
					// The full rebuild runs when a pair node is shown or a check change is
					// pending, and the pending flag is then cleared; equal or folder nodes take
					// the lighter path.
					if (incsTreeNode != null || m_isCheckedChanges)
					{
						PerformMessages(true); //true - to synchronize scrolling...
						m_isCheckedChanges = false;
					}
					else
					{
						PerformMessages(false); //false - equal or void nodes selected;
					}
				}
				catch (Exception exc)
				{
					LinkParameters.Options.DoRaiseException(this, exc);
				}
			}
			catch(Exception e1)
			{
				LinkParameters.Options.DoRaiseException(this, e1);
			}
		}

		/// <summary>
		/// Marks a pending check change and requeues the current selection, so the grids are
		/// rebuilt through DoSendMessage.
		/// </summary>
		private void Tree_OnUnlock(object sender, EventArgs e)
		{
			try
			{
				m_isCheckedChanges = true;
				if (this.treeControl.Tree.SelectedNode != null)
				{
					m_MessageQueue.DelayedObject = new TreeViewEventArgs(this.treeControl.Tree.SelectedNode);
				}
			}
			catch( Exception e1 )
			{
				LinkParameters.Options.DoRaiseException(this, e1);
			}
		}

		private void SyncControl1_StateChanged(object sender, EventArgs e)
		{
			PerformMessages(true);
		}

		/// <summary>
		/// When the IncludeAll setting is on, the grids are left untouched. Otherwise the lists are
		/// rebuilt for the selected node and m_LastMessagesNode is updated at the end.
		/// </summary>
		private void PerformMessages(bool IsChecked)
		{
			if (Convert.ToBoolean(LinkParameters.Options.PLSettings.GetOption(PlOptionIdx.IncludeAll)))
				return;

			editorControl.SyncControl1.BindArray = null;
			editorControl.SyncControl2.BindArray = null;
			SyncTreeNode tn = (SyncTreeNode)treeControl.Tree.SelectedNode;

			if (IsChecked)
			{               
				if (Images != null)
				{
					WarningItem itemMessage = new WarningItem("temp","temp","temp","temp");
					itemMessage.IsSelected = false;
					itemMessage.AlertImage = this.Images.Images[0];
					alMessagess1.Add(itemMessage);
					alMessagess2.Add(itemMessage);
				}
				// The lists are bound before they are cleared and refilled, so the grids pick up
				// the final contents when RefreshDataSource runs.
				editorControl.SyncControl1.Grid.DataSource = alMessagess1 ;
				editorControl.SyncControl2.Grid.DataSource = alMessagess2 ;

				alMessagess1.Clear();
				alMessagess2.Clear();
				// Messages of the selected node are gathered here only when the node is neither
				// checked nor grey-checked.
				if (tn != null)
				{
					if (tn.CheckState != CheckStateAdv.Checked && tn.CheckState != CheckStateAdv.GreyChecked)
					{
						// Added circle to resolve all internal items for selected node
						GoNodeChildren(tn,alMessagess1,alMessagess2,true);      
					}
				}
				{
					// bind messages for all checked nodes here;
					foreach (TreeNode _node in treeControl.Tree.Nodes)
					{
						GoNodeChildren((SyncTreeNode)_node,alMessagess1, alMessagess2,false);
					}
				}

				MoveSelectedMessagesToFirst(alMessagess1);
				MoveSelectedMessagesToFirst(alMessagess2);
				editorControl.SyncControl1.Grid.RefreshDataSource();
				editorControl.SyncControl2.Grid.RefreshDataSource();
			}
			else
			{
				// With no selection the method returns early and m_LastMessagesNode keeps its old
				// value.
				if (tn == null)
					return;

				{
					if (tn != m_LastMessagesNode && (tn.CheckState != CheckStateAdv.Checked && tn.CheckState != CheckStateAdv.GreyChecked))
					{
						// Added circle to resolve all internal items for selected node
						GoNodeChildren((SyncTreeNode)treeControl.Tree.SelectedNode,alMessagess1,alMessagess2,true);    
					}
				}
				
				editorControl.SyncControl1.Grid.DataSource = alMessagess1 ;
				editorControl.SyncControl2.Grid.DataSource = alMessagess2 ;

				// For a newly selected node, messages of other unchecked owners are dropped and
				// selected messages are moved to the top.
				if (tn != m_LastMessagesNode)
				{
					DropUnselectedItems(alMessagess1, tn);
					DropUnselectedItems(alMessagess2, tn);

					MoveSelectedMessagesToFirst(alMessagess1);
					MoveSelectedMessagesToFirst(alMessagess2);

					editorControl.SyncControl1.Grid.RefreshDataSource();
					editorControl.SyncControl2.Grid.RefreshDataSource();
				} 
			}
			m_LastMessagesNode = tn;
		}

		/// <summary>
		/// With toSelected true it fills both lists from this node alone, when it has a tuple, and
		/// does not recurse. With false it walks every descendant without filling.
		/// </summary>
		private void GoNodeChildren(SyncTreeNode node, ArrayList alFirstMessages, ArrayList alSecondMessages, bool toSelected)
		{
			SyncTreeView.Tuple incsTreeNode = node.RefNode;
			if (incsTreeNode != null && toSelected)
			{
				FillListBox(alFirstMessages, node, true);
				FillListBox(alSecondMessages, node, false);
			}
			if (toSelected)
				return;

			foreach (SyncTreeNode _node in node.Nodes)
			{
				GoNodeChildren(_node, alFirstMessages, alSecondMessages, toSelected);
			}
		}

		/// <summary>
		/// Each selected item is moved to index 0. Because that shifts the earlier items right by
		/// one, the forward loop still visits every item. Example: [A, B*, C, D*] becomes [B, A, C,
		/// D] at i=1 and [D, B, A, C] at i=3.
		/// </summary>
		private static void MoveSelectedMessagesToFirst(ArrayList alMessages)
		{
			for (int i = 0; i < alMessages.Count; ++i)
			{
				WarningItem item  = (WarningItem) alMessages[i];
				if (item.IsSelected)
				{
					alMessages.Remove(item);
					alMessages.Insert(0, item);
				}				
			}				
		}

		/// <summary>
		/// Walks backwards so that RemoveAt does not skip the next item. An item stays when its
		/// owner is null, is excludenode, or is checked or grey-checked.
		/// </summary>
		private static void DropUnselectedItems(ArrayList alMessages, SyncTreeNode excludenode)
		{
			for (int i = alMessages.Count - 1; i >= 0; --i)
			{
				WarningItem item = (WarningItem)alMessages[i];
				SyncTreeNode ownernode = item.Tag as SyncTreeNode;
				if (ownernode != excludenode
					&& ownernode != null
					&& ownernode.CheckState != CheckStateAdv.Checked
					&& ownernode.CheckState != CheckStateAdv.GreyChecked)
				{
					alMessages.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// direction picks no side here; the caller passes the first or second list explicitly.
		/// </summary>
		private void FillListBox (ArrayList lbc, SyncTreeNode node, bool direction)
		{
			SyncTreeView.Tuple incsTreeNode = node.RefNode;
			try
			{	
				List<ICNSSyncMessage> warnings = null;
				if (warnings != null && warnings.Count > 0)
				{
					for (int j = 0; j < warnings.Count; ++j)
					{
						try
						{
							ICNSSyncMessage warning = warnings[j];
							WarningItem item = new WarningItem();
							
							item.MSSQLObject = node.RefNode.ItemType.ToString();
							item.ObjectName = incsTreeNode.ToString();
							item.AlertType = warning.Type.ToString();
							item.AlertName = warning.Message;
							// The tag links each message back to its tree node, which
							// DropUnselectedItems and Grid_DoubleClick read.
							item.Tag = node;
							item.IsSelected = node.IsSelected;
							switch( warning.Type )
							{
								case SyncMessageType.ERROR:
								case SyncMessageType.SCHEMA_ERROR:
									item.AlertImage = Images.Images[72];
									break;
								case SyncMessageType.INFORMATION:
									item.AlertImage = Images.Images[70];
									break;
								case SyncMessageType.WARNING:
									item.AlertImage = Images.Images[71];
									break;
							}
							lbc.Add(item);
						}
						catch (Exception)
						{
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// For a pair node it requests the DDL scripts and both sync scripts for the enclosing
		/// database-level node and hides the report. For any other node it shows child status
		/// counts.
		/// </summary>
		private SyncTreeView.Tuple FillDataTable( SyncTreeView.Tuple incsTreeNode, SyncTreeNode node )
		{
			// OnScriptsFilled reads this flag, so it must be set before the DDL request can
			// complete.
			m_isFlagReset = (incsTreeNode == null);
			if (incsTreeNode != null)
			{
				// Looking for DB tree node 
				while (node != null)
				{
					// Climbs to the first ancestor, or the node itself, whose tuple's ParentType
					// is Database; when there is none, null is returned and the editors stay
					// cleared.
					if (node.RefNode != null && node.RefNode.ParentType == SQLObject.Database)
						break;
					node = node.Parent;
				}

				if (node == null)
					return null;

				TextDocumentSE scriptDoc1 = new TextDocumentSE();
				TextDocumentSE scriptDoc2 = new TextDocumentSE();
				CNSComparedDocs args = new CNSComparedDocs(scriptDoc1, scriptDoc2, 1024);
				treeControl.Tree.RequestDDLScripts(node.RefNode, args);

				IScriptBuilder sb = new ScriptBuilder();
				sb.Direction = true;
				// Side one uses Item1, falling back to Item2, and side two the reverse, so a pair
				// missing on one side still gets a script. OnCmdStop routes each result by its
				// Direction flag.
				RequestNodeSyncScripts(
					(node.RefNode.Item1 ?? node.RefNode.Item2).RealFullID,
					sb);
				
				sb = new ScriptBuilder();
				sb.Direction = false;
				RequestNodeSyncScripts(
					(node.RefNode.Item2 ?? node.RefNode.Item1).RealFullID, 
					sb);

				editorControl.ReportPanel.Visible = false;
				editorControl.ReportPanel.SendToBack();
			}
			else
			{
				// The counts come from GetStatusCount over the node's direct children.
				editorControl.UpdateTextDiff(string.Empty, string.Empty);
				editorControl.ReportPanel.ObjectType = LinkParameters.Options.Switcher.GetTypeName(node.NodeType);
				StatusCounts statuscount = GetStatusCount(node);
				editorControl.ReportPanel.Adding = statuscount.SecondOnly;
				editorControl.ReportPanel.Missing = statuscount.FirstOnly;
				editorControl.ReportPanel.Different = statuscount.NonEqual;
				editorControl.ReportPanel.Identical = statuscount.Equal;
				editorControl.ReportPanel.InitTotal();
				editorControl.ReportPanel.Visible = true;
				editorControl.ReportPanel.BringToFront();
			}
			return incsTreeNode;
		}

		/// <summary>
		/// Counts direct children only; statuses other than the four listed are not counted.
		/// Example: children Missing, Missing, Identical and Different give FirstOnly 2, Equal 1,
		/// NonEqual 1 and SecondOnly 0.
		/// </summary>
		private static StatusCounts GetStatusCount (SyncTreeNode indexedCollection)
		{
			StatusCounts ret;
			ret = new StatusCounts ();
			foreach (SyncTreeNode node in indexedCollection.Nodes)
			{
				switch (node.RefNode.GetCompareStatus())
				{
					case CompareStatus.Missing:
						ret.FirstOnly ++;
						break;
					case CompareStatus.Extra:
						ret.SecondOnly ++;
										   break;
					case CompareStatus.Identical:
						ret.Equal ++;
						break;
					case CompareStatus.Different:
						ret.NonEqual ++;
										   break;
				}
			}
			return ret;
		}
		#endregion


		/// <summary>
		/// Double-clicking a message row selects and expands its owning tree node, which queues a
		/// refresh through AfterSelect. Errors, including a failed cast, are reported.
		/// </summary>
		private void Grid_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				GridControl grid = (GridControl)sender;
				GridView view = (GridView)grid.MainView;
				MouseEventArgs mouse = (MouseEventArgs)e;
				GridHitInfo info = view.CalcHitInfo(new Point(mouse.X, mouse.Y));
				if (info.InRow)
				{
					// The row comes from the focused handle rather than from the hit info; the hit
					// test only confirms that the click landed on a row.
					int _focusedRowHandle = view.FocusedRowHandle;
					WarningItem item = (WarningItem)view.GetRow(_focusedRowHandle);
					if (item != null)
					{
						this.treeControl.Tree.SelectedNode = (TreeNode)item.Tag;
						this.treeControl.Tree.SelectedNode.Expand();
					}
				}
			}
			catch(Exception e1)
			{
				LinkParameters.Options.DoRaiseException(this, e1);
			}
		}
		/// <summary>
		/// The project is loaded only when the subclass hook accepts it; the load finishes
		/// asynchronously in OnCmdStop.
		/// </summary>
		private void DoOpenProject(string file)
		{
			ICNSCommander cmder = GetCurrentCommander();
			OpenProjectEventArgs args = new OpenProjectEventArgs();
			args.InstanceEnvironment = (CNSInstance) GetInstance();
			args.File = file;
			args.Commander = cmder;

			try
			{
				if (DoInvokeFormOpenProject(this, args))
					cmder.LoadProject(file, LinkParameters.PLSettings, LogicalCommandArgs.Empty);
			}
			catch (FileLoadException fe)
			{
				// A FileLoadException is rethrown as an information exception with a warning icon
				// and an OK confirmation, keeping the original as its inner exception.
				throw new Quest.Toad.Exceptions.InformationException(
					Confirmations.MsgOk, System.Drawing.SystemIcons.Warning,
					Quest.Toad.Util.Global.GetString("Project file cannot be loaded.\nOnly current version of Toad for DB2 Schema Compare projects are supported."),
					fe);
			}
		}
		/// <summary>
		/// Prepares the progress control when a load-project or snapshot command starts, including
		/// subclasses of those commands.
		/// </summary>
		void OnCmdStart(Type typeCmd, CommandStartEventArgs e, params object[] oParams)
		{
			if (typeCmd == typeof(CNSCmdLoadProject) || typeCmd.IsSubclassOf(typeof(CNSCmdLoadProject)))
			{
				if (ProgressStatusCtrl != null)
				{
					ProgressStatusCtrl.ClearErrorText();
					ProgressStatusCtrl.SetIndexInterval(new Interval(0, 100, 0));
					int index = ProgressStatusCtrl.GetCurrentIndex();
					// The command's own progress spans from the current index to at least 100.
					// Example: index 30 gives (30, 100, 30) and index 120 gives (120, 120, 120).
					e.Progress.
						SetIndexInterval(new Interval(index,
						index < 100 ? 100 : index,
						index));
					// OnCallback_Abort cancels the command only while this flag is set.
					m_states |= States.PairTreeBuilding;
					ProgressStatusCtrl.Abort += new EventHandlerAdv(OnCallback_Abort);
					ProgressStatusCtrl.AbortEnable = true;
				}
			}

			// The snapshot path shows and refreshes the progress control through BeginInvoke,
			// posting the work to the UI thread.
			if (typeCmd == typeof(CNSCmdCreateSnapshot) || typeCmd.IsSubclassOf(typeof(CNSCmdCreateSnapshot)))
			{
				if (ProgressStatusCtrl != null)
				{
					ProgressStatusCtrl.ClearErrorText();
					ProgressStatusCtrl.SetIndexInterval(new Interval(0, 100, 0));
					int index = ProgressStatusCtrl.GetCurrentIndex();
					e.Progress.
						SetIndexInterval(new Interval(index,
						index < 100 ? 100 : index,
						index));

					ProgressStatusCtrl.Abort += new EventHandlerAdv(OnCallback_Abort);
					ProgressStatusCtrl.AbortEnable = true;

					EventArgsAdv args = new EventArgsAdv(e.Progress);
					this.BeginInvoke(new EventHandlerAdv(CallbackShow), new object[] { this, args });
					this.BeginInvoke(new EventHandlerAdv(RefreshProgress), new object[] { this, args });
				}
			}
		}

		/// <summary>
		/// Posts load-project progress to the tree's refresh method on the UI thread.
		/// </summary>
		void OnCmdExecuting(Type typeCmd, CommandExecutingEventArgs e, params object[] oParams)
		{
			if (typeCmd == typeof(CNSCmdLoadProject) || typeCmd.IsSubclassOf(typeof(CNSCmdLoadProject)))
			{
				if (ProgressStatusCtrl != null)
				{
					// The progress is cloned, so the posted call works on a copy taken now rather
					// than on the live object.
					ICommandProgress progress = (ICommandProgress)((ICloneable)e.Progress).Clone();
					CommandExecutingEventArgs.CallbackFlagInd flagInd = e.CallbackFlag;
					this.BeginInvoke(new RefreshProgressEventHandler(
						treeControl.Tree.DoRefreshProgress), new object[] { ProgressStatusCtrl, progress, flagInd });
				}
			}
		}

		/// <summary>
		/// Central completion handler; the command type selects the branch, and every path ends by
		/// raising a state refresh.
		/// </summary>
		void OnCmdStop(Type typeCmd, CommandStopEventArgs e, params object[] oParams)
		{
			// After a model load or a pair-tree fill, AutoFilter is switched back on.
			if(typeCmd == typeof (CNSCmdLoadModel) ||  typeCmd == typeof(CNSCmdFillPairTree) || typeCmd.IsSubclassOf(typeof(CNSCmdFillPairTree)))
			{
				LinkParameters.Options.Filter.AutoFilter = true;
			}
			else 
				if(typeCmd == typeof (CNSCmdLoadProject) || typeCmd.IsSubclassOf(typeof(CNSCmdLoadProject)))
			{
				ICNSCommander cmd = GetCurrentCommander();

				if(e.ExecutionResult == LogicalCommandResult.Successful)
				{
					if (ProgressStatusCtrl != null)
					{
						ProgressStatusCtrl.AbortEnable =  false;
					}
					// Reinitialize first and second server
					m_states &= ~(States.ConnectedFirst | States.ConnectedSecond |
						States.NotConnectedFirst | States.NotConnectedSecond);
					// Both server requests complete in the CNSCmdGetServer branch below, which
					// then decides whether to request the root pair.
					cmd.GetServer(true, LogicalCommandArgs.Empty);
					cmd.GetServer(false, LogicalCommandArgs.Empty);
					// The first command parameter is the loaded file name, recorded as a recent
					// file and as the project name.
					string file = (string) oParams[0];
					LinkParameters.Options.AddRecentFile(file);
					LinkParameters.Options.Save();
					LinkParameters.ProjectFileName = file;
					LinkParameters.IsProjectModified = false;
				}
				else
				{
					if (ProgressStatusCtrl != null)
					{
						ProgressStatusCtrl.Deinit();
					}
                    DeattachCommanderFromEvents();
					// A cancelled command, or one without an exception, reports nothing.
					if (!e.CmdCanceled && e.ErrorException != null)
						LinkParameters.Options.DoRaiseException(this, e.ErrorException);
				}
			}
			else
			    if (typeCmd == typeof(CNSCmdGetRootPair) || typeCmd.IsSubclassOf(typeof(CNSCmdGetRootPair)))
			{
				ICNSCommander cmd = GetCurrentCommander();				
				if(e.ExecutionResult == LogicalCommandResult.Successful)
				{
					try
					{
						// The first parameter is the root pair; the tree is rebuilt from it. The
						// finally block always detaches the handlers and deinitializes progress.
						LinkParameters.RootNode = (ICNSPair) oParams[0];
						cmd.ExchangeWClear();
						LinkParameters.State.DBObjectsTreeBuilt =
							treeControl.Tree.ReBuildTree(ProgressStatusCtrl);
					}
					finally
					{
						if (ProgressStatusCtrl != null)
						{
							ProgressStatusCtrl.Deinit();
						}
						DeattachCommanderFromEvents();
					}
				}
				else
				{// Unsuccessful execution.
					if (ProgressStatusCtrl != null)
					{
						ProgressStatusCtrl.Deinit();
					}
					// On failure the servers are requested again with RestoreServers set, so when
					// both answer the handlers are detached without another root-pair request.
					m_states &= ~(States.ConnectedFirst | States.ConnectedSecond |
						States.NotConnectedFirst | States.NotConnectedSecond);
					m_states |= States.RestoreServers;
					cmd.SetCurrentCmdManager(true);
					cmd.GetServer(true, LogicalCommandArgs.Empty);
					cmd.GetServer(false, LogicalCommandArgs.Empty);
				}// Unsuccessful execution.

				LinkParameters.State.Processing = false;
				LinkParameters.RaiseRefreshStates();
				BuildTreeEventArgs args = new BuildTreeEventArgs();
				args.StopArgs = e;
				// Tree_TreeBuild handles the outcome for both success and failure.
				treeControl.Tree.RaiseTreeBuild(this, args);
			}
			else if (typeCmd == typeof(CNSCmdGetServer) || typeCmd.IsSubclassOf(typeof(CNSCmdGetServer)))
			{
				// The parameters are (first-side flag, server); the flag selects the source or
				// target slot.
				bool first = (bool) oParams[0];
				if(e.ExecutionResult == LogicalCommandResult.Successful)
				{
					ICNSNode server = (ICNSNode) oParams[1];
					if (first) LinkParameters.SourceServer = server; else LinkParameters.TargetServer = server; 
					m_states |= first ? States.ConnectedFirst : States.ConnectedSecond;
					// Both sides must have answered before anything further happens. Example: only
					// ConnectedFirst set means side two is still pending, so nothing happens yet.
					if( (m_states & (States.ConnectedFirst | States.NotConnectedFirst)) != 0 &&
						(m_states & (States.ConnectedSecond | States.NotConnectedSecond)) != 0)
					{
						// Restoring takes precedence: the flag is cleared and the handlers
						// detached. Otherwise two connected sides request the root pair, and one
						// failed side marks the panel as not connected.
						if((m_states & States.RestoreServers) != 0)
						{
							// clear restore servers flag;
							m_states &= ~States.RestoreServers;
							DeattachCommanderFromEvents();
						}
						else
							if( (m_states & 
							(States.ConnectedFirst | 
							States.ConnectedSecond)) ==
							(States.ConnectedFirst | 
							States.ConnectedSecond))
						{// Two servers are successfully connected! 
							ICNSCommander cmd = GetCurrentCommander();

							cmd.GetRootPair(LogicalCommandArgs.Empty);
							LinkParameters.State.ConnectedToServers = true;
						}
						else
						{
							DeattachCommanderFromEvents();
							LinkParameters.State.ConnectedToServers = false;
						}
					}
				}
				else
				{// Unsuccessful execution.
					// A failed side still counts as answered, so the detach below happens once
					// both sides have a result.
					m_states |= first ? States.NotConnectedFirst : States.NotConnectedSecond;
					if (ProgressStatusCtrl != null)
					{
						ProgressStatusCtrl.Deinit();
					}
					if( (m_states & (States.ConnectedFirst | States.NotConnectedFirst)) != 0 &&
						(m_states & (States.ConnectedSecond | States.NotConnectedSecond)) != 0)
					{
						DeattachCommanderFromEvents();
					}

					if (e.ErrorException != null)
						LinkParameters.Options.DoRaiseException(this, e.ErrorException);
				}// Unsuccessful execution.
			}

			else
				if (typeCmd == typeof(CNSCmdGetNodeSyncScript) || typeCmd.IsSubclassOf(typeof(CNSCmdGetNodeSyncScript)))
			{
				if(e.ExecutionResult == LogicalCommandResult.Successful)
				{
					// Direction true fills the first sync script pane and false the second,
					// matching FillDataTable.
					IScriptBuilder sb = (IScriptBuilder) oParams[1];
					if (sb.Direction)
						((Control) editorControl.syncScript1).Text = sb.BuiltScript;
					else
						((Control) editorControl.syncScript2).Text  = sb.BuiltScript;
				}
			}
			// Raised for every completed command, including types that match no branch.
			LinkParameters.RaiseRefreshStates();
		}

		// Callbacks
		void CallbackShow(object sender, EventArgsAdv e)
		{
			if (ProgressStatusCtrl != null)
			{
				ProgressStatusCtrl.Init();
			}
		}
		/// <summary>
		/// Only a pair-tree build, marked in m_states, is cancelled; an abort at any other time
		/// does nothing.
		/// </summary>
		void OnCallback_Abort(object sender, EventArgsAdv e)
		{
			if ((m_states & States.PairTreeBuilding) != 0)
				GetCurrentCommander().CancelCurrentCommand();
		}
		void RefreshProgress(object sender, EventArgsAdv e)
		{
			object eArgObj = e.Tag;
			if (eArgObj != null)
			{
				ICommandProgress status = eArgObj as ICommandProgress;
				if (status != null && ProgressStatusCtrl != null)
				{
					CommandProgress.Refresh(ProgressStatusCtrl, status);
					ProgressStatusCtrl.RepaintProgress();
				}
			}
		}
		private ICNSCommander GetCurrentCommander()
		{
			return cnscmder;
		}
		/// <summary>
		/// Removes all three command handlers, so later commands on this commander stop reaching
		/// the panel until they are attached again.
		/// </summary>
		private void DeattachCommanderFromEvents()
		{
			ICNSCommander cmd = GetCurrentCommander();
			cmd.CmdStop -= new CmdStopEventHandler(OnCmdStop);
			cmd.CmdExecuting -= new CmdExecutingEventHandler(OnCmdExecuting);
			cmd.CmdStart -= new CmdStartEventHandler(OnCmdStart);
		}

		#region Filtering Panel consolations
		void m_FilteredPanel_ChangeSourceList(object sender, EventArgsAdv e)
		{
			UpdateFilteredItems((ArrayList) e.Tag);
		}

		/// <summary>
		/// When the panel was already filled for a database, the list is rebuilt for the current
		/// one; each item's check then mirrors the filter. FilledForDB is recorded last.
		/// </summary>
		private void UpdateFilteredItems(ArrayList filterItems)
		{
			DBInd _curind = DBIndex;
			if(FilteredPanel != null && FilteredPanel.FilledForDB != DBInd.UNDEF)
			{
				filterItems.Clear();
				ArrayList publist =
						CNSFilterSwitcher.GetFilteredObjects
						(_curind, null, Convert.ToBoolean(LinkParameters.Options.PLSettings.GetOption(PlOptionIdx.ShowDefaultObject)));
				foreach(SQLObject sqlItem in publist)
				{
					filterItems.Add(AddFilterItem(sqlItem));
				}
			}
			// Runs whether the list was rebuilt or not, so existing items are resynchronized with
			// the filter.
			foreach(IFilterItem fi in filterItems)
			{
				fi.IsItemChecked = Filter.ObjFilter.GetStatus(fi.ObjectType);
			}
			FilteredPanel.FilledForDB = _curind;
		}

		/// <summary>
		/// Builds a visible bar filter item whose icon and name come from the parameters' image
		/// list and type switcher.
		/// </summary>
		private IFilterItem AddFilterItem(SQLObject sqlItem)
		{
			IFilterItem res;
			res = new BarFilterItem();
			res.FilterImage =
				LinkParameters.Images.Images[ImageListsColl.GetIconIndex(sqlItem, LinkParameters.Options.Switcher)];
			res.FilterName = LinkParameters.Options.Switcher.GetTypeName(sqlItem);
			res.IsItemVisible = true;
			res.ObjectType = sqlItem;
			return res;
		}
		#endregion
		/// <summary>
		/// Makes the current command manager active and ensures a single OnCmdStop subscription
		/// before the request, so the result reaches the GetNodeSyncScript branch.
		/// </summary>
		private void RequestNodeSyncScripts(NodeId fullId, IScriptBuilder iscriptbuilder)
		{
			ICNSCommander cnscmder = GetCurrentCommander();
			cnscmder.SetCurrentCmdManager(true);
			cnscmder.CmdStop -=new CmdStopEventHandler(OnCmdStop);
			cnscmder.CmdStop +=new CmdStopEventHandler(OnCmdStop);
			cnscmder.GetNodeSyncScripts(fullId, iscriptbuilder, LogicalCommandArgs.Empty);
		}
		#endregion
	}
}
