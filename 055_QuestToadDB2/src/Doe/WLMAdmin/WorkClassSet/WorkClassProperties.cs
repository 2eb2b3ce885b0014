/*
 * Holds the editable properties of a DB2 work class for a property grid and for XML templates. The
 * setters on WorkType, RangeUnits and Position clear or reset the dependent values that the chosen
 * option does not use. ForceReadOnly locks those same dependent properties under matching
 * conditions, so the grid and the stored values stay in step. RoutineSchema is a TRL object kept
 * out of the XML. Its name round-trips through RoutineSchemaStorage and is rebuilt by
 * SetTrlsFromTemplate once a Connection is set. SchemaList supplies a SQL-backed TRL that lists
 * the schemas of tables and views.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.WLMAdmin.WorkClassSet;
using static DorleRia.Schema.DB2.DBModel.CNS2WorkClass;
using PositionInd = DorleRia.Schema.DB2.DBModel.CNS2WorkClass.PositionInd;


namespace Quest.Toad.DB2.Doe.WLMAdmin.WorkClassSet
{
    [XmlRoot(ElementName = "Work Class")]
    public sealed class WorkClassProperties : BaseObjectProperties
    {
        private const string STR_General = "General";
        private WorkTypeInd? m_workType;
        private PositionInd? m_position;
        private RangeUnitsInd? m_rangeUnits;
        private string m_routineSchemaStorage = String.Empty;
        /// <summary>
        /// -1 marks that no evaluation order has been assigned yet. The first assignment made while
        /// it is -1 is also recorded as the original value.
        /// </summary>
        private short m_evaluationOrder = -1;
        /// <summary>
        /// Value restored when Position moves away from AT_POSITION. It stays 0 if EvaluationOrder
        /// was never assigned.
        /// </summary>
        private short m_originalEvaluationOrder;

        public WorkClassProperties()
        {
        }

        public WorkClassProperties(IConnection connection) : this()
        {
            Connection = connection;
        }

        /// <summary>
        /// Chains through the connection constructor first, so Connection is set before the mode
        /// flags. The flags are hidden from the grid.
        /// </summary>
        public WorkClassProperties(IConnection connection, bool isCreate, bool isAlter, bool isCreateLike) 
            : this(connection)
        {
            IsCreate = isCreate;
            IsCreateLike = isCreateLike;
            IsAlter = isAlter;
        }

        [GlobalizedName("Name")]
        [GlobalizedDescription("The name of the work class")]
        [GlobalizedCategory(STR_General)]
        [PropertyOrder(0)]
        [PropertyChangeAttribute(true)]
        public string Name { get; set; }

        [GlobalizedName("Work type")]
        [GlobalizedDescription("The activity type of the database")]
        [GlobalizedCategory("Work Attributes")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        public WorkTypeInd? WorkType
        {
            get => m_workType;
            set
            {
                m_workType = value;
                // Routine schema applies only to CALL and ALL. Any other type, including null,
                // drops it.
                if (m_workType != WorkTypeInd.CALL
                    && m_workType != WorkTypeInd.ALL)
                {
                    RoutineSchema = null;
                }

                // Range settings apply only to READ, WRITE, DML and ALL. Assigning RangeUnits null
                // here also runs its setter, which zeroes FromValue and ToValue a second time.
                if (WorkType != WorkTypeInd.READ
                    && WorkType != WorkTypeInd.WRITE
                    && WorkType != WorkTypeInd.DML
                    && WorkType != WorkTypeInd.ALL)
                {
                    FromValue = 0;
                    ToValue = 0;
                    RangeUnits = null;
                }
            }
        }

        [GlobalizedName("Range units")]
        [GlobalizedDescription("The information type that is being specified in the TO and FROM clause")]
        [GlobalizedCategory("Work Attributes")]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        public RangeUnitsInd? RangeUnits
        {
            get => m_rangeUnits;
            set
            {
                m_rangeUnits = value;
                // Null and None both mean no range, so the bounds become 0 rather than null.
                if (m_rangeUnits == RangeUnitsInd.None
                    || !m_rangeUnits.HasValue)
                {
                    FromValue = 0;
                    ToValue = 0;
                }
            }
        }

        [GlobalizedName("\t\t\t From value")]
        [GlobalizedDescription("The lower range of the database activity to include in this work class")]
        [GlobalizedCategory("Work Attributes")]
        [PropertyOrder(4)]
        [PropertyChangeAttribute(true)]
        public double? FromValue { get; set; }

        [GlobalizedName("\t\t\t To value")]
        [GlobalizedDescription("The higher range of the database activity to include in this work class.  Use -1 for UNBOUNDED")]
        [GlobalizedCategory("Work Attributes")]
        [PropertyOrder(5)]
        [PropertyChangeAttribute(true)]
        public double? ToValue { get; set; }

        [GlobalizedName("Position")]
        [GlobalizedDescription("The position of the work class within the work class set relative to other work classes")]
        [GlobalizedCategory("Work Position")]
        [PropertyOrder(6)]
        [PropertyChangeAttribute(true)]
        public PositionInd? Position
        {
            get => m_position;
            set
            {
                m_position = value;
                // A named neighbour only makes sense for the BEFORE and AFTER options, so any
                // other choice clears it.
                if (m_position != PositionInd.BEFORE_WORKCLASSNAME &&
                    m_position != PositionInd.AFTER_WORKCLASSNAME)
                {
                    PositionWorkClassName = null;
                }

                // Undoes an edit made under AT_POSITION. For example, loading sets EvaluationOrder
                // to 3, which records 3 as the original. The user then picks AT_POSITION and
                // enters 5. Switching to BEFORE_WORKCLASSNAME sets the order back to 3.
                if (m_position != PositionInd.AT_POSITION)
                {
                    EvaluationOrder = m_originalEvaluationOrder;
                }
            }
        }

        [GlobalizedName("\t\t\t Position work class name")]
        [GlobalizedDescription("The work class where the new work class will be positioned next to")]
        [GlobalizedCategory("Work Position")]
        [PropertyOrder(7)]
        [PropertyChange(true)]
        public string PositionWorkClassName { get; set; }

        [GlobalizedName("\t\t\t Evaluation order")]
        [GlobalizedDescription("The absolute position where this work class will be placed within the work class set")]
        [GlobalizedCategory("Work Position")]
        [PropertyOrder(8)]
        [PropertyChange(true)]
        public short EvaluationOrder
        {
            get => m_evaluationOrder;
            set
            {
                // Records the original only on the first assignment. If 3 is loaded and 5 is
                // entered later, the original stays 3. Assigning -1 again would let the next value
                // replace the original.
                if (m_evaluationOrder == -1)
                {
                    m_originalEvaluationOrder = value;
                }
                m_evaluationOrder = value;
            }
        }

        [TrlEditor("SchemaList", TrlDisplayType.Text)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("Routine schema")]
        [GlobalizedCategory("Work Attributes")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription("The schema name of the procedure that is being called")]
        [XmlIgnore]
        public ITrl RoutineSchema { get; set; }

        [Browsable(false)]
        public bool IsCreate { get; set; }

        [Browsable(false)]
        public bool IsCreateLike { get; set; }

        [Browsable(false)]
        public bool IsAlter { get; set; }

        [Browsable(false)]
        public string RoutineSchemaStorage
        {
            get
            {
                // Only the schema name is serialized, and an unset RoutineSchema is written as
                // empty. The setter stores the text without touching RoutineSchema, so the getter
                // keeps returning the live object's name until SetTrlsFromTemplate runs.
                if (RoutineSchema != null)
                {
                    return RoutineSchema.Name;
                }

                return string.Empty;
            }
            set => m_routineSchemaStorage = value;
        }

        /// <summary>
        /// Call after loading from a template and after Connection is assigned, because
        /// BuildSchemaListTrl reads Connection.TypeTrl. Empty storage leaves RoutineSchema
        /// unchanged.
        /// </summary>
        public void SetTrlsFromTemplate()
        {
            if (!string.IsNullOrEmpty(m_routineSchemaStorage))
            {
                RoutineSchema = BuildSchemaListTrl(m_routineSchemaStorage);
            }
        }

        private ITrl BuildSchemaListTrl(string schemaListName)
        {
            var trl = Connection.TypeTrl;
            // The path stops at the schema placeholder. The parser's DatabaseObject carries the
            // stored schema name into the TRL that WorkClassSetTrl wraps.
            var path = $"{trl.Location}SCHEMAS/QUEST_SCHEMA_PLACE_HOLDER";
            var tp = new TrlParser(path)
            {
                DatabaseObject = schemaListName
            };
            var workClassSetTrl = new WorkClassSetTrl(tp.Trl, Connection);
            return workClassSetTrl;
        }

        /// <summary>
        /// Mirrors the setters: each dependent property is locked whenever the option that uses it
        /// is not selected, so a value the setters cleared cannot be edited back in. Properties not
        /// listed fall through to false.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "EvaluationOrder":
                    return Position != PositionInd.AT_POSITION;
                case "PositionWorkClassName":
                    return Position != PositionInd.BEFORE_WORKCLASSNAME && Position != PositionInd.AFTER_WORKCLASSNAME;
                case "RoutineSchema":
                    return WorkType != WorkTypeInd.CALL
                           && WorkType != WorkTypeInd.ALL;
                case nameof(FromValue):
                case nameof(ToValue):
                    return RangeUnits == RangeUnitsInd.None || RangeUnits == null;
                case nameof(RangeUnits):
                    return WorkType != WorkTypeInd.READ &&
                           WorkType != WorkTypeInd.WRITE &&
                           WorkType != WorkTypeInd.DML && WorkType != WorkTypeInd.ALL;
            }

            return false;
        }

        [Browsable(false)]
        public ITrl SchemaList
        {
            get
            {
                // This property is the source named by the TrlEditor attribute on RoutineSchema.
                // Without a connection there is nothing to query, so it returns null.
                if (Connection == null)
                {
                    return null;
                }
                var trl = Connection.TypeTrl;
                var path = $"{trl.Location}SCHEMAS/QUEST_SCHEMA_PLACE_HOLDER/{TrlParser.Encode(RoutineSchema)}";
                // Lists distinct, right-trimmed schema names of tables and views, read-only with
                // uncommitted-read isolation.
                const string s = "SELECT DISTINCT sysibm.rtrim(tabschema) " +
                                 "FROM syscat.tables " +
                                 "WHERE type IN ('T', 'V') " +
                                 "ORDER BY 1 " +
                                 "for fetch only with ur;";

                var schemaList = Connection.TypeTrl.Location + "SCHEMAS/";
                var trlObject = new SqlTrl(schemaList, Connection);
                // The cache is invalidated on every read, so each access runs the statement again
                // instead of reusing earlier results.
                trlObject.InvalidateCache();
                trlObject.Statement = s;
                return trlObject;
            }
        }

    }
}
