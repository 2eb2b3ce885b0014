/*
 * Holds the editable copy of the application's option pages: general and migration options
 * mirrored from LinkParameters.Options.GeneralPageOptions, plus three nested groups (common, LUW,
 * z/OS) backed by an ICNSPLSettings option store. Load copies stored values into fields, the UI
 * edits the fields, and Save writes them back; ApplyDefaults refills the fields from freshly built
 * default objects. Each Changed property compares the edited fields with the stored values and
 * reports ChangeState flags, and the outer Changed merges in the nested groups' results.
 * LinkParameters must be assigned before Load, Save, ApplyDefaults or Changed, and Load must run
 * before any nested Changed, because Load supplies the store those getters read.
 */
using System;

using DorleRia.Schema.Common.PlInterfaces;
using System.ComponentModel;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.Sys;
using DorleRia.Schema.DB2.DBModel;


namespace DorleRia.General.UI
{
	/// <summary>
	/// Acts as the root ISettingSupport object: each Load, Save and ApplyDefaults call handles its
	/// own general fields, then forwards to the LUW, z/OS and common groups. The caller must set
	/// LinkParameters first, because every one of these members dereferences it.
	/// </summary>
	public class PropertySettings:ISettingSupport 
	{
		private bool bShowMessages;
		private bool bAutoConnectOnStartup;
		private bool bShowRecentlyUsed;
        private int nRecentlyFileListCount;
        private string sLookAndFeel;
		/// <summary>
		/// The three nested groups are created once with this object and never replaced, so the
		/// CommonPL, LUW and ZOS getters always return these same instances.
		/// </summary>
		private CommonPLSettings	oCommonPLSettings = new CommonPLSettings();
		private LUWSettings			oLUWSettings = new LUWSettings();
		private ZOSSettings			oZOSSettings = new ZOSSettings();
        /// <summary>
        /// This is the migration execution option stored under
        /// GeneralPageOptions.MigrateExecutionOptions. It is separate from
        /// CommonPLSettings.AutoResolveConflicts, which lives in the PL option store under
        /// AUTO_RESOLVE_CONFLICTS.
        /// </summary>
        private bool b_AutoResolveConflicts; 
        public bool AutoResolveConflicts
        {
            get
            {
                return b_AutoResolveConflicts;
            }
            set
            {
                b_AutoResolveConflicts = value;
            }
        }
		public bool AddCompareDetailsToReport { get; set; }
        public bool IgnoreEqualObjects { get; set; }

        /// <summary>
        /// These auto-properties travel with the migration execution options in Load, Save,
        /// ApplyDefaults and Changed, just like the backed fields above.
        /// </summary>
        public DorleRia.Schema.Common.PlInterfaces.MigrationExecutionOptions.ConflictResolutionInd ConflictResolution { get; set; }
        public string Db2TestPath { get; set; }

		/// <summary>
		/// Denotes if errors and successfull messages will be shown
		/// </summary>
		public bool ShowMessages
		{
			get{return bShowMessages;}
			set{bShowMessages = value;}
		}
		
		/// <summary>
		/// Denotes if compare will connect to the repository located in previous session
		/// </summary>
		public bool AutoConnectOnStartup
		{
			get{return bAutoConnectOnStartup;}
			set{bAutoConnectOnStartup = value;}
		}

		/// <summary>
		/// Denotes if recently used files are shown
		/// </summary>
		public bool ShowRecentlyUsed
		{
			get{return bShowRecentlyUsed;}
			set{bShowRecentlyUsed = value;}
		}

        /// <summary>
        /// Denotes the number of recently used files
        /// </summary>
        public int RecentlyFileListCount
        {
            get { return nRecentlyFileListCount; }
            set { nRecentlyFileListCount = value; }
        }

		/// <summary>
		/// Look and feel skin name
		/// </summary>
		public string LookAndFeel
		{
			get{return sLookAndFeel;}
			set{sLookAndFeel = value;}
		}
        /// <summary>
        /// Stays null until the LinkParameters setter runs. The setter also hands the value to the
        /// common group, which needs it to report load and save exceptions.
        /// </summary>
        private CNSParameters m_LinkParameters;

		public CommonPLSettings CommonPL	{get{return oCommonPLSettings;}}
		public LUWSettings LUW				{get{return oLUWSettings;}}
		public ZOSSettings ZOS				{get{return oZOSSettings;}}

		/// <summary>
		/// Copies each general and migration option from the stored GeneralPageOptions into the
		/// fields. It then attaches the given store to every nested group and lets each group read
		/// its own options from it.
		/// </summary>
		public void Load(ICNSPLSettings plsettings)
		{
			bShowMessages = LinkParameters.Options.GeneralPageOptions.ShowMessages; 
			bAutoConnectOnStartup = LinkParameters.Options.GeneralPageOptions.AutoConnectOnStartup; 
			bShowRecentlyUsed = LinkParameters.Options.GeneralPageOptions.ShowRecentlyUsed; 
            nRecentlyFileListCount = LinkParameters.Options.GeneralPageOptions.RecentlyFileListCount;
            sLookAndFeel = LinkParameters.Options.GeneralPageOptions.LookAndFeel;
            b_AutoResolveConflicts = LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.AutoResolveConflicts;
            ConflictResolution  = LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.ConflictResolution;
            AddCompareDetailsToReport = LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.AddCompareDetailsToReport;
            IgnoreEqualObjects = LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.IgnoreEqualObjects;
            Db2TestPath = LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.Db2TestPath;
		
			{
				// PLsettings must be assigned before the nested Changed getters are read, since
				// they compare against that reference rather than against the argument passed to
				// Load.
				oCommonPLSettings.PLsettings = plsettings;
				oLUWSettings.PLsettings = plsettings;
				oZOSSettings.PLsettings = plsettings;
				
				// The LUW and z/OS Load methods have no exception handling, so a failure there
				// propagates to the caller before the common group is loaded. The common group
				// catches its own exceptions and reports them as warnings.
				oLUWSettings.Load(plsettings);
				oZOSSettings.Load(plsettings);
				oCommonPLSettings.Load(plsettings);
			}
		}
	
