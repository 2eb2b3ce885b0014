/*
 * Holds one database-space partition's index statistics in memory: the index's identity, dates of
 * past utility runs, size and count figures, change percentages, and a matching set of status
 * values. The database, space name and partition are fixed by the constructor. Every other value
 * is a settable property with no validation or derived logic. The constructor calls ResetStatus,
 * so all statuses start at Normal. ResetStatus can be called again later to clear only the
 * statuses, leaving the measurements and dates as they are.
 */
using System;
using System.Data.SqlClient;

using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.RTS
{
    /// <summary>
    /// Sealed, so no subclass can override the property behaviour. Apart from the three identity
    /// fields, every value is stored exactly as assigned, so any range is accepted, including
    /// negative counts or percentages above 100.
    /// </summary>
    public sealed class RTSIndexspace : GlobalizedObject
    {
        /// <summary>
        /// The three identity fields are readonly and set only in the constructor, so an instance
        /// keeps the same database, space name and partition for its whole life; null is stored as
        /// passed.
        /// </summary>
        private readonly string m_database;
        private readonly string m_spaceName;
        private readonly string m_partition;

        /// <summary>
        /// Index creator and name are not part of the identity: they start null and can change
        /// later without affecting Database, SpaceName or Partition.
        /// </summary>
        private string m_ixCreator;
        private string m_ixName;
        /// <summary>
        /// Date fields hold DateTime.MinValue until a setter assigns them, so a reader cannot tell
        /// an unset date from one explicitly set to that value.
        /// </summary>
        private DateTime m_lastStatsUpdate;
        private DateTime m_lastLoad;
        private DateTime m_lastRebuild;
        private DateTime m_lastReorg;
        private DateTime m_lastRunstats;
        private DateTime m_lastCopy;
        private DateTime m_lastCopyUpdate;
        /// <summary>
        /// Size and count fields start at zero. Their widths differ: TotalEntries and SpaceKB are
        /// long, NActive is int, and NLevels and Extents are short, so a caller holding an int must
        /// cast before assigning those two.
        /// </summary>
        private long m_totalEntries;
        private short m_nLevels;
        private int m_nActive;
        private long m_spaceKB;
        private short m_extents;

        /// <summary>
        /// Mass-delete counters and the percentage fields are plain ints with no clamping or
        /// rounding.
        /// </summary>
        private int m_reorgMassDeletes;
        private int m_statsMassDeletes;
        private int m_reorgPercentUpdated;
        private int m_reorgPercentOverflow;
        private int m_reorgPercentAppendInsert;
        private int m_reorgPercentPseudoDeleted;
        private int m_copyPercentChanged;
        private int m_copyPercentUpdated;
        private int m_statsPercentChanged;

        //Status
        private RtsUtilityStatus m_lastReorgStatus;
        /// <summary>
        /// Status fields are named after the measurements and dates above, plus three Row statuses
        /// whose names match no value field. Nothing in this class computes them; each holds
        /// whatever was last assigned, or Normal after ResetStatus.
        /// </summary>
        private RtsUtilityStatus m_lastRunstatsStatus;
        private RtsUtilityStatus m_lastCopyStatus;
        private RtsUtilityStatus m_extentsStatus;
        private RtsUtilityStatus m_nLevelsStatus;
        private RtsUtilityStatus m_reorgMassDeletesStatus;
        private RtsUtilityStatus m_statsMassDeletesStatus;
        private RtsUtilityStatus m_reorgPercentUpdatedStatus;
        private RtsUtilityStatus m_reorgPercentOverflowStatus;
        private RtsUtilityStatus m_reorgPercentAppendInsertStatus;
        private RtsUtilityStatus m_reorgPercentPseudoDeletedStatus;
        private RtsUtilityStatus m_copyPercentChangedStatus;
        private RtsUtilityStatus m_copyPercentUpdatedStatus;
        private RtsUtilityStatus m_statsPercentChangedStatus;
        private RtsUtilityStatus m_rowReorgStatus;
        private RtsUtilityStatus m_rowCopyStatus;
        private RtsUtilityStatus m_rowStatsStatus;

        /// <summary>
        /// Stores the identity with no null or empty checks, then calls ResetStatus. Statuses
        /// therefore start at Normal explicitly, not at the enum's default value, which need not be
        /// Normal. Measurements and dates keep their type defaults.
        /// </summary>
        public RTSIndexspace(string Database, string Name, string Partition)
        {
            m_database = Database;
            m_spaceName = Name;
            m_partition = Partition;
            ResetStatus();
        }

        /// <summary>
        /// Assigns Normal to all seventeen status fields and changes nothing else, so the index
        /// name, dates and figures survive a reset. Because it is public, a caller can clear the
        /// flags on an existing instance before assigning new statuses. A status field added later
        /// must also be reset here, or it keeps its old value across resets.
        /// </summary>
        public void ResetStatus()
        {
            m_lastReorgStatus = RtsUtilityStatus.Normal; 
            m_lastRunstatsStatus = RtsUtilityStatus.Normal;    
            m_lastCopyStatus = RtsUtilityStatus.Normal;      
            m_extentsStatus = RtsUtilityStatus.Normal;
            m_nLevelsStatus = RtsUtilityStatus.Normal;
            m_reorgMassDeletesStatus = RtsUtilityStatus.Normal;   
            m_statsMassDeletesStatus = RtsUtilityStatus.Normal;   
            m_reorgPercentUpdatedStatus = RtsUtilityStatus.Normal; 
            m_reorgPercentOverflowStatus = RtsUtilityStatus.Normal;
            m_reorgPercentAppendInsertStatus = RtsUtilityStatus.Normal;
            m_reorgPercentPseudoDeletedStatus = RtsUtilityStatus.Normal;
            m_copyPercentChangedStatus = RtsUtilityStatus.Normal;
            m_copyPercentUpdatedStatus = RtsUtilityStatus.Normal;
            m_statsPercentChangedStatus = RtsUtilityStatus.Normal;
            m_rowReorgStatus = RtsUtilityStatus.Normal;
            m_rowCopyStatus = RtsUtilityStatus.Normal;
            m_rowStatsStatus = RtsUtilityStatus.Normal;
        }

        /// <summary>
        /// Read-only view of the constructor argument; there is no setter, so it can't be changed
        /// after construction.
        /// </summary>
        public string Database
        {
            get { return m_database; }
        }
    
        public string SpaceName
        {
            get { return m_spaceName; }
        }

        public string Partition
        {
            get { return m_partition; }
        }

        /// <summary>
        /// String == compares by value, so assigning an equal string returns before the assignment.
        /// In either case the only effect is on the stored field: no event is raised and no other
        /// member is touched.
        /// </summary>
        public string IxCreator
        {
            get { return m_ixCreator; }
            set
            {
                if (m_ixCreator == value) return;
                m_ixCreator = value;
            }
        }

        public string IxName
        {
            get { return m_ixName; }
            set
            {
                if (m_ixName == value) return;
                m_ixName = value;
            }
        }

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind. If a UTC value is stored and a Local
        /// value with the same ticks is assigned, the setter returns early and the UTC Kind is
        /// kept.
        /// </summary>
        public DateTime LastStatsUpdate
        {
            get { return m_lastStatsUpdate; }
            set
            {
                if (m_lastStatsUpdate == value) return;
                m_lastStatsUpdate = value;
            }
        }

        /// <summary>
        /// Same guard as the other date setters; a reload that supplies an equal date leaves the
        /// field unchanged.
        /// </summary>
        public DateTime LastLoad
        {
            get { return m_lastLoad; }
            set
            {
                if (m_lastLoad == value) return;
                m_lastLoad = value;
            }
        }

        public DateTime LastRebuild
        {
            get { return m_lastRebuild; }
            set
            {
                if (m_lastRebuild == value) return;
                m_lastRebuild = value;
            }
        }

        public DateTime LastReorg
        {
            get { return m_lastReorg; }
            set
            {
                if (m_lastReorg == value) return;
                m_lastReorg = value;
            }
        }

        public DateTime LastRunstats
        {
            get { return m_lastRunstats; }
            set
            {
                if (m_lastRunstats == value) return;
                m_lastRunstats = value;
            }
        }

        public DateTime LastCopy
        {
            get { return m_lastCopy; }
            set
            {
                if (m_lastCopy == value) return;
                m_lastCopy = value;
            }
        }

        public DateTime LastCopyUpdate
        {
            get { return m_lastCopyUpdate; }
            set
            {
                if (m_lastCopyUpdate == value) return;
                m_lastCopyUpdate = value;
            }
        }

        /// <summary>
        /// Short range is -32768 to 32767. An int such as 40000 needs an explicit cast, and in an
        /// unchecked context it wraps to 40000 - 65536 = -25536 before it reaches this setter.
        /// </summary>
        public short NLevels
        {
            get { return m_nLevels; }
            set
            {
                if (m_nLevels == value) return;
                m_nLevels = value;
            }
        }

        /// <summary>
        /// Long, so a very large entry count fits without narrowing; zero means either "none" or
        /// "never assigned".
        /// </summary>
        public long TotalEntries
        {
            get { return m_totalEntries; }
            set
            {
                if (m_totalEntries == value) return;
                m_totalEntries = value;
            }
        }

        public int NActive
        {
            get { return m_nActive; }
            set
            {
                if (m_nActive == value) return;
                m_nActive = value;
            }
        }

        /// <summary>
        /// Long like TotalEntries; the unit is whatever the assigning code supplies, and nothing
        /// here converts it.
        /// </summary>
        public long SpaceKB
        {
            get { return m_spaceKB; }
            set
            {
                if (m_spaceKB == value) return;
                m_spaceKB = value;
            }
        }

        /// <summary>
        /// Short like NLevels, so the same cast and wrap rule applies to values above 32767.
        /// </summary>
        public short Extents
        {
            get { return m_extents; }
            set
            {
                if (m_extents == value) return;
                m_extents = value;
            }
        }

        public int ReorgMassDeletes
        {
            get { return m_reorgMassDeletes; }
            set
            {
                if (m_reorgMassDeletes == value) return;
                m_reorgMassDeletes = value;
            }
        }

        public int StatsMassDeletes
        {
            get { return m_statsMassDeletes; }
            set
            {
                if (m_statsMassDeletes == value) return;
                m_statsMassDeletes = value;
            }
        }

        /// <summary>
        /// No range check: assigning 150 or -5 stores 150 or -5 as given.
        /// </summary>
        public int ReorgPercentUpdated
        {
            get { return m_reorgPercentUpdated; }
            set
            {
                if (m_reorgPercentUpdated == value) return;
                m_reorgPercentUpdated = value;
            }
        }

        public int ReorgPercentOverflow
        {
            get { return m_reorgPercentOverflow; }
            set
            {
                if (m_reorgPercentOverflow == value) return;
                m_reorgPercentOverflow = value;
            }
        }

        public int ReorgPercentAppendInsert
        {
            get { return m_reorgPercentAppendInsert; }
            set
            {
                if (m_reorgPercentAppendInsert == value) return;
                m_reorgPercentAppendInsert = value;
            }
        }

        public int ReorgPercentPseudoDeleted
        {
            get { return m_reorgPercentPseudoDeleted; }
            set
            {
                if (m_reorgPercentPseudoDeleted == value) return;
                m_reorgPercentPseudoDeleted = value;
            }
        }

        /// <summary>
        /// Copy and stats percentages follow the same unchecked pattern as the reorg percentages
        /// above.
        /// </summary>
        public int CopyPercentChanged
        {
            get { return m_copyPercentChanged; }
            set
            {
                if (m_copyPercentChanged == value) return;
                m_copyPercentChanged = value;
            }
        }

        public int CopyPercentUpdated
        {
            get { return m_copyPercentUpdated; }
            set
            {
                if (m_copyPercentUpdated == value) return;
                m_copyPercentUpdated = value;
            }
        }

        public int StatsPercentChanged
        {
            get { return m_statsPercentChanged; }
            set
            {
                if (m_statsPercentChanged == value) return;
                m_statsPercentChanged = value;
            }
        }

        //Status
        public RtsUtilityStatus LastReorgStatus
        {
            // Returns the last assigned status, or Normal if nothing has been assigned since
            // construction or the last ResetStatus.
            get { return m_lastReorgStatus; }
            set
            {
                // Enum values compare by underlying value, so reassigning the current status is a
                // no-op.
                if (m_lastReorgStatus == value) return;
                m_lastReorgStatus = value;
            }
        }

        public RtsUtilityStatus LastRunstatsStatus
        {
            get { return m_lastRunstatsStatus; }
            set
            {
                if (m_lastRunstatsStatus == value) return;
                m_lastRunstatsStatus = value;
            }
        }

        public RtsUtilityStatus LastCopyStatus
        {
            get { return m_lastCopyStatus; }
            set
            {
                if (m_lastCopyStatus == value) return;
                m_lastCopyStatus = value;
            }
        }

        /// <summary>
        /// Paired by name with Extents, but setting either one never updates the other.
        /// </summary>
        public RtsUtilityStatus ExtentsStatus
        {
            get { return m_extentsStatus; }
            set
            {
                if (m_extentsStatus == value) return;
                m_extentsStatus = value;
            }
        }

        /// <summary>
        /// Likewise independent of NLevels; any status logic based on the level count happens
        /// outside this class.
        /// </summary>
        public RtsUtilityStatus NLevelsStatus
        {
            get { return m_nLevelsStatus; }
            set
            {
                if (m_nLevelsStatus == value) return;
                m_nLevelsStatus = value;
            }
        }

        public RtsUtilityStatus ReorgMassDeletesStatus
        {
            get { return m_reorgMassDeletesStatus; }
            set
            {
                if (m_reorgMassDeletesStatus == value) return;
                m_reorgMassDeletesStatus = value;
            }
        }

        public RtsUtilityStatus StatsMassDeletesStatus
        {
            get { return m_statsMassDeletesStatus; }
            set
            {
                if (m_statsMassDeletesStatus == value) return;
                m_statsMassDeletesStatus = value;
            }
        }

        public RtsUtilityStatus ReorgPercentUpdatedStatus
        {
            get { return m_reorgPercentUpdatedStatus; }
            set
            {
                if (m_reorgPercentUpdatedStatus == value) return;
                m_reorgPercentUpdatedStatus = value;
            }
        }

        public RtsUtilityStatus ReorgPercentOverflowStatus
        {
            get { return m_reorgPercentOverflowStatus; }
            set
            {
                if (m_reorgPercentOverflowStatus == value) return;
                m_reorgPercentOverflowStatus = value;
            }
        }

        public RtsUtilityStatus ReorgPercentAppendInsertStatus
        {
            get { return m_reorgPercentAppendInsertStatus; }
            set
            {
                if (m_reorgPercentAppendInsertStatus == value) return;
                m_reorgPercentAppendInsertStatus = value;
            }
        }

        public RtsUtilityStatus ReorgPercentPseudoDeletedStatus
        {
            get { return m_reorgPercentPseudoDeletedStatus; }
            set
            {
                if (m_reorgPercentPseudoDeletedStatus == value) return;
                m_reorgPercentPseudoDeletedStatus = value;
            }
        }

        public RtsUtilityStatus CopyPercentChangedStatus
        {
            get { return m_copyPercentChangedStatus; }
            set
            {
                if (m_copyPercentChangedStatus == value) return;
                m_copyPercentChangedStatus = value;
            }
        }

        public RtsUtilityStatus CopyPercentUpdatedStatus
        {
            get { return m_copyPercentUpdatedStatus; }
            set
            {
                if (m_copyPercentUpdatedStatus == value) return;
                m_copyPercentUpdatedStatus = value;
            }
        }

        public RtsUtilityStatus StatsPercentChangedStatus
        {
            get { return m_statsPercentChangedStatus; }
            set
            {
                if (m_statsPercentChangedStatus == value) return;
                m_statsPercentChangedStatus = value;
            }
        }

        /// <summary>
        /// The Row statuses use the same guard and are cleared with the rest by ResetStatus.
        /// </summary>
        public RtsUtilityStatus RowReorgStatus
        {
            get { return m_rowReorgStatus; }
            set
            {
                if (m_rowReorgStatus == value) return;
                m_rowReorgStatus = value;
            }
        }

        public RtsUtilityStatus RowCopyStatus
        {
            get { return m_rowCopyStatus; }
            set
            {
                if (m_rowCopyStatus == value) return;
                m_rowCopyStatus = value;
            }
        }

        /// <summary>
        /// Setting this status changes no other field, so a row-level status and the per-figure
        /// statuses can disagree unless the assigning code keeps them consistent.
        /// </summary>
        public RtsUtilityStatus RowStatsStatus
        {
            get { return m_rowStatsStatus; }
            set
            {
                if (m_rowStatsStatus == value) return;
                m_rowStatsStatus = value;
            }
        }
    }

}
