/*
 * Holds the editable properties of a DB2 global variable for a property grid, and converts between
 * them and a CNS2Datatype. The LUW constructor sorts the source data type into a base object kind.
 * It then fills either the built-in type editor (length, scale, LOB size unit, bit data) or the
 * schema, module and name of a user-defined type. The DataType getter does the reverse: it
 * rebuilds the type indicator, precision, subtype and custom node id from whatever is currently
 * edited. PropertyFilter hides entries that do not fit the chosen kind or the variable's module
 * membership. StringListConverter fills the schema, module and type name drop-downs by querying
 * the variable's connection.
 */
using Quest.Toad.DB2.Doe.VariableZOS;
namespace Quest.Toad.DB2.Doe.Variable
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Xml.Serialization;

    using DorleRia.Schema.Common.Pl;
    using DorleRia.Schema.Common.PlInterfaces;
    using DorleRia.Schema.DB2.DBModel;
    using Quest.Toad.Db;
    using Quest.Toad.DB2.Common;
    using Quest.Toad.DB2.Doe.Uddt;
    using Quest.Toad.DB2.Doe.UDDT;
    using Quest.Toad.DB2.Trl;
    using Quest.Toad.DB2.Trl.ArrayType;
    using Quest.Toad.DB2.Trl.CursorType;
    using Quest.Toad.DB2.Trl.DistinctType;
    using Quest.Toad.DB2.Trl.Module;
    using Quest.Toad.DB2.Trl.RowType;
    using Quest.Toad.DB2.Trl.StructuredType;
    using Quest.Toad.GlobalizedProperties;
    using Quest.Toad.Trl;

    /// <summary>
    /// Serialized under the element name Variable; DataType is marked XmlIgnore and is recomputed
    /// from the serialized fields each time it is read.
    /// </summary>
    [XmlRoot(ElementName = "Variable")]
    internal class VariableProperty : BaseObjectProperties
    {
        #region Constants
        private const string STR_GENERAL = " General";
        #endregion

        #region  Variables
        private BaseObjectEnum _baseObject;
        private string _typeSchema;
        private string _typeModule;
        private string _typeName;
        /// <summary>
        /// The DataType getter writes into this instance and returns it, so every read hands back
        /// the same object.
        /// </summary>
        private CNS2Datatype _dataType;

        private readonly BuiltInTypeProperty _builtInType = new BuiltInTypeProperty();
        private readonly VariableDefaultValueProperty _defaultValue = new VariableDefaultValueProperty();
        #endregion

        #region Constructors

        public VariableProperty()
        {
            // Runs on every construction path, since both other constructors chain to this one, so
            // the security label type is never offered in the built-in type list.
            BuiltInType.ExcludeType(BuildInType.DB2SecurityLabel);
        }

        public VariableProperty(IConnection connection)
            : this()
        {
            // PropertyFilter reads Connection.Version, and StringListConverter runs its list
            // queries through this connection.
            Connection = connection;
        }

        public VariableProperty(CNS2Variable_LUW obj, IConnection connection)
            : this(connection)
        {
            // The DataType getter later overwrites fields of _dataType, so it holds the result of
            // Clone rather than obj.SourceDataType itself.
            _dataType = obj.SourceDataType.Clone();
            // Any indicator not in these five cases, including STRUCTURED and every built-in
            // indicator, is treated as a built-in type.
            switch (obj.SourceDataType.TypeInd)
            {
                case DataTypeInd.ARRAY:
                    _baseObject = BaseObjectEnum.ArrayType;
                    break;
                case DataTypeInd.CURSOR:
                    _baseObject = BaseObjectEnum.CursorType;
                    break;
                case DataTypeInd.DISTINCT:
                    _baseObject = BaseObjectEnum.DistinctType;
                    break;
                case DataTypeInd.Row:
                    _baseObject = BaseObjectEnum.RowType;
                    break;
                case DataTypeInd.REF:
                    _baseObject = BaseObjectEnum.ReferenceType;
                    break;
                default:
                    _baseObject = BaseObjectEnum.BuiltInType;
                    break;
            }

            // A built-in kind with an Unknown indicator skips this block and falls to the Custom
            // check below, leaving the built-in editor at its defaults.
            if (_baseObject == BaseObjectEnum.BuiltInType && _dataType.TypeInd != DataTypeInd.Unknown)
            {
                // The indicator is converted through its enum name, so this only works where the
                // DataTypeInd name matches a name StringToBuildInType accepts.
                BuiltInType.ItemType = BuildInTypeConvertor.StringToBuildInType(_dataType.TypeInd.ToString());
                BuiltInType.Length = obj.SourceDataType.Precision;
                BuiltInType.Scale = (short)obj.SourceDataType.Scale;
                // LOB lengths are shown in the largest unit that divides them exactly: 1073741824
                // becomes 1 Gb, 5242880 becomes 5 Mb, and 1536 (1536 % 1024 is 512) stays 1536
                // with Measure unchanged.
                if (BuiltInType.ItemType == BuildInType.Clob || BuiltInType.ItemType == BuildInType.DBClob
                    || BuiltInType.ItemType == BuildInType.Blob)
                {
                    if (BuiltInType.Length % 1073741824 == 0)
                    {
                        BuiltInType.Length /= 1073741824;
                        BuiltInType.Measure = SizeUnit.Gb;
                    }
                    else if (BuiltInType.Length % 1048576 == 0)
                    {
                        BuiltInType.Length /= 1048576;
                        BuiltInType.Measure = SizeUnit.Mb;
                    }
                    else if (BuiltInType.Length % 1024 == 0)
                    {
                        BuiltInType.Length /= 1024;
                        BuiltInType.Measure = SizeUnit.Kb;
                    }
                }

                BuiltInType.ForBitData = obj.SourceDataType.Subtype == CNS2Datatype.SubtypeInd.FOR_BIT_DATA;
            }
            else if (obj.SourceDataType.Custom != null)
            {
                // The custom node's parent is the schema, unless that parent itself has a parent;
                // then the parent is a module and the grandparent is the schema.
                var id = obj.SourceDataType.Custom;
                TypeName = id.Name;
                TypeSchema = id.Parent.Name;
                if (id.Parent.Parent != null)
                {
                    // TypeSchema must be assigned before TypeModule, because the TypeSchema setter
                    // resets TypeModule to an empty string.
                    TypeSchema = id.Parent.Parent.Name;
                    TypeModule = id.Parent.Name;
                }
            }

            _defaultValue.DefaultOrConstant = obj.IsConstant ? VariableZOS.DefaultOrConstantEnum.Constant : VariableZOS.DefaultOrConstantEnum.Default;
            // A null Default is shown as Is Null = Yes; Value is assigned after DefaultIsNull, so
            // the Yes setter's clearing does not discard it.
            _defaultValue.DefaultIsNull = obj.Default == null ? NoYesEnum.Yes : NoYesEnum.No;
            _defaultValue.Value = obj.Default;

            // Module is set only when the parent is a module; PropertyFilter uses it to show
            // either Comment or Published, never both.
            Module = obj.Parent != null && obj.Parent.ItemType == SQLObject.Module ? obj.Parent.Name : null;
            Comment = obj.Comments;
            Published = obj.Published;
        }

        #endregion

        #region Custom Attributes

        [Browsable(false)]
        public string Module { get; set; }

        [GlobalizedName("Base Object"),
         GlobalizedCategory(STR_GENERAL),
         PropertyOrder(0),
         PropertyChange(true),
         Description("Base object of the global variable.")]

        public BaseObjectEnum BaseObject
        {
            get
            {
                return _baseObject;
            }
            set
            {
                _baseObject = value;
                // Changing the kind clears TypeName, so a name picked from the previous kind's
                // list is not carried over to the new kind.
                TypeName = String.Empty;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public CNS2Datatype DataType
        {
            get
            {
                // The indicator is recomputed from the current kind on every read: Array to ARRAY,
                // Cursor to CURSOR, Distinct to DISTINCT, Row to Row, and any other non-built-in
                // kind to REF.
                if (_baseObject != BaseObjectEnum.BuiltInType)
                {
                    _dataType.TypeInd = _baseObject == BaseObjectEnum.ArrayType
                        ? DataTypeInd.ARRAY
                        : _baseObject == BaseObjectEnum.CursorType
                            ? DataTypeInd.CURSOR
                            : _baseObject == BaseObjectEnum.DistinctType
                                ? DataTypeInd.DISTINCT
                                : _baseObject == BaseObjectEnum.RowType ? DataTypeInd.Row : DataTypeInd.REF;
                }
                else
                {
                    _dataType.TypeInd = BuildInTypeConvertor.BuildInTypeToDataTypeInd(BuiltInType.ItemType);
                }

                // Precision is taken from the built-in editor only for types IsPreciseType
                // accepts; otherwise it is 0. Scale and subtype are always copied from
                // BuiltInType, whatever the kind.
                if (CNS2Datatype.IsPreciseType(_dataType.BaseTypeInd))
                {
                    _dataType.Precision = BuiltInType.LengthInt;
                }
                else
                {
                    _dataType.Precision = 0;
                }

                _dataType.Scale = BuiltInType.Scale;
                _dataType.Subtype = BuiltInType.ForBitData ? CNS2Datatype.SubtypeInd.FOR_BIT_DATA : CNS2Datatype.SubtypeInd.NONE;

                // Only a null _typeName skips this step; the empty string left by the BaseObject
                // setter still passes.
                if (_baseObject != BaseObjectEnum.BuiltInType && _typeName != null)
                {
                    if (String.IsNullOrEmpty(TypeModule))
                    {
                        // Without a module, the type is referenced as schema plus name, and a null
                        // schema becomes an empty string.
                        _dataType.SetCustom(TypeSchema ?? String.Empty, TypeName);
                    }
                    else
                    {
                        // With a module, a three-level node id is built as schema, module, type.
                        // The type node is tagged StructuredType for REF or STRUCTURED and
                        // Distinct for every other indicator.
                        _dataType.Custom = NodeId.Create(TypeSchema, SQLObject.Schema, String.Empty)
                                           + NodeId.Create(TypeModule, SQLObject.Module, String.Empty)
                                           + NodeId.Create(
                                               TypeName,
                                               _dataType.TypeInd == DataTypeInd.REF || _dataType.TypeInd == DataTypeInd.STRUCTURED
                                                   ? SQLObject.StructuredType
                                                   : SQLObject.Distinct,
                                               String.Empty);
                    }
                }

                return _dataType;
            }
        }

        [GlobalizedName("Type Schema"),
         GlobalizedCategory(STR_GENERAL),
         PropertyOrder(10),
         TypeConverter(typeof(StringListConverter)),
         Description("Schema of the data type")]

        public string TypeSchema
        {
            get
            {
                return _typeSchema;
            }
            set
            {
                _typeSchema = value;
                // The module list depends on the schema (the converter queries modules by
                // TypeSchema), so a schema change discards the module choice.
                TypeModule = String.Empty;
            }
        }

        [GlobalizedName("Type Module"),
         GlobalizedCategory(STR_GENERAL),
         PropertyOrder(20),
         TypeConverter(typeof(StringListConverter)),
         Description("Module of the data type")]

        public string TypeModule
        {
            get
            {
                return _typeModule;
            }
            set
            {
                _typeModule = value;
            }
        }

        [GlobalizedName("Type Name"),
         GlobalizedCategory(STR_GENERAL),
         PropertyOrder(31),
         TypeConverter(typeof(StringListConverter)),
         Description("Name of the data type.")]

        public string TypeName
        {
            get
            {
                return _typeName;
            }
            set
            {
                _typeName = value;
            }
        }

        [GlobalizedName("Type"),
         GlobalizedCategory(STR_GENERAL),
         PropertyOrder(1),
         Description("Data type of the global variable.")]
        public BuiltInTypeProperty BuiltInType
        {
            get
            {
                return _builtInType;
            }
        }

        [GlobalizedName("Default"),
         GlobalizedCategory(STR_GENERAL),
         PropertyOrder(80),
         Description("Default value for the global variable.")]

        public VariableDefaultValueProperty DefaultValue
        {
            get
            {
                return _defaultValue;
            }
        }

        [GlobalizedName("Comment"),
         GlobalizedCategory(STR_GENERAL),
         PropertyOrder(90),
         Description("Comment for the global variable.")]
        public string Comment { get; set; }

        [GlobalizedName("Published"),
         GlobalizedCategory(STR_GENERAL),
         PropertyOrder(100)]
        public bool Published { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Returns whether the grid shows a property; names not listed here are always shown.
        /// TypeModule appears only for user types on connections newer than V97.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            string name = oProp.Name;
            if (name != null)
            {
                switch (name)
                {
                    case "BuiltInType":
                        return BaseObject == BaseObjectEnum.BuiltInType;

                    case "TypeSchema":
                    case "TypeName":
                        return BaseObject != BaseObjectEnum.BuiltInType;

                    case "TypeModule":
                        return BaseObject != BaseObjectEnum.BuiltInType && Connection.Version > Constants.Versions.V97;

                    case "Comment":
                        return String.IsNullOrEmpty(Module);

                    case "Published":
                        return !String.IsNullOrEmpty(Module);
                }
            }

            return true;
        }

        #endregion
    }

    /// <summary>
    /// Supplies drop-down values for the TypeSchema, TypeModule and TypeName properties of a
    /// VariableProperty instance.
    /// </summary>
    class StringListConverter : StringConverter
    {
        #region Public Methods
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Schema and module must be picked from the list, while TypeName also accepts typed text;
        /// any other property name is treated as exclusive.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            string name = context.PropertyDescriptor.Name;
            if (name != null)
            {
                switch (name)
                {
                    case "TypeSchema":
                    case "TypeModule":
                        return true;
                    case "TypeName":
                        return false;
                }
            }

            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The instance is assumed to be a VariableProperty; its connection and current schema
            // drive every query below.
            VariableProperty routine = context.Instance as VariableProperty;
            IConnection connection = routine.Connection;
            ArrayList standardValues = new ArrayList();
            // The list always starts with an empty entry, so a selection can be cleared.
            standardValues.Add("");
            string name = context.PropertyDescriptor.Name;
            if (name != null)
            {
                switch (name)
                {
                    case "TypeSchema":
                        SchemaListTrl schemas = new SchemaListTrl(
                            connection.TypeTrl.Location + "QUEST_SCHEMA_PLACE_HOLDER", connection);
                        foreach (var row in schemas.FastTable.Rows)
                        {
                            // Only the first column of each result row is used as the value.
                            standardValues.Add(row[0]);
                        }
                        break;

                    case "TypeModule":
                        // Modules are listed for the schema currently selected on the variable.
                        ModuleListTrl modules = new ModuleListTrl(connection, routine.TypeSchema);
                        foreach (var row in modules.FastTable.Rows)
                        {
                            standardValues.Add(row[0]);
                        }
                        break;

                    case "TypeName":

                        // With no schema selected, the type name list holds only the empty entry.
                        if (!string.IsNullOrEmpty(routine.TypeSchema))
                        {
                            TrlParser tParser = new TrlParser(connection.SchemaTrl);
                            tParser.Schema = routine.TypeSchema;
                            tParser.DatabaseObject = null;
                            ITrl oTrl = null;
                            // Each kind has its own list source; ReferenceType lists structured
                            // types.
                            switch (routine.BaseObject)
                            {
                                case BaseObjectEnum.ArrayType:
                                    oTrl = new ArrayTypeListTrl(connection, tParser.Schema);
                                    break;
                                case BaseObjectEnum.CursorType:
                                    oTrl = new CursorTypeListTrl(connection, tParser.Schema);
                                    break;
                                case BaseObjectEnum.DistinctType:
                                    oTrl = new DistinctTypeListTrl(connection, tParser.Schema);
                                    break;
                                case BaseObjectEnum.RowType:
                                    oTrl = new RowTypeListTrl(connection, tParser.Schema);
                                    break;
                                case BaseObjectEnum.ReferenceType:
                                    tParser.Type = "STRUCTUREDTYPE"; //To get only end user defined structured types
                                    oTrl = new StructuredTypeListTrl(tParser.Trl, tParser, connection);
                                    break;
                            }

                            foreach (var trlObj in oTrl.GetTrls())
                            {
                                // DisplayName of each listed type becomes the offered name.
                                standardValues.Add(trlObj.DisplayName());
                            }
                        }
                        break;
                }
            }

            return new StandardValuesCollection(standardValues);
        }
        #endregion
    }
}
