/*
 * Holds the editable settings of one index definition as an object whose attributes give each
 * property its label, category, order, required marker and editor. The settings cover name, owner
 * schema, index type, key compression, modifiers, domain index type, creation options, physical
 * attributes and storage. Two overrides decide each property's state by its name string:
 * PropertyFilter returns a flag computed from the current compress, parallel, bitmap, domain and
 * index type values, and ForceReadOnly locks a fixed set of properties while Altering is set.
 * Three TRL pickers are chained through attribute strings, so the owner and name of a domain index
 * type depend on lists built from the connection. Clone copies every field except altering, and ==
 * compares field by field, matching TRL values by their Location.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Editor;

namespace Quest.Toad.Oracle.Doe.Index
{
    public sealed class IndexProperties : GlobalizedObject, ICloneable
    {

        //
        // Private
        //
        private IConnection connection;

        private string name;
        /// <summary>
        /// Owning schema as a TRL; == compares it through Location, with a null field read as
        /// string.Empty.
        /// </summary>
        private ITrl schema;
        /// <summary>
        /// Index type and its owner schema; PropertyFilter passes their properties only while
        /// domain is set.
        /// </summary>
        private ITrl indexIndexType;
        private ITrl indexIndexTypeSchema;
        /// <summary>
        /// Drives several PropertyFilter cases: Reverse, Logging, Bitmap, Domain and Online pass
        /// only for Table, and setting Cluster clears domain.
        /// </summary>
        private IndexTypeEnum indexType;
        /// <summary>
        /// While true, ForceReadOnly returns true for every name in its list; the copy constructor
        /// does not assign it, so a clone starts with false.
        /// </summary>
        private bool altering;
        private bool compress;
        /// <summary>
        /// Backing field of CompressPrefixColumns, which stores only null, empty, the localized
        /// "Default" text or text that int.TryParse accepts.
        /// </summary>
        private string columns;
        private bool bitmap;
        /// <summary>
        /// The only boolean here that starts true; every other flag starts at its default of false.
        /// </summary>
        private bool logging = true;
        private bool monitoring;
        private bool parallel;
        /// <summary>
        /// Degree and instances are kept as free text and are passed by PropertyFilter only while
        /// Parallel is true.
        /// </summary>
        private string degree;
        private string instances;
        private bool reverse;
        private bool domain;
        private string indexIndexTypeParameters;

        private bool computeStatistics;
        private bool notSorted;
        private bool online;
        /// <summary>
        /// These three start null, unlike the storage fields below, which start at
        /// DoeUtils.DefaultValueString; each setter routes input through
        /// DoeUtils.GrepStringDefault.
        /// </summary>
        private string precentFree;
        private string initialTransaction;
        private string maximumTransaction;

        /// <summary>
        /// Storage values start at DoeUtils.DefaultValueString; the unit and buffer pool enums
        /// start at their zero values.
        /// </summary>
        private string initial = DoeUtils.DefaultValueString;
        private EnumStorageUnit initialUnits;
        private string next = DoeUtils.DefaultValueString;
        private EnumStorageUnit nextUnits;
        private string minExtents = DoeUtils.DefaultValueString;
        private string maxExtents = DoeUtils.DefaultValueString;
        private string percentIncrease = DoeUtils.DefaultValueString;
        private string freeLists = DoeUtils.DefaultValueString;
        private string freeListGroups = DoeUtils.DefaultValueString;
        private IndexBufferPoolEnum bufferPool;

        /// <summary>
        /// Join clauses are passed by PropertyFilter only while bitmap is set, and ForceReadOnly
        /// locks them while altering.
        /// </summary>
        private string joinFrom;
        private string joinWhere;

        //
        // Public
        //

        [Browsable(false)]
        public bool Altering {
            get {
                return altering;
            } 
            set{
                this.altering = value;
            }
        }

        /// <summary>
        /// The TrlEditor attribute names "SchemaList" by string, so renaming that property breaks
        /// this picker; PropertyOrder 2 places it after Name within the " General" category.
        /// </summary>
        [Browsable(false)]
        [TrlEditor("SchemaList", TrlDisplayType.Location)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("(Schema)")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(2)]
        [GlobalizedDescription("The schema that will own the index.")]
        public ITrl Schema
        {
            get
            {
                return this.schema;
            }

            set
            {
                this.schema = value;
            }
        }
        

        /// <summary>
        /// Required and edited through RequiredEditor; like Schema it carries Browsable(false), and
        /// == compares it as an ordinal string.
        /// </summary>
        [Browsable(false)]
        [PropertyEditorType(typeof(Quest.Toad.Editor.EditorControl))]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("(Name)")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        [GlobalizedDescription("The name of the index.")]
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Returns the connection's schema TRL as is and feeds the Schema picker named in its
        /// TrlEditor attribute.
        /// </summary>
        [Browsable(false)]
        public ITrl SchemaList
        {
            get
            {
                return connection.SchemaTrl;
            }
        }

        [Browsable(false)]
        public ITrl SchemasWithIndexTypesList
        {
            // Builds a new TRL on every read: the base part of the connection's schema TRL, parsed
            // by TrlParser, with "/SCHEMASWITHINDEXTYPES" appended. IndexIndexTypeSchema names
            // this property in its TrlEditor attribute, so the owner picker draws from here.
            get
            {
                TrlParser tp = new TrlParser(connection.SchemaTrl);
                return new SchemasWithIndexTypesListTrl(tp.BaseTrl + @"/SCHEMASWITHINDEXTYPES", connection);
            }
        }

        [Browsable(false)]
        [GlobalizedName("Type")]
        [GlobalizedCategory("Index")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public IndexTypeEnum IndexType
        {
            get
            {
                return this.indexType;
            }

            // Choosing Cluster also clears domain; without that, the domain index type properties
            // would still pass PropertyFilter for a cluster index, where Domain itself is filtered
            // out.
            set
            {
                this.indexType = value;

                if (this.indexType == IndexTypeEnum.Cluster)
                {
                    this.domain = false;
                }
            }
        }

        [GlobalizedName("Compress")]
        [GlobalizedCategory("Key Compression")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public bool Compress
        {
            get
            {
                return this.compress;
            }

            set
            {
                this.compress = value;
            }
        }

        /// <summary>
        /// Only passed by PropertyFilter while Compress is true, and read-only while altering.
        /// </summary>
        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Prefix Columns")]
        [GlobalizedCategory("Key Compression")]
        [PropertyOrder(2)]
        public string CompressPrefixColumns {
            get
            {
                return this.columns;
            }

            // Example: "3" is stored; "abc" throws InformationException with the localized message
            // and leaves the previous value in place; null, empty and the localized "Default" text
            // skip the check. int.TryParse also accepts a sign, so "-2" is stored.
            set
            {
                // The value is checked before it is stored, so a rejected string never reaches the
                // field.
                int nValue;

                if (!string.IsNullOrEmpty(value) && value != Global.GetString("Default"))
                {
                    if (!int.TryParse(value, out nValue))
                    {
                        throw new InformationException(Global.GetString("Only integer values allowed"));
                    }
                }

                this.columns = value;
            }
        }

        /// <summary>
        /// Turning Bitmap on makes PropertyFilter hide NotSorted and Reverse and pass JoinFrom and
        /// JoinWhere.
        /// </summary>
        [GlobalizedName("Bitmap")]
        [GlobalizedCategory("Modifiers")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public bool Bitmap
        {
            get
            {
                return this.bitmap;
            }

            set
            {

                this.bitmap = value;
            }
        }

        /// <summary>
        /// Free SQL text with no checks; passed only for bitmap indexes.
        /// </summary>
        [PropertyEditorType(typeof(Quest.Toad.Editor.EditorControl))]
        [Editor(typeof(DropDownPropertyEditor), typeof(UITypeEditor))]
        [GlobalizedName("Join From Clause")]
        [GlobalizedCategory("Modifiers")]
        [PropertyOrder(2)]
        public string JoinFrom
        {
            get
            {
                return this.joinFrom;
            }

            set
            {
                this.joinFrom = value;
            }
        }

        [PropertyEditorType(typeof(Quest.Toad.Editor.EditorControl))]
        [Editor(typeof(DropDownPropertyEditor), typeof(UITypeEditor))]
        [GlobalizedName("Join Where Clause")]
        [GlobalizedCategory("Modifiers")]
        [PropertyOrder(3)]
        public string JoinWhere
        {
            get
            {
                return this.joinWhere;
            }

            set
            {
                this.joinWhere = value;
            }
        }

        /// <summary>
        /// Passed only when domain is false and the index type is Table; for any other combination
        /// the filter returns false, whatever the stored value is.
        /// </summary>
        [GlobalizedName("Logging")]
        [GlobalizedCategory("Modifiers")]
        [PropertyOrder(4)]
        public bool Logging
        {
            get
            {
                return this.logging;
            }

            set
            {
                this.logging = value;
            }
        }

        [GlobalizedName("Monitoring")]
        [GlobalizedCategory("Modifiers")]
        [PropertyOrder(5)]
        public bool Monitoring
        {
            get 
            {
                return monitoring;
            }

            set
            {
                this.monitoring = value;
            }
        }

        /// <summary>
        /// Passed only while domain is false; Degree and Instances follow its value through
        /// PropertyFilter.
        /// </summary>
        [GlobalizedName("Parallel")]
        [GlobalizedCategory("Modifiers")]
        [PropertyChange(true)]
        [PropertyOrder(6)]
        public bool Parallel
        {
            get 
            {
                return parallel;
            }

            set
            {
                this.parallel = value;
            }
        }

        /// <summary>
        /// Degree and Instances are stored exactly as typed, with no default-string handling,
        /// unlike the physical attribute setters further down.
        /// </summary>
        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Degree")]
        [GlobalizedCategory("Modifiers")]
        [PropertyOrder(7)]
        public string Degree
        {
            get
            {
                return this.degree;
            }

            set
            {
                this.degree = value;
            }
        }

        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Instances")]
        [GlobalizedCategory("Modifiers")]
        [PropertyOrder(8)]
        public string Instances
        {
            get
            {
                return this.instances;
            }

            set
            {
                this.instances = value;
            }
        }

        /// <summary>
        /// PropertyFilter passes Reverse only for a non-bitmap Table index, and ForceReadOnly locks
        /// it while altering.
        /// </summary>
        [GlobalizedName("Reverse")]
        [GlobalizedCategory("Modifiers")]
        [PropertyOrder(9)]
        public bool Reverse
        {
            get 
            {
                return reverse;
            }

            set
            {
                this.reverse = value;
            }
        }

        /// <summary>
        /// Cleared automatically when IndexType is set to Cluster; when true it hides Logging and
        /// Parallel and passes the three index type properties.
        /// </summary>
        [GlobalizedName("Domain")]
        [GlobalizedCategory("Domain Information")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public bool Domain
        {
            get 
            {
                return domain;
            }

            set
            {
                this.domain = value;
            }
        }

        /// <summary>
        /// Picks from SchemasWithIndexTypesList, named by string in the TrlEditor attribute, and is
        /// shown only while domain is set.
        /// </summary>
        [TrlEditor("SchemasWithIndexTypesList", TrlDisplayType.Location)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("Index Type Owner")]
        [GlobalizedCategory("Domain Information")]
        [PropertyOrder(2)]
        [GlobalizedDescription("The schema that will own the trigger.")]
        public ITrl IndexIndexTypeSchema
        {
            get 
            {
                return indexIndexTypeSchema;
            }

            set
            {
                this.indexIndexTypeSchema = value;
            }
        }
        
        /// <summary>
        /// The TrlEditor attribute names "IndexIndexTypeSchema" with "INDEXTYPES", so the list of
        /// type names depends on the owner chosen in the property above.
        /// </summary>
        [TrlEditor("IndexIndexTypeSchema", TrlDisplayType.Name, "INDEXTYPES")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("Index Type Name")]
        [GlobalizedCategory("Domain Information")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        [GlobalizedDescription("The indexType the index is associated with.")]
        public ITrl IndexIndexType
        {
            get 
            {
                return indexIndexType;
            }

            set
            {
                this.indexIndexType = value;
            }
        }

        /// <summary>
        /// Free text for the index type parameters; passed only while domain is set, and compared
        /// as a plain string in ==.
        /// </summary>
        [PropertyEditorType(typeof(Quest.Toad.Editor.EditorControl))]
        [Editor(typeof(DropDownPropertyEditor), typeof(UITypeEditor))]
        [GlobalizedName("Parameters")]
        [GlobalizedCategory("Domain Information")]
        [PropertyOrder(4)]
        public string IndexIndexTypeParameters
        {
            get 
            {
                return indexIndexTypeParameters;
            }

            set
            {
                this.indexIndexTypeParameters = value;
            }
        }
        
        /// <summary>
        /// Creation options; ForceReadOnly locks ComputeStatistics, NotSorted and Online while
        /// altering, and PropertyFilter hides NotSorted for bitmap indexes.
        /// </summary>
        [GlobalizedName("Compute Statistics")]
        [GlobalizedCategory("Creation Options")]
        [PropertyOrder(1)]
        public bool ComputeStatistics
        {
            get 
            {
                return computeStatistics;
            }

            set
            {
                this.computeStatistics = value;
            }
        }

        [GlobalizedName("Not Sorted")]
        [GlobalizedCategory("Creation Options")]
        [PropertyOrder(2)]
        public bool NotSorted
        {
            get 
            {
                return notSorted;
            }

            set
            {
                this.notSorted = value;
            }
        }

        [GlobalizedName("Online")]
        [GlobalizedCategory("Creation Options")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Allows the index to be accessed while it is being built.")]
        public bool Online
        {
            get 
            {
                return online;
            }

            set
            {
                this.online = value;
            }
        }

        /// <summary>
        /// Physical attributes share one pattern: the input goes through DoeUtils.GrepStringDefault
        /// and the result is stored whenever it differs from the current value.
        /// </summary>
        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Precent Free")]
        [GlobalizedCategory("Physical Attributes")]
        [PropertyOrder(1)]
        public string PrecentFree
        {
            get
            {
                return precentFree;
            }
            set
            {
                // The comparison only skips assigning an equal string; afterwards the field always
                // holds what GrepStringDefault returned.
                string pctFree = DoeUtils.GrepStringDefault(value);

                if (precentFree != pctFree)
                {
                    precentFree = pctFree;
                }

            }
        }

        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Initial Transaction")]
        [GlobalizedCategory("Physical Attributes")]
        [PropertyOrder(2)]
        public string InitialTransaction
        {
            get
            {
                return initialTransaction;
            }
            set
            {
                string iniTrans = DoeUtils.GrepStringDefault(value);

                if (initialTransaction != iniTrans)
                {
                    initialTransaction = iniTrans;
                }
            }
        }

        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Maximum Transaction")]
        [GlobalizedCategory("Physical Attributes")]
        [PropertyOrder(3)]
        public string MaximumTransaction
        {
            get
            {
                return maximumTransaction;
            }
            set
            {
                string maxTrans = DoeUtils.GrepStringDefault(value);

                if (maximumTransaction != maxTrans)
                {
                    maximumTransaction = maxTrans;
                }
            }
        }

        /// <summary>
        /// Storage values use the same GrepStringDefault pattern; InitialExtent and InitialUnits
        /// are in ForceReadOnly's list, so they are locked while altering, whereas NextExtent and
        /// the later storage values are not.
        /// </summary>
        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Initial Extent")]
        [GlobalizedCategory("Storage")]
        [PropertyOrder(1)]
        public string InitialExtent
        {
            get
            {
                return this.initial;
            }
            set
            {
                string iniExtent = DoeUtils.GrepStringDefault(value);
                if (initial != iniExtent)
                {
                    initial = iniExtent;
                }
            }
        }

        [GlobalizedName("Initial Extent Units")]
        [GlobalizedCategory("Storage")]
        [PropertyOrder(2)]
        public EnumStorageUnit InitialUnits
        {
            get
            {
                return this.initialUnits;
            }
            set
            {
                this.initialUnits = value;
            }
        }

        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Next Extent")]
        [GlobalizedCategory("Storage")]
        [PropertyOrder(3)]
        public string NextExtent
        {
            get
            {
                return this.next;
            }
            set
            {
                string nextExtent = DoeUtils.GrepStringDefault(value);
                if (next != nextExtent)
                {
                    next = nextExtent;
                }
            }
        }

        [GlobalizedName("Next Extent Units")]
        [GlobalizedCategory("Storage")]
        [PropertyOrder(4)]
        public EnumStorageUnit NextUnits
        {
            get
            {
                return this.nextUnits;
            }
            set
            {
                this.nextUnits = value;
            }
        }

        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Minimum Extents")]
        [GlobalizedCategory("Storage")]
        [PropertyOrder(5)]
        public string MinimumExtents
        {
            get
            {
                return this.minExtents;
            }
            set
            {
                string minExtents = DoeUtils.GrepStringDefault(value);
                if (this.minExtents != minExtents)
                {
                    this.minExtents = minExtents;
                }
            }
        }

        /// <summary>
        /// Unlike its neighbours, this property uses IndexPropertiesFieldEditor and normalizes
        /// input with DoeUtils.GrepStringUnlimited instead of GrepStringDefault.
        /// </summary>
        [Editor(typeof(IndexPropertiesFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Maximum Extents")]
        [GlobalizedCategory("Storage")]
        [PropertyOrder(6)]
        public string MaximumExtents
        {
            get
            {
                return this.maxExtents;
            }
            set
            {
                // Local name shadows the field, so the field is reached through this.maxExtents in
                // the comparison and the assignment.
                string maxExtents = DoeUtils.GrepStringUnlimited(value);
                if (this.maxExtents != maxExtents)
                {
                    this.maxExtents = maxExtents;
                }
            }
        }

        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Percent Increase")]
        [GlobalizedCategory("Storage")]
        [PropertyOrder(7)]
        public string PercentIncrease
        {
            get
            {
                return this.percentIncrease;
            }
            set
            {
                string percentIncrease = DoeUtils.GrepStringDefault(value);
                if (this.percentIncrease != percentIncrease)
                {
                    this.percentIncrease = percentIncrease;
                }
            }
        }

        [GlobalizedName("Free Lists")]
        [GlobalizedCategory("Storage")]
        [PropertyOrder(8)]
        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        public string FreeLists
        {
            get
            {
                return this.freeLists;
            }
            set
            {
                string freeLists = DoeUtils.GrepStringDefault(value);

                if (this.freeLists != freeLists)
                {
                    this.freeLists = freeLists;
                }
            }
        }

        [GlobalizedName("Free List Groups")]
        [GlobalizedCategory("Storage")]
        [PropertyOrder(9)]
        [Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        public string FreeListGroups
        {
            get
            {
                return this.freeListGroups;
            }
            set
            {
                string freeListGroups = DoeUtils.GrepStringDefault(value);
                if (this.freeListGroups != freeListGroups)
                {
                    this.freeListGroups = freeListGroups;
                }
            }
        }

        [GlobalizedName("Buffer Pool")]
        [GlobalizedCategory("Storage")]
        [PropertyOrder(10)]
        public IndexBufferPoolEnum BufferPool
        {
            get
            {
                return bufferPool;
            }
            set
            {
                this.bufferPool = value;
            }
        }

        /// <summary>
        /// Matches property names as strings, so each case must spell a property name exactly.
        /// Every listed name is read-only exactly while altering is true; every other property
        /// returns false, whatever the state.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "CompressPrefixColumns":
                    case "Compress":
                    case "ComputeStatistics":
                    case "InitialExtent":
                    case "InitialUnits":
                    case "NotSorted":
                    case "Reverse":
                    case "IndexIndexTypeSchema":
                    case "IndexIndexType":
                    case "IndexIndexTypeParameters":
                    case "Bitmap":
                    case "Domain":
                    case "Online":
                    case "IndexUniqueness":
                    case "IndexPartition":
                    case "JoinFrom":
                    case "JoinWhere":
                    return this.altering;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns a per-property flag from the current field values, again matched by name string.
        /// Example: with indexType Table, bitmap true and domain false, NotSorted and Reverse
        /// return false, JoinFrom, JoinWhere, Logging and Parallel return true, and the index type
        /// properties return false.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "CompressPrefixColumns":
                    return this.compress;

                case "Degree":
                case "Instances":
                    // Reads the Parallel property rather than the field, which gives the same
                    // value since its getter returns the field directly.
                    return this.Parallel;
 
                case "NotSorted":
                    return !this.bitmap;

                case "Reverse":
                    return !this.bitmap && this.indexType == IndexTypeEnum.Table;

                case "Logging":
                    return !this.domain && this.indexType == IndexTypeEnum.Table;

                case "Parallel":
                    return !this.domain;

                case "IndexIndexTypeSchema":
                case "IndexIndexType":
                case "IndexIndexTypeParameters":
                    return this.domain;

                case "Bitmap":
                case "Domain":
                case "Online":
                case "IndexUniqueness":
                case "IndexPartition":
                    return this.indexType == IndexTypeEnum.Table;

                case "JoinFrom":
                case "JoinWhere":
                    return this.bitmap;

                default:
                    // Any name not listed, such as Name, Monitoring or the storage values, returns
                    // true unconditionally.
                    return true;
            }
        }

        /// <summary>
        /// Only the connection is set; all other fields keep their initializers, so logging starts
        /// true and the storage strings start at DoeUtils.DefaultValueString.
        /// </summary>
        public IndexProperties(IConnection connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// Used by Clone to copy field by field. Reference-typed fields such as the connection and
        /// the three TRLs are assigned, so the clone holds the same instances as the source.
        /// altering is not assigned, so the clone starts with false.
        /// </summary>
        private IndexProperties(IndexProperties indexProperties)
        {
            connection = indexProperties.connection;

            name = indexProperties.name;
            schema = indexProperties.schema;
            indexIndexType = indexProperties.indexIndexType;
            indexIndexTypeSchema = indexProperties.indexIndexTypeSchema;
            indexType = indexProperties.indexType;
            compress = indexProperties.compress;
            columns = indexProperties.columns;
            bitmap = indexProperties.bitmap;

            logging = indexProperties.logging;
            monitoring = indexProperties.monitoring;
            parallel = indexProperties.parallel;
            degree = indexProperties.degree;
            instances = indexProperties.instances;
            reverse = indexProperties.reverse;
            domain = indexProperties.domain;
            indexIndexTypeParameters = indexProperties.indexIndexTypeParameters;
            computeStatistics = indexProperties.computeStatistics;
            notSorted = indexProperties.notSorted;
            online = indexProperties.online;
            precentFree = indexProperties.precentFree;
            initialTransaction = indexProperties.initialTransaction;
            maximumTransaction = indexProperties.maximumTransaction;

            initial = indexProperties.initial;
            initialUnits = indexProperties.initialUnits;
            next = indexProperties.next;
            nextUnits = indexProperties.nextUnits;
            minExtents = indexProperties.minExtents;
            maxExtents = indexProperties.maxExtents;
            percentIncrease = indexProperties.percentIncrease;
            freeLists = indexProperties.freeLists;
            freeListGroups = indexProperties.freeListGroups;
            bufferPool = indexProperties.bufferPool;

            joinFrom = indexProperties.joinFrom;
            joinWhere = indexProperties.joinWhere;
        }

        /// <summary>
        /// ReferenceEquals handles the case where both sides are the same object or both are null
        /// before any field is read; a single null side returns false.
        /// </summary>
        public static bool operator ==(IndexProperties lhs, IndexProperties rhs)
        {
            if (object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            else if ((object)lhs == null || (object)rhs == null)
            {
                return false;
            }

            // Each TRL is reduced to its Location string, with null read as string.Empty, so two
            // distinct TRL instances that report the same Location compare equal.
            try
            {
                string schema = string.Empty;
                string indexIndexType = string.Empty;
                string indexIndexTypeSchema = string.Empty;

                string rhsIndexIndexType = string.Empty;
                string rhsSchema = string.Empty;
                string rhsIndexIndexTypeSchema = string.Empty;

                if (lhs.schema != null)
                {
                    schema = lhs.schema.Location;
                }

                if (rhs.schema != null)
                {
                    rhsSchema = rhs.schema.Location;
                }

                if (lhs.indexIndexType != null)
                {
                    indexIndexType = lhs.indexIndexType.Location;
                }

                if (rhs.indexIndexType != null)
                {
                    rhsIndexIndexType = rhs.indexIndexType.Location;
                }

                if (lhs.indexIndexTypeSchema != null)
                {
                    indexIndexTypeSchema = lhs.indexIndexTypeSchema.Location;
                }

                if (rhs.indexIndexTypeSchema != null)
                {
                    rhsIndexIndexTypeSchema = rhs.indexIndexTypeSchema.Location;
                }

                // Short-circuits on the first mismatch. Strings are compared with ordinal ==, so
                // "10" and "10 " differ, and the connection must be the same instance on both
                // sides.
                return schema == rhsSchema &&
                       indexIndexType == rhsIndexIndexType &&
                       indexIndexTypeSchema == rhsIndexIndexTypeSchema &&
                       object.ReferenceEquals(lhs.connection, rhs.connection) &&

                       lhs.name == rhs.name &&
                       lhs.indexType == rhs.indexType &&
                       lhs.compress == rhs.compress &&
                       lhs.columns == rhs.columns &&
                       lhs.bitmap == rhs.bitmap &&
                       lhs.logging == rhs.logging &&
                       lhs.monitoring == rhs.monitoring &&
                       lhs.parallel == rhs.parallel &&
                       lhs.degree == rhs.degree &&
                       lhs.instances == rhs.instances &&
                       lhs.reverse == rhs.reverse &&
                       lhs.domain == rhs.domain &&
                       lhs.indexIndexTypeParameters == rhs.indexIndexTypeParameters &&
                       lhs.computeStatistics == rhs.computeStatistics &&
                       lhs.notSorted == rhs.notSorted &&
                       lhs.online == rhs.online &&
                       lhs.precentFree == rhs.precentFree &&
                       lhs.initialTransaction == rhs.initialTransaction &&
                       lhs.maximumTransaction == rhs.maximumTransaction &&

                       lhs.initial == rhs.initial &&
                       lhs.initialUnits == rhs.initialUnits &&
                       lhs.next == rhs.next &&
                       lhs.nextUnits == rhs.nextUnits &&
                       lhs.minExtents == rhs.minExtents &&
                       lhs.maxExtents == rhs.maxExtents &&
                       lhs.percentIncrease == rhs.percentIncrease &&
                       lhs.freeLists == rhs.freeLists &&
                       lhs.freeListGroups == rhs.freeListGroups &&
                       lhs.bufferPool == rhs.bufferPool &&

                       lhs.joinFrom == rhs.joinFrom &&
                       lhs.joinWhere == rhs.joinWhere;
            }
            catch
            {
                // On exception they are different.
                return false;
            }
        }

        /// <summary>
        /// Defined through == so the two operators always agree, including the null and exception
        /// cases.
        /// </summary>
        public static bool operator !=(IndexProperties lhs, IndexProperties rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// The as cast yields null for a non-IndexProperties argument, and the overloaded == on
        /// null then returns false; otherwise the comparison goes through the operator.
        /// </summary>
        public override bool Equals(object indexProperties)
        {
            IndexProperties rhs = indexProperties as IndexProperties;
            if (rhs == null)
            {
                return false;
            }

            return rhs == this;
        }

        /// <summary>
        /// Returns the inherited hash and does not combine any of the fields that == compares.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region ICloneable interface
        /// <summary>
        /// Returns an object built by the private copy constructor, so it carries every field
        /// except altering, which starts false.
        /// </summary>
        public object Clone()
        {
            IndexProperties clone = new IndexProperties(this);

            return clone;
        }
        #endregion
    }
}
