/*
 * Holds the shared state of a schema compare session, its user-interface options and the nodes of
 * a check-box tree. CNSParameters carries the source and target servers, project file data, print
 * and progress helpers, and three events that its Raise methods fire for subscribers. CNSUIOptions
 * stores display and migration defaults and maps a stored encoding name to a System.Text.Encoding.
 * SyncTreeNode links a tree node to a compare tuple, reads and sets its check state through its
 * owning tree, and builds its image index from its icon and check state.
 */
namespace DorleRia.General.UI
{
	using System;
	using System.IO;
	using System.Text;
	using System.Collections;
	using System.Windows.Forms;
	using System.Reflection;

	using DevExpress.XtraBars;
	using DevExpress.XtraBars.Docking;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.Utils;

	using DorleRia.Schema.Common.PlInterfaces;

	/// <summary>
	/// Summary description for CNSParameters.
	/// </summary>
	public class CNSParameters :
		CNSCtlParameters
	{
		#region Fields
		string m_FileName = String.Empty;
		string m_Version = String.Empty;
		ArrayList m_TablesList;
		ArrayList m_ResultsList;
		ImageCollection m_Images;
		SchemaCompareBase.SchemaState m_State;
		Appearance m_Styles;
		WhoUseIt m_UsedBy;
		object m_InstanceEnvironment;
		Progress.ProgressFactory m_Progress;
		/// <summary>
		/// Lazily filled by Config and kept apart from m_iPLSettings, which PLSettings reads and
		/// writes without a default.
		/// </summary>
		ICNSPLSettings m_Config;
		bool m_IsProjectModified;
		CNSPrintCore m_PrintSystemCore;
		ICNSPLSettings m_iPLSettings;
		ICNSOptions m_Options;
		DorleRia.Schema.General.UI.ToadPluginOptions m_toadPluginOptions = null;
		// ref to ToadSQLExecutor
		ICNSExecuteScriptInToad iExecutor = null;
		/// <summary>
		/// reformat script
		/// </summary>
		DorleRia.General.SysInterfaces.EventHandlerAdv reformatScript;
		#endregion
		/// <summary>
		/// Creates the progress factory, schema state and print core up front, so Progress, State
		/// and PrintCore are not null until a caller replaces them.
		/// </summary>
		public CNSParameters()
			: base()
		{
			Progress = new DorleRia.General.UI.Progress.ProgressFactory();
			State = new DorleRia.General.UI.SchemaCompareBase.SchemaState();
			Styles = Appearance.Normal;
			PrintCore = new CNSPrintCore();
		}

		#region Properties
        /// <summary>
		/// hosted plugin options are access from others plug-ins by this property
		/// </summary>
		public DorleRia.Schema.General.UI.ToadPluginOptions PluginOptions
		{
			// Created on first read, so callers always get an instance unless the setter stored
			// null after it.
			get
			{
				if (m_toadPluginOptions == null)
				{
					m_toadPluginOptions = new DorleRia.Schema.General.UI.ToadPluginOptions();
				}
				return m_toadPluginOptions;
			}
			set
			{
				m_toadPluginOptions = value;
			}
		}
		public virtual string ProgramPrefix
		{
			get
			{
				return String.Empty;
			}
		}

		public virtual string ProjectExtension
		{
			get
			{
				return String.Empty;
			}
		}

		public virtual string SnapshotExtension
		{
			get
			{
				return String.Empty;
			}
		}
		public ICNSPLSettings PLSettings
		{
			get
			{
				return m_iPLSettings;
			}
			set
			{
				m_iPLSettings = value;
			}
		}

		/// <summary>
		/// database type
		/// </summary>
		public DBInd DBIndex
		{
			// Source wins over target, and Oracle is the fallback when neither server is set; with
			// only a target set, its type is returned.
			get
			{
				if (SourceServer != null)
				{
					return SourceServer.DBType;
				}
				if (TargetServer != null)
				{
					return TargetServer.DBType;
				}
				return DBInd.RDB_ORACLE;
			}
		}
		public CNSPrintCore PrintCore
		{
			get
			{
				return m_PrintSystemCore;
			}
			set
			{
				if (m_PrintSystemCore != value)
				{
					m_PrintSystemCore = value;
				}
			}
		}
		/// <summary>
		/// File that project saved with. Event ProjectModified marks that file name has been changed.
		/// </summary>
		public string ProjectFileName
		{
			get
			{
				return m_FileName;
			}
			set
			{
				// Only a real change of name raises ProjectModified, and the event carries the
				// current modified flag with the new name.
				if (m_FileName != value)
				{
					m_FileName = value;
					ProjectChangedEventArgs ea = new ProjectChangedEventArgs();
					ea.FileName = value;
					ea.ProjectModified = this.IsProjectModified;
					RaiseProjectModified(this, ea);
				}
			}
		}
		public ICNSPLSettings Config
		{
			get
			{
				// On first read with no settings assigned, a new CNSPLSettings is created and kept
				// for later calls.
				if (m_Config == null)
				{
					m_Config = new DorleRia.Schema.Common.Pl.CNSPLSettings();
				}
				return m_Config;
			}
			set
			{
				m_Config = value;
			}
		}
		/// <summary>
		/// Field m_IsProjectModified private field, but its access through the property (Marshalling) IsProjectModified
		/// it ensures that event ProjectModified will be always raised while setting IsProjectModified flag.
		/// </summary>
		public bool IsProjectModified
		{
			get
			{
				return this.m_IsProjectModified;
			}
			// Unlike ProjectFileName, this setter raises ProjectModified on every assignment, even
			// when the flag keeps its value.
			set
			{
				m_IsProjectModified = value;
				ProjectChangedEventArgs ea = new ProjectChangedEventArgs();
				ea.FileName = ProjectFileName;
				ea.ProjectModified = this.IsProjectModified;
				RaiseProjectModified(this, ea);
			}
		}
		#endregion

		/// <summary>
		/// True picks SourceServer and false TargetServer; that server must be set and must also be
		/// an ICNSContainer, or the cast and member access throw. The owner node is looked up by
		/// the connection's current schema name.
		/// </summary>
		public ICNSNode GetSchema(bool side)
		{
			ICNSContainer iCnt = (ICNSContainer)(side ? this.SourceServer : this.TargetServer);
			return iCnt.FindNode(NodeId.Create((side ? this.SourceServer : this.TargetServer).Connection.Parameters.CurrentSchema, SQLObject.OWNER));
		}
		/// <summary>
		/// Clean StateChanged event.
		/// </summary>
		public void ResetStateChanged()
		{
			// Setting the event to null drops every subscriber at once, so later
			// RaiseRefreshStates calls do nothing until handlers are added again.
			StateChanged = null;
		}

		public void RaiseRefreshStates()
		{
			if (StateChanged != null)
			{
				// Subscribers receive this object as LinkParameters, so they can read the whole
				// session state from the event arguments.
				WizardEventArgs ea = new WizardEventArgs();
				ea.LinkParameters = this;
				StateChanged(this, ea);
			}
		}

		///<summary>
		/// Notify all listeners that somebody changed project file name (used for mark project like modified)
		/// </summary>
		public void RaiseProjectModified(object sender, ProjectChangedEventArgs args)
		{
			if (ProjectModified != null)
			{
				ProjectModified(sender, args);
			}
		}

		public void RaiseScriptGenerate(object sender, ScriptGenEventArgs args)
		{
			if (ScriptGenerated != null)
			{
				ScriptGenerated(sender, args);
			}
		}

		/// <summary>
		/// Does nothing here; derived classes can override it to handle exceptions reported through
		/// this object.
		/// </summary>
		public virtual void DoRaiseException(object sender, Exception ex)
		{
		}

		/// <summary>
		/// Read-only view of the same field that UsedBy reads and writes.
		/// </summary>
		public WhoUseIt InstanceType
		{
			get
			{
				return m_UsedBy;
			}
		}

        public WhoUseIt UsedBy
        {
            get { return m_UsedBy; }
            set { m_UsedBy = value; }
        }

        /// <summary>
        /// reference to ToadSQLExecutor for Toad Plugin
        /// </summary>
        public ICNSExecuteScriptInToad TOADExecutor
		{
			get
			{
				return this.iExecutor;
			}
			set
			{
				this.iExecutor = value;
			}
		}
		/// <summary>
		/// Retrieve the application product name.
		/// </summary>
		public static string ProductName
		{
			get
			{
				// GetCallingAssembly makes the result depend on which assembly reads the property;
				// with no product attribute there, an empty string comes back.
				Assembly myAssembly = Assembly.GetCallingAssembly();
				AssemblyProductAttribute myAttribute = (AssemblyProductAttribute)Attribute.GetCustomAttribute(myAssembly, typeof(AssemblyProductAttribute));
				if (null != myAttribute)
				{
					return myAttribute.Product;
				}
				return String.Empty;
			}
		}
		/// <summary>
		/// Retrieve the application version (as string).
		/// </summary>
		public string Version
		{
			get
			{
				return m_Version;
			}
			set
			{
				m_Version = value;
			}
		}

		#region properties
		public object InstanceEnvironment
		{
			get
			{
				return m_InstanceEnvironment;
			}
			set
			{
				if (m_InstanceEnvironment != value)
				{
					m_InstanceEnvironment = value;
				}
			}
		}
		public ICNSNode SourceServer { get; set; }

		public ICNSNode TargetServer { get; set; }

		public ICNSPair RootNode { get; set; }

		public ArrayList TablesList
		{
			get
			{
				return m_TablesList;
			}
			set
			{
				if (m_TablesList != value)
				{
					m_TablesList = value;
				}
			}
		}

		public ArrayList ResultsList
		{
			get
			{
				return m_ResultsList;
			}
			set
			{
				if (m_ResultsList != value)
				{
					m_ResultsList = value;
				}
			}
		}


		public bool Connected
		{
			get
			{
				// Both servers must be set; one side alone counts as not connected.
				return this.SourceServer != null && this.TargetServer != null;
			}
		}

		public ImageCollection Images
		{
			get
			{
				return m_Images;
			}
			set
			{
				if (m_Images != value)
				{
					m_Images = value;
				}
			}
		}

		public SchemaCompareBase.SchemaState State
		{
			get
			{
				return m_State;
			}
			set
			{				
				if (m_State != value)
				{
					m_State = value;
				}
			}
		}

		public Appearance Styles
		{
			get
			{
				return m_Styles;
			}
			set
			{
				if (m_Styles != value)
				{
					m_Styles = value;
				}
			}
		}

		public Progress.ProgressFactory Progress
		{
			get
			{
				return m_Progress;
			}
			set
			{
				if (m_Progress != value)
				{
					m_Progress = value;
				}
			}
		}

        public ICNSOptions Options
        {
            get { return m_Options; }
            // The value must not be null, because its InstanceType is set at once from this
            // object's UsedBy value.
            set
            {
                m_Options = value;
                m_Options.InstanceType = this.InstanceType;
            }
        }

        public DorleRia.General.SysInterfaces.EventHandlerAdv ReformatScript
		{
			get { return reformatScript; }
			set { reformatScript = value; }
		}

		#endregion

		#region Events

		public event StateEventHandler StateChanged;

		public event ScriptGenEventHandler ScriptGenerated;

		public event ProjectChangedEventHandler ProjectModified;

		#endregion
	}


