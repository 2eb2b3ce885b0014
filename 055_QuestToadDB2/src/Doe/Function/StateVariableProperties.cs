/*
 * Holds the editable settings of one parameter entry of a function designed in a FunctionForm, and
 * exposes them as attributed properties in Common, Size and Default categories. The chosen type is
 * kept twice, as the name string m_Datatype and as ITrl references. Setting DatatypeTrl, a type
 * schema or a type name keeps the two in step, resets or clamps length, precision and scale, and
 * raises CommonUpdated and property-update notifications. BuildParameterSQL and BuildExtra render
 * the current state as type text. The string ...TrlLocation properties hold the ITrl references as
 * locations that can be rebuilt against the connection, and GetObjectProperties copies the current
 * locations into them. PropertyFilter decides which properties are shown, from the type name,
 * direction, function kind and connection version.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Xml.Serialization;

using Quest.Toad.Db;
using Quest.Toad.DB2.Doe.Function;
using Quest.Toad.DB2.Doe.Procedure;
using Quest.Toad.DB2.Doe.SubroutineZOS;
using Quest.Toad.DB2.Doe.Table;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.GlobalVariable;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.ArrayType;
using Quest.Toad.DB2.Trl.CursorType;
using Quest.Toad.DB2.Trl.RowType;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Function
{
    /// <summary>
    /// Instances sort by m_Ordinal through CompareTo. One constructor binds to a given form. The
    /// parameterless one looks among the open forms for a FunctionForm that is loading a template.
    /// </summary>
    public sealed class StateVariableProperties : GlobalizedObject, IComparable
    {
        // static
        private static string unknownValue = "???";

        /// <summary>
        /// Kinds of default a parameter can have. BuildDefaultValue switches on this value to
        /// produce m_DefaultValue, and PropertyFilter shows only the editor that matches the
        /// selected kind.
        /// </summary>
        public enum ParameterDefaultTypeEnum
        {
            [GlobalizedName("None")]
            None = 0,
            [GlobalizedName("Global Variable")]
            GlobalVariableDefault = 1,
            [GlobalizedName("User Default")]
            UserDefault = 2,
            [GlobalizedName("System Default")]
            SysDefault = 3
        }

        /// <summary>
        /// Selects which concrete ITrl class RebuildObjectTrl constructs from a stored location.
        /// </summary>
        private enum RebuildType
        {
            UDDT,
            StructuredType,
            Array,
            Cursor,
            Row,
            GlobalVariable
        }

        // default values

        private FunctionProperties.FunctionTypeEnum m_functionType;
        private string m_Name;
        /// <summary>
        /// Type name as chosen, compared upper-cased everywhere. Most getters call ToUpperInvariant
        /// on it without a null check, so it must be set before they run; only the ...TrlLocation
        /// getters test it for null.
        /// </summary>
        private string m_Datatype;
        private ParmDirEnum m_Mode;
        /// <summary>
        /// Only meaningful while m_Mode is Input. The stateVarMode setter resets it to None for any
        /// other direction.
        /// </summary>
        private ParameterDefaultTypeEnum m_DefaultType;
        private ColumnSystemDefaultEnum m_SystemDefault;
        private string m_UserDefault;
        private string m_DefaultValue;
        /// <summary>
        /// Length, precision and scale are linked. For DECIMAL, NUMBER and NUMERIC the length
        /// mirrors the precision, and the precision setter derives the length for DECFLOAT and
        /// TIMESTAMP as well.
        /// </summary>
        private long m_Length;
        private long m_Precision;
        private long m_Scale;
        /// <summary>
        /// Position of the entry among the function's parameters. A new entry takes the current
        /// parameter count, and CompareTo orders entries by this value.
        /// </summary>
        private int m_Ordinal;
        private string m_Unit;
        /// <summary>
        /// Unit of a LOB length. BuildParameterSQL maps KBytes, MBytes and GBytes to the K, M and G
        /// suffixes; any other unit adds no suffix.
        /// </summary>
        private SelectTypeControl.LOBUnits m_LobUnit;
        private bool m_ForBitData;
        private bool m_AsLocator;

        /// <summary>
        /// Currently chosen entry from the parameter type list. Most checks cast it with "as
        /// SubroutineParamTypeTrl" and treat any other type, or null, as having no attributes.
        /// </summary>
        private ITrl datatypeTrl;

        /// <summary>
        /// Each type kind has a schema ITrl and a name ITrl. The schema feeds the matching ...List
        /// property that lists candidate names, and setting the schema through its property clears
        /// the paired name.
        /// </summary>
        private ITrl distinctTypeSchemaTrl;
        private ITrl distinctTypeNameTrl;

        private ITrl structuredTypeSchemaTrl;
        private ITrl structuredTypeNameTrl;

        private ITrl arrayTypeSchemaTrl;
        private ITrl arrayTypeNameTrl;

        private ITrl cursorTypeSchemaTrl;
        private ITrl cursorTypeNameTrl;

        private ITrl rowTypeSchemaTrl;
        private ITrl rowTypeNameTrl;

        /// <summary>
        /// Created in SetDefaults only when the connection is m_IsV97, so it stays null otherwise
        /// unless AnchoredTypeXML assigns it. RebuildAnchoredType and BuildExtra dereference it
        /// without a check.
        /// </summary>
        private AnchoredTypeProperties anchoredType;

        private ITrl globalVariableSchemaTrl;
        private ITrl globalVariableNameTrl;

        // instance
        private IConnection m_conn;
        /// <summary>
        /// Assigned in the constructors. The parameterless constructor leaves it null when no
        /// FunctionForm is loading a template, and PropertyFilter reads ShowDirection from it.
        /// </summary>
        private readonly FunctionForm m_functionForm;
        private FunctionProperties m_functionProperties;
        private bool m_IsNew;
        /// <summary>
        /// Recomputed by the Connection setter every time a connection is assigned. It gates the
        /// newer type kinds, defaults and the anchored type.
        /// </summary>
        private bool m_IsV97;

        /// <summary>
        /// Serializable counterparts of the ITrl fields, which are all XmlIgnore. Each setter
        /// stores the string and rebuilds the matching ITrl when it differs from the current one.
        /// </summary>
        private string m_datatypeTrlLocation;
        private string m_distinctTypeSchemaTrlLocation;
        private string m_distinctTypeNameTrlLocation;
        private string m_structuredTypeSchemaTrlLocation;
        private string m_structuredTypeNameTrlLocation;
        private string m_arrayTypeSchemaTrlLocation;
        private string m_arrayTypeNameTrlLocation;
        private string m_cursorTypeSchemaTrlLocation;
        private string m_cursorTypeNameTrlLocation;
        private string m_rowTypeSchemaTrlLocation;
        private string m_rowTypeNameTrlLocation;
        private string m_globalVariableSchemaTrlLocation;
        private string m_globalVariableNameTrlLocation;

        /// <summary>
        /// Key under which CommonUpdated handlers are stored in the inherited Events list.
        /// </summary>
        private static readonly object commonUpdatedEvent = new object();

        /// <summary>
        /// Copies the form's properties and function kind before setting Connection. Both must be
        /// in place before SetDefaults runs, because SetDefaults consults m_functionProperties for
        /// the ordinal and builds the type list from m_functionType and m_IsV97.
        /// </summary>
        public StateVariableProperties(FunctionForm form, bool bNew)
        {
            m_functionForm = form;
            m_functionProperties = m_functionForm.Properties;
            m_functionType = m_functionProperties.FunctionType;

            // The Connection setter also computes m_IsV97, which SetDefaults and GetParamTypes
            // read, so it has to run before SetDefaults.
            Connection = m_functionForm.Connection;
            m_IsNew = bNew;

            SetDefaults();
        }

        /// <summary>
        /// Always treats the entry as new. m_functionProperties stays null here, so m_functionType
        /// keeps its default enum value and ParamTypeList takes its m_functionProperties == null
        /// branch.
        /// </summary>
        public StateVariableProperties()
        {
            m_IsNew = true;

            // initialize only the members needed.
            // try in open forms
            List<DB2BaseDoeForm> forms = DB2BaseDoeForm.CurrentForms;
            // Stops at the first FunctionForm with LoadingTemplate set. If none is found, the
            // connection stays null and SetDefaults does nothing.
            foreach (DB2BaseDoeForm form in forms)
            {
                if (form is FunctionForm && form.LoadingTemplate)
                {
                    m_functionForm = (FunctionForm) form;
                    Connection = m_functionForm.Connection;
                    break;
                }
            }

            SetDefaults();
        }

        /// <summary>
        /// Does nothing without a connection. Otherwise it points the five type-schema ITrls at the
        /// connection's LastSchema; the global variable schema is not set here. A new entry becomes
        /// INTEGER with length 4, and then the type list entry with that name is selected.
        /// </summary>
        private void SetDefaults()
        {
            if (m_conn != null)
            {
                // Schema locations are always built as the connection's schema root plus "/" plus
                // the encoded schema name. RebuildTypeTrls and RebuildSchemaTrl use the same form.
                string schemaLocation = m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(m_conn.LastSchema);

                distinctTypeSchemaTrl = new SchemaTrl(schemaLocation, m_conn);
                structuredTypeSchemaTrl = new SchemaTrl(schemaLocation, m_conn);
                arrayTypeSchemaTrl = new SchemaTrl(schemaLocation, m_conn);
                cursorTypeSchemaTrl = new SchemaTrl(schemaLocation, m_conn);
                rowTypeSchemaTrl = new SchemaTrl(schemaLocation, m_conn);

                if (m_IsNew)
                {
                    m_Name = string.Empty;

                    m_Datatype = "INTEGER";
                    m_Length = 4;
                    m_ForBitData = false;

                    // Places a new entry after the existing ones. For example, with three
                    // parameters already present the new one gets ordinal 3. Without function
                    // properties the ordinal stays 0.
                    if (m_functionProperties != null)
                        m_Ordinal = m_functionProperties.Parameters.Count;
                }

                // Matches by exact Name and assigns through the DatatypeTrl property rather than
                // the field, so the entry's length or precision defaults are applied and
                // notifications are raised. If nothing matches, DatatypeTrl keeps its earlier
                // value.
                TrlCollection types = GetParamTypes();
                foreach (ITrl t in types)
                {
                    if (t.Name == m_Datatype)
                    {
                        DatatypeTrl = t;
                        break;
                    }
                }

                // The anchored type is only created for connections at or above
                // Constants.Versions.V97.
                if (m_IsV97)
                {
                    anchoredType = new AnchoredTypeProperties(m_conn);
                }
            }
        }

        #region Backing Properties

        [Browsable(false)]
        [XmlIgnore]
        public IConnection Connection
        {
            get
            {
                return m_conn;
            }
            // Resets m_IsV97 before testing, so assigning null also clears it.
            set
            {
                m_conn = value;
                m_IsV97 = false;

                if (m_conn != null)
                {
                    m_IsV97 = (m_conn.Version >= Constants.Versions.V97);
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public bool IsNew
        {
            get { return m_IsNew; }
            set { m_IsNew = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public FunctionProperties FunctionProperties
        {
            get { return m_functionProperties; }
            set { m_functionProperties = value; }
        }

        [Browsable(false)]
        public FunctionProperties.FunctionTypeEnum FunctionType
        {
            get { return m_functionType; }
            set { m_functionType = value; }
        }

        #endregion

        #region Handling Type Location Changes

        [Browsable(false)]
        [XmlIgnore]
        public string originalStateVarName { get; set; } = null;

        /// <summary>
        /// Re-assigning the location already held by DatatypeTrl does no lookup. When
        /// RebuildDataTypeTrl returns null, the DatatypeTrl setter ignores it and the previous type
        /// stays selected.
        /// </summary>
        [Browsable(false)]
        public string DatatypeTrlLocation
        {
            get { return m_datatypeTrlLocation; }
            set
            {
                m_datatypeTrlLocation = value;
                if (DatatypeTrl == null || DatatypeTrl.Location != m_datatypeTrlLocation)
                    DatatypeTrl = RebuildDataTypeTrl(m_datatypeTrlLocation);
            }
        }

        /// <summary>
        /// The getter reports the stored location only while the type is DISTINCT TYPE, so
        /// locations for unrelated type kinds are not exposed.
        /// </summary>
        [Browsable(false)]
        public string DistinctTypeSchemaTrlLocation
        {
            get
            {
                if ((m_Datatype == null) || (m_Datatype.ToUpperInvariant() != "DISTINCT TYPE"))
                    return null;

                return m_distinctTypeSchemaTrlLocation;
            }
            set
            {
                // Goes through the DistinctTypeSchema property, which clears the distinct type
                // name when the schema changes. The schema location therefore has to be applied
                // before the name location.
                m_distinctTypeSchemaTrlLocation = value;
                if (DistinctTypeSchema == null || DistinctTypeSchema.Location != m_distinctTypeSchemaTrlLocation)
                    DistinctTypeSchema = RebuildSchemaTrl(m_distinctTypeSchemaTrlLocation);
            }
        }

        [Browsable(false)]
        public string DistinctTypeNameTrlLocation
        {
            get
            {
                if ((m_Datatype == null) || (m_Datatype.ToUpperInvariant() != "DISTINCT TYPE"))
                    return null;

                return m_distinctTypeNameTrlLocation;
            }
            set
            {
                m_distinctTypeNameTrlLocation = value;
                if (DistinctType == null || DistinctType.Location != m_distinctTypeNameTrlLocation)
                    DistinctType = RebuildObjectTrl(m_distinctTypeNameTrlLocation, RebuildType.UDDT);
            }
        }

        /// <summary>
        /// Structured type locations serve both STRUCTURED TYPE and REFERENCE, because both name a
        /// structured type.
        /// </summary>
        [Browsable(false)]
        public string StructuredTypeSchemaTrlLocation
        {
            get
            {
                if (m_Datatype == null)
                    return null;

                string type = m_Datatype.ToUpperInvariant();
                if ((type != "STRUCTURED TYPE") && (type != "REFERENCE"))
                    return null;

                return m_structuredTypeSchemaTrlLocation;
            }
            set
            {
                m_structuredTypeSchemaTrlLocation = value;
                if (StructuredTypeSchema == null || StructuredTypeSchema.Location != m_structuredTypeSchemaTrlLocation)
                    StructuredTypeSchema = RebuildSchemaTrl(m_structuredTypeSchemaTrlLocation);
            }
        }

        [Browsable(false)]
        public string StructuredTypeNameTrlLocation
        {
            get
            {
                if (m_Datatype == null)
                    return null;

                string type = m_Datatype.ToUpperInvariant();
                if ((type != "STRUCTURED TYPE") && (type != "REFERENCE"))
                    return null;

                return m_structuredTypeNameTrlLocation;
            }
            set
            {
                m_structuredTypeNameTrlLocation = value;
                if (StructuredType == null || StructuredType.Location != m_structuredTypeNameTrlLocation)
                    StructuredType = RebuildObjectTrl(m_structuredTypeNameTrlLocation, RebuildType.StructuredType);
            }
        }

        [Browsable(false)]
        public string ArrayTypeSchemaTrlLocation
        {
            get
            {
                if ((m_Datatype == null) || (m_Datatype.ToUpperInvariant() != "ARRAY TYPE"))
                    return null;

                return m_arrayTypeSchemaTrlLocation;
            }
            set
            {
                m_arrayTypeSchemaTrlLocation = value;
                if (ArrayTypeSchema == null || ArrayTypeSchema.Location != m_arrayTypeSchemaTrlLocation)
                    ArrayTypeSchema = RebuildSchemaTrl(m_arrayTypeSchemaTrlLocation);
            }
        }

        [Browsable(false)]
        public string ArrayTypeNameTrlLocation
        {
            get
            {
                if ((m_Datatype == null) || (m_Datatype.ToUpperInvariant() != "ARRAY TYPE"))
                    return null;

                return m_arrayTypeNameTrlLocation;
            }
            set
            {
                m_arrayTypeNameTrlLocation = value;
                if (ArrayTypeName == null || ArrayTypeName.Location != m_arrayTypeNameTrlLocation)
                    ArrayTypeName = RebuildObjectTrl(m_arrayTypeNameTrlLocation, RebuildType.Array);
            }
        }

        [Browsable(false)]
        public string CursorTypeSchemaTrlLocation
        {
            get
            {
                if ((m_Datatype == null) || (m_Datatype.ToUpperInvariant() != "CURSOR TYPE"))
                    return null;

                return m_cursorTypeSchemaTrlLocation;
            }
            set
            {
                m_cursorTypeSchemaTrlLocation = value;
                if (CursorTypeSchema == null || CursorTypeSchema.Location != m_cursorTypeSchemaTrlLocation)
                    CursorTypeSchema = RebuildSchemaTrl(m_cursorTypeSchemaTrlLocation);
            }
        }

        [Browsable(false)]
        public string CursorTypeNameTrlLocation
        {
            get
            {
                if ((m_Datatype == null) || (m_Datatype.ToUpperInvariant() != "CURSOR TYPE"))
                    return null;

                return m_cursorTypeNameTrlLocation;
            }
            set
            {
                m_cursorTypeNameTrlLocation = value;
                if (CursorTypeName == null || CursorTypeName.Location != m_cursorTypeNameTrlLocation)
                    CursorTypeName = RebuildObjectTrl(m_cursorTypeNameTrlLocation, RebuildType.Cursor);
            }
        }

        [Browsable(false)]
        public string RowTypeSchemaTrlLocation
        {
            get
            {
                if ((m_Datatype == null) || (m_Datatype.ToUpperInvariant() != "ROW TYPE"))
                    return null;

                return m_rowTypeSchemaTrlLocation;
            }
            set
            {
                m_rowTypeSchemaTrlLocation = value;
                if (RowTypeSchema == null || RowTypeSchema.Location != m_rowTypeSchemaTrlLocation)
                    RowTypeSchema = RebuildSchemaTrl(m_rowTypeSchemaTrlLocation);
            }
        }

        [Browsable(false)]
        public string RowTypeNameTrlLocation
        {
            get
            {
                if ((m_Datatype == null) || (m_Datatype.ToUpperInvariant() != "ROW TYPE"))
                    return null;

                return m_rowTypeNameTrlLocation;
            }
            set
            {
                m_rowTypeNameTrlLocation = value;
                if (RowTypeName == null || RowTypeName.Location != m_rowTypeNameTrlLocation)
                    RowTypeName = RebuildObjectTrl(m_rowTypeNameTrlLocation, RebuildType.Row);
            }
        }

        /// <summary>
        /// Unlike the type locations, the global variable locations depend on the default kind:
        /// they are reported only while GlobalVariableDefault is selected.
        /// </summary>
        [Browsable(false)]
        public string GlobalVariableSchemaTrlLocation
        {
            get
            {
                if (m_DefaultType != ParameterDefaultTypeEnum.GlobalVariableDefault)
                    return null;

                return m_globalVariableSchemaTrlLocation;
            }
            set
            {
                m_globalVariableSchemaTrlLocation = value;
                if (GlobalVariableSchema == null || GlobalVariableSchema.Location != m_globalVariableSchemaTrlLocation)
                    GlobalVariableSchema = RebuildSchemaTrl(m_globalVariableSchemaTrlLocation);
            }
        }

        [Browsable(false)]
        public string GlobalVariableNameTrlLocation
        {
            get
            {
                if (m_DefaultType != ParameterDefaultTypeEnum.GlobalVariableDefault)
                    return null;

                return m_globalVariableNameTrlLocation;
            }
            set
            {
                m_globalVariableNameTrlLocation = value;
                if (GlobalVariableName == null || GlobalVariableName.Location != m_globalVariableNameTrlLocation)
                    GlobalVariableName = RebuildObjectTrl(m_globalVariableNameTrlLocation, RebuildType.GlobalVariable);
            }
        }
        #endregion

        #region Object Properties

        //
        // Common Section
        //   As seen by the client
        //
        //   properties are displayed in order of declaration within class
        //   [GlobalizedName], [GlobalizedCategory], [PropertyOrder] attributes are required for each property
        //

        [GlobalizedName("Direction")]
        [GlobalizedCategory("\t\tCommon")]
        [PropertyOrder(0)]
        [PropertyChange(true)]
        public ParmDirEnum stateVarMode
        {
            get
            {
                return m_Mode;
            }
            // Defaults apply only to Input parameters. Any other direction clears the default kind
            // and the system default, and rebuilds m_DefaultValue, which becomes empty.
            set
            {
                m_Mode = value;
                if (m_Mode != ParmDirEnum.Input)
                {
                    m_DefaultType = ParameterDefaultTypeEnum.None;
                    m_SystemDefault = ColumnSystemDefaultEnum.None;
                    BuildDefaultValue();
                }
            }
        }

        [GlobalizedName("Name")]
        [GlobalizedCategory("\t\tCommon")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        public string StateVarName
        {
            get { return m_Name; }
            // Raises CommonUpdated on every assignment, even when the name is unchanged.
            set
            {
                m_Name = value;
                OnCommonUpdated(this, null);
            }
        }

        [Browsable(false)]
        [PropertyChange(true)]
        [XmlIgnore]
        public string StateVarType
        {
            get { return m_Datatype; }
            // Acts only when the name actually changes. It then selects the type list entry with
            // the same Name; if none matches, only the string changes and DatatypeTrl keeps its
            // earlier entry.
            set
            {
                if (m_Datatype != value)
                {
                    m_Datatype = value;
                    TrlCollection types = GetParamTypes();
                    foreach (ITrl t in types)
                    {
                        if (t.Name == m_Datatype)
                        {
                            DatatypeTrl = t;
                            break;
                        }
                    }
                    OnCommonUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Builds a new list object on every read. It dereferences m_conn, so a connection is
        /// required. The location is the connection's type root plus a fixed list suffix, with
        /// PLSQL functions getting their own list class.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public ITrl ParamTypeList
        {
            get
            {
                if (m_functionType == FunctionProperties.FunctionTypeEnum.PLSQL)
                {
                    return new SubroutinePLSQLParamTypeListTrl(m_conn.TypeTrl.Location + "PLSQLPARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", m_conn);
                }
                else
                {
                    // Table-like types are never offered. The flags that follow widen the list
                    // according to the function kind and m_IsV97.
                    SubroutineParamTypeListTrl trl = new SubroutineParamTypeListTrl(m_conn.TypeTrl.Location + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", m_conn);
                    trl.IncludeTableLike = false;
                    // Without function properties, distinct and structured types are always
                    // offered, and the version-dependent kinds are added on m_IsV97 connections.
                    if(m_functionProperties == null) 
                    {
                        trl.IncludeDistinctType = true;
                        trl.IncludeStructuredType = true;
                        if (m_IsV97)
                        {
                            trl.IncludeBoolean = true;
                            trl.IncludeCursor = true;
                            trl.IncludeNationalTypes = true;
                            trl.IncludeArrayType = true;
                            trl.IncludeCursorType = true;
                            trl.IncludeRowType = true;
                            trl.IncludeAnchoredType = true;
                        }
                    }
                    else
                    {
                        trl.IncludeNationalTypes = true;
                        trl.IncludeDistinctType = true;
                        trl.IncludeStructuredType = true;
                        if ((m_functionType != FunctionProperties.FunctionTypeEnum.Sourced)
                            && (m_functionType != FunctionProperties.FunctionTypeEnum.Template))
                        {
                            // REF type cannot be used in Sourced function; so please do not add the possibility to select REF type
                            trl.IncludeRefType = true;
                        }
                        // XML is left out for OLEDB functions and on connections that are not
                        // m_IsV97. For example, an SQL_Scalar function on an m_IsV97 connection
                        // keeps XML and REF and gains the newer kinds below.
                        if ((m_functionProperties.FuncLanguage == FunctionProperties.Language.OLEDB) || (!m_IsV97))
                            trl.ExcludeXML = true;

                        // Boolean, cursor, array, cursor type, row type and anchored type are
                        // offered only to SQL_Scalar, SQL_Table and SQL_Row functions on m_IsV97
                        // connections.
                        if (m_IsV97)
                        {
                            if ((m_functionType == FunctionProperties.FunctionTypeEnum.SQL_Scalar) ||
                                (m_functionType == FunctionProperties.FunctionTypeEnum.SQL_Table) ||
                                (m_functionType == FunctionProperties.FunctionTypeEnum.SQL_Row))
                            {
                                trl.IncludeBoolean = true;
                                trl.IncludeCursor = true;
                                trl.IncludeArrayType = true;
                                trl.IncludeCursorType = true;
                                trl.IncludeRowType = true;
                                trl.IncludeAnchoredType = true;
                            }
                        }
                    }
                    return trl;
                }
            }
        }

        [GlobalizedName("Type")]
        [GlobalizedCategory("\t\tCommon")]
        [PropertyOrder(2)]
        [PropertyChange(true)]
        [TrlEditor("ParamTypeList", TrlDisplayType.lsInLine, null, null, true)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Type of parameter.")]
        [XmlIgnore]
        public ITrl DatatypeTrl
        {
            get  
            { 
                return datatypeTrl; 
            }
            // Values that are not SubroutineParamTypeTrl, including null, are ignored, and so is a
            // value at the current location. Only a real change updates the fields and raises
            // notifications.
            set
            {
                SubroutineParamTypeTrl trl = value as SubroutineParamTypeTrl;
                if (trl != null)
                {
                    if (datatypeTrl == null || datatypeTrl.Location != trl.Location)
                    {
                        // if the attributes of the new type are different 
                        // from the previous type always reset length info
                        if (datatypeTrl != null && ((SubroutineParamTypeTrl)datatypeTrl).DTLengthType != trl.DTLengthType)
                        {
                            m_Length = 0;
                            m_Precision = 0;
                            m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
                        }

                        datatypeTrl = value;
                        m_Datatype = value.Name;

                        // m_Datatype was updated just above, so the stateVarPrecision setter
                        // clamps and derives the length using the new type name.
                        if (trl.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                        {
                            stateVarPrecision = trl.DTPrecision;
                        }
                        else if (trl.DTLengthType == SubroutineParamTypeTrl.LengthType.LengthBased)
                        {
                            m_Length = trl.DTLength;
                        }
                        else if (trl.DTLengthType != SubroutineParamTypeTrl.LengthType.NA)
                        {
                            // For other length kinds, precision is filled first if it is supported
                            // and still 0; otherwise length is filled if it is supported and still
                            // 0. Values the user already entered are kept.
                            if (trl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision) && m_Precision == 0)
                            {
                                stateVarPrecision = trl.DTPrecision;
                            }
                            else if (trl.SupportsAttribute(SubroutineParamTypeTrl.attribLength) && m_Length == 0)
                            {
                                m_Length = trl.DTLength;
                                m_LobUnit = SelectTypeControl.LOBUnits.Bytes;

                                // For types with a unit attribute, XlateLength re-expresses the
                                // raw length as a length plus a LOB unit and writes both fields.
                                if (trl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit))
                                {
                                    FunctionForm.XlateLength((int)m_Length, out m_Length, out m_LobUnit);
                                }
                            }
                        }

                        // Both notifications fire only on an actual type change.
                        OnPropertiesUpdated(this, null);
                        OnCommonUpdated(this, null);
                    }
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl SchemaList
        {
            // One schema list shared by every schema editor. It needs a connection.
            get { return m_conn.SchemaTrl; }
        }

        [GlobalizedCategory("\t\tCommon")]
        [GlobalizedName("Type schema")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        [TrlEditor("SchemaList", TrlDisplayType.lsInLine)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Schema of the parameter type.")]
        [XmlIgnore]
        public ITrl DistinctTypeSchema
        {
            get { return distinctTypeSchemaTrl; }
            set
            {
                // Acts when either side is null or the location differs. The chosen name is
                // cleared because it belonged to the previous schema.
                if (distinctTypeSchemaTrl == null || value == null || distinctTypeSchemaTrl.Location != value.Location)
                {
                    distinctTypeSchemaTrl = value;
                    distinctTypeNameTrl = null;

                    BuildParameterSQL();
                    OnPropertiesUpdated(this, null);
                    OnCommonUpdated(this, null);
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl DistinctTypeList
        {
            // Turns the schema location into a list location: the schema's object part becomes the
            // schema, the type becomes SUBROUTINEPARAMDT, and the object is cleared. Returns null
            // until a schema is chosen.
            get
            {
                if (distinctTypeSchemaTrl == null)                
                    return null;

                TrlParser parser = new TrlParser(distinctTypeSchemaTrl);
                parser.Type = "SUBROUTINEPARAMDT";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                return new SubroutineParamTypeDTListTrl(parser.Trl, m_conn);
            }
        }

        [GlobalizedCategory("\t\tCommon")]
        [GlobalizedName("Distinct type name")]
        [PropertyOrder(4)]
        [TrlEditor("DistinctTypeList", TrlDisplayType.lsInLine, "DISTINCTTYPE", null, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Name of the parameter Distinct Type.")]
        [XmlIgnore]
        public ITrl DistinctType
        {
            // Returns DummyTrl for any other type, and null when no real name is chosen.
            // BuildParameterSQL and BuildExtra treat null as unchosen and print the placeholder.
            get 
            {
                if (m_Datatype.ToUpperInvariant() != "DISTINCT TYPE")
                    return DummyTrl;

                if (distinctTypeNameTrl != null && !distinctTypeNameTrl.Equals(DummyTrl))
                    return distinctTypeNameTrl;

                return null;
            }
            // After dropping the locator option, this reads the distinct type's PROPERTIES table
            // and checks its source type in the first row.
            set
            {
                distinctTypeNameTrl = value;
                // The locator option is only kept while the chosen distinct type is LOB-based.
                SubroutineParamTypeTrl.DropLocator(datatypeTrl);
                if (distinctTypeNameTrl != null)
                {
                    int whichColumn = 0;
                    int whichColumnPos = 0;
                    DistinctTypePropertyTrl trl = new DistinctTypePropertyTrl(distinctTypeNameTrl.Location + "/PROPERTIES", m_conn);
                    object trlTable = trl.FastTable;
                    FastData.FastTable fastTable = trlTable as FastData.FastTable;

                    // With no table, no rows or a missing SOURCESCHEMA or SOURCENAME column, the
                    // locator option stays dropped.
                    if (fastTable != null && fastTable.Rows.Count >= 1)
                    {
                        whichColumn = fastTable.Columns.IndexOf("SOURCESCHEMA");
                        if (whichColumn >= 0)
                        {
                            whichColumnPos = fastTable.Columns.IndexOf("SOURCENAME");

                            if (whichColumnPos >= 0)
                            {
                                string schema = fastTable.Rows[0][whichColumn].ToString().TrimEnd(null);
                                string type = fastTable.Rows[0][whichColumnPos].ToString().TrimEnd(null);

                                // A source such as SYSIBM.BLOB, after trailing whitespace is
                                // trimmed, counts as LOB-based. The type entry's Supports is then
                                // replaced by a new dictionary holding only the as-locator
                                // attribute, so precision, length and scale are no longer reported
                                // as supported for it.
                                if (schema == "SYSIBM" && type.EndsWith("LOB"))
                                {
                                    SubroutineParamTypeTrl sourceTrl = datatypeTrl as SubroutineParamTypeTrl;
                                    if (sourceTrl != null)
                                    {
                                        sourceTrl.Supports = new StringDictionary();
                                        sourceTrl.Supports.Add(SubroutineParamTypeTrl.attribAslocator, null);
                                    }
                                }
                            }
                        }
                    }
                }
                
                BuildParameterSQL();
                OnPropertiesUpdated(this, null);
                OnCommonUpdated(this, null);
            }
        }

        [GlobalizedCategory("\t\tCommon")]
        [GlobalizedName("Structured type schema")]
        [PropertyChange(true)]
        [PropertyOrder(5)]
        [TrlEditor("SchemaList", TrlDisplayType.lsInLine)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl StructuredTypeSchema
        {
            get { return structuredTypeSchemaTrl; }
            set
            {
                if (structuredTypeSchemaTrl == null || value == null || structuredTypeSchemaTrl.Location != value.Location)
                {
                    structuredTypeSchemaTrl = value;
                    structuredTypeNameTrl = null;

                    BuildParameterSQL();
                    OnPropertiesUpdated(this, null);
                    OnCommonUpdated(this, null);
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl StructuredTypeList
        {
            get
            {
                if (structuredTypeSchemaTrl == null)                
                    return null;

                TrlParser parser = new TrlParser(structuredTypeSchemaTrl);
                parser.Type = "STRUCTUREDTYPE";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                return new StructuredTypeListTrl(parser.Trl, m_conn);
            }
        }

        [GlobalizedCategory("\t\tCommon")]
        [GlobalizedName("Structured type name")]
        [PropertyOrder(6)]
        [TrlEditor("StructuredTypeList", TrlDisplayType.lsInLine, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedDescription("Name of the parameter Structured Type.")]
        [XmlIgnore]
        public ITrl StructuredType
        {
            // REFERENCE shares the structured type name, so both type names return the real
            // selection.
            get 
            {
                string type = m_Datatype.ToUpperInvariant();
                if ((type != "STRUCTURED TYPE") && (type != "REFERENCE"))
                    return DummyTrl;

                if (structuredTypeNameTrl != null && !structuredTypeNameTrl.Equals(DummyTrl))
                    return structuredTypeNameTrl;

                return null;
            }
            set
            {
                structuredTypeNameTrl = value;
                BuildParameterSQL();
                OnPropertiesUpdated(this, null);
                OnCommonUpdated(this, null);
            }
        }

        [GlobalizedCategory("\t\tCommon")]
        [GlobalizedName("Array type schema")]
        [PropertyChange(true)]
        [PropertyOrder(7)]
        [TrlEditor("SchemaList", TrlDisplayType.lsInLine)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl ArrayTypeSchema
        {
            get { return arrayTypeSchemaTrl; }
            set
            {
                if (arrayTypeSchemaTrl == null || value == null || arrayTypeSchemaTrl.Location != value.Location)
                {
                    arrayTypeSchemaTrl = value;
                    arrayTypeNameTrl = null;

                    BuildParameterSQL();
                    OnPropertiesUpdated(this, null);
                    OnCommonUpdated(this, null);
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl ArrayTypeList
        {
            get
            {
                if (arrayTypeSchemaTrl == null)                
                    return null;

                TrlParser parser = new TrlParser(arrayTypeSchemaTrl);
                parser.Type = "ARRAYTYPE";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                // Passes only the schema name taken from the location, unlike the distinct and
                // structured type lists, which receive the rewritten location.
                return new ArrayTypeListTrl(m_conn, parser.Schema);
            }
        }

        [GlobalizedCategory("\t\tCommon")]
        [GlobalizedName("Array type name")]
        [PropertyOrder(8)]
        [TrlEditor("ArrayTypeList", TrlDisplayType.lsInLine, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl ArrayTypeName
        {
            get 
            {
                if (m_Datatype.ToUpperInvariant() != "ARRAY TYPE")
                    return DummyTrl;

                if (arrayTypeNameTrl != null && !arrayTypeNameTrl.Equals(DummyTrl))
                    return arrayTypeNameTrl;

                return null;
            }
            set
            {
                arrayTypeNameTrl = value;
                BuildParameterSQL();
                OnPropertiesUpdated(this, null);
                OnCommonUpdated(this, null);
            }
        }

        [GlobalizedCategory("\t\tCommon")]
        [GlobalizedName("Cursor type schema")]
        [PropertyChange(true)]
        [PropertyOrder(9)]
        [TrlEditor("SchemaList", TrlDisplayType.lsInLine)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl CursorTypeSchema
        {
            get { return cursorTypeSchemaTrl; }
            set
            {
                if (cursorTypeSchemaTrl == null || value == null || cursorTypeSchemaTrl.Location != value.Location)
                {
                    cursorTypeSchemaTrl = value;
                    cursorTypeNameTrl = null;

                    BuildParameterSQL();
                    OnPropertiesUpdated(this, null);
                    OnCommonUpdated(this, null);
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl CursorTypeList
        {
            get
            {
                if (cursorTypeSchemaTrl == null)                
                    return null;

                TrlParser parser = new TrlParser(cursorTypeSchemaTrl);
                parser.Type = "CURSORTYPE";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                return new CursorTypeListTrl(m_conn, parser.Schema);
            }
        }

        [GlobalizedCategory("\t\tCommon")]
        [GlobalizedName("Cursor type name")]
        [PropertyOrder(10)]
        [TrlEditor("CursorTypeList", TrlDisplayType.lsInLine, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl CursorTypeName
        {
            get 
            {
                if (m_Datatype.ToUpperInvariant() != "CURSOR TYPE")
                    return DummyTrl;

                if (cursorTypeNameTrl != null && !cursorTypeNameTrl.Equals(DummyTrl))
                    return cursorTypeNameTrl;

                return null;
            }
            set
            {
                cursorTypeNameTrl = value;
                BuildParameterSQL();
                OnPropertiesUpdated(this, null);
                OnCommonUpdated(this, null);
            }
        }

        [GlobalizedCategory("\t\tCommon")]
        [GlobalizedName("Row type schema")]
        [PropertyChange(true)]
        [PropertyOrder(11)]
        [TrlEditor("SchemaList", TrlDisplayType.lsInLine)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl RowTypeSchema
        {
            get { return rowTypeSchemaTrl; }
            set
            {
                if (rowTypeSchemaTrl == null || value == null || rowTypeSchemaTrl.Location != value.Location)
                {
                    rowTypeSchemaTrl = value;
                    rowTypeNameTrl = null;

                    BuildParameterSQL();
                    OnPropertiesUpdated(this, null);
                    OnCommonUpdated(this, null);
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl RowTypeList
        {
            get
            {
                if (rowTypeSchemaTrl == null)                
                    return null;

                TrlParser parser = new TrlParser(rowTypeSchemaTrl);
                parser.Type = "ROWTYPE";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                return new RowTypeListTrl(m_conn, parser.Schema);
            }
        }

        [GlobalizedCategory("\t\tCommon")]
        [GlobalizedName("Row type name")]
        [PropertyOrder(12)]
        [TrlEditor("RowTypeList", TrlDisplayType.lsInLine, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl RowTypeName
        {
            get 
            {
                if (m_Datatype.ToUpperInvariant() != "ROW TYPE")
                    return DummyTrl;

                if (rowTypeNameTrl != null && !rowTypeNameTrl.Equals(DummyTrl))
                    return rowTypeNameTrl;

                return null;
            }
            set
            {
                rowTypeNameTrl = value;
                BuildParameterSQL();
                OnPropertiesUpdated(this, null);
                OnCommonUpdated(this, null);
            }
        }

        [GlobalizedCategory("\t\tCommon")]
        [GlobalizedName("Anchored type")]
        [PropertyOrder(13)]
        [XmlIgnore]
        public AnchoredTypeProperties AnchoredType
        {
            get { return anchoredType; }
        }

        /// <summary>
        /// Serialized form of the anchored type. It is reported only while the type is ANCHORED
        /// TYPE, while AnchoredType returns the field for any type.
        /// </summary>
        [Browsable(false)]
        public AnchoredTypeProperties AnchoredTypeXML
        {
            get
            { 
                if (m_Datatype.ToUpperInvariant() != "ANCHORED TYPE")
                    return null;

                return anchoredType; 
            }
            set { anchoredType = value; }
        }

        [GlobalizedName("For bit data")]
        [GlobalizedCategory("\t\tCommon")]
        [PropertyOrder(14)]
        public bool stateVarBitData
        {
            // True only for CHARACTER, VARCHAR or CHAR with the flag set. The setter ignores other
            // types and leaves the stored flag as it was, so switching back to a character type
            // restores the earlier choice.
            get
            {
                return ((m_Datatype.ToUpperInvariant() == "CHARACTER") || (m_Datatype.ToUpperInvariant() == "VARCHAR") || (m_Datatype.ToUpperInvariant() == "CHAR")) && m_ForBitData;
            }
            set
            {
                if ((m_Datatype.ToUpperInvariant() == "CHARACTER") || (m_Datatype.ToUpperInvariant() == "VARCHAR") || (m_Datatype.ToUpperInvariant() == "CHAR"))
                {
                    m_ForBitData = value;
                    OnCommonUpdated(this, null);
                }
            }

        }

        [GlobalizedName("As locator")]
        [GlobalizedCategory("\t\tCommon")]
        [PropertyOrder(15)]
        public bool asLocator
        {
            // AsLocatorAllowed is checked first. LOB names then use the stored flag. DISTINCT TYPE
            // additionally needs the as-locator attribute, which the DistinctType setter adds only
            // for LOB-based distinct types.
            get
            {
                if (!AsLocatorAllowed())
                    return false;

                if (m_Datatype.ToUpperInvariant().EndsWith("LOB"))
                {
                    return m_AsLocator;
                }
                else if (m_Datatype.ToUpperInvariant() == "DISTINCT TYPE")
                {
                    SubroutineParamTypeTrl trl = datatypeTrl as SubroutineParamTypeTrl;
                    return (trl != null
                        && trl.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator)
                        && m_AsLocator);
                }
                else
                    return false;
            }
            // The setter does not consult AsLocatorAllowed. A stored true can therefore be
            // reported as false while the function settings disallow locators.
            set
            {
                if (m_Datatype.ToUpperInvariant().EndsWith("LOB"))
                {
                    m_AsLocator = value;
                    OnCommonUpdated(this, null);
                }
                else if (m_Datatype.ToUpperInvariant() == "DISTINCT TYPE")
                {
                    SubroutineParamTypeTrl trl = datatypeTrl as SubroutineParamTypeTrl;
                    if (trl != null)
                    {
                        if (trl.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator))
                        {
                            m_AsLocator = value;
                            OnCommonUpdated(this, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores type references from stored values. It writes the datatypeTrl field directly,
        /// so no size reset or CommonUpdated occurs, and it raises only PropertiesUpdated at the
        /// end. DataTypeValue must not be null.
        /// </summary>
        public void RebuildTypeTrls(TrlParser parser, string DataTypeValue, string SchemaValue, string TypeValue)
        {
            // The foreach casts every list entry to SubroutineParamTypeTrl and keeps the first
            // entry whose Name equals DataTypeValue exactly.
            foreach (SubroutineParamTypeTrl t in GetParamTypes())
            {
                if (t.Name == DataTypeValue)
                {
                    datatypeTrl = t;
                    break;
                }
            }

            // Example: "Distinct Type", schema "S1  " and an empty type name give a schema ITrl
            // for S1, trimmed of trailing spaces, and a null distinct type name.
            string DataType = DataTypeValue.ToUpperInvariant();
            switch (DataType)
            {
                case "DISTINCT TYPE":
                    // An empty schema value falls back to the current schema's Name, so that
                    // schema property must be non-null in this case. The same fallback is used for
                    // every kind below.
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = DistinctTypeSchema.Name;

                    distinctTypeSchemaTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd(null)), m_conn);
                    if (string.IsNullOrEmpty(TypeValue))
                        distinctTypeNameTrl = null;
                    else
                        distinctTypeNameTrl = new DistinctTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("DISTINCTTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd(null)) + "/" + TrlParser.Encode(TypeValue.TrimEnd(null)), m_conn);

                    break;

                case "STRUCTURED TYPE":
                case "REFERENCE":
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = StructuredTypeSchema.Name;

                    structuredTypeSchemaTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd(null)), m_conn);
                    if (string.IsNullOrEmpty(TypeValue))
                        structuredTypeNameTrl = null;
                    else
                        structuredTypeNameTrl = new StructuredTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("STRUCTUREDTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd(null)) + "/" + TrlParser.Encode(TypeValue.TrimEnd(null)), m_conn);

                    break;

                case "ARRAY TYPE":
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = ArrayTypeSchema.Name;

                    arrayTypeSchemaTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd(null)), m_conn);
                    if (string.IsNullOrEmpty(TypeValue))
                        arrayTypeNameTrl = null;
                    else
                        arrayTypeNameTrl = new ArrayTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("ARRAYTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd(null)) + "/" + TrlParser.Encode(TypeValue.TrimEnd(null)), m_conn);

                    break;

                case "CURSOR TYPE":
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = CursorTypeSchema.Name;

                    cursorTypeSchemaTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd(null)), m_conn);
                    if (string.IsNullOrEmpty(TypeValue))
                        cursorTypeNameTrl = null;
                    else
                        cursorTypeNameTrl = new CursorTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("CURSORTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd(null)) + "/" + TrlParser.Encode(TypeValue.TrimEnd(null)), m_conn);

                    break;

                case "ROW TYPE":
                    if (string.IsNullOrEmpty(SchemaValue))
                        SchemaValue = RowTypeSchema.Name;

                    rowTypeSchemaTrl = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd(null)), m_conn);
                    if (string.IsNullOrEmpty(TypeValue))
                        rowTypeNameTrl = null;
                    else
                        rowTypeNameTrl = new RowTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("ROWTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd(null)) + "/" + TrlParser.Encode(TypeValue.TrimEnd(null)), m_conn);

                    break;
            }

            OnPropertiesUpdated(this, new EventArgs());
        }

        /// <summary>
        /// Requires anchoredType to exist, which happens only on m_IsV97 connections. TypeListTrl
        /// is read again after each change of AnchorTo or TypeSchema rather than reused, and each
        /// lookup goes through FindAnchoredTrl.
        /// </summary>
        public void RebuildAnchoredType(string typeSchema, string typeContext, string typeName, bool isRow)
        {
            // Cleared first, so a failed lookup leaves no stale type.
            anchoredType.TypeTrl = null;
            anchoredType.TypeSchema = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(typeSchema), m_conn);

            ITrlList tempTrlList;

            if (!isRow)
            {
                // With a context, the anchor is a table or view column: the context names the
                // object, and the type name names the column inside it.
                if (!string.IsNullOrEmpty(typeContext))
                {
                    anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
                    tempTrlList = anchoredType.TypeListTrl as ITrlList;

                    anchoredType.TypeTrl = FindAnchoredTrl(tempTrlList, typeContext);
                    if (anchoredType.TypeTrl != null)
                    {
                        tempTrlList = anchoredType.TypeTrl as ITrlList;
                        if (tempTrlList != null)
                            anchoredType.TypeColumnTrl = FindAnchoredTrl(tempTrlList, typeName);
                    }
                }
                else
                {
                    // Without a context, the name is first tried as a global variable in the given
                    // schema.
                    anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.GlobalVariableValue;
                    tempTrlList = anchoredType.TypeListTrl as ITrlList;
                    anchoredType.TypeTrl = FindAnchoredTrl(tempTrlList, typeName);
                    // Fallback: switch to the function's schema in table or view column mode, look
                    // up an object named after the typeSchema argument, then the column typeName.
                    // This path needs m_functionProperties.
                    if (anchoredType.TypeTrl == null)
                    {
                        anchoredType.TypeSchema = new SchemaTrl(m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(m_functionProperties.Schema), m_conn);
                        anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
                        tempTrlList = anchoredType.TypeListTrl as ITrlList;

                        anchoredType.TypeTrl = FindAnchoredTrl(tempTrlList, typeSchema);
                        if (anchoredType.TypeTrl != null)
                        {
                            tempTrlList = anchoredType.TypeTrl as ITrlList;
                            if (tempTrlList != null)
                                anchoredType.TypeColumnTrl = FindAnchoredTrl(tempTrlList, typeName);
                        }
                    }
                }
            }
            else
            {
                // Row anchors try a table or view named typeName first, then GVCursorRowType. Only
                // here is a null list guarded before the first lookup.
                anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
                tempTrlList = anchoredType.TypeListTrl as ITrlList;

                if (tempTrlList != null)
                    anchoredType.TypeTrl = FindAnchoredTrl(tempTrlList, typeName);

                if ((anchoredType.TypeTrl == null))
                {
                    anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.GVCursorRowType;
                    tempTrlList = anchoredType.TypeListTrl as ITrlList;
                    anchoredType.TypeTrl = FindAnchoredTrl(tempTrlList, typeName);
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first entry whose parsed DatabaseObject equals typeName,
        /// using an exact, case-sensitive match. Returns null when nothing matches. listTrl must
        /// not be null.
        /// </summary>
        private ITrl FindAnchoredTrl(ITrlList listTrl, string typeName)
        {
            ITrl tempTrl = null;
            foreach (ITrl t in listTrl.GetTrls())
            {
                if (t.Parser.DatabaseObject == typeName)
                {
                    tempTrl = t;
                    break;
                }
            }
            return tempTrl;
        }

        [Browsable(false)]
        [XmlIgnore]
        public BaseTrl DummyTrl
        {
            // Marker for "not applicable". A new BaseTrl at the connection's type path is built on
            // every read, so comparisons with it use Equals or Location, never reference identity.
            get
            {
                return new BaseTrl(m_conn.TypeTrlPath);
            }
        }

        #endregion

        #region Other Properties

        // subroutine information

        [Browsable(false)]
        public int StateVarOrdinal
        {
            get { return m_Ordinal; }
            set { m_Ordinal = value; }
        }

        [GlobalizedName("Length")]
        [GlobalizedCategory("\t\tSize")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public long stateVarSize 
        {
            // Reports 0 when no type entry is selected or the entry has no length attribute, so
            // BuildParameterSQL prints "(0)" for such types.
            get
            {
                SubroutineParamTypeTrl trl = datatypeTrl as SubroutineParamTypeTrl;
                if (trl == null || !trl.SupportsAttribute(SubroutineParamTypeTrl.attribLength))
                    return 0;
                return m_Length;
            }
            // For DECIMAL, NUMBER and NUMERIC the length is copied into precision without the
            // 1..31 clamp that the precision setter applies.
            set
            {
                m_Length = value;
                if ((m_Datatype.ToUpperInvariant() == "DECIMAL") || (m_Datatype.ToUpperInvariant() == "NUMBER") ||
                    (m_Datatype.ToUpperInvariant() == "NUMERIC"))
                {
                    m_Precision = m_Length;
                }
                OnCommonUpdated(this, null);
            }
        }

        [GlobalizedName("Precision")]
        [GlobalizedCategory("\t\tSize")]
        [PropertyOrder(2)]
        public long stateVarPrecision
        {
            get { return m_Precision; }
            // Ignored when the selected type entry lacks the precision attribute. It is accepted
            // when there is no entry at all. Length is always derived from the clamped precision.
            set 
            {
                {
                    SubroutineParamTypeTrl trl = datatypeTrl as SubroutineParamTypeTrl;
                    if (trl == null || trl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision))
                    {
                        m_Precision = value;
                        switch (m_Datatype.ToUpperInvariant())
                        {
                            case "DECFLOAT":
                                // DECFLOAT has two sizes: precision up to 16 becomes 16 digits in
                                // 8 bytes, anything larger becomes 34 digits in 16 bytes. For
                                // example, 20 becomes 34 with length 16.
                                if (m_Precision <= 16)
                                {
                                    m_Length = 8;
                                    m_Precision = 16;
                                }
                                else
                                {
                                    m_Length = 16;
                                    m_Precision = 34;
                                }
                                break;

                            case "TIMESTAMP":
                                if (m_Precision < 0)
                                    m_Precision = 0;
                                else if (m_Precision > 12)
                                    m_Precision = 12;
                                // Fractional digits are clamped to 0..12, and length is 7 plus
                                // half the digits rounded up. For example, precision 6 gives 7 +
                                // 7/2 = 10, and precision 12 gives 13.
                                m_Length = 7 + (m_Precision + 1) / 2;
                                break;

                            case "DECIMAL":
                            case "NUMBER":
                            case "NUMERIC":
                                // Clamps precision to 1..31 and uses it as the length. For
                                // example, 40 becomes precision 31 with length 31.
                                while (m_Precision < 1)
                                {
                                    m_Precision = 1;
                                }
                                while (m_Precision > 31)
                                {
                                    m_Precision = 31;
                                }
                                m_Length = m_Precision;
                                break;

                            default:
                                m_Length = m_Precision;
                                break;
                        }
                        OnCommonUpdated(this, null);
                    }
                }
            }
        }

        [GlobalizedName("Scale")]
        [GlobalizedCategory("\t\tSize")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        public long stateVarScale
        {
            get { return m_Scale; }
            set 
            { 
                // Scale is capped at precision only for the decimal types. For example, precision
                // 5 with scale 7 stores 5.
                m_Scale = value;
                if ((m_Datatype.ToUpperInvariant() == "DECIMAL") || (m_Datatype.ToUpperInvariant() == "NUMBER") ||
                    (m_Datatype.ToUpperInvariant() == "NUMERIC"))
                {
                    if (m_Scale > m_Precision)
                        m_Scale = m_Precision;
                }
                OnCommonUpdated(this, null);
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public string paramUnit
        {
            // LOB types report the current lobUnit name; every other type reports an empty string.
            get
            {
                if (m_Datatype.ToUpperInvariant().EndsWith("LOB"))
                {
                    return lobUnit.ToString();
                }
                return string.Empty;
            }
            set
            {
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

        [GlobalizedName("Unit")]
        [GlobalizedCategory("\t\tSize")]
        [PropertyOrder(4)]
        public SelectTypeControl.LOBUnits lobUnit
        {
            get { return m_LobUnit; }
            set 
            { 
                m_LobUnit = value;
                OnCommonUpdated(this, null);
            }
        }

        // default section

        [GlobalizedName("Default value type")]
        [GlobalizedCategory("\tDefault")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        public ParameterDefaultTypeEnum paramDefaultType
        {
            // Choosing System Default while no system default is set picks Null, so the default
            // text is never left empty in that case.
            get { return m_DefaultType; }
            set { 
                m_DefaultType = value;
                if (m_DefaultType == ParameterDefaultTypeEnum.SysDefault && m_SystemDefault == ColumnSystemDefaultEnum.None)
                {
                    m_SystemDefault = ColumnSystemDefaultEnum.Null;
                }
                BuildDefaultValue();
            }
        }

        /// <summary>
        /// Named by the EnumFilter attribute on paramSystemDefault. It hides None from the choices
        /// while System Default is selected and allows every value otherwise.
        /// </summary>
        public bool FilterSystemDefault(ColumnSystemDefaultEnum systemDefault)
        {
            if (systemDefault == ColumnSystemDefaultEnum.None && m_DefaultType == ParameterDefaultTypeEnum.SysDefault)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("FilterSystemDefault")]
        [GlobalizedName("System default")]
        [GlobalizedCategory("\tDefault")]
        [PropertyOrder(2)]
        [PropertyChange(true)]
        public ColumnSystemDefaultEnum paramSystemDefault
        {
            get { return m_SystemDefault; }
            set { m_SystemDefault = value; BuildDefaultValue(); }
        }

        [Required(null)]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("User default")]
        [GlobalizedCategory("\tDefault")]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        public string paramUserDefault
        {
            // An empty value reads as null while User Default is selected, and as an empty string
            // otherwise.
            get
            {
                if (string.IsNullOrEmpty(m_UserDefault))
                {
                    if (m_DefaultType == ParameterDefaultTypeEnum.UserDefault)
                        return null;
                    return string.Empty;
                }
                return m_UserDefault;
            }
            set
            {
                m_UserDefault = value;

                BuildDefaultValue();
            }
        }

        [GlobalizedName("Global variable schema")]
        [GlobalizedCategory("\tDefault")]
        [PropertyOrder(4)]
        [PropertyChange(true)]
        [TrlEditor("SchemaList", TrlDisplayType.lsInLine)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl GlobalVariableSchema
        {
            get { return globalVariableSchemaTrl; }
            set
            {
                // Compared with Equals rather than by Location. A change clears the chosen
                // variable and rebuilds the default text.
                if (globalVariableSchemaTrl == null || value == null || !globalVariableSchemaTrl.Equals(value))
                {
                    globalVariableSchemaTrl = value;
                    globalVariableNameTrl = null;

                    BuildDefaultValue();
                }
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl GVTypeList
        {
            get
            {
                if (globalVariableSchemaTrl == null)                
                    return null;

                TrlParser parser = new TrlParser(globalVariableSchemaTrl);
                parser.Type = "GLOBALVARIABLE";
                parser.Schema = parser.DatabaseObject;
                parser.DatabaseObject = null;

                return new GlobalVariableListTrl(parser.Trl, m_conn);
            }
        }

        [GlobalizedName("Global variable name")]
        [GlobalizedCategory("\tDefault")]
        [PropertyOrder(5)]
        [TrlEditor("GVTypeList", TrlDisplayType.lsInLine, false)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl GlobalVariableName
        {
            // Same pattern as the type names, keyed on the default kind: DummyTrl unless a global
            // variable default is selected, null when nothing real is chosen.
            get 
            {
                if (m_DefaultType != ParameterDefaultTypeEnum.GlobalVariableDefault)
                    return DummyTrl;

                if (globalVariableNameTrl != null && !globalVariableNameTrl.Equals(DummyTrl))
                    return globalVariableNameTrl;

                return null;
            }
            set
            {
                globalVariableNameTrl = value;
                BuildDefaultValue();
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public string paramDefaultValue
        {
            // Assigning sets the user default. The text shows up here only when User Default is
            // the selected kind: with None selected, setting "5" stores "5" but this stays empty.
            get { return m_DefaultValue; }
            set { paramUserDefault = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public string paramColumnSQL
        {
            get 
            {
                return BuildParameterSQL();
            }
        }

        #endregion

        #region Events

        [Browsable(false)]
        public event EventHandler CommonUpdated
        {
            add
            { 
                Events.AddHandler(commonUpdatedEvent, value); 
            }
            remove
            { 
                Events.RemoveHandler(commonUpdatedEvent, value); 
            }
        }

        #endregion

        #region Private and Protected Methods 

        /// <summary>
        /// Returns null without a connection or a location. Otherwise it returns the first entry of
        /// a fresh type list whose parsed DatabaseObject matches the stored location's.
        /// </summary>
        private ITrl RebuildDataTypeTrl(string templateLocation)
        {
            if (m_conn == null || string.IsNullOrEmpty(templateLocation))        
                return null;

            TrlParser parser = new TrlParser(templateLocation);
            foreach (SubroutineParamTypeTrl trl in GetParamTypes())
            {
                if (parser.DatabaseObject == trl.Parser.DatabaseObject)
                {
                    return trl;
                }
            }

            return null;
        }

        /// <summary>
        /// Rebases the stored schema name onto the current connection's schema root. Returns null
        /// when the location has no object part.
        /// </summary>
        private ITrl RebuildSchemaTrl(string templateLocation)
        {
            if (string.IsNullOrEmpty(templateLocation) || m_conn == null)        
                return null;

            TrlParser parser = new TrlParser(templateLocation);
            if (parser.DatabaseObject == null)
                return null;

            string trlPath = m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(parser.DatabaseObject);   
            return new SchemaTrl(trlPath, m_conn);
        }

        /// <summary>
        /// Rebuilds a name ITrl from the stored location's type, schema and object, placed under
        /// the current connection's type path. Returns null without a connection, without a
        /// location, or when the location has no object part.
        /// </summary>
        private ITrl RebuildObjectTrl(string templateLocation, RebuildType trlType)
        {
            if (string.IsNullOrEmpty(templateLocation) || m_conn == null)        
                return null;

            TrlParser parser = new TrlParser(templateLocation);

            if (parser.DatabaseObject == null)
                return null;

            string trlPath = m_conn.TypeTrlPath + parser.Type + "/" + TrlParser.Encode(parser.Schema)
                + "/" + TrlParser.Encode(parser.DatabaseObject);

            switch (trlType)
            {
                case RebuildType.UDDT:
                    return new DistinctTypeTrl(trlPath, m_conn);
                case RebuildType.Array:
                    return new ArrayTypeTrl(trlPath, m_conn);
                case RebuildType.Cursor:
                    return new CursorTypeTrl(trlPath, m_conn);
                case RebuildType.Row:
                    return new RowTypeTrl(trlPath, m_conn);
                case RebuildType.StructuredType:
                    return new StructuredTypeTrl(trlPath, m_conn);
                case RebuildType.GlobalVariable:
                    return new GlobalVariableTrl(trlPath, m_conn);
            }

            return null;
        }

        /// <summary>
        /// Always starts from an empty text, and fills it only for Input parameters. Both
        /// notifications fire on every call, even when the text is unchanged.
        /// </summary>
        private void BuildDefaultValue()
        {
            m_DefaultValue = string.Empty;
            if (m_Mode == ParmDirEnum.Input)
            {
                switch (m_DefaultType)
                {
                    case ParameterDefaultTypeEnum.None:
                        break;
                    case ParameterDefaultTypeEnum.SysDefault:
                        if (m_SystemDefault != ColumnSystemDefaultEnum.None)
                        {
                            FieldInfo[] fields = m_SystemDefault.GetType().GetFields();

                            foreach (FieldInfo field in fields)
                            {
                                // Enum members are static fields; the instance value field is
                                // excluded by the special-name test. The text comes from the
                                // matching member's GlobalizedName attribute, so a member without
                                // one leaves the text empty.
                                if (field.IsStatic && !field.IsSpecialName && field.Name == m_SystemDefault.ToString())
                                {
                                    foreach (Attribute attrib in field.GetCustomAttributes(true))
                                    {
                                        if (attrib is GlobalizedNameAttribute)
                                        {
                                            GlobalizedNameAttribute name = attrib as GlobalizedNameAttribute;
                                            m_DefaultValue = name.Value;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case ParameterDefaultTypeEnum.UserDefault:
                        m_DefaultValue = m_UserDefault;
                        break;
                    // No schema gives "???". Schema S without a name gives "S.???". Otherwise the
                    // result is the schema name, a dot and the variable name.
                    case ParameterDefaultTypeEnum.GlobalVariableDefault:
                        if (globalVariableSchemaTrl == null)
                        {
                            m_DefaultValue = unknownValue;
                        }
                        else
                        {
                            m_DefaultValue = globalVariableSchemaTrl.Name + ".";
                            if (globalVariableNameTrl == null)
                            {
                                m_DefaultValue += unknownValue;
                            }
                            else
                            {
                                m_DefaultValue += globalVariableNameTrl.Name;
                            }
                        }
                        break;
                }
            }

            OnPropertiesUpdated(this, null);
            OnCommonUpdated(this, null);
        }

        /// <summary>
        /// Fetches entries from a newly built ParamTypeList on every call, so each caller's loop
        /// works on a fresh list. A connection is required.
        /// </summary>
        private TrlCollection GetParamTypes()
        {
            if (m_functionType == FunctionProperties.FunctionTypeEnum.PLSQL)
            {
                return ((SubroutinePLSQLParamTypeListTrl)ParamTypeList).GetTrls();
            }
            else
            {
                return ((SubroutineParamTypeListTrl)ParamTypeList).GetTrls();
            }
        }

        /// <summary>
        /// Without a connection no handlers run, and no subscribers means no call.
        /// </summary>
        private void OnCommonUpdated(object sender, EventArgs args)
        {
            if (m_conn == null)
                return;

            EventHandler handler = (EventHandler)Events[commonUpdatedEvent];
            if (handler != null)
                handler(sender, args);
        }

        /// <summary>
        /// Routes the descriptor to the name-based filter below.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            return PropertyFilter(property.Name);
        }

        /// <summary>
        /// Returns true for any property name not listed. m_Datatype must not be null.
        /// </summary>
        public bool PropertyFilter(string propertyName)
        {
            SubroutineParamTypeTrl trl = datatypeTrl as SubroutineParamTypeTrl;
            string type = m_Datatype.ToUpperInvariant();
            // Defaults are offered only on m_IsV97 connections, for Input parameters, and for
            // DISTINCT TYPE or any type name not ending in " TYPE". For example, INTEGER
            // qualifies, while ARRAY TYPE and ANCHORED TYPE do not.
            bool defaultAllowed = m_IsV97 && (stateVarMode == ParmDirEnum.Input)
                && ((type == "DISTINCT TYPE") || (!type.EndsWith(" TYPE")));

            switch (propertyName)
            {
                // Needs m_functionForm, which the parameterless constructor can leave null.
                case "stateVarMode":
                    return m_functionForm.ShowDirection;
                case "lobUnit":
                    return (type.EndsWith("LOB"));
                case "asLocator":   
                    if (!AsLocatorAllowed())
                        return false;

                    if (type.EndsWith("LOB"))
                    {
                        return true;
                    }
                    else if (type == "DISTINCT TYPE")
                    {
                        if (trl != null
                            && trl.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator))
                        {
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                case "stateVarPrecision":
                    return (trl != null
                        && trl.Supports.ContainsKey(SubroutineParamTypeTrl.attribPrecision));
                case "stateVarScale":
                    return (trl != null
                        && trl.Supports.ContainsKey(SubroutineParamTypeTrl.attribScale));
                case "stateVarSize":
                    return (trl != null
                        && trl.Supports.ContainsKey(SubroutineParamTypeTrl.attribLength));
                case "stateVarBitData":
                    return ((type == "CHARACTER") || (type == "VARCHAR"));
                case "paramDefaultType":
                    return defaultAllowed;
                case "paramSystemDefault":
                    return (defaultAllowed && paramDefaultType == ParameterDefaultTypeEnum.SysDefault);
                case "paramUserDefault":
                    return (defaultAllowed && paramDefaultType == ParameterDefaultTypeEnum.UserDefault);
                case "GlobalVariableSchema":
                case "GlobalVariableName":
                    return (defaultAllowed && paramDefaultType == ParameterDefaultTypeEnum.GlobalVariableDefault);
                case "AnchoredType":
                    return (m_IsV97 && type == "ANCHORED TYPE");
                case "DistinctTypeSchema":
                case "DistinctType":
                    return (type == "DISTINCT TYPE");
                case "StructuredTypeSchema":
                case "StructuredType":
                    return ((type == "STRUCTURED TYPE") || (type == "REFERENCE"));
                case "ArrayTypeSchema":
                case "ArrayTypeName":
                    return (m_IsV97 && type == "ARRAY TYPE");
                case "RowTypeSchema":
                case "RowTypeName":
                    return (m_IsV97 && type == "ROW TYPE");
                case "CursorTypeSchema":
                case "CursorTypeName":
                    return (m_IsV97 && type == "CURSOR TYPE");
            }
            return true;
        }

        /// <summary>
        /// Starts from the upper-cased type name and appends per-type details. For example, CLOB
        /// with length 2 in MBytes gives "CLOB(2M)", DECIMAL with precision 10 and scale 2 gives
        /// "DECIMAL(10, 2)", and INTEGER stays "INTEGER". For the named kinds, the schema property
        /// for that kind must not be null.
        /// </summary>
        public string BuildParameterSQL()
        {
            string paramText = string.Empty;
            string lobScale = string.Empty;
            // Bytes, and any other unit not listed, adds no suffix.
            switch (m_LobUnit)
            {
                case SelectTypeControl.LOBUnits.KBytes:
                    lobScale = "K";
                    break;
                case SelectTypeControl.LOBUnits.MBytes:
                    lobScale = "M";
                    break;
                case SelectTypeControl.LOBUnits.GBytes:
                    lobScale = "G";
                    break;
            }

            paramText = m_Datatype.ToUpperInvariant();
            switch (m_Datatype.ToUpperInvariant())
            {
                case "BLOB":
                case "CLOB":
                case "DBCLOB":
                case "NCLOB":
                    paramText += "(" + stateVarSize.ToString() + lobScale + ")";
                    if (AsLocatorAllowed() && m_AsLocator)
                    {
                        paramText += " as locator";
                    }
                    break;

                case "CHARACTER":
                case "VARCHAR":
                    paramText += "(" + stateVarSize.ToString() + ")";
                    if (stateVarBitData)
                        paramText += " for bit data";
                    break;

                case "DECFLOAT":
                    paramText += "(" + stateVarPrecision.ToString() + ")";
                    break;

                case "DECIMAL":
                case "NUMBER":
                case "NUMERIC":
                    paramText += "(" + stateVarPrecision.ToString() + ", " + stateVarScale.ToString() + ")";
                    break;

                case "CHARACTER VARYING":
                case "FLOAT":
                case "GRAPHIC":
                case "LONG RAW":
                case "LONG VARCHAR":
                case "NCHAR":
                case "NVARCHAR":
                case "NVARCHAR2":
                case "RAW":
                case "VARCHAR2":
                case "VARGRAPHIC":
                    paramText += "(" + stateVarSize.ToString() + ")";
                    break;

                case "TIMESTAMP":
                    // TIMESTAMP omits the precision when it is 6, or 0 where the type takes no
                    // precision, so the default timestamp text stays unqualified.
                    SubroutineParamTypeTrl tsParam = datatypeTrl as SubroutineParamTypeTrl;
                    // For example, precision 3 gives "TIMESTAMP(3)", and precision 0 gives
                    // "TIMESTAMP(0)" only when the type entry lists the precision attribute.
                    if (stateVarPrecision != 6 && (stateVarPrecision > 0 || (tsParam != null && tsParam.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision))))
                    {
                        paramText += "(" + stateVarPrecision.ToString() + ")";
                    }
                    break;

                case "DISTINCT TYPE":
                    // The upper-cased name is replaced by schema.name, with the placeholder for a
                    // missing name.
                    if (DistinctType == null)
                        paramText = DistinctTypeSchema.Name + "." + unknownValue;
                    else
                        paramText = DistinctTypeSchema.Name + "." + DistinctType.Name;
                    
                    SubroutineParamTypeTrl trl = datatypeTrl as SubroutineParamTypeTrl;
                    if (trl != null
                        && trl.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator)
                        && AsLocatorAllowed() && m_AsLocator)
                    {
                        paramText += " as locator";
                    }
                    break;

                case "STRUCTURED TYPE":
                    if (StructuredType == null)
                        paramText = StructuredTypeSchema.Name + "." + unknownValue;
                    else
                        paramText = StructuredTypeSchema.Name + "." + StructuredType.Name;
                    break;

                case "REFERENCE":
                    // REFERENCE wraps the structured type as REF(schema.name).
                    paramText = "REF(";
                    if (StructuredType == null)
                        paramText += StructuredTypeSchema.Name + "." + unknownValue;
                    else
                        paramText += StructuredTypeSchema.Name + "." + StructuredType.Name;
                    paramText += ")";
                    break;

                // Keeps the plain "ANCHORED TYPE" text when no anchored type exists.
                case "ANCHORED TYPE":
                    if (AnchoredType == null)
                        break;
                    paramText = AnchoredType.ToString();
                    break;

                case "ARRAY TYPE":
                    if (ArrayTypeName == null)
                        paramText = ArrayTypeSchema.Name + "." + unknownValue;
                    else
                        paramText = ArrayTypeSchema.Name + "." + ArrayTypeName.Name;
                    break;

                case "CURSOR TYPE":
                    if (CursorTypeName == null)
                        paramText = CursorTypeSchema.Name + "." + unknownValue;
                    else
                        paramText = CursorTypeSchema.Name + "." + CursorTypeName.Name;
                    break;

                case "ROW TYPE":
                    if (RowTypeName == null)
                        paramText = RowTypeSchema.Name + "." + unknownValue;
                    else
                        paramText = RowTypeSchema.Name + "." + RowTypeName.Name;
                    break;
            }

            return paramText;
        }

        /// <summary>
        /// Like BuildParameterSQL for the named kinds, but each identifier passes through
        /// DB2TrlParser.DoubleQuote, while the placeholder and the dot do not. Other types give
        /// only the upper-cased name, without any size suffix.
        /// </summary>
        public string BuildExtra()
        {
            string paramText = string.Empty;

            switch (m_Datatype.ToUpperInvariant())
            {
                case "DISTINCT TYPE":
                    paramText = DB2TrlParser.DoubleQuote(DistinctTypeSchema.Name) + ".";
                    if (DistinctType == null)
                        paramText += unknownValue;
                    else
                        paramText += DB2TrlParser.DoubleQuote(DistinctType.Name);
                    break;

                case "STRUCTURED TYPE":
                    paramText = DB2TrlParser.DoubleQuote(StructuredTypeSchema.Name) + ".";
                    if (StructuredType == null)
                        paramText += unknownValue;
                    else
                        paramText += DB2TrlParser.DoubleQuote(StructuredType.Name);
                    break;

                case "REFERENCE":
                    paramText = "REF(" + DB2TrlParser.DoubleQuote(StructuredTypeSchema.Name) + ".";
                    if (StructuredType == null)
                        paramText += unknownValue;
                    else
                        paramText += DB2TrlParser.DoubleQuote(StructuredType.Name);
                    paramText += ")";
                    break;

                // Calls ToString without the null check that BuildParameterSQL makes, so an
                // anchored type object must exist here.
                case "ANCHORED TYPE":
                    paramText += AnchoredType.ToString();
                    break;

                case "ARRAY TYPE":
                    paramText = DB2TrlParser.DoubleQuote(ArrayTypeSchema.Name) + ".";
                    if (ArrayTypeName == null)
                        paramText += unknownValue;
                    else
                        paramText += DB2TrlParser.DoubleQuote(ArrayTypeName.Name);
                    break;

                case "CURSOR TYPE":
                    paramText = DB2TrlParser.DoubleQuote(CursorTypeSchema.Name) + ".";
                    if (CursorTypeName == null)
                        paramText += unknownValue;
                    else
                        paramText += DB2TrlParser.DoubleQuote(CursorTypeName.Name);
                    break;

                case "ROW TYPE":
                    paramText = DB2TrlParser.DoubleQuote(RowTypeSchema.Name) + ".";
                    if (RowTypeName == null)
                        paramText += unknownValue;
                    else
                        paramText += DB2TrlParser.DoubleQuote(RowTypeName.Name);
                    break;

                default:
                    paramText = m_Datatype.ToUpperInvariant();
                    break;
            }
            return paramText;
        }

        /// <summary>
        /// Locators are allowed only for SQL_Scalar and External_Table functions with known
        /// function properties. For example, a fenced External_Table function with NO_SQL data
        /// access is refused, and so is any OLEDB function.
        /// </summary>
        public bool AsLocatorAllowed()
        {
            if (m_functionType != FunctionProperties.FunctionTypeEnum.SQL_Scalar
                && m_functionType != FunctionProperties.FunctionTypeEnum.External_Table)
                return false;

            if (m_functionProperties == null)
            {
                return false;
            }

            if (m_functionProperties.Fenced 
                && m_functionProperties.SQLData == FunctionProperties.DataAccessClass.NO_SQL)
                return false;

            if (m_functionProperties.FuncLanguage == FunctionProperties.Language.OLEDB)
                return false;

            return true;
        }

        #endregion

        #region Interfaces Implementation

        /// <summary>
        /// Orders entries by ascending ordinal.
        /// </summary>
        public int CompareTo(object obj)
        {
            // Anything else, null included, throws InvalidCastException.
            if (!(obj is StateVariableProperties))
                throw new InvalidCastException("Sorting failed");

            StateVariableProperties other = (StateVariableProperties) obj;
            return m_Ordinal.CompareTo(other.m_Ordinal);
        }

        /// <summary>
        /// Even though the Trl's go out of scope, the Read Methods still work.
        /// This function is a performance enhancer.
        /// </summary>
        public void GetObjectProperties()
        {
            // Copies each current ITrl location into its string property, skipping null references
            // and the dummy location. Name getters return DummyTrl for unrelated kinds, so only
            // relevant locations are copied.
            string dummy = DummyTrl.Location;

            // Each setter receives the location its ITrl already has, so no rebuild happens and
            // the paired name is not cleared before it is read below.
            if (DatatypeTrl != null)
            {
                if (DatatypeTrl.Location != dummy)
                    DatatypeTrlLocation = DatatypeTrl.Location;
            }

            if (DistinctTypeSchema != null)
            {
                if (DistinctTypeSchema.Location != dummy)
                    DistinctTypeSchemaTrlLocation = DistinctTypeSchema.Location;
            }

            if (DistinctType != null)
            {
                if (DistinctType.Location != dummy)
                    DistinctTypeNameTrlLocation = DistinctType.Location;
            }

            if (StructuredTypeSchema != null)
            {
                if (StructuredTypeSchema.Location != dummy)
                    StructuredTypeSchemaTrlLocation = StructuredTypeSchema.Location;
            }

            if (StructuredType != null)
            {
                if (StructuredType.Location != dummy)
                    StructuredTypeNameTrlLocation = StructuredType.Location;
            }

            if (ArrayTypeSchema != null)
            {
                if (ArrayTypeSchema.Location != dummy)
                    ArrayTypeSchemaTrlLocation = ArrayTypeSchema.Location;
            }

            if (ArrayTypeName != null)
            {
                if (ArrayTypeName.Location != dummy)
                    ArrayTypeNameTrlLocation = ArrayTypeName.Location;
            }

            if (CursorTypeSchema != null)
            {
                if (CursorTypeSchema.Location != dummy)
                    CursorTypeSchemaTrlLocation = CursorTypeSchema.Location;
            }

            if (CursorTypeName != null)
            {
                if (CursorTypeName.Location != dummy)
                    CursorTypeNameTrlLocation = CursorTypeName.Location;
            }

            if (RowTypeSchema != null)
            {
                if (RowTypeSchema.Location != dummy)
                    RowTypeSchemaTrlLocation = RowTypeSchema.Location;
            }

            if (RowTypeName != null)
            {
                if (RowTypeName.Location != dummy)
                    RowTypeNameTrlLocation = RowTypeName.Location;
            }

            // The anchored type's three references are copied the same way into its own location
            // properties. AnchoredType returns the object for any type, so this runs whenever the
            // object exists.
            if (AnchoredType != null)
            {
                AnchoredTypeProperties anchType = AnchoredType;
                if (anchType.TypeSchema != null)
                {
                    if (anchType.TypeSchema.Location != dummy)
                        anchType.TypeSchemaTrlLocation = anchType.TypeSchema.Location;
                }

                if (anchType.TypeTrl != null)
                {
                    if (anchType.TypeTrl.Location != dummy)
                        anchType.TypeTrlLocation = anchType.TypeTrl.Location;
                }

                if (anchType.TypeColumnTrl != null)
                {
                    if (anchType.TypeColumnTrl.Location != dummy)
                        anchType.TypeColumnTrlLocation = anchType.TypeColumnTrl.Location;
                }
            }
        }

        #endregion
    }
}