		/// <summary>
		/// Writes the general fields back into GeneralPageOptions and persists them through
		/// Options.Save(). After that, each nested group writes its options into the given store
		/// with SetOption, and this method does not persist that store itself.
		/// </summary>
		public void Save(ICNSPLSettings plsettings)
		{

			LinkParameters.Options.GeneralPageOptions.ShowMessages = bShowMessages; 
			LinkParameters.Options.GeneralPageOptions.AutoConnectOnStartup = bAutoConnectOnStartup; 
			LinkParameters.Options.GeneralPageOptions.ShowRecentlyUsed = bShowRecentlyUsed; 
			LinkParameters.Options.GeneralPageOptions.RecentlyFileListCount = nRecentlyFileListCount; 
			LinkParameters.Options.GeneralPageOptions.LookAndFeel = sLookAndFeel;
            LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.AutoResolveConflicts = b_AutoResolveConflicts;
            LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.ConflictResolution = ConflictResolution;
            LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.AddCompareDetailsToReport = AddCompareDetailsToReport;
            LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.IgnoreEqualObjects = IgnoreEqualObjects;
            LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.Db2TestPath = Db2TestPath;

			// The general options are persisted here, before any nested group runs, so an
			// exception thrown by the LUW or z/OS Save does not undo them.
			LinkParameters.Options.Save();

			// The z/OS group and the common group both write USE_DATA_PRESERVATION. Because the
			// common group saves last, its UseDataPreservation value is the one left in the store.
			oLUWSettings.Save(plsettings);
			oZOSSettings.Save(plsettings);
			oCommonPLSettings.Save(plsettings);
		}

		/// <summary>
		/// Resets the fields to defaults without touching persisted state. General options come
		/// from a new CNSUIOptions, and PL options come from a temporary store that
		/// Options.LoadDefaults fills. Nothing is saved until Save is called.
		/// </summary>
		public void ApplyDefaults(ICNSPLSettings plsettings)
		{
			// A fresh CNSUIOptions instance is used only as a source of default values for the
			// general and migration fields.
			CNSUIOptions defaults  = new CNSUIOptions();
			
			bShowMessages = defaults.ShowMessages; 
			bAutoConnectOnStartup = defaults.AutoConnectOnStartup; 
			bShowRecentlyUsed = defaults.ShowRecentlyUsed; 
		    nRecentlyFileListCount = defaults.RecentlyFileListCount;
		    sLookAndFeel = defaults.LookAndFeel;
            b_AutoResolveConflicts = defaults.MigrateExecutionOptions.AutoResolveConflicts;
            ConflictResolution = defaults.MigrateExecutionOptions.ConflictResolution;
            AddCompareDetailsToReport = defaults.MigrateExecutionOptions.AddCompareDetailsToReport;
            IgnoreEqualObjects = defaults.MigrateExecutionOptions.IgnoreEqualObjects;
            Db2TestPath = defaults.MigrateExecutionOptions.Db2TestPath;

		    // A throwaway store is used so the defaults never overwrite the store that the nested
		    // groups hold in PLsettings.
		    ICNSPLSettings tmpPlSettings = new CNSPLSettings();
            LinkParameters.Options.LoadDefaults(tmpPlSettings);
			// The nested groups keep their existing PLsettings reference. After this call their
			// Changed getters therefore compare the default values against the previously loaded
			// store, so any default that differs from a stored value shows up as changed.
			oLUWSettings.ApplyDefaults(tmpPlSettings);
			oZOSSettings.ApplyDefaults(tmpPlSettings);
			oCommonPLSettings.ApplyDefaults(tmpPlSettings);
		}

		#region ChangeState Members
		/// <summary>
		/// Browsable(false) keeps this state property out of a PropertyGrid that displays the
		/// option objects.
		/// </summary>
		[Browsable(false)]
		public ChangeState Changed
		{
			get
			{
				{
					// Compares each general and migration field with its stored counterpart;
					// strings compare by value. For example, if ShowMessages is stored as true and
					// the user clears it, the first branch returns Changed OR-ed with whatever the
					// three nested groups report.
					if(bShowMessages != LinkParameters.Options.GeneralPageOptions.ShowMessages || 
						bAutoConnectOnStartup != LinkParameters.Options.GeneralPageOptions.AutoConnectOnStartup || 
						bShowRecentlyUsed != LinkParameters.Options.GeneralPageOptions.ShowRecentlyUsed ||						
						sLookAndFeel != LinkParameters.Options.GeneralPageOptions.LookAndFeel ||
                        b_AutoResolveConflicts != LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.AutoResolveConflicts ||
                        AddCompareDetailsToReport != LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.AddCompareDetailsToReport ||
                        IgnoreEqualObjects != LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.IgnoreEqualObjects ||
                        ConflictResolution != LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.ConflictResolution ||
                        Db2TestPath != LinkParameters.Options.GeneralPageOptions.MigrateExecutionOptions.Db2TestPath ||

                        nRecentlyFileListCount != LinkParameters.Options.GeneralPageOptions.RecentlyFileListCount)
						return ChangeState.Changed | oLUWSettings.Changed | oZOSSettings.Changed | oCommonPLSettings.Changed;
					// Even when no general option differs, the nested groups' flags are still
					// merged in. A change made only to a LUW option therefore still comes back as
					// ChangedDB.
					return ChangeState.NotChanged | oLUWSettings.Changed | oZOSSettings.Changed | oCommonPLSettings.Changed;
				}
			}
		}
		#endregion

