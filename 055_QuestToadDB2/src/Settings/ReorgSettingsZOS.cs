using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Settings
{
	/// <summary>
	/// To summarize:
	/// Parms : SORTDEVT, SORTNUM
	/// UNLOAD phase
	///		1) Enable/Disable COPY before reorg
	///		2) Log records during reorg
	///	PREPARE
	///		3) Force data sets to be deleted and reallocated
	///		4) Allocate work data sets for sorting per range below
	///		5) Use dictionary that is stored with original data
	///		6) Sort by clustering index
	/// RELOAD
	///		7) Produce report
	///	BUILD
	///		8) Reclaim 32-extent overflow limit
	///	SHRLEVEL REFERENCE
	///	REUSE
	///	UNLOAD FROMCOPY with NO DATASET
	///	TEMPLATE for Image Copy
	///		9) Log SYSCOPY Primary1 Local
	///		10) Use preformatted format rather than full-page at a time for index 
	/// </summary>
	[Serializable]
	public sealed class ReorgSettingsZOS: ISerializable
	{
		/// <summary>
		/// Field initializers run before any constructor body, the deserialization constructor
		/// included, so these values are in place before CustomDeserializer fills the object from
		/// the stream.
		/// </summary>
		private bool enableReorg = true;
		private bool enableCopyB4Reorg;
		/// <summary>
		/// Two sort work datasets on device type 3390 is the starting allocation a new settings
		/// object carries.
		/// </summary>
		private int numberOfSortWorkDatasets = 2;
		private string deviceForWorkDatasets = "3390";
		private bool logRecordsDuringReorg;
		private bool keepDictionary;
		private bool sortByClusteringIndex;
		private bool noUnloadDatasetNeeded;
		/// <summary>
		/// The unload and image-copy template names are plain strings that are kept and written as
		/// given. No setter checks them for length or characters.
		/// </summary>
		private string unloadTemplate = "QCUNLDDN";
		/// <summary>
		/// No initializer here, so WorkTemplate stays null until it is set or deserialized.
		/// </summary>
		private string workTemplate;
		private bool doNotDeleteVSAMDatasets;
		private bool preformatAllIndexPages;
		private bool performPrimaryLocalImageCopy = true;
		private bool performSecondaryLocalImageCopy;
		private bool performPrimaryRemoteImageCopy;
		private bool performSecondaryRemoteImageCopy;
		private string primaryLocalTemplate = "QCCPY1";
		private string secondaryLocalTemplate = "QCCPY2";
		private string primaryRemoteTemplate = "QCRCPY1";
		private string secondaryRemoteTemplate = "QCRCPY2";
		/// <summary>
		/// Enum fields without an initializer start at the enum's zero value, not at the value
		/// named in the DefaultValue attribute.
		/// </summary>
		private StatisticsOptions catalogStatistics;
		private StatisticsOptions historyStatistics;
		private bool generateReport;
		private bool forceRollup;
		private bool validatePages;


		private bool doCopyLclPrimary;
		private bool doCopyLclSecondary;
		private bool doCopyRmtPrimary;
		private bool doCopyRmtSecondary;

		private string copyLclPrimaryTemplate = "QCCPY1";
		private string copyLclSecondaryTemplate = "QCCPY2";
		private string copyRmtPrimaryTemplate = "QCRCPY1";
		private string copyRmtSecondaryTemplate = "QCRCPY2";

		/// <summary>
		/// A new object is built from the field initializers alone. Nothing is loaded here.
		/// </summary>
		public ReorgSettingsZOS()
		{
		}

		/// <summary>
		/// Deserializes the specified info.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		public ReorgSettingsZOS(SerializationInfo info, StreamingContext context)
		{
			// The work is handed to the shared settings serializer, so what gets restored depends
			// on that helper and not on this class.
			ModuleSettings.CustomDeserializer(this, info, context);
		}
		#region properties

		/// <summary>
		/// Enable/disable reorgs
		/// </summary>
		[DefaultValue(true)]
		public bool EnableReorg
		{
			get { return enableReorg; }
			set { enableReorg = value; }
		}
		/// <summary>
		/// Enable/disable copying before reorg
		/// </summary>
		[DefaultValue(false)]
		public bool EnableCopyB4Reorg
		{
			get { return enableCopyB4Reorg; }
			set { enableCopyB4Reorg = value; }
		}
		/// <summary>
		/// Number of sort work datasets to be allocated
		/// </summary>
		[DefaultValue(0)]
		public int NumberOfSortWorkDatasets
		{
			get { return numberOfSortWorkDatasets; }
			set { numberOfSortWorkDatasets = value; }
		}

		/// <summary>
		/// Device for sort work datasets
		/// </summary>
		[DefaultValue(null)]
		public string DeviceForWorkDatasets
		{
			get { return deviceForWorkDatasets; }
			set { deviceForWorkDatasets = value; }
		}
		/// <summary>
		/// Log records during reorg
		/// </summary>
		[DefaultValue(false)]
		public bool LogRecordsDuringReorg
		{
			get { return logRecordsDuringReorg; }
			set { logRecordsDuringReorg = value; }
		}
		/// <summary>
		/// Force dictionary to be used
		/// </summary>
		[DefaultValue(false)]
		public bool KeepDictionary
		{
			get { return keepDictionary; }
			set { keepDictionary = value; }
		}
		/// <summary>
		/// Sort by clustering index, rather than partition index
		/// </summary>
		[DefaultValue(false)]
		public bool SortByClusteringIndex
		{
			get { return sortByClusteringIndex; }
			set { sortByClusteringIndex = value; }
		}
		/// <summary>
		/// No unload dataset needed when FROMCOPY
		/// </summary>
		[DefaultValue(false)]
		public bool NoUnloadDatasetNeeded
		{
			get { return noUnloadDatasetNeeded; }
			set { noUnloadDatasetNeeded = value; }
		}
		/// <summary>
		/// Template for unload dataset
		/// </summary>
		[DefaultValue("QCUNLDDN")]
		public string UnloadTemplate
		{
			get { return unloadTemplate; }
			set { unloadTemplate = value; }
		}
		/// <summary>
		/// Template for sort work datasets
		/// </summary>
		public string WorkTemplate
		{
			get { return workTemplate; }
			set { workTemplate = value; }
		}
		/// <summary>
		/// Reuse VSAM instead of deleting and reallocating
		/// </summary>
		[DefaultValue(false)]
		public bool DoNotDeleteVSAMDatasets
		{
			get { return doNotDeleteVSAMDatasets; }
			set { doNotDeleteVSAMDatasets = value; }
		}
		/// <summary>
		/// PREFORMAT all index pages during REORG
		/// </summary>
		[DefaultValue(false)]
		public bool PreformatAllIndexPages
		{
			get { return preformatAllIndexPages; }
			set { preformatAllIndexPages = value; }
		}

		/// <summary>
		/// Log SYSCOPY primary 1 for local site
		/// </summary>
		[DefaultValue(false)]
		public bool PerformPrimaryLocalImageCopy
		{
			get { return performPrimaryLocalImageCopy; }
			set { performPrimaryLocalImageCopy = value; }
		}
		/// <summary>
		/// Primary local template
		/// </summary>
		[DefaultValue("QCCPY1")]
		public string PrimaryLocalTemplate
		{
			get { return primaryLocalTemplate; }
			set { primaryLocalTemplate = value; }
		}
		/// <summary>
		/// Log SYSCOPY secondary 1 for local site
		/// </summary>
		[DefaultValue(false)]
		public bool PerformSecondaryLocalImageCopy
		{
			get { return performSecondaryLocalImageCopy; }
			set { performSecondaryLocalImageCopy = value; }
		}
		/// <summary>
		/// Secondary local template
		/// </summary>
		[DefaultValue("QCCPY2")]
		public string SecondaryLocalTemplate
		{
			get { return secondaryLocalTemplate; }
			set { secondaryLocalTemplate = value; }
		}
		/// <summary>
		/// Log SYSCOPY primary 1 for remote site
		/// </summary>
		[DefaultValue(false)]
		public bool PerformPrimaryRemoteImageCopy
		{
			get { return performPrimaryRemoteImageCopy; }
			set { performPrimaryRemoteImageCopy = value; }
		}
		/// <summary>
		/// Primary remote template
		/// </summary>
		[DefaultValue("QCRCPY1")]
		public string PrimaryRemoteTemplate
		{
			get { return primaryRemoteTemplate; }
			set { primaryRemoteTemplate = value; }
		}
		/// <summary>
		/// Log SYSCOPY secondary 1 for remote site
		/// </summary>
		[DefaultValue(false)]
		public bool PerformSecondaryRemoteImageCopy
		{
			get { return performSecondaryRemoteImageCopy; }
			set { performSecondaryRemoteImageCopy = value; }
		}
		/// <summary>
		/// Secondary remote template
		/// </summary>
		[DefaultValue("QCRCPY1")]
		public string SecondaryRemoteTemplate
		{
			get { return secondaryRemoteTemplate; }
			set { secondaryRemoteTemplate = value; }
		}



		/// <summary>
		/// Log SYSCOPY primary 1 for local site
		/// </summary>
		[DefaultValue(false)]
		public bool DoCopyLclPrimary
		{
			get { return doCopyLclPrimary; }
			set { doCopyLclPrimary = value; }
		}

		[DefaultValue("QCCPY1")]
		public string CopyLclPrimaryTemplate
		{
			get { return copyLclPrimaryTemplate; }
			set { copyLclPrimaryTemplate = value; }
		}
		/// <summary>
		/// Log SYSCOPY secondary 1 for local site
		/// </summary>
		[DefaultValue(false)]
		public bool DoCopyLclSecondary
		{
			get { return doCopyLclSecondary; }
			set { doCopyLclSecondary = value; }
		}
		/// <summary>
		/// Secondary local template
		/// </summary>
		[DefaultValue("QCCPY2")]
		public string CopyLclSecondaryTemplate
		{
			get { return copyLclSecondaryTemplate; }
			set { copyLclSecondaryTemplate = value; }
		}
		/// <summary>
		/// Log SYSCOPY primary 1 for remote site
		/// </summary>
		[DefaultValue(false)]
		public bool DoCopyRmtPrimary
		{
			get { return doCopyRmtPrimary; }
			set { doCopyRmtPrimary = value; }
		}
		/// <summary>
		/// Primary remote template
		/// </summary>
		[DefaultValue("QCRCPY1")]
		public string CopyRmtPrimaryTemplate
		{
			get { return copyRmtPrimaryTemplate; }
			set { copyRmtPrimaryTemplate = value; }
		}
		/// <summary>
		/// Log SYSCOPY secondary 1 for remote site
		/// </summary>
		[DefaultValue(false)]
		public bool DoCopyRmtSecondary
		{
			get { return doCopyRmtSecondary; }
			set { doCopyRmtSecondary = value; }
		}
		/// <summary>
		/// Secondary remote template
		/// </summary>
		[DefaultValue("QCRCPY1")]
		public string CopyRmtSecondaryTemplate
		{
			get { return copyRmtSecondaryTemplate; }
			set { copyRmtSecondaryTemplate = value; }
		}

		/// <summary>
		/// Catalog statistics options
		/// </summary>
		[DefaultValue(StatisticsOptions.All)]
		public StatisticsOptions CatalogStatistics
		{
			get { return catalogStatistics; }
			set { catalogStatistics = value; }
		}

		/// <summary>
		/// History statistics options
		/// </summary>
		[DefaultValue(StatisticsOptions.All)]
		public StatisticsOptions HistoryStatistics
		{
			get { return historyStatistics; }
			set { historyStatistics = value; }
		}

		/// <summary>
		/// Generate report
		/// </summary>
		[DefaultValue(false)]
		public bool GenerateReport
		{
			get { return generateReport; }
			set { generateReport = value; }
		}

		/// <summary>
		/// Force a rollup of statistics
		/// </summary>
		[DefaultValue(false)]
		public bool ForceRollup
		{
			get { return forceRollup; }
			set { forceRollup = value; }
		}

		/// <summary>
		/// Validate pages
		/// </summary>
		[DefaultValue(false)]
		public bool ValidatePages
		{
			get { return validatePages; }
			set { validatePages = value; }
		}

		#endregion properties

		/// <summary>
		/// Serialize
		/// </summary>
		/// <param name="info">Serialization info</param>
		/// <param name="context">streaming context</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
