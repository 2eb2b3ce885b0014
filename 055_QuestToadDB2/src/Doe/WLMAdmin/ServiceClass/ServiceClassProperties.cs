/*
 * Holds the editable settings of a DB2 workload management service class for a property grid and
 * carries them through XML serialization. Some setters cascade: a non-empty outbound correlator
 * resets both agent priority values, and changing the parent class raises a static event.
 * ForceReadOnly and PropertyFilter re-derive each property's read-only state and visibility from
 * the current values and the connection version. The parent class is serialized as a plain name
 * through SuperClassStorage and turned back into a Trl only when SetTrlsFromTemplate is called.
 * SuperClassList, CollectActFilter, PropertyFilter and SetTrlsFromTemplate all read Connection, so
 * it must be set before the grid uses the object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;


using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.WLMAdmin.ServiceClass;




namespace Quest.Toad.DB2.Doe.WLMAdmin.ServiceClass
{
    /// <summary>
    /// The class defines the service class properties to be displayed in the 
    /// property grid
    /// </summary>
    [XmlRoot("Service Class")]
    public sealed class ServiceClassProperties : GlobalizedObject
    {
        #region Fields
        /// <summary>
        /// Stays null after the parameterless constructor until Connection is assigned; the
        /// superclass list, version checks and histogram defaults all go through it.
        /// </summary>
        private IConnection m_conn;
        /// <summary>
        /// When true, ForceReadOnly locks ParentServiceClassName, so an existing class cannot be
        /// moved to another superclass in the grid.
        /// </summary>
        private bool m_isAlter;
        /// <summary>
        /// The category names differ only in their count of leading tabs, so a plain string sort
        /// puts General (three tabs) before Collections (two) and Collections before Priority
        /// (one).
        /// </summary>
        private const string STR_General = "\t\t\tGeneral";
        private const string STR_Priority = "\tPriority";
        private const string STR_Collect = "\t\tCollections";

        /// <summary>
        /// Filled by CreateHistograms with one clause per HistTemplInd value; the setter below can
        /// replace the whole list, including with null.
        /// </summary>
        List<HistogramTemplateClauseProperties> m_HistogramTemplateClauses = new List<HistogramTemplateClauseProperties>();
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for serialization 
        /// </summary>
        public ServiceClassProperties()
        {
            // These defaults also apply to the connection constructor, which chains here before it
            // stores the connection.
            this.Enable = true;
            AgentPriority = CNS2PairServiceClass.DefaultInt;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceClassProperties(IConnection connection, bool isAlter): this()
        {
            this.m_conn = connection;
            this.m_isAlter = isAlter;

            // Needs the connection stored first, because every clause is built from
            // m_conn.TypeTrl.Location.
            CreateHistograms();
        }
        #endregion

        #region Properties
        [XmlIgnore]
        [Browsable(false)]
        public IConnection Connection
        {
            get { return this.m_conn; }
            set { this.m_conn = value; }
        }

        /// <summary>
        /// Comments
        /// </summary>
        [GlobalizedNameAttribute("Comment")]
        [GlobalizedCategoryAttribute(STR_General), PropertyOrderAttribute(8)]
        [GlobalizedDescription("")]
        public string Comments { get; set; }

        

        private string m_OutboundCorrelator;
        /// <summary>
        /// Specifies if the service class should have an outbound correlator association
        /// </summary>
        [GlobalizedNameAttribute("Outbound correlator")]
        [GlobalizedCategoryAttribute(STR_General), PropertyOrderAttribute(3)]
        [PropertyChange(true)]
        [GlobalizedDescription("Determines whether or not to associate threads from this service class to an external workload manager service class.")]
        public string OutboundCorrelator
        {
            get { return m_OutboundCorrelator; }
            set
            {
                m_OutboundCorrelator = value;
                // Any non-empty correlator puts both agent priority values back to their defaults;
                // ForceReadOnly then locks them, and clearing the correlator leaves them at the
                // defaults.
                if (!string.IsNullOrEmpty(m_OutboundCorrelator))
                {
                    AgentPriorityBase = CNS2ServiceClass.AgentPriorityBase.Default;
                    AgentPriority = CNS2PairServiceClass.DefaultInt;
                }
            }
        }

        /// <summary>
        /// Super class
        /// </summary>
        public static event SuperClassChanged SuperClassChange;

        private ITrl m_ParentServiceClassName;
        [GlobalizedNameAttribute("Under super class name")]
        [GlobalizedCategoryAttribute(STR_General), PropertyOrderAttribute(0)]
        [GlobalizedDescription("Service class name of the parent service superclass")]
        [TrlEditor(@"SuperClassList", TrlDisplayType.Datatype, null, null, false)]
        [Required(typeof(Quest.Toad.GlobalizedProperties.TrlEditor))]
        [Editor(typeof(Quest.Toad.GlobalizedProperties.TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyChange(true)]
        [XmlIgnore]
        public ITrl ParentServiceClassName
        {
            get { return m_ParentServiceClassName; }
            set
            {
                m_ParentServiceClassName = value;
                // Raised on every assignment, null included, with the parent's Name or null; the
                // event is static, so subscribers hear changes from every instance.
                if (SuperClassChange != null)
                {
                    SuperClassChange(this, new SuperClassEventArgs { SuperClassName = m_ParentServiceClassName == null ? null : m_ParentServiceClassName.Name });
                }
            }
        }

        /// <summary>
        /// The agent priority
        /// </summary>
        [GlobalizedNameAttribute("Agent")]
        [GlobalizedCategoryAttribute(STR_Priority), PropertyOrderAttribute(1)]
        [PropertyChange(true)]
        [GlobalizedDescription("Thread priority of the agents in the service class relative to the normal priority of DB2 threads")]
        public CNS2ServiceClass.AgentPriorityBase AgentPriorityBase { get; set; }

        /// <summary>
        /// Agent priority
        /// </summary>
        [GlobalizedNameAttribute("  Custom priority")]
        [GlobalizedCategoryAttribute(STR_Priority), PropertyOrderAttribute(2)]
        [GlobalizedDescription("Thread priority of the agents in the service class relative to the normal priority of DB2 threads")]
        public Int16 AgentPriority { get; set; }

        /// <summary>
        /// Bufferpool priority
        /// </summary>
        [GlobalizedNameAttribute("Bufferpool")]
        [GlobalizedCategoryAttribute(STR_Priority), PropertyOrderAttribute(3)]
        [GlobalizedDescription("The bufferpool priority of pages retrieved by activities of this service class")]
        [PropertyChange(true)]
        public CNS2ServiceClass.PrefetchPriorityInd BufferpoolPriority { get; set; }

        /// <summary>
        /// Prefetch priority
        /// </summary>
        [GlobalizedNameAttribute("Prefetch")]
        [GlobalizedCategoryAttribute(STR_Priority)]
        [PropertyChange(true)]
        [GlobalizedDescription("Prefetch priority controls the priority with which agents can submit their prefetch request")]
        [PropertyOrderAttribute(5)]
        public CNS2ServiceClass.PrefetchPriorityInd PrefetchPriority { get; set; }


        /// <summary>
        /// Collect activity data
        /// </summary>
        [GlobalizedNameAttribute("Activity data")]
        [GlobalizedCategoryAttribute(STR_Collect), PropertyOrderAttribute(0)]
        [GlobalizedDescription("Specifies the activity data should be collected by the applicable event monitor.")]
        [PropertyChange(true)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("CollectActFilter")]
        public CNS2ServiceClass.CollectActivityDataInd CollectActData { get; set; }


        /// <summary>
        /// Collect activity data on partitions
        /// </summary>
        [GlobalizedNameAttribute("  On all database partitions")]
        [GlobalizedCategoryAttribute(STR_Collect), PropertyOrderAttribute(1)]
        [GlobalizedDescription("Specifies where activity data is collected on all database partitions")]
        public bool CollectActPartitionIsAllDataBasePartitions { get; set; }

        /// <summary>
        /// Collect aggregate activity data
        /// </summary>
        [GlobalizedNameAttribute("Aggregate activity data")]
        [GlobalizedCategoryAttribute(STR_Collect), PropertyOrderAttribute(2)]
        [GlobalizedDescription("Specifies what aggregate activity data should be captured for the service class by the applicable event monitor")]
        [PropertyChange(true)]
        public CNS2ServiceClass.CollectAggActivityDataInd CollectAggActData { get; set; }

        /// <summary>
        /// Collect request metrics
        /// </summary>
        [GlobalizedNameAttribute("Collect request metrics")]
        [GlobalizedCategoryAttribute(STR_Collect), PropertyOrderAttribute(4)]
        [GlobalizedDescription("")]
        [PropertyChange(true)]
        public CNS2ServiceClass.CollectAggActivityDataInd CollectRequestMetrics { get; set; }

     
        /// <summary>
        /// Collect aggregate activity data on partition
        /// </summary>
        [GlobalizedNameAttribute("Aggregate request data base")]
        [GlobalizedCategoryAttribute(STR_Collect), PropertyOrderAttribute(3)]
        [GlobalizedDescription("Specifies what aggregate activity data should be captured for the service class by the applicable event monitor")]
        public bool CollectAggReqDataIsBase { get; set; }

        /// <summary>
        /// Enable 
        /// </summary>
        [GlobalizedNameAttribute("Enabled")]
        [GlobalizedCategoryAttribute(STR_General), PropertyOrderAttribute(7)]
        [GlobalizedDescription("Specifies whether connections and activities can be mapped to the service class")]
        public bool Enable { get; set; }

        [Browsable(false)]
        [PropertyChange(true)]
        public string Name { get; set; }

        [Browsable(false)]
        [PropertyChange(true)]
        public List<HistogramTemplateClauseProperties> HistogramTemplateClauses
        {
            get { return m_HistogramTemplateClauses; }
            set { m_HistogramTemplateClauses = value; }
        }

        [Browsable(false)]
        public ITrl SuperClassList
        {
            get
            {
                // Without a connection there is no location or database to query, so the editor
                // gets no list.
                if (m_conn == null) return null;

                string topLevel = m_conn.TypeTrl.Location + "SUPERCLASSES/";
                SqlTrl _Trl = new SqlTrl(topLevel, m_conn);               
                // Lists only top-level classes (PARENTID = 0) and skips names starting with
                // SYSDEFAULT; this property is the one named in the TrlEditor attribute on
                // ParentServiceClassName.
                _Trl.Statement = @"select serviceclassname from syscat.serviceclasses where PARENTID = 0 and SERVICECLASSNAME not like ('SYSDEFAULT%') for fetch only with ur;";
                // Dropping the cache makes each read of this property run the query again.
                _Trl.InvalidateCache();
                return _Trl;             
            }
        }

        /// <summary>
        /// Holds the parent name read back from XML; nothing uses it until SetTrlsFromTemplate
        /// runs.
        /// </summary>
        private string m_SuperClassStorage;

        [Browsable(false)]
        public string SuperClassStorage
        {
            get 
            {
                // The getter reports the live parent rather than the stored field, so
                // serialization writes the current parent name, or an empty string for a top-level
                // class.
                if (ParentServiceClassName != null)
                {
                    return ParentServiceClassName.Name;
                }
                return string.Empty; 
            }
            set 
            { 
                // Only the storage field changes here; ParentServiceClassName stays as it is until
                // SetTrlsFromTemplate is called.
                m_SuperClassStorage = value; 
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Builds a ServiceClassTrl for the given name under the connection's SUPERCLASSES
        /// location; it throws if Connection is null.
        /// </summary>
        private ITrl BuildSuperClassListTrl(string schemaListName)
        {
            ITrl topLevel = this.Connection.TypeTrl;
            string filterString = topLevel.Location + "SUPERCLASSES/";

            TrlParser parser = new TrlParser(filterString);
            parser.DatabaseObject = schemaListName;
            ServiceClassTrl trl = new ServiceClassTrl(parser.Trl, this.Connection);

            return trl;
        }

        public void SetTrlsFromTemplate()
        {
            // An empty or missing stored name leaves the parent untouched; otherwise the
            // assignment below also raises SuperClassChange.
            if (!string.IsNullOrEmpty(m_SuperClassStorage))
            {
                ParentServiceClassName = BuildSuperClassListTrl(m_SuperClassStorage);
            }
        }
        #endregion
        #region Event
        /// <summary>
        /// Event arguments for a SuperClass changed event.
        /// </summary>
        public class SuperClassEventArgs : EventArgs
        {
            public string SuperClassName;
        }

        /// <summary>
        /// Delegate for a SuperClass change.
        /// </summary>
        public delegate void SuperClassChanged(object sender, SuperClassEventArgs e);
        #endregion

        public bool CollectActFilter(CNS2ServiceClass.CollectActivityDataInd type)
        {
            // Every option other than All and WithDetailsAndValues is always offered; for example,
            // None returns true here whatever the server version.
            if (type != CNS2ServiceClass.CollectActivityDataInd.All &&
                type != CNS2ServiceClass.CollectActivityDataInd.WithDetailsAndValues)
            {
                return true;
            }

            // Versions are compared numerically against 9.7. A lower version hides the two
            // detailed options.
            if (this.Connection.Version < Constants.Versions.V97)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Read-only state is worked out again from the current values on each call, so it follows
        /// edits such as a new parent or correlator.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "CollectActPartitionIsAllDataBasePartitions":
                    // Locked while no activity data is collected or while the class has no parent.
                    return (CollectActData == CNS2ServiceClass.CollectActivityDataInd.None || this.ParentServiceClassName == null);
                case "AgentPriority":
                    // Example: with AgentPriorityBase at Default the custom value is locked even
                    // with no correlator; choosing another base unlocks it unless a correlator is
                    // set.
                    return (AgentPriorityBase == CNS2ServiceClass.AgentPriorityBase.Default || !string.IsNullOrEmpty(this.OutboundCorrelator));
                case "AgentPriorityBase":
                    return !string.IsNullOrEmpty(this.OutboundCorrelator);
                case "CollectActData":
                case "CollectAggActData":
                case "CollectAggReqDataIsBase":
                    // These three are editable only for a class with a parent, while
                    // CollectRequestMetrics below is editable only without one, so exactly one
                    // side is ever open.
                    return ParentServiceClassName == null;
                case "CollectRequestMetrics":
                    return ParentServiceClassName != null;
                case "ParentServiceClassName":
                    // Only the parent can be locked by the alter flag; every unlisted property
                    // stays editable.
                    return m_isAlter;
            }

            return false;
        }

        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "BufferpoolPriority":
                case "CollectRequestMetrics":
                    // Bufferpool priority and request metrics are shown only when the version
                    // is at or above 9.7.
                    return (this.Connection.Version >= Constants.Versions.V97);
                case "AgentPriority":
                    bool visible = (AgentPriorityBase != CNS2ServiceClass.AgentPriorityBase.Default);
                    // Filtering has a side effect: while the base is Default, the custom priority
                    // is forced to 0 whenever the grid asks whether to show it.
                    AgentPriority = (visible ? AgentPriority : (short)0);
                    return visible;
            }

            // Every property not listed above is always shown.
            return true;
        }

        private void CreateHistograms()
        {
            // Leaves an existing list alone, so calling this more than once never duplicates
            // clauses.
            if (m_HistogramTemplateClauses.Count > 0)
                return;
            
            // Walks every value of the enum, so the list always has exactly one clause per
            // histogram kind, in enum order.
            foreach (CNS2ServiceClass.HistTemplInd clause in System.Enum.GetValues(typeof(CNS2ServiceClass.HistTemplInd)))
            {
                HistogramTemplateClauseProperties clauseModel = new HistogramTemplateClauseProperties(m_conn);
                // Each clause starts on the SYSDEFAULTHISTOGRAM template, as both a stored name
                // and a Trl path under the connection's HISTOGRAM location.
                clauseModel.SuperClassStorage = "SYSDEFAULTHISTOGRAM";
                clauseModel.TemplateName = new BaseTrl(m_conn.TypeTrl.Location + "HISTOGRAM/QUEST_SCHEMA_PLACE_HOLDER/SYSDEFAULTHISTOGRAM", m_conn);
                clauseModel.HistogramTemplateClause = clause;

                m_HistogramTemplateClauses.Add(clauseModel);
            }

        }
    }
}
