using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.DB2v75;
using Quest.Toad.DB2.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Function
{
    [XmlRoot(ElementName = "Functions")]
    public sealed class FunctionProperties : BaseObjectProperties
    {
        /// <summary>
        /// Creates a new <see cref="FunctionProperties">FunctionProperties</see> instance.
        /// Used for serialization.
        /// </summary>
        public FunctionProperties()
        {
            // Used when the XML serializer builds the instance. The owner is taken from the first
            // open function form that is loading a template. If no such form exists, owner,
            // Connection and isV97 stay unset, and members that read them will fail.
            foreach (DB2BaseDoeForm form in DB2BaseDoeForm.CurrentForms)
            {
                if (form is FunctionForm && form.LoadingTemplate)
                {
                    owner = (FunctionForm)form;
                    Connection = owner.Connection;
                    isV97 = (Connection.Version >= Constants.Versions.V97);
                    // Returning here keeps the first matching form. Later forms that are also
                    // loading a template are ignored.
                    return;
                }
            }
        }

        /// <summary>
        /// Creates a new <see cref="FunctionProperties"/> instance based on the specified <see cref="FunctionForm">form</see>.
        /// </summary>
        /// <param name="owner">The <see cref="FunctionForm">form</see> the <see cref="FunctionProperties"/> instance is created on.</param>
        public FunctionProperties(FunctionForm owner)
        {
            this.owner = owner;
            Connection = owner.Connection;
            isV97 = (Connection.Version >= Constants.Versions.V97);
        }

        #region Enums
        /// <summary>
        /// Defines the datatypes of the <see cref="FunctionProperties.FunctionTypeEnum"/>.
        /// </summary>
        public enum FunctionTypeEnum
        {
            /// <summary>
            /// External Scalar
            /// </summary>
            [GlobalizedName("External Scalar")]
            External_Scalar,
            /// <summary>
            /// External Table
            /// </summary>
            [GlobalizedName("External Table")]
            External_Table,
            /// <summary>
            /// SQL Scalar
            /// </summary>
            [GlobalizedName("SQL Scalar")]
            SQL_Scalar,
            /// <summary>
            /// SQL Table
            /// </summary>
            [GlobalizedName("SQL Table")]
            SQL_Table,
            /// <summary>
            /// SQL Row
            /// </summary>
            [GlobalizedName("SQL Row")]
            SQL_Row,
            /// <summary>
            /// PL/SQL
            /// </summary>
            [GlobalizedName("PL/SQL")]
            PLSQL,
            /// <summary>
            /// Sourced
            /// </summary>
            [GlobalizedName("Sourced")]
            Sourced,
            /// <summary>
            /// Template
            /// </summary>
            [GlobalizedName("Template")]
            Template,
            /// <summary>
            /// Aggregate Interface
            /// </summary>
            [GlobalizedName("Aggregate Interface")]
            AggregateInterface,
            // names the DB2 plug-in uses
            FuctionDBType,
        }

        /// <summary>
        /// Defines the datatype of the <see cref="FunctionProperties.AllowParallel"/>.
        /// </summary>
        public enum Parallel
        {
            /// <summary>
            /// Default
            /// </summary>
            [GlobalizedName("Default")]
            Default,

            /// <summary>
            /// Yes
            /// </summary>
            [GlobalizedName("Yes")]
            YES,
            
            /// <summary>
            /// No
            /// </summary>
            [GlobalizedName("No")]
            NO,
            // names the DB2 plug-in uses
            NONE,
        }

        /// <summary>
        /// Defines the datatype of the <see cref="FunctionProperties.ParamCCSID"/>.
        /// </summary>
        public enum ParamCCSID
        {
            /// <summary>
            /// Default
            /// </summary>
            [GlobalizedName("Default")]
            Default,

            /// <summary>
            /// ASCII
            /// </summary>
            [GlobalizedName("ASCII")]
            ASCII,

            /// <summary>
            /// UNICODE
            /// </summary>
            [GlobalizedName("UNICODE")]
            UNICODE
        }

        /// <summary>
        /// Defines the datatype of the <see cref="FunctionProperties.ParamStyleEnum"/>.
        /// </summary>
        public enum ParamStyleEnum
        {
            /// <summary>
            /// DB2GENERAL
            /// </summary>
            [GlobalizedName("DB2GENERAL")]
            DB2GENERAL,
            /// <summary>
            /// JAVA
            /// </summary>
            [GlobalizedName("JAVA")]
            JAVA,
            /// <summary>
            /// SQL
            /// </summary>
            [GlobalizedName("SQL")]
            SQL,
            /// <summary>
            /// DB2SQL
            /// </summary>
            [GlobalizedName("DB2SQL")]
            DB2SQL
        }

        /// <summary>
        /// Defines the datatype of the <see cref="FunctionProperties.Language"/>.
        /// </summary>
        public enum Language
        {
            /// <summary>
            /// C
            /// </summary>
            [GlobalizedName("C")]
            C,
            /// <summary>
            /// JAVA
            /// </summary>
            [GlobalizedName("JAVA")]
            JAVA,
            /// <summary>
            /// CLR
            /// </summary>
            [GlobalizedName("CLR")]
            CLR,
            /// <summary>
            /// OLE
            /// </summary>
            [GlobalizedName("OLE")]
            OLE,
            /// <summary>
            /// OLEDB
            /// </summary>
            [GlobalizedName("OLEDB")]
            OLEDB
        }

        /// <summary>
        /// Defines the datatype of the <see cref="FunctionProperties.DataAccessClass"/>.
        /// </summary>
        public enum DataAccessClass
        {
            /// <summary>
            /// Default
            /// </summary>
            [GlobalizedName("Default")]
            Default,
            /// <summary>
            /// NO SQL
            /// </summary>
            [GlobalizedName("NO SQL")]
            NO_SQL,
            /// <summary>
            /// CONTAINS_SQL
            /// </summary>
            [GlobalizedName("CONTAINS SQL")]
            CONTAINS_SQL,
            /// <summary>
            /// READS_SQL_DATA
            /// </summary>
            [GlobalizedName("READS SQL DATA")]
            READS_SQL_DATA,
            /// <summary>
            /// MODIFIES_SQL_DATA
            /// </summary>
            [GlobalizedName("MODIFIES SQL DATA")]
            MODIFIES_SQL_DATA
        }
        #endregion Enums

        private FunctionForm owner;
        private bool isV97;

        /// <summary>
        /// Specifies the <see cref="FunctionForm">form</see> the <see cref="FunctionProperties"/> instance resides on, as viewed by its designer in the IDE.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public FunctionForm Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// Specifies the schema the routine resides in.
        /// </summary>
        [Browsable(false)]
        public string Schema
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the routine_module the routine resides in.
        /// </summary>
        [Browsable(false)]
        public string Module
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the name of the routine.
        /// </summary>
        [Browsable(false)]
        public string Name
        {
            get;
            set;
        }

        private FunctionTypeEnum functionType;
        /// <summary>
        /// Determines which type of function to create or modify.
        /// </summary>
        [Browsable(false)]
        [PropertyChange(true)]
        public FunctionTypeEnum FunctionType
        {
            get { return functionType; }
            set
            {
                if (functionType != value)
                {
                    functionType = value;

                    // A table function is given DISALLOW PARALLEL through the field, so the
                    // AllowParallel setter's own rules are bypassed. OLEDB is only offered for
                    // external tables (see FilterLanguage), so any other type falls back to C.
                    // That path goes through FuncLanguage and resets the parameter style, CCSID
                    // and DBInfo too.
                    if (functionType == FunctionTypeEnum.External_Table)
                        allowParallel = Parallel.NO;
                    else if (funcLanguage == Language.OLEDB)
                        FuncLanguage = Language.C;

                    // Child objects keep their own copy of the function type. Every type change
                    // must be pushed down to them, or they filter their settings for the old type.
                    foreach (ParameterProperties param in parameters)
                        param.FunctionType = functionType;

                    foreach (StateVariableProperties stateVariable in stateVariables)
                        stateVariable.FunctionType = functionType;

                    // The fields are used here, not the properties, because the getters return
                    // null for types that do not use these objects. The stored objects must still
                    // follow the type in case it is switched back.
                    if (scalarReturn != null)
                        scalarReturn.FunctionType = functionType;
                    if (authorizationReturn != null)
                        authorizationReturn.FunctionType = functionType;
                }
            }
        }

        private List<ParameterProperties> parameters = new List<ParameterProperties>();
        /// <summary>
        /// Provides the parameters of the function as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        public List<ParameterProperties> Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        private List<StateVariableProperties> stateVariables = new List<StateVariableProperties>();
        /// <summary>
        /// Provides the state variables of the function as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        public List<StateVariableProperties> StateVariables
        {
            get { return stateVariables; }
            set { stateVariables = value; }
        }

        private List<ColumnProperties> columns = new List<ColumnProperties>();
        /// <summary>
        /// Provides the columns of the function as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        public List<ColumnProperties> Columns
        {
            get
            {
                // Only the table and row types expose columns. For any other type the getter
                // returns null, but the list stays stored, so switching back brings it back.
                if(functionType != FunctionTypeEnum.External_Table && functionType != FunctionTypeEnum.SQL_Table &&
                    functionType != FunctionTypeEnum.SQL_Row)
                    return null;
                return columns;
            }
            set { columns = value; }
        }

        private ScalarProperties scalarReturn;
        /// <summary>
        /// Provides the scalar return value of the function as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        public ScalarProperties ScalarReturn
        {
            get 
            {
                // The inverse of Columns: the table and row types have no scalar return, so null
                // is returned while the field is kept.
                if(functionType == FunctionTypeEnum.External_Table || functionType == FunctionTypeEnum.SQL_Table ||
                    functionType == FunctionTypeEnum.SQL_Row)
                    return null;
                return scalarReturn;
            }
            set 
            {
                scalarReturn = value;
                // A newly assigned return object takes on the current type at once, so it does not
                // start out of step with the function.
                if (scalarReturn != null)
                    scalarReturn.FunctionType = functionType;
            }
        }

        private AuthorizationProperties authorizationReturn;
        /// <summary>
        /// Provides the authorization return value of the function as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        public AuthorizationProperties AuthorizationReturn
        {
            get 
            {
                // The authorization return exists only for AggregateInterface. Other types see
                // null, though the field is kept.
                if (functionType != FunctionTypeEnum.AggregateInterface)
                    return null;
                return authorizationReturn;
            }
            set 
            {
                authorizationReturn = value;
                if (authorizationReturn != null)
                    authorizationReturn.FunctionType = functionType;
            }
        }

        /// <summary>
        /// Specifies the new definition of the specific function as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        public string Body
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the name of the function.
        /// </summary>
        [GlobalizedName("Specific name")]
        [GlobalizedCategory("\tGeneral")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Keyword: SPECIFIC")]
        public string SpecificName
        {
            get;
            set;
        }
        
        /// <summary>
        /// Determines which parameter styles are offered for the current function type.
        /// </summary>
        public bool FilterParamStyle(FunctionProperties.ParamStyleEnum style)
        {
            // External scalar functions accept every style. External table functions accept every
            // style except JAVA. Every other type accepts none.
            if (functionType == FunctionTypeEnum.External_Scalar)
                return true;
            else if (functionType == FunctionTypeEnum.External_Table &&
                style != FunctionProperties.ParamStyleEnum.JAVA)
                return true;
            return false;
        }

        private ParamStyleEnum paramStyle = ParamStyleEnum.SQL;
        /// <summary>
        /// Specifies how input/output parameters and null values are passed between the user program and the calling application as viewed by the designer in the IDE.
        /// If an external function has a SQL Access level of no SQL or contains SQL, then the PARAMETER STYLE must be DB2GENERAL, DB2SQL, or JAVA.
        /// </summary>
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("FilterParamStyle")]
        [GlobalizedName("Parameter style")]
        [GlobalizedCategory("\tGeneral")]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        [GlobalizedDescription("Keyword: PARAMETER STYLE")]
        public ParamStyleEnum ParamStyle
        {
            get { return paramStyle; }
            set 
            {
                if (paramStyle != value)
                {
                    paramStyle = value;
                    // A JAVA parameter style turns DBInfo off. ForceReadOnly then keeps DBInfo
                    // locked for external scalar functions with this style.
                    if (paramStyle == ParamStyleEnum.JAVA)
                        dBInfo = false;
                }
            }
        }

        /// <summary>
        /// Determines how the string parameters will be converted as viewed by the designer in the IDE.
        /// </summary>
        [GlobalizedName("Parameter CCSID")]
        [GlobalizedCategory("\tGeneral")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Keyword: PARAMETER CCSID")]
        public ParamCCSID ParamCCSIDType
        {
            get { return paramCCSIDType; }
            set { paramCCSIDType = value; }
        }
        private ParamCCSID paramCCSIDType;

        /// <summary>
        /// -1 is the value before any cardinality has been set.
        /// </summary>
        private double cardinality = -1;
        
        /// <summary>
        /// Specifies the name of the external function body.
        /// </summary>
        [GlobalizedName("External name")]
        [GlobalizedCategory("\tGeneral")]
        [PropertyOrder(6)]
        [GlobalizedDescription("Keyword: NAME")]
        public string ExternalName
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the programming language as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        public bool FilterLanguage(FunctionProperties.Language lang)
        {
            // OLEDB is offered only for external table functions. This matches the fallback to C
            // in the FunctionType setter.
            if (lang == FunctionProperties.Language.OLEDB && functionType != FunctionTypeEnum.External_Table)
                return false;
            return true;
        }
        
        /// <summary>
        /// Specifies the programming language as viewed by the designer in the IDE.
        /// </summary>
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("FilterLanguage")]
        [GlobalizedName("Language")]
        [GlobalizedCategory("\tGeneral")]
        [PropertyOrder(7)]
        [PropertyChange(true)]
        [GlobalizedDescription("Keyword: LANGUAGE")]
        public Language FuncLanguage
        {
            get { return funcLanguage; }
            set 
            {
                if (funcLanguage != value)
                {
                    funcLanguage = value;
                    // Every language except JAVA is forced to the SQL style. JAVA cannot keep SQL,
                    // so it moves to DB2GENERAL and keeps any other style already chosen.
                    // ForceReadOnly then locks the style for every language except JAVA.
                    if (funcLanguage != Language.JAVA)
                        paramStyle = ParamStyleEnum.SQL;
                    else if (paramStyle == ParamStyleEnum.SQL)
                        paramStyle = ParamStyleEnum.DB2GENERAL;

                    // These languages pass strings without a CCSID choice, so the setting goes
                    // back to Default. For CLR, JAVA and OLE, ForceReadOnly also locks it.
                    if (funcLanguage == Language.CLR || funcLanguage == Language.JAVA ||
                        funcLanguage == Language.OLE || funcLanguage == Language.OLEDB)
                        paramCCSIDType = ParamCCSID.Default;

                    // The fields are written directly, so the Fenced setter's thread-safety rule
                    // does not run here. OLE and OLEDB end fenced, not thread-safe and without
                    // DBInfo. CLR only becomes fenced.
                    if (funcLanguage == Language.CLR)
                        fenced = true;
                    else if (funcLanguage == Language.OLE || funcLanguage == Language.OLEDB)
                    {
                        fenced = true;
                        threadSafe = false;
                        dBInfo = false;

                        // OLEDB clears external action back to null, which the grid shows as
                        // Default.
                        if (funcLanguage == Language.OLEDB)
                            externalAction = null;
                    }

                    // The direction option is shown only for external scalar C functions on
                    // version 9.7 or later. This relies on owner being set; the serialization
                    // constructor leaves it null when no template form is found.
                    if(functionType == FunctionTypeEnum.External_Scalar)
                        owner.ShowDirection = isV97 && (funcLanguage == Language.C);
                }
            }
        }

        private Language funcLanguage;

        private Quest.Toad.Trl.SqlTrl transformGroupListTrl;
        /// <summary>
        /// Specifies the transofrm group list as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public ITrl TransformGroupList
        {
            get
            {
                // The list is created once and then reused. Its cache is cleared on every read, so
                // each editor opening queries the database again.
                if (transformGroupListTrl == null)
                    transformGroupListTrl = new TransformGroupListTrl(Connection.TypeTrl.Location + "TRANSFORMGROUP/QUEST_SCHEMA_PLACE_HOLDER", Connection);

                transformGroupListTrl.InvalidateCache();
                return transformGroupListTrl;
            }
        }
        
        /// <summary>
        /// Specifies the transofrm group list as viewed by the designer in the IDE.
        /// </summary>
        [TrlEditor("TransformGroupList", TrlDisplayType.Description, false, true)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("Transform group")]
        [GlobalizedCategory("\tGeneral")]
        [PropertyOrder(8)]
        [GlobalizedDescription("Keyword: TRANSFORM GROUP")]
        [XmlIgnore()]
        public ITrl TransformGroup
        {
            get { return transformGroup; }
            set 
            {
                // The location is kept apart from the object because TransformGroup is not
                // serialized, while TransformGroupLocation is. Assigning null resets the location
                // to an empty string.
                transformGroup = value;
                transformGroupLocation = String.Empty;
                if (transformGroup != null)
                    transformGroupLocation = transformGroup.Location;
            }
        }
        private ITrl transformGroup;

        private string transformGroupLocation = String.Empty;
        /// <summary>
        /// Specifies the transofrm group Locationas viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        public string TransformGroupLocation
        {
            get { return transformGroupLocation; }
            set { transformGroupLocation = value; }
        }

        /// <summary>
        /// Specifies the schema list as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public ITrl SchemaList
        {
            get { return Connection.SchemaTrl; }
        }

        /// <summary>
        /// Specifies the source schema as viewed by the designer in the IDE.
        /// </summary>
        [TrlEditor("SchemaList", TrlDisplayType.Description)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("Source schema")]
        [GlobalizedCategory("\tGeneral")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        [GlobalizedDescription("Keyword: SOURCE")]
        [XmlIgnore()]
        public ITrl SourceSchema
        {
            get { return sourceSchema; }
            set 
            {
                // The chosen source function is dropped only when the schema really changes: a
                // different location, or a change to or from null. Assigning the same schema again
                // keeps it.
                if(sourceSchema == null || value == null || sourceSchema.Location != value.Location)
                {
                    sourceSchema = value;
                    sourceSpecific = null;
                }
            }
        }
        private ITrl sourceSchema;

        /// <summary>
        /// Specifies the source schema as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        public string SourceSchemaLocation
        {
            get { 
                if (sourceSchema == null)
                    return null;
                return sourceSchema.Location; 
            }
        }

        /// <summary>
        /// Provides the source specific list as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public ITrl SourceSpecificList
        {
            get 
            {
                if (sourceSchema == null)
                    return null;
                // The list is rebuilt on every read from the chosen schema's database object. With
                // no schema chosen there is no list, which matches ForceReadOnly locking
                // SourceSpecific.
                string loc = Connection.TypeTrlPath + "SOURCEFUNCTION/" + TrlParser.Encode(sourceSchema.Parser.DatabaseObject);
                return new Trl.Subroutine.SubroutineSourceFunctionListTrl(loc, Connection);
            }
        }

        private ITrl sourceSpecific;

        /// <summary>
        /// Specifies the specific name of the source function as viewed by the designer in the IDE.
        /// </summary>
        [TrlEditor("SourceSpecificList", TrlDisplayType.Description)]
        [RequiredAttribute(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("Source function")]
        [GlobalizedCategory("\tGeneral")]
        [PropertyOrder(10)]
        [GlobalizedDescription("Keyword: SOURCE")]
        [XmlIgnore()]
        public ITrl SourceSpecific
        {
            get
            {
                return sourceSpecific;
            }
            set
            {
                sourceSpecific = value;
                // Loading the source info reads sourceSchema without a null check. It assumes a
                // source function is chosen only after a schema, which ForceReadOnly enforces in
                // the grid.
                if (sourceSpecific != null && owner != null)
                    owner.LoadSourceInfo(sourceSchema.Parser.DatabaseObject, sourceSpecific.Parser.DatabaseObject);
            }
        }

        /// <summary>
        /// Specifies the specific name of the source function as viewed by the designer in the IDE.
        /// </summary>
        [Browsable(false)]
        public string SourceSpecificLocation
        {
            get { 
                if (sourceSpecific == null)
                    return null;
                return sourceSpecific.Location; 
            }
        }

        /// <summary>
        /// Provides the text for the comment on the subroutine.
        /// </summary>
        [GlobalizedName("Comment")]
        [GlobalizedCategory("\tGeneral")]
        [PropertyOrder(11)]
        [GlobalizedDescription("Keyword: COMMENT ON")]
        public string Comment
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies if the <see cref="FunctionProperties"/> is allow to be published.
        /// </summary>
        [GlobalizedName("Published")]
        [GlobalizedCategory("\tGeneral")]
        [PropertyOrder(12)]
        public bool Published
        {
            get;
            set;
        }

        private string moduleName = String.Empty;
        /// <summary>
        /// Specifies the name of the module to which the function belongs.
        /// </summary>
        [GlobalizedName("Module name")]
        [GlobalizedCategory("\tGeneral")]
        [PropertyOrder(13)]
        [GlobalizedDescription("Keyword: MODULE NAME")]
        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        /// <summary>
        /// Specifies how the function will handle parallel execution as viewed by the designer in the IDE.
        /// </summary>

        public bool FilterAllowParallel(FunctionProperties.Parallel parallel)
        {
            if (parallel == FunctionProperties.Parallel.Default)
            {
                // The Default choice is offered only when creating an external scalar function. In
                // every other case the user must pick YES or NO explicitly.
                if (!owner.CreateFunction || (functionType != FunctionTypeEnum.External_Scalar))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Specifies how the function will handle parallel execution as viewed by the designer in the IDE.
        /// </summary>
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("FilterAllowParallel")]
        [GlobalizedName("Allow parallel")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        [GlobalizedDescription("Keyword: ALLOW/DISALLOW PARALLEL")]
        public Parallel AllowParallel
        {
            get { return allowParallel; }
            set 
            {
                if (allowParallel != value)
                {
                    allowParallel = value;
                    // For external table functions, Default is turned into NO. YES forces NO SQL;
                    // that is written to the field, and ForceReadOnly then locks SQLData while YES
                    // is set.
                    if (functionType == FunctionTypeEnum.External_Table)
                    {
                        if (allowParallel == Parallel.Default)
                            allowParallel = Parallel.NO;
                        else if (allowParallel == Parallel.YES)
                            dataAccessClass = DataAccessClass.NO_SQL;
                    }
                }
            }
        }

        private Parallel allowParallel;

        /// <summary>
        /// Specifies whether or not to call the function even if an input argument is a null value, as viewed by the designer in the IDE.
        /// </summary>
        [GlobalizedName("Called on null input")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Keyword: CALLED ON NULL INPUT")]
        public bool CallNullInput
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the expected number of return rows as viewed by the designer in the IDE.
        /// </summary>
        [GlobalizedName("Cardinality")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: CARDINALITY")]
        public double Cardinality
        {
            get { return cardinality; }
            set { cardinality = value; }
        }

        /// <summary>
        /// Specifies the data access one SQL statement issues, as viewed by the designer in the IDE.
        /// </summary>
        
        public bool FilterSQLDataType(DataAccessClass sqlDataType)
        {
            // PL/SQL accepts only Default and MODIFIES SQL DATA. External functions accept
            // everything except MODIFIES SQL DATA. SQL scalar, table and row types accept
            // everything except NO SQL. Any other type accepts nothing.
            if (functionType == FunctionTypeEnum.PLSQL)
            {
                if (sqlDataType == DataAccessClass.Default)
                    return true;
                else if (sqlDataType == DataAccessClass.MODIFIES_SQL_DATA)
                    return true;
                else
                    return false;
            }
            else if (functionType == FunctionTypeEnum.External_Scalar ||
                functionType == FunctionTypeEnum.External_Table)
            {
                if (sqlDataType == DataAccessClass.MODIFIES_SQL_DATA)
                    return false;
                return true;
            }
            else if (functionType == FunctionTypeEnum.SQL_Scalar ||
                functionType == FunctionTypeEnum.SQL_Table ||
                functionType == FunctionTypeEnum.SQL_Row)
            {
                if (sqlDataType == DataAccessClass.NO_SQL)
                    return false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Specifies the data access one SQL statement issues, as viewed by the designer in the IDE.
        /// </summary>
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("FilterSQLDataType")]
        [GlobalizedName("Data access classification")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(4)]
        [GlobalizedDescription("Keyword: READS/CONTAINS/MODIFIER/NO SQL")]
        public DataAccessClass SQLData
        {
            get { return dataAccessClass; }
            set { dataAccessClass = value; }
        }

        private DataAccessClass dataAccessClass;

        private bool dBInfo = false;
        /// <summary>
        /// Specifies whether the information about the database is passed to the external function.
        /// </summary>
        [GlobalizedName("DBInfo")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(6)]
        [GlobalizedDescription("Keyword: [NO] DBINFO")]
        public bool DBInfo
        {
            get { return dBInfo; }
            set { dBInfo = value; }
        }

        /// <summary>
        /// Specifies whether or not the specific function can return different results on different invocations with the same input arguments, as viewed by the designer in the IDE.
        /// </summary>
        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedName("Deterministic")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(7)]
        [GlobalizedDescription("Keyword: [NOT] DETERMINISTIC")]
        [GlobalizedNullAs("Default")]
        public MultiTrueFalseEnum? Deterministic
        {
            get;
            set;
        }

        [GlobalizedName("Secured")]
        [GlobalizedCategory("Execution Info")]
        [GlobalizedDescription("Keyword: [NOT] SECURED")]
        public bool Secured
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies whether the function changes something that is not an SQL-managed resource, as viewed by the designer in the IDE.
        /// </summary>
        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedName("External action")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(8)]
        [GlobalizedDescription("Keyword: [NO] EXTERNAL ACTION")]
        [GlobalizedNullAs("Default")]
        public MultiTrueFalseEnum? ExternalAction
        {
            get { return externalAction; }
            set { externalAction = value; }
        }
        private MultiTrueFalseEnum? externalAction = null;

        private bool fenced = true;
        /// <summary>
        /// Displays whether or not the function is to run in a thread isolated from the DBM, as viewed by the designer in the IDE.
        /// </summary>
        [GlobalizedName("Fenced")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(9)]
        [PropertyChange(true)]
        [GlobalizedDescription("Keyword: [NOT] FENCED")]
        public bool Fenced
        {
            get { return fenced; }
            set 
            {
                if (fenced != value)
                {
                    fenced = value;
                    // Operator precedence groups this as (!fenced) or (fenced and JAVA) or CLR or
                    // C. So thread safety is forced on whenever the function is unfenced or the
                    // language is CLR or C. It is forced off for a fenced function in any other
                    // language except OLE, whose value is left as it is.
                    if (!fenced || (fenced && funcLanguage == Language.JAVA ||
                        funcLanguage == Language.CLR || funcLanguage == Language.C))
                        threadSafe = true;
                    else if (funcLanguage != Language.OLE)
                        threadSafe = false;
                }
            }
        }

        /// <summary>
        /// Specifies whether additional last call is supplied when the SQL Table function's finish table function is to be called for a table function that will be executed using MQT math (when processing a CREATE TABLE LIKE query in an MQT, for example) as viewed by the designer in the IDE.
        /// </summary>
        [GlobalizedName("Final call")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(10)]
        [GlobalizedDescription("Keyword: [NO] FINAL CALL")]
        public bool FinalCall
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies whether a statement that references the function uses "MD" of cursor stability(CS) isolation level by default as viewed by the designer in the IDE.
        /// </summary>
        [GlobalizedName("Inherit isolation level with lock")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(11)]
        [GlobalizedDescription("Keyword: INHERIT ISOLATION LEVEL WITH/WITHOUT LOCK REQUEST")]
        public bool InheritIsolationLevelWithLock
        {
            get;
            set;
        }

        private bool inheritSpecialRegisters = true;
        /// <summary>
        /// Specifies the setting of the SQL special registers is to be set to something specific causing it to be inherited from the statement, as viewed by the designer in the IDE.
        /// </summary>
        [GlobalizedName("Inherit special registers")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(12)]
        [GlobalizedDescription("Keyword: INHERIT SPECIAL REGISTERS")]
        public bool InheritSpecialRegisters
        {
            get { return inheritSpecialRegisters; }
            set { inheritSpecialRegisters = value; }
        }

        /// <summary>
        /// -1 is the value before any scratchpad length has been set.
        /// </summary>
        private int scratchPadLength = -1;
        /// <summary>
        /// Specifies 'non-persistent' memory to be made available to the C and Olé external functions/methods as well as the ARRAY C external function as viewed by the designer in the IDE.
        /// </summary>
        [GlobalizedName("Scratchpad length")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(13)]
        [GlobalizedDescription("Keyword: [NO] SCRATCHPAD")]
        public int ScratchPadLength
        {
            get { return scratchPadLength; }
            set { scratchPadLength = value; }
        }

        /// <summary>
        /// Specifies an aggregate function with EXTERNAL NO SCRATCHPAD causes the function to be executed as an inline OLAP function, which is much faster than an aggregate function with the non-inlined OLAP code.
        /// </summary>
        [GlobalizedName("No Scratchpad")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(14)]
        [GlobalizedDescription("Keyword: [NO] SCRATCHPAD")]
        public bool NoScratchpad
        {
            get { return noScratchpad; }
            set { noScratchpad = value; }
        }

        private bool noScratchpad = false;

        private bool threadSafe = true;
        /// <summary>
        /// Displays whether or not the function is considered "thread-safe", as viewed by the designer in the IDE.
        /// </summary>
        [GlobalizedName("Threadsafe")]
        [GlobalizedCategory("Execution Info")]
        [PropertyOrder(15)]
        [GlobalizedDescription("Keyword: [NOT] THREADSAFE")]
        public bool Threadsafe
        {
            get { return threadSafe; }
            set { threadSafe = value; }
        }

        /// <summary>
        /// Determines if the specified property is relevant to the function form and database version as viewed by the designer in the IDE.
        /// </summary>
        /// <param name="property">The property to be filtered.</param>
        /// <returns>A value specifying if the property is relevant to the function form and database version.</returns>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            // Filtering goes by property name only, so the string overload below serves both the
            // grid and callers outside it.
            return PropertyFilter(property.Name);
        }

        /// <summary>
        /// Determines if the specified property is relevant to the function form and database version as viewed by the designer in the IDE.
        /// </summary>
        /// <param name="name">The property to be filtered.</param>
        /// <returns>A value specifying if the property is relevant to the function form and database version.</returns>
        public bool PropertyFilter(string name)
        {
            // Switch cases compare against the property names as strings. Renaming a property
            // without updating its case makes the property fall through to the default and always
            // be shown.
            Quest.Toad.Db.DatabaseVersion dbVersion = Connection.Version;
            switch (name)
            {
                case "ParamStyle":
                    // OLEDB functions hide most execution settings. The OLEDB check below repeats
                    // this for each group.
                    return (functionType == FunctionTypeEnum.External_Scalar
                        || functionType == FunctionTypeEnum.External_Table) && funcLanguage != Language.OLEDB;
                case "Cardinality":
                    return functionType == FunctionTypeEnum.External_Table;
                case "ParamCCSIDType":
                    return functionType != FunctionTypeEnum.Template && functionType != FunctionTypeEnum.PLSQL &&
                        functionType != FunctionTypeEnum.AggregateInterface && funcLanguage != Language.OLEDB;
                case "ScratchPadLength":
                case "DBInfo":
                case "Fenced":
                case "TransformGroup":
                    return (functionType == FunctionTypeEnum.External_Scalar
                        || functionType == FunctionTypeEnum.External_Table) && funcLanguage != Language.OLEDB;
                case "FinalCall":
                case "AllowParallel":
                    return (functionType == FunctionTypeEnum.External_Scalar ||
                        functionType == FunctionTypeEnum.External_Table || functionType == FunctionTypeEnum.AggregateInterface) && funcLanguage != Language.OLEDB;
                case "ExternalName":
                case "FuncLanguage":
                    return functionType == FunctionTypeEnum.External_Scalar
                        || functionType == FunctionTypeEnum.External_Table;
                case "CallNullInput":
                    return functionType != FunctionTypeEnum.Sourced &&
                           functionType != FunctionTypeEnum.Template &&
                           functionType != FunctionTypeEnum.PLSQL;
                case "InheritSpecialRegisters":
                    return functionType != FunctionTypeEnum.Sourced &&
                           functionType != FunctionTypeEnum.Template &&
                           functionType != FunctionTypeEnum.PLSQL && functionType != FunctionTypeEnum.AggregateInterface && funcLanguage != Language.OLEDB;
                case "SQLData":
                    return functionType != FunctionTypeEnum.Sourced &&
                           functionType != FunctionTypeEnum.Template && funcLanguage != Language.OLEDB;
                case "SourceSpecific":
                case "SourceSchema":
                    return functionType == FunctionTypeEnum.Sourced;
                case "Deterministic":
                case "ExternalAction":
                    return functionType != FunctionTypeEnum.Sourced &&
                        functionType != FunctionTypeEnum.PLSQL;
                case "InheritIsolationLevelWithLock":
                    // Shown only when the database major version is 9 or higher, and then only for
                    // SQL scalar, table and row types.
                    if (dbVersion.Major < 9)
                        return false;
                    else
                        return functionType == FunctionTypeEnum.SQL_Table ||
                               functionType == FunctionTypeEnum.SQL_Scalar ||
                                functionType == FunctionTypeEnum.SQL_Row;
                case "Threadsafe":
                    if ((functionType != FunctionTypeEnum.External_Scalar && functionType != FunctionTypeEnum.External_Table) || (funcLanguage == Language.OLE || funcLanguage == Language.OLEDB))
                        return false;
                    return true;
                case "Comment":
                    // Comment and Published are mutually exclusive. Comment is shown only outside
                    // a module, and Published only inside one.
                    return String.IsNullOrEmpty(Module);
                case "Published":
                    return !String.IsNullOrEmpty(Module);
                case "SpecificName":
                    return functionType != FunctionTypeEnum.PLSQL;
                case "Secured":
                    // Shown only when the major version is 10 or higher, and for every type except
                    // Sourced, Template and PL/SQL.
                    if (dbVersion.Major < 10)
                        return false;
                    else
                        return functionType == FunctionTypeEnum.SQL_Scalar ||
                               functionType == FunctionTypeEnum.SQL_Row ||
                                functionType == FunctionTypeEnum.SQL_Table ||
                                functionType == FunctionTypeEnum.External_Scalar ||
                                functionType == FunctionTypeEnum.External_Table ||
                                functionType == FunctionTypeEnum.AggregateInterface;
                // This case name matches no property of this class; the data access setting is
                // filtered under "SQLData" above.
                case "DataAccessClass":
                    return functionType != FunctionTypeEnum.AggregateInterface;
                case "NoScratchpad":
                    return functionType == FunctionTypeEnum.AggregateInterface;
                case "ModuleName":
                    return functionType == FunctionTypeEnum.AggregateInterface;
            }
            // Any name not listed here is always shown.
            return true;
        }

        /// <summary>
        /// Determines if the specified property has an input control in the properties grid as viewed by the designer in the IDE.
        /// </summary>
        /// <param name="property">The property to be filtered.</param>
        /// <returns>A value specifying if the property has an input control in the properties grid.</returns>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "ParamStyle":
                    return funcLanguage != Language.JAVA;
                case "ParamCCSIDType":
                    return funcLanguage == Language.CLR ||
                            funcLanguage == Language.JAVA ||
                            funcLanguage == Language.OLE;
                case "SQLData":
                    // Locked while an external table function allows parallel. The AllowParallel
                    // setter has already fixed it to NO SQL.
                    return (functionType == FunctionTypeEnum.External_Table && allowParallel == Parallel.YES);
                case "DBInfo":
                    // DBInfo is locked for OLE, and for external scalar functions using the JAVA
                    // style, matching the values the setters force.
                    if ((functionType != FunctionTypeEnum.External_Scalar && functionType != FunctionTypeEnum.External_Table))
                        return false;
                    else if (funcLanguage == Language.OLE || (functionType == FunctionTypeEnum.External_Scalar && paramStyle == ParamStyleEnum.JAVA))
                        return true;
                    return false;
                case "Fenced":
                    // OLE and CLR are always fenced (see the FuncLanguage setter), so the value
                    // cannot be changed.
                    return funcLanguage == Language.OLE || funcLanguage == Language.CLR;
                case "InheritSpecialRegisters":
                    // Always read-only: it is shown for several types but never editable in the
                    // grid.
                    return true;
                case "SourceSpecific":
                    // A source function can be picked only after a source schema, because its list
                    // and LoadSourceInfo both depend on the schema.
                    return sourceSchema == null;
                case "Threadsafe":
                    // Unfenced functions are always thread-safe (see the Fenced setter), so the
                    // flag is locked then.
                    return !fenced;
            }
            // Every property not listed here stays editable.
            return false;
        }
    }
}