	#region UI properties

	/// <summary>
	/// Plain option holder whose field initializers and Init give the defaults used before any
	/// stored values are applied.
	/// </summary>
	public class CNSUIOptions
	{
		public MigrationExecutionOptions MigrateExecutionOptions = new MigrationExecutionOptions();
		/// <summary>
		/// Default length of the recently used file list, given to m_RecentlyFileListCount.
		/// </summary>
		const int RECENT_COUNT = 4;
		bool	m_ShowMessages = true;
		bool	m_ObjectDetails;
		bool	m_ToolBarScreenTips;
		bool	m_ShowStatusBar;
		bool	m_ShowRecentlyUsed = true;
		bool	m_HideWizardWelcomePage;
		bool	m_AutoConnectOnStartup = true;
		bool    m_ShowScriptWizard;
		int		m_RecentlyFileListCount = RECENT_COUNT;
		string  sLookAndFeel = "Default";
		/// <summary>
		/// Text name read by EncodingInd; the default ASCII maps to Encoding.ASCII.
		/// </summary>
		string  sEncoding = "ASCII";
		public CNSUIOptions()
		{
			this.Init();
		}

		private void Init()
		{
			// Chained assignment sets these five migration flags to true in one statement.
			this.MigrateExecutionOptions.OpenScriptInEditor = this.MigrateExecutionOptions.GenerateReport 
								= this.MigrateExecutionOptions.SaveScript = this.MigrateExecutionOptions.AutoShowFromBackground 
								= this.MigrateExecutionOptions.AutoResolveConflicts = true;
			this.MigrateExecutionOptions.MigrateObjectsNow = false;
			// Conflicts default to resolving in favour of the source model.
			this.MigrateExecutionOptions.ConflictResolution = MigrationExecutionOptions.ConflictResolutionInd.SourceModel;
		}

