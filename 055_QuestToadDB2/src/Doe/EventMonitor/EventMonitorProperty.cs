/*
 * Presents an event monitor definition as a set of editable properties. Each event type is a
 * boolean whose getter checks the shared EventTypes list and whose setter goes through
 * UpdateEventTypes, which also adjusts TargetType to fit the chosen events. Editing starts with
 * MapOriginalCnsObjectToControls on a fresh instance, which fills EventTypes from the definition
 * and expands the deadlock levels. It ends with MapControlsToTargetCnsObject, which collapses
 * those levels and writes every value back. PropertyFilter, ForceReadOnly and the filter methods
 * named in EnumFilter attributes decide what is shown, locked or offered, based on the selected
 * events, TargetType and the server version of the connection.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.GlobalizedProperties;
using DorleRia.Schema.DB2.DBModel;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using Quest.Toad.DB2.FTP;
using Quest.Toad.FTP;
namespace Quest.Toad.DB2.Doe.EventMonitor
{
    /// <summary>
    /// Deadlock types form a chain in which each later level implies the earlier ones: Deadlocks,
    /// DeadlocksWithDetails, DeadlocksWithDetailsHistory, DeadlocksWithDetailsHistoryValues.
    /// EventTypes may hold only the highest level picked, so the deadlock getters rebuild the lower
    /// levels by OR-ing in the higher ones.
    /// </summary>
    class EventMonitorProperty : BaseObjectProperties, IFTPContext
    {
        /// <summary>
        /// The four category constants differ by their leading tabs and spaces as well as their
        /// text. Every property of a group refers to the same constant, so changing the whitespace
        /// changes the category key the whole group shares.
        /// </summary>
        private const string EventTypesCat = " General Event Types";
        private const string WlmEventTypesCat = "\t WLM Event Types";
        private const string OtherEventTypesCat = "\t\t Other Event Types";
        private const string GeneralTypesCat = "\t\t\t General";
        /// <summary>
        /// Backing fields for the IFTPContext members at the end of the class. The user, password
        /// and directory getters turn a null or empty field into String.Empty.
        /// </summary>
        ToadFTPConnection ftp = null;
        private string dBHostName;
        private string ftpUserid = null;
        private string ftpPassword = null;
        private string ftpSelectedDirectory = null;

        /// <summary>
        /// Connection is kept for the version checks in PropertyFilter, ForceReadOnly and
        /// TargetTypeFilter. TargetType is not set here and keeps its enum default until a mapping
        /// or an event choice changes it.
        /// </summary>
        public EventMonitorProperty(Toad.Db.IConnection conn)
        {
            this.Connection = conn;
            this.EventTypes = new List<CNS2EventMonitor_UDB.EventMonitorTypeInd>();
            this.IOMode = default(CNS2EventMonitor_UDB.IOModeInd);
            this.WriteMode = default(CNS2EventMonitor_UDB.WriteModeInd);
        }

        #region implementation

        /// <summary>
        /// Loads a definition into the properties. EventTypes is appended to, not cleared, so this
        /// expects a freshly constructed instance. Only fields that apply to the definition's
        /// target type are copied; the rest keep their constructor defaults.
        /// </summary>
        public void MapOriginalCnsObjectToControls(CNS2EventMonitor_UDB obj)
        {
            this.EventTypes.AddRange(obj.Events.Select(e => e.Type));
            // Expands the deadlock chain so every implied level is present. For example, a
            // definition holding only DeadlocksWithDetailsHistory leaves EventTypes as
            // DeadlocksWithDetailsHistory, Deadlocks, DeadlocksWithDetails.
            AddRedundantDeadlockSubtypes(EventTypes);

            this.TargetType = obj.TargetType;
            if (this.TargetType == CNS2EventMonitor_UDB.TargetTypeInd.File)
            {
                // File and Pipe targets both keep their name in TargetName; it lands in PathName
                // or PipeName depending on the type.
                this.PathName = obj.TargetName;
                this.MaxFiles = obj.MaxFiles;
                this.MaxFileSize = obj.MaxFileSize;
                this.WriteMode = obj.WriteMode;
            }
            else if (this.TargetType == CNS2EventMonitor_UDB.TargetTypeInd.Pipe)
                this.PipeName = obj.TargetName;
            // Table and File targets both carry buffer size and I/O mode, so this test is kept
            // apart from the File/Pipe branch above.
            if (this.TargetType == CNS2EventMonitor_UDB.TargetTypeInd.Table ||
                this.TargetType == CNS2EventMonitor_UDB.TargetTypeInd.File)
            {
                this.BufferSize = obj.BufferSize;
                this.IOMode = obj.IOMode;
            }
            // Autostart, partition number and scope are copied for every target type.
            this.Autostart = obj.Autostarted;
            this.DbPartitionNum = obj.DbPartitionNum;
            this.MonScope = obj.MonScope;
        }

        /// <summary>
        /// Writes the edited properties back. The event list on obj is rebuilt from scratch, so the
        /// result reflects EventTypes alone. Target-specific fields follow the same branches as
        /// loading. Fields that do not apply to the chosen target are left as they were on obj
        /// rather than reset.
        /// </summary>
        public void MapControlsToTargetCnsObject(CNS2EventMonitor_UDB obj)
        {
            obj.Events.Clear();
            // RemoveRedundantDeadlockSubtyped works on a copy, so EventTypes keeps its expanded
            // form and this method can run again with the same result.
            foreach (CNS2EventMonitor_UDB.EventMonitorTypeInd et in RemoveRedundantDeadlockSubtyped(EventTypes))
                obj.Events.Add(new CNS2EventMonitor_UDB.Event(et));
            obj.TargetType = TargetType;

            if (this.TargetType == CNS2EventMonitor_UDB.TargetTypeInd.File)
            {
                obj.TargetName = PathName;
                obj.MaxFiles = this.MaxFiles;
                obj.MaxFileSize = this.MaxFileSize;
                obj.WriteMode = this.WriteMode;
            }
            else if (this.TargetType == CNS2EventMonitor_UDB.TargetTypeInd.Pipe)
                obj.TargetName = PipeName;
            if (this.TargetType == CNS2EventMonitor_UDB.TargetTypeInd.Table ||
                this.TargetType == CNS2EventMonitor_UDB.TargetTypeInd.File)
            {
                obj.BufferSize = this.BufferSize;
                obj.IOMode = this.IOMode;
            }
            obj.Autostarted = this.Autostart;
            obj.DbPartitionNum = this.DbPartitionNum;
            obj.MonScope = this.MonScope;
        }

        private void AddRedundantDeadlockSubtypes(List<CNS2EventMonitor_UDB.EventMonitorTypeInd> eventTypes)
        {
            // The chain is tested from the top level down, and only the branch for the highest
            // level present runs.
            if (eventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistoryValues))
            {
                eventTypes.AddRange(new[]
				                    	{
				                    		CNS2EventMonitor_UDB.EventMonitorTypeInd.Deadlocks,
				                    		CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetails,
				                    		CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistory,
				                    	});
            }
            else if (eventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistory))
            {
                eventTypes.AddRange(new[]
				                    	{
				                    		CNS2EventMonitor_UDB.EventMonitorTypeInd.Deadlocks,
				                    		CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetails,
				                    	});
            }
            else if (EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetails))
            {
                EventTypes.Add(CNS2EventMonitor_UDB.EventMonitorTypeInd.Deadlocks);
            }
        }

        /// <summary>
        /// Inverse of AddRedundantDeadlockSubtypes. It keeps the highest deadlock level present and
        /// removes the levels below it from a new list, leaving the argument unchanged. For
        /// example, Deadlocks, DeadlocksWithDetails, DeadlocksWithDetailsHistory, Tables becomes
        /// DeadlocksWithDetailsHistory, Tables.
        /// </summary>
        private List<CNS2EventMonitor_UDB.EventMonitorTypeInd> RemoveRedundantDeadlockSubtyped(List<CNS2EventMonitor_UDB.EventMonitorTypeInd> eventTypes)
        {
            List<CNS2EventMonitor_UDB.EventMonitorTypeInd> retVal = new List<CNS2EventMonitor_UDB.EventMonitorTypeInd>(eventTypes);
            if (retVal.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistoryValues))
            {
                foreach (CNS2EventMonitor_UDB.EventMonitorTypeInd item in new[]
                                                                    {
                                                                        CNS2EventMonitor_UDB.EventMonitorTypeInd.Deadlocks,
                                                                        CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetails,
                                                                        CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistory,
                                                                    })
                {
                    retVal.Remove(item);
                }
            }
            else if (retVal.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistory))
            {
                foreach (CNS2EventMonitor_UDB.EventMonitorTypeInd item in new[]
                                                                    {
                                                                        CNS2EventMonitor_UDB.EventMonitorTypeInd.Deadlocks,
                                                                        CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetails,
                                                                    })
                {
                    retVal.Remove(item);
                }
            }
            else if (retVal.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetails))
            {
                retVal.Remove(CNS2EventMonitor_UDB.EventMonitorTypeInd.Deadlocks);
            }
            return retVal;
        }

        /// <summary>
        /// Single entry point for every event-type setter. On inclusion, the type is appended only
        /// when IsGeneral() is true for it and the list is empty or its first entry is general;
        /// otherwise the list is cleared first. A non-general type therefore always ends up alone,
        /// and a general type picked while a non-general one leads the list replaces it.
        /// </summary>
        private void UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd eventType, bool isIncluded)
        {
            if (isIncluded)
            {
                if (eventType.IsGeneral() && (EventTypes.Count == 0 || EventTypes[0].IsGeneral()))
                {
                    EventTypes.Add(eventType);
                }
                else
                {
                    EventTypes.Clear();
                    EventTypes.Add(eventType);
                }
				// After an inclusion TargetType is adjusted. Locking, both package cache types and
				// UnitOfWork force UnformattedEventTable, and ChangeHistory forces Table. Any
				// other type moves an UnformattedEventTable target back to Table and leaves File,
				// Pipe or Table as chosen.
				switch (eventType)
                {
					case CNS2EventMonitor_UDB.EventMonitorTypeInd.Locking:
					case CNS2EventMonitor_UDB.EventMonitorTypeInd.PackageCache:
					case CNS2EventMonitor_UDB.EventMonitorTypeInd.PackageCacheDetailed:
					case CNS2EventMonitor_UDB.EventMonitorTypeInd.UnitOfWork:
						TargetType = CNS2EventMonitor_UDB.TargetTypeInd.UnformattedEventTable;
						break;
					case CNS2EventMonitor_UDB.EventMonitorTypeInd.ChangeHistory:
						TargetType = CNS2EventMonitor_UDB.TargetTypeInd.Table;
						break;
					default:
						if (TargetType == CNS2EventMonitor_UDB.TargetTypeInd.UnformattedEventTable)
							TargetType = CNS2EventMonitor_UDB.TargetTypeInd.Table;
						break;
                }
            }
            else
            {
                // Removal cascades so the getters agree with the box just cleared. The deadlock
                // getters OR in every higher level, so clearing one level must also drop all
                // levels above it, or the cleared box would still read true.
                EventTypes.Remove(eventType);
                switch (eventType)
                {
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.Deadlocks:
                        EventTypes.Remove(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetails);
                        EventTypes.Remove(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistory);
                        EventTypes.Remove(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistoryValues);
                        break;
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetails:
                        EventTypes.Remove(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistory);
                        EventTypes.Remove(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistoryValues);
                        break;
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistory:
                        EventTypes.Remove(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistoryValues);
                        break;
                    // Clearing the detailed option falls back to plain PackageCache instead of
                    // dropping package cache entirely.
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.PackageCacheDetailed:
                        EventTypes.Add(CNS2EventMonitor_UDB.EventMonitorTypeInd.PackageCache);
                        break;
                    // PackageCacheET also reads true while PackageCacheDetailed is present, so the
                    // detailed type is removed along with it.
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.PackageCache:
                        EventTypes.Remove(CNS2EventMonitor_UDB.EventMonitorTypeInd.PackageCacheDetailed);
                        break;
                }
            }
        }
        #endregion implementation

        #region public properties

        /// <summary>
        /// Shared selection behind all event-type booleans and the two mapping methods. It is
        /// hidden from the grid and changed only through those members.
        /// </summary>
        [Browsable(false)]
        public List<CNS2EventMonitor_UDB.EventMonitorTypeInd> EventTypes { get; private set; }

        #region General Events

        [GlobalizedNameAttribute("Database")]
        [GlobalizedCategoryAttribute(EventTypesCat)]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        public bool DatabaseET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.Database);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.Database, value);
            }
        }

        [GlobalizedNameAttribute("Tables")]
        [GlobalizedCategoryAttribute(EventTypesCat)]
        [PropertyOrder(10)]
        [PropertyChange(true)]
        public bool TablesET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.Tables);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.Tables, value);
            }
        }

        /// <summary>
        /// Reads true when any deadlock level is present, since after a user choice the list may
        /// hold only a higher level. Setting it true adds just Deadlocks.
        /// </summary>
        [GlobalizedNameAttribute("Deadlocks")]
        [GlobalizedCategoryAttribute(EventTypesCat)]
        [PropertyOrder(20)]
        [PropertyChange(true)]
        public bool DeadlocksET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.Deadlocks) ||
                    DeadlocksETWithDetails ||
                    DeadlocksETWithDetailsHistory ||
                    DeadlocksETWithDetailsHistoryValues;
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.Deadlocks, value);
            }
        }

        /// <summary>
        /// The display names gain one leading space per deadlock level. The getter reads true when
        /// this level or any higher level is present.
        /// </summary>
        [GlobalizedNameAttribute(@" With details")]
        [GlobalizedCategoryAttribute(EventTypesCat)]
        [PropertyOrder(21)]
        [PropertyChange(true)]
        public bool DeadlocksETWithDetails
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetails) ||
                    DeadlocksETWithDetailsHistory ||
                    DeadlocksETWithDetailsHistoryValues;
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetails, value);
            }
        }

        /// <summary>
        /// Reads true when History or Values is present; Values is the only level above it.
        /// </summary>
        [GlobalizedNameAttribute("  History")]
        [GlobalizedCategoryAttribute(EventTypesCat)]
        [PropertyOrder(22)]
        [PropertyChange(true)]
        public bool DeadlocksETWithDetailsHistory
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistory) ||
                    DeadlocksETWithDetailsHistoryValues;
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistory, value);
            }
        }

        [GlobalizedNameAttribute("   Values")]
        [GlobalizedCategoryAttribute(EventTypesCat)]
        [PropertyOrder(23)]
        [PropertyChange(true)]
        public bool DeadlocksETWithDetailsHistoryValues
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistoryValues);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.DeadlocksWithDetailsHistoryValues, value);
            }
        }

        [GlobalizedNameAttribute("Tablespaces")]
        [GlobalizedCategoryAttribute(EventTypesCat)]
        [PropertyOrder(30)]
        [PropertyChange(true)]
        public bool TablespacesET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.Tablespaces);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.Tablespaces, value);
            }
        }

        [GlobalizedNameAttribute("Bufferpools")]
        [GlobalizedCategoryAttribute(EventTypesCat)]
        [PropertyOrder(40)]
        [PropertyChange(true)]
        public bool BufferpoolsET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.Bufferpools);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.Bufferpools, value);
            }
        }

        [GlobalizedNameAttribute("Connections")]
        [GlobalizedCategoryAttribute(EventTypesCat)]
        [PropertyOrder(50)]
        [PropertyChange(true)]
        public bool ConnectionsET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.Connections);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.Connections, value);
            }
        }

        [GlobalizedNameAttribute("Statements")]
        [GlobalizedCategoryAttribute(EventTypesCat)]
        [PropertyOrder(60)]
        [PropertyChange(true)]
        public bool StatementsET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.Statements);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.Statements, value);
            }
        }

        [GlobalizedNameAttribute("Transactions")]
        [GlobalizedCategoryAttribute(EventTypesCat)]
        [PropertyOrder(70)]
        [PropertyChange(true)]
        public bool TransactionsET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.Transactions);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.Transactions, value);
            }
        }

        #endregion General Events

        #region WLM Events

        [GlobalizedNameAttribute("Activities")]
        [GlobalizedCategoryAttribute(WlmEventTypesCat)]
        [PropertyOrder(10)]
        [PropertyChange(true)]
        public bool ActivitiesET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.Activities);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.Activities, value);
            }
        }

        [GlobalizedNameAttribute("Threshold Violations")]
        [GlobalizedCategoryAttribute(WlmEventTypesCat)]
        [PropertyOrder(20)]
        [PropertyChange(true)]
        public bool ThresholdViolationsET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.ThresholdViolations);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.ThresholdViolations, value);
            }
        }

        [GlobalizedNameAttribute("Statistics")]
        [GlobalizedCategoryAttribute(WlmEventTypesCat)]
        [PropertyOrder(30)]
        [PropertyChange(true)]
        public bool StatisticsET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.Statistics);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.Statistics, value);
            }
        }

        #endregion WLM Events

        #region Other Events

        [GlobalizedNameAttribute("Locking")]
        [GlobalizedCategoryAttribute(OtherEventTypesCat)]
        [PropertyOrder(10)]
        [PropertyChange(true)]
        public bool LockingET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.Locking);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.Locking, value);
            }
        }

        /// <summary>
        /// Reads true when either package cache type is present, so selecting the detailed option
        /// also shows this one as selected.
        /// </summary>
        [GlobalizedNameAttribute("Package Cache")]
        [GlobalizedCategoryAttribute(OtherEventTypesCat)]
        [PropertyOrder(20)]
        [PropertyChange(true)]
        public bool PackageCacheET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.PackageCache) ||
                    PackageCacheDetailedET;
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.PackageCache, value);
            }
        }

        [GlobalizedNameAttribute(" Collect Detailed Data")]
        [GlobalizedCategoryAttribute(OtherEventTypesCat)]
        [PropertyOrder(21)]
        [PropertyChange(true)]
        public bool PackageCacheDetailedET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.PackageCacheDetailed);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.PackageCacheDetailed, value);
            }
        }

        [GlobalizedNameAttribute("Unit of Work")]
        [GlobalizedCategoryAttribute(OtherEventTypesCat)]
        [PropertyOrder(30)]
        [PropertyChange(true)]
        public bool UnitOfWorkET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.UnitOfWork);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.UnitOfWork, value);
            }
        }

        [GlobalizedNameAttribute("Change History")]
        [GlobalizedCategoryAttribute(OtherEventTypesCat)]
        [PropertyOrder(40)]
        [PropertyChange(true)]
        public bool ChangeHistoryET
        {
            get
            {
                return EventTypes.Contains(CNS2EventMonitor_UDB.EventMonitorTypeInd.ChangeHistory);
            }
            set
            {
                UpdateEventTypes(CNS2EventMonitor_UDB.EventMonitorTypeInd.ChangeHistory, value);
            }
        }

        #endregion Other Events

        /// <summary>
        /// UpdateEventTypes rewrites this as events are chosen. The values offered come from
        /// TargetTypeFilter, which the EnumFilter attribute names by string.
        /// </summary>
        [GlobalizedNameAttribute("Target type")]
        [GlobalizedCategoryAttribute(GeneralTypesCat)]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("TargetTypeFilter")]
        public CNS2EventMonitor_UDB.TargetTypeInd TargetType { get; set; }
        /// <summary>
        /// UnformattedEventTable is offered only on servers with major version 10 or later, and
        /// only while Locking, package cache or UnitOfWork is selected. File and Pipe are withheld
        /// while any of those three is selected; every other value is always offered. For example,
        /// on version 9.7 with Locking chosen, UpdateEventTypes still sets UnformattedEventTable,
        /// and ForceReadOnly then locks the field.
        /// </summary>
        public bool TargetTypeFilter(CNS2EventMonitor_UDB.TargetTypeInd value)
        {
			switch (value)
			{
				case CNS2EventMonitor_UDB.TargetTypeInd.UnformattedEventTable:
					return Connection.Version.Major >= 10 && (LockingET || PackageCacheET || UnitOfWorkET);
				case CNS2EventMonitor_UDB.TargetTypeInd.File:
				case CNS2EventMonitor_UDB.TargetTypeInd.Pipe:
					return (!LockingET && !PackageCacheET && !UnitOfWorkET);
				default:
					return true;
			}
        }

        /// <summary>
        /// Holds the File target's name. The mapping methods move it through TargetName, the same
        /// field PipeName uses for Pipe targets.
        /// </summary>
        [GlobalizedNameAttribute("Path name")]
        [GlobalizedCategoryAttribute(GeneralTypesCat)]
        [PropertyOrder(5)]
        [Editor(typeof(FTPFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string PathName { get; set; }

        [GlobalizedNameAttribute("Pipe name")]
        [GlobalizedCategoryAttribute(GeneralTypesCat)]
        [PropertyOrder(6)]
        public string PipeName { get; set; }

        /// <summary>
        /// PropertyFilter replaces a zero here with 4 the first time this property becomes visible.
        /// </summary>
        [GlobalizedNameAttribute("Buffer size")]
        [GlobalizedCategoryAttribute(GeneralTypesCat)]
        [PropertyOrder(10)]
        public int BufferSize { get; set; }

        [GlobalizedNameAttribute("I/O mode")]
        [GlobalizedCategoryAttribute(GeneralTypesCat)]
        [PropertyOrder(20)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("IOModeFilter")]
        public CNS2EventMonitor_UDB.IOModeInd IOMode { get; set; }
        /// <summary>
        /// NONBLOCKED is withheld while Activities is selected; every other I/O mode stays
        /// available.
        /// </summary>
        public bool IOModeFilter(CNS2EventMonitor_UDB.IOModeInd value)
        {
            return !(value == CNS2EventMonitor_UDB.IOModeInd.NONBLOCKED && ActivitiesET);
        }

        [GlobalizedNameAttribute("Max number of files")]
        [GlobalizedCategoryAttribute(GeneralTypesCat)]
        [PropertyOrder(30)]
        public int MaxFiles { get; set; }

        [GlobalizedNameAttribute("Max file size")]
        [GlobalizedCategoryAttribute(GeneralTypesCat)]
        [PropertyOrder(40)]
        public int MaxFileSize { get; set; }

        [GlobalizedNameAttribute("Write mode")]
        [GlobalizedCategoryAttribute(GeneralTypesCat)]
        [PropertyOrder(50)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("WriteModeFilter")]
        public CNS2EventMonitor_UDB.WriteModeInd WriteMode { get; set; }
        /// <summary>
        /// Every write mode is offered. The EnumFilter attribute on WriteMode refers to this method
        /// by name.
        /// </summary>
        public bool WriteModeFilter(CNS2EventMonitor_UDB.WriteModeInd value)
        {
            return true;
        }

        [GlobalizedNameAttribute("Autostart")]
        [GlobalizedCategoryAttribute(GeneralTypesCat)]
        [PropertyOrder(80)]
        public bool Autostart { get; set; }

        /// <summary>
        /// Shown only for File and Pipe targets, but both mapping methods copy it for every target.
        /// </summary>
        [GlobalizedNameAttribute("DB partition number")]
        [GlobalizedCategoryAttribute(GeneralTypesCat)]
        [PropertyOrder(90)]
        public short DbPartitionNum { get; set; }

        [GlobalizedNameAttribute("Scope")]
        [GlobalizedCategoryAttribute(GeneralTypesCat)]
        [PropertyOrder(95)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("MonScopeFilter")]
        public CNS2EventMonitor_UDB.MonScopeInd MonScope { get; set; }
        /// <summary>
        /// Node and Database are never offered; every other scope value is.
        /// </summary>
        public bool MonScopeFilter(CNS2EventMonitor_UDB.MonScopeInd value)
        {
            return !(value == CNS2EventMonitor_UDB.MonScopeInd.Node || value == CNS2EventMonitor_UDB.MonScopeInd.Database);
        }

        #endregion public properties

        /// <summary>
        /// Called once per property descriptor and keyed by its Name string, so renaming a property
        /// means updating its case here. Names not listed return true.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                // Each deadlock level appears only once the level below it is selected:
                // WithDetails after any level, History after WithDetails, Values after History.
                // OR-ing in the property itself keeps a box present while it is checked.
                case "DeadlocksETWithDetails":
                    return DeadlocksET || DeadlocksETWithDetails || DeadlocksETWithDetailsHistory;
                case "DeadlocksETWithDetailsHistory":
                    return DeadlocksETWithDetails || DeadlocksETWithDetailsHistory;
                case "DeadlocksETWithDetailsHistoryValues":
                    return DeadlocksETWithDetailsHistory;
                case "PipeName":
                    return TargetType == CNS2EventMonitor_UDB.TargetTypeInd.Pipe;
                // Buffer size and I/O mode are withheld for Pipe and UnformattedEventTable
                // targets. They are also withheld whenever Activities, ChangeHistory, UnitOfWork,
                // Locking or PackageCache is selected.
                case "BufferSize":
                case "IOMode":
                    bool retVal = TargetType != CNS2EventMonitor_UDB.TargetTypeInd.Pipe &&
                           !ActivitiesET && TargetType != CNS2EventMonitor_UDB.TargetTypeInd.UnformattedEventTable &&
                           !ChangeHistoryET && !UnitOfWorkET &&
                           !LockingET && !PackageCacheET;
                    // Side effect of the visibility check: a zero buffer size becomes 4 once the
                    // pair is shown. After that, a Table or File target does not write 0 back.
                    if (retVal && BufferSize == 0)
                        BufferSize = 4;
                    return retVal;
                case "PathName":
                case "MaxFiles":
                case "MaxFileSize":
                case "WriteMode":
                    return TargetType == CNS2EventMonitor_UDB.TargetTypeInd.File;
                // Shown for File and Pipe only.
                case "DbPartitionNum":
                    return TargetType == CNS2EventMonitor_UDB.TargetTypeInd.File ||
                        TargetType == CNS2EventMonitor_UDB.TargetTypeInd.Pipe;
                // Scope is shown for targets other than Table, and only while some deadlock level
                // is selected.
                case "MonScope":
                    return TargetType != CNS2EventMonitor_UDB.TargetTypeInd.Table &&
						(DeadlocksET || DeadlocksETWithDetails || DeadlocksETWithDetailsHistory || DeadlocksETWithDetailsHistoryValues);
                // Version gating: the WLM types need 9.5, Locking, package cache and UnitOfWork
                // need 9.7, and ChangeHistory needs 10.0. The detailed package cache option also
                // needs PackageCache to be selected.
                case "ActivitiesET":
                case "ThresholdViolationsET":
                case "StatisticsET":
                    return Connection.Version >= new Toad.Db.DatabaseVersion(9, 5);
                case "LockingET":
                case "PackageCacheET":
                case "UnitOfWorkET":
                    return Connection.Version >= new Toad.Db.DatabaseVersion(9, 7);
				case "ChangeHistoryET" :
					return Connection.Version >= new Toad.Db.DatabaseVersion(10, 0);
				case "PackageCacheDetailedET":
					return Connection.Version >= new Toad.Db.DatabaseVersion(9, 7) && PackageCacheET;

            }
            return true;
        }

        /// <summary>
        /// TargetType is locked in two cases. One is when Locking, package cache or UnitOfWork is
        /// selected on a server below major version 10, where UpdateEventTypes has set
        /// UnformattedEventTable. The other is whenever ChangeHistory is selected, which has forced
        /// Table. Every other property returns false here.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "TargetType":
                    return ((LockingET || PackageCacheET || UnitOfWorkET) && Connection.Version.Major < 10) ||
						(ChangeHistoryET);
            }

            return false;
        }

        #region IFTPContext
        /// <summary>
        /// The IFTPContext members are hidden from the grid and skipped by XML serialization.
        /// FTPHostName returns its stored value as is, so it can be null.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public string FTPHostName
        {
            get
            {
                return this.dBHostName;
            }
            set
            {
                this.dBHostName = value;
            }
        }
        /// <summary>
        /// A null or empty stored user ID comes back as String.Empty, so this getter never returns
        /// null.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public string FTPUserID
        {
            get
            {

                if (!String.IsNullOrEmpty(ftpUserid))
                    return ftpUserid;
                else
                    return String.Empty;
            }
            set
            {
                ftpUserid = value;
            }
        }
        /// <summary>
        /// Same null-to-empty rule as FTPUserID.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public string FTPPassword
        {
            get
            {
                if (!String.IsNullOrEmpty(ftpPassword))
                    return ftpPassword;
                else
                    return String.Empty;

            }
            set
            {
                ftpPassword = value;
            }
        }
        /// <summary>
        /// Holds whatever connection object is assigned. Nothing in this class opens, closes or
        /// uses it.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public ToadFTPConnection FTPConnection
        {
            get
            {
                return ftp;
            }
            set
            {
                ftp = value;
            }
        }
        /// <summary>
        /// Same null-to-empty rule as FTPUserID.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public string FTPSelectedDirectory
        {
            get
            {
                if (!String.IsNullOrEmpty(ftpSelectedDirectory))
                    return ftpSelectedDirectory;
                else
                    return String.Empty;

            }
            set
            {
                ftpSelectedDirectory = value;
            }
        }
        #endregion IFTPContext
    }
}
