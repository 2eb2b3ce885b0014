/*
 * Holds the editable settings of a DB2 workload-management threshold for a property grid, grouped
 * into General, Predicate and Exceeded Actions categories. The Domain, Enforcement and Predicate
 * setters cascade: changing the domain clears names, predicate and execution, changing enforcement
 * clears the predicate, and setting the predicate recomputes which of the numeric limit fields are
 * shown. The filter methods named in the EnumFilter attributes narrow the enum values offered by
 * domain, enforcement, predicate and server version. ForceReadOnly and PropertyFilter decide per
 * property whether it is read-only or shown, and the ITrl list properties build SQL-backed pick
 * lists for the editors named in TrlEditor attributes. The connection must be assigned before
 * filters or lists run, since most filters dereference it without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Conversion;
using Quest.Toad.DB2;
using System.Collections;
using System.Xml.Serialization;

namespace Quest.Toad.DB2.Doe.WLMAdmin.Threshold
{
    /// <summary>
    /// Serialized under this root element name; the ITrl-valued properties and Connection are
    /// XmlIgnore, so their names travel only through the string Storage properties.
    /// </summary>
    [XmlRoot(ElementName = "ConnectionAttributes")]
    public sealed class ThresholdProperties : GlobalizedObject
    {
        /// <summary>
        /// The leading tab counts differ so that, if categories are ordered by plain text
        /// comparison, General (four tabs) sorts before Predicate (three) and Exceeded Actions
        /// (two), since a tab sorts before any letter.
        /// </summary>
        private const string STR_General = "\t\t\t\tGeneral";
        private const string STR_Predicate = "\t\t\tPredicate";
        private const string STR_Actions = "\t\tExceeded Actions";

        /// <summary>
        /// Stays null after the parameterless constructor until the Connection setter runs;
        /// filters, lists and version checks all read it.
        /// </summary>
        private IConnection m_conn = null;
        private ITrl m_parentName = null;
        private ITrl m_domainName = null;
        /// <summary>
        /// Starts at the zero value of the enum, assigned directly so the Domain setter's clearing
        /// cascade does not run during construction.
        /// </summary>
        private CNS2Threshold.DomainInd m_domain = new CNS2Threshold.DomainInd();
        /// <summary>
        /// Null means no predicate has been chosen yet; every write goes through the Predicate
        /// setter so the three show flags below stay in step with it.
        /// </summary>
        private CNS2Threshold.PredicateInd? m_predicate;
        private CNS2Threshold.EnforcementInd m_enforcement;
        /// <summary>
        /// These three flags are written only by the Predicate setter and read only by
        /// PropertyFilter, which uses them to show or hide Queuesize, MaxValue and Interval.
        /// </summary>
        private bool bShowQueueSize;
        private bool bShowMaxSize;
        private bool bShowInterval;
        private ITrl m_remapSCName;

        public ThresholdProperties()
        {
            // defaults
            this.Enabled = true;
            // Assigning through the setter rather than the field runs its default branch, so all
            // three show flags start out false.
            this.Predicate = null;
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the defaults are in place before the
        /// connection is stored.
        /// </summary>
        public ThresholdProperties(IConnection connection)
            : this()
        {
            this.m_conn = connection;
        }

        [XmlIgnore]
        [Browsable(false)]
        public IConnection Connection
        {
            get { return this.m_conn; }
            set { this.m_conn = value; }
        }

        #region General Category

        [GlobalizedName("Activities")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(0)]
        [GlobalizedDescription("The definition domain of the threshold")]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("DomainTypeFilter")]
        public CNS2Threshold.DomainInd Domain
        {
            get
            {
                return this.m_domain;
            }
            // Changing the domain invalidates the choices that depend on it: the name lists are
            // queried per domain and the predicate and execution filters depend on it too.
            set
            {
                // The clearing runs before m_domain is updated, so anything evaluated during these
                // assignments still sees the old domain; assigning the same value keeps all
                // dependent settings.
                if (m_domain != value)
                {
                    this.DomainName = null;
                    this.ParentName = null;
                    // Setting Predicate to null also hides the queue size, max value and interval
                    // fields through the setter's default branch.
                    this.Predicate = null;
                    // Resets Execution to the zero value of its enum rather than to a named
                    // member.
                    this.Execution = 0;
                }
                this.m_domain = value;
            }
        }

        [GlobalizedName("  Statement text")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(1)]
        [GlobalizedDescription("The statement text to which threshold applies to")]
        [PropertyChange(true)]
        public String StatementText
        { get; set; }

        [GlobalizedName("Comment")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(8)]
        [GlobalizedDescription("")]
        public String Comments { get; set; }

        /// <summary>
        /// Its pick list comes from RemapServiceClassList, which needs ParentName to be set first,
        /// and PropertyFilter shows it only when Execution is COLLECT_AND_CONTINUE.
        /// </summary>
        [GlobalizedName("  Remap activity to")]
        [GlobalizedCategory(STR_Actions)]
        [PropertyOrder(4)]
        [GlobalizedDescription("The service subclass that activity is mapped to.  The execution of the activity is not stopped.")]
        [PropertyChange(true)]
        [TrlEditor("RemapServiceClassList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl RemapSCName
        {
            get { return m_remapSCName; }
            // Copies the chosen item's Name into RemapSCNameStorage for serialization; assigning
            // null clears the ITrl but leaves the stored name as it was.
            set
            {
                m_remapSCName = value;
                if (value != null)
                    RemapSCNameStorage = value.Name;
            }
        }

        [GlobalizedName("  Log violation")]
        [GlobalizedCategory(STR_Actions)]
        [PropertyOrder(5)]
        [GlobalizedDescription("Determines whether a threshold violation record is written to a threshold violation monitor")]
        [PropertyChange(true)]
        public bool ViolationRecordLogged
        { get; set; }

        /// <summary>
        /// Its pick list comes from ServiceClassList, whose query depends on Domain; the Domain
        /// setter clears this whenever the domain changes.
        /// </summary>
        [GlobalizedName("  Name")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(1)]
        [GlobalizedDescription("The name of the workload or service class")]
        [PropertyChange(false)]
        [TrlEditor("ServiceClassList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl DomainName
        {
            get { return m_domainName; }
            // A non-null value also records its Name in DomainNameStorage; null leaves the stored
            // name unchanged.
            set
            {
                m_domainName = value;
                if (value != null)
                    DomainNameStorage = value.Name;
            }
        }

        /// <summary>
        /// Its pick list comes from ParentList, which queries the parent of the selected
        /// DomainName, so DomainName must be chosen first or the list is null.
        /// </summary>
        [GlobalizedName("  Under service class name")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(2)]
        [GlobalizedDescription("")]
        [PropertyChange(true)]
        [TrlEditor("ParentList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl ParentName
        {
            get { return m_parentName; }
            // A non-null value also records its Name in ParentNameStorage; null leaves the stored
            // name unchanged.
            set
            {
                m_parentName = value;
                if (value != null)
                    ParentNameStorage = value.Name;
            }
        }

        /// <summary>
        /// Offered values are narrowed by EnforcementFilter according to the server version.
        /// </summary>
        [GlobalizedName("Enforcement")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(3)]
        [GlobalizedDescription("The thresholds enforcement scope")]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("EnforcementFilter")]
        public CNS2Threshold.EnforcementInd Enforcement
        {
            get
            {
                return this.m_enforcement;
            }
            set
            {
                // PredTypeFilter accepts predicates per enforcement value, so a change clears the
                // predicate; unlike the Domain setter, Execution and the names are kept.
                if (this.m_enforcement != value)
                {
                    this.Predicate = null;
                }
                this.m_enforcement = value;
            }
        }

        [GlobalizedName("Enabled")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(4)]
        [GlobalizedDescription("Specifies whether the thresholds is enabled for use")]
        [PropertyChange(true)]
        public bool Enabled
        { get; set; }

        [GlobalizedName("Predicate")]
        [GlobalizedCategory(STR_Predicate)]
        [PropertyOrder(5)]
        [GlobalizedDescription("Specifies the condition of the threshold")]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("PredTypeFilter")]
        public CNS2Threshold.PredicateInd? Predicate
        {
            get
            {
                return this.m_predicate;
            }
            // Caches which limit fields apply to the new predicate. For example, CPUTIME hides the
            // queue size but shows max value and interval, while CONCDBC shows queue size and max
            // value but not interval.
            set
            {
                m_predicate = value;
                // A null predicate or any value not listed falls to the default branch and hides
                // all three fields.
                switch (m_predicate)
                {
                    case CNS2Threshold.PredicateInd.CONCDBC:
                    case CNS2Threshold.PredicateInd.QUEUEDCONNECTIONS:
                        bShowQueueSize = true;
                        bShowMaxSize = true;
                        bShowInterval = false;
                        break;
                    case CNS2Threshold.PredicateInd.TOTALRQSTTIME:
                    case CNS2Threshold.PredicateInd.ROWSRET:
                    case CNS2Threshold.PredicateInd.TEMPSPACE:
                    case CNS2Threshold.PredicateInd.COORDPARTITIONNUM:
                    case CNS2Threshold.PredicateInd.ESTSQLCOST:
                    case CNS2Threshold.PredicateInd.SQLROWSREAD:
                    case CNS2Threshold.PredicateInd.SQLROWSWRITTEN:
                    case CNS2Threshold.PredicateInd.CARDINALITY:
                    case CNS2Threshold.PredicateInd.SQLROWSMODIFIED:
                    case CNS2Threshold.PredicateInd.SQLLOCKS:
                        bShowQueueSize = false;
                        bShowInterval = false;
                        bShowMaxSize = true;
                        break;
                    case CNS2Threshold.PredicateInd.CONNIDLETIME:
                    case CNS2Threshold.PredicateInd.CPUTIME:
                    case CNS2Threshold.PredicateInd.SQLROWSREADPERSECOND:
                    case CNS2Threshold.PredicateInd.SQLROWSRETURNEDPERSECOND:
                        bShowQueueSize = false;
                        bShowMaxSize = true;
                        bShowInterval = true;
                        break;
                    default:
                        bShowQueueSize = false;
                        bShowMaxSize = false;
                        bShowInterval = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Offered values come from CollectDataFilter; choosing COLLECT_DETAILS_PARTITION makes
        /// CollectAllPartitions read-only through ForceReadOnly.
        /// </summary>
        [GlobalizedName("Collect data")]
        [GlobalizedCategory(STR_Actions)]
        [PropertyOrder(1)]
        [GlobalizedDescription("Determines whether data about each activity that exceeded the threshold is to be sent to the active activities event monitor")]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("CollectDataFilter")]
        public CNS2Threshold.CollectDataInd CollectData
        { get; set; }

        /// <summary>
        /// Offered values come from ExecutionFilter, which depends on Predicate and server version;
        /// choosing COLLECT_AND_CONTINUE makes ViolationRecordLogged and RemapSCName visible.
        /// </summary>
        [GlobalizedName("Execution")]
        [GlobalizedCategory(STR_Actions)]
        [PropertyOrder(3)]
        [GlobalizedDescription("The action that is to be taken when a condition is met")]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("ExecutionFilter")]
        public CNS2Threshold.ExecutionInd Execution
        { get; set; }

        /// <summary>
        /// Hidden from the grid and excluded from XML; nothing in this class reads or writes it.
        /// </summary>
        [GlobalizedName("  Is queueing")]
        [GlobalizedCategory(STR_Predicate)]
        [PropertyOrder(8)]
        [GlobalizedDescription("")]
        [PropertyChange(true)]
        [XmlIgnore]
        [Browsable(false)]
        public bool IsQueueing
        { get; set; }

        /// <summary>
        /// Shown only while bShowQueueSize is true, that is for the CONCDBC and QUEUEDCONNECTIONS
        /// predicates.
        /// </summary>
        [GlobalizedName("  Queue size")]
        [GlobalizedCategory(STR_Predicate)]
        [PropertyOrder(10)]
        [GlobalizedDescription("Specifies a queue size.  This number can be any positive integer value, including zero.  Use -1 for UNBOUNDED.")]
        [PropertyChange(true)]
        public int Queuesize
        { get; set; }

        /// <summary>
        /// Shown whenever the predicate falls in any of the Predicate setter's three non-default
        /// groups.
        /// </summary>
        [GlobalizedName("  Max value")]
        [GlobalizedCategory(STR_Predicate)]
        [PropertyOrder(9)]
        [GlobalizedDescription("The maximum allowable value")]
        [PropertyChange(true)]
        public long MaxValue
        { get; set; }

        /// <summary>
        /// Shown only for CONNIDLETIME, CPUTIME, SQLROWSREADPERSECOND and SQLROWSRETURNEDPERSECOND.
        /// </summary>
        [GlobalizedName("  Checking every")]
        [GlobalizedCategory(STR_Predicate)]
        [PropertyOrder(11)]
        [GlobalizedDescription("Specifies how frequently, in seconds, the threshold condition is checked for an activity")]
        [PropertyChange(true)]
        public long Interval
        { get; set; }

        [GlobalizedName("  Collect all partitions")]
        [GlobalizedCategory(STR_Actions)]
        [PropertyOrder(2)]
        [GlobalizedDescription("Determines whether the data is to be collected at all database partitions")]
        [PropertyChange(true)]
        public bool CollectAllPartitions
        { get; set; }

        #endregion


        /// <summary>
        /// Holds the Name of ParentName so it survives XML serialization; nothing in this class
        /// rebuilds the ITrl from this string.
        /// </summary>
        [Browsable(false)]
        public string ParentNameStorage
        { get; set; }

        /// <summary>
        /// Holds the Name of DomainName for serialization, set by its setter whenever a non-null
        /// value is assigned.
        /// </summary>
        [Browsable(false)]
        public string DomainNameStorage
        { get; set; }

        /// <summary>
        /// Holds the Name of RemapSCName for serialization, written only from that property's
        /// setter.
        /// </summary>
        [Browsable(false)]
        public string RemapSCNameStorage
        { get; set; }

        /// <summary>
        /// Hidden from the grid and not assigned anywhere in this class.
        /// </summary>
        [Browsable(false)]
        [PropertyChange(true)]
        public string Name
        { get; set; }
        

        #region Filter Methods

        /// <summary>
        /// Called for each enum value to decide whether to offer it. Connection must be set, since
        /// D and UOW read its version: D is offered only below V10 and UOW only from V10 on, so
        /// exactly one of the two appears.
        /// </summary>
        public bool EnforcementFilter(CNS2Threshold.EnforcementInd type)
        {
            switch (type)
            {
                case CNS2Threshold.EnforcementInd.D:
                    return this.Connection.Version < Constants.Versions.V10;
                case CNS2Threshold.EnforcementInd.UOW:
                    return this.Connection.Version >= Constants.Versions.V10;
                default:
                    return true;
            }
        }

        /// <summary>
        /// HISTOGRAM is never offered as a domain, and SQ only when the server version is V10 or
        /// later; every other domain is always offered.
        /// </summary>
        public bool DomainTypeFilter(CNS2Threshold.DomainInd type)
        {
            switch (type)
            {
                case CNS2Threshold.DomainInd.HISTOGRAM:
                    return false;
                case CNS2Threshold.DomainInd.SQ:
                    return (this.Connection.Version >= Constants.Versions.V10);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Both special executions need version 9.7 or later. Each is then
        /// tied to specific predicates. With a null predicate neither is offered, and other
        /// executions are always offered.
        /// </summary>
        public bool ExecutionFilter(CNS2Threshold.ExecutionInd type)
        {
            switch (type)
            {
                case CNS2Threshold.ExecutionInd.S:
                    // CompareTo below zero means the server is older than V97, which rules this
                    // execution out regardless of predicate.
                    if (m_conn.Version.CompareTo(Constants.Versions.V97) < 0)
                    {
                        return false;
                    }
                    else
                    {
                        // At V97 or later, S is offered only with the COORDPARTITIONNUM predicate;
                        // a null predicate fails this comparison.
                        return (this.Predicate == CNS2Threshold.PredicateInd.COORDPARTITIONNUM);
                    }
                case CNS2Threshold.ExecutionInd.COLLECT_AND_CONTINUE:
                    if (m_conn.Version.CompareTo(Constants.Versions.V97) < 0)
                    {
                        return false;
                    }
                    else
                    {
                        // COLLECT_AND_CONTINUE is offered only for the two predicates that also
                        // show the Interval field.
                        return (this.Predicate == CNS2Threshold.PredicateInd.SQLROWSREADPERSECOND
                            || this.Predicate == CNS2Threshold.PredicateInd.CPUTIME
                            );
                    }
                default:
                    return true;
            }
        }

        /// <summary>
        /// A null value is accepted; COLLECT_HISTOGRAM and D need a V97 or later server, and every
        /// other value is always offered.
        /// </summary>
        public bool CollectDataFilter(CNS2Threshold.CollectDataInd? type)
        {
            if (type != null)
            {
                switch (type.Value)
                {
                    case CNS2Threshold.CollectDataInd.COLLECT_HISTOGRAM:
                    case CNS2Threshold.CollectDataInd.D:
                        return !(m_conn.Version.CompareTo(Constants.Versions.V97) < 0);
                    default:
                        return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Offers a predicate only when the current Domain, Enforcement and server version match
        /// that predicate's rule; Enforcement's setter clears Predicate, so a change of enforcement
        /// re-runs this choice from scratch. For example, with Domain SP, Enforcement D and a
        /// pre-V10 server, CONCDBC is offered while HISTOGRAM_DATA_COLLECTION is not, because that
        /// one needs Enforcement UOW and V10 or later.
        /// </summary>
        public bool PredTypeFilter(CNS2Threshold.PredicateInd? type)
        {
            // A null predicate is always accepted, so the empty choice stays available.
            if (type != null)
            {
                switch (type.Value)
                {
                    case CNS2Threshold.PredicateInd.CONCDBC:
                        // This case and ESTSQLCOST read Connection.Version, so they too fail with
                        // no connection assigned.
                        return (this.Domain == CNS2Threshold.DomainInd.SP
                                && this.Enforcement == CNS2Threshold.EnforcementInd.D
                                && this.Connection.Version < Constants.Versions.V10);
                    case CNS2Threshold.PredicateInd.HISTOGRAM_DATA_COLLECTION:
                        return (this.Domain == CNS2Threshold.DomainInd.SP
                                && this.Enforcement == CNS2Threshold.EnforcementInd.UOW
                                && this.Connection.Version >= Constants.Versions.V10);
                    case CNS2Threshold.PredicateInd.CONNIDLETIME:
                        return (this.Enforcement == CNS2Threshold.EnforcementInd.D
                                && !(m_conn.Version.CompareTo(Constants.Versions.V97) < 0));
                    case CNS2Threshold.PredicateInd.CPUTIME:
                        return (this.Domain == CNS2Threshold.DomainInd.SB
                                && this.Enforcement == CNS2Threshold.EnforcementInd.D
                                && !(m_conn.Version.CompareTo(Constants.Versions.V97) < 0));
                    case CNS2Threshold.PredicateInd.ESTSQLCOST:
                        return (this.Domain == CNS2Threshold.DomainInd.DB
                                && this.Enforcement == CNS2Threshold.EnforcementInd.D
                                && this.Connection.Version < Constants.Versions.V10);
                    case CNS2Threshold.PredicateInd.EVALUATEUOWEND:
                        return (this.Domain == CNS2Threshold.DomainInd.DB
                                && this.Enforcement == CNS2Threshold.EnforcementInd.UOW
                                && this.Connection.Version >= Constants.Versions.V10);
                    // The next four rules only exclude the WD domain and require Enforcement NONE,
                    // with no version check.
                    case CNS2Threshold.PredicateInd.QUEUEDCONNECTIONS:
                        return (this.Domain != CNS2Threshold.DomainInd.WD 
                                && this.Enforcement == CNS2Threshold.EnforcementInd.NONE);
                    case CNS2Threshold.PredicateInd.ROWSRET:
                        return (this.Domain != CNS2Threshold.DomainInd.WD
                                && this.Enforcement == CNS2Threshold.EnforcementInd.D);
                    case CNS2Threshold.PredicateInd.SQLLOCKS:
                        return (this.Domain != CNS2Threshold.DomainInd.WD
                                && this.Enforcement == CNS2Threshold.EnforcementInd.NONE);
                    case CNS2Threshold.PredicateInd.SQLROWSMODIFIED:
                        return (this.Domain != CNS2Threshold.DomainInd.WD
                                && this.Enforcement == CNS2Threshold.EnforcementInd.NONE);
                    case CNS2Threshold.PredicateInd.SQLROWSREAD:
                        return (this.Domain != CNS2Threshold.DomainInd.WD
                                && this.Enforcement == CNS2Threshold.EnforcementInd.NONE);
                    case CNS2Threshold.PredicateInd.SQLROWSREADPERSECOND:
                        return (this.Domain == CNS2Threshold.DomainInd.SB
                                && this.Enforcement == CNS2Threshold.EnforcementInd.D
                                && !(m_conn.Version.CompareTo(Constants.Versions.V97) < 0));
                    case CNS2Threshold.PredicateInd.SQLROWSRETURNEDPERSECOND:
                        // Unlike the other per-second rule, this one excludes SP rather than
                        // requiring SB.
                        return (this.Domain != CNS2Threshold.DomainInd.SP
                                && this.Enforcement == CNS2Threshold.EnforcementInd.D
                                && !(m_conn.Version.CompareTo(Constants.Versions.V97) < 0));
                    case CNS2Threshold.PredicateInd.SQLROWSWRITTEN:
                        return (this.Domain == CNS2Threshold.DomainInd.SB
                                && this.Enforcement == CNS2Threshold.EnforcementInd.D
                                && !(m_conn.Version.CompareTo(Constants.Versions.V97) < 0));
                    // The only rule that requires Enforcement STOP.
                    case CNS2Threshold.PredicateInd.TEMPSPACE:
                        return (this.Domain == CNS2Threshold.DomainInd.WD
                                && this.Enforcement == CNS2Threshold.EnforcementInd.STOP);
                    case CNS2Threshold.PredicateInd.TOTALRQSTTIME:
                        return ((this.Domain == CNS2Threshold.DomainInd.SP
                                 || this.Domain == CNS2Threshold.DomainInd.DB)
                                 && this.Enforcement == CNS2Threshold.EnforcementInd.NONE);
                    case CNS2Threshold.PredicateInd.COORDPARTITIONNUM:
                        // COORDPARTITIONNUM needs one of the DB, SP or WD domains, Enforcement
                        // NONE and a V97 or later server; any other combination drops through to
                        // return false.
                        if (this.Domain == CNS2Threshold.DomainInd.DB
                            || this.Domain == CNS2Threshold.DomainInd.SP
                            || this.Domain == CNS2Threshold.DomainInd.WD)
                            if (this.Enforcement == CNS2Threshold.EnforcementInd.NONE)
                                return (m_conn.Version.CompareTo(Constants.Versions.V97) < 0) ? false : true;
                        return false;
                    case CNS2Threshold.PredicateInd.CARDINALITY:
                        return (this.Domain == CNS2Threshold.DomainInd.WD
                                && this.Enforcement == CNS2Threshold.EnforcementInd.D);
                    // Predicates with no rule here, such as values added to the enum later, are
                    // always offered.
                    default:
                        return true;

                }
            }
            return true;
        }

        #endregion

        #region IncludeWhenReadOnly Methods

        /// <summary>
        /// Returns true to make a property read-only. DomainName is editable only for the SB, WD
        /// and SP domains, so it is read-only for every other domain.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "DomainName":
                    if (Domain == CNS2Threshold.DomainInd.SB
                        || Domain == CNS2Threshold.DomainInd.WD
                        || Domain == CNS2Threshold.DomainInd.SP)
                        return false;
                    return true;
                case "ParentName":
                    // ParentName is editable only for domain SB, matching PropertyFilter, which
                    // shows it only for that domain.
                    if (Domain == CNS2Threshold.DomainInd.SB)
                        return false;
                    return true;
                case "CollectAllPartitions":
                    // CollectAllPartitions is locked only while CollectData is
                    // COLLECT_DETAILS_PARTITION and is editable for every other choice.
                    if (CollectData == CNS2Threshold.CollectDataInd.COLLECT_DETAILS_PARTITION)
                        return true;
                    return false;
            }
            // Properties not listed are never forced read-only here.
            return false;
        }

        #endregion

        #region PropertyFilter Methods

        /// <summary>
        /// Returns true to show a property. The three limit fields read the flags cached by the
        /// Predicate setter rather than re-evaluating the predicate.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "ParentName":
                    if (Domain == CNS2Threshold.DomainInd.SB)
                        return true;
                    return false;
                case "Queuesize":
                    return bShowQueueSize;
                case "MaxValue":
                    return bShowMaxSize;
                case "Interval":
                    return bShowInterval;
                // The log-violation and remap settings appear only with COLLECT_AND_CONTINUE
                // execution.
                case "ViolationRecordLogged":
                    if (this.Execution == CNS2Threshold.ExecutionInd.COLLECT_AND_CONTINUE)
                        return true;
                    return false;
                case "RemapSCName":
                    if (this.Execution == CNS2Threshold.ExecutionInd.COLLECT_AND_CONTINUE)
                        return true;
                    return false;
                // The SQ domain swaps DomainName for StatementText; every other domain shows
                // DomainName and hides StatementText.
                case "DomainName":
                    if (this.Domain == CNS2Threshold.DomainInd.SQ)
                        return false;
                    return true;
                case "StatementText":
                    if (this.Domain == CNS2Threshold.DomainInd.SQ)
                        return true;
                    return false;
            }
             
            // Properties not listed are always shown.
            return true;
        }

        #endregion

        #region ITrl Handling

        /// <summary>
        /// Builds, on each read, a list of the parent service class of the selected DomainName.
        /// Returns null until both a connection and a DomainName exist.
        /// </summary>
        [Browsable(false)]
        public ITrl ParentList
        {
            get
            {
                if (m_conn == null || DomainName == null)
                    return null;
                string sTrlPath = m_conn.TypeTrl.Location + "SERVICESUPERCLASSES/";
                SqlTrl retTrl = new SqlTrl(sTrlPath, m_conn);
                // The query is read-only and runs with uncommitted-read isolation; the service
                // class name is bound as the single parameter.
                retTrl.Statement = @"select PARENTSERVICECLASSNAME from syscat.serviceclasses 
                          where SERVICECLASSNAME = ? for fetch only with ur";
                retTrl.Parameters = new object[] { DomainName.Name };
                // Invalidating the cache makes the list reflect the current DomainName instead of
                // results kept from an earlier selection.
                retTrl.InvalidateCache();
                return retTrl;
            }
        }

        /// <summary>
        /// Builds, on each read, the list of service classes whose parent is the selected
        /// ParentName, used as choices for RemapSCName. Returns null until a connection and a
        /// ParentName exist.
        /// </summary>
        [Browsable(false)]
        public ITrl RemapServiceClassList
        {
            get
            {
                if (m_conn == null || ParentName == null)
                    return null;
                string sTrlPath = m_conn.TypeTrl.Location + "REMAPSERVICECLASSES/";
                SqlTrl retTrl = new SqlTrl(sTrlPath, m_conn);
                retTrl.Statement = "select serviceclassname from syscat.serviceclasses where parentserviceclassname = ? for fetch only with ur";
                retTrl.Parameters = new object[] { ParentName.Name };
                // Invalidated so a changed ParentName yields a fresh list.
                retTrl.InvalidateCache();
                return retTrl;
            }
        }

        /// <summary>
        /// Builds the DomainName pick list, with the query chosen by Domain: workloads for WD,
        /// classes that have a parent for SB, and classes without a parent for SP. Returns null
        /// only when there is no connection.
        /// </summary>
        [Browsable(false)]
        public ITrl ServiceClassList
        {
            get
            {
                if (m_conn == null)
                    return null;
                string sTrlPath = m_conn.TypeTrl.Location + "DOMAINSERVICECLASSES";
                SqlTrl retTrl = new SqlTrl(sTrlPath, m_conn);
                // For any other domain no statement is assigned before the list is returned.
                if (Domain == CNS2Threshold.DomainInd.WD)
                {
                    retTrl.Statement = "select workloadname from syscat.workloads for fetch only with ur";
                }
                else if (Domain == CNS2Threshold.DomainInd.SB)
                {
                    retTrl.Statement = @"select serviceclassname from syscat.serviceclasses 
                            where parentserviceclassname is not null for fetch only with ur";
                }
                else if (Domain == CNS2Threshold.DomainInd.SP)
                {
                    retTrl.Statement = @"select serviceclassname from syscat.serviceclasses 
                            where parentserviceclassname is null for fetch only with ur";
                }
                // Invalidated on every read because the same path serves different queries
                // depending on Domain.
                retTrl.InvalidateCache();
                return retTrl;
            }
        }

        #endregion

    }
}