		/// <summary>
		/// Only the common group receives the parameters, because it is the only nested group that
		/// uses them, for exception reporting in its Load and Save.
		/// </summary>
		public CNSParameters LinkParameters
		{
			get
			{
				return m_LinkParameters;
			}
			set
			{
				m_LinkParameters = value;
				oCommonPLSettings.LinkParameters = value;
			}
		}

		/// <summary>
		/// Holds the PL comparison and script-generation options shared by both platforms, read
		/// from and written to an ICNSPLSettings store by option index. Its Changed getter
		/// separates options that only set Changed from those that also add ChangedDB.
		/// </summary>
		public class CommonPLSettings:ISettingSupport
		{
			private bool bIgnoreForeignKeys;
			private bool bIncludeRestrictOnDropColumn;
			private bool bIgnoreStringUnits;
			private bool bIgnoreCompress;
			private bool bAutoResolveConflicts;
			private bool bIgnorePermissions;
			private bool bIgnoreConstraintNames;
			private bool bIgnoreColumnOrder;
			private bool bIgnoreWhiteSpaces;
			private bool bIgnoreRemarks;
			private bool bIgnoreTablespace;
			private bool bIgnoreDataCapture;
			private bool bIgnoreDataOptimization;
			private bool bIgnoreTableDropRule;
			private string sStatementDelimiter;
			private bool bDontLogTableOnRecreation;
			private bool bCompareCurrentPath;
			private bool bIgnoreWarningMessages;
			private bool bIncludeTablespace;
			private bool bIgnoreRoutineExternalName;
			private bool bIncludeRoutineExternalName;
			private bool bIncludeNotExistingTableSpacesInSync;
			private bool bUseDataPreservation;
			private bool bShowDBObjects;
			private bool bDropExisting;
			/// <summary>
			/// Assigned by PropertySettings.Load and read only by Changed. Load and Save use their
			/// plsettings argument instead.
			/// </summary>
			private ICNSPLSettings m_plsettings;
		    /// <summary>
		    /// Null until PropertySettings assigns its own LinkParameters. Without it, the
		    /// exception handlers in Load and Save would themselves fail with a null reference.
		    /// </summary>
		    private CNSParameters m_LinkParameters;
            private bool bAlwaysGenerateDmlComands;
			private bool bIgnoreRowMovements;
			private bool bIgnoreTableEncoding;
            private bool bIgnoreRangePartition;

            public ICNSPLSettings PLsettings
			{
				get{return m_plsettings;}
				set{m_plsettings = value;}
			}

			public bool ShowDBObjects
			{
				get{return bShowDBObjects;}
				set{bShowDBObjects = value;}
			}
			public bool IgnoreTableEncoding
			{
				get{return bIgnoreTableEncoding;}
				set{bIgnoreTableEncoding = value;}
			}

			public bool AutoResolveConflicts
			{
				get{return bAutoResolveConflicts;}
				set{bAutoResolveConflicts = value;}
			}


			public bool IgnoreForeignKeys
			{
				get{return bIgnoreForeignKeys;}
				set{bIgnoreForeignKeys = value;}
			}

			public bool IncludeRestrictOnDropColumn
			{
				get{return bIncludeRestrictOnDropColumn;}
				set{bIncludeRestrictOnDropColumn = value;}
			}

			public bool IgnoreStringUnits
			{
				get{return bIgnoreStringUnits;}
				set{bIgnoreStringUnits = value;}
			}

			public bool IgnoreCompress
			{
				get{return bIgnoreCompress;}
				set{bIgnoreCompress = value;}
			}

			public bool IgnorePermissions
			{
				get{return bIgnorePermissions;}
				set{bIgnorePermissions = value;}
			}

			public bool IgnoreConstraintNames
			{
				get{return bIgnoreConstraintNames;}
				set{bIgnoreConstraintNames = value;}
			}

			public bool IgnoreColumnOrder
			{
				get{return bIgnoreColumnOrder;}
				set{bIgnoreColumnOrder = value;}
			}

			public bool IgnoreWhiteSpaces
			{
				get{return bIgnoreWhiteSpaces;}
				set{bIgnoreWhiteSpaces = value;}
			}

			public bool IgnoreRoutineExternalName
			{
				get{return bIgnoreRoutineExternalName;}
				set{bIgnoreRoutineExternalName = value;}
			}
			
			public bool IncludeRoutineExternalName
			{
				get{return bIncludeRoutineExternalName;}
				set{bIncludeRoutineExternalName = value;}
			}
			
			/// <summary>
			/// The initial value of true lasts only until the first Load, which overwrites it from
			/// INCLUDE_SPECREGS.
			/// </summary>
			private bool bIncludeSpecialRegisters =true;

			public bool IncludeSpecialRegisters
			{
				get{return bIncludeSpecialRegisters;}
				set{bIncludeSpecialRegisters = value;}
			}
			
			
			public bool IncludeNotExistingTableSpacesInSync
			{
				get{return bIncludeNotExistingTableSpacesInSync;}
				set{bIncludeNotExistingTableSpacesInSync = value;}
			}