		public int RecentlyFileListCount
		{
			get
			{
				return m_RecentlyFileListCount;
			}
			set
			{
				// Stored as given, with no range check, so zero or negative counts are kept.
				m_RecentlyFileListCount = value;
			}
		}

		public bool ShowMessages
		{
			get
			{
				return m_ShowMessages;
			}
			set
			{
				if (m_ShowMessages != value)
				{
					m_ShowMessages = value;
				}
			}
		}

		public bool ObjectDetails
		{
			get
			{
				return m_ObjectDetails;
			}
			set
			{
				if (m_ObjectDetails != value)
				{
					m_ObjectDetails = value;
				}
			}
		}

		public bool ToolBarScreenTips
		{
			get
			{
				return m_ToolBarScreenTips;
			}
			set
			{
				if (m_ToolBarScreenTips != value)
				{
					m_ToolBarScreenTips = value;
				}
			}
		}

		public bool ShowStatusBar
		{
			get
			{
				return m_ShowStatusBar;
			}
			set
			{
				if (m_ShowStatusBar != value)
				{
					m_ShowStatusBar = value;
				}
			}
		}
			
		public bool ShowRecentlyUsed
		{
			get
			{
				return m_ShowRecentlyUsed;
			}
			set
			{
				if (m_ShowRecentlyUsed != value)
				{
					m_ShowRecentlyUsed = value;
				}
			}
		}
		public bool HideWizardWelcomePage
		{
			get
			{
				return m_HideWizardWelcomePage;
			}
			set
			{
				m_HideWizardWelcomePage = value;
			}
		}

