/*
 * Holds the settings of one workload definition for editing in a property grid and for XML storage
 * under a "Workload" root element. Selection-style properties hold ITrl objects and are skipped by
 * XML serialization, so each setter copies the chosen object's Name into a matching Storage
 * string, which is what gets serialized. The WorkloadList, ServiceClassList and
 * ServiceSuperClassList getters build catalog queries that the TrlEditor attributes name as their
 * source lists. ForceReadOnly and PropertyFilter lock or hide grid rows depending on other
 * property values and on the server version. Only the connection constructor seeds the histogram
 * templates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Db;
using Quest.Toad.DB2.Doe.WLMAdmin.WorkActionSet;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.WLMAdmin.Workload
{
    [XmlRoot(ElementName = "Workload")]
    public sealed class WorkloadProperties : GlobalizedObject
    {
        /// <summary>
        /// Category names differ only in their count of leading tabs. Tabs sort before letters, so
        /// under an ordinal name sort General (four tabs) comes first, then Collections, Workload
        /// Position and Service Class.
        /// </summary>
        private const string STR_General = "\t\t\t\tGeneral";
        private const string STR_Collection = "\t\t\tCollections";
        private const string STR_Position = "\t\tWorkload Position";
        private const string STR_ServiceClass = "\tService Class";
        
        /// <summary>
        /// Shared by the list getters, CollectDataFilter, PropertyFilter and CreateHistograms. It
        /// is not serialized, so a deserialized instance has it null until Connection is assigned.
        /// </summary>
        private IConnection m_conn;
        /// <summary>
        /// Readonly and exposed only through a getter, so callers and XmlSerializer fill this same
        /// instance rather than replacing it.
        /// </summary>
        private readonly BindingList<ConnectionAttributeProperties> m_ConnectionAttributes = new BindingList<ConnectionAttributeProperties>();
        private List<HistogramTemplateProperties> m_HistogramTemplates = new List<HistogramTemplateProperties>();
        private ITrl m_ParentServiceClassName;
        private ITrl m_PositionWorkloadName;
        private ITrl m_ServiceClassName;

        /// <summary>
        /// Sets the defaults a new workload starts with. Collection settings not named here keep
        /// their enum's zero value.
        /// </summary>
        public WorkloadProperties()
        {
            AllowAccess = true;
            Enabled = true;
            CollectLockTimeoutData = indCollectLockTimeoutData.WithoutHistory;
            CollectDeadlockData = indCollectLockTimeoutData.WithoutHistory;
        }

        /// <summary>
        /// Chains to the default constructor first so the defaults are in place, then needs the
        /// connection before CreateHistograms, which builds paths from m_conn.TypeTrl.
        /// </summary>
        public WorkloadProperties(IConnection connection)
            : this()
        {
            m_conn = connection;
            CreateHistograms();
        }

        [XmlIgnore]
        [Browsable(false)]
        public IConnection Connection
        {
            get { return m_conn; }
            set { m_conn = value; }
        }


        [GlobalizedName("Position")]
        [GlobalizedCategory(STR_Position)]
        [PropertyOrder(1)]
        [GlobalizedDescription("Determines where this workload will be placed within the ordered list of workloads.  The default is last.")]
        [PropertyChange(true)]
        public PositionInd Position { get; set; }

        /// <summary>
        /// The TrlEditor attribute names WorkloadList, so the picker is filled from that getter's
        /// query.
        /// </summary>
        [TrlEditor("WorkloadList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("\t\t\t Position workload name")]
        [GlobalizedDescription("The workload where the new workload will be positioned next to")]
        [GlobalizedCategory(STR_Position)]
        [PropertyOrder(2)]
        [PropertyChange(true)]
        [XmlIgnore]
        public ITrl PositionWorkloadName
        {
            get { return m_PositionWorkloadName; }
            set
            {
                m_PositionWorkloadName = value;
                // Assigning null clears the selection but leaves PositionWorkloadNameStorage
                // holding the last name chosen.
                if (value != null)
                {
                    PositionWorkloadNameStorage = value.Name;
                }
            }
        }


        /// <summary>
        /// Editable only when Position is AT_POSITION; ForceReadOnly resets it to 0 when a before
        /// or after position is chosen.
        /// </summary>
        [GlobalizedName("\t\t\t Evaluation order")]
        [GlobalizedDescription("The absolute position where this workload will be placed")]
        [GlobalizedCategory(STR_Position)]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        public short EvaluationOrder { get; set; }

        [GlobalizedName("Enabled")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(1)]
        [GlobalizedDescription("Determines if the workload is enabled and will be considered when a workload is chosen")]
        [PropertyChange(true)]
        public bool Enabled { get; set; }

        [GlobalizedName("Comment")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(3)]
        [GlobalizedDescription("")]
        public string Comments { get; set; }

        [GlobalizedName("Allow access")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(2)]
        [GlobalizedDescription("Determines if a workload occurrence associated with this workload is allowed access to the database")]
        [PropertyChange(true)]
        public bool AllowAccess { get; set; }

        /// <summary>
        /// Its list comes from ServiceClassList, and the chosen value also drives the
        /// ServiceSuperClassList query.
        /// </summary>
        [TrlEditor("ServiceClassList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("  Name")]
        [GlobalizedCategory(STR_ServiceClass)]
        [PropertyOrder(1)]
        [GlobalizedDescription("the service class for which requests associated with this workload will be executed under")]
        [PropertyChange(true)]
        [XmlIgnore]
        public ITrl ServiceClassName
        {
            get { return m_ServiceClassName; }
            set
            {
                m_ServiceClassName = value;
                // A new service class invalidates any earlier parent choice, so the parent is
                // cleared through the field. This skips the parent setter, so
                // ParentServiceClassNameStorage is not changed here.
                m_ParentServiceClassName = null;
                if (value != null)
                {
                    ServiceClassNameStorage = value.Name;
                }
            }
        }

        /// <summary>
        /// The picker stays empty while no service class is chosen, because ServiceSuperClassList
        /// returns null then.
        /// </summary>
        [TrlEditor("ServiceSuperClassList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("  Parent name")]
        [GlobalizedCategory(STR_ServiceClass)]
        [PropertyOrder(2)]
        [GlobalizedDescription("Used to specify a service subclass")]
        [PropertyChange(true)]
        [XmlIgnore]
        public ITrl ParentServiceClassName
        {
            get { return m_ParentServiceClassName; }
            set
            {
                m_ParentServiceClassName = value;
                if (value != null)
                {
                    ParentServiceClassNameStorage = value.Name;
                }
            }
        }

        [GlobalizedName("Aggregate activity data")]
        [GlobalizedCategory(STR_Collection)]
        [PropertyOrder(2)]
        [GlobalizedDescription("Specifies if data associated with this workload is to be sent to the activities event monitor")]
        [PropertyChange(true)]
        public indCollectAggActivityData CollectAggactData { get; set; }

        [GlobalizedName("Lock timeout data")]
        [GlobalizedCategory(STR_Collection)]
        [PropertyOrder(3)]
        [GlobalizedDescription("Specifies that lock timeout events should be collected")]
        [PropertyChange(true)]
        public indCollectLockTimeoutData CollectLockTimeoutData { get; set; }

        [GlobalizedName("Deadlock data")]
        [GlobalizedCategory(STR_Collection)]
        [PropertyOrder(4)]
        [GlobalizedDescription("Specifies that deadlock events should be collected")]
        [PropertyChange(true)]
        public indCollectLockTimeoutData CollectDeadlockData { get; set; }

        [GlobalizedName("Lock wait data")]
        [GlobalizedCategory(STR_Collection)]
        [PropertyOrder(5)]
        [GlobalizedDescription("Specifies that lock wait events should be collected")]
        [PropertyChange(true)]
        public indCollectLockTimeoutData CollectLockWaitData { get; set; }

        [GlobalizedName("  For locks waiting more than")]
        [GlobalizedCategory(STR_Collection)]
        [PropertyOrder(6)]
        [GlobalizedDescription("Specifies the time, in milliseconds, that a lock should wait before a lock event is collected")]
        [PropertyChange(true)]
        public int CollectLockWaitDataForLocksWaitingForMoreThan { get; set; }

        [GlobalizedName("  Unit of time")]
        [GlobalizedCategory(STR_Collection)]
        [PropertyOrder(7)]
        [GlobalizedDescription("The time unit of measurement for the lock wait duration")]
        [PropertyChange(true)]
        public UnitOfTimeType LockWaitUnitOfTime { get; set; }

        [GlobalizedName("Unit of work data")]
        [GlobalizedCategory(STR_Collection)]
        [PropertyOrder(8)]
        [GlobalizedDescription("Specifies what unit of work data should be collected")]
        [PropertyChange(true)]
        public indCollectUOWData CollectUOWData { get; set; }

        /// <summary>
        /// The options offered are filtered by CollectDataFilter, which is named in the EnumFilter
        /// attribute.
        /// </summary>
        [GlobalizedName("Activity Data")]
        [GlobalizedCategory(STR_Collection)]
        [PropertyOrder(0)]
        [GlobalizedDescription("Specifies the type of activity data collected")]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("CollectDataFilter")]
        public indCollectData CollectData { get; set; }

        [GlobalizedName("Activity Metrics")]
        [GlobalizedCategory(STR_Collection)]
        [PropertyOrder(4)]
        [GlobalizedDescription("Specifies the type of activity metrics collected")]
        [PropertyChange(true)]
        public indCollectAggActivityData CollectMetrics { get; set; }

        [GlobalizedName("  On all database partitions")]
        [GlobalizedCategory(STR_Collection)]
        [PropertyOrder(1)]
        [GlobalizedDescription("Specifies whether the activity will be collected at all partitions or just the coordinator partition")]
        [PropertyChange(true)]
        public bool CollectForAllPartitions { get; set; }

        [Browsable(false)]
        [PropertyChange(true)]
        public BindingList<ConnectionAttributeProperties> ConnectionAttributes
        {
            get { return m_ConnectionAttributes; }
        }

        /// <summary>
        /// The three Storage strings carry the names of the ITrl selections through XML, since the
        /// ITrl properties themselves are ignored by the serializer.
        /// </summary>
        [Browsable(false)]
        public string ServiceClassNameStorage { get; set; }

        [Browsable(false)]
        public string ParentServiceClassNameStorage { get; set; }

        [Browsable(false)]
        public string PositionWorkloadNameStorage { get; set; }

        [Browsable(false)]
        [PropertyChange(true)]
        public string Name { get; set; }

        /// <summary>
        /// Filled once by CreateHistograms; it has a getter only, like ConnectionAttributes.
        /// </summary>
        [Browsable(false)]
        public List<HistogramTemplateProperties> HistogramTemplates
        {
            get { return m_HistogramTemplates; }
        }

        /// <summary>
        /// Returns null without a connection. Otherwise it builds a fresh query for workload names,
        /// leaving out the two built-in default workloads, and reads without taking locks
        /// (uncommitted read, fetch only).
        /// </summary>
        [Browsable(false)]
        public ITrl WorkloadList
        {
            get
            {
                if (m_conn == null)
                {
                    return null;
                }

                string loc = m_conn.TypeTrl.Location + "WORKLOADS/";
                SqlTrl trl = new SqlTrl(loc, m_conn);
                trl.Statement = @"select workloadname from syscat.workloads 
                          where workloadname not in ('SYSDEFAULTUSERWORKLOAD', 'SYSDEFAULTADMWORKLOAD' )
                          for fetch only with ur";
                // Clears any cached rows, so each open of the picker runs the query again and
                // shows current workloads.
                trl.InvalidateCache();
                return trl;
            }
        }

        [Browsable(false)]
        public ITrl ServiceSuperClassList
        {
            get
            {
                // Both the connection and a chosen service class are needed, because the query is
                // parameterised by that class's name.
                if (m_conn == null || m_ServiceClassName == null)
                {
                    return null;
                }
                string loc = m_conn.TypeTrl.Location + "SERVICESUPERCLASSES/";
                SqlTrl trl = new SqlTrl(loc, m_conn);
                trl.Statement = @"select PARENTSERVICECLASSNAME from syscat.serviceclasses 
                          where SERVICECLASSNAME = ? and SERVICECLASSNAME not in ('SYSDEFAULTSYSTEMCLASS', 'SYSDEFAULTMAINTENANCECLASS')
                          for fetch only with ur";
                // Binds the single ? marker to the chosen service class name. For example,
                // choosing class "A" asks for the PARENTSERVICECLASSNAME of the row where
                // SERVICECLASSNAME = 'A'.
                trl.Parameters = new object[] { m_ServiceClassName.Name };
                trl.InvalidateCache();
                return trl;
            }
        }

        [Browsable(false)]
        public ITrl ServiceClassList
        {
            get
            {
                if (m_conn == null)
                {
                    return null;
                }
                // Lists service classes other than the three built-in default classes named in the
                // statement.
                string loc = m_conn.TypeTrl.Location + "SERVICECLASSES/";
                SqlTrl trl = new SqlTrl(loc, m_conn);
                trl.Statement = @"select serviceclassname from syscat.serviceclasses 
                          where SERVICECLASSNAME not in ('SYSDEFAULTMAINTENANCECLASS', 'SYSDEFAULTSYSTEMCLASS', 'SYSDEFAULTSUBCLASS') 
                          for fetch only with ur";
                trl.InvalidateCache();
                return trl;
            }
        }

        /// <summary>
        /// Called per enum value to decide whether it is offered; returning true keeps the value.
        /// </summary>
        public bool CollectDataFilter(indCollectData type)
        {
            if (type == indCollectData.WithDetails || type == indCollectData.WithDetailsAndValues)
            {
                // The two detail options are kept only when the server version is at least V97.
                // This reads m_conn, so a connection must be set before the filter runs.
                return m_conn.Version >= Constants.Versions.V97;
            }
            return true;
        }

        /// <summary>
        /// Adds one template for each HistTemplInd value, each pointing at SYSDEFAULTHISTOGRAM
        /// through a path built from the connection's location. If the enum had three values, three
        /// templates would be added in declaration order.
        /// </summary>
        private void CreateHistograms()
        {
            // Keeps the method idempotent: a list that already has entries, for example from
            // deserialization, is left as it is.
            if (m_HistogramTemplates.Count > 0)
            {
                return;
            }
            foreach (HistTemplInd item in Enum.GetValues(typeof(HistTemplInd)))
            {
                HistogramTemplateProperties tmp = new HistogramTemplateProperties(m_conn);
                tmp.HistogramNameStorage = "SYSDEFAULTHISTOGRAM";
                tmp.HistogramName = new BaseTrl(m_conn.TypeTrl.Location + "HISTOGRAMNAME/QUEST_SCHEMA_PLACE_HOLDER/" + tmp.HistogramNameStorage, m_conn);
                tmp.HistogramTemplate = item;
                m_HistogramTemplates.Add(tmp);
            }
        }

        /// <summary>
        /// Returning true shows a property as read-only. The EvaluationOrder case also changes
        /// state, so each time the grid asks about it, the position fields are brought in line with
        /// Position.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "CollectLockWaitDataForLocksWaitingForMoreThan":
                case "LockWaitUnitOfTime":
                    // The threshold and its unit only matter when lock wait data is collected, so
                    // both lock while that setting is None.
                    return CollectLockWaitData == indCollectLockTimeoutData.None;
                case "CollectForAllPartitions":
                    return CollectData == indCollectData.None;
                case "EvaluationOrder":
                    // AT_POSITION uses only EvaluationOrder, so the workload name is dropped.
                    // Before or after uses only the name, so the order is reset. For example,
                    // switching to AFTER_WORKLOADNAME sets EvaluationOrder to 0 and locks it,
                    // while PositionWorkloadName becomes editable.
                    if (Position == PositionInd.AT_POSITION)
                    {
                        PositionWorkloadName = null;
                    }
                    else if (Position == PositionInd.BEFORE_WORKLOADNAME || Position == PositionInd.AFTER_WORKLOADNAME)
                    {
                        EvaluationOrder = 0;
                    }
                    // With any Position other than AT_POSITION, EvaluationOrder is read-only; for
                    // values other than the three tested above, nothing is reset.
                    return Position != PositionInd.AT_POSITION;
                case "PositionWorkloadName":
                    // The name is editable only for before and after positions, and read-only for
                    // AT_POSITION and any other value.
                    if (Position == PositionInd.BEFORE_WORKLOADNAME || Position == PositionInd.AFTER_WORKLOADNAME)
                    {
                        return false;
                    }
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Hides properties the server cannot support. Everything listed here needs a server
        /// version of 9.7 or later. The version is compared by its numeric major and minor parts.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "CollectAggactData":
                case "CollectDeadlockData":
                case "CollectLockTimeoutData":
                case "CollectUOWData":
                case "CollectMetrics":
                case "BufferpoolPriority":
                case "CollectLockWaitData":
                case "CollectLockWaitDataForLocksWaitingForMoreThan":
                case "LockWaitUnitOfTime":
                    return Connection.Version >= Constants.Versions.V97;
            }
            // Properties not listed above are always shown, whatever the server version.
            return true;
        }
    }
}