			public bool IgnoreRemarks
			{
				get{return bIgnoreRemarks;}
				set{bIgnoreRemarks = value;}
			}

			public bool IgnoreTablespace
			{
				get{return bIgnoreTablespace;}
				set{bIgnoreTablespace = value;}
			}
		
			public bool IgnoreDataCapture
			{
				get{return bIgnoreDataCapture;}
				set{bIgnoreDataCapture = value;}
			}
			
			public bool IgnoreDataOptimization
			{
				get{return bIgnoreDataOptimization;}
				set{bIgnoreDataOptimization = value;}
			}
			
			public bool IgnoreTableDropRule
			{
				get{return bIgnoreTableDropRule;}
				set{bIgnoreTableDropRule = value;}
			}

			public bool UseDataPreservation
			{
				get{return bUseDataPreservation;}
				set{bUseDataPreservation = value;}
			}
			
            public bool AlwaysGenerateDmlComands
			{
                get { return bAlwaysGenerateDmlComands; }
                set { bAlwaysGenerateDmlComands = value; }
			}

			public string StatementDelimiter
			{
				get{return sStatementDelimiter;}
				set{sStatementDelimiter = value;}
			}

			public bool DontLogTableOnRecreation
			{
				get{return bDontLogTableOnRecreation;}
				set{bDontLogTableOnRecreation = value;}
			}

			public bool CompareCurrentPath
			{
				get{return bCompareCurrentPath;}
				set{bCompareCurrentPath = value;}
			}

			public bool IgnoreWarningMessages
			{
				get{return bIgnoreWarningMessages;}
				set{bIgnoreWarningMessages = value;}
			}

			public bool IncludeTablespace
			{
				get{return bIncludeTablespace;}
				set{bIncludeTablespace = value;}
			}

			public bool IgnoreRowMovements
			{
				get{return bIgnoreRowMovements;}
				set{bIgnoreRowMovements = value;}
			}

			public bool DropExisting
			{
				get{return bDropExisting;}
				set{bDropExisting = value;}
			}

			public bool IgnoreRangePartition
			{
				get{return bIgnoreRangePartition;}
				set{bIgnoreRangePartition = value;}
			}

			#region ISettingSupport Members

			/// <summary>
			/// Reads every option by index into its field inside a single try block. If one read
			/// throws, the fields assigned before it keep their new values, the later fields keep
			/// their old values, and the exception is reported as a warning instead of being
			/// rethrown.
			/// </summary>
			public void Load(ICNSPLSettings plsettings)
			{
				try
				{
				bShowDBObjects = plsettings.GetBoolean(PlOptionIdx.SHOW_DB_OBJECTS)	;							

				bIgnoreForeignKeys = plsettings.GetBoolean(PlOptionIdx.IGNORE_FOREIGN_KEYS);
				bIncludeRestrictOnDropColumn = plsettings.GetBoolean(PlOptionIdx.INCLUDE_RESTRICT_ON_DROP_COLUMN);
				bIgnoreStringUnits = plsettings.GetBoolean(PlOptionIdx.IGNORE_STRING_UNITS);
				bIgnoreCompress = plsettings.GetBoolean(PlOptionIdx.IGNORE_COMPRESS);
				bIgnorePermissions = plsettings.GetBoolean(PlOptionIdx.IGNORE_PERMISSIONS);
				bIgnoreConstraintNames = plsettings.GetBoolean(PlOptionIdx.IGNORE_CONSTRAINT_NAMES);
				bIgnoreColumnOrder = plsettings.GetBoolean(PlOptionIdx.IGNORE_COLUMN_ORDER);
				bCompareCurrentPath = plsettings.GetBoolean(PlOptionIdx.COMPARE_CURRENT_PATH);
				bIgnoreWhiteSpaces = plsettings.GetBoolean( PlOptionIdx.IGNORE_WHITE_SPACES);
                bIgnoreTableEncoding = plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_ENCODING);
				bIgnoreRemarks = plsettings.GetBoolean(PlOptionIdx.IGNORE_REMARKS);
				bIgnoreTablespace = plsettings.GetBoolean( PlOptionIdx.IGNORE_TABLESPACE);
				bIgnoreDataCapture = plsettings.GetBoolean(PlOptionIdx.IGNORE_DATACAPTURE);
				bIgnoreDataOptimization = plsettings.GetBoolean(PlOptionIdx.IGNORE_DATAOPTIMIZATION);
				bIgnoreTableDropRule = plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_DROP_RULE);
				// The delimiter is read as a plain object so that a missing value can be handled.
				// A null result becomes ";", while any other object is used through ToString().
				object tmpobj = plsettings.GetOption(PlOptionIdx.STATEMENT_DELIMITER);
				sStatementDelimiter =(tmpobj==null)?";":tmpobj.ToString();
				bDontLogTableOnRecreation = plsettings.GetBoolean(PlOptionIdx.DONT_LOG_TABLE_RECREATE);
				bIgnoreWarningMessages =plsettings.GetBoolean(PlOptionIdx.IGNORE_WARNING_MESSAGES);
				bIncludeTablespace = plsettings.GetBoolean(PlOptionIdx.INCLUDE_TABLESPACE);
				bUseDataPreservation = plsettings.GetBoolean(PlOptionIdx.USE_DATA_PRESERVATION);
				bAlwaysGenerateDmlComands = plsettings.GetBoolean(PlOptionIdx.ALWAYS_GENERATE_DML_COMMENTS);
				bIgnoreRoutineExternalName = plsettings.GetBoolean(PlOptionIdx.IGNORE_ROUTINE_EXTERNAL_NAME);
				bIncludeRoutineExternalName = plsettings.GetBoolean(PlOptionIdx.INCLUDE_ROUTINE_EXTERNAL_NAME);
				bIncludeSpecialRegisters = plsettings.GetBoolean(PlOptionIdx.INCLUDE_SPECREGS);
				bIncludeNotExistingTableSpacesInSync = plsettings.GetBoolean(PlOptionIdx.INCLUDE_NOT_EXISTING_TABLESPACES);
				bDropExisting = plsettings.GetBoolean(PlOptionIdx.DROP_EXISTING);

