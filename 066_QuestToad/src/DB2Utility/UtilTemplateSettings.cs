/*
 * Holds one flat, mutable set of options for several utility jobs: load, load-utility, reorg,
 * image copy, check data, check LOB, import and export, backup and rebuild index. Every public
 * property reads or writes exactly one private field, with no validation, conversion or side
 * effect, so properties may be set in any order and none depends on another. Clone builds a second
 * instance by pushing values through those same setters. The class is marked serializable and
 * carries an expandable type converter, so a property grid shows an instance as a node whose
 * properties can be opened and edited.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Quest.Toad.Plugin;

namespace Quest.Toad.DB2Utility
{
	/// <summary>
	///	The different setting classes
	/// </summary>

	#region UtilTemplateSettings class

	//
	//Setting class for Template
	//

	[Serializable()]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))] 
	public sealed class UtilTemplateSettings : IDisposable, ICloneable
	{
		#region Constructor & Destructor

		/// <summary>
		/// Does nothing, so a new instance starts at CLR defaults. Booleans are false, ints 0 and
		/// strings null. Enum fields hold value 0, so BackupType starts as Yes and all four
		/// StatisticsOptions fields start as All. OutputMedia is Directory only through its field
		/// initialiser, which also equals 0.
		/// </summary>
		public UtilTemplateSettings()
		{}

		/// <summary>
		/// Holds nothing to release. The instance stays fully usable after this call, and calling
		/// it more than once has no effect.
		/// </summary>
		public void Dispose()
		{}
		#endregion

		#region Attribute

		/// <summary>
		/// Runtime serialization of this serializable class writes these private fields by field
		/// name, not by property name. Renaming a field, such as m_bLoad_LogRecords behind
		/// LOAD_Log, stops stored instances written under the old name from restoring that value.
		/// </summary>
		private string 	 m_strUtilName;
		private bool	 m_bPreserveData;
		/// <summary>
		/// Each Use flag is an independent boolean. Nothing in this class ties a flag to the
		/// settings of its utility further down, so clearing UseCheckData leaves every CkData value
		/// as it was.
		/// </summary>
		private bool     m_bUseTempTables;
		private bool     m_bUseRunStats;
		private bool     m_bUseRebind;
		private bool     m_bUseCheckData;
		private bool     m_bUseCheckLob;
		private bool     m_bUseImportExport;
		private bool     m_bUseReorg;

		/// <summary>
		/// The LOAD group. It is kept in fields entirely separate from the LOADUTIL group at the
		/// next block and from the reorg UnloadTemplate, so writing one never changes another.
		/// </summary>
		private string	 m_strUnload_Template;
		private string	 m_strLoad_SORTIN_Template;
		private string 	 m_strLoad_SORTOUT_Template;
		private string	 m_strLoad_DISCARD_Template;
		private string	 m_strLoad_MAP_Template;
		private string	 m_strLoad_ERROR_Template;
		private bool	 m_bLoad_LogRecords;
		private bool	 m_bLoad_Preformat;
		private bool	 m_bLoad_SortIXParallel;
		private bool     m_bLoad_SaveDiscard;
		private bool	 m_bLoad_SaveErrors;
		private bool	 m_bLoad_SaveMapErrs;
		private bool     m_bLoad_SetCopyPending;
		/// <summary>
		/// Stored as given. A zero or negative count is accepted here, because no setter checks
		/// ranges.
		/// </summary>
		private int		 m_iLoadNumSortWork;
		private string	 m_strLoadSortDevt;
		/// <summary>
		/// Image copy options come as four flag-and-template pairs: primary and secondary, each
		/// local and remote. The flag and its template are stored separately, so a template can
		/// hold a value while its flag is false.
		/// </summary>
		private bool     m_bLoadPrimaryLocalImageCopy;
		private string	 m_strLoadPrimaryLocalTemplate;
		private bool     m_bLoadSecondaryLocalImageCopy;
		private string	 m_strLoadSecondaryLocalTemplate;
		private bool     m_bLoadPrimaryRemoteImageCopy;
		private string	 m_strLoadPrimaryRemoteTemplate;
		private bool     m_bLoadSecondaryRemoteImageCopy;
		private string	 m_strLoadSecondaryRemoteTemplate;
		
		/// <summary>
		/// A second, parallel set of load templates and image copy pairs behind the LOADUTIL
		/// properties. It has the same shape as the LOAD set but shares no storage with it.
		/// </summary>
		private string	 m_strLoadUtil_SortIn_Template;
		private string 	 m_strLoadUtil_SortOut_Template;
		private string	 m_strLoadUtil_Discard_Template;
		private string	 m_strLoadUtil_Map_Template;
		private string	 m_strLoadUtil_Error_Template;
		private bool     m_bLoadUtilPrimaryLocalImageCopy;
		private string	 m_strLoadUtilPrimaryLocalTemplate;
		private bool     m_bLoadUtilSecondaryLocalImageCopy;
		private string	 m_strLoadUtilSecondaryLocalTemplate;
		private bool     m_bLoadUtilPrimaryRemoteImageCopy;
		private string	 m_strLoadUtilPrimaryRemoteTemplate;
		private bool     m_bLoadUtilSecondaryRemoteImageCopy;
		private string	 m_strLoadUtilSecondaryRemoteTemplate;
		private bool     m_bRunAfterExtAlter;
		
		/// <summary>
		/// Report, rollup and statistics options outside reorg. The reorg group keeps its own four
		/// counterparts, so GenReport and ReorgGenerateReport can differ.
		/// </summary>
		private bool     m_bGenReport;
		private bool     m_bForceRollup;
		/// <summary>
		/// Defaults to StatisticsOptions.All, because All is numbered 0.
		/// </summary>
		private StatisticsOptions histStats;
		private StatisticsOptions catStats;

		////for import
		private int m_ImportCommitCount;
		/// <summary>
		/// Import and export options are plain values. A commit count of 0 or less is stored
		/// without complaint.
		/// </summary>
		private int	m_ImportCompound;
		private bool m_ImportIgnoreColLengthChecking;
		private bool m_bImportMessagesToFile;

		////for export
		private string	 m_strExportDataDirectory;
		///end for export

		//
		//for load util	&backup util
		private bool m_bUseLoadUtil;
		private bool m_bUseIxfFormat;
		private BackupTypeEnum	  m_backupType;
		/// <summary>
		/// The initialiser gives Directory, which is also the enum's zero value. Removing it would
		/// therefore not change a fresh instance. Changing it to another member would change what
		/// the constructor produces.
		/// </summary>
		private OutputMediaEnum	  m_outputMedia     = OutputMediaEnum.Directory;
		private string		      m_dirPath		 = null;
		private int			      m_numSessions;
		
		/// <summary>
		/// check data settings
		/// </summary>
		private bool	 m_bEnableCkData		      = false;
		/// <summary>
		/// The check data sort settings are kept apart from the load and check LOB sort settings.
		/// CkData_Enable is a separate flag from UseCheckData.
		/// </summary>
		private int      m_iCkData_NumSortWork;
		private string	 m_strCkData_SortDev;
		private string   m_strCkData_SORTIN_Template;
		private string 	 m_strCkData_SORTOUT_Template;
		private string	 m_strCkData_ERROR_Template;

		/// <summary>
		/// Check lob settings
		/// </summary>
		private bool	 m_bEnableCkLob			       = false;
		/// <summary>
		/// Check LOB has only a sort-work count and a device; it has no templates of its own.
		/// </summary>
		private int      m_iCkLob_NumSortWork;
		private string	 m_strCkLob_SortDev;

		// Reorg settings
		private bool	logRecordsDuringReorg;
		private bool	reorgKeepDictionary;
		private bool	reorgSortByClusteringIndex;
		private bool	reorgNoUnloadDatasetNeeded;
		private bool	reorgSortIndexKeysInParallel;
		/// <summary>
		/// Reorg sort-work count. Like every int here, it is unchecked.
		/// </summary>
		private int		reorgNumberOfSortWorkDatasets;
		private string	reorgDeviceForWorkDatasets;
		private string	reorgUnloadTemplate;
		private string	reorgSortInputTemplate;
		private string	reorgSortOutputTemplate;
		private string	reorgWorkTemplate;
		private bool	reorgDoNotDeleteVSAMDatasets;
		private bool	reorgPreformatAllIndexPages;
		/// <summary>
		/// Reorg carries two separate sets of four copy flag-and-template pairs: the Perform ones
		/// here and the reorgDoCopy ones below. They are exposed through differently named
		/// properties and never mirror each other.
		/// </summary>
		private bool	reorgPerformPrimaryLocalImageCopy;
		private string	reorgPrimaryLocalTemplate;
		private bool	reorgPerformSecondaryLocalImageCopy;
		private string	reorgSecondaryLocalTemplate;
		private bool	reorgPerformPrimaryRemoteImageCopy;
		private string	reorgPrimaryRemoteTemplate;
		private bool	reorgPerformSecondaryRemoteImageCopy;
		private string	reorgSecondaryRemoteTemplate;
		private StatisticsOptions reorgCatalogStatistics;
		private StatisticsOptions reorgHistoryStatistics;
		private bool	reorgGenerateReport;
		private bool	reorgForceRollup;
		private bool	reorgValidatePages;
		private bool	reorgDoCopyLclPrimary;
		private string	reorgCopyLclPrimaryTemplate;
		private bool	reorgDoCopyLclSecondary;
		private string	reorgCopyLclSecondaryTemplate;
		private bool	reorgDoCopyRmtPrimary;
		private string	reorgCopyRmtPrimaryTemplate;
		private bool	reorgDoCopyRmtSecondary;
		private string	reorgCopyRmtSecondaryTemplate;

		// Copy settings
		private bool	imageCopyDoCopyLclPrimary;
		/// <summary>
		/// Stand-alone image copy options, a third independent copy-pair set alongside the load,
		/// load-utility and reorg ones.
		/// </summary>
		private string	imageCopyCopyLclPrimaryTemplate;
		private bool	imageCopyDoCopyLclSecondary;
		private string	imageCopyCopyLclSecondaryTemplate;
		private bool	imageCopyDoCopyRmtPrimary;
		private string	imageCopyCopyRmtPrimaryTemplate;
		private bool	imageCopyDoCopyRmtSecondary;
		private string	imageCopyCopyRmtSecondaryTemplate;

		//  Rebuild Index settings
		private int		m_RebuildIndex_DrainWait;
		private int		m_RebuildIndex_Retry;
		private string	m_RebuildIndex_SortDEVT;
		private int		m_RebuildIndex_SortNum;

		#endregion

		#region Public methods

		/// <summary>
		/// Accepts null or empty. The class itself never uses the name as a key or checks it for
		/// duplicates.
		/// </summary>
		public string UtilName
		{
			get{ return m_strUtilName;	}
			set{ m_strUtilName = value;	}
		}

		public bool PreserveData
		{
			get{ return m_bPreserveData;	}
			set{ m_bPreserveData = value;	}
		}

		public bool UseTempTables
		{
			get{ return m_bUseTempTables;	}
			set{ m_bUseTempTables = value;	}
		}

		public bool UseRunStats
		{
			get{ return	m_bUseRunStats;	}
			set{ m_bUseRunStats = value; }
		}


		public bool UseRebind
		{
			get{return m_bUseRebind;}
			set{ m_bUseRebind = value; }
		}

		public bool UseCheckData
		{
			get{ return m_bUseCheckData;	}
			set{ m_bUseCheckData = value;	}
		}

		public bool UseCheckLob
		{
			get{ return m_bUseCheckLob;	}
			set{ m_bUseCheckLob = value;	}
		}

		public bool UseImportExport
		{
			get{ return m_bUseImportExport;	}
			set{ m_bUseImportExport = value; }
		}

        public bool UseReorg
        {
            get { return m_bUseReorg; }
            set { m_bUseReorg = value; }
        }

		/// <summary>
		/// Independent of UseCheckData. Code reading check data options may need both flags, since
		/// setting one leaves the other unchanged.
		/// </summary>
		public bool CkData_Enable
		{
			get{	return m_bEnableCkData;		}
			set{	m_bEnableCkData = value;	}
		}

		public int CkData_NumSortWork
		{
			get{	return m_iCkData_NumSortWork;	}
			set{	m_iCkData_NumSortWork = value;	}
		}


		public string CkData_SortDev
		{
			get{	return	m_strCkData_SortDev;		}
			set{	m_strCkData_SortDev = value;	}
		}

		public string CkData_SORTIN_Template
		{
			get{	return	m_strCkData_SORTIN_Template;		}
			set{	m_strCkData_SORTIN_Template = value;	}
		}

		public string CkData_SORTOUT_Template
		{
			get{	return	m_strCkData_SORTOUT_Template;		}
			set{	m_strCkData_SORTOUT_Template = value;	}
		}

		public string CkData_ERROR_Template
		{
			get{	return	m_strCkData_ERROR_Template;		}
			set{	m_strCkData_ERROR_Template = value;	}
		}

		public bool CkLob_Enable
		{
			get{	return	m_bEnableCkLob;		}
			set{	m_bEnableCkLob = value;	}
		}

		public int CkLob_NumSortWork
		{
			get{	return	m_iCkLob_NumSortWork;		}
			set{	m_iCkLob_NumSortWork = value;	}
		}

		public string CkLob_SortDev
		{
			get{	return	m_strCkLob_SortDev;		}
			set{	m_strCkLob_SortDev = value;	}
		}

		/// <summary>
		/// Belongs to the LOAD group and is distinct from the reorg UnloadTemplate property. Only
		/// the reorg one is copied by Clone.
		/// </summary>
		public string UNLOAD_Template
		{
			get{		return m_strUnload_Template;	}
			set{		m_strUnload_Template = value;	}
		}

		public string LOAD_SORTIN_Template
		{
			get{		return m_strLoad_SORTIN_Template;	}
			set{		m_strLoad_SORTIN_Template = value;	}
		}

		public string LOAD_SORTOUT_Template
		{
			get{		return m_strLoad_SORTOUT_Template;	}
			set{		m_strLoad_SORTOUT_Template = value;	}
		}

		public string LOAD_Discard_Template
		{
			get{		return m_strLoad_DISCARD_Template;	}
			set{		m_strLoad_DISCARD_Template = value;	}
		}

		public string LOAD_Error_Template
		{
			get{		return m_strLoad_ERROR_Template;	}
			set{		m_strLoad_ERROR_Template = value;	}
		}

		public string LOAD_Map_Template
		{
			get{		return m_strLoad_MAP_Template;	}
			set{		m_strLoad_MAP_Template = value;	}
		}

		public int LOAD_NumSortWork
		{
			get{		return m_iLoadNumSortWork;	}
			set{		m_iLoadNumSortWork = value; }
		}

		public string LOAD_SortDEVT
		{
			get{		return m_strLoadSortDevt;	}
			set{		m_strLoadSortDevt = value;	}
		}

		/// <summary>
		/// The property name differs from its field, m_bLoad_LogRecords. Search by field name when
		/// tracing serialized data.
		/// </summary>
		public bool LOAD_Log
		{
			get{		return m_bLoad_LogRecords;	}
			set{		m_bLoad_LogRecords = value;	}
		}

		public bool LOAD_Preformat
		{
			get{		return m_bLoad_Preformat;	}
			set{		m_bLoad_Preformat = value;	}
		}

		public bool LOAD_SortIXParallel
		{
			get{		return m_bLoad_SortIXParallel;	}
			set{		m_bLoad_SortIXParallel = value;	}
		}

		public bool LOAD_SaveDiscard
		{
			get{		return m_bLoad_SaveDiscard;	}
			set{		m_bLoad_SaveDiscard = value;}
		}

		public bool LOAD_SaveErrors
		{
			get{		return m_bLoad_SaveErrors;	}
			set{		m_bLoad_SaveErrors = value;	}
		}

		/// <summary>
		/// Backed by m_bLoad_SaveMapErrs. The property and field names differ in the same way as
		/// LOAD_Log.
		/// </summary>
		public bool LOAD_SaveMapErrors
		{
			get{		return m_bLoad_SaveMapErrs;	}
			set{		m_bLoad_SaveMapErrs = value;	}
		}

		public bool LOAD_SetCopyPending
		{
			get{		return m_bLoad_SetCopyPending;	}
			set{		m_bLoad_SetCopyPending = value;	}
		}

		public bool LOAD_PrimaryLocalImageCopy
		{
			get{		return m_bLoadPrimaryLocalImageCopy;	}
			set{		m_bLoadPrimaryLocalImageCopy = value;	}
		}

		public string LOAD_PrimaryLocalTemplate
		{
			get{		return m_strLoadPrimaryLocalTemplate;	}
			set{		m_strLoadPrimaryLocalTemplate = value;	}
		}

		public bool LOAD_SecondaryLocalImageCopy
		{
			get{		return m_bLoadSecondaryLocalImageCopy;	}
			set{		m_bLoadSecondaryLocalImageCopy = value;	}
		}

		public string LOAD_SecondaryLocalTemplate
		{
			get{		return m_strLoadSecondaryLocalTemplate; }
			set{		m_strLoadSecondaryLocalTemplate = value; }
		}

		public bool LOAD_PrimaryRemoteImageCopy
		{
			get{		return m_bLoadPrimaryRemoteImageCopy;	}
			set{		m_bLoadPrimaryRemoteImageCopy = value;	}
		}

		public string LOAD_PrimaryRemoteTemplate
		{
			get{		return m_strLoadPrimaryRemoteTemplate;	}
			set{		m_strLoadPrimaryRemoteTemplate = value;	}
		}

		public bool LOAD_SecondaryRemoteImageCopy
		{
			get{		return m_bLoadSecondaryRemoteImageCopy;	}
			set{		m_bLoadSecondaryRemoteImageCopy = value;	}
		}

		public string LOAD_SecondaryRemoteTemplate
		{
			get{		return m_strLoadSecondaryRemoteTemplate; }
			set{		m_strLoadSecondaryRemoteTemplate = value; }
		}

		/// <summary>
		/// LOADUTIL templates are read and written only through these properties. A value set on
		/// LOAD_SORTIN_Template does not appear here.
		/// </summary>
		public string LOADUTIL_SortIn_Template
		{
			get{		return m_strLoadUtil_SortIn_Template;	}
			set{		m_strLoadUtil_SortIn_Template = value;	}
		}

		public string LOADUTIL_SortOut_Template
		{
			get{		return m_strLoadUtil_SortOut_Template;	}
			set{		m_strLoadUtil_SortOut_Template = value;	}
		}

		public string LOADUTIL_Discard_Template
		{
			get{		return m_strLoadUtil_Discard_Template;	}
			set{		m_strLoadUtil_Discard_Template = value;	}
		}

		public string LOADUTIL_Error_Template
		{
			get{		return m_strLoadUtil_Error_Template;	}
			set{		m_strLoadUtil_Error_Template = value;	}
		}

		public string LOADUTIL_Map_Template
		{
			get{		return m_strLoadUtil_Map_Template;	}
			set{		m_strLoadUtil_Map_Template = value;	}
		}

		public bool LOADUTIL_PrimaryLocalImageCopy
		{
			get{		return m_bLoadUtilPrimaryLocalImageCopy;	}
			set{		m_bLoadUtilPrimaryLocalImageCopy = value;}
		}

		public string LOADUTIL_PrimaryLocalTemplate
		{
			get{		return m_strLoadUtilPrimaryLocalTemplate;}
			set{		m_strLoadUtilPrimaryLocalTemplate = value;	}
		}

		public bool LOADUTIL_SecondaryLocalImageCopy
		{
			get{		return m_bLoadUtilSecondaryLocalImageCopy;}
			set{		m_bLoadUtilSecondaryLocalImageCopy = value;}
		}

		public string LOADUTIL_SecondaryLocalTemplate
		{
			get{		return m_strLoadUtilSecondaryLocalTemplate;}
			set{		m_strLoadUtilSecondaryLocalTemplate = value;}
		}

		public bool LOADUTIL_PrimaryRemoteImageCopy
		{
			get{		return m_bLoadUtilPrimaryRemoteImageCopy;}
			set{		m_bLoadUtilPrimaryRemoteImageCopy = value;}
		}

		public string LOADUTIL_PrimaryRemoteTemplate
		{
			get{		return m_strLoadUtilPrimaryRemoteTemplate; }
			set{		m_strLoadUtilPrimaryRemoteTemplate = value; }
		}

		public bool LOADUTIL_SecondaryRemoteImageCopy
		{
			get{		return m_bLoadUtilSecondaryRemoteImageCopy; }
			set{		m_bLoadUtilSecondaryRemoteImageCopy = value; }
		}

		public string LOADUTIL_SecondaryRemoteTemplate
		{
			get{		return m_strLoadUtilSecondaryRemoteTemplate; }
			set{		m_strLoadUtilSecondaryRemoteTemplate = value; }
		}

		/// <summary>
		/// From here through SecondaryRemoteTemplate the properties carry no prefix but are all
		/// backed by reorg fields. So PrimaryLocalTemplate is the reorg copy template, not the load
		/// one.
		/// </summary>
		public bool LogRecordsDuringReorg
		{
			get{ return logRecordsDuringReorg; }
			set{ logRecordsDuringReorg = value; }
		}

		public bool KeepDictionary
		{
			get{ return reorgKeepDictionary; }
			set{ reorgKeepDictionary = value; }
		}

		public bool SortByClusteringIndex
		{
			get{ return reorgSortByClusteringIndex; }
			set{ reorgSortByClusteringIndex = value; }
		}

		public bool NoUnloadDatasetNeeded
		{
			get{ return reorgNoUnloadDatasetNeeded; }
			set{ reorgNoUnloadDatasetNeeded = value; }
		}

		public bool SortIndexKeysInParallel
		{
			get{ return reorgSortIndexKeysInParallel; }
			set{ reorgSortIndexKeysInParallel = value; }
		}

		public int NumberOfSortWorkDatasets
		{
			get{ return reorgNumberOfSortWorkDatasets; }
			set{ reorgNumberOfSortWorkDatasets = value; }
		}

		public string DeviceForWorkDatasets
		{
			get{	return	reorgDeviceForWorkDatasets;			}
			set{	reorgDeviceForWorkDatasets = value;	}
		}

		/// <summary>
		/// Reorg unload template, stored in reorgUnloadTemplate and not in m_strUnload_Template.
		/// </summary>
		public string UnloadTemplate
		{
			get{	return reorgUnloadTemplate;			}
			set{	reorgUnloadTemplate = value;	}
		}

		public string SortInputTemplate
		{
			get{	return reorgSortInputTemplate;			}
			set{	reorgSortInputTemplate = value;	}
		}

		public string SortOutputTemplate
		{
			get{	return reorgSortOutputTemplate;			}
			set{	reorgSortOutputTemplate = value;	}
		}

		public string WorkTemplate
		{
			get{	return reorgWorkTemplate;			}
			set{	reorgWorkTemplate = value;	}
		}

		public bool DoNotDeleteVSAMDatasets
		{
			get{ return reorgDoNotDeleteVSAMDatasets; }
			set{ reorgDoNotDeleteVSAMDatasets = value; }
		}

		public bool PreformatAllIndexPages
		{
			get{	return	reorgPreformatAllIndexPages; }
			set{	reorgPreformatAllIndexPages = value;	}
		}

		public bool PerformPrimaryLocalImageCopy
		{
			get{	return reorgPerformPrimaryLocalImageCopy;}
			set{	reorgPerformPrimaryLocalImageCopy = value;	}
		}

		public string PrimaryLocalTemplate
		{
			get{	return reorgPrimaryLocalTemplate; 			}
			set{	reorgPrimaryLocalTemplate = value;	}
		}

		public bool PerformSecondaryLocalImageCopy
		{
			get{	return reorgPerformSecondaryLocalImageCopy; }
			set{	reorgPerformSecondaryLocalImageCopy = value;}
		}

		public string SecondaryLocalTemplate
		{
			get{	return	reorgSecondaryLocalTemplate;}
			set{	reorgSecondaryLocalTemplate = value;	}
		}

		public bool PerformPrimaryRemoteImageCopy
		{
			get{	return reorgPerformPrimaryRemoteImageCopy;			}
			set{	reorgPerformPrimaryRemoteImageCopy = value;	}
		}

		public string PrimaryRemoteTemplate
		{
			get{	return	reorgPrimaryRemoteTemplate;			}
			set{	reorgPrimaryRemoteTemplate = value;	}
		}

		public bool PerformSecondaryRemoteImageCopy
		{
			get{	return reorgPerformSecondaryRemoteImageCopy;			}
			set{	reorgPerformSecondaryRemoteImageCopy = value;}
		}

		public string SecondaryRemoteTemplate
		{
			get{	return reorgSecondaryRemoteTemplate;			}
			set{	reorgSecondaryRemoteTemplate = value;	}
		}

		/// <summary>
		/// Reorg catalog statistics. It is unrelated to CatStats, which reads catStats.
		/// </summary>
		public StatisticsOptions	ReorgCatalogStatistics
		{
			get{	return	reorgCatalogStatistics; }
			set{	reorgCatalogStatistics = value;	}
		}

		public StatisticsOptions	ReorgHistoryStatistics
		{
			get{	return	reorgHistoryStatistics; }
			set{	reorgHistoryStatistics = value; }
		}

		public bool ReorgGenerateReport
		{
			get{ return reorgGenerateReport; }
			set{ reorgGenerateReport = value; }
		}

		public bool ReorgForceRollup
		{
			get{ return reorgForceRollup; }
			set{ reorgForceRollup = value; }
		}

		public bool ReorgValidatePages
		{
			get{	return reorgValidatePages; }
			set{	reorgValidatePages = value;	}
		}

		/// <summary>
		/// A second reorg copy-pair set, kept in fields separate from the
		/// PerformPrimaryLocalImageCopy set above.
		/// </summary>
		public bool ReorgDoCopyLclPrimary
		{
			get{	return	reorgDoCopyLclPrimary; }
			set{	reorgDoCopyLclPrimary = value;	}
		}

		public string ReorgCopyLclPrimaryTemplate
		{
			get{	return	reorgCopyLclPrimaryTemplate; }
			set{	reorgCopyLclPrimaryTemplate = value; }
		}

		public bool ReorgDoCopyLclSecondary
		{
			get{	return	reorgDoCopyLclSecondary; }
			set{	reorgDoCopyLclSecondary = value; }
		}

		public string ReorgCopyLclSecondaryTemplate
		{
			get{	return	reorgCopyLclSecondaryTemplate; }
			set{	reorgCopyLclSecondaryTemplate = value; }
		}

		public bool ReorgDoCopyRmtPrimary
		{
			get{	return	reorgDoCopyRmtPrimary; }
			set{	reorgDoCopyRmtPrimary = value; }
		}

		public string ReorgCopyRmtPrimaryTemplate
		{
			get{	return	reorgCopyRmtPrimaryTemplate; }
			set{	reorgCopyRmtPrimaryTemplate = value; }
		}

		public bool ReorgDoCopyRmtSecondary
		{
			get{	return	reorgDoCopyRmtSecondary; }
			set{	reorgDoCopyRmtSecondary = value; }
		}

		public string ReorgCopyRmtSecondaryTemplate
		{
			get{	return	reorgCopyRmtSecondaryTemplate; }
			set{	reorgCopyRmtSecondaryTemplate = value; }
		}

		/// <summary>
		/// Stand-alone image copy flag. It is not linked to any load or reorg copy flag.
		/// </summary>
		public bool ImageCopyDoCopyLclPrimary
		{
			get{	return imageCopyDoCopyLclPrimary; }
			set{	imageCopyDoCopyLclPrimary = value;}
		}

		public string ImageCopyCopyLclPrimaryTemplate
		{
			get{	return imageCopyCopyLclPrimaryTemplate; }
			set{	imageCopyCopyLclPrimaryTemplate = value; }
		}

		public bool ImageCopyDoCopyLclSecondary
		{
			get{	return imageCopyDoCopyLclSecondary; }
			set{	imageCopyDoCopyLclSecondary = value;}
		}

		public string ImageCopyCopyLclSecondaryTemplate
		{
			get{	return imageCopyCopyLclSecondaryTemplate; }
			set{	imageCopyCopyLclSecondaryTemplate = value; }
		}

		public bool ImageCopyDoCopyRmtPrimary
		{
			get{	return imageCopyDoCopyRmtPrimary; }
			set{	imageCopyDoCopyRmtPrimary = value;}
		}

		public string ImageCopyCopyRmtPrimaryTemplate
		{
			get{	return imageCopyCopyRmtPrimaryTemplate; }
			set{	imageCopyCopyRmtPrimaryTemplate = value; }
		}

		public bool ImageCopyDoCopyRmtSecondary
		{
			get{	return imageCopyDoCopyRmtSecondary; }
			set{	imageCopyDoCopyRmtSecondary = value;}
		}

		public string ImageCopyCopyRmtSecondaryTemplate
		{
			get{	return imageCopyCopyRmtSecondaryTemplate; }
			set{	imageCopyCopyRmtSecondaryTemplate = value; }
		}

		public int RebuildIndex_DrainWait
		{
			get{	return	m_RebuildIndex_DrainWait; }
			set{	m_RebuildIndex_DrainWait = value;}
		}

		public int RebuildIndex_Retry
		{
			get{	return	m_RebuildIndex_Retry; }
			set{	m_RebuildIndex_Retry = value;}
		}

		/// <summary>
		/// Backed by m_RebuildIndex_SortDEVT. The property and field differ only in letter case.
		/// </summary>
		public string RebuildIndex_SortDevt
		{
			get{	return	m_RebuildIndex_SortDEVT; }
			set{	m_RebuildIndex_SortDEVT = value; }
		}

		public int RebuildIndex_SortNum
		{
			get{	return	m_RebuildIndex_SortNum; }
			set{	m_RebuildIndex_SortNum = value; }
		}

		public bool RunAfterExtAlter
		{
			get{	return	m_bRunAfterExtAlter; }
			set{	m_bRunAfterExtAlter = value;}
		}

		/// <summary>
		/// Non-reorg report flag. ReorgGenerateReport is stored separately.
		/// </summary>
		public bool GenReport
		{
			get{	return	m_bGenReport; }
			set{	m_bGenReport = value; }
		}

		public bool ForceRollup
		{
			get{	return	m_bForceRollup; }
			set{	m_bForceRollup = value; }
		}

		/// <summary>
		/// Non-reorg history statistics. Like CatStats, it starts at All.
		/// </summary>
		public StatisticsOptions	HistStats
		{
			get{	return	histStats; }
			set{	histStats = value;	}
		}

		public StatisticsOptions	CatStats
		{
			get{	return	catStats; }
			set{	catStats = value;	}
		}

		public int ImportCommitCount
		{
			get{	return	m_ImportCommitCount; }
			set{	m_ImportCommitCount = value; }
		}

		public int ImportCompound
		{
			get{	return	m_ImportCompound; }
			set{	m_ImportCompound = value; }
		}

		public bool ImportIgnoreColLengthChecking
		{
			get{	return	m_ImportIgnoreColLengthChecking; }
			set{	m_ImportIgnoreColLengthChecking = value; }
		}

		public bool ImportMessagesToFile
		{
			get{	return	m_bImportMessagesToFile; }
			set{	m_bImportMessagesToFile = value; }
		}

		public string ExportDataDirectory
		{
			get{	return	m_strExportDataDirectory; }
			set{	m_strExportDataDirectory = value; }
		}

		/// <summary>
		/// A fresh instance reports Yes here, because Yes is numbered 0 and the field has no
		/// initialiser.
		/// </summary>
		public BackupTypeEnum BackupType
		{
			get{	return m_backupType; }
			set{	m_backupType = value; }
		}

		public OutputMediaEnum OutputMedia
		{
			get{	return m_outputMedia; }
			set{	m_outputMedia = value; }
		}

		/// <summary>
		/// Starts null through its initialiser. No check ties it to OutputMedia, so a path can be
		/// set while the media is TSM and the reverse.
		/// </summary>
		public string DirPath
		{
			get{	return m_dirPath; }
			set{	m_dirPath = value; }
		}

		/// <summary>
		/// Stored as given. Zero and negative session counts are not rejected.
		/// </summary>
		public int NumSessions
		{
			get{	return m_numSessions; }
			set{	m_numSessions = value; }
		}

		/// <summary>
		/// Independent of UseLoadUtil's neighbours: setting it does not switch off the LOAD group
		/// or UseIxfFormat.
		/// </summary>
		public bool UseLoadUtil
		{
			get{	return m_bUseLoadUtil; }
			set{	m_bUseLoadUtil = value; }
		}

		public bool UseIxfFormat
		{
			get{	return	m_bUseIxfFormat; }
			set{	m_bUseIxfFormat = value; }
		}

		#endregion

		/// <summary>
		/// Members carry explicit numbers. Runtime serialization stores an enum by its underlying
		/// integer, so renumbering a member changes what stored values restore as. For example,
		/// stored 3 reads back as whatever member then holds 3.
		/// </summary>
		[Serializable()]
		public enum BackupTypeEnum
		{
			Yes 				=	0,
			No					=	1,
			Nonrecoverable 		=	2,
			StandardBackup = 3,
			LogNotNeeded = 4,
		}

		[Serializable()]
		public enum OutputMediaEnum
		{
			/// <summary>
			/// Directory is 0, which matches both the field initialiser and the CLR default for
			/// OutputMediaEnum.
			/// </summary>
			Directory 			=	0,
			TSM					=	1,
			VendorDLL		 	=	2,
			LOCAL = 3,
			LOAD = 4,
		}

		[Serializable()]
		public enum StatisticsOptions
		{
			/// <summary>
			/// All is 0, so every StatisticsOptions field that has never been set reads All rather
			/// than None.
			/// </summary>
			All						= 0,
			Space					= 1,
			Accesspath				= 2,
			None					= 3
		}

		#region ICloneable Members
		/// <summary>
		/// Builds a new template by assigning properties one at a time. Only the properties
		/// assigned below carry over. Any other option keeps the default of a fresh instance:
		/// false, 0, null, or the field initialiser. The options left at default include
		/// UNLOAD_Template, the LOAD image-copy flags and templates,
		/// WorkTemplate, ReorgValidatePages, the ReorgDoCopy and ImageCopy options, the
		/// RebuildIndex options, BackupType, OutputMedia, DirPath, NumSessions, UseLoadUtil and
		/// UseIxfFormat. A new property must be added here explicitly to survive a copy.
		/// </summary>
		public object Clone()
		{
			// Starts from constructor defaults. Any property not assigned below keeps those
			// defaults in the copy, not the source's value.
			UtilTemplateSettings	utilSetting = new UtilTemplateSettings();

			// Values are passed through the public setters. Because each setter only assigns its
			// field, this is equivalent to copying the fields directly.
			utilSetting.UtilName = this.UtilName;
			utilSetting.PreserveData = this.PreserveData;
			utilSetting.RunAfterExtAlter = this.RunAfterExtAlter;
			utilSetting.UseCheckData = this.UseCheckData;
			utilSetting.UseRebind = this.UseRebind;
			utilSetting.UseRunStats = this.UseRunStats;
			utilSetting.UseTempTables = this.UseTempTables;
			utilSetting.UseCheckLob = this.UseCheckLob;
			utilSetting.UseImportExport = this.UseImportExport;
			utilSetting.UseReorg = this.UseReorg;

			utilSetting.CkData_Enable = this.CkData_Enable;
			utilSetting.CkData_ERROR_Template = this.CkData_ERROR_Template;
			utilSetting.CkData_NumSortWork = this.CkData_NumSortWork;
			utilSetting.CkData_SortDev = this.CkData_SortDev;
			utilSetting.CkData_SORTIN_Template = this.CkData_SORTIN_Template;
			utilSetting.CkData_SORTOUT_Template = this.CkData_SORTOUT_Template;
			utilSetting.CkLob_Enable = this.CkLob_Enable;
			utilSetting.CkLob_NumSortWork = this.CkLob_NumSortWork;
			utilSetting.CkLob_SortDev = this.CkLob_SortDev;
			// StatisticsOptions values are enums, so the copy gets its own value. Changing
			// HistStats on the copy later leaves the source's value as it was.
			utilSetting.HistStats = this.HistStats;
			utilSetting.CatStats = this.CatStats;
			utilSetting.ForceRollup = this.ForceRollup;
			utilSetting.GenReport = this.GenReport;
			// String values are shared by reference. Strings cannot be changed in place, so
			// editing a template on either object never alters the other.
			utilSetting.LOAD_Discard_Template = this.LOAD_Discard_Template;
			utilSetting.LOAD_Error_Template = this.LOAD_Error_Template;
			utilSetting.LOAD_Log = this.LOAD_Log;
			utilSetting.LOAD_Map_Template = this.LOAD_Map_Template;
			utilSetting.LOAD_NumSortWork = this.LOAD_NumSortWork;
			utilSetting.LOAD_Preformat = this.LOAD_Preformat;
			utilSetting.LOAD_SaveDiscard = this.LOAD_SaveDiscard;
			utilSetting.LOAD_SaveErrors = this.LOAD_SaveErrors;
			utilSetting.LOAD_SaveMapErrors = this.LOAD_SaveMapErrors;
			utilSetting.LOAD_SetCopyPending = this.LOAD_SetCopyPending;
			utilSetting.LOAD_SortDEVT = this.LOAD_SortDEVT;
			utilSetting.LOAD_SORTIN_Template = this.LOAD_SORTIN_Template;
			utilSetting.LOAD_SortIXParallel = this.LOAD_SortIXParallel;
			utilSetting.LOAD_SORTOUT_Template = this.LOAD_SORTOUT_Template;
			utilSetting.LOADUTIL_SortIn_Template = this.LOADUTIL_SortIn_Template;
			utilSetting.LOADUTIL_SortOut_Template = this.LOADUTIL_SortOut_Template;
			utilSetting.LOADUTIL_Discard_Template = this.LOADUTIL_Discard_Template;
			utilSetting.LOADUTIL_Error_Template = this.LOADUTIL_Error_Template;
			utilSetting.LOADUTIL_Map_Template = this.LOADUTIL_Map_Template;
			utilSetting.LOADUTIL_PrimaryLocalImageCopy = this.LOADUTIL_PrimaryLocalImageCopy;
			utilSetting.LOADUTIL_PrimaryLocalTemplate = this.LOADUTIL_PrimaryLocalTemplate;
			utilSetting.LOADUTIL_SecondaryLocalImageCopy = this.LOADUTIL_SecondaryLocalImageCopy;
			utilSetting.LOADUTIL_SecondaryLocalTemplate = this.LOADUTIL_SecondaryLocalTemplate;
			utilSetting.LOADUTIL_PrimaryRemoteImageCopy = this.LOADUTIL_PrimaryRemoteImageCopy;
			utilSetting.LOADUTIL_PrimaryRemoteTemplate = this.LOADUTIL_PrimaryRemoteTemplate;
			utilSetting.LOADUTIL_SecondaryRemoteImageCopy = this.LOADUTIL_SecondaryRemoteImageCopy;
			utilSetting.LOADUTIL_SecondaryRemoteTemplate = this.LOADUTIL_SecondaryRemoteTemplate;
			utilSetting.ImportCompound = this.ImportCompound;
			utilSetting.ImportCommitCount = this.ImportCommitCount;
			utilSetting.ImportIgnoreColLengthChecking = this.ImportIgnoreColLengthChecking;
			utilSetting.ImportMessagesToFile = this.ImportMessagesToFile;
			utilSetting.ExportDataDirectory = this.ExportDataDirectory;
			// Reorg statistics are copied here, separately from HistStats and CatStats above,
			// because they live in different fields.
			utilSetting.ReorgCatalogStatistics = this.ReorgCatalogStatistics;
			utilSetting.ReorgForceRollup = this.ReorgForceRollup;
			utilSetting.ReorgGenerateReport = this.ReorgGenerateReport;
			utilSetting.ReorgHistoryStatistics = this.ReorgHistoryStatistics;
			utilSetting.LogRecordsDuringReorg = this.LogRecordsDuringReorg;
			utilSetting.KeepDictionary = this.KeepDictionary;
			utilSetting.SortByClusteringIndex = this.SortByClusteringIndex;
			utilSetting.NoUnloadDatasetNeeded = this.NoUnloadDatasetNeeded;
			utilSetting.SortIndexKeysInParallel = this.SortIndexKeysInParallel;
			utilSetting.NumberOfSortWorkDatasets = this.NumberOfSortWorkDatasets;
			utilSetting.DeviceForWorkDatasets = this.DeviceForWorkDatasets;
			utilSetting.UnloadTemplate = this.UnloadTemplate;
			utilSetting.SortInputTemplate = this.SortInputTemplate;
			utilSetting.SortOutputTemplate = this.SortOutputTemplate;
			utilSetting.DoNotDeleteVSAMDatasets = this.DoNotDeleteVSAMDatasets;
			utilSetting.PreformatAllIndexPages = this.PreformatAllIndexPages;
			// Only the reorg Perform copy pairs are copied. The parallel reorgDoCopy pairs exposed
			// by the ReorgDoCopy properties are not assigned in this method.
			utilSetting.PerformPrimaryLocalImageCopy = this.PerformPrimaryLocalImageCopy;
			utilSetting.PrimaryLocalTemplate = this.PrimaryLocalTemplate;
			utilSetting.PerformSecondaryLocalImageCopy = this.PerformSecondaryLocalImageCopy;
			utilSetting.SecondaryLocalTemplate = this.SecondaryLocalTemplate;
			utilSetting.PerformPrimaryRemoteImageCopy = this.PerformPrimaryRemoteImageCopy;
			utilSetting.PrimaryRemoteTemplate = this.PrimaryRemoteTemplate;
			utilSetting.PerformSecondaryRemoteImageCopy = this.PerformSecondaryRemoteImageCopy;
			utilSetting.SecondaryRemoteTemplate = this.SecondaryRemoteTemplate;

			// Returned as object, as ICloneable requires, so callers cast back to
			// UtilTemplateSettings. Every assigned value is a bool, int, enum or string, so the
			// copy holds no mutable object shared with the source.
			return utilSetting;
		}
		#endregion
	}
	#endregion
}