		public bool AutoConnectOnStartup
		{
			get
			{
				return m_AutoConnectOnStartup;
			}
			set
			{
				m_AutoConnectOnStartup = value;
			}
		}

		public bool ShowScriptWizard
		{
			get { return m_ShowScriptWizard; }
			set { m_ShowScriptWizard = value; }
		}

		public string LookAndFeel
		{
			get
			{
				return sLookAndFeel;
			}
			set
			{
				sLookAndFeel = value;
			}
		}

		public string Encoding
		{
			get
			{
				return sEncoding;
			}
			set
			{
				sEncoding = value;
			}
		}

		public System.Text.Encoding EncodingInd
		{
			get
			{
				// The match is exact and case-sensitive, so a name such as "utf8" or an empty
				// string falls to the default branch and yields Encoding.Default.
				switch(sEncoding)
				{
					case "BigEndianUnicode":
						return System.Text.Encoding.BigEndianUnicode;
					case "Default":
						return System.Text.Encoding.Default;
					case "ASCII":
						return System.Text.Encoding.ASCII;
					case "Unicode":
						return System.Text.Encoding.Unicode;
					case "UTF32":
						return System.Text.Encoding.UTF32;
					case "UTF7":
						return System.Text.Encoding.UTF7;
					case "UTF8":
						return System.Text.Encoding.UTF8;
					default:
						return System.Text.Encoding.Default;
				}
			}
		}
	}

