/*
 * Models one work action inside a work action set for a property grid. Every instance subscribes
 * to two static events on WorkActionSetProperties, then takes a connection, builds one histogram
 * entry per HistTemplInd value, and copies the parent set's work class set name, target type and
 * name. Those copied values feed the work class and service subclass pick lists and the enum
 * filters; the event handlers replace them and clear selections that depended on them.
 * PropertyFilter shows threshold, subclass and partition fields only for the action types they
 * apply to, and Dispose removes both event handlers.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.GlobalizedProperties;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.ComponentModel;
using DorleRia.Schema.DB2.DBModel;

namespace Quest.Toad.DB2.Doe.WLMAdmin.WorkActionSet
{
    [XmlRoot(ElementName = "Work Action")]
    public sealed class WorkActionProperties : GlobalizedObject
    {
        // Categories
        private const string STR_General = "\t\t\t\tGeneral";
        private const string STR_Action = "\t\t\tAction";
        private const string STR_Threshold = "\t\tThreshold";

        // Local Variables
        private string m_workClassSetName;
        /// <summary>
        /// Target type of the parent set; the enum filters and ActionObjectList read it, and
        /// ActionSetChanged overwrites it.
        /// </summary>
        private ActionSetTargetInd m_actionSetType;
        private string m_actionSetName;
        private WorkActionSetProperties m_workActionSet;
        private Toad.Db.IConnection m_conn = null;
        /// <summary>
        /// Created with the object, so HistogramTemplates is never null; after the parameterless
        /// constructor it stays empty because only the connection constructor fills it.
        /// </summary>
        private List<HistogramTemplateProperties> m_HistogramTemplates = new List<HistogramTemplateProperties>();

        public WorkActionProperties()
        {
            // Every constructor chains here, so each work action starts enabled.
            Enable = true;
            // Static events: each instance subscribes here and unsubscribes in Dispose, so a work
            // action keeps receiving parent changes until it is disposed.
            WorkActionSetProperties.WCSNChange += new WorkActionSetProperties.WCSNChanged(WCSNChanged);
            WorkActionSetProperties.ActionSetChange += new WorkActionSetProperties.ActionSetChanged(ActionSetChanged);
        }

        public WorkActionProperties(Toad.Db.IConnection connection) : this()
        {
            Conn = connection;
            // Must follow the Conn assignment: CreateHistograms reads Conn.TypeTrl, so the
            // connection passed here must not be null.
            CreateHistograms();
        }

        public WorkActionProperties(Toad.Db.IConnection connection, WorkActionSetProperties parent) : this(connection)
        {
            // The parent itself must be non-null; only its two Trl names are checked, and a
            // missing work class set name leaves m_workClassSetName null, which makes
            // WorkClassList return null.
            if (parent.WorkClassSetName != null)
            {
                m_workClassSetName = parent.WorkClassSetName.Name;
            }
            // Copied without a check, since it is an enum value rather than a reference.
            m_actionSetType = parent.ForServiceClass;
            if (parent.ObjectName != null)
            {
                m_actionSetName = parent.ObjectName.Name;
            }

            m_workActionSet = parent;
        }

        [Browsable(false)]
        [XmlIgnore]
        public Toad.Db.IConnection Conn
        {
            get
            {
                return m_conn;
            }
            set
            {
                m_conn = value;
            }
        }

        [GlobalizedName("Name")]
        [GlobalizedDescription("The name of the work action")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(0)]
        [PropertyChange(true)]
        public string ActionName { get; set; }

        /// <summary>
        /// Choices come from WorkClassList, which depends on the parent's work class set name.
        /// </summary>
        [GlobalizedName("On work class")]
        [GlobalizedDescription("The name of the work class")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        [TrlEditor("WorkClassList", TrlDisplayType.Description)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        [Required(typeof(TrlEditor))]
        public Toad.Trl.ITrl WorkClassName { get; set; }

        [GlobalizedName("Enabled")]
        [GlobalizedDescription("Determines whether the work action is to be taken into consideration when database activities are submitted")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(2)]
        [PropertyChange(true)]
        public bool Enable { get; set; }

        /// <summary>
        /// Choices pass through ThresholdAction2TypeFilter, and the chosen value decides which
        /// threshold, subclass and partition fields PropertyFilter shows.
        /// </summary>
        [GlobalizedName("Type")]
        [GlobalizedDescription("The type of action that will be performed on each DB2 activity that matches the work class properties")]
        [GlobalizedCategory(STR_Action)]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("ThresholdAction2TypeFilter")]
        public ActionTypeInd ActionType { get; set; }

        [GlobalizedName("  Collect all partitions")]
        [GlobalizedCategory(STR_Action)]
        [PropertyOrder(4)]
        [GlobalizedDescription("Determines whether the data is to be collected at all database partitions")]
        [PropertyChange(true)]
        public bool CollectAllPartitions { get; set; }

        [GlobalizedName("\t\t\t\t\t Service subclass name")]
        [GlobalizedDescription("")]
        [GlobalizedCategory(STR_Action)]
        [PropertyOrder(5)]
        [PropertyChange(true)]
        [TrlEditor("ActionObjectList", TrlDisplayType.Description)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        [Required(typeof(TrlEditor))]
        public Toad.Trl.ITrl RefObject { get; set; }

        /// <summary>
        /// Threshold fields sort by PropertyOrder within their category: predicate 0, max value 1,
        /// queue size 2, check interval 3, action 4, partitions 5, execution 7.
        /// </summary>
        [GlobalizedName("Threshold type")]
        [GlobalizedDescription("The type of threshold")]
        [GlobalizedCategory(STR_Threshold)]
        [PropertyOrder(0)]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("ThresholdTypeTypeFilter")]
        public CNS2Threshold.PredicateInd ThresholdPredicate { get; set; }

        [GlobalizedName("Threshold action")]
        [GlobalizedDescription("The type of action that will be performed on each DB2 activity that matches the thresholds attributes")]
        [GlobalizedCategory(STR_Threshold)]
        [PropertyOrder(4)]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("ThresholdActionTypeFilter")]
        public ActionTypeInd ThresholdActionType { get; set; }

        [GlobalizedName("  Collect all partitions")]
        [GlobalizedCategory(STR_Threshold)]
        [PropertyOrder(5)]
        [GlobalizedDescription("Determines whether the data is to be collected at all database partitions")]
        [PropertyChange(true)]
        public bool ThresholdCollectAllPartitions { get; set; }

        [GlobalizedName("  Max value")]
        [GlobalizedDescription("The value for the specified threshold type.  For CPU Time, the value is in minutes and for Total activity time it is in seconds.")]
        [GlobalizedCategory(STR_Threshold)]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        public long MaxValue { get; set; }

        /// <summary>
        /// Stored exactly as entered; nothing in this class checks it against the range given in
        /// the description.
        /// </summary>
        [GlobalizedName("  Queue size")]
        [GlobalizedDescription("Specifies a queue size.  This number can be any positive integer value, including zero.  Use -1 for UNBOUNDED.")]
        [GlobalizedCategory(STR_Threshold)]
        [PropertyOrder(2)]
        [PropertyChange(true)]
        public int QueueSize { get; set; }

        [GlobalizedName("  Check interval")]
        [GlobalizedDescription("The frequency, in seconds, in which the threshold is checked")]
        [GlobalizedCategory(STR_Threshold)]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        public int CheckInterval { get; set; }

        [GlobalizedName("Execution")]
        [GlobalizedDescription("The action that is to be taken when a condition is met")]
        [GlobalizedCategory(STR_Threshold)]
        [PropertyOrder(7)]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("ExecutionFilter")]
        public CNS2Threshold.ExecutionInd Execution { get; set; }

        /// <summary>
        /// Returns the live list rather than a copy, so callers change the stored entries directly.
        /// </summary>
        [Browsable(false)]
        public List<HistogramTemplateProperties> HistogramTemplates
        {
            get { return m_HistogramTemplates; }
        }

        [Browsable(false)]
        public Toad.Trl.ITrl WorkClassList
        {
            get
            {
                // Without a connection or a work class set name there is no list; the set name is
                // bound to the single ? parameter.
                if (Conn == null || m_workClassSetName == null)
                    return null;

                string location = Conn.TypeTrl.Location + "WORKCLASSES/";

                Toad.Trl.ITrl trl = new Toad.Trl.SqlTrl(location, Conn)
                {
                    Statement = @"select workclassname from syscat.workclasses where workclasssetname = ? for fetch only with ur;",
                    Parameters = new object[]{m_workClassSetName}
                };

                ((Toad.Trl.SqlTrl)trl).InvalidateCache();

                return trl;
            }
        }

        [Browsable(false)]
        public Toad.Trl.ITrl ActionObjectList
        {
            get
            {
                if (Conn == null)
                    return null;

                string location = Conn.TypeTrl.Location + "SERVICECLASSES/";

                // Lists child service classes of the service class named by m_actionSetName,
                // leaving out SYSDEFAULTSUBCLASS; the name is passed even when it is null.
                Toad.Trl.ITrl trl = new Toad.Trl.SqlTrl(location, Conn)
                {
                    Statement = "select serviceclassname from syscat.serviceclasses \r\n                          where PARENTSERVICECLASSNAME = ? and \r\n                          SERVICECLASSNAME != 'SYSDEFAULTSUBCLASS' for fetch only with ur;",
                    Parameters = new object[] { m_actionSetName }
                };

                ((Toad.Trl.SqlTrl)trl).InvalidateCache();

                return trl;
            }
        }

        private void CreateHistograms()
        {
            // Leaves a filled list untouched, so a second call adds no duplicates.
            if (m_HistogramTemplates.Count > 0)
                return;

            // One entry per enum member: an enum with three members yields three entries, in
            // Enum.GetValues order.
            foreach (HistTemplInd hti in Enum.GetValues(typeof(HistTemplInd)))
            {
                HistogramTemplateProperties htp = new HistogramTemplateProperties(m_conn);
                // The storage name is set first because the Trl location below is built from it;
                // the HistogramName setter then overwrites the storage with the new Trl's Name.
                htp.HistogramNameStorage = "SYSDEFAULTHISTOGRAM";
                // The location joins the connection's Trl location, two fixed segments and the
                // storage name, ending in
                // ".../HISTOGRAMNAME/QUEST_SCHEMA_PLACE_HOLDER/SYSDEFAULTHISTOGRAM".
                htp.HistogramName = new Toad.Trl.BaseTrl(Conn.TypeTrl.Location + "HISTOGRAMNAME/QUEST_SCHEMA_PLACE_HOLDER/" + htp.HistogramNameStorage, Conn);
                // The kind is assigned here because the grid shows it read-only.
                htp.HistogramTemplate = hti;

                m_HistogramTemplates.Add(htp);
            }
        }

        /// <summary>
        /// The event is static and the handler ignores the sender, so every live work action takes
        /// every set's change, not just its own parent's.
        /// </summary>
        private void ActionSetChanged(object sender, WorkActionSetProperties.ActionSetEventArgs e)
        {
            m_actionSetType = e.ActionSetType;
            m_actionSetName = e.ActionSetName;

            // These will need to be reset because the Trl editor list will need to be updated
            this.RefObject = null;
            // Reset as well because ThresholdAction2TypeFilter depends on the target type, so the
            // previous action may no longer be allowed.
            this.ActionType = ActionTypeInd.None;

            // Only the action set change makes this call; WCSNChanged clears its field without it.
            OnPropertiesUpdated(null, null);
        }

        private void WCSNChanged(object sender, WorkActionSetProperties.WCSNEventArgs e)
        {
            // The next WorkClassList read queries with this new set name.
            m_workClassSetName = e.WorkClassSetName;

            // This one should too since it will need to be updated
            this.WorkClassName = null;
        }

        /// <summary>
        /// Removal with a freshly built delegate works because delegates compare equal when target
        /// and method match; both handlers are removed before the base disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            WorkActionSetProperties.WCSNChange -= new WorkActionSetProperties.WCSNChanged(WCSNChanged);
            WorkActionSetProperties.ActionSetChange -= new WorkActionSetProperties.ActionSetChanged(ActionSetChanged);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Decides which action types the ActionType editor offers, based on the target type and
        /// the server version. Example: a Workload target offers When only at 9.7 or later; below
        /// 9.7 only a Database target does.
        /// </summary>
        public bool ThresholdAction2TypeFilter(ActionTypeInd type)
        {
            switch (type)
            {
                case ActionTypeInd.None:
                    return false;
                case ActionTypeInd.Map_Activity_Without_Nested:
                case ActionTypeInd.Map_Activity_With_Nested:
                    // only on service subclass
                    if (m_actionSetType == ActionSetTargetInd.ServiceClass)
                        return true;
                    else
                        return false;

                case ActionTypeInd.When:
                    // only for database, and for workload in 9.7 or higher
                    if (m_conn.Version.CompareTo(Constants.Versions.V97) < 0)
                    {
                        if (m_actionSetType == ActionSetTargetInd.Database)
                            return true;
                        else
                            return false;
                    }
                    else
                    {
                        if (m_actionSetType == ActionSetTargetInd.Database ||
                            m_actionSetType == ActionSetTargetInd.Workload)
                            return true;
                        else
                            return false;
                    }

                // Aggregate collection is offered for every target type except Database.
                case ActionTypeInd.Collect_Aggregate_Activity_Data_Base:
                case ActionTypeInd.CollectAggregateRequestData:
                    // not for database
                    if (m_actionSetType != ActionSetTargetInd.Database)
                        return true;
                    else
                        return false;

                case ActionTypeInd.Collect_Activity_Data_With_Details_And_Section:
                case ActionTypeInd.Collect_Activity_Data_With_Details_And_Section_And_Values:
                    // 9.7 or higher only
                    if (m_conn.Version.CompareTo(Constants.Versions.V97) >= 0)
                        return true;
                    else
                        return false;

                // Action types not listed above pass for every target and version.
                default:
                    // anything else
                    return true;
            }
        }

        /// <summary>
        /// Decides which threshold actions are offered: None and the three non-section collect
        /// variants always, the two section variants from 9.7 on, and nothing else.
        /// </summary>
        public bool ThresholdActionTypeFilter(ActionTypeInd type)
        {
            switch (type)
            {
                case ActionTypeInd.None:
                case ActionTypeInd.Collect_Activity_Data_Without_Details:
                case ActionTypeInd.Collect_Activity_Data_With_Details:
                case ActionTypeInd.Collect_Activity_Data_With_Details_And_Values:
                    return true;
                case ActionTypeInd.Collect_Activity_Data_With_Details_And_Section:
                case ActionTypeInd.Collect_Activity_Data_With_Details_And_Section_And_Values:
                    if (m_conn.Version.CompareTo(Constants.Versions.V97) >= 0)
                        return true;
                    else
                        return false;

                // anything else
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only C and S pass; every other execution value is hidden.
        /// </summary>
        public bool ExecutionFilter(CNS2Threshold.ExecutionInd type)
        {
            switch (type)
            {
                case CNS2Threshold.ExecutionInd.C:
                    return true;
                case CNS2Threshold.ExecutionInd.S:
                    return true;
                // anything else
                default:
                    return false;
            }
        }

        /// <summary>
        /// Five predicates are always offered, the two concurrency predicates only from 9.7 on, and
        /// all others are hidden.
        /// </summary>
        public bool ThresholdTypeTypeFilter(CNS2Threshold.PredicateInd type)
        {
            switch (type)
            {
                case CNS2Threshold.PredicateInd.CardDbaseContIsNotNULL:
                case CNS2Threshold.PredicateInd.RowsReturnedIsNotNULL:
                case CNS2Threshold.PredicateInd.SQLCostIsNotNULL:
                case CNS2Threshold.PredicateInd.SQLRowsReadIsNotNULL:
                case CNS2Threshold.PredicateInd.SQLRowsReturnedIsNotNULL:
                    return true;
                case CNS2Threshold.PredicateInd.ConcurrentDBCoordActivitiesIsNotNULL:
                case CNS2Threshold.PredicateInd.ConcurrentWorkloadOccurrencesIsNotNULL:
                    if (m_conn.Version.CompareTo(Constants.Versions.V97) >= 0)
                        return true;
                    else
                        return false;
                // anything else
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only ThresholdCollectAllPartitions can become read-only, and only while
        /// ThresholdActionType is None; the EvaluationOrder case gives the same false as the
        /// fallback.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "EvaluationOrder":
                    return false;
                case "ThresholdCollectAllPartitions":
                    return (ThresholdActionType == ActionTypeInd.None);
            }
            return false;
        }

        /// <summary>
        /// Properties not listed return true; the listed ones depend on the current ActionType or
        /// ThresholdPredicate, so changing either changes which fields appear.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "ThresholdActionType":
                case "ThresholdPredicate":
                case "MaxValue":
                case "Execution":
                case "ThresholdCollectAllPartitions":
                    // The threshold action, predicate, max value, execution and partitions fields
                    // apply only to the When action.
                    return (ActionType == ActionTypeInd.When);
                case "QueueSize":
                    // Depends on the predicate alone, not on ActionType.
                    return (ThresholdPredicate == CNS2Threshold.PredicateInd.CardDbaseContIsNotNULL);
                case "CheckInterval":
                    // Needs both When and one of the two concurrency predicates, the same pair
                    // ThresholdTypeTypeFilter allows only from 9.7 on.
                    return ((ActionType == ActionTypeInd.When) &&
                        ((ThresholdPredicate == CNS2Threshold.PredicateInd.ConcurrentDBCoordActivitiesIsNotNULL) ||
                        (ThresholdPredicate == CNS2Threshold.PredicateInd.ConcurrentWorkloadOccurrencesIsNotNULL)));
                case "RefObject":
                    // The subclass picker applies only to the two map actions.
                    return ((ActionType == ActionTypeInd.Map_Activity_With_Nested) || (ActionType == ActionTypeInd.Map_Activity_Without_Nested));
                case "HistTemplate":
                case "HistogramName":
                    return ((ActionType == ActionTypeInd.Collect_Aggregate_Activity_Data_Base) || (ActionType == ActionTypeInd.CollectAggregateRequestData));
                case "CollectAllPartitions":
                    // Applies to the five collect-activity-data variants.
                    return ((ActionType == ActionTypeInd.Collect_Activity_Data_With_Details) ||
                        (ActionType == ActionTypeInd.Collect_Activity_Data_With_Details_And_Section) ||
                        (ActionType == ActionTypeInd.Collect_Activity_Data_With_Details_And_Section_And_Values) ||
                        (ActionType == ActionTypeInd.Collect_Activity_Data_With_Details_And_Values) ||
                        (ActionType == ActionTypeInd.Collect_Activity_Data_Without_Details));
                        
            }
            return true;
        }

    }
}
