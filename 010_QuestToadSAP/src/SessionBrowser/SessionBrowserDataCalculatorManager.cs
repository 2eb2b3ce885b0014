/*
 * Keeps one shared list of statistic data calculators for the session browser and remembers which
 * of them are shown between runs. The singleton constructor first adds mapping entries and
 * registrations to LogicCalculatorManager for the calculator types. It then creates one instance
 * of each calculator. Finally it either copies saved Visible flags from calculators.dat by Caption
 * or, when that file is absent, switches on a fixed set of six. Callers read and change the shared
 * instances through GetCalculators, persist them with Save and reset them with RestoreDefaults.
 * The remaining classes are small calculator types that supply a caption, description and
 * category, and for some a display suffix and a false IsTimeRelative.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Quest.Toad.SAP.SessionBrowser.CurrentDataLogicCalculator;
using Quest.Toad.SAP.Util;

namespace Quest.Toad.SAP.SessionBrowser {
  #region StatisticDataCalculatorManager

  /// <summary>
  /// Manages the statistic data calculators and their visibility, 
  /// saves and loads it from the application data path.
  /// </summary>
  [Serializable]
  public class StatisticDataCalculatorManager {
    #region Members

    /// <summary>
    /// Resolved once when the type initializes. Static field initializers run in textual order, so
    /// this path is already set when the manager field below runs the constructor, which calls
    /// File.Exists and Load with it. Placed after that field, it would still be null inside the
    /// constructor.
    /// </summary>
    private static readonly string CalculatorsFileName = Quest.Toad.Util.Global.ResolveAppDataPath(@"Plugins\SAP\calculators.dat");
    /// <summary>
    /// The single instance, built by this initializer. An exception thrown while building it, for
    /// example by Load on a file that cannot be deserialized, reaches callers as a
    /// TypeInitializationException on first use of the type. The type then stays unusable for the
    /// rest of the application domain.
    /// </summary>
    private static StatisticDataCalculatorManager manager = new StatisticDataCalculatorManager();

    /// <summary>
    /// Live calculator objects, in the order InitStatisticDataCalculators adds them.
    /// GetCalculators, Save, Load and RestoreDefaults all work on these same objects, so a Visible
    /// change made through any array handed out is a change here.
    /// </summary>
    List<IStatisticDataCalculator> calculators = new List<IStatisticDataCalculator>();

    /// <summary>
    /// Exact types that RestoreDefaults makes visible. A type matches only by equality with
    /// GetType(), so a subclass of one of these would be hidden by RestoreDefaults. The
    /// constructor's first-run branch tests the same six types separately with 'is'.
    /// </summary>
    private Type[] defaultCalculators = new Type[] {typeof(ProcessCpuStatisticDataCalculator),
                                                    typeof(CatalogCacheReadsStatisticDataCalculator),
                                                    typeof(TotalConnectionsStatisticDataCalculator),
                                                    typeof(MemoryAllocatedStatisticDataCalculator),
                                                    typeof(BytesReceivedStatisticDataCalculator),
                                                    typeof(BytesSentStatisticDataCalculator) };

    #endregion //Members

    #region Ctor

    /// <summary>
    /// Logic-calculator setup runs first, before any calculator object exists. The calculators list
    /// must then be filled before Load or the first-run loop runs, because both only touch objects
    /// already in it; with an empty list, saved flags would be read and then dropped.
    /// </summary>
    private StatisticDataCalculatorManager() {
      InitCurrentDataLogicCalculators();
      InitStatisticDataCalculators();
      // A present file takes precedence over the built-in defaults. Only the Visible flags it
      // holds are applied, and calculators without a saved entry keep the Visible value they were
      // constructed with.
      if (File.Exists(CalculatorsFileName)) {
        Load();
      }
      else {
        // First run, with no file: the six types tested here are the same six as
        // defaultCalculators, and each is switched on. Unlike RestoreDefaults, this loop never
        // sets a calculator to false, so the others keep their constructed Visible value. Nothing
        // is written to disk here; the file exists only after a caller runs Save.
        foreach (IStatisticDataCalculator calculator in calculators) {
          if (calculator is ProcessCpuStatisticDataCalculator ||
              calculator is MemoryAllocatedStatisticDataCalculator ||
              calculator is BytesReceivedStatisticDataCalculator ||
              calculator is CatalogCacheReadsStatisticDataCalculator||
              calculator is TotalConnectionsStatisticDataCalculator||
              calculator is BytesSentStatisticDataCalculator) {
            calculator.Visible = true;
          }
        }
      }
    }

    /// <summary>
    /// Prepares, per statistic type, the logic calculator that LogicCalculatorManager associates
    /// with it. Most types get the one GetCurrentDataLogicCalculator returns, plus a single mapping
    /// entry keyed by a per-statistic string; "PropName" and "Value" are the same two further
    /// arguments in every call. A few types instead get a newly created logic calculator of a
    /// specific class, registered for them with RegisterCalculator. Runs once, from the
    /// constructor, before any statistic calculator is created.
    /// </summary>
    void InitCurrentDataLogicCalculators() {
      // Each CPU statistic gets its own CpuCurrentDataLogicCalculator instance with its own key,
      // so user, system and total CPU seconds are mapped through three separate objects rather
      // than one shared object.
      CpuCurrentDataLogicCalculator currentDataLogicCalculator = new CpuCurrentDataLogicCalculator();
      currentDataLogicCalculator.AddMappingEntry("CPU User Seconds", "PropName", "Value");
      LogicCalculatorManager.Instance.RegisterCalculator(typeof(UserCpuStatisticDataCalculator), currentDataLogicCalculator);

      CpuCurrentDataLogicCalculator currentDataLogicCalculator1 = new CpuCurrentDataLogicCalculator();
      currentDataLogicCalculator1.AddMappingEntry("CPU Sys Seconds", "PropName", "Value");
      LogicCalculatorManager.Instance.RegisterCalculator(typeof(SystemCpuStatisticDataCalculator), currentDataLogicCalculator1);

      CpuCurrentDataLogicCalculator currentDataLogicCalculator2 = new CpuCurrentDataLogicCalculator();
      currentDataLogicCalculator2.AddMappingEntry("CPU Total Seconds", "PropName", "Value");
      LogicCalculatorManager.Instance.RegisterCalculator(typeof(ProcessCpuStatisticDataCalculator), currentDataLogicCalculator2);

      // From here on most types are not registered by this method: their logic calculator comes
      // back from GetCurrentDataLogicCalculator and only gains a mapping entry. The three
      // cache-hit types each receive the CacheHits key, one call per type.
      ICurrentDataLogicCalculator catalogCacheHitsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(CatalogCacheHitsStatisticDataCalculator));
      catalogCacheHitsCalculator.AddMappingEntry("CacheHits", "PropName", "Value");
      ICurrentDataLogicCalculator temporaryCacheHitsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(TemporaryCacheHitsStatisticDataCalculator));
      temporaryCacheHitsCalculator.AddMappingEntry("CacheHits", "PropName", "Value");
      ICurrentDataLogicCalculator mainCacheHitsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(MainCacheHitsStatisticDataCalculator));
      mainCacheHitsCalculator.AddMappingEntry("CacheHits", "PropName", "Value");

      ICurrentDataLogicCalculator catalogCacheReadsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(CatalogCacheReadsStatisticDataCalculator));
      catalogCacheReadsCalculator.AddMappingEntry("CacheRead", "PropName", "Value");
      ICurrentDataLogicCalculator temporaryCacheReadsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(TemporaryCacheReadsStatisticDataCalculator));
      temporaryCacheReadsCalculator.AddMappingEntry("CacheRead", "PropName", "Value");
      ICurrentDataLogicCalculator mainCacheReadsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(MainCacheReadsStatisticDataCalculator));
      mainCacheReadsCalculator.AddMappingEntry("CacheRead", "PropName", "Value");

      // One CurrentCatalogCacheSizeCurrentDataLogicCalculator object is created here and passed to
      // RegisterCalculator for the catalog, temporary and main cache-size types in turn. Before
      // the temporary and main registrations, each of those types has a CurrentCacheSize mapping
      // added to the calculator fetched for it.
      CurrentCatalogCacheSizeCurrentDataLogicCalculator currentDataLogicCalculator3 = new CurrentCatalogCacheSizeCurrentDataLogicCalculator();
      currentDataLogicCalculator3.AddMappingEntry("CurrentCacheSize", "PropName", "Value");
      LogicCalculatorManager.Instance.RegisterCalculator(typeof(CurrentCatalogCacheSizeStatisticDataCalculator), currentDataLogicCalculator3);
      ICurrentDataLogicCalculator currentTemporaryCacheSizeCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(CurrentTemporaryCacheSizeStatisticDataCalculator));
      currentTemporaryCacheSizeCalculator.AddMappingEntry("CurrentCacheSize", "PropName", "Value");
      LogicCalculatorManager.Instance.RegisterCalculator(typeof(CurrentTemporaryCacheSizeStatisticDataCalculator), currentDataLogicCalculator3);
      ICurrentDataLogicCalculator currentMainCacheSizeCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(CurrentMainCacheSizeStatisticDataCalculator));
      currentMainCacheSizeCalculator.AddMappingEntry("CurrentCacheSize", "PropName", "Value");
      LogicCalculatorManager.Instance.RegisterCalculator(typeof(CurrentMainCacheSizeStatisticDataCalculator), currentDataLogicCalculator3);

      ICurrentDataLogicCalculator catalogCachePinnedCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(CatalogCachePinnedStatisticDataCalculator));
      catalogCachePinnedCalculator.AddMappingEntry("CachePinned", "PropName", "Value");
      ICurrentDataLogicCalculator mainCachePinnedCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(MainCachePinnedStatisticDataCalculator));
      mainCachePinnedCalculator.AddMappingEntry("CachePinned", "PropName", "Value");
      ICurrentDataLogicCalculator temporaryCachePinnedCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(TemporaryCachePinnedStatisticDataCalculator));
      temporaryCachePinnedCalculator.AddMappingEntry("CachePinned", "PropName", "Value");

      // The pinned, dirtied and in-use percentage groups each pass one key to all three of their
      // catalog, temporary and main types.
      ICurrentDataLogicCalculator catalogCachePinnedPercentageCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(CatalogCachePinnedPercentageStatisticDataCalculator));
      catalogCachePinnedPercentageCalculator.AddMappingEntry("CatalogCachePinnedPercentage", "PropName", "Value");
      ICurrentDataLogicCalculator temporaryCachePinnedPercentageCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(TemporaryCachePinnedPercentageStatisticDataCalculator));
      temporaryCachePinnedPercentageCalculator.AddMappingEntry("CatalogCachePinnedPercentage", "PropName", "Value");
      ICurrentDataLogicCalculator mainCachePinnedPercentageCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(MainCachePinnedPercentageStatisticDataCalculator));
      mainCachePinnedPercentageCalculator.AddMappingEntry("CatalogCachePinnedPercentage", "PropName", "Value");

      ICurrentDataLogicCalculator catalogCacheDirtiedPercentageCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(CatalogCacheDirtiedPercentageStatisticDataCalculator));
      catalogCacheDirtiedPercentageCalculator.AddMappingEntry("CatalogCacheDirtiedPercentage", "PropName", "Value");
      ICurrentDataLogicCalculator temporaryCacheDirtiedPercentageCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(TemporaryCacheDirtiedPercentageStatisticDataCalculator));
      temporaryCacheDirtiedPercentageCalculator.AddMappingEntry("CatalogCacheDirtiedPercentage", "PropName", "Value");
      ICurrentDataLogicCalculator mainCacheDirtiedPercentageCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(MainCacheDirtiedPercentageStatisticDataCalculator));
      mainCacheDirtiedPercentageCalculator.AddMappingEntry("CatalogCacheDirtiedPercentage", "PropName", "Value");

      ICurrentDataLogicCalculator mainCacheInUsePercentageCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(MainCacheInUsePercentageStatisticDataCalculator));
      mainCacheInUsePercentageCalculator.AddMappingEntry("CatalogCacheInUsePercentage", "PropName", "Value");
      ICurrentDataLogicCalculator temporaryCacheInUsePercentageCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(TemporaryCacheInUsePercentageStatisticDataCalculator));
      temporaryCacheInUsePercentageCalculator.AddMappingEntry("CatalogCacheInUsePercentage", "PropName", "Value");
      ICurrentDataLogicCalculator catalogCacheInUsePercentageCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(CatalogCacheInUsePercentageStatisticDataCalculator));
      catalogCacheInUsePercentageCalculator.AddMappingEntry("CatalogCacheInUsePercentage", "PropName", "Value");

      ICurrentDataLogicCalculator totalConnectionsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(TotalConnectionsStatisticDataCalculator));
      totalConnectionsCalculator.AddMappingEntry("TotalConnections", "PropName", "Value");
      ICurrentDataLogicCalculator userConnectionCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(UserConnectionsStatisticDataCalculator));
      userConnectionCalculator.AddMappingEntry("UserConnections", "PropName", "Value");
      ICurrentDataLogicCalculator incIncomingCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(INCIncomingConnectionsStatisticStatisticDataCalculator));
      incIncomingCalculator.AddMappingEntry("INCIncomingConnections", "PropName", "Value");
      ICurrentDataLogicCalculator incOutgoingCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(INCOutgoingConnectionsStatisticStatisticDataCalculator));
      incOutgoingCalculator.AddMappingEntry("INCIncomingConnections", "PropName", "Value");
      ICurrentDataLogicCalculator userConnectionPerMinCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(UserConnectionsPerMinuteStatisticStatisticDataCalculator));
      userConnectionPerMinCalculator.AddMappingEntry("INCIncomingConnections", "PropName", "Value");
      ICurrentDataLogicCalculator userDisconnectionPerMinCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(UserDisconnectionsPerMinuteStatisticStatisticDataCalculator));
      userDisconnectionPerMinCalculator.AddMappingEntry("INCIncomingConnections", "PropName", "Value");

      // Allocated and maximum allocated memory use two different logic calculator classes, each
      // newly created and registered for its own type, with the same key text. The key keeps its
      // leading space and trailing colon exactly as written.
      MemoryAllocatedCurrentDataLogicCalculator memoryAllocatedCurrentDataLogicCalculator = new MemoryAllocatedCurrentDataLogicCalculator();
      memoryAllocatedCurrentDataLogicCalculator.AddMappingEntry(" IQ Dynamic Memory:", "PropName", "Value");
      LogicCalculatorManager.Instance.RegisterCalculator(typeof(MemoryAllocatedStatisticDataCalculator), memoryAllocatedCurrentDataLogicCalculator);
      MaximumMemoryAllocatedCurrentDataLogicCalculator memoryAllocatedCurrentDataLogicCalculator1 = new MaximumMemoryAllocatedCurrentDataLogicCalculator();
      memoryAllocatedCurrentDataLogicCalculator1.AddMappingEntry(" IQ Dynamic Memory:", "PropName", "Value");
      LogicCalculatorManager.Instance.RegisterCalculator(typeof(MaximumMemoryAllocatedStatisticDataCalculator), memoryAllocatedCurrentDataLogicCalculator1);

      // Compressed and uncompressed byte counts for received and sent data each get a separate key
      // on the logic calculator fetched for their type.
      ICurrentDataLogicCalculator bytesReceivedCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(BytesReceivedStatisticDataCalculator));
      bytesReceivedCalculator.AddMappingEntry("BytesReceived", "PropName", "Value");
      ICurrentDataLogicCalculator bytesReceivedUncompCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(BytesReceivedUncompressedStatisticDataCalculator));
      bytesReceivedUncompCalculator.AddMappingEntry("BytesReceivedUncomp", "PropName", "Value");
      ICurrentDataLogicCalculator bytesSentCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(BytesSentStatisticDataCalculator));
      bytesSentCalculator.AddMappingEntry("BytesSent", "PropName", "Value");
      ICurrentDataLogicCalculator bytesSentUncompCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(BytesSentUncompressedStatisticDataCalculator));
      bytesSentUncompCalculator.AddMappingEntry("BytesSentUncomp", "PropName", "Value");

      ICurrentDataLogicCalculator freeBufferCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(FreeCommunicationBuffersStatisticDataCalculator));
      freeBufferCalculator.AddMappingEntry("FreeBuffers", "PropName", "Value");
      ICurrentDataLogicCalculator totalBufferCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(TotalCommunicationBuffersStatisticDataCalculator));
      totalBufferCalculator.AddMappingEntry("TotalBuffers", "PropName", "Value");

      ICurrentDataLogicCalculator requestsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(RequestsStatisticDataCalculator));
      requestsCalculator.AddMappingEntry("RequestsReceived", "PropName", "Value");
      
      // Unscheduled requests, IQ waiting operations and IQ active operations all get the ActiveReq
      // key, added to the calculator fetched for each type.
      ICurrentDataLogicCalculator activeReqCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(UnscheduledRequestsStatisticDataCalculator));
      activeReqCalculator.AddMappingEntry("ActiveReq", "PropName", "Value");
      ICurrentDataLogicCalculator iqWaitingOperationsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(IQWaitingOperationsStatisticDataCalculator));
      iqWaitingOperationsCalculator.AddMappingEntry("ActiveReq", "PropName", "Value");
      ICurrentDataLogicCalculator iqActiveOperationsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(IQActiveOperationsStatisticDataCalculator));
      iqActiveOperationsCalculator.AddMappingEntry("ActiveReq", "PropName", "Value");

      ICurrentDataLogicCalculator catalogStoreDiskReadsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(CatalogStoreDiskReadsStatisticDataCalculator));
      catalogStoreDiskReadsCalculator.AddMappingEntry("CatalogStoreDiskReads", "PropName", "Value");
      ICurrentDataLogicCalculator temporaryStoreDiskReadsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(TemporaryStoreDiskReadsStatisticDataCalculator));
      temporaryStoreDiskReadsCalculator.AddMappingEntry("ProcessCPU", "PropName", "Value");
      ICurrentDataLogicCalculator mainStoreDiskReadsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(MainStoreDiskReadsStatisticDataCalculator));
      mainStoreDiskReadsCalculator.AddMappingEntry("ProcessCPU", "PropName", "Value");

      ICurrentDataLogicCalculator mainStoreDiskWritesCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(MainStoreDiskWritesStatisticDataCalculator));
      mainStoreDiskWritesCalculator.AddMappingEntry("ProcessCPU", "PropName", "Value");
      ICurrentDataLogicCalculator catalogStoreDiskWritesCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(CatalogStoreDiskWritesStatisticDataCalculator));
      catalogStoreDiskWritesCalculator.AddMappingEntry("CatalogStoreDiskWrites", "PropName", "Value");
      ICurrentDataLogicCalculator temporaryStoreDiskWritesCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(TemporaryStoreDiskWritesStatisticDataCalculator));
      temporaryStoreDiskWritesCalculator.AddMappingEntry("ProcessCPU", "PropName", "Value");

      ICurrentDataLogicCalculator iqThreadAvailableCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(IQThreadAvailableStatisticDataCalculator));
      iqThreadAvailableCalculator.AddMappingEntry("ProcessCPU", "PropName", "Value");
      ICurrentDataLogicCalculator iqInUseCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(IQThreadInUseStatisticDataCalculator));
      iqInUseCalculator.AddMappingEntry("ProcessCPU", "PropName", "Value");
      ICurrentDataLogicCalculator saInUseCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(SAThreadInUseStatisticDataCalculator));
      saInUseCalculator.AddMappingEntry("SAThreadsInUse", "PropName", "Value");

      // Transaction counts: total, user and INC each add their own key to the logic calculator
      // fetched for that type.
      ICurrentDataLogicCalculator totalTransactionCountCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(TotalTransactionCountStatisticDataCalculator));
      totalTransactionCountCalculator.AddMappingEntry("TotalTransactions", "PropName", "Value");
      ICurrentDataLogicCalculator userTransactionCountCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(UserTransactionCountStatisticDataCalculator));
      userTransactionCountCalculator.AddMappingEntry("UserTransactionsCount", "PropName", "Value");
      ICurrentDataLogicCalculator INCTransactionCountCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(INCTransactionCountStatisticDataCalculator));
      INCTransactionCountCalculator.AddMappingEntry("INCTransactionsCount", "PropName", "Value");

      ICurrentDataLogicCalculator curActiveLoadTableStatementsCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(typeof(ActiveLoadTableStatementsStatisticDataCalculator));
      curActiveLoadTableStatementsCalculator.AddMappingEntry("ProcessCPU", "PropName", "Value");
    }

    /// <summary>
    /// Creates one instance of each built-in calculator type and appends them to calculators; this
    /// array's order is the order GetCalculators returns and Save writes. Only the constructor
    /// calls it, once, so the list holds one object per type. A second call would append a second
    /// set with the same captions, and Load would then update both copies.
    /// </summary>
    void InitStatisticDataCalculators() {
      IStatisticDataCalculator[] builtinCalculators = new IStatisticDataCalculator[]{
                new ProcessCpuStatisticDataCalculator(),
                new UserCpuStatisticDataCalculator(),
                new SystemCpuStatisticDataCalculator(),
            
                new CatalogCacheHitsStatisticDataCalculator(),
                new TemporaryCacheHitsStatisticDataCalculator(),
                new MainCacheHitsStatisticDataCalculator(),

                new CatalogCacheReadsStatisticDataCalculator(),
                new TemporaryCacheReadsStatisticDataCalculator(),
                new MainCacheReadsStatisticDataCalculator(),

                new CurrentCatalogCacheSizeStatisticDataCalculator(),
                new CurrentMainCacheSizeStatisticDataCalculator(),
                new CurrentTemporaryCacheSizeStatisticDataCalculator(),

                new CatalogCachePinnedStatisticDataCalculator(),
                new MainCachePinnedStatisticDataCalculator(),
                new TemporaryCachePinnedStatisticDataCalculator(),

                new CatalogCachePinnedPercentageStatisticDataCalculator(),
                new TemporaryCachePinnedPercentageStatisticDataCalculator(),
                new MainCachePinnedPercentageStatisticDataCalculator(),

                new CatalogCacheInUsePercentageStatisticDataCalculator(),
                new TemporaryCacheInUsePercentageStatisticDataCalculator(),
                new MainCacheInUsePercentageStatisticDataCalculator(),

                new CatalogCacheDirtiedPercentageStatisticDataCalculator(),
                new TemporaryCacheDirtiedPercentageStatisticDataCalculator(),
                new MainCacheDirtiedPercentageStatisticDataCalculator(),

                new TotalConnectionsStatisticDataCalculator(),
                new UserConnectionsStatisticDataCalculator(),
                new INCIncomingConnectionsStatisticStatisticDataCalculator(),
                new INCOutgoingConnectionsStatisticStatisticDataCalculator(),
                new UserConnectionsPerMinuteStatisticStatisticDataCalculator(),
                new UserDisconnectionsPerMinuteStatisticStatisticDataCalculator(),
                
                new MemoryAllocatedStatisticDataCalculator(),
                new MaximumMemoryAllocatedStatisticDataCalculator(),

                new BytesReceivedStatisticDataCalculator(),
                new BytesReceivedUncompressedStatisticDataCalculator(),
                new BytesSentStatisticDataCalculator(),
                new BytesSentUncompressedStatisticDataCalculator(),
                new FreeCommunicationBuffersStatisticDataCalculator(),
                new TotalCommunicationBuffersStatisticDataCalculator(),

                new RequestsStatisticDataCalculator(),
                new UnscheduledRequestsStatisticDataCalculator(),
                new IQWaitingOperationsStatisticDataCalculator(),
                new IQActiveOperationsStatisticDataCalculator(),

                new CatalogStoreDiskReadsStatisticDataCalculator(),
                new CatalogStoreDiskWritesStatisticDataCalculator(),
                new TemporaryStoreDiskReadsStatisticDataCalculator(),
                new TemporaryStoreDiskWritesStatisticDataCalculator(),
                new MainStoreDiskReadsStatisticDataCalculator(),
                new MainStoreDiskWritesStatisticDataCalculator(),

                new IQThreadAvailableStatisticDataCalculator(),
                new IQThreadInUseStatisticDataCalculator(),
                new SAThreadInUseStatisticDataCalculator(),
                
                new TotalTransactionCountStatisticDataCalculator(),
                new UserTransactionCountStatisticDataCalculator(),
                new INCTransactionCountStatisticDataCalculator(),
                new ActiveLoadTableStatementsStatisticDataCalculator()
            };
      calculators.AddRange(builtinCalculators);
    }

    #endregion //Ctor

    #region Properties

    /// <summary>
    /// Returns the object built by the static field initializer, which the runtime runs once per
    /// application domain. Every caller therefore shares the same calculators and Visible flags.
    /// </summary>
    public static StatisticDataCalculatorManager Instance { get { return manager; } }

    #endregion //Properties

    #region Interfaces

    /// <summary>
    /// Copies the list into a new array on each call. Adding to or removing from that array leaves
    /// the manager unchanged, but its elements are the live calculator objects, so setting Visible
    /// on them changes what Save writes.
    /// </summary>
    public IStatisticDataCalculator[] GetCalculators() {
      return calculators.ToArray();
    }

    /// <summary>
    /// Writes every calculator object, in list order, to calculators.dat through
    /// ObjectSerializeHelper; Load later applies only Caption and Visible from it. Nothing in this
    /// class calls Save, so changes from RestoreDefaults or from callers persist only when a caller
    /// invokes it.
    /// </summary>
    public void Save() {
      ObjectSerializeHelper.SerializeToFile(CalculatorsFileName, GetCalculators());
    }

    /// <summary>
    /// Applies saved visibility to the existing calculators by matching captions; it does not
    /// replace the list with the deserialized objects, which are dropped once the loop ends. The
    /// cast throws InvalidCastException if the file holds anything other than an
    /// IStatisticDataCalculator array, and a null result fails at Length.
    /// </summary>
    public void Load() {
      IStatisticDataCalculator[] builtinCalculators = (IStatisticDataCalculator[])ObjectSerializeHelper.DeserializeFromFile(CalculatorsFileName);

      // Nested loop over saved and live entries: with 55 live calculators and a file of the same
      // size, that is 55 × 55 = 3,025 Caption comparisons per Load. Every live calculator with an
      // equal caption is updated, and a saved caption with no live match changes nothing.
      for (int i = 0; i < builtinCalculators.Length; i++) {
        string caption = builtinCalculators[i].Caption;
        foreach (IStatisticDataCalculator optionsInfo in calculators) {
          // string.Equals is ordinal and case-sensitive here, so "Total connections" does not
          // match "Total Connections" and that saved flag is ignored. Changing what a calculator
          // reports as Caption therefore drops its saved visibility on the next Load.
          if (caption.Equals(optionsInfo.Caption)) {
            optionsInfo.Visible = builtinCalculators[i].Visible;
          }
        }
      }
    }

    /// <summary>
    /// Sets each calculator's Visible to whether its exact runtime type is listed in
    /// defaultCalculators. For example, TotalConnectionsStatisticDataCalculator becomes true and
    /// UserConnectionsStatisticDataCalculator becomes false. Only the live objects change; call
    /// Save to persist the result.
    /// </summary>
    public void RestoreDefaults() {
      IStatisticDataCalculator[] optionsInfos = GetCalculators();
      foreach (IStatisticDataCalculator optionsInfo in optionsInfos) {
        if (!defaultCalculators.Contains(optionsInfo.GetType())) {
          optionsInfo.Visible = false;
        }
        else {
          optionsInfo.Visible = true;
        }
      }
    }

    #endregion //Interfaces
  }

  #endregion //StatisticDataCalculatorManager


  #region SystemCpuStatisticDataCalculator

  /// <summary>
  /// Reports system CPU as a percentage with the '%' suffix and IsTimeRelative false. The manager
  /// registers a CpuCurrentDataLogicCalculator keyed on CPU Sys Seconds for this type. It is not in
  /// the default-visible set.
  /// </summary>
  [Serializable]
  public class SystemCpuStatisticDataCalculator : StatisticDataCalculatorBase {
    public SystemCpuStatisticDataCalculator()
        : base("Process CPU System", "IQ process CPU system usage in percentage.") {
    }

    protected override string DisSuffix {
      get {
        return "%";
      }
    }

    public override string Category {
      get {
        return "CPU Usage";
      }
    }

    protected override bool IsTimeRelative {
      get {
        return false;
      }
    }
  }

  #endregion //SystemCpuStatisticDataCalculator

  #region TemporaryCacheDirtiedPercentageStatisticDataCalculator

  /// <summary>
  /// Overrides DisSuffix and Category but not IsTimeRelative, so the base class value applies. The
  /// in-use and pinned percentage calculators below return false for it.
  /// </summary>
  [Serializable]
  public class TemporaryCacheDirtiedPercentageStatisticDataCalculator : StatisticDataCalculatorBase {
    public TemporaryCacheDirtiedPercentageStatisticDataCalculator()
            : base("Temporary Cache Dirtied Percentage", "Percentage of temporary cache dirtied.") {
    }

    protected override string DisSuffix {
      get {
        return "%";
      }
    }

    public override string Category {
      get {
        return "Cache Statistics";
      }
    }

  }

  #endregion //TemporaryCacheDirtiedPercentageStatisticDataCalculator

  #region TemporaryCacheHitsStatisticDataCalculator

  /// <summary>
  /// Overrides only Category, leaving DisSuffix and IsTimeRelative to the base class. It is not
  /// among the defaults, so it shows only when a caller or Load sets Visible to true.
  /// </summary>
  [Serializable]
  public class TemporaryCacheHitsStatisticDataCalculator : StatisticDataCalculatorBase {
    public TemporaryCacheHitsStatisticDataCalculator()
            : base("Temporary Cache Hits", "Number of temporary cache hits per second.") {
    }

    public override string Category {
      get {
        return "Cache Statistics";
      }
    }
  }

  #endregion //TemporaryCacheHitsStatisticDataCalculator

  #region TemporaryCacheInUsePercentageStatisticDataCalculator

  /// <summary>
  /// Percentage calculator with the '%' suffix and IsTimeRelative false, grouped under "Cache
  /// Statistics" like the other cache calculators in this file.
  /// </summary>
  [Serializable]
  public class TemporaryCacheInUsePercentageStatisticDataCalculator : StatisticDataCalculatorBase {
    public TemporaryCacheInUsePercentageStatisticDataCalculator()
            : base("Temporary Cache In Use Percentage", "Percentage of temporary cache in use.") {
    }

    protected override string DisSuffix {
      get {
        return "%";
      }
    }

    public override string Category {
      get {
        return "Cache Statistics";
      }
    }

    protected override bool IsTimeRelative {
      get {
        return false;
      }
    }
  }

  #endregion //TemporaryCacheInUsePercentageStatisticDataCalculator

  #region TemporaryCachePinnedPercentageStatisticDataCalculator

  /// <summary>
  /// DisSuffix is " %" with a leading space, unlike the "%" returned by the other percentage
  /// calculators in this file, so the suffix string differs by that space.
  /// </summary>
  [Serializable]
  public class TemporaryCachePinnedPercentageStatisticDataCalculator : StatisticDataCalculatorBase {
    public TemporaryCachePinnedPercentageStatisticDataCalculator()
            : base("Temporary Cache Pinned Percentage", "Percentage of temporary cache pinned.") {
    }

    protected override string DisSuffix {
      get {
        return " %";
      }
    }

    public override string Category {
      get {
        return "Cache Statistics";
      }
    }

    protected override bool IsTimeRelative {
      get {
        return false;
      }
    }
  }

  #endregion //TemporaryCachePinnedPercentageStatisticDataCalculator

  #region TemporaryCachePinnedStatisticDataCalculator

  /// <summary>
  /// Counts pinned pages with the " p" suffix and IsTimeRelative false. The order of the Category
  /// and DisSuffix overrides within the class has no effect.
  /// </summary>
  [Serializable]
  public class TemporaryCachePinnedStatisticDataCalculator : StatisticDataCalculatorBase {
    public TemporaryCachePinnedStatisticDataCalculator()
            : base("Temporary Cache Pinned", "Number of pinned temporary cache pages.") {
    }

    public override string Category {
      get {
        return "Cache Statistics";
      }
    }

    protected override string DisSuffix {
      get {
        return " p";
      }
    }

    protected override bool IsTimeRelative {
      get {
        return false;
      }
    }
  }

  #endregion //TemporaryCachePinnedStatisticDataCalculator

  #region TemporaryCacheReadsStatisticDataCalculator

  /// <summary>
  /// Like the cache-hits calculator above, it overrides only Category. The manager adds the
  /// CacheRead key to the logic calculator fetched for this type.
  /// </summary>
  [Serializable]
  public class TemporaryCacheReadsStatisticDataCalculator : StatisticDataCalculatorBase {
    public TemporaryCacheReadsStatisticDataCalculator()
            : base("Temporary Cache Reads", "Number of temporary cache reads per second.") {
    }

    public override string Category {
      get {
        return "Cache Statistics";
      }
    }
  }

  #endregion // TemporaryCacheReadsStatisticDataCalculator

  #region TemporaryStoreDiskReadsStatisticDataCalculator

  /// <summary>
  /// Uses the " KB" suffix and the "Store I/O Statistics" category, and leaves IsTimeRelative to
  /// the base class.
  /// </summary>
  [Serializable]
  public class TemporaryStoreDiskReadsStatisticDataCalculator : StatisticDataCalculatorBase {
    public TemporaryStoreDiskReadsStatisticDataCalculator()
            : base("Temporary Store Disk Reads", "Number of kilobytes per second that have been read from the temporary store.") {
    }

    protected override string DisSuffix {
      get {
        return " KB";
      }
    }

    public override string Category {
      get {
        return "Store I/O Statistics";
      }
    }

  }

  #endregion //TemporaryStoreDiskReadsStatisticDataCalculator

  #region TemporaryStoreDiskWritesStatisticDataCalculator

  /// <summary>
  /// Writes counterpart of the temporary store reads calculator: same " KB" suffix and category,
  /// with IsTimeRelative left to the base class.
  /// </summary>
  [Serializable]
  public class TemporaryStoreDiskWritesStatisticDataCalculator : StatisticDataCalculatorBase {
    public TemporaryStoreDiskWritesStatisticDataCalculator()
            : base("Temporary Store Disk Writes", "Number of kilobytes per second that have been written to the temporary store.") {
    }

    protected override string DisSuffix {
      get {
        return " KB";
      }
    }

    public override string Category {
      get {
        return "Store I/O Statistics";
      }
    }

  }

  #endregion //TemporaryStoreDiskWritesStatisticDataCalculator

  #region TotalCommunicationBuffersStatisticDataCalculator

  /// <summary>
  /// Category text is "NetWork Statistics", spelled with that capital W. IsTimeRelative is false
  /// and DisSuffix is not overridden.
  /// </summary>
  [Serializable]
  public class TotalCommunicationBuffersStatisticDataCalculator : StatisticDataCalculatorBase {
    public TotalCommunicationBuffersStatisticDataCalculator()
            : base("Total Communication Buffers", "Number of network communication buffers.") {
    }

    public override string Category {
      get {
        return "NetWork Statistics";
      }
    }

    protected override bool IsTimeRelative {
      get {
        return false;
      }
    }

  }

  #endregion //TotalCommunicationBuffersStatisticDataCalculator

  #region TotalConnectionsStatisticDataCalculator

  /// <summary>
  /// One of the six default-visible types: it is listed in defaultCalculators and switched on by
  /// the constructor's first-run branch. Its "Connection Statistic" category is shared with the
  /// three other connection calculators in this file, and IsTimeRelative is false.
  /// </summary>
  [Serializable]
  public class TotalConnectionsStatisticDataCalculator : StatisticDataCalculatorBase {
    public TotalConnectionsStatisticDataCalculator()
            : base("Total Connections", "Total number of connections including User and INC connections.") {
    }

    public override string Category {
      get {
        return "Connection Statistic";
      }
    }

    protected override bool IsTimeRelative {
      get {
        return false;
      }
    }
  }

  #endregion //TotalConnectionsStatisticDataCalculator

  #region TotalTransactionCountStatisticDataCalculator

  /// <summary>
  /// IsTimeRelative is false, and the category "Transaction Statistics" is shared with
  /// UserTransactionCountStatisticDataCalculator at the end of the file.
  /// </summary>
  [Serializable]
  public class TotalTransactionCountStatisticDataCalculator : StatisticDataCalculatorBase {
    public TotalTransactionCountStatisticDataCalculator()
            : base("Total Transaction Count", "Total number of transactions including user and INC transactions.") {
    }

    public override string Category {
      get {
        return "Transaction Statistics";
      }
    }

    protected override bool IsTimeRelative {
      get {
        return false;
      }
    }
  }

  #endregion //TotalTransactionCountStatisticDataCalculator

  #region UnscheduledRequestsStatisticDataCalculator

  /// <summary>
  /// Overrides only Category, as "Request Statistics"; DisSuffix and IsTimeRelative come from the
  /// base class.
  /// </summary>
  [Serializable]
  public class UnscheduledRequestsStatisticDataCalculator : StatisticDataCalculatorBase {
    public UnscheduledRequestsStatisticDataCalculator()
            : base("Unscheduled Requests", "Number of requests that are currently queued up waiting for an available server thead.") {
    }

    public override string Category {
      get {
        return "Request Statistics";
      }
    }
  }

  #endregion //UnscheduledRequestsStatisticDataCalculator

  #region UserConnectionsPerMinuteStatisticStatisticDataCalculator

  /// <summary>
  /// Overrides only Category, so unlike UserConnectionsStatisticDataCalculator it does not force
  /// IsTimeRelative to false.
  /// </summary>
  [Serializable]
  public class UserConnectionsPerMinuteStatisticStatisticDataCalculator : StatisticDataCalculatorBase {
    public UserConnectionsPerMinuteStatisticStatisticDataCalculator()
            : base("User Connections Per Minute", "Number of user connections per minute.") {
    }

    public override string Category {
      get {
        return "Connection Statistic";
      }
    }
  }

  #endregion //UserConnectionsPerMinuteStatisticStatisticDataCalculator

  #region UserConnectionsStatisticDataCalculator

  /// <summary>
  /// IsTimeRelative is false and the category is "Connection Statistic". The manager adds the
  /// UserConnections key to the logic calculator fetched for this type.
  /// </summary>
  [Serializable]
  public class UserConnectionsStatisticDataCalculator : StatisticDataCalculatorBase {
    public UserConnectionsStatisticDataCalculator()
            : base("User Connections", "Number of user connections.") {
    }

    public override string Category {
      get {
        return "Connection Statistic";
      }
    }

    protected override bool IsTimeRelative {
      get {
        return false;
      }
    }
  }

  #endregion //UserConnectionsStatisticDataCalculator

  #region UserCpuStatisticDataCalculator

  /// <summary>
  /// User CPU counterpart of SystemCpuStatisticDataCalculator, with the same suffix, category and
  /// false IsTimeRelative. Its own CpuCurrentDataLogicCalculator is registered on the CPU User
  /// Seconds key.
  /// </summary>
  [Serializable]
  public class UserCpuStatisticDataCalculator : StatisticDataCalculatorBase {
    public UserCpuStatisticDataCalculator()
        : base("Process CPU User", "IQ process CPU user usage in percentage.") {
    }

    protected override string DisSuffix {
      get {
        return "%";
      }
    }

    public override string Category {
      get {
        return "CPU Usage";
      }
    }
    protected override bool IsTimeRelative {
      get {
        return false;
      }
    }
  }

  #endregion //UserCpuStatisticDataCalculator

  #region UserDisconnectionsPerMinuteStatisticStatisticDataCalculator

  /// <summary>
  /// Same shape as UserConnectionsPerMinuteStatisticStatisticDataCalculator: only Category is
  /// overridden, so DisSuffix and IsTimeRelative come from the base class.
  /// </summary>
  [Serializable]
  public class UserDisconnectionsPerMinuteStatisticStatisticDataCalculator : StatisticDataCalculatorBase {
    public UserDisconnectionsPerMinuteStatisticStatisticDataCalculator()
            : base("User Disconnections Per Minute", "Number of user disconnections per minute.") {
    }

    public override string Category {
      get {
        return "Connection Statistic";
      }
    }
  }

  #endregion //UserDisconnectionsPerMinuteStatisticStatisticDataCalculator

  #region UserTransactionCountStatisticDataCalculator

  /// <summary>
  /// IsTimeRelative is false, with the category "Transaction Statistics". It is not
  /// default-visible, so RestoreDefaults sets its Visible to false.
  /// </summary>
  [Serializable]
  public class UserTransactionCountStatisticDataCalculator : StatisticDataCalculatorBase {
    public UserTransactionCountStatisticDataCalculator()
            : base("User Transaction Count", "Total number of active transactions.") {
    }

    public override string Category {
      get {
        return "Transaction Statistics";
      }
    }

    protected override bool IsTimeRelative {
      get {
        return false;
      }
    }
  }

  #endregion //UserTransactionCountStatisticDataCalculator
}