	#endregion

	/// <summary>
	/// Tree node that ties a tree row to a SyncTreeView tuple or tuple list and delegates
	/// check-state reads and writes to its tree.
	/// </summary>
	public sealed class SyncTreeNode : ThreeStateTreeNode
	{
		private SyncTreeView.ListTuple collNode;
		private SQLObject FNodeType;
		private SortedList m_FilteredNodes;
		private int m_lev;
		private bool m_Assembled = true;

		public SQLObject NodeType
		{
			get { return FNodeType; }
			set { FNodeType = value; }
		}

		public SyncTreeView.Tuple RefNode 
		{ 
			get; set; 
		}

		public SyncTreeView.ListTuple CollNode
		{
			get { return collNode; }
			set { collNode = value; }
		}

		public new int ImageIndex
		{
			get
			{
				return base.ImageIndex;
			}
			set
			{
				// The assigned value is ignored; the index is the decimal text of IconIndex
				// followed by that of CheckState, parsed back to an integer, so 3 and 1 give 31.
				// Both must render as digits, or Convert.ToInt32 throws. The selected image gets
				// the same index.
				SelectedImageIndex = base.ImageIndex = Convert.ToInt32(IconIndex.ToString() + CheckState.ToString());
			}
		}

		public SortedList FilteredNodes
		{
			get
			{
				// Created on first read, so callers can add entries without a null check.
				if (m_FilteredNodes == null)
					m_FilteredNodes = new SortedList();
				return m_FilteredNodes;
			}
			set
			{
				m_FilteredNodes = value;
			}
		}

		public int NodeLevel
		{
			get { return m_lev; }
			set
			{
				m_lev = value;
			}
		}

		public bool Assembled
		{
			get { return m_Assembled; }
			set { m_Assembled = value; }
		}


		public string CompatibleName
		{
			get
			{
				// With a RefNode its text is used at any level; otherwise a root node falls back
				// to its NodeType name and a child node to its parent's text.
				if (this.Parent == null)
				{
					if (RefNode != null)
						return RefNode.ToString();
					else
						return NodeType.ToString();
				}
				else
				{
					if (RefNode != null)
						return RefNode.ToString();
					else
						return this.Parent.ToString();
				}
			}
		}

		public new SyncTreeNode Parent
		{
			get
			{
				// The cast throws if the parent node is not a SyncTreeNode; for a root node it
				// returns null.
				return (SyncTreeNode)base.Parent;
			}
		}

		public string GetChecked()
		{
			// The state text comes from the owning tree, so a node not yet added to a tree throws
			// ApplicationException.
			if (this.Tree != null)
				return this.Tree.GetChecked(this).ToString();
			else
				throw new ApplicationException("Node has no tree.");
		}

		public void SetChecked(string sState)
		{
			// Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
			// not a CheckStateAdv member; a numeric string is accepted as a value.
			object parsed = Enum.Parse(typeof(CheckStateAdv), sState);
			if (parsed == null || !(parsed is CheckStateAdv))
				throw new ArgumentException("Wrong argument value. Cannot parse.");
			CheckStateAdv state = (CheckStateAdv)parsed;
			if (this.Tree != null)
				this.Tree.SetChecked(this, state);
			else
				throw new ApplicationException("Node has no tree.");
		}

		public string GetCompareStatus()
		{
			// Returns null rather than a status string when no compare tuple is attached.
			if (this.RefNode != null)
				return this.RefNode.GetCompareStatus().ToString();
			else
				return null;
		}
	}

}
