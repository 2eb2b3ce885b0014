/*
 * Holds the return-type settings of a scalar function for a property grid. These are the chosen
 * data type with its length, precision, scale, LOB unit, bit-data and locator flags; an optional
 * named type (distinct, structured or reference, array, cursor, row or anchored) picked by schema
 * and then by name; and a parallel "Cast From" set. Type choices are ITrl objects drawn from
 * parameter-type lists built per connection, and picking one through a setter derives or resets
 * the size fields. PropertyFilter hides every property that does not fit the current type,
 * function kind and connection version. GetObjectProperties copies trl Locations into the
 * serializable *TrlLocation strings, whose setters rebuild the trls when they are read back.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2.Trl.ArrayType;
using Quest.Toad.DB2.Trl.CursorType;
using Quest.Toad.DB2.Trl.RowType;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Doe.Procedure;

namespace Quest.Toad.DB2.Doe.Function
{
    public sealed class ScalarProperties : Quest.Toad.GlobalizedProperties.GlobalizedObject
    {
        #region fields
        /// <summary>
        /// Function kind taken from FunctionProperties. It selects the parameter-type list used by
        /// ScalarTypes and drives AsLocatorAllowed, CastFromAllowed and several PropertyFilter
        /// cases.
        /// </summary>
        FunctionProperties.FunctionTypeEnum m_functionType;
        /// <summary>
        /// Type name exactly as it appears in the parameter-type list, e.g. "INTEGER". Most getters
        /// compare its upper-case form against fixed names, and the DatatypeTrl getter re-syncs the
        /// selected trl to it by name.
        /// </summary>
        private string m_Datatype;
        private long m_Length;
        private long m_Precision;
        private long m_Scale;
        private string m_Unit;
        private SelectTypeControl.LOBUnits m_LobUnit;
        private bool m_ForBitData;
        /// <summary>
        /// The fields from here through m_ForBitDataCast mirror the return-type size fields above
        /// for the Cast From section and are read and written only through the *Cast members.
        /// </summary>
        private string m_DatatypeCast;
        private long m_LengthCast;
        private long m_PrecisionCast;
        private long m_ScaleCast;
        private string m_UnitCast;
        private SelectTypeControl.LOBUnits m_LobUnitCast;
        private bool m_ForBitDataCast;
        /// <summary>
        /// Locator flags are stored as set; the AsLocator and AsLocatorCast getters decide whether
        /// they take effect for the current type and function kind.
        /// </summary>
        bool asLocator;
        bool asLocatorCast;
        bool castFrom;
        /// <summary>
        /// Selected trls for each type kind. A name trl is cleared whenever its schema trl is
        /// replaced by a different location.
        /// </summary>
        ITrl datatypeTrl;
        ITrl distinctTypeSchemaTrl;
        ITrl distinctTypeNameTrl;
        ITrl structuredTypeSchemaTrl;
        ITrl structuredTypeNameTrl;
        ITrl arrayTypeSchemaTrl;
        ITrl arrayTypeNameTrl;
        ITrl cursorTypeSchemaTrl;
        ITrl cursorTypeNameTrl;
        ITrl rowTypeSchemaTrl;
        ITrl rowTypeNameTrl;
        /// <summary>
        /// Created in SetDefaults only for m_IsV97 connections, or assigned through
        /// AnchoredTypeXML. RebuildAnchoredType dereferences it without a null check.
        /// </summary>
        AnchoredTypeProperties anchoredType;
        ITrl datatypeCastTrl;
        ITrl distinctTypeSchemaCastTrl;
        ITrl distinctTypeNameCastTrl;
        ITrl structuredTypeSchemaCastTrl;
        ITrl structuredTypeNameCastTrl;
        /// <summary>
        /// Source of the schema and type list roots used by every list and rebuild method. Assign
        /// it through Connection so that m_IsV97 stays in step with it.
        /// </summary>
        Quest.Toad.Db.IConnection m_conn;
        readonly FunctionForm m_functionForm;
        FunctionProperties m_functionProperties;

        bool m_IsNew;
        /// <summary>
        /// Derived from the connection version in the Connection setter. It gates the newer type
        /// kinds in ParamTypeList and PropertyFilter.
        /// </summary>
        bool m_IsV97;

        /// <summary>
        /// Location strings that back the serializable *TrlLocation properties. GetObjectProperties
        /// fills them before saving, and their setters rebuild the matching trls when assigned.
        /// </summary>
        string m_datatypeTrlLocation;
        string m_distinctTypeSchemaTrlLocation;
        string m_distinctTypeNameTrlLocation;
        string m_structuredTypeSchemaTrlLocation;
        string m_structuredTypeNameTrlLocation;
        string m_arrayTypeSchemaTrlLocation;
        string m_arrayTypeNameTrlLocation;
        string m_cursorTypeSchemaTrlLocation;
        string m_cursorTypeNameTrlLocation;
        string m_rowTypeSchemaTrlLocation;
        string m_rowTypeNameTrlLocation;
        string m_distinctTypeSchemaCastTrlLocation;
        string m_distinctTypeNameCastTrlLocation;
        string m_structuredTypeSchemaCastTrlLocation;
        string m_structuredTypeNameCastTrlLocation;



        /// <summary>
        /// Tells RebuildObjectTrl which trl class to construct for a rebuilt type location.
        /// </summary>
        private enum RebuildType { UDDT, StructuredType, Array, Cursor, Row }
        #endregion fields

        #region constructors
        /// <summary>
        /// Initializes a new instance of the ScalarProperties class, used for the full funtion (Create & Alter)
        /// </summary>
        public ScalarProperties(FunctionProperties functionProperties, bool bNew)
        {
            // The owning form comes from functionProperties.Owner and supplies the connection.
            // Connection and m_IsNew must both be assigned before SetDefaults, which reads m_conn,
            // m_IsV97 and m_IsNew.
            m_functionProperties = functionProperties;
            m_functionForm = functionProperties.Owner;
            m_functionType = m_functionProperties.FunctionType;
            Connection = m_functionForm.Connection;
            m_IsNew = bNew;
            SetDefaults();
        }

        /// <summary>
        /// Initializes a new instance of the ScalarProperties class, used for the full funtion (Create & Alter)
        /// It was changed from the one above to enable 'template' loading.
        /// </summary>
        public ScalarProperties(FunctionForm form, bool bNew)
        {
            // Same setup as the constructor above, but starts from the form and takes
            // FunctionProperties from form.Properties.
            m_functionForm = form;
            m_functionProperties = m_functionForm.Properties;
            m_functionType = m_functionProperties.FunctionType;
            Connection = m_functionForm.Connection;
            m_IsNew = bNew;
            SetDefaults();
        }

        /// <summary>
        /// Parameterless path. m_functionProperties stays null, which sends ParamTypeList into its
        /// null branch, and IsNew is forced true so SetDefaults seeds INTEGER.
        /// </summary>
        public ScalarProperties()
        {
            IsNew = true;
            // Takes the connection from the first open FunctionForm whose LoadingTemplate flag is
            // set, then stops searching.
            foreach (DB2BaseDoeForm baseForm in DB2BaseDoeForm.CurrentForms)
            {
                if (baseForm is FunctionForm && ((DB2BaseDoeForm)baseForm).LoadingTemplate)
                {
                    m_functionForm = (FunctionForm)baseForm;
                    Connection = m_functionForm.Connection;
                    break;
                }
            }
            SetDefaults();
        }

        /// <summary>
        /// Seeds the schema pickers and, for a new object, the default type. It needs m_conn to be
        /// set because every trl it builds is rooted at the connection.
        /// </summary>
        void SetDefaults()
        {
            // Schema location is the connection's schema root plus "/" and the encoded last-used
            // schema, so each schema picker starts on that schema. Each kind gets its own
            // SchemaTrl instance, so replacing one kind's schema leaves the others alone.
            string SchemaLocation = m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(m_conn.LastSchema);
            distinctTypeSchemaTrl = new SchemaTrl(SchemaLocation, m_conn);
            structuredTypeSchemaTrl = new SchemaTrl(SchemaLocation, m_conn);
            arrayTypeSchemaTrl = new SchemaTrl(SchemaLocation, m_conn);
            cursorTypeSchemaTrl = new SchemaTrl(SchemaLocation, m_conn);
            rowTypeSchemaTrl = new SchemaTrl(SchemaLocation, m_conn);

            // A new object starts as INTEGER with length 4, and the cast side copies these values
            // so both sections begin identical.
            if (m_IsNew)
            {
                m_Datatype = "INTEGER";
                m_Length = 4;
                m_ForBitData = false;
                m_DatatypeCast = m_Datatype;
                m_LengthCast = m_Length;
                m_ForBitDataCast = m_ForBitData;
            }
            // Assigns through the DatatypeTrl setter rather than the field, so the size fields are
            // derived from the matched list entry.
            foreach (ITrl trl in ScalarTypes)
            {
                if (trl.Name == m_Datatype)
                {
                    DatatypeTrl = trl;
                    break;
                }
            }

            // Anchored types exist only on m_IsV97 connections, so anchoredType stays null on
            // older ones.
            if (m_IsV97)
            {
                anchoredType = new AnchoredTypeProperties(m_conn);

            }

            // The cast trl starts as the very same object as the return trl. A Supports change
            // made through either one (as in the DistinctType setters) is seen by both until one
            // of them is replaced.
            datatypeCastTrl = datatypeTrl;
            // Only distinct and structured kinds have Cast From schema pickers, so no array,
            // cursor or row cast schemas are created.
            distinctTypeSchemaCastTrl = new SchemaTrl(SchemaLocation, m_conn);
            structuredTypeSchemaCastTrl = new SchemaTrl(SchemaLocation, m_conn);

        }

        #endregion constructors

        #region public 

        #region properties

        /// <summary>
        /// Gets or sets the Connection object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public Quest.Toad.Db.IConnection Connection
        {
            get { return m_conn; }
            set
            {
                // m_IsV97 is reset first, so a null connection always leaves it false; otherwise
                // it is true when the connection version is at or above Constants.Versions.V97.
                m_conn = value;
                m_IsV97 = false;
                if (m_conn != null)
                {
                    // determine if V97 targets
                    m_IsV97 = m_conn.Version >= Constants.Versions.V97;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating how the IsNew should behave.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public bool IsNew
        {
            get { return m_IsNew; }
            set { m_IsNew = value; }
        }


        /// <summary>
        /// Gets or sets the FunctionProperties object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public FunctionProperties FunctionProperties
        {
            get { return this.m_functionProperties; }
            set { this.m_functionProperties = value; }
        }

        /// <summary>
        /// Gets or sets the FunctionType value.
        /// </summary>
        [Browsable(false)]
        public FunctionProperties.FunctionTypeEnum FunctionType
        {
            get { return m_functionType; }
            set { m_functionType = value; }
        }

        /// <summary>
        /// Gets or sets the Data Type TRL file location.
        /// </summary>
        [Browsable(false)]
        public string DatatypeTrlLocation
        {
            get { return m_datatypeTrlLocation; }
            set
            {
                // The setter stores the location first and rebuilds only when it differs from the
                // current trl's location. If RebuildDataTypeTrl finds no matching entry it returns
                // null, and the DatatypeTrl setter ignores non-SubroutineParamTypeTrl values, so
                // the previous type stays selected.
                m_datatypeTrlLocation = value;
                if (DatatypeTrl == null || DatatypeTrl.Location != m_datatypeTrlLocation)
                {
                    DatatypeTrl = RebuildDataTypeTrl(m_datatypeTrlLocation);
                }
            }
        }
        /// <summary>
        /// Gets or sets the Data Type Schema TRL file location.
        /// </summary>
        [Browsable(false)]
        public string DistinctTypeSchemaTrlLocation
        {
            get
            {
                // Returns null unless the current type is DISTINCT TYPE, so only the location of
                // the active kind is exposed for saving.
                if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "DISTINCT TYPE")
                {
                    return null;
                }
                return m_distinctTypeSchemaTrlLocation;
            }
            set
            {
                m_distinctTypeSchemaTrlLocation = value;
                // Rebuilding goes through the DistinctTypeSchema setter, which clears the distinct
                // type name when the schema changes. That setter expects both the current schema
                // trl and the rebuilt one to be non-null.
                if (DistinctTypeSchema == null || DistinctTypeSchema.Location != m_distinctTypeSchemaTrlLocation)
                {
                    DistinctTypeSchema = RebuildSchemaTrl(m_distinctTypeSchemaTrlLocation);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Data Type TRL file location.
        /// </summary>
        [Browsable(false)]
        public string DistinctTypeNameTrlLocation
        {
            get
            {
                if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "DISTINCT TYPE")
                {
                    return null;
                }
                return m_distinctTypeNameTrlLocation;
            }
            set
            {
                m_distinctTypeNameTrlLocation = value;
                // Rebuilding through the DistinctType setter also re-runs its locator check
                // against the rebuilt distinct type.
                if (DistinctType == null || DistinctType.Location != m_distinctTypeNameTrlLocation)
                {
                    DistinctType= RebuildObjectTrl(m_distinctTypeNameTrlLocation, RebuildType.UDDT);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Structured Type Schema TRL file location.
        /// </summary>
        [Browsable(false)]
        public string StructuredTypeSchemaTrlLocation
        {
            get {
                if (m_Datatype == null) {return null;}
                string type = m_Datatype.ToUpperInvariant();
                // Structured types and REFERENCE share the structured-type schema and name fields.
                if (type != "STRUCTURED TYPE" && type != "REFERENCE") {return null;}
                return m_structuredTypeSchemaTrlLocation;
            }
            set {
                m_structuredTypeSchemaTrlLocation = value;
                if (StructuredTypeSchema == null || StructuredTypeSchema.Location != m_structuredTypeSchemaTrlLocation) {
                    StructuredTypeSchema = RebuildSchemaTrl(m_structuredTypeSchemaTrlLocation);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Data Type TRL file location.
        /// </summary>
        [Browsable(false)]
        public string StructuredTypeNameTrlLocation
        {
            get {
                if (m_Datatype == null) {return null;}
                string type = m_Datatype.ToUpperInvariant();
                if (type != "STRUCTURED TYPE" && type != "REFERENCE") {return null;}
                return m_structuredTypeNameTrlLocation;
            }
            set {
                m_structuredTypeNameTrlLocation = value;
                if (StructuredType == null || StructuredType.Location != m_structuredTypeNameTrlLocation) {
                    StructuredType = RebuildObjectTrl(m_structuredTypeNameTrlLocation, RebuildType.StructuredType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Data Type TRL file location.
        /// </summary>
        [Browsable(false)]
        public string ArrayTypeSchemaTrlLocation
        {
            get {
                // The array, cursor and row location properties follow the same pattern, each
                // keyed on its own type name.
                if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "ARRAY TYPE") { return null;}
                return m_arrayTypeSchemaTrlLocation;
            }
            set {
                m_arrayTypeSchemaTrlLocation = value;
                if (ArrayTypeSchema == null || ArrayTypeSchema.Location != m_arrayTypeSchemaTrlLocation) {
                    ArrayTypeSchema = RebuildSchemaTrl(m_arrayTypeSchemaTrlLocation);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Data Type TRL file location.
        /// </summary>
        [Browsable(false)]
        public string ArrayTypeNameTrlLocation
        {
            get {
                if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "ARRAY TYPE") { return null;}
                return m_arrayTypeNameTrlLocation;
            }
            set {
                m_arrayTypeNameTrlLocation = value;
                if (ArrayTypeName == null || ArrayTypeName.Location != m_arrayTypeNameTrlLocation) {
                    ArrayTypeName = RebuildObjectTrl(m_arrayTypeNameTrlLocation, RebuildType.Array);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Data Type TRL file location.
        /// </summary>
        [Browsable(false)]
        public string CursorTypeSchemaTrlLocation
        {
            get {
                if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "CURSOR TYPE") { return null;}
                return m_cursorTypeSchemaTrlLocation;
            }
            set {
                m_cursorTypeSchemaTrlLocation = value;
                if (CursorTypeSchema == null || CursorTypeSchema.Location != m_cursorTypeSchemaTrlLocation) {
                    CursorTypeSchema = RebuildSchemaTrl(m_cursorTypeSchemaTrlLocation);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Data Type TRL file location.
        /// </summary>
        [Browsable(false)]
        public string CursorTypeNameTrlLocation
        {
            get {
                if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "CURSOR TYPE") {return null;}
                return m_cursorTypeNameTrlLocation;
            }
            set {
                m_cursorTypeNameTrlLocation = value;
                if (CursorTypeName == null || CursorTypeName.Location != m_cursorTypeNameTrlLocation) {
                    CursorTypeName = RebuildObjectTrl(m_cursorTypeNameTrlLocation, RebuildType.Cursor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Data Type TRL file location.
        /// </summary>
        [Browsable(false)]
        public string RowTypeSchemaTrlLocation
        {
            get {
                if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "ROW TYPE") { return null;}
                return m_rowTypeSchemaTrlLocation;
            }
            set {
                m_rowTypeSchemaTrlLocation = value;
                if (RowTypeSchema == null || RowTypeSchema.Location != m_rowTypeSchemaTrlLocation) {
                    RowTypeSchema = RebuildSchemaTrl(m_rowTypeSchemaTrlLocation);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Data Type TRL file location.
        /// </summary>
        [Browsable(false)]
        public string RowTypeNameTrlLocation
        {
            get {
                if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "ROW TYPE") { return null;}
                return m_rowTypeNameTrlLocation;
            }
            set {
                m_rowTypeNameTrlLocation = value;
                if (RowTypeName == null || RowTypeName.Location != m_rowTypeNameTrlLocation) {
                    RowTypeName = RebuildObjectTrl(m_rowTypeNameTrlLocation, RebuildType.Row);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Cast From Data Type Schema TRL file location.
        /// </summary>
        [Browsable(false)]
        public string DistinctTypeCastSchemaTrlLocation
        {
            get
            {
                // The cast variants are keyed on m_DatatypeCast instead of m_Datatype.
                if (m_DatatypeCast == null || m_DatatypeCast.ToUpperInvariant() != "DISTINCT TYPE")
                {
                    return null;
                }
                return m_distinctTypeSchemaCastTrlLocation;
            }
            set
            {
                m_distinctTypeSchemaCastTrlLocation = value;
                if (DistinctTypeSchemaCast == null || DistinctTypeSchemaCast.Location != m_distinctTypeSchemaCastTrlLocation)
                {
                    DistinctTypeSchemaCast = RebuildSchemaTrl(m_distinctTypeSchemaCastTrlLocation);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Cast From Data Type TRL file location.
        /// </summary>
        [Browsable(false)]
        public string DistinctTypeCastNameTrlLocation
        {
            get
            {
                if (m_DatatypeCast == null || m_DatatypeCast.ToUpperInvariant() != "DISTINCT TYPE")
                {
                    return null;
                }
                return m_distinctTypeNameCastTrlLocation;
            }
            set
            {
                m_distinctTypeNameCastTrlLocation = value;
                if (DistinctTypeCast == null || DistinctTypeCast.Location != m_distinctTypeNameCastTrlLocation)
                {
                    DistinctTypeCast = RebuildObjectTrl(m_distinctTypeNameCastTrlLocation, RebuildType.UDDT);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Cast From Structured Type Schema TRL file location.
        /// </summary>
        [Browsable(false)]
        public string StructuredTypeCastSchemaTrlLocation
        {
            get {
                if (m_DatatypeCast == null) {return null;}
                string type = m_DatatypeCast.ToUpperInvariant();
                if (type != "STRUCTURED TYPE" && type != "REFERENCE") {return null;}
                return m_structuredTypeSchemaCastTrlLocation;
            }
            set {
                m_structuredTypeSchemaCastTrlLocation = value;
                if (StructuredTypeSchemaCast == null || StructuredTypeSchemaCast.Location != m_structuredTypeSchemaCastTrlLocation) {
                    StructuredTypeSchemaCast = RebuildSchemaTrl(m_structuredTypeSchemaCastTrlLocation);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Cast From Data Type TRL file location.
        /// </summary>
        [Browsable(false)]
        public string StructuredTypeCastNameTrlLocation
        {
            get {
                if (m_DatatypeCast == null) {return null;}
                string type = m_DatatypeCast.ToUpperInvariant();
                if (type != "STRUCTURED TYPE" && type != "REFERENCE") {return null;}
                return m_structuredTypeNameCastTrlLocation;
            }
            set {
                m_structuredTypeNameCastTrlLocation = value;
                if (StructuredTypeCast == null || StructuredTypeCast.Location != m_structuredTypeNameCastTrlLocation) {
                    StructuredTypeCast = RebuildObjectTrl(m_structuredTypeNameCastTrlLocation, RebuildType.StructuredType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Datatype value.
        /// </summary>
        [Browsable(false)]
        [PropertyChange(true)]
        [System.Xml.Serialization.XmlIgnore]
        public string ScalarDatatype
        {
            get { return m_Datatype; }
            // Setting the name alone does not touch datatypeTrl. The next read of DatatypeTrl sees
            // the name mismatch and re-syncs through its setter, which is when the size fields get
            // adjusted.
            set { m_Datatype = value; }
        }

        /// <summary>
        /// Gets or sets the Cast From Datatype value.
        /// </summary>
        [Browsable(false)]
        [PropertyChange(true)]
        [System.Xml.Serialization.XmlIgnore]
        public string ScalarDatatypeCast
        {
            get { return m_DatatypeCast; }
            set { m_DatatypeCast = value; }
        }

        /// <summary>
        /// Gets the ParamTypeList object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl ParamTypeList
        {
            get
            {
                // PL/SQL functions get a separate list class, built here without any include
                // flags.
                if (m_functionType == FunctionProperties.FunctionTypeEnum.PLSQL)
                {
                    return new SubroutinePLSQLParamTypeListTrl(m_conn.TypeTrl.Location + "PLSQLPARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", m_conn);
                }

                // A new list object is built on every access. The suffix is appended directly to
                // TypeTrl.Location with no separator added.
                SubroutineParamTypeListTrl trl  = new SubroutineParamTypeListTrl(m_conn.TypeTrl.Location + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", m_conn);
                // Table-like types are never offered as a scalar return type.
                trl.IncludeTableLike = false;
                // A null m_functionProperties occurs on the parameterless template-loading path.
                // In that case every newer type kind is included on m_IsV97 connections, whatever
                // the function kind.
                if (m_functionProperties == null)
                {
                    trl.IncludeDistinctType = true;
                    trl.IncludeStructuredType = true;
                    if (m_IsV97)
                    {
                        trl.IncludeBoolean = true;
                        trl.IncludeCursor = true;
                        trl.IncludeArrayType = true;
                        trl.IncludeCursorType = true;
                        trl.IncludeRowType = true;
                        trl.IncludeAnchoredType = true;
                    }

                }
                else
                {
                    trl.IncludeDistinctType = true;
                    trl.IncludeStructuredType = true;
                    // Reference types are offered to every function kind except Sourced and
                    // Template.
                    if (m_functionType != FunctionProperties.FunctionTypeEnum.Sourced && m_functionType != FunctionProperties.FunctionTypeEnum.Template)
                    {
                        trl.IncludeRefType = true;
                    }
                    if (m_IsV97)
                    {
                        trl.IncludeNationalTypes = true;

                        // On m_IsV97 connections, only SQL_Scalar functions also get boolean,
                        // cursor, array, cursor type, row type and anchored type.
                        if (m_functionType == FunctionProperties.FunctionTypeEnum.SQL_Scalar )
                        {
                            trl.IncludeBoolean = true;
                            trl.IncludeCursor = true;
                            trl.IncludeArrayType = true;
                            trl.IncludeCursorType = true;
                            trl.IncludeRowType = true;
                            trl.IncludeAnchoredType = true;
                        }
                    }
                    else
                    {
                        // Connections older than V97 drop XML from the list.
                        trl.ExcludeXML = true;
                    }
                }
                
                return trl;
            }
        }

        /// <summary>
        /// Gets or sets the DatatypeTrl object.
        /// </summary>
        [GlobalizedName("Type")]
        [GlobalizedCategory("\t\t\tReturn Type")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        [TrlEditor("ParamTypeList", TrlDisplayType.NameColumnOnly, null, null, true)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Type of returned scalar value.")]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl DatatypeTrl
        {
            get
            {
                // Name comparison is case-sensitive. If no list entry matches m_Datatype, the old
                // trl is returned even though its Name differs.
                if (datatypeTrl == null || datatypeTrl.Name != m_Datatype)
                {
                    foreach (ITrl trl in ScalarTypes)
                    {
                        if (trl.Name == m_Datatype)
                        {
                            DatatypeTrl = trl;
                            break;
                        }
                    }
                }
                return datatypeTrl;
            }
            set
            {
                // Only SubroutineParamTypeTrl values are applied; any other value, null included,
                // leaves the type and size fields unchanged.
                SubroutineParamTypeTrl subrTrl = value as SubroutineParamTypeTrl;
                if (subrTrl != null)
                {
                    // When the length kind changes, length, precision and unit are reset so a size
                    // from the old type is not carried over. The cast expects the stored trl to be
                    // a SubroutineParamTypeTrl as well.
                    if (datatypeTrl != null && ((SubroutineParamTypeTrl)datatypeTrl).DTLengthType != subrTrl.DTLengthType)
                    {
                        m_Length = 0;
                        m_Precision = 0;
                        m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
                    }

                    datatypeTrl = value;
                    // m_Datatype must be assigned before ScalarPrecision runs below, because that
                    // setter switches on the type name to clamp and derive the length.
                    m_Datatype = value.Name;

                    if (subrTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                    {
                        // Precision-based types go through ScalarPrecision. For TIMESTAMP with a
                        // list precision of 6, for example, that yields m_Length = 7 + 7/2 = 10.
                        ScalarPrecision = subrTrl.DTPrecision;
                    }
                    else if (subrTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.Fixed)
                    {
                        // Fixed-length types always take the list's length, overwriting any
                        // earlier length.
                        m_Length = subrTrl.DTLength;
                    }
                    else if (subrTrl.DTLengthType != SubroutineParamTypeTrl.LengthType.NA)
                    {
                        // For other non-NA kinds, only a precision or a length that is still 0 is
                        // filled in, so a size the user already entered survives switching between
                        // types of the same length kind.
                        if (subrTrl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision) && m_Precision == 0)
                        {
                            ScalarPrecision = subrTrl.DTPrecision;
                        }
                        else if (subrTrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength) && m_Length == 0)
                        {
                            m_Length = subrTrl.DTLength;
                            m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
                            if (subrTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit))
                            {
                                // Types that support a unit have the raw length split into a value
                                // and a LOB unit by XlateLength; m_Length is narrowed to int for
                                // that call.
                                FunctionForm.XlateLength((int)m_Length, out m_Length, out m_LobUnit);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the schema list object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl SchemaList
        {
             // Shared picker source for every schema property, in both the return and cast
             // sections.
             get {return m_conn.SchemaTrl;}
        }

        /// <summary>
        /// Gets or sets the DistinctTypeSchemaTrl object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Distinct type schema")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [TrlEditor("SchemaList", TrlDisplayType.NameColumnOnly)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Schema of the returned Distinct Type scalar value.")]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl DistinctTypeSchema
        {
            get { return distinctTypeSchemaTrl; }
            set
            {
                // Both the current and the new schema trl must be non-null here. A different
                // location clears the chosen name, since names belong to one schema; the same
                // location keeps it.
                if (distinctTypeSchemaTrl.Location != value.Location)
                {
                    distinctTypeSchemaTrl = value;
                    distinctTypeNameTrl = null;
                }
            }
        }

        /// <summary>
        /// Gets the DistinctTypeTrl object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl DistinctTypeList
        {
            get
            {
                if (distinctTypeSchemaTrl == null) { return null; }

                // The schema trl's DatabaseObject holds the schema name. It is moved into Schema
                // and DatabaseObject is cleared, so parser.Trl addresses the distinct-type
                // collection of that schema rather than one object.
                TrlParser parser = new TrlParser(distinctTypeSchemaTrl);
                parser.Type = "SUBROUTINEPARAMDT";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                ITrl trl = new SubroutineParamTypeDTListTrl(parser.Trl, m_conn);

                return trl;
            }
        }

        /// <summary>
        /// Gets or sets the DistinctTypeTrl object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Distinct type name")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        [TrlEditor("DistinctTypeList", TrlDisplayType.NameColumnOnly, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Name of the returned Distinct Type scalar value.")]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl DistinctType
        {
            get
            {
                // Expects m_Datatype to be set. For other types this returns a non-null DummyTrl
                // instead of null; for a distinct type it returns null when nothing, or only a
                // dummy, has been chosen. Dummy detection relies on BaseTrl.Equals.
                if (m_Datatype.ToUpperInvariant() != "DISTINCT TYPE") { return DummyTrl; }
                else { if(distinctTypeNameTrl != null && !distinctTypeNameTrl.Equals(DummyTrl)) { return distinctTypeNameTrl; } return null; }
            }
            set
            {
                // The new name is stored before the locator support is recomputed from it; a null
                // value only drops the locator.
                distinctTypeNameTrl = value;
                // The locator option is only kept while the chosen distinct type is LOB-based.
                SubroutineParamTypeTrl.DropLocator(datatypeTrl);
                if (distinctTypeNameTrl != null)
                {
                    int schemaIndex, typeIndex;
                    // The distinct type's source type is read from the first row of its PROPERTIES
                    // trl. A missing table, an empty table or a missing column skips the locator
                    // step.
                    DistinctTypePropertyTrl ddTrl = new DistinctTypePropertyTrl(distinctTypeNameTrl.Location + "/PROPERTIES", m_conn);
                    var props = ddTrl.FastTable;
                    var propsTable = props;
                    if (propsTable != null && propsTable.Rows.Count >= 1)
                    {
                        schemaIndex = propsTable.Columns.IndexOf("SOURCESCHEMA");
                        if (schemaIndex >= 0)
                        {
                            typeIndex = propsTable.Columns.IndexOf("SOURCENAME");
                            if (typeIndex >= 0)
                            {
                                string schema = propsTable.Rows[0][schemaIndex].ToString().TrimEnd();
                                string type = propsTable.Rows[0][typeIndex].ToString().TrimEnd();
                                // TrimEnd strips trailing blanks so padded values still match. For
                                // example, SOURCESCHEMA "SYSIBM" with SOURCENAME "BLOB" ends in
                                // LOB and enables the locator option.
                                if (schema == "SYSIBM" && type.EndsWith("LOB"))
                                {
                                    SubroutineParamTypeTrl subTrl = datatypeTrl as SubroutineParamTypeTrl;
                                    if ((subTrl != null))
                                    {
                                        // The whole Supports dictionary is replaced by one holding
                                        // only the locator attribute, so any other attributes that
                                        // trl listed are no longer reported. PropertyFilter and
                                        // AsLocator read this dictionary.
                                        subTrl.Supports = new StringDictionary();
                                        subTrl.Supports.Add(SubroutineParamTypeTrl.attribAslocator, null);
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Gets or sets the StructuredTypeSchemaTrl object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Structured type schema")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [TrlEditor("SchemaList", TrlDisplayType.NameColumnOnly)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Schema of the returned Structured Type scalar value.")]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl StructuredTypeSchema
        {
            get { return structuredTypeSchemaTrl; }
            set
            {
                // Same rule as DistinctTypeSchema: both trls must be non-null, and a different
                // location clears the structured type name.
                if (structuredTypeSchemaTrl.Location != value.Location)
                {
                    structuredTypeSchemaTrl = value;
                    structuredTypeNameTrl = null;
                }
            }
        }

        /// <summary>
        /// Gets the StructuredTypeTrl object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl StructuredTypeList
        {
            get
            {
                if (structuredTypeSchemaTrl == null) { return null; }

                // Re-targets the schema trl at the STRUCTUREDTYPE collection of that schema, the
                // same way DistinctTypeList does.
                TrlParser parser = new TrlParser(structuredTypeSchemaTrl);
                parser.Type = "STRUCTUREDTYPE";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                ITrl trl = new StructuredTypeListTrl(parser.Trl, m_conn);

                return trl;

            }
        }

        /// <summary>
        /// Gets or sets the StructuredTypeTrl object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Structured type name")]
        [PropertyChange(true)]
        [PropertyOrder(5)]
        [TrlEditor("StructuredTypeList", TrlDisplayType.NameColumnOnly, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Name of the returned Structured Type scalar value.")]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl StructuredType
        {
            get
            {
                // Expects m_Datatype to be set. REFERENCE shares the structured-type name with
                // STRUCTURED TYPE; any other type gets DummyTrl.
                string type = m_Datatype.ToUpperInvariant();
                if (type != "STRUCTURED TYPE" && type != "REFERENCE") { return DummyTrl; }
                else { if(structuredTypeNameTrl != null && !structuredTypeNameTrl.Equals(DummyTrl)) { return structuredTypeNameTrl; } return null; }
             }
            set
            {
                // A plain store; unlike the distinct type setter, no locator support is
                // recomputed.
                structuredTypeNameTrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the ArrayTypeSchemaTrl object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Array type schema")]
        [PropertyChange(true)]
        [PropertyOrder(6)]
        [TrlEditor("SchemaList", TrlDisplayType.NameColumnOnly)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl ArrayTypeSchema
        {
            get { return arrayTypeSchemaTrl; }
            set
            {
                // Unlike the distinct and structured variants, either side may be null here; a
                // null value clears the name, and ArrayTypeList then returns null.
                if (arrayTypeSchemaTrl == null || value == null || arrayTypeSchemaTrl.Location != value.Location)
                {
                    arrayTypeSchemaTrl = value;
                    arrayTypeNameTrl = null;
                }
            }
        }

        /// <summary>
        /// Gets the ArrayTypeTrl object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl ArrayTypeList
        {
            get
            {
                if (arrayTypeSchemaTrl == null){ return null; }

                TrlParser parser = new TrlParser(arrayTypeSchemaTrl);
                parser.Type = "ARRAYTYPE";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                // The array, cursor and row lists are built from the connection and the schema
                // name string, not from parser.Trl as the distinct and structured lists are.
                ITrl trl = new ArrayTypeListTrl(m_conn, parser.Schema);

                return trl;

            }
        }

        /// <summary>
        /// Gets or sets the ArrayTypeTrl object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Array type name")]
        [PropertyChange(true)]
        [PropertyOrder(7)]
        [TrlEditor("ArrayTypeList", TrlDisplayType.NameColumnOnly, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl ArrayTypeName
        {
            get
            {
                // Same DummyTrl and null rules as DistinctType, keyed on ARRAY TYPE.
                if (m_Datatype.ToUpperInvariant() != "ARRAY TYPE") { return DummyTrl; }
                else { if(arrayTypeNameTrl != null && !arrayTypeNameTrl.Equals(DummyTrl)) { return arrayTypeNameTrl; } return null; }
            }
            set
            {
                arrayTypeNameTrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the CursorTypeSchemaTrl object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Cursor type schema")]
        [PropertyChange(true)]
        [PropertyOrder(8)]
        [TrlEditor("SchemaList", TrlDisplayType.NameColumnOnly)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl CursorTypeSchema
        {
            get { return cursorTypeSchemaTrl; }
            set
            {
                // Null-tolerant schema switch that clears the cursor type name, as for arrays.
                if (cursorTypeSchemaTrl == null || value == null || cursorTypeSchemaTrl.Location != value.Location)
                {
                    cursorTypeSchemaTrl = value;
                    cursorTypeNameTrl = null;
                }
            }
        }

        /// <summary>
        /// Gets the CursorTypeTrl object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl CursorTypeList
        {
            get
            {
                if (cursorTypeSchemaTrl == null){ return null; }

                TrlParser parser = new TrlParser(cursorTypeSchemaTrl);
                parser.Type = "CURSORTYPE";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                // Built from the schema name, as for arrays.
                ITrl trl = new CursorTypeListTrl(m_conn, parser.Schema);

                return trl;

            }
        }

        /// <summary>
        /// Gets or sets the CursorTypeTrl object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Cursor type name")]
        [PropertyChange(true)]
        [PropertyOrder(9)]
        [TrlEditor("CursorTypeList", TrlDisplayType.NameColumnOnly, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl CursorTypeName
        {
            get
            {
                // Same DummyTrl and null rules, keyed on CURSOR TYPE.
                if (m_Datatype.ToUpperInvariant() != "CURSOR TYPE") {return DummyTrl;}
                else { if(cursorTypeNameTrl != null && !cursorTypeNameTrl.Equals(DummyTrl)) { return cursorTypeNameTrl; } return null; }
            }
            set
            {
                cursorTypeNameTrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the RowTypeSchemaTrl object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Row type schema")]
        [PropertyChange(true)]
        [PropertyOrder(10)]
        [TrlEditor("SchemaList", TrlDisplayType.NameColumnOnly)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl RowTypeSchema
        {
            get { return rowTypeSchemaTrl; }
            set
            {
                // Null-tolerant schema switch that clears the row type name.
                if (rowTypeSchemaTrl == null || value == null || rowTypeSchemaTrl.Location != value.Location)
                {
                    rowTypeSchemaTrl = value;
                    rowTypeNameTrl = null;
                }
            }
        }

        /// <summary>
        /// Gets the RowTypeTrl object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl RowTypeList
        {
            get
            {
                if (rowTypeSchemaTrl == null){ return null; }

                TrlParser parser = new TrlParser(rowTypeSchemaTrl);
                parser.Type = "ROWTYPE";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                // Built from the schema name, as for arrays.
                ITrl trl = new RowTypeListTrl(m_conn, parser.Schema);

                return trl;

            }
        }

        /// <summary>
        /// Gets or sets the RowTypeTrl object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Row type name")]
        [PropertyChange(true)]
        [PropertyOrder(11)]
        [TrlEditor("RowTypeList", TrlDisplayType.NameColumnOnly, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl RowTypeName
        {
            get
            {
                // Same DummyTrl and null rules, keyed on ROW TYPE.
                if (m_Datatype.ToUpperInvariant() != "ROW TYPE") {return DummyTrl;}
                else { if(rowTypeNameTrl != null && !rowTypeNameTrl.Equals(DummyTrl)) { return rowTypeNameTrl; } return null; }
            }
            set
            {
                rowTypeNameTrl = value;
            }
        }

        /// <summary>
        /// Gets the AnchoredType object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Anchored type")]
        [PropertyOrder(12)]
        [System.Xml.Serialization.XmlIgnore]
        public AnchoredTypeProperties AnchoredType
        {
            get
            {
                // The grid-facing getter; it returns anchoredType when the type is ANCHORED TYPE
                // and also while m_Datatype is still null.
                if(m_Datatype != null && m_Datatype.ToUpperInvariant() != "ANCHORED TYPE") { return null; }
                return anchoredType;
            }
        }

        /// <summary>
        /// Gets or sets the AnchoredType object for serialization.
        /// </summary>
        [Browsable(false)]
        public AnchoredTypeProperties AnchoredTypeXML
        {
            get
            {
                // The serialized twin returns null unless the type is ANCHORED TYPE, so anchored
                // details are written only for that type. Its setter replaces any instance created
                // by SetDefaults.
                if(m_Datatype == null || m_Datatype.ToUpperInvariant() != "ANCHORED TYPE") { return null; }
                return anchoredType;
            }
            set {anchoredType = value;}
        }

        /// <summary>
        /// Gets or sets the Binary For Bit Data value.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Is bit data")]
        [PropertyOrder(13)]
        public bool ScalarBitData
        {
            get
            {
                if(m_Datatype == null) { return false; }
                string type = m_Datatype.ToUpperInvariant();
                // The flag only reads true for CHARACTER, VARCHAR and CHAR. Switching from VARCHAR
                // to INTEGER hides a stored true without clearing it, so it shows again if the
                // type returns to VARCHAR.
                return (type == "CHARACTER" || type == "VARCHAR" || type == "CHAR") && m_ForBitData;
            }
            set
            {
                // Values set for any other type, or while no type is set, are ignored.
                if(m_Datatype != null) // added for testConfig
                {
                    string type = m_Datatype.ToUpperInvariant();
                    if (type == "CHARACTER" || type == "VARCHAR" || type == "CHAR")
                    {
                        m_ForBitData = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the LOBAsLocator object.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("As locator")]
        [PropertyOrder(14)]
        public bool AsLocator
        {
            get
            {
                  // Locators apply only to External_Scalar functions. LOB types use the stored
                  // flag directly; a distinct type also needs the locator attribute that the
                  // DistinctType setter adds for LOB-based distinct types.
                  if(!AsLocatorAllowed() || m_Datatype == null) { return false; }
                  if (m_Datatype.ToUpperInvariant().EndsWith("LOB")) { return asLocator; }
                  if (m_Datatype.ToUpperInvariant() != "DISTINCT TYPE") { return false; }
                  SubroutineParamTypeTrl subrTrl = datatypeTrl as SubroutineParamTypeTrl;
                  return subrTrl != null && subrTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator) && asLocator;
            }
            set
            {
                // Expects m_Datatype to be set. The setter does not check the function kind; a
                // value stored for another kind stays hidden by the getter.
                if (m_Datatype.ToUpperInvariant().EndsWith("LOB"))
                {
                    asLocator = value;
                    return;
                }
                if (m_Datatype.ToUpperInvariant() != "DISTINCT TYPE") { return; }
                SubroutineParamTypeTrl subrTrl = datatypeTrl as SubroutineParamTypeTrl;
                if (subrTrl != null && subrTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator))
                {
                    asLocator = value;
                    return;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Cast From on/off value.
        /// </summary>
        [GlobalizedCategory("\t\t\tReturn Type")]
        [GlobalizedName("Cast from")]
        [PropertyOrder(15)]
        [PropertyChange(true)]
        public bool CastFrom
        {
            get {
                // Reads false for every function kind except FuctionDBType and AggregateInterface,
                // whatever was stored.
                if (!CastFromAllowed()) { return false; }
                return castFrom;
            }
            set { castFrom = value; }
        }

        /// <summary>
        /// Gets the ParamTypeList object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl ParamTypeListCast
        {
            get
            {
                // The cast list is the same for every function kind and connection version: no
                // table-like types, plus distinct, structured and reference types.
                SubroutineParamTypeListTrl trl = new SubroutineParamTypeListTrl(m_conn.TypeTrl.Location + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", m_conn);
                trl.IncludeTableLike = false;
                trl.IncludeDistinctType = true;
                trl.IncludeStructuredType = true;
                trl.IncludeRefType = true;
                
                return trl;
            }
        }

        /// <summary>
        /// Gets or sets the DatatypeCastTrl object.
        /// </summary>
        [GlobalizedName("Type")]
        [GlobalizedCategory("\tCast From")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        [TrlEditor("ParamTypeListCast", TrlDisplayType.NameColumnOnly, null, null, true)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Type of returned scalar cast value.")]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl DatatypeCastTrl
        {
            get
            {
                // Re-syncs to m_DatatypeCast by name, exactly as DatatypeTrl does for the return
                // type.
                if(datatypeCastTrl == null || datatypeCastTrl.Name != m_DatatypeCast)
                {
                    foreach(ITrl trl in ScalarTypes)
                    {
                        if (trl.Name == m_DatatypeCast)
                        {
                            DatatypeCastTrl = trl;
                            break;
                        }
                    }
                }
                return datatypeCastTrl;
            }
            set
            {
                SubroutineParamTypeTrl subrTrl = value as SubroutineParamTypeTrl;
                if(subrTrl != null)
                {
                    // Mirrors the DatatypeTrl setter: a change of length kind resets the cast
                    // length, precision and unit, and the stored cast trl is expected to be a
                    // SubroutineParamTypeTrl.
                    if (datatypeCastTrl != null && ((SubroutineParamTypeTrl)datatypeCastTrl).DTLengthType != subrTrl.DTLengthType)
                    {
                        m_LengthCast = 0;
                        m_PrecisionCast = 0;
                        m_LobUnitCast = SelectTypeControl.LOBUnits.Bytes;
                    }

                    datatypeCastTrl = value;
                    // The cast type name is set before ScalarPrecisionCast runs, because that
                    // setter switches on m_DatatypeCast.
                    m_DatatypeCast = value.Name;

                    if (subrTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                    {
                        ScalarPrecisionCast = subrTrl.DTPrecision;
                    }
                    else if (subrTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.Fixed)
                    {
                        m_LengthCast = subrTrl.DTLength;
                    }
                    else if (subrTrl.DTLengthType != SubroutineParamTypeTrl.LengthType.NA)
                    {
                        // As on the return side, only a cast precision or length that is still 0
                        // is filled from the list.
                        if (subrTrl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision) && m_PrecisionCast == 0)
                        {
                            ScalarPrecisionCast = subrTrl.DTPrecision;
                        }
                        else if (subrTrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength) && m_LengthCast == 0)
                        {
                            m_LengthCast = subrTrl.DTLength;
                            m_LobUnitCast = SelectTypeControl.LOBUnits.Bytes;
                            if (subrTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit))
                            {
                                FunctionForm.XlateLength((int)m_LengthCast, out m_LengthCast, out m_LobUnitCast);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the DistinctTypeSchemaCastTrl object.
        /// </summary>
        [GlobalizedCategory("\tCast From")]
        [GlobalizedName("Distinct type schema")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [TrlEditor("SchemaList", TrlDisplayType.NameColumnOnly)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Schema of the returned Distinct Type scalar cast value.")]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl DistinctTypeSchemaCast
        {
            get { return distinctTypeSchemaCastTrl; }
            set
            {
                // Both trls must be non-null; a new location clears the cast distinct type name.
                if (distinctTypeSchemaCastTrl.Location != value.Location)
                {
                    distinctTypeSchemaCastTrl = value;
                    distinctTypeNameCastTrl = null;
                }
            }
        }

        /// <summary>
        /// Gets the DistinctTypeTrl object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl DistinctTypeCastList
        {
            get
            {
                if (distinctTypeSchemaCastTrl == null) { return null; }

                // Re-targets the cast schema at its distinct-type collection, as DistinctTypeList
                // does.
                TrlParser parser = new TrlParser(distinctTypeSchemaCastTrl);
                parser.Type = "SUBROUTINEPARAMDT";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                ITrl trl = new SubroutineParamTypeDTListTrl(parser.Trl, m_conn);

                return trl;
            }
        }

        /// <summary>
        /// Gets or sets the DistinctTypeTrl object.
        /// </summary>
        [GlobalizedCategory("\tCast From")]
        [GlobalizedName("Distinct type name")]
        [PropertyOrder(3)]
        [TrlEditor("DistinctTypeCastList", TrlDisplayType.NameColumnOnly, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Name of the returned Distinct Type scalar cast value.")]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl DistinctTypeCast
        {
            get
            {
                // A null cast type falls into the second branch and returns the stored name or
                // null; any non-distinct type returns DummyTrl.
                if (m_DatatypeCast != null && m_DatatypeCast.ToUpperInvariant() != "DISTINCT TYPE") { return DummyTrl; }
                else { if(distinctTypeNameCastTrl != null && !distinctTypeNameCastTrl.Equals(DummyTrl)) { return distinctTypeNameCastTrl; } return null; }
            }
            set
            {
                distinctTypeNameCastTrl = value;
                // The locator option is only kept while the chosen distinct type is LOB-based.
                SubroutineParamTypeTrl.DropLocator(datatypeCastTrl);
                if (distinctTypeNameCastTrl != null)
                {
                    int schemaIndex, typeIndex;
                    DistinctTypePropertyTrl ddTrl = new DistinctTypePropertyTrl(distinctTypeNameCastTrl.Location + "/PROPERTIES", m_conn);
                    var props = ddTrl.FastTable;
                    var propsTable = props;
                    if (propsTable != null && propsTable.Rows.Count >= 1)
                    {
                        schemaIndex = propsTable.Columns.IndexOf("SOURCESCHEMA");
                        if (schemaIndex >= 0)
                        {
                            typeIndex = propsTable.Columns.IndexOf("SOURCENAME");
                            if (typeIndex >= 0)
                            {
                                string schema = propsTable.Rows[0][schemaIndex].ToString().TrimEnd();
                                string type = propsTable.Rows[0][typeIndex].ToString().TrimEnd();
                                // The same SYSIBM and LOB source check as for the return distinct
                                // type, applied to the cast trl.
                                if (schema == "SYSIBM" && type.EndsWith("LOB"))
                                {
                                    SubroutineParamTypeTrl subTrl = datatypeCastTrl as SubroutineParamTypeTrl;
                                    if ((subTrl != null))
                                    {
                                        subTrl.Supports = new StringDictionary();
                                        subTrl.Supports.Add(SubroutineParamTypeTrl.attribAslocator, null);
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Gets or sets the StructuredTypeSchemaCastTrl object.
        /// </summary>
        [GlobalizedCategory("\tCast From")]
        [GlobalizedName("Structured type schema")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [TrlEditor("SchemaList", TrlDisplayType.NameColumnOnly)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Schema of the returned Structured Type scalar cast value.")]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl StructuredTypeSchemaCast
        {
            get { return structuredTypeSchemaCastTrl; }
            set
            {
                // Both trls must be non-null; a new location clears the cast structured type name.
                if (structuredTypeSchemaCastTrl.Location != value.Location)
                {
                    structuredTypeSchemaCastTrl = value;
                    structuredTypeNameCastTrl = null;
                }
            }
        }

        /// <summary>
        /// Gets the StructuredTypeTrl object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl StructuredTypeCastList
        {
            get
            {
                if (structuredTypeSchemaCastTrl == null) { return null; }

                TrlParser parser = new TrlParser(structuredTypeSchemaCastTrl);
                parser.Type = "STRUCTUREDTYPE";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                ITrl trl = new StructuredTypeListTrl(parser.Trl, m_conn);

                return trl;
            }
        }

        /// <summary>
        /// Gets or sets the StructuredTypeCastTrl object.
        /// </summary>
        [GlobalizedCategory("\tCast From")]
        [GlobalizedName("Structured type name")]
        [PropertyChange(true)]
        [PropertyOrder(5)]
        [TrlEditor("StructuredTypeCastList", TrlDisplayType.NameColumnOnly, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Name of the returned Structured Type scalar cast value.")]
        [System.Xml.Serialization.XmlIgnore]
        public ITrl StructuredTypeCast
        {
            get
            {
               // A null cast type yields DummyTrl here, because neither structured name matches.
               string type = m_DatatypeCast == null ? null : m_DatatypeCast.ToUpperInvariant();
               if (type != "STRUCTURED TYPE" && type != "REFERENCE") { return DummyTrl; }
               else { if(structuredTypeNameCastTrl != null && !structuredTypeNameCastTrl.Equals(DummyTrl)) { return structuredTypeNameCastTrl; } return null; }
            }
            set
            {
                structuredTypeNameCastTrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the Binary For Bit Data value.
        /// </summary>
        [GlobalizedName("Is bit data")]
        [GlobalizedCategory("\tCast From")]
        [PropertyOrder(6)]
        public bool ScalarBitDataCast
        {
            get
            {
                if(m_DatatypeCast == null) { return false; }
                string type = m_DatatypeCast.ToUpperInvariant();
                // Same CHARACTER, VARCHAR and CHAR rule as ScalarBitData, applied to the cast
                // type.
                return (type == "CHARACTER" || type == "VARCHAR" || type == "CHAR") && m_ForBitDataCast;
            }
            set
            {
                if(m_DatatypeCast != null)
                {
                    string type = m_DatatypeCast.ToUpperInvariant();
                    if (type == "CHARACTER" || type == "VARCHAR" || type == "CHAR")
                    {
                        m_ForBitDataCast = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the AsLocator on/off value.
        /// </summary>
        [GlobalizedName("As locator")]
        [GlobalizedCategory("\tCast From")]
        [PropertyOrder(7)]
        public bool AsLocatorCast
        {
            get
            {
                // Same rules as AsLocator, applied to the cast type and the cast trl's Supports.
                if(!AsLocatorAllowed() || m_DatatypeCast == null) { return false; }
                if (m_DatatypeCast.ToUpperInvariant().EndsWith("LOB")) { return asLocatorCast; }
                if (m_DatatypeCast.ToUpperInvariant() != "DISTINCT TYPE") { return false; }
                SubroutineParamTypeTrl subrTrl = datatypeCastTrl as SubroutineParamTypeTrl;
                return subrTrl != null && subrTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator) && asLocatorCast;
            }
            set
            {
                // Expects m_DatatypeCast to be set.
                if (m_DatatypeCast.ToUpperInvariant().EndsWith("LOB")) { asLocatorCast = value; return; }
                if (m_DatatypeCast.ToUpperInvariant() != "DISTINCT TYPE") { return; }
                SubroutineParamTypeTrl subrTrl = datatypeCastTrl as SubroutineParamTypeTrl;
                if (subrTrl != null && subrTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator)) { asLocatorCast = value; return; }
            }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// Rebuild type root trl files based on new Type passed in.
        /// </summary>
        public void RebuildTypeTrls(TrlParser parser, string DataTypeValue, string SchemaValue, string TypeValue)
        {
            // rebuild Type trl file
            foreach (ITrl trl in ScalarTypes)
            {
                // Assigns the field directly, bypassing the DatatypeTrl setter, so the size fields
                // keep their current values. If no name matches, the previous trl stays.
                if (trl.Name == DataTypeValue)
                {
                    datatypeTrl = trl;
                    break;
                }
            }

            // rebuild Schema root trl file if not done already
            switch (DataTypeValue.ToUpperInvariant())
            {
                case "DISTINCT TYPE":
                    // An empty SchemaValue falls back to the name of the schema trl that is
                    // currently selected.
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = DistinctTypeSchema.Name;
                    // The schema trl is rooted at the connection's schema root, while the name trl
                    // is built from parser.BaseTrl plus the encoded kind, schema and type, e.g.
                    // BaseTrl/Encode("DISTINCTTYPE")/Encode(schema)/Encode(type). TrimEnd drops
                    // trailing blanks first.
                    distinctTypeSchemaTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd()), m_conn);

                    // An empty TypeValue leaves the kind with a schema but no chosen name.
                    if (string.IsNullOrEmpty(TypeValue)) { distinctTypeNameTrl = null; }
                    else { distinctTypeNameTrl = new DistinctTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("DISTINCTTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd())
                        + "/" + TrlParser.Encode(TypeValue.TrimEnd()), m_conn); }
                    break;
                case "STRUCTURED TYPE":
                case "REFERENCE":
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = DistinctTypeSchema.Name;
                    structuredTypeSchemaTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd()), m_conn);

                    if (string.IsNullOrEmpty(TypeValue)) { structuredTypeNameTrl = null; }
                    else { structuredTypeNameTrl = new StructuredTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("STRUCTUREDTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd())
                        + "/" + TrlParser.Encode(TypeValue.TrimEnd()), m_conn); }
                    break;
                case "ARRAY TYPE":
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = ArrayTypeSchema.Name;
                    // The array, cursor and row cases follow the same pattern, each with its own
                    // kind segment and trl class.
                    arrayTypeSchemaTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd()), m_conn);

                    if (string.IsNullOrEmpty(TypeValue)) { arrayTypeNameTrl = null; }
                    else { arrayTypeNameTrl = new ArrayTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("ARRAYTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd()) + "/"
                        + TrlParser.Encode(TypeValue.TrimEnd()), m_conn); }
                    break;
                case "CURSOR TYPE":
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = CursorTypeSchema.Name;
                    cursorTypeSchemaTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd()), m_conn);

                    if (string.IsNullOrEmpty(TypeValue)) { cursorTypeNameTrl = null; }
                    else { cursorTypeNameTrl = new CursorTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("CURSORTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd()) + "/"
                        + TrlParser.Encode(TypeValue.TrimEnd()), m_conn); }
                    break;
                case "ROW TYPE":
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = RowTypeSchema.Name;
                    rowTypeSchemaTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd()), m_conn);

                    if (string.IsNullOrEmpty(TypeValue)) { rowTypeNameTrl = null; }
                    else { rowTypeNameTrl = new RowTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("ROWTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd()) + "/"
                        + TrlParser.Encode(TypeValue.TrimEnd()), m_conn); }
                    break;
            }

            // Raised once, after every field is updated, so listeners see the complete new state.
            OnPropertiesUpdated(this, new EventArgs());
        }

        /// <summary>
        /// Requires anchoredType to be non-null. typeContext non-empty means a table or view
        /// column; an empty context means a global variable, falling back to a column; isRow means
        /// a row anchor.
        /// </summary>
        public void RebuildAnchoredType(string typeSchema, string typeContext, string typeName, bool isRow)
        {
            // Any earlier anchor target is cleared before the schema is replaced, so a failed
            // lookup leaves no stale target behind.
            anchoredType.TypeTrl = null;
            anchoredType.TypeSchema = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(typeSchema), m_conn);
            if (! isRow)
            {
                if (!string.IsNullOrEmpty(typeContext))
                {
                    anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
                    // TypeListTrl is read again after each change of AnchorTo or TypeSchema rather
                    // than reused. The table is matched by typeContext, then the column by
                    // typeName among that table's children.
                    ITrlList list = anchoredType.TypeListTrl as ITrlList;
                    anchoredType.TypeTrl = FindAnchoredTrl(list, typeContext);
                    // column then table
                    if (anchoredType.TypeTrl != null)
                    {
                        list = anchoredType.TypeTrl as ITrlList;
                        if (list != null)
                        {
                            anchoredType.TypeColumnTrl = FindAnchoredTrl(list, typeName);
                        }
                    }
                }
                else
                {
                    anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.GlobalVariableValue;
                    ITrlList list = anchoredType.TypeListTrl as ITrlList;
                    // First tries typeName as a global variable in typeSchema.
                    anchoredType.TypeTrl = FindAnchoredTrl(list, typeName);
                    if (anchoredType.TypeTrl == null)
                    {
                        // If no global variable matches, typeSchema is reread as a table name in
                        // the function's own schema and typeName as its column. This needs
                        // m_functionProperties to be set.
                        anchoredType.TypeSchema = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(m_functionProperties.Schema), m_conn);
                        anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
                        list = anchoredType.TypeListTrl as ITrlList;
                        anchoredType.TypeTrl = FindAnchoredTrl(list, typeSchema);
                        // column then table
                        if (anchoredType.TypeTrl != null)
                        {
                            list = anchoredType.TypeTrl as ITrlList;
                            if (list != null)
                            {
                                anchoredType.TypeColumnTrl = FindAnchoredTrl(list, typeName);
                            }
                        }
                    }
                }
            }
            else
            {
                anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
                // Row anchors first look for a table or view named typeName; only when none
                // matches do they try a global-variable cursor row type.
                ITrlList list = anchoredType.TypeListTrl as ITrlList;
                 if (list != null)
                 {
                     anchoredType.TypeTrl = FindAnchoredTrl(list, typeName);
                }
                if (anchoredType.TypeTrl == null)
                {
                    anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.GVCursorRowType;
                    list = anchoredType.TypeListTrl as ITrlList;
                    anchoredType.TypeTrl = FindAnchoredTrl(list, typeName);
                }
            }

            OnPropertiesUpdated(this, new System.EventArgs());
        }
        /// <summary>
        /// Returns the first child whose Parser.DatabaseObject equals typeName exactly
        /// (case-sensitive), or null. listTrl must not be null.
        /// </summary>
        ITrl FindAnchoredTrl(ITrlList listTrl, string typeName)
        {
            ITrl trl = null;

            foreach (ITrl child in listTrl.GetTrls())
            {
                if (child.Parser.DatabaseObject == typeName)
                {
                    trl = child;
                    break;
                }
            }
            return trl;
        }

        /// <summary>
        /// Rebuild cast type root trl files based on new Type passed in.
        /// </summary>
        public void RebuildCastTypeTrls(TrlParser parser, string DataTypeCastValue, string SchemaValue, string TypeValue)
        {
            // rebuild Type trl file
            foreach (ITrl trl in ScalarTypes)
            {
                // Direct field assignment, as in RebuildTypeTrls, so the cast size fields are
                // untouched.
                if (trl.Name == DataTypeCastValue)
                {
                    datatypeCastTrl = trl;
                    break;
                }
            }

            // Only distinct and structured or reference cast types have schema and name trls to
            // rebuild; any other value only updates datatypeCastTrl.
            switch (DataTypeCastValue.ToUpperInvariant())
            {
                case "DISTINCT TYPE":
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = DistinctTypeSchemaCast.Name;
                    distinctTypeSchemaCastTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd()), m_conn);

                    if (string.IsNullOrEmpty(TypeValue)) { distinctTypeNameCastTrl = null; }
                    else { distinctTypeNameCastTrl = new DistinctTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("DISTINCTTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd())
                        + "/" + TrlParser.Encode(TypeValue.TrimEnd()), m_conn); }
                    break;
                case "STRUCTURED TYPE":
                case "REFERENCE":
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = StructuredTypeSchemaCast.Name;
                    structuredTypeSchemaCastTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd()), m_conn);

                    if (string.IsNullOrEmpty(TypeValue)) { structuredTypeNameCastTrl = null; }
                    else { structuredTypeNameCastTrl = new StructuredTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("STRUCTUREDTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd())
                        + "/" + TrlParser.Encode(TypeValue.TrimEnd()), m_conn); }
                    break;
                default:
                    break;
            }
        }

        #endregion methods

        /// <summary>
        /// Gets the DummyTrl object.
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public BaseTrl DummyTrl
        {
            // A new BaseTrl at the type root is created on each access. GetObjectProperties
            // compares Locations against it, and the name getters compare with Equals.
            get { return new BaseTrl(m_conn.TypeTrlPath); }
        }

        /// <summary>
        /// Gets or sets the Return Scalar Size value.
        /// </summary>
        [GlobalizedName("Length")]
        [GlobalizedCategory("\t\tReturn Size")]
        [PropertyOrder(1)]
        public long ScalarSize
        {
            get
            {
                SubroutineParamTypeTrl subrTrl = datatypeTrl as SubroutineParamTypeTrl;
                // Reads 0 when the selected trl does not support a length, whatever value is
                // stored.
                if (subrTrl == null || ! subrTrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength)) { return 0; }
                return m_Length;
            }
            set
            {
                m_Length = value;
                string type = m_Datatype.ToUpperInvariant();
                // For DECIMAL, NUMBER and NUMERIC the precision follows the length unclamped; a
                // size of 10 sets precision 10.
                if (type == "DECIMAL" || type == "NUMBER" || type == "NUMERIC")
                {
                    m_Precision = m_Length;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Return Scalar Precision value.
        /// </summary>
        [GlobalizedName("Precision")]
        [GlobalizedCategory("\t\tReturn Size")]
        [PropertyOrder(2)]
        public long ScalarPrecision
        {
            get { return m_Precision; }
            set
            {
                // Expects m_Datatype to be set. The value is stored first, then clamped and turned
                // into a length according to the type name.
                m_Precision = value;
                switch (m_Datatype.ToUpperInvariant())
                {
                    case "TIMESTAMP":
                        if (m_Precision < 0)
                        {
                            m_Precision = 0;
                        }
                        else if (m_Precision > 12)
                        {
                            m_Precision = 12;
                        }
                        // Precision is clamped to 0..12 and the length is derived from it: 0 gives
                        // 7, 6 gives 7 + 7/2 = 10, 12 gives 7 + 13/2 = 13, and 15 is clamped to
                        // 12, giving 13.
                        m_Length = 7 + (m_Precision + 1) / 2;
                        break;
                    case "DECFLOAT":
                        // Only two sizes exist: up to 16 becomes 16 with length 8, and anything
                        // above becomes 34 with length 16, so 20 becomes 34.
                        if (m_Precision <= 16) { m_Precision = 16; m_Length = 8; }
                        else { m_Precision = 34; m_Length = 16; }
                        break;
                    case "DECIMAL":
                    case "NUMBER":
                    case "NUMERIC":
                        // Precision is clamped to 1..31 and copied to the length: 0 becomes 1 and
                        // 40 becomes 31.
                        if (m_Precision <= 0)
                        {
                            m_Precision = 1;
                        }
                        else if (m_Precision > 31)
                        {
                            m_Precision = 31;
                        }
                        m_Length = m_Precision;
                        break;
                    default:
                        // Every other type stores the precision as its length unchanged.
                        m_Length = m_Precision;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Return Scalar Scale value.
        /// </summary>
        [GlobalizedName("Scale")]
        [GlobalizedCategory("\t\tReturn Size")]
        [PropertyOrder(3)]
        public long ScalarScale
        {
            get { return m_Scale; }
            set
            {
                m_Scale = value;
                string type = m_Datatype.ToUpperInvariant();
                if (type == "DECIMAL" || type == "NUMBER" || type == "NUMERIC")
                {
                    // Scale cannot exceed precision for these types: precision 5 with scale 7
                    // stores scale 5. Lowering the precision later does not re-clamp the scale.
                    if (m_Scale > m_Precision)
                    {
                        m_Scale = m_Precision;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Return Scalar Unit value.
        /// </summary>
        [Browsable(false)]
        public string ScalarUnit
        {
            get
            {
                // For LOB types this returns the name of the lobUnit enum value, not m_Unit; for
                // every other type it returns an empty string.
                if (m_Datatype.ToUpperInvariant().EndsWith("LOB"))
                {
                    return lobUnit.ToString();
                }
                return string.Empty;
            }
            set
            {
                // The unit text is kept only for LOB types and cleared otherwise.
                if (m_Datatype.ToUpperInvariant().EndsWith("LOB"))
                {
                    m_Unit = value;
                }
                else
                {
                    m_Unit = string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Return Scalar Unit value.
        /// </summary>
        [GlobalizedName("Unit")]
        [GlobalizedCategory("\t\tReturn Size")]
        [PropertyOrder(4)]
        public SelectTypeControl.LOBUnits lobUnit
        {
            get { return m_LobUnit; }
            set { m_LobUnit = value; }
        }

        /// <summary>
        /// Gets or sets the CastLength value.
        /// </summary>
        [GlobalizedName("Length")]
        [GlobalizedCategory("Cast From Size")]
        [PropertyOrder(1)]
        public long ScalarSizeCast
        {
            get
            {
                SubroutineParamTypeTrl subTrl = datatypeCastTrl as SubroutineParamTypeTrl;
                // Reads 0 while Cast From is off, or when the cast trl does not support a length.
                if (!CastFrom || subTrl == null || ! subTrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength)) { return 0; }
                return m_LengthCast;
            }
            set { m_LengthCast = value; }
        }

        /// <summary>
        /// Gets or sets the Cast Scalar Precision value.
        /// </summary>
        [GlobalizedName("Precision")]
        [GlobalizedCategory("Cast From Size")]
        [PropertyOrder(2)]
        public long ScalarPrecisionCast
        {
            // Reads 0 while Cast From is off, whatever is stored.
            get { if(!CastFrom) { return 0; } return m_PrecisionCast; }
            set
            {
                SubroutineParamTypeTrl subTrl = datatypeCastTrl as SubroutineParamTypeTrl;
                // Ignored when the cast trl lacks precision support; with no cast trl at all, the
                // value is accepted. Expects m_DatatypeCast to be set.
                if (subTrl == null || subTrl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision))
                {
                    m_PrecisionCast = value;
                    switch (m_DatatypeCast.ToUpperInvariant())
                    {
                        case "TIMESTAMP":
                            if (m_PrecisionCast < 0)
                            {
                                m_PrecisionCast = 0;
                            }
                            else if (m_PrecisionCast > 12)
                            {
                                m_PrecisionCast = 12;
                            }
                            // Same TIMESTAMP rule as the return side: 6 gives a cast length of 10.
                            m_LengthCast = 7 + (m_PrecisionCast + 1) / 2;
                            break;
                        case "DECFLOAT":
                            // Above 16 becomes 34 with length 16; otherwise 16 with length 8, so
                            // 17 becomes 34.
                            if (m_PrecisionCast  > 16) { m_PrecisionCast = 34; m_LengthCast = 16;}
                            else { m_PrecisionCast = 16; m_LengthCast = 8; }
                            break;
                        // Here only the name DECIMAL is clamped to 1..31; other names, NUMERIC
                        // included, take the default branch, where the length simply equals the
                        // precision.
                        case "DECIMAL":
                            if (m_PrecisionCast <= 0)
                            {
                                m_PrecisionCast = 1;
                            }
                            else if (m_PrecisionCast > 31)
                            {
                                m_PrecisionCast = 31;
                            }
                            m_LengthCast = m_PrecisionCast;
                            break;
                        default:
                            m_LengthCast = m_PrecisionCast;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Cast Scalar Scale value.
        /// </summary>
        [GlobalizedName("Scale")]
        [GlobalizedCategory("Cast From Size")]
        [PropertyOrder(3)]
        public long ScalarScaleCast
        {
            get { if (!CastFrom) { return 0; } return m_ScaleCast; }
            set
            {
                // Clamps the cast scale to the cast precision for DECIMAL only; precision 5 with
                // scale 7 stores 5.
                m_ScaleCast = value;
                if (m_DatatypeCast.ToUpperInvariant() == "DECIMAL" && m_ScaleCast > m_PrecisionCast)
                    m_ScaleCast = m_PrecisionCast;
            }
        }

        /// <summary>
        /// Gets or sets the Cast Scalar Unit value.
        /// </summary>
        [Browsable(false)]
        public string ScalarUnitCast
        {
            get
            {
                // Non-empty only while Cast From is on and the cast type is a LOB, in which case
                // it gives the lobUnitCast enum name.
                if (CastFrom && ScalarDatatypeCast.ToUpperInvariant().EndsWith("LOB"))
                {
                    return lobUnitCast.ToString();
                }
                return string.Empty;
            }
            set
            {
                if (ScalarDatatypeCast.ToUpperInvariant().EndsWith("LOB"))
                {
                    m_UnitCast = value;
                }
                else
                {
                    m_Unit = string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets the CastUnit value.
        /// </summary>
        [GlobalizedName("Unit")]
        [GlobalizedCategory("Cast From Size")]
        [PropertyOrder(4)]
        public SelectTypeControl.LOBUnits lobUnitCast
        {
            get { return m_LobUnitCast; }
            set { m_LobUnitCast = value; }
        }

        #region private methods

        /// <summary>
        /// Rebuilds the Table column Type root trl file based on the templateLocation.
        /// </summary>
        /// <param name="templateLocation">Schema TRL location from template.</param>
        private ITrl RebuildDataTypeTrl(string templateLocation)
        {
            // Matches the template location's DatabaseObject against each list entry's parser. The
            // loop variable casts every entry to SubroutineParamTypeTrl.
            if (m_conn == null || string.IsNullOrEmpty(templateLocation)) { return null; }
            TrlParser parser = new TrlParser(templateLocation);
            foreach(SubroutineParamTypeTrl trl in ScalarTypes)
            {
                if(parser.DatabaseObject == trl.Parser.DatabaseObject)
                {
                    return trl;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the Dataype Schema root trl file based on the templateLocation.
        /// </summary>
        /// <param name="templateLocation">Schema TRL location from template.</param>
        private ITrl RebuildSchemaTrl(string templateLocation)
        {
            if (string.IsNullOrEmpty(templateLocation) || m_conn == null){ return null; }
            TrlParser trlFound = new TrlParser(templateLocation);
            // A template location that names no object yields null, so the caller keeps its
            // current schema.
            if (trlFound.DatabaseObject == null) { return null; }
            // Only the schema name is taken from the template, and the trl is re-rooted under the
            // current connection's schema root.
            string schemaLocation = m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(trlFound.DatabaseObject);
            ITrl trl = new SchemaTrl(schemaLocation, m_conn);
            return trl;
        }

        /// <summary>
        /// Rebuilds a Schema Object root trl file without a target database connection - used when editing a table attached to newly created view.
        /// </summary>
        /// <param name="templateLocation">Schema TRL location from template.</param>
        /// <param name="trlType">Type of TRL to use</param>
        /// <returns>Obtained TRL file.</returns>
        private ITrl RebuildObjectTrl(string templateLocation, RebuildType trlType)
        {
            if (string.IsNullOrEmpty(templateLocation) || m_conn == null)
            {
                return null;
            }

            TrlParser trlFound = new TrlParser(templateLocation);
            if (trlFound.DatabaseObject == null) { return null; }
            // The new location is built from the connection's type path, the template's unencoded
            // Type segment, and its encoded schema and object name.
            string objectLocation = m_conn.TypeTrlPath + trlFound.Type + "/" + TrlParser.Encode(trlFound.Schema) + "/" +  TrlParser.Encode(trlFound.DatabaseObject);

            // RebuildType picks the trl class; any value outside the listed cases returns null.
            switch (trlType)
            {
                case RebuildType.UDDT:
                    return new DistinctTypeTrl(objectLocation, m_conn);
                case RebuildType.Array:
                    return new ArrayTypeTrl(objectLocation, m_conn);
                case RebuildType.Cursor:
                    return new CursorTypeTrl(objectLocation, m_conn);
                case RebuildType.Row:
                    return new RowTypeTrl(objectLocation, m_conn);
                case RebuildType.StructuredType:
                    return new StructuredTypeTrl(objectLocation, m_conn);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the list of scalar types.
        /// </summary>
        TrlCollection ScalarTypes
        {
            get
            {
                // Both branches build a fresh ParamTypeList on each access, so callers that loop
                // over ScalarTypes re-query the list every time.
                if (m_functionType == FunctionProperties.FunctionTypeEnum.PLSQL)
                {
                    return((SubroutinePLSQLParamTypeListTrl)ParamTypeList).GetTrls();
                }
                else
                {
                    return ((SubroutineParamTypeListTrl)ParamTypeList).GetTrls();
                }
            }
        }

        /// <summary>
        /// Determines whether locator checkbox should be enabled for the current AggType
        /// </summary>
        private bool AsLocatorAllowed()
        {
            // Only External_Scalar functions may use a locator, for both the return and cast
            // sides.
            return m_functionType == FunctionProperties.FunctionTypeEnum.External_Scalar;
        }

        /// <summary>
        /// Determines whether cast from checkbox should be enabled for the current AggType
        /// </summary>
        private bool CastFromAllowed()
        {
            // Only FuctionDBType and AggregateInterface functions get the Cast From section.
            return ((m_functionType == FunctionProperties.FunctionTypeEnum.FuctionDBType) ||
                (m_functionType == FunctionProperties.FunctionTypeEnum.AggregateInterface));
        }

        /// <summary>
        /// Returns true for each property that stays visible in the grid; any property not named in
        /// the switch is always shown.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            SubroutineParamTypeTrl subTrl = datatypeTrl as SubroutineParamTypeTrl;
            SubroutineParamTypeTrl subCastTrl = datatypeCastTrl as SubroutineParamTypeTrl;
            // A null or empty type becomes an empty string, so every comparison below simply fails
            // instead of throwing.
            string type = !string.IsNullOrEmpty(m_Datatype) ? m_Datatype.ToUpperInvariant() : string.Empty;
            string typeCast = !string.IsNullOrEmpty(m_DatatypeCast) ? m_DatatypeCast.ToUpperInvariant() : string.Empty;

            switch (property.Name)
            {
                case "CastFrom":
                    return CastFromAllowed();
                case "lobUnit":
                    // The unit is shown only for LOB types outside PL/SQL functions.
                    return m_functionType != FunctionProperties.FunctionTypeEnum.PLSQL && type.EndsWith("LOB");
                case "ScalarPrecision":
                    return subTrl != null && subTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribPrecision);
                case "ScalarScale":
                    return subTrl != null && subTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribScale);
                case "ScalarSize":
                    return subTrl != null && subTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribLength);
                case "ScalarBitData":
                    // Bit data is shown only for CHARACTER and VARCHAR outside PL/SQL, although
                    // the ScalarBitData getter and setter also accept CHAR.
                    return m_functionType != FunctionProperties.FunctionTypeEnum.PLSQL && (type == "CHARACTER" || type == "VARCHAR");
                case "AnchoredType":
                    // Anchored, array, row and cursor pickers need an m_IsV97 connection as well
                    // as the matching type name.
                    return m_IsV97 &&  type == "ANCHORED TYPE";
                case "DistinctTypeSchema":
                case "DistinctType":
                    return type == "DISTINCT TYPE";
                case "StructuredTypeSchema":
                case "StructuredType":
                    return  type == "STRUCTURED TYPE" || type == "REFERENCE";
                case "ArrayTypeSchema":
                case "ArrayTypeName":
                    return m_IsV97 && type == "ARRAY TYPE";
                case "RowTypeSchema":
                case "RowTypeName":
                    return m_IsV97 && type == "ROW TYPE";
                case "CursorTypeSchema":
                case "CursorTypeName":
                    return m_IsV97 && type == "CURSOR TYPE";
                case "lobUnitCast":
                    // Every cast property is hidden while CastFrom reads false, including while
                    // the function kind disallows Cast From.
                    return CastFrom && typeCast.EndsWith("LOB");
                case "ScalarPrecisionCast":
                    return CastFrom && subCastTrl != null && subCastTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribPrecision);
                case "ScalarScaleCast":
                    return CastFrom && subCastTrl != null && subCastTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribScale);
                case "ScalarSizeCast":
                    return CastFrom && subCastTrl != null && subCastTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribLength);
                case "ScalarBitDataCast":
                    return CastFrom && (typeCast == "CHARACTER" || typeCast == "VARCHAR");
                case "DistinctTypeSchemaCast":
                case "DistinctTypeCast":
                    return CastFrom && typeCast == "DISTINCT TYPE";
                case "StructuredTypeSchemaCast":
                case "StructuredTypeCast":
                    return CastFrom && (typeCast == "STRUCTURED TYPE" || typeCast == "REFERENCE");
                case "DatatypeCastTrl":
                    return CastFrom;
                case "AsLocator":
                    // The return-type locator is hidden while Cast From is on; otherwise it is
                    // shown for LOB types and for distinct types whose trl carries the locator
                    // attribute. The function-kind check is left to the AsLocator getter.
                    if (CastFrom) { return false;}
                    if (type.EndsWith("LOB")) { return true; }
                    if (type != "DISTINCT TYPE") { return false; }
                    if (subTrl != null && subTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator)) { return true;}
                    return false;
                case "AsLocatorCast":
                    // The cast locator appears only while Cast From is on, under the same LOB and
                    // distinct-type rules.
                    if (!CastFrom) { return false; }
                    if (typeCast.EndsWith("LOB")) {return true;}
                    if (typeCast != "DISTINCT TYPE") {return false; }
                    if (subCastTrl != null && subCastTrl.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator)) { return true; }
                    return false;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Get Return type properties that are not set
        /// </summary>
        public void GetObjectProperties()
        {
            // Run before saving: it copies each real selection's Location into the matching
            // *TrlLocation string, since the trl properties themselves are marked XmlIgnore.
            string dummyLocation = DummyTrl.Location;

            // Reading DatatypeTrl here may first re-sync it to m_Datatype through its getter.
            if(DatatypeTrl != null && DatatypeTrl.Location != dummyLocation)
            {
                DatatypeTrlLocation = DatatypeTrl.Location;
            }
            if (DistinctTypeSchema != null && DistinctTypeSchema.Location != dummyLocation)
            {
                DistinctTypeSchemaTrlLocation = DistinctTypeSchema.Location;
            }
            // Name getters return DummyTrl for kinds that are not active, and the location
            // comparison skips those.
            if (DistinctType != null && DistinctType.Location != dummyLocation)
            {
                DistinctTypeNameTrlLocation = DistinctType.Location;
            }
            if (StructuredTypeSchema != null && StructuredTypeSchema.Location != dummyLocation)
            {
                StructuredTypeSchemaTrlLocation = StructuredTypeSchema.Location;
            }
            if (StructuredType != null && StructuredType.Location != dummyLocation)
            {
                StructuredTypeNameTrlLocation = StructuredType.Location;
            }

            if (ArrayTypeSchema != null && ArrayTypeSchema.Location != dummyLocation)
            {
                ArrayTypeSchemaTrlLocation = ArrayTypeSchema.Location;
            }
            if (ArrayTypeName != null && ArrayTypeName.Location != dummyLocation)
            {
                ArrayTypeNameTrlLocation = ArrayTypeName.Location;
            }
            if (CursorTypeSchema != null && CursorTypeSchema.Location != dummyLocation)
            {
                CursorTypeSchemaTrlLocation = CursorTypeSchema.Location;
            }
            if (CursorTypeName != null && CursorTypeName.Location != dummyLocation)
            {
                CursorTypeNameTrlLocation = CursorTypeName.Location;
            }
            if (RowTypeSchema != null && RowTypeSchema.Location != dummyLocation)
            {
                RowTypeSchemaTrlLocation = RowTypeSchema.Location;
            }
            if (RowTypeName != null && RowTypeName.Location != dummyLocation)
            {
                RowTypeNameTrlLocation = RowTypeName.Location;
            }
            // The anchored sub-properties are saved through their own location properties, using
            // the same dummy check.
            if (AnchoredType != null)
            {
                AnchoredTypeProperties anch = AnchoredType;
                if (anch.TypeSchema != null && anch.TypeSchema.Location != dummyLocation) { anch.TypeSchemaTrlLocation = anch.TypeSchema.Location; }
                if (anch.TypeTrl != null && anch.TypeTrl.Location != dummyLocation) { anch.TypeTrlLocation = anch.TypeTrl.Location; }
                if (anch.TypeColumnTrl != null && anch.TypeColumnTrl.Location != dummyLocation) { anch.TypeColumnTrlLocation = anch.TypeColumnTrl.Location; }
            }

            // Cast selections are saved the same way; inactive cast kinds return DummyTrl and are
            // skipped.
            if (DistinctTypeSchemaCast != null && DistinctTypeSchemaCast.Location != dummyLocation)
            {
                DistinctTypeCastSchemaTrlLocation = DistinctTypeSchemaCast.Location;
            }
            if (DistinctTypeCast != null && DistinctTypeCast.Location != dummyLocation)
            {
                DistinctTypeCastNameTrlLocation = DistinctTypeCast.Location;
            }
            if (StructuredTypeSchemaCast != null && StructuredTypeSchemaCast.Location != dummyLocation)
            {
                StructuredTypeCastSchemaTrlLocation = StructuredTypeSchemaCast.Location;
            }
            if (StructuredTypeCast != null && StructuredTypeCast.Location != dummyLocation)
            {
                StructuredTypeCastNameTrlLocation = StructuredTypeCast.Location;
            }
        }
        #endregion private methods
        #endregion public
        #region constructors

        /// <summary>
        /// Initializes a new instance of the ScalarProperties class.
        /// </summary>
        private ScalarProperties(Quest.Toad.Db.IConnection conn, FunctionProperties functionProperties, string datatype, long length, long precision, long scale, string unit,
            SelectTypeControl.LOBUnits lobUnit, bool forBitData, bool asLocator, bool castFrom, bool isNew, string datatypeCast, long lengthCast, long precisionCast, long scaleCast, string unitCast,
            SelectTypeControl.LOBUnits lobUnitCast, bool forBitDataCast, bool asLocatorCast, ITrl datatypeTrl, ITrl distinctTypeSchemaTrl, ITrl distinctTypeNameTrl, ITrl  structuredTypeNameTrl, ITrl datatypeCastTrl,
            ITrl distinctTypeSchemaCastTrl, ITrl distinctTypeNameCastTrl, ITrl  structuredTypeNameCastTrl)
        {
            // Connection is assigned first because each trl copy below is rebuilt on m_conn and
            // needs the version flag. SetDefaults is not called on this path.
            Connection = conn;
            m_functionProperties = functionProperties;
            m_Datatype = datatype;
            m_Length = length;
            m_Precision = precision;
            m_Scale = scale;
            m_Unit = unit;
            m_LobUnit = lobUnit;
            m_ForBitData = forBitData;
            this.asLocator = asLocator;
            this.castFrom = castFrom;
            m_IsNew = isNew;
            m_DatatypeCast = datatypeCast;
            m_LengthCast = lengthCast;
            m_PrecisionCast = precisionCast;
            m_ScaleCast = scaleCast;
            m_UnitCast = unitCast;
            m_LobUnitCast = lobUnitCast;
            m_ForBitDataCast = forBitDataCast;
            this.asLocatorCast = asLocatorCast;

            // Each trl argument is recreated from its Location on the new connection rather than
            // stored; the return and cast type trls keep the Supports of the argument.
            if(datatypeTrl != null)
            { this.datatypeTrl = new SubroutineParamTypeTrl(((SubroutineParamTypeTrl)datatypeTrl).Supports, datatypeTrl.Location, m_conn); }
            if(distinctTypeSchemaTrl != null)
            { this.distinctTypeSchemaTrl = new SchemaTrl(distinctTypeSchemaTrl.Location, m_conn); }
            // Name trls are kept only when they have the expected class, so a DummyTrl argument
            // leaves the field null.
            if (distinctTypeNameTrl != null && distinctTypeNameTrl is DistinctTypeTrl)
            { this.distinctTypeNameTrl = new DistinctTypeTrl(distinctTypeNameTrl.Location, m_conn); }
            if (structuredTypeNameTrl != null && structuredTypeNameTrl is StructuredTypeTrl)
            { this.structuredTypeNameTrl = new StructuredTypeTrl(structuredTypeNameTrl.Location, m_conn); }

            if(datatypeCastTrl != null)
            { this.datatypeCastTrl = new SubroutineParamTypeTrl(((SubroutineParamTypeTrl)datatypeCastTrl).Supports, datatypeCastTrl.Location, m_conn); }
            if(distinctTypeSchemaCastTrl != null)
            { this.distinctTypeSchemaCastTrl = new SchemaTrl(distinctTypeSchemaCastTrl.Location, m_conn); }
            if (distinctTypeNameCastTrl != null && distinctTypeNameCastTrl is DistinctTypeTrl)
            { this.distinctTypeNameCastTrl = new DistinctTypeTrl(distinctTypeNameCastTrl.Location, m_conn); }
            if (structuredTypeNameCastTrl != null && structuredTypeNameCastTrl is StructuredTypeTrl)

            { this.structuredTypeNameCastTrl = new StructuredTypeTrl(structuredTypeNameCastTrl.Location, m_conn); }
        }
        #endregion constructors
    }
}
