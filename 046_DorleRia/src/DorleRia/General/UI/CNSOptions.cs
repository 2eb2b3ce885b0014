/*
 * Holds the application's settings and persists them as one XML options file, `FileName`, inside
 * `UserFolder`. The first read of `PLSettings` runs `LoadOptions`, which fills the server list,
 * filter flags, general options, recent files and connection lists. `Save` trims the connection
 * list to two entries and has `SaveOptions` write them back; `SaveAs` and `LoadFrom` point
 * `FileName` and `UserFolder` at another file only for one call. The recent-server and recent-file
 * lists keep the newest entry last and drop the oldest from the front once over their caps.
 * Failures in loading, saving and dumping go through `DoRaiseException`, which logs, raises
 * `ExceptionRaised` or forwards to the error system, depending on the exception type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using DorleRia.Schema.Common.PlInterfaces;
using System.IO;
using DevExpress.XtraBars;
using DevExpress.LookAndFeel;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Class handling options and settings of application 
    /// </summary>
	public class CNSOptions : ICNSOptions
	{

        #region dataMembers

		private DateTime m_ExpirationDate;

		///Records license status
		private LicType m_License;

		private int m_TrialDays;

		/// <summary>
		/// Object types the filter is built from; `LoadOptions` and `SaveOptions` walk this array
		/// to read and write one element per type under ObjFilter, so it must be set before either
		/// runs.
		/// </summary>
		private SQLObject[] s_arFilterObjectTypes;
		/// <summary>
		/// List of last processed data sources
		/// </summary>
		private ArrayList m_ConnectionList;

		/// <summary>
		/// List of used files
		/// </summary>
		private ArrayList m_RecentFiles;

        /// <summary>
        /// Holds connection parameters (server names, etc). 
        /// We can't require ever connection to have a good login/password
        /// </summary>
        private ArrayList m_ServerLastItems;

		/// <summary>
		/// Name of options file
		/// </summary>
		private string m_FileName = "SchemaOptions.xml";

		/// <summary>
		/// Holds foldet where options were/are loaded/stored
		/// </summary>
		private string m_UserFolder = string.Empty;

        /// <summary>
        /// Backing field for `GeneralPageOptions`; its `RecentlyFileListCount` caps `RecentFiles`,
        /// and its other values are written under GeneralOptions.
        /// </summary>
        private CNSUIOptions m_GeneralPageOptions;

		/// <summary>
		/// Handles filter information
		/// </summary>
		private SchemaCompareBase.FilterSchema m_Filter;

		/// <summary>
		/// Object represnetation for PL settings
		/// </summary>
        private ICNSPLSettings m_iPLSettings;

		/// <summary>
		/// Application name. Is used to display options or like that
		/// </summary>
		private string m_AppName = "Schema Compare";

		/// <summary>
		/// `ApplyStyle` reaches this through `CheckPaintStyleName`, so it has to be assigned before
		/// any style is applied.
		/// </summary>
		private BarManager m_BarManager;

		/// <summary>
		/// Its `ManageMode` decides whether the publish/subscribe settings are read and written,
		/// and its `ApplicationType` decides whether registered connections are read.
		/// </summary>
		private WhoUseIt m_InstanceType;
        /// <summary>
        /// `LoadOptions` only parses a file whose Version element equals 1; with any other value
        /// the read stops after the Version element.
        /// </summary>
        private int m_Version = 1;
        /// <summary>
        /// Default cap on `ServerLastItems`; `RefreshRecent` trims only while this is above zero,
        /// so zero or less keeps every entry.
        /// </summary>
        private int m_ServerListCount = 10;
        /// <summary>
        /// `DoRaiseException` writes message and stack trace here; while it is null those writes
        /// are skipped.
        /// </summary>
        private SysInterfaces.ILogger m_ControlLogger;

        #endregion

        #region Static methods
        /// <summary>
        /// Exports the registry key opened by `Sys.RegistryHelper.OpenKey` to a .reg file in
        /// `UserFolder`; any failure is reported with type NONE, so it is at most logged and never
        /// thrown to the caller.
        /// </summary>
        public void SaveRegistry(string key, string file)
        {
            try
            {
                Microsoft.Win32.RegistryKey regKeyExport = Sys.RegistryHelper.OpenKey(key);
                Microsoft.Win32.RegistryKey keyToSave = regKeyExport;
                // For `UserFolder` "F" and file "keys" on Windows this gives "F\keys.reg"; the
                // extension is always appended.
                string saveFile = this.UserFolder + Path.DirectorySeparatorChar + file + ".reg";
                Sys.RegistryExporter.ExportFile(keyToSave, saveFile);
            }
            catch (Exception ex)
            {
                this.DoRaiseException(this, ex, DorleRia.General.Sys.ExceptionTypes.NONE, "IBM Registry information");
            }
        }

		/// <summary>
		/// Dumps every environment variable into `filename` under `UserFolder`, one "name : value"
		/// line each.
		/// </summary>
		public void SaveEnvironment(string filename)
		{
			System.IO.StreamWriter sw = null;

            try
            {
                // Opens the file with append set to false, so an existing file is overwritten, and
                // uses the system default encoding.
                sw = new System.IO.StreamWriter(this.UserFolder + Path.DirectorySeparatorChar + filename, false, System.Text.Encoding.Default);
                foreach (string sKey in System.Environment.GetEnvironmentVariables().Keys)
                {
                    // The variable table is fetched again for each key to look up its value.
                    sw.WriteLine("{0} : {1}", sKey, System.Environment.GetEnvironmentVariables()[sKey]);
                }
            }
            catch (Exception ex)
            {
                this.DoRaiseException(this, ex, DorleRia.General.Sys.ExceptionTypes.NONE, "Environment variable informaion");
            }

            finally
            {
                // The writer is null when the constructor failed, so the close is guarded; on
                // every other path it is closed even after a write error.
                if (sw != null)
                {
                    sw.Close();
                }
            }

		}
        #endregion

		#region Event Declaration

		/// <summary>
		/// Raised by `Instance_OnHelp` with this object as the sender.
		/// </summary>
		public event Help.HelpEventHandler HelpActivated;

		#endregion

		#region IOptions implementation

		/// <summary>
		/// Looks up the options object registered for `whoUseIt` in `m_Instances`; an unregistered
		/// key yields null, since the non-generic dictionary indexer returns null for a missing
		/// key.
		/// </summary>
		public ICNSOptions Instance(WhoUseIt whoUseIt)
		{
			var ret = (ICNSOptions)m_Instances[whoUseIt];
			return ret;
		}

		/// <summary>
		/// The first registration for a key wins; later calls with the same key do nothing, and
		/// their instance's `InstanceType` is left untouched.
		/// </summary>
		public void Init(WhoUseIt whoUseIt, ICNSOptions instance)
		{
			if (!m_Instances.Contains(whoUseIt))
			{
				// The instance is stamped with its key before it is stored, so `LoadOptions` and
				// `SaveOptions` on that instance see the right `ManageMode` and `ApplicationType`.
				instance.InstanceType = whoUseIt;
				m_Instances.Add(whoUseIt, instance);
			}
		}

		/// <summary>
		/// With `force` true, any existing entry is removed first so `Init` stores the new
		/// instance; with `force` false this acts exactly like `Init`.
		/// </summary>
		public void ForceInit(WhoUseIt whoUseIt, ICNSOptions instance, bool force)
		{
			if (force && m_Instances.Contains(whoUseIt))
			{
				m_Instances.Remove(whoUseIt);
			}

			Init(whoUseIt, instance);
		}

		/// <summary>
		/// The log display object of application
		/// </summary>
		public virtual DorleRia.General.SysInterfaces.ILogger ControlLogger
		{
			get
			{
				return m_ControlLogger;
			}
			set
			{
				if (m_ControlLogger != value)
				{
					m_ControlLogger = value;
				}
			}
		}

		public WhoUseIt InstanceType
		{
			get
			{
				return m_InstanceType;
			}
			set
			{
				m_InstanceType = value;
			}
		}

		public DevExpress.XtraBars.BarManager BarManager
		{
			get
			{
				return m_BarManager;
			}
			set
			{
				m_BarManager = value;
			}
		}

		/// <summary>
		/// Set of objects given to filter compared objects
		/// </summary>
		/// <value></value>
		/// <remarks></remarks>
		public SQLObject[] FilterObjectTypes
		{
			get
			{
				return s_arFilterObjectTypes;
			}
			set
			{
				s_arFilterObjectTypes = value;
			}
		}

		/// <summary>
		/// List of last processed data sources
		/// </summary>
		/// <value></value>
		/// <remarks></remarks>
		[System.Xml.Serialization.XmlArrayItem("ServerName", typeof(string))]
		public ArrayList ServerLastItems
		{
			get
			{
				// Created on first read, so callers and `LoadOptions` can add to or clear the list
				// without a null check.
				if (m_ServerLastItems == null)
				{
					m_ServerLastItems = new ArrayList();
				}

				return m_ServerLastItems;
			}
			set
			{
				m_ServerLastItems = value;
			}
		}

		public int ServerListCount
		{
			get
			{
				return m_ServerListCount;
			}
			set
			{
				m_ServerListCount = value;
			}
		}

		/// <summary>
		/// Provide options for function returning Database metadata
		/// </summary>
		/// <value></value>
		/// <remarks></remarks>
		public ICNSPLSettings PLSettings
		{
			get
			{

				// The first read creates the settings object and then loads the whole options
				// file. The field is assigned before `LoadOptions` runs, so the
				// `LoadDefaults(PLSettings)` call inside it returns this same object instead of
				// recursing. `UserFolder` must therefore be set before the first read; while it is
				// empty, `FileName` is a backslash followed by the bare file name.
				if (m_iPLSettings == null){
					m_iPLSettings = new CNSPLSettings();
					LoadOptions();
				}

				return m_iPLSettings;
			}
			set
			{
				if (m_iPLSettings != value) {
					m_iPLSettings = value;
				}
			}
		}

		/// <summary>
		/// Stores the filter instance
		/// </summary>
		/// <value></value>
		/// <remarks></remarks>
		public SchemaCompareBase.FilterSchema Filter
		{
			get
			{
				// The filter is built from whatever `FilterObjectTypes` holds at this first read;
				// assigning `FilterObjectTypes` later does not rebuild it.
				if (m_Filter == null)
				{
					m_Filter = new SchemaCompareBase.FilterSchema(s_arFilterObjectTypes);
				}

				return m_Filter;
			}
			set
			{
				if (m_Filter != value)
				{
					m_Filter = value;
				}
			}
        }

		/// <summary>
		/// List of used files
		/// </summary>
		/// <value></value>
		/// <remarks></remarks>
		public ArrayList RecentFiles
		{
			get
			{
				if (m_RecentFiles == null)
				{
					m_RecentFiles = new ArrayList();
				}
				return m_RecentFiles;
			}
			set
			{
				m_RecentFiles = value;
			}
		}


		/// <summary>
		/// Name of service folder
		/// </summary>
		/// <value></value>
		/// <remarks></remarks>
		public string UserFolder
		{
			get
			{
				return m_UserFolder;
			}
			set
			{
				// Null or empty values are ignored and the old folder is kept; any other value is
				// stored and the directory is created if it does not exist.
				if (string.IsNullOrEmpty(value))
				{
					return;
				}
				else
				{
					m_UserFolder = value;
					if (!Directory.Exists(value))
					{
						Directory.CreateDirectory(value);
					}
				}
			}
		}

		/// <summary>
		/// Days User is allowed to play in trial mode
		/// </summary>
		/// <value></value>
		/// <remarks></remarks>
		public int TrialDays
		{
			get
			{
				return m_TrialDays;
			}
			set
			{
				m_TrialDays = value;
			}
		}

		/// <summary>
		/// When is Trial version expired
		/// </summary>
		/// <value></value>
		/// <remarks></remarks>
		public System.DateTime ExpirationDate
		{
			get
			{
				return m_ExpirationDate;
			}
			set
			{
				m_ExpirationDate = value;
			}
		}

		public LicType License
		{
			get
			{
				return m_License;
			}
			set
			{
				m_License = value;
			}
		}				
		
		/// <summary>
		/// Path to Options file
		/// </summary>
		/// <value></value>
		public string FileName
		{
			get
			{
				// Always combined with the current folder: with `UserFolder` "F" and the default
				// name this returns "F\SchemaOptions.xml", while the setter stores only the bare
				// name.
				return UserFolder + "\\" + m_FileName;
			}
			set
			{
				m_FileName = value;
			}
		}

		public string AppName
		{
			get
			{
				return m_AppName;
			}
			set
			{
				m_AppName = value;
			}
		}


		/// <summary>
		/// Holds Info about last two used connection.
		/// </summary>
		/// <value></value>
		/// <remarks></remarks>
		[System.Xml.Serialization.XmlArrayItem("ConnectParams", typeof(ConnectParams))]
		public ArrayList ConnectionList
		{
			get
			{
				if (m_ConnectionList == null)
				{
					// A new list is padded to two empty `ConnectParams` entries by
					// `CheckConectionList`; that call reads this property again, but the field is
					// already non-null, so it does not recurse.
					m_ConnectionList = new ArrayList();
                    CheckConectionList();
				}
				return m_ConnectionList;
			}
            set
            {                
                m_ConnectionList = value;
               
            }
		}		

        private List<ConnectParams> m_RegisteredConnectionList;
        public List<ConnectParams> RegisteredConnectionList
        {
            get
            {
                if (m_RegisteredConnectionList == null)
                {
                    // Created empty on first read; `UpdateRegisteredParameters` and `LoadOptions`
                    // fill it.
                    m_RegisteredConnectionList = new List<ConnectParams>();
                }
                return m_RegisteredConnectionList;
            }
            set
            {
                m_RegisteredConnectionList = value;
            }
        }

        /// <summary>
        /// Contains options file informaion
        /// </summary>
        /// <value></value>
        /// <remarks></remarks>
        public int Version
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

		/// <summary>
		/// Always null here; it is virtual so a derived options class can supply a switcher.
		/// </summary>
		public virtual DorleRia.Schema.Common.PlInterfaces.ICNSSwitcher Switcher
		{
			get
			{
				return null;
			}
		}

        public CNSUIOptions GeneralPageOptions
        {
            get
            {
                if (m_GeneralPageOptions == null)
                {
                    m_GeneralPageOptions = new CNSUIOptions();
                }
                return m_GeneralPageOptions;
            }
            set
            {
                if (m_GeneralPageOptions != value)
                {
                    m_GeneralPageOptions = value;
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Apply filter synchronously with viewers
        /// </summary>
        /// <remarks></remarks>
        public event EventHandler OnApplyFilter
        {
            // Handlers are attached to the filter's own event; this reads `Filter`, so it builds
            // the filter if it does not yet exist.
            add { this.Filter.OnApplyFilter += value; }
            remove { this.Filter.OnApplyFilter -= value; }
        }

        /// <summary>
        /// Static, so a handler added here hears notifications from every options instance.
        /// </summary>
        public static event OptionsEventHandler OptionsChanged;
        public static void RaiseOptionsChangedNotify(object sender, OptionsEventArgs args)
		{
            if (OptionsChanged != null)
            {
                OptionsChanged(sender, args);
            }
		}
		#endregion

#region " Protected Methods "


        /// <summary>
        /// Always null here; derived classes override it to supply icons.
        /// </summary>
        public virtual System.Collections.Generic.Dictionary<string, int> GetIconsList()
        {
            return null;
        }

		/// <summary>
		/// Maps a style name to a bar paint style plus a look-and-feel setting, and treats any name
		/// not listed as a skin name.
		/// </summary>
		public void ApplyStyle(string StyleNum)
		{
            // Turned off first so the global look-and-feel values set below take effect.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.UseDefaultLookAndFeel = false;
			switch (StyleNum) {
				case "Windows XP":
                    CheckPaintStyleName("WindowsXP");
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetWindowsXPStyle();
					break;
				case "Office XP":
					CheckPaintStyleName("Default");
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = false;
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = LookAndFeelStyle.UltraFlat;
					break;
				case "Office 2000":
					CheckPaintStyleName("Default");
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = false;
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = LookAndFeelStyle.Flat;
					break;
				case "Office 2003":
					CheckPaintStyleName("Default");
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = false;
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = LookAndFeelStyle.Office2003;
					break;
				case "Default":
                    // Sets the Windows XP bar paint style but leaves the look-and-feel style
                    // unchanged and the XP theme off.
                    CheckPaintStyleName("WindowsXP");
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = false;
					break;
				default:
					CheckPaintStyleName("Default");
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = false;
                    // For example `ApplyStyle("Blue")` switches to skin mode and asks for a skin
                    // named "Blue".
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = StyleNum;
					break;
			}

		}

        /// <summary>
        /// Records a server as the most recent entry: the name is upper-cased, except "LOCALHOST",
        /// which is stored as "localhost". Every earlier copy is removed, the name is appended at
        /// the end, and the list is trimmed from the front to `ServerListCount`.
        /// </summary>
        public void AddServerName(string server)
        {
            string servername = server.ToUpperInvariant();
            if (servername == "LOCALHOST")
                servername = servername.ToLower();

            // Trimming before the insert as well keeps the list within the cap even when it was
            // loaded or assigned with more entries.
            RefreshRecent();

            // Duplicates are removed one at a time until `IndexOf` finds none, so the name appears
            // only once, at the end.
            while (ServerLastItems.IndexOf(servername) >= 0)
            {
                int i = ServerLastItems.IndexOf(servername);
                ServerLastItems.RemoveAt(i);
            }
            ServerLastItems.Add(servername);
            
            // With a cap of 10 and 10 different names already stored, adding a new one makes 11,
            // and this call drops index 0, the oldest.
            RefreshRecent();

        }

        /// <summary>
        /// Stores a connection in the registered list, replacing an entry that `GetKeyParameters`
        /// finds equal; a null argument does nothing.
        /// </summary>
        public void UpdateRegisteredParameters(ConnectParams param)
        {
            if (param == null)
            {
                return;
            }
            ConnectParams keyParam = GetKeyParameters(param);

            if (keyParam != null)
            {
                // The old entry is removed and the new one appended, so an updated connection
                // moves to the end of the list.
                RegisteredConnectionList.Remove(keyParam);
            }

                RegisteredConnectionList.Add(param);

            // The display name is filled only when empty, after the add; the list holds this same
            // object, so the stored entry gets the name too.
            if (param.DisplayName == string.Empty || param.DisplayName == null)
            {
                if (param.ConnectByDBAlias)
                {
                    // Alias "SAMPLE" and login "u1" give "SAMPLE (u1)"; otherwise data source
                    // "SRV", database "DB1" and login "u1" give "SRV : DB1 (u1)".
                    param.DisplayName = param.DBAlias + " (" + param.Login + ")";
                }
                else
                {
                    param.DisplayName = param.DataSource + " : " + param.CurrentDB + " (" + param.Login + ")";
                }
            }
        }

        /// <summary>
        /// Returns the first registered entry with the same key, comparing case-insensitively
        /// through `ToUpperInvariant`. The key depends only on the given parameter's
        /// `ConnectByDBAlias`: alias plus login in alias mode, otherwise data source, database and
        /// login. Returns null when nothing matches.
        /// </summary>
        public virtual ConnectParams GetKeyParameters(ConnectParams param)
        {
            foreach (ConnectParams registeredParam in RegisteredConnectionList)
            {
                if ((param.ConnectByDBAlias && 
                    registeredParam.DBAlias.ToUpperInvariant() == param.DBAlias.ToUpperInvariant() && 
                    registeredParam.Login.ToUpperInvariant() == param.Login.ToUpperInvariant()) ||
                    (!param.ConnectByDBAlias && 
                    registeredParam.DataSource.ToUpperInvariant() == param.DataSource.ToUpperInvariant() &&
                    registeredParam.CurrentDB.ToUpperInvariant() == param.CurrentDB.ToUpperInvariant() &&
                    registeredParam.Login.ToUpperInvariant() == param.Login.ToUpperInvariant()))
                {
                    return registeredParam;
                }
            }
            return null;
        }

        /// <summary>
		/// Method persists any changes after Object was loaded by Load method
		/// </summary>
		/// <remarks></remarks>
		public void Save()
		{
			//something has changed on options. Save them if required
			if (ConnectionList.Count > 2)
			{
				// Removes the last element `Count - 2` times, leaving exactly two: with 5 entries
				// `i` runs 3, 2, 1, so three removals leave 2.
				for (int i = ConnectionList.Count - 2; i > 0; i += -1)
				{
					ConnectionList.RemoveAt(ConnectionList.Count - 1);
				}
			}

            // An empty folder is skipped here; otherwise the folder is created so the XML writer
            // can create the file inside it.
            if (!string.IsNullOrEmpty(this.UserFolder) && !System.IO.Directory.Exists(UserFolder))
            {
                System.IO.Directory.CreateDirectory(UserFolder);
            }
			SaveOptions();
		}

		/// <summary>
		/// For dump. Fingers crossed :)  
		/// </summary>
		/// <param name="fileName"></param>
		/// <remarks></remarks>
		public void SaveAs(string fileName)
		{
			// Writes the options to another file by pointing `FileName` and `UserFolder` at it for
			// the length of one `Save`, then restoring them in the finally block even if saving
			// fails.
			var fileInfo = new FileInfo(fileName);
			// `FileName` returns folder plus name, so the full current path is captured here.
			string tempFileName = FileName;
			string tempUserFolder = UserFolder;

			this.FileName = fileInfo.Name;
			this.UserFolder = fileInfo.DirectoryName;
			// The captured full path is wrapped so that only its bare name is restored to
			// `FileName`, matching what the setter expects.
			FileInfo tmp = new FileInfo(tempFileName);
			try {
				Save();
			} finally {
				//Return file back
				this.FileName = tmp.Name;
				// Restored through the setter, which recreates the directory if it is missing and
				// ignores an empty value.
				this.UserFolder = tempUserFolder;
			}

		}

        #endregion

		#region Recent files list
		/// <summary>
		/// Adds recent file to list
		/// </summary>
		/// <param name="recent"></param>
		/// <remarks></remarks>
		public void AddRecentFile(string recent)
		{
            // Trims to the configured cap, removes every copy of the file, appends it as the
            // newest entry at the end and trims again, so the oldest files fall off the front.
            this.RefreshRecentFileList();
			//Attempt to remove file if exists and then add it to the bottom of the list
            this.RemoveRecentFile(recent);
			RecentFiles.Add(recent);

		    this.RefreshRecentFileList();
		}

		/// <summary>
		/// Re-raises a help request from another object as this object's `HelpActivated`, with this
		/// object as the sender.
		/// </summary>
		protected void Instance_OnHelp(object sender, Help.HelpSystemEventArgs args)
		{
			if (HelpActivated != null)
			{
				HelpActivated(this, args);
			}
		}

		/// <summary>
		/// Changes the bar controller's paint style only when it differs, then resets that
		/// controller's style defaults and the global default look-and-feel; `BarManager` must not
		/// be null.
		/// </summary>
		private void CheckPaintStyleName(string StyleName)
		{
			if (BarManager.GetController().PaintStyleName != StyleName)
			{
				BarManager.GetController().PaintStyleName = StyleName;
				BarManager.GetController().ResetStyleDefaults();
				DevExpress.LookAndFeel.UserLookAndFeel.Default.SetDefaultStyle();
			}
		}

		/// <summary>
		/// Removes file from recent files list
		/// </summary>
		/// <param name="sFilename"></param>
		/// <remarks></remarks>
		private bool RemoveRecentFile(string sFilename)
		{
			int i;
			// Repeats until `IndexOf` returns -1, so every occurrence is removed, not only the
			// first.
			while ((i = RecentFiles.IndexOf(sFilename)) >= 0) {
				RecentFiles.RemoveAt(i);
			}
			return i >= 0;
		}
		#endregion

        /// <summary>
        /// Drops entries from the front, the oldest, until the count fits `ServerListCount`; with a
        /// cap of 3 and 5 entries, the first two are removed.
        /// </summary>
        private void RefreshRecent()
        {
            if (ServerListCount > 0)
            {
                while (ServerLastItems.Count > ServerListCount)
                {
                    ServerLastItems.RemoveAt(0);
                }
            }
		}

        /// <summary>
        /// Builds a folder under the user's local application data, with a fixed company folder and
        /// then `AppName`; the base class does not call it.
        /// </summary>
        protected virtual string FilePath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + System.IO.Path.DirectorySeparatorChar + "Quest Software" + System.IO.Path.DirectorySeparatorChar + this.AppName;
        }

        /// <summary>
        /// Same trimming as `RefreshRecent`, but the cap comes from `GeneralPageOptions`; zero or
        /// less keeps every file.
        /// </summary>
        private void RefreshRecentFileList()
        {
            if (this.GeneralPageOptions.RecentlyFileListCount > 0)
            {
                while (RecentFiles.Count > this.GeneralPageOptions.RecentlyFileListCount)
                {
                    RecentFiles.RemoveAt(0);
                }
            }
		}

        /// <summary>
        /// Appends empty `ConnectParams` until there are two, because `SaveOptions` writes elements
        /// 0 and 1 unconditionally.
        /// </summary>
        private void CheckConectionList()
        {
            while (ConnectionList.Count < 2)
            {
                ConnectParams ps = new ConnectParams();
                ConnectionList.Add(ps);
            }
        }

        /// <summary>
        /// Empty hook; `LoadOptions` calls it when the file is missing or cannot be parsed.
        /// </summary>
        public virtual void LoadDefaults(ICNSPLSettings plsettings)
        {

        }

        #region " XMLHelpers "

        /// <summary>
        /// Empty hook called with the root element during a Version 1 load, after the server list
        /// and before the filter.
        /// </summary>
        public virtual void LoadPLOptions(XmlElement xe)
        {

        }

        /// <summary>
        /// Empty hook called while writing, right after ServerListCount, so subclasses can add
        /// their own elements inside Options.
        /// </summary>
        public virtual void SavePLOptions(XmlTextWriter tw)
        {

        }

		/// <summary>
		/// Loads Options file and iexpands InnerXML to specific structures
		/// </summary>
		/// <returns></returns>
        private ICNSOptions LoadOptions()
        {
            // Reads the options file into this object and returns `this`. A missing file or
            // unparsable XML only triggers `LoadDefaults`. Inside Version 1 most elements are
            // required: a missing one makes `SelectSingleNode` return null, and the resulting
            // exception is caught by the outer handler. Values applied before that point stay set.
            if (File.Exists(FileName)) {
                var xmlD = new XmlDocument();
                // Without a resolver, the document does not fetch external DTDs or entities while
                // loading.
                xmlD.XmlResolver = null;

                try {
                    try {
                        xmlD.Load(FileName);
                    }
                    catch (System.Exception) {
                        // Here `m_iPLSettings` has already been created, so reading `PLSettings`
                        // does not start another load.
                        LoadDefaults(PLSettings);
                        return this;
                    }
                    if (xmlD.ChildNodes.Count != 0) {
                        XmlElement root = xmlD.DocumentElement;
                        // Throws when Version is missing or not a number, which sends control to
                        // the outer catch before anything else is changed.
                        Version = Convert.ToInt32(root.SelectSingleNode("Version").InnerText);

                        if (Version == 1) {
                            XmlNode operationNode = root.SelectSingleNode("ServerLastItems");
                            // Cleared first so the file replaces the in-memory list instead of
                            // adding to it.
                            ServerLastItems.Clear();

                            foreach (XmlNode item in operationNode.SelectNodes("ServerName"))
                            {
                                ServerLastItems.Add(item.InnerText);
                            }
                            // Read without trimming `ServerLastItems`; the next `AddServerName`
                            // applies the cap.
                            ServerListCount = Convert.ToInt32(root.SelectSingleNode("ServerListCount").InnerText);

                            //PL PAth
                            LoadPLOptions(root);

                            //Filter for object compare
                            XmlNode nodeFilter = root.SelectSingleNode("Filter");
                            XmlNode nl = nodeFilter.SelectSingleNode("DiffFilter");
                            operationNode = nl.SelectSingleNode("Equal");
                            // Equal, Modified, Added and Deleted must all exist under
                            // Filter/DiffFilter, and each must parse as a Boolean.
                            this.Filter.DiffFilter.Equal = Convert.ToBoolean(operationNode.InnerText);
                            operationNode = nl.SelectSingleNode("Modified");
                            this.Filter.DiffFilter.Modified = Convert.ToBoolean(operationNode.InnerText);
                            operationNode = nl.SelectSingleNode("Added");
                            this.Filter.DiffFilter.Added = Convert.ToBoolean(operationNode.InnerText);
                            operationNode = nl.SelectSingleNode("Deleted");
                            this.Filter.DiffFilter.Deleted = Convert.ToBoolean(operationNode.InnerText);


                            nl = nodeFilter.SelectSingleNode("ObjFilter");
                            // Types with no element in the file keep their current status, so new
                            // object types can be added without breaking old files.
                            foreach (SQLObject obj in s_arFilterObjectTypes) {
                                operationNode = nl.SelectSingleNode(obj.ToString());
                                if (operationNode != null) {
                                    this.Filter.ObjFilter.SetStatus(obj, Convert.ToBoolean(operationNode.InnerText));
                                }
                            }


                            //Applcation general settings
                            nodeFilter = root.SelectSingleNode("GeneralOptions");
                            // Every element read from GeneralOptions here is required; booleans
                            // must parse as "True" or "False" and RecentlyFileListCount as an
                            // integer.
                            GeneralPageOptions.ShowMessages = Convert.ToBoolean(nodeFilter.SelectSingleNode("ShowMessages").InnerText);
                            this.GeneralPageOptions.LookAndFeel = nodeFilter.SelectSingleNode("LookAndFeel").InnerText;
                            GeneralPageOptions.ObjectDetails = Convert.ToBoolean(nodeFilter.SelectSingleNode("ObjectDetails").InnerText);
                            GeneralPageOptions.ToolBarScreenTips = Convert.ToBoolean(nodeFilter.SelectSingleNode("ToolBarScreenTips").InnerText);
                            GeneralPageOptions.ShowStatusBar = Convert.ToBoolean(nodeFilter.SelectSingleNode("ShowStatusBar").InnerText);
                            GeneralPageOptions.ShowRecentlyUsed = Convert.ToBoolean(nodeFilter.SelectSingleNode("ShowRecentlyUsed").InnerText);
                            GeneralPageOptions.HideWizardWelcomePage = Convert.ToBoolean(nodeFilter.SelectSingleNode("HideWizardWelcomePage").InnerText);
                            GeneralPageOptions.RecentlyFileListCount = Convert.ToInt32(nodeFilter.SelectSingleNode("RecentlyFileListCount").InnerText);
                            GeneralPageOptions.AutoConnectOnStartup = Convert.ToBoolean(nodeFilter.SelectSingleNode("AutoConnectOnStartup").InnerText);
                            GeneralPageOptions.ShowScriptWizard = Convert.ToBoolean(nodeFilter.SelectSingleNode("ShowScriptWizard").InnerText);
                            GeneralPageOptions.Encoding = nodeFilter.SelectSingleNode("Encoding").InnerText;

                            // These migration settings are read only for publish or subscribe
                            // instances; each element is optional, and any parse error ends this
                            // block silently, keeping the values read so far.
                            if (InstanceType.ManageMode == Schema.Common.PlInterfaces.ManageModeInd.Publish || InstanceType.ManageMode == Schema.Common.PlInterfaces.ManageModeInd.Subscribe) {
                                try {
                                    //Publication settings
                                    var v = nodeFilter.SelectSingleNode("StopOnConflict"); 
                                    if (v != null)
                                    {
                                        // The stored integer is cast straight to the enum,
                                        // matching how `SaveOptions` writes it.
                                        GeneralPageOptions.MigrateExecutionOptions.ConflictResolution = (Schema.Common.PlInterfaces.MigrationExecutionOptions.ConflictResolutionInd)Convert.ToInt32(v.InnerText);
                                    }

                                    v = nodeFilter.SelectSingleNode("IgnoreEqualObjects");
                                    if (v != null)
                                    {
                                        GeneralPageOptions.MigrateExecutionOptions.IgnoreEqualObjects = Convert.ToBoolean(v.InnerText);
                                    }

                                    v = nodeFilter.SelectSingleNode("AddCompareDetailsToReport");
                                    if (v != null)
                                    {
                                        GeneralPageOptions.MigrateExecutionOptions.AddCompareDetailsToReport = Convert.ToBoolean(v.InnerText);
                                    }

                                    if (nodeFilter.SelectSingleNode("Db2TestPath") != null)
                                    {
                                        GeneralPageOptions.MigrateExecutionOptions.Db2TestPath = Convert.ToString(nodeFilter.SelectSingleNode("Db2TestPath").InnerText);
                                    }

                                    v = nodeFilter.SelectSingleNode("OpenScriptInToadEditor");
                                    if (v != null)
                                    {
                                        GeneralPageOptions.MigrateExecutionOptions.OpenScriptInEditor = Convert.ToBoolean(v.InnerText);
                                    }

                                    v = nodeFilter.SelectSingleNode("GenerateReport");
                                    if (v != null)
                                    {
                                        GeneralPageOptions.MigrateExecutionOptions.GenerateReport = Convert.ToBoolean(v.InnerText);
                                    }

                                    v = nodeFilter.SelectSingleNode("ReportPath");
                                    if (v != null)
                                    {
                                        GeneralPageOptions.MigrateExecutionOptions.ReportPath = v.InnerText;
                                    }

                                    v = nodeFilter.SelectSingleNode("ScriptPath");
                                    if (v != null)
                                    {
                                        GeneralPageOptions.MigrateExecutionOptions.ScriptPath = v.InnerText;
                                    }

                                    v = nodeFilter.SelectSingleNode("SaveScript");
                                    if (v != null)
                                    {
                                        GeneralPageOptions.MigrateExecutionOptions.SaveScript = Convert.ToBoolean(v.InnerText);
                                    }

                                    v = nodeFilter.SelectSingleNode("AutomaticallyReturnAtCompletion");
                                    if (v != null)
                                    {
                                        GeneralPageOptions.MigrateExecutionOptions.AutoShowFromBackground = Convert.ToBoolean(v.InnerText);
                                    }
                                }
                                catch (Exception) {
                                    //backward compatibility
                                }
                            }
                            //Recent files
                            nodeFilter = root.SelectSingleNode("RecentFiles");
                            // Cleared and refilled from RecentFile elements without applying the
                            // cap.
                            RecentFiles.Clear();
                            foreach (XmlNode node in nodeFilter.SelectNodes("RecentFile")) {
                                RecentFiles.Add(node.InnerText);
                            }


                            //Connection List
                            ConnectionList.Clear();

                            nodeFilter = root.SelectSingleNode("ConnectionList");
                            XmlNodeList conlist = nodeFilter.SelectNodes("ConnectParams");

                            // Exactly the first two ConnectParams are read. When fewer exist,
                            // `Item` returns null, `LoadConnParams` reports the failure and an
                            // empty `ConnectParams` is stored, so the list still holds two
                            // entries.
                            ConnectionList.Add(LoadConnParams(conlist.Item(0)));
                            ConnectionList.Add(LoadConnParams(conlist.Item(1)));

                            // Registered connections are read only when the application type is
                            // not SC, and only when the element exists; `SaveOptions` writes the
                            // element in every case.
                            if (this.InstanceType.ApplicationType != ApplicationInd.SC)
                            {
                                //Registered connection List
                                nodeFilter = root.SelectSingleNode("RegisteredConnections");
                                if (nodeFilter != null)
                                {
                                    conlist = nodeFilter.SelectNodes("ConnectParams");

                                    RegisteredConnectionList.Clear();
                                    foreach (var connParams in conlist)
                                    {
                                        RegisteredConnectionList.Add(LoadConnParams((System.Xml.XmlNode)connParams));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex) {
                    // Reported with type NONE, so the error is only logged; no exception reaches
                    // the caller, which still receives `this`.
                    this.DoRaiseException(null, ex, DorleRia.General.Sys.ExceptionTypes.NONE);
                }
			}
			else {
				//Set default options
				LoadDefaults(PLSettings);
			}
			return this;
		}

        /// <summary>
        /// For dump. Fingers crossed :)  
        /// </summary>
        /// <param name="fileName"></param>
        /// <remarks></remarks>
        public void LoadFrom(string fileName)
        {
            // Loads options from another file by pointing `FileName` and `UserFolder` at it for
            // one `LoadOptions` call, then restoring both in the finally block, as `SaveAs` does.
            var fileInfo = new FileInfo(fileName);
            string tempFileName = FileName;
            string tempUserFolder = UserFolder;

            this.FileName = fileInfo.Name;
            this.UserFolder = fileInfo.DirectoryName;
            FileInfo tmp = new FileInfo(tempFileName);

            try
            {
                LoadOptions();
            }
            finally
            {
                //Return file back
                this.FileName = tmp.Name;
                this.UserFolder = tempUserFolder;
            }
        }

        private void SaveOptions()
        {
            // Opening the writer creates or overwrites the file in UTF-8; if the folder does not
            // exist, the exception here is thrown before the try and reaches the caller.
            var tw = new XmlTextWriter(FileName, System.Text.Encoding.UTF8);

            try {
                tw.Formatting = Formatting.Indented;

                // Use indenting for readability. 
                tw.WriteStartDocument();

                tw.WriteStartElement("Options");

                // `LoadOptions` only reads the rest of the file when this value is 1.
                tw.WriteElementString("Version", Version.ToString());

                //ServerLastItems
                tw.WriteStartElement("ServerLastItems");
                foreach (string item in ServerLastItems) {
                    tw.WriteElementString("ServerName", item);
                }
                tw.WriteEndElement();

                //ServerListcount
                tw.WriteElementString("ServerListCount", ServerListCount.ToString());

                // Element order here differs from the read order in `LoadOptions`; this does not
                // matter because loading selects nodes by name.
                SavePLOptions(tw);

                //Filter for object compare
                tw.WriteStartElement("Filter");
                tw.WriteStartElement("DiffFilter");
                //diff filter
                tw.WriteElementString("Equal", this.Filter.DiffFilter.Equal.ToString());
                tw.WriteElementString("Modified", this.Filter.DiffFilter.Modified.ToString());
                tw.WriteElementString("Added", this.Filter.DiffFilter.Added.ToString());
                tw.WriteElementString("Deleted", this.Filter.DiffFilter.Deleted.ToString());
                tw.WriteEndElement();

                //object filter
                tw.WriteStartElement("ObjFilter");
                // One element per filter type, named by the type's `ToString()` value, which
                // `LoadOptions` uses to find it again.
                foreach (SQLObject obj in s_arFilterObjectTypes) {
                    tw.WriteElementString(obj.ToString(), this.Filter.ObjFilter.GetStatus(obj).ToString());
                }
                tw.WriteEndElement();

                tw.WriteEndElement();

                //Recent files
                tw.WriteStartElement("RecentFiles");
                foreach (string file in RecentFiles) {
                    tw.WriteElementString("RecentFile", file);
                }
                tw.WriteEndElement();


                //Connection List
                tw.WriteStartElement("ConnectionList");

                // Indexes 0 and 1 must exist; `Save` trims the list to two and a list created by
                // the getter is padded to two.
                SaveConnParams(tw, (ConnectParams)ConnectionList[0]);
                SaveConnParams(tw, (ConnectParams)ConnectionList[1]);

                tw.WriteEndElement();

                //Registered Connection List
                tw.WriteStartElement("RegisteredConnections");

                // Written for every application type, with an empty element when nothing is
                // registered.
                foreach (var conPm in RegisteredConnectionList)
                {
                    SaveConnParams(tw, conPm);
                }
                
                tw.WriteEndElement();


				//Applcation general settings
				tw.WriteStartElement("GeneralOptions");
				tw.WriteElementString("ShowMessages", GeneralPageOptions.ShowMessages.ToString());
                tw.WriteElementString("LookAndFeel", GeneralPageOptions.LookAndFeel);
				tw.WriteElementString("Encoding", GeneralPageOptions.Encoding);
                tw.WriteElementString("ObjectDetails", GeneralPageOptions.ObjectDetails.ToString());
				tw.WriteElementString("ToolBarScreenTips", GeneralPageOptions.ToolBarScreenTips.ToString());
				tw.WriteElementString("ShowStatusBar", GeneralPageOptions.ShowStatusBar.ToString());
				tw.WriteElementString("ShowRecentlyUsed", GeneralPageOptions.ShowRecentlyUsed.ToString());
				tw.WriteElementString("HideWizardWelcomePage", GeneralPageOptions.HideWizardWelcomePage.ToString());
				tw.WriteElementString("RecentlyFileListCount", GeneralPageOptions.RecentlyFileListCount.ToString());
				tw.WriteElementString("AutoConnectOnStartup", GeneralPageOptions.AutoConnectOnStartup.ToString());
				tw.WriteElementString("ShowScriptWizard", GeneralPageOptions.ShowScriptWizard.ToString());

				// Written under the same publish/subscribe condition that `LoadOptions` uses to
				// read these values back.
				if (InstanceType.ManageMode == Schema.Common.PlInterfaces.ManageModeInd.Publish || InstanceType.ManageMode == Schema.Common.PlInterfaces.ManageModeInd.Subscribe) {
					tw.WriteElementString("OpenScriptInToadEditor", GeneralPageOptions.MigrateExecutionOptions.OpenScriptInEditor.ToString());
					tw.WriteElementString("GenerateReport", GeneralPageOptions.MigrateExecutionOptions.GenerateReport.ToString());
					tw.WriteElementString("ReportPath", GeneralPageOptions.MigrateExecutionOptions.ReportPath);
					tw.WriteElementString("ScriptPath", GeneralPageOptions.MigrateExecutionOptions.ScriptPath);
					tw.WriteElementString("SaveScript", GeneralPageOptions.MigrateExecutionOptions.SaveScript.ToString());
					tw.WriteElementString("AutomaticallyReturnAtCompletion", GeneralPageOptions.MigrateExecutionOptions.AutoShowFromBackground.ToString());
					tw.WriteElementString("StopOnConflict", ((int)GeneralPageOptions.MigrateExecutionOptions.ConflictResolution).ToString());
					tw.WriteElementString("IgnoreEqualObjects", GeneralPageOptions.MigrateExecutionOptions.IgnoreEqualObjects.ToString());
					tw.WriteElementString("AddCompareDetailsToReport", GeneralPageOptions.MigrateExecutionOptions.AddCompareDetailsToReport.ToString());
					tw.WriteElementString("Db2TestPath", GeneralPageOptions.MigrateExecutionOptions.Db2TestPath);
				}

                tw.WriteEndElement();

                tw.WriteEndElement();



            } catch (System.Exception ex) {
                // A failure part-way through leaves a truncated file, since the writer is still
                // closed in the finally block.
                this.DoRaiseException(null, ex, DorleRia.General.Sys.ExceptionTypes.NONE);
            } finally {
                tw.Close();
            }
        }

		/// <summary>
		/// Element names must match `LoadConnParams`; ConnectByDBAlias is stored as IsFromAlias and
		/// CertFileName as Home.
		/// </summary>
		private static void SaveConnParams(System.Xml.XmlTextWriter xtw, ConnectParams cp)
		{
			xtw.WriteStartElement("ConnectParams");
			xtw.WriteElementString("DataSource", cp.DataSource);
			xtw.WriteElementString("Login", cp.Login);
			xtw.WriteElementString("CurrentDB", cp.CurrentDB);
			xtw.WriteElementString("Protocol", cp.Protocol);
			xtw.WriteElementString("Port", cp.Port.ToString());
			xtw.WriteElementString("Timeout", cp.Timeout.ToString());
			xtw.WriteElementString("Home", cp.CertFileName);
			xtw.WriteElementString("Security", cp.Security);
			xtw.WriteElementString("CryptedPassword", cp.CryptedPassword);
			xtw.WriteElementString("IsFake", cp.IsFake.ToString());
			xtw.WriteElementString("Path", cp.Path);
			xtw.WriteElementString("CurrentSchema", cp.CurrentSchema);
			xtw.WriteElementString("IsFromAlias", cp.ConnectByDBAlias.ToString());
			xtw.WriteElementString("DisplayName", cp.DisplayName);
			xtw.WriteElementString("DBAlias", cp.DBAlias);
			xtw.WriteElementString("DefaultSchemaAuth", cp.DefaultSchemaAuth);
			xtw.WriteElementString("ConnectionType", cp.ConnectionType.ToString());
			xtw.WriteEndElement();
		}

		/// <summary>
		/// Builds a `ConnectParams` from one ConnectParams element; missing children fall back to
		/// the defaults of the Get*Node helpers. Any exception, including a null node, is reported
		/// and the partly filled object is still returned.
		/// </summary>
		private ConnectParams LoadConnParams(System.Xml.XmlNode xmlNode)
		{
			var param = new ConnectParams();
			try {
				param.DataSource = GetStrNode(xmlNode.SelectSingleNode("DataSource"));
				param.Login = GetStrNode(xmlNode.SelectSingleNode("Login"));
				param.CurrentDB = GetStrNode(xmlNode.SelectSingleNode("CurrentDB"));
				param.Protocol = GetStrNode(xmlNode.SelectSingleNode("Protocol"));
				param.Port = GetStrNode(xmlNode.SelectSingleNode("Port"));
				// A missing Timeout element gives `int.MinValue`, not zero.
				param.Timeout = Convert.ToInt32(GetIntNode(xmlNode.SelectSingleNode("Timeout")));
				param.CertFileName = GetStrNode(xmlNode.SelectSingleNode("Home"));
				param.Security = (GetStrNode(xmlNode.SelectSingleNode("Security")));
				param.CryptedPassword = GetStrNode(xmlNode.SelectSingleNode("CryptedPassword"));
				param.IsFake = Convert.ToBoolean(GetBoolNode(xmlNode.SelectSingleNode("IsFake")));
				param.Path = (GetStrNode(xmlNode.SelectSingleNode("Path")));
				param.CurrentSchema = GetStrNode(xmlNode.SelectSingleNode("CurrentSchema"));
				param.ConnectByDBAlias = Convert.ToBoolean(GetBoolNode(xmlNode.SelectSingleNode("IsFromAlias")));
				param.DisplayName = GetStrNode(xmlNode.SelectSingleNode("DisplayName"));
				param.DBAlias = GetStrNode(xmlNode.SelectSingleNode("DBAlias"));
				param.DefaultSchemaAuth = GetStrNode(xmlNode.SelectSingleNode("DefaultSchemaAuth"));

				// A missing ConnectionType yields an empty string, which `Enum.Parse` rejects; the
				// catch then returns the object with every other field already set.
				param.ConnectionType = ((Schema.Common.PlInterfaces.ConnectionTypeInd)Enum.Parse(typeof(Schema.Common.PlInterfaces.ConnectionTypeInd), GetStrNode(xmlNode.SelectSingleNode("ConnectionType"))));
            }
            catch (Exception ex) {
                this.DoRaiseException(null, ex, DorleRia.General.Sys.ExceptionTypes.NONE);
			}
			return param;
		}

		/// <summary>
		/// Missing node gives false; present text must parse as a Boolean or the caller's catch
		/// handles the exception.
		/// </summary>
		private static bool GetBoolNode(System.Xml.XmlNode node)
		{
			if (node != null) {
				return Convert.ToBoolean(node.InnerText);
			} else {
				return false;
			}

		}
		/// <summary>
		/// Missing node gives `int.MinValue`, so callers can tell an absent value from a stored
		/// zero.
		/// </summary>
		private static int GetIntNode(System.Xml.XmlNode node)
		{
			if (node != null) {
				return Convert.ToInt32(node.InnerText);
			} else {
				return int.MinValue;
			}

		}
		/// <summary>
		/// Missing node gives an empty string rather than null.
		/// </summary>
		private static string GetStrNode(System.Xml.XmlNode node)
		{
			if (node != null) {
				return node.InnerText;
			} else {
				return string.Empty;
			}

		}
		#endregion

#region " CNS Exception handling system "

		/// <summary>
		/// Raised for KNOWN_ONLY and KNOWN_LOGGED when it has subscribers; without subscribers
		/// those errors go to `ErrorSystem.SendException`.
		/// </summary>
		public event CNSExceptionEventHandler ExceptionRaised;
		
		///<summary>
		///Raises exceptions
		///</summary>
		///<param name="sender">Object rasing an exception</param>
		///<param name="ex">Exception itself</param>
		public void DoRaiseException(object sender, System.Exception ex, DorleRia.General.Sys.ExceptionTypes etype, string text)
		{
			// A null exception is replaced by a reported `ApplicationException` naming the sender;
			// the switch below still runs with the null original.
			if (ex == null) {
				try {
					throw new System.ApplicationException("Unrecognized develorers exception in object:" + (sender == null ? string.Empty : sender.ToString()));
				} catch (System.Exception ex1) {
					DoRaiseException(null, ex1, DorleRia.General.Sys.ExceptionTypes.NONE);
				}
			}

			// NONE only logs; KNOWN_ONLY only raises or forwards; KNOWN_LOGGED does both. Any
			// other type is ignored.
			switch (etype) {
				case DorleRia.General.Sys.ExceptionTypes.NONE:
					if (ex != null && ControlLogger != null) {
						ControlLogger.Write(ex.Message, DorleRia.General.SysInterfaces.LogInfoLevel.Error);
						ControlLogger.Write(ex.StackTrace, DorleRia.General.SysInterfaces.LogInfoLevel.Error);
					}
					break;
				case DorleRia.General.Sys.ExceptionTypes.KNOWN_ONLY:
					if (ExceptionRaised != null && etype != DorleRia.General.Sys.ExceptionTypes.NOT_KNOWN) {
						var args = new CNSExceptionEventArgs();
						args.CNSException = ex;
						ExceptionRaised(sender, args);
					} else {
						DorleRia.General.Sys.ErrorSystem.SendException(ex);
					}
					break;
				case DorleRia.General.Sys.ExceptionTypes.KNOWN_LOGGED:
					if (ex != null && ControlLogger != null) {
						ControlLogger.Write(ex.Message, DorleRia.General.SysInterfaces.LogInfoLevel.Error);
						ControlLogger.Write(ex.StackTrace, DorleRia.General.SysInterfaces.LogInfoLevel.Error);
					}
					if (ExceptionRaised != null && etype != DorleRia.General.Sys.ExceptionTypes.NOT_KNOWN) {
						var args = new CNSExceptionEventArgs();
						args.CNSException = ex;
						ExceptionRaised(sender, args);
					} else {
						DorleRia.General.Sys.ErrorSystem.SendException(ex);
					}
					break;
			}
		}

		///<remarks></remarks>
		public void DoRaiseException(object sender, System.Exception ex, DorleRia.General.Sys.ExceptionTypes etype)
		{
			// Same as the four-argument form with empty text.
			DoRaiseException(sender, ex, etype, string.Empty);
		}
		///<remarks></remarks>
		public void DoRaiseException(object sender, System.Exception ex)
		{
			// Defaults to KNOWN_LOGGED, so the error is both logged and raised or forwarded.
			DoRaiseException(sender, ex, DorleRia.General.Sys.ExceptionTypes.KNOWN_LOGGED, string.Empty);
		}

#endregion

		/// <summary>
		/// Registry used by `Instance`, `Init` and `ForceInit`, keyed by `WhoUseIt`; it belongs to
		/// this object, not to the class.
		/// </summary>
		private System.Collections.Specialized.HybridDictionary m_Instances = new System.Collections.Specialized.HybridDictionary();
		/// <summary>
		/// Static text loaded once from the project's resources.
		/// </summary>
		public static readonly string Schema_UI_About = DorleRia.General.UI.Properties.Resources.Schema_UI_About;
        /// <summary>
        /// Static and null here; derived classes can fill it for their `GetIconsList` overrides.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<string, int> sIconsList = null;

    }
}