				bAutoResolveConflicts = plsettings.GetBoolean(PlOptionIdx.AUTO_RESOLVE_CONFLICTS);

				bIgnoreRowMovements = plsettings.GetBoolean(PlOptionIdx.IGNORE_ROW_MOVEMENTS);
                bIgnoreRangePartition = plsettings.GetBoolean(PlOptionIdx.IGNORE_RANGE_PARTITION);
				}
				catch(Exception e)
				{
					// Reporting as ExceptionTypes.Warning lets PropertySettings.Load go on. By
					// this point the LUW and z/OS groups have already loaded.
					LinkParameters.Options.DoRaiseException(this,e,ExceptionTypes.Warning);
				}
			}

			/// <summary>
			/// Writes every field back under its option index inside one try block. A failing
			/// SetOption stops the remaining writes, and the options already written stay in the
			/// store.
			/// </summary>
			public void Save(ICNSPLSettings plsettings)
			{
				try
				{
				plsettings.SetOption(PlOptionIdx.SHOW_DB_OBJECTS, bShowDBObjects);

				plsettings.SetOption(PlOptionIdx.AUTO_RESOLVE_CONFLICTS, bAutoResolveConflicts);

				plsettings.SetOption(PlOptionIdx.IGNORE_FOREIGN_KEYS, bIgnoreForeignKeys);
				plsettings.SetOption(PlOptionIdx.INCLUDE_RESTRICT_ON_DROP_COLUMN, bIncludeRestrictOnDropColumn);
				plsettings.SetOption(PlOptionIdx.IGNORE_STRING_UNITS, bIgnoreStringUnits);
				plsettings.SetOption(PlOptionIdx.IGNORE_COMPRESS, bIgnoreCompress);
				plsettings.SetOption(PlOptionIdx.IGNORE_PERMISSIONS, bIgnorePermissions);
				plsettings.SetOption(PlOptionIdx.IGNORE_CONSTRAINT_NAMES, bIgnoreConstraintNames);
				plsettings.SetOption(PlOptionIdx.IGNORE_COLUMN_ORDER, bIgnoreColumnOrder);
				plsettings.SetOption(PlOptionIdx.COMPARE_CURRENT_PATH, bCompareCurrentPath);
				plsettings.SetOption( PlOptionIdx.IGNORE_WHITE_SPACES, bIgnoreWhiteSpaces);
                plsettings.SetOption(PlOptionIdx.IGNORE_TABLE_ENCODING, bIgnoreTableEncoding);
				plsettings.SetOption(PlOptionIdx.IGNORE_REMARKS, bIgnoreRemarks);
				plsettings.SetOption( PlOptionIdx.IGNORE_TABLESPACE, bIgnoreTablespace);
				plsettings.SetOption(PlOptionIdx.IGNORE_DATACAPTURE, bIgnoreDataCapture);
				plsettings.SetOption(PlOptionIdx.IGNORE_DATAOPTIMIZATION, bIgnoreDataOptimization);
				plsettings.SetOption(PlOptionIdx.IGNORE_TABLE_DROP_RULE, bIgnoreTableDropRule);
				plsettings.SetOption(PlOptionIdx.STATEMENT_DELIMITER, sStatementDelimiter);
				plsettings.SetOption(PlOptionIdx.DONT_LOG_TABLE_RECREATE, bDontLogTableOnRecreation);
				plsettings.SetOption(PlOptionIdx.IGNORE_WARNING_MESSAGES, bIgnoreWarningMessages);
				plsettings.SetOption(PlOptionIdx.INCLUDE_TABLESPACE, bIncludeTablespace);
				plsettings.SetOption(PlOptionIdx.USE_DATA_PRESERVATION, bUseDataPreservation);
				plsettings.SetOption(PlOptionIdx.ALWAYS_GENERATE_DML_COMMENTS, bAlwaysGenerateDmlComands);
				plsettings.SetOption(PlOptionIdx.IGNORE_ROUTINE_EXTERNAL_NAME, bIgnoreRoutineExternalName);
				plsettings.SetOption(PlOptionIdx.INCLUDE_ROUTINE_EXTERNAL_NAME, bIncludeRoutineExternalName);
				plsettings.SetOption(PlOptionIdx.INCLUDE_SPECREGS, true);
				plsettings.SetOption(PlOptionIdx.INCLUDE_NOT_EXISTING_TABLESPACES, bIncludeNotExistingTableSpacesInSync);
				plsettings.SetOption(PlOptionIdx.DROP_EXISTING, bDropExisting);

				plsettings.SetOption(PlOptionIdx.IGNORE_ROW_MOVEMENTS, bIgnoreRowMovements);
                plsettings.SetOption(PlOptionIdx.IGNORE_RANGE_PARTITION, bIgnoreRangePartition);
				}
				catch(Exception e)
				{
					// Save failures are reported as ExceptionTypes.Error, unlike the Warning used
					// in Load.
					LinkParameters.Options.DoRaiseException(this,e,ExceptionTypes.Error);
				}
			}

