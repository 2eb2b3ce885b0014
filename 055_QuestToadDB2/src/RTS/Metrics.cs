/*
 * Holds the utility status of one named space partition together with the metric values recorded
 * for it. RTSObject pairs a fixed identity (database, space name, partition, type) with four
 * overall status levels and an untyped Metrics slot. RTSTablespace carries dates, counts and
 * percentages, each with its own status level. A caller builds an RTSObject and attaches the
 * metrics object that matches Type through Metrics before calling ResetStatus, which clears its
 * own levels and then passes the reset on to the attached object. The overall setters on RTSObject
 * will not let a Warning replace a Severe, while RTSTablespace setters store whatever they are
 * given.
 */
using System;

using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.RTS {
    /// <summary>
    /// Identity fields are fixed at construction and only have getters. Only the four status levels
    /// and the Metrics reference can change afterwards.
    /// </summary>
    public class RTSObject : GlobalizedObject {
        #region Fields

        /// <summary>
        /// Identity of the object, set once by the constructor, so an RTSObject cannot be
        /// re-pointed at another space.
        /// </summary>
        private readonly string m_database;
        private readonly string m_spaceName;
        private readonly string m_partition;
        /// <summary>
        /// Chooses the cast used by ResetStatus: Tablespace means RTSTablespace, and any other
        /// value means RTSIndexspace.
        /// </summary>
        private readonly RtsObjectType m_type;

        /// <summary>
        /// Overall level per utility, written through the property setters, where a Warning never
        /// replaces a Severe.
        /// </summary>
        private RtsUtilityStatus m_reorgStatus;
        private RtsUtilityStatus m_copyStatus;
        private RtsUtilityStatus m_statsStatus;
        private RtsUtilityStatus m_RowStatus;

        /// <summary>
        /// Null until the Metrics setter is called, so ResetStatus cannot complete before a metrics
        /// object is attached.
        /// </summary>
        private object m_metrics; // either RTSIndexspace or RTSTablespace
        #endregion

        /// <summary>
        /// Arguments are stored as given, with no null or empty check. Reorg, copy and statistics
        /// levels start at Normal here, while the row level is assigned only by RowStatus or
        /// ResetStatus.
        /// </summary>
        public RTSObject(string Database, string Name, string Partition, RtsObjectType Type) {
            m_database = Database;
            m_spaceName = Name;
            m_partition = Partition;
            m_type = Type;

            m_reorgStatus = RtsUtilityStatus.Normal;
            m_copyStatus = RtsUtilityStatus.Normal;
            m_statsStatus = RtsUtilityStatus.Normal;
        }

        /// <summary>
        /// This clears the reorg, copy, statistics and row levels here and all per-metric levels in
        /// the attached metrics object. The counts and dates stored in the metrics object are left
        /// as they are.
        /// </summary>
        public void ResetStatus() {
            m_reorgStatus = RtsUtilityStatus.Normal;
            m_copyStatus = RtsUtilityStatus.Normal;
            m_statsStatus = RtsUtilityStatus.Normal;
            m_RowStatus = RtsUtilityStatus.Normal;

            // Metrics is cast by Type, so it must already hold an RTSTablespace when Type is
            // Tablespace and an RTSIndexspace for any other type. If Metrics is null the call
            // throws NullReferenceException, and if it holds the other type the cast throws
            // InvalidCastException. The four fields above are cleared before the cast, so a throw
            // here still leaves them at Normal.
            if (m_type == RtsObjectType.Tablespace) {
                ((RTSTablespace)m_metrics).ResetStatus();
            } else {
                ((RTSIndexspace)m_metrics).ResetStatus();
            }
        }

        #region Properties

        public string Database {
            get { return m_database; }
        }

        public string SpaceName {
            get { return m_spaceName; }
        }

        public string Partition {
            get { return m_partition; }
        }

        /// <summary>
        /// Returns the constructor's value and never changes, so the cast chosen in ResetStatus
        /// stays the same for the life of the object.
        /// </summary>
        public RtsObjectType Type {
            get { return m_type; }
        }

        public RtsUtilityStatus ReorgStatus {
            get { return m_reorgStatus; }
            set {
                // Severity cannot drop from Severe to Warning. While the level is Severe a Warning
                // is ignored, so grading several metrics in any order keeps the worse of the two.
                // Any other value, including Normal, is stored, so Normal does lower a Severe.
                // Example: Severe then Warning leaves Severe, and Severe then Normal gives Normal.
                if (value == RtsUtilityStatus.Warning && m_reorgStatus == RtsUtilityStatus.Severe)
                    return;

                m_reorgStatus = value;
            }
        }

        public RtsUtilityStatus CopyStatus {
            get { return m_copyStatus; }
            set {
                // Same rule as ReorgStatus: a Warning is dropped while the copy level is Severe,
                // and any other value overwrites it.
                if (value == RtsUtilityStatus.Warning && m_copyStatus == RtsUtilityStatus.Severe)
                    return;

                m_copyStatus = value;
            }
        }

        public RtsUtilityStatus StatsStatus {
            get { return m_statsStatus; }
            set {
                // Same rule for the statistics level: Severe survives a later Warning but not a
                // later Normal.
                if (value == RtsUtilityStatus.Warning && m_statsStatus == RtsUtilityStatus.Severe)
                    return;

                m_statsStatus = value;
            }
        }

        public RtsUtilityStatus RowStatus {
            get { return m_RowStatus; }
            set {
                // Same rule for the row level: a Warning cannot replace a Severe, and any other
                // value is stored.
                if (value == RtsUtilityStatus.Warning && m_RowStatus == RtsUtilityStatus.Severe)
                    return;

                m_RowStatus = value;
            }
        }

        /// <summary>
        /// Returned untyped, so a caller casts it to reach the metric members, and Type tells which
        /// class to expect.
        /// </summary>
        public object Metrics {
            get { return m_metrics; }
            // Stores any object without a type check. Keeping it consistent with Type is left to
            // the caller, because ResetStatus casts it by Type.
            set { m_metrics = value; }
        }

        #endregion
    }

    ///<summary>RTS Tablespace metrics</summary> 
    public sealed class RTSTablespace : GlobalizedObject {
        #region Fields

        /// <summary>
        /// Identity set once by the constructor. Nothing in this class ties it to the RTSObject it
        /// is attached to.
        /// </summary>
        private readonly string m_database;
        private readonly string m_spaceName;
        private readonly string m_partition;

        /// <summary>
        /// Dates hold DateTime.MinValue, the default for an unassigned field, until their setters
        /// are called.
        /// </summary>
        private DateTime m_lastStatsUpdate;
        private DateTime m_lastLoad;
        private DateTime m_lastReorg;
        private DateTime m_lastRunstats;
        private DateTime m_lastCopy;
        private DateTime m_lastCopyUpdate;
        /// <summary>
        /// Counts and percentages start at 0. No setter checks ranges, so a negative count or a
        /// percentage above 100 is stored as given.
        /// </summary>
        private long m_totalRows;
        private int m_nActive;
        private long m_spaceKB;
        /// <summary>
        /// Declared as short, so a caller with an int value outside -32768..32767 needs an explicit
        /// cast to assign it.
        /// </summary>
        private short m_extents;
        private int m_reorgMassDeletes;
        private int m_statsMassDeletes;
        private int m_reorgPercentUpdated;
        private int m_reorgPercentUnclustered;
        private int m_reorgPercentUnchunked;
        private int m_reorgPercentOverflow;
        private int m_copyPercentChanged;
        private int m_copyPercentUpdated;
        private int m_statsPercentChanged;

        /// <summary>
        /// Holds one level per metric above plus three row levels. All sixteen are cleared together
        /// by ResetStatus. Unlike the RTSObject levels, their setters accept any value, so a
        /// Warning can replace a Severe here.
        /// </summary>
        private RtsUtilityStatus m_lastReorgStatus;
        private RtsUtilityStatus m_lastRunstatsStatus;
        private RtsUtilityStatus m_lastCopyStatus;
        private RtsUtilityStatus m_extentsStatus;
        private RtsUtilityStatus m_reorgMassDeletesStatus;
        private RtsUtilityStatus m_statsMassDeletesStatus;
        private RtsUtilityStatus m_reorgPercentUpdatedStatus;
        private RtsUtilityStatus m_reorgPercentUnclusteredStatus;
        private RtsUtilityStatus m_reorgPercentUnchunkedStatus;
        private RtsUtilityStatus m_reorgPercentOverflowStatus;
        private RtsUtilityStatus m_copyPercentChangedStatus;
        private RtsUtilityStatus m_copyPercentUpdatedStatus;
        private RtsUtilityStatus m_statsPercentChangedStatus;
        private RtsUtilityStatus m_rowReorgStatus;
        private RtsUtilityStatus m_rowCopyStatus;
        private RtsUtilityStatus m_rowStatsStatus;
        #endregion

        /// <summary>
        /// Takes only the identity. Every metric value and level is filled in afterwards through
        /// the setters.
        /// </summary>
        public RTSTablespace(
            string Database,
            string Name,
            string Partition
            ) {
            m_database = Database;
            m_spaceName = Name;
            m_partition = Partition;

            // Puts all sixteen status levels at Normal, so a new object starts with no flagged
            // metric.
            ResetStatus();
        }

        /// <summary>
        /// Clears the status levels only. Dates, counts and percentages keep their values, so the
        /// same figures can be graded again after a reset.
        /// </summary>
        public void ResetStatus() {
            m_lastReorgStatus = RtsUtilityStatus.Normal;
            m_lastRunstatsStatus = RtsUtilityStatus.Normal;
            m_lastCopyStatus = RtsUtilityStatus.Normal;
            m_extentsStatus = RtsUtilityStatus.Normal;
            m_reorgMassDeletesStatus = RtsUtilityStatus.Normal;
            m_statsMassDeletesStatus = RtsUtilityStatus.Normal;
            m_reorgPercentUpdatedStatus = RtsUtilityStatus.Normal;
            m_reorgPercentUnclusteredStatus = RtsUtilityStatus.Normal;
            m_reorgPercentUnchunkedStatus = RtsUtilityStatus.Normal;
            m_reorgPercentOverflowStatus = RtsUtilityStatus.Normal;
            m_copyPercentChangedStatus = RtsUtilityStatus.Normal;
            m_copyPercentUpdatedStatus = RtsUtilityStatus.Normal;
            m_statsPercentChangedStatus = RtsUtilityStatus.Normal;
            m_rowReorgStatus = RtsUtilityStatus.Normal;
            m_rowCopyStatus = RtsUtilityStatus.Normal;
            m_rowStatsStatus = RtsUtilityStatus.Normal;
        }

        #region Properties

        public string Database {
            get { return m_database; }
        }

        public string SpaceName {
            get { return m_spaceName; }
        }

        public string Partition {
            get { return m_partition; }
        }

        public DateTime LastStatsUpdate {
            get { return m_lastStatsUpdate; }
            set {
                // Setting a value equal to the stored one returns early. The outcome is the same
                // as assigning it, and no change notice is raised in this class. Every setter
                // below follows the same pattern.
                if (m_lastStatsUpdate == value)
                    return;
                m_lastStatsUpdate = value;
            }
        }

        public DateTime LastLoad {
            get { return m_lastLoad; }
            set {
                if (m_lastLoad == value)
                    return;
                m_lastLoad = value;
            }
        }

        public DateTime LastReorg {
            get { return m_lastReorg; }
            set {
                if (m_lastReorg == value)
                    return;
                m_lastReorg = value;
            }
        }
        public DateTime LastRunstats {
            get { return m_lastRunstats; }
            set {
                if (m_lastRunstats == value)
                    return;
                m_lastRunstats = value;
            }
        }

        public DateTime LastCopy {
            get { return m_lastCopy; }
            set {
                if (m_lastCopy == value)
                    return;
                m_lastCopy = value;
            }
        }

        public DateTime LastCopyUpdate {
            get { return m_lastCopyUpdate; }
            set {
                if (m_lastCopyUpdate == value)
                    return;
                m_lastCopyUpdate = value;
            }
        }

        public long TotalRows {
            get { return m_totalRows; }
            set {
                if (m_totalRows == value)
                    return;
                m_totalRows = value;
            }
        }

        public int NActive {
            get { return m_nActive; }
            set {
                if (m_nActive == value)
                    return;
                m_nActive = value;
            }
        }

        public long SpaceKB {
            get { return m_spaceKB; }
            set {
                if (m_spaceKB == value)
                    return;
                m_spaceKB = value;
            }
        }

        public short Extents {
            get { return m_extents; }
            set {
                if (m_extents == value)
                    return;
                m_extents = value;
            }
        }

        public int ReorgMassDeletes {
            get { return m_reorgMassDeletes; }
            set {
                if (m_reorgMassDeletes == value)
                    return;
                m_reorgMassDeletes = value;
            }
        }
        public int StatsMassDeletes {
            get { return m_statsMassDeletes; }
            set {
                if (m_statsMassDeletes == value)
                    return;
                m_statsMassDeletes = value;
            }
        }

        public int ReorgPercentUpdated {
            get { return m_reorgPercentUpdated; }
            set {
                if (m_reorgPercentUpdated == value)
                    return;
                m_reorgPercentUpdated = value;
            }
        }

        public int ReorgPercentUnclustered {
            get { return m_reorgPercentUnclustered; }
            set {
                if (m_reorgPercentUnclustered == value)
                    return;
                m_reorgPercentUnclustered = value;
            }
        }

        public int ReorgPercentUnchunked {
            get { return m_reorgPercentUnchunked; }
            set {
                if (m_reorgPercentUnchunked == value)
                    return;
                m_reorgPercentUnchunked = value;
            }
        }
        public int ReorgPercentOverflow {
            get { return m_reorgPercentOverflow; }
            set {
                if (m_reorgPercentOverflow == value)
                    return;
                m_reorgPercentOverflow = value;
            }
        }
        public int CopyPercentChanged {
            get { return m_copyPercentChanged; }
            set {
                if (m_copyPercentChanged == value)
                    return;
                m_copyPercentChanged = value;
            }
        }

        public int CopyPercentUpdated {
            get { return m_copyPercentUpdated; }
            set {
                if (m_copyPercentUpdated == value)
                    return;
                m_copyPercentUpdated = value;
            }
        }

        public int StatsPercentChanged {
            get { return m_statsPercentChanged; }
            set {
                if (m_statsPercentChanged == value)
                    return;
                m_statsPercentChanged = value;
            }
        }

        /// <summary>
        /// Level for the metric it is named after, stored as given with no Warning-versus-Severe
        /// guard.
        /// </summary>
        public RtsUtilityStatus LastReorgStatus {
            get { return m_lastReorgStatus; }
            set {
                if (m_lastReorgStatus == value)
                    return;
                m_lastReorgStatus = value;
            }
        }

        public RtsUtilityStatus LastRunstatsStatus {
            get { return m_lastRunstatsStatus; }
            set {
                if (m_lastRunstatsStatus == value)
                    return;
                m_lastRunstatsStatus = value;
            }
        }

        public RtsUtilityStatus LastCopyStatus {
            get { return m_lastCopyStatus; }
            set {
                if (m_lastCopyStatus == value)
                    return;
                m_lastCopyStatus = value;
            }
        }

        public RtsUtilityStatus ExtentsStatus {
            get { return m_extentsStatus; }
            set {
                if (m_extentsStatus == value)
                    return;
                m_extentsStatus = value;
            }
        }

        public RtsUtilityStatus ReorgMassDeletesStatus {
            get { return m_reorgMassDeletesStatus; }
            set {
                if (m_reorgMassDeletesStatus == value)
                    return;
                m_reorgMassDeletesStatus = value;
            }
        }

        public RtsUtilityStatus StatsMassDeletesStatus {
            get { return m_statsMassDeletesStatus; }
            set {
                if (m_statsMassDeletesStatus == value)
                    return;
                m_statsMassDeletesStatus = value;
            }
        }

        public RtsUtilityStatus ReorgPercentUpdatedStatus {
            get { return m_reorgPercentUpdatedStatus; }
            set {
                if (m_reorgPercentUpdatedStatus == value)
                    return;
                m_reorgPercentUpdatedStatus = value;
            }
        }

        public RtsUtilityStatus ReorgPercentUnclusteredStatus {
            get { return m_reorgPercentUnclusteredStatus; }
            set {
                if (m_reorgPercentUnclusteredStatus == value)
                    return;
                m_reorgPercentUnclusteredStatus = value;
            }
        }

        public RtsUtilityStatus ReorgPercentUnchunkedStatus {
            get { return m_reorgPercentUnchunkedStatus; }
            set {
                if (m_reorgPercentUnchunkedStatus == value)
                    return;
                m_reorgPercentUnchunkedStatus = value;
            }
        }
        public RtsUtilityStatus ReorgPercentOverflowStatus {
            get { return m_reorgPercentOverflowStatus; }
            set {
                if (m_reorgPercentOverflowStatus == value)
                    return;
                m_reorgPercentOverflowStatus = value;
            }
        }

        public RtsUtilityStatus CopyPercentChangedStatus {
            get { return m_copyPercentChangedStatus; }
            set {
                if (m_copyPercentChangedStatus == value)
                    return;
                m_copyPercentChangedStatus = value;
            }
        }

        public RtsUtilityStatus CopyPercentUpdatedStatus {
            get { return m_copyPercentUpdatedStatus; }
            set {
                if (m_copyPercentUpdatedStatus == value)
                    return;
                m_copyPercentUpdatedStatus = value;
            }
        }

        public RtsUtilityStatus StatsPercentChangedStatus {
            get { return m_statsPercentChangedStatus; }
            set {
                if (m_statsPercentChangedStatus == value)
                    return;
                m_statsPercentChangedStatus = value;
            }
        }

        /// <summary>
        /// Row levels are separate from RTSObject.RowStatus, and setting one never updates the
        /// other. RTSObject.ResetStatus clears both only when this object is attached and Type is
        /// Tablespace.
        /// </summary>
        public RtsUtilityStatus RowReorgStatus {
            get { return m_rowReorgStatus; }
            set {
                if (m_rowReorgStatus == value)
                    return;
                m_rowReorgStatus = value;
            }
        }

        public RtsUtilityStatus RowCopyStatus {
            get { return m_rowCopyStatus; }
            set {
                if (m_rowCopyStatus == value)
                    return;
                m_rowCopyStatus = value;
            }
        }

        public RtsUtilityStatus RowStatsStatus {
            get { return m_rowStatsStatus; }
            set {
                if (m_rowStatsStatus == value)
                    return;
                m_rowStatsStatus = value;
            }
        }
        #endregion
    }
}