			/// <summary>
			/// Defaults are applied simply by loading from a store that already holds default
			/// values, such as the temporary store built by PropertySettings.ApplyDefaults.
			/// </summary>
			public void ApplyDefaults(ICNSPLSettings plsettings)
			{
				Load(plsettings);
			}

			#endregion

			#region ChangeState Members
			/// <summary>
			/// Reads m_plsettings directly, so it throws if Load has not run yet to assign a store.
			/// </summary>
			[Browsable(false)]
			public ChangeState Changed
			{
				get
				{
					ChangeState res = ChangeState.NotChanged;
					
					// This first group of options marks the state as Changed only, without
					// ChangedDB.
					if(bDontLogTableOnRecreation != m_plsettings.GetBoolean(PlOptionIdx.DONT_LOG_TABLE_RECREATE) ||
						bIgnoreWarningMessages != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_WARNING_MESSAGES) ||
						bUseDataPreservation != m_plsettings.GetBoolean(PlOptionIdx.USE_DATA_PRESERVATION) ||
						sStatementDelimiter != Convert.ToString(m_plsettings.GetOption(PlOptionIdx.STATEMENT_DELIMITER)) ||
						bIncludeTablespace != m_plsettings.GetBoolean(PlOptionIdx.INCLUDE_TABLESPACE)
						)
						res = ChangeState.Changed;

					// A difference in any of these options adds ChangedDB, and the flag is OR-ed
					// with whatever the first group produced.
					if(bIgnoreForeignKeys != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_FOREIGN_KEYS) ||
						bIncludeRestrictOnDropColumn != m_plsettings.GetBoolean(PlOptionIdx.INCLUDE_RESTRICT_ON_DROP_COLUMN) ||
						bIgnoreStringUnits != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_STRING_UNITS) ||
						bIgnoreCompress != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_COMPRESS) ||
						bIgnorePermissions != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_PERMISSIONS) ||
						bIgnoreConstraintNames != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_CONSTRAINT_NAMES) ||
						bIgnoreColumnOrder != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_COLUMN_ORDER) ||
						bIgnoreWhiteSpaces != m_plsettings.GetBoolean( PlOptionIdx.IGNORE_WHITE_SPACES) ||
						bIgnoreRemarks != m_plsettings.GetBoolean( PlOptionIdx.IGNORE_REMARKS) ||
                        bIgnoreTableEncoding != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_ENCODING) ||
						bIgnoreTablespace != m_plsettings.GetBoolean( PlOptionIdx.IGNORE_TABLESPACE) ||
						bIgnoreDataCapture != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_DATACAPTURE) ||
						bIgnoreDataOptimization != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_DATAOPTIMIZATION) ||
						bIgnoreTableDropRule != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_DROP_RULE) ||
						bAutoResolveConflicts != m_plsettings.GetBoolean(PlOptionIdx.AUTO_RESOLVE_CONFLICTS) ||
						bCompareCurrentPath != m_plsettings.GetBoolean(PlOptionIdx.COMPARE_CURRENT_PATH) ||
						bAlwaysGenerateDmlComands != m_plsettings.GetBoolean(PlOptionIdx.ALWAYS_GENERATE_DML_COMMENTS)||
						bIgnoreRowMovements != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_ROW_MOVEMENTS)||
                        bIgnoreRangePartition != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_RANGE_PARTITION))
						res |= ChangeState.ChangedDB;
					// For example, if the delimiter was edited and IgnoreRemarks toggled, the
					// result is Changed | ChangedDB. If only IgnoreForeignKeys differs, the result
					// is NotChanged | ChangedDB.
					return res;
				}
			}
			#endregion

			public CNSParameters LinkParameters
			{
				get
				{
					return m_LinkParameters;
				}
				set
				{
					m_LinkParameters = value;
				}
			}
		}

		/// <summary>
		/// Holds the LUW-specific comparison options, stored as booleans by option index in the
		/// same store as the other groups. Every difference is reported as a database-affecting
		/// change.
		/// </summary>
		public class LUWSettings:ISettingSupport
		{
			private bool bIgnoreLockSize;
			private bool bIgnoreLogging;
			private bool bCompareNumContainers;
			private bool bIgnoreCollectIndexStats;
			private bool bIgnoreTableOrganization;

			/// <summary>
			/// Set by PropertySettings.Load and read only by Changed.
			/// </summary>
			private ICNSPLSettings m_plsettings;

			public ICNSPLSettings PLsettings
			{
				get{return m_plsettings;}
				set{m_plsettings = value;}
			}

			public bool IgnoreLockSize
			{
				get{return bIgnoreLockSize;}
				set{bIgnoreLockSize = value;}
			}
			
			public bool IgnoreLogging
			{
				get{return bIgnoreLogging;}
				set{bIgnoreLogging = value;}
			}

			public bool CompareNumContainers
			{
				get{return bCompareNumContainers;}
				set{bCompareNumContainers = value;}
			}

			public bool IgnoreCollectIndexStats
			{
				get{return bIgnoreCollectIndexStats;}
				set{bIgnoreCollectIndexStats = value;}
			}


			public bool IgnoreTableOrganization
			{
				get{return bIgnoreTableOrganization;}
				set{bIgnoreTableOrganization = value;}
			}

			#region ISettingSupport Members

			/// <summary>
			/// Unlike the common group, this method catches nothing, so a failing read surfaces
			/// directly to PropertySettings.Load.
			/// </summary>
			public void Load(ICNSPLSettings plsettings)
			{
				bIgnoreLockSize = plsettings.GetBoolean(PlOptionIdx.IGNORE_LOCKSIZE);
				bIgnoreLogging = plsettings.GetBoolean(PlOptionIdx.IGNORE_LOGGING);
				bCompareNumContainers = plsettings.GetBoolean(PlOptionIdx.COMPARE_NUM_CONTAINERS);
				bIgnoreCollectIndexStats = plsettings.GetBoolean(PlOptionIdx.IGNORE_COLLECT_INDEX_STATS);
				bIgnoreTableOrganization = plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_ORGANIZATION);
			}

			public void Save(ICNSPLSettings plsettings)
			{
				plsettings.SetOption(PlOptionIdx.IGNORE_LOCKSIZE, bIgnoreLockSize);
				plsettings.SetOption(PlOptionIdx.IGNORE_LOGGING, bIgnoreLogging);
				plsettings.SetOption(PlOptionIdx.COMPARE_NUM_CONTAINERS, bCompareNumContainers);
				plsettings.SetOption(PlOptionIdx.IGNORE_COLLECT_INDEX_STATS, bIgnoreCollectIndexStats);
				plsettings.SetOption(PlOptionIdx.IGNORE_TABLE_ORGANIZATION, bIgnoreTableOrganization);
			}

			/// <summary>
			/// Like the other groups, it applies defaults by reloading from a store that holds
			/// default values.
			/// </summary>
			public void ApplyDefaults(ICNSPLSettings plsettings)
			{
				Load(plsettings);
			}

			#endregion

			#region ChangeState Members
			[Browsable(false)]
			public ChangeState Changed
			{
				get
				{
					// Any one differing option is enough to return ChangedDB; there is no
					// Changed-only case in this group.
					if(bIgnoreLockSize != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_LOCKSIZE) ||
					bIgnoreLogging != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_LOGGING) ||
					bCompareNumContainers != m_plsettings.GetBoolean(PlOptionIdx.COMPARE_NUM_CONTAINERS) ||
					bIgnoreCollectIndexStats != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_COLLECT_INDEX_STATS) ||
					bIgnoreTableOrganization != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_ORGANIZATION))
						return ChangeState.ChangedDB;
					return ChangeState.NotChanged;
				}
			}
			#endregion
		};

		/// <summary>
		/// Holds the z/OS-specific comparison options plus five build-step strings (bind, compiler,
		/// precompiler, prelink, link). They live in the same option store as the other groups.
		/// </summary>
		public class ZOSSettings:ISettingSupport
		{
			private bool bIgnoreTableAuditing;
			private bool bIgnoreTableObjId;
			private bool bIncludeTableObjId;
			private bool bIgnoreTableProcedures;
			private bool bIgnoreLabels;
			/// <summary>
			/// Shares the USE_DATA_PRESERVATION option index with
			/// CommonPLSettings.bUseDataPreservation, so both fields load the same stored value.
			/// </summary>
			private bool bIgnorePreserve;
			private bool bIgnorePRIQTYSECQTY;

            private bool bGenerateDEFERForIndexes;

			/// <summary>
			/// These strings may be null: Load reads them with "as string", so a missing value or a
			/// stored value of another type yields null.
			/// </summary>
			private string sBind;
			private string sCompiler;
			private string sPrecompiler;
			private string sPrelink;
			private string sLink;

			/// <summary>
			/// Set by PropertySettings.Load and read only by Changed.
			/// </summary>
			private ICNSPLSettings m_plsettings;

			public ICNSPLSettings PLsettings
			{
				get{return m_plsettings;}
				set{m_plsettings = value;}
			}

			public bool IgnoreTableAuditing
			{
				get{return bIgnoreTableAuditing;}
				set{bIgnoreTableAuditing = value;}
			}

			public bool IgnoreTableObjId
			{
				get{return bIgnoreTableObjId;} 
				set{bIgnoreTableObjId = value;} 
			}

			public bool IgnorePriqtySecqty
			{
				get{return bIgnorePRIQTYSECQTY;} 
				set{bIgnorePRIQTYSECQTY = value;} 
			}

			public bool IncludeTableObjId
			{
				get{return bIncludeTableObjId;} 
				set{bIncludeTableObjId = value;} 
			}

			public bool IgnoreTableProcedures
			{
				get{return bIgnoreTableProcedures;}
				set{bIgnoreTableProcedures = value;}
			}

			public bool IgnoreLabels
			{
				get{return bIgnoreLabels;}
				set{bIgnoreLabels = value;}
			}
			public string Bind
			{
				get{return sBind;}
				set{sBind = value;}
			}
			public string Compiler
			{
				get{return sCompiler;}
				set{sCompiler = value;}
			}
			public string Precompiler
			{
				get{return sPrecompiler;}
				set{sPrecompiler = value;}
			}
			public string Prelink
			{
				get{return sPrelink;}
				set{sPrelink = value;}
			}

			public string Link
			{
				get{return sLink;}
				set{sLink = value;}
			}
            
            public bool GenerateDEFERForIndexes
            {
                get
                {
                    return bGenerateDEFERForIndexes;
                }
                set
                {
                    bGenerateDEFERForIndexes = value;
                }
            }
		
			#region ISettingSupport Members

			/// <summary>
			/// Reads the boolean options and the five build strings from the given store. There is
			/// no exception handling here.
			/// </summary>
			public void Load(ICNSPLSettings plsettings)
			{
				bIgnoreTableAuditing = plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_AUDITING);
				bIgnoreTableObjId = plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_OBJID);
				bIncludeTableObjId = plsettings.GetBoolean(PlOptionIdx.INCLUDE_TABLE_OBJID);
				bIgnoreTableProcedures = plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_PROCEDURE);
				bIgnoreLabels = plsettings.GetBoolean(PlOptionIdx.IGNORE_LABELS);
				// This reads the same key that the common group reads for UseDataPreservation.
				bIgnorePreserve = plsettings.GetBoolean(PlOptionIdx.USE_DATA_PRESERVATION);
				bIgnorePRIQTYSECQTY = plsettings.GetBoolean(PlOptionIdx.IGNORE_PRIQTYSECQTY);
				
                bGenerateDEFERForIndexes = plsettings.GetBoolean(PlOptionIdx.GENERATE_DEFER_FOR_INDEXES);
				
                sBind = plsettings.GetOption(PlOptionIdx.BIND) as string;
				sCompiler = plsettings.GetOption(PlOptionIdx.COMPILER) as string;
				sPrecompiler = plsettings.GetOption(PlOptionIdx.PRECOMPILER) as string;
				sPrelink = plsettings.GetOption(PlOptionIdx.PRELINK) as string;
				sLink = plsettings.GetOption(PlOptionIdx.LINK) as string;
			}

			/// <summary>
			/// Writes all fields back by option index. The USE_DATA_PRESERVATION value written here
			/// is overwritten afterwards when PropertySettings.Save runs the common group's Save.
			/// </summary>
			public void Save(ICNSPLSettings plsettings)
			{
				plsettings.SetOption(PlOptionIdx.IGNORE_TABLE_AUDITING, bIgnoreTableAuditing);
				plsettings.SetOption(PlOptionIdx.IGNORE_TABLE_OBJID, bIgnoreTableObjId);
				plsettings.SetOption(PlOptionIdx.INCLUDE_TABLE_OBJID, bIncludeTableObjId);				
				plsettings.SetOption(PlOptionIdx.IGNORE_TABLE_PROCEDURE, bIgnoreTableProcedures);
				plsettings.SetOption(PlOptionIdx.IGNORE_LABELS, bIgnoreLabels);			
				plsettings.SetOption(PlOptionIdx.BIND, sBind);
				plsettings.SetOption(PlOptionIdx.COMPILER, sCompiler);
				plsettings.SetOption(PlOptionIdx.PRECOMPILER, sPrecompiler);
				plsettings.SetOption(PlOptionIdx.PRELINK, sPrelink);
				plsettings.SetOption(PlOptionIdx.LINK, sLink);
				plsettings.SetOption(PlOptionIdx.USE_DATA_PRESERVATION, bIgnorePreserve);
				plsettings.SetOption(PlOptionIdx.IGNORE_PRIQTYSECQTY, bIgnorePRIQTYSECQTY);
                plsettings.SetOption(PlOptionIdx.GENERATE_DEFER_FOR_INDEXES, bGenerateDEFERForIndexes);
			}

			/// <summary>
			/// Defaults are applied by reloading from a store that holds default values.
			/// </summary>
			public void ApplyDefaults(ICNSPLSettings plsettings)
			{
				Load(plsettings);
			}

			#endregion

			#region ChangeState Members
			[Browsable(false)]
			public ChangeState Changed
			{
				get
				{
					// Starts from NotChanged and ORs in flags, so both Changed and ChangedDB can
					// be set at once.
					ChangeState res = ChangeState.NotChanged;
					if(bIncludeTableObjId != m_plsettings.GetBoolean(PlOptionIdx.INCLUDE_TABLE_OBJID))
						res = ChangeState.Changed;
					// The remaining options affect the comparison and add ChangedDB. Each stored
					// string option is read with "as string", as Load does, before it is compared
					// with the edited value.
					if(bIgnoreTableAuditing != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_AUDITING) ||
						bIgnoreTableObjId != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_OBJID) ||
						bIgnorePRIQTYSECQTY != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_PRIQTYSECQTY) ||
						bIgnoreTableProcedures != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_TABLE_PROCEDURE) ||
						sBind != (m_plsettings.GetOption(PlOptionIdx.BIND) as string) ||
						sCompiler != (m_plsettings.GetOption(PlOptionIdx.COMPILER) as string) ||
						sPrecompiler != (m_plsettings.GetOption(PlOptionIdx.PRECOMPILER) as string) ||
						sPrelink != (m_plsettings.GetOption(PlOptionIdx.PRELINK) as string) ||
						sLink != (m_plsettings.GetOption(PlOptionIdx.LINK) as string) ||
						bIgnoreLabels != m_plsettings.GetBoolean(PlOptionIdx.IGNORE_LABELS) ||
						bIgnorePreserve != m_plsettings.GetBoolean(PlOptionIdx.USE_DATA_PRESERVATION)||
                        bGenerateDEFERForIndexes != m_plsettings.GetBoolean(PlOptionIdx.GENERATE_DEFER_FOR_INDEXES)) 
							res |= ChangeState.ChangedDB;
					// For example, toggling IncludeTableObjId and changing Compiler returns
					// Changed | ChangedDB, while changing only Bind returns NotChanged |
					// ChangedDB.
					return res;
				}
			}
			#endregion
		};

	}
}
