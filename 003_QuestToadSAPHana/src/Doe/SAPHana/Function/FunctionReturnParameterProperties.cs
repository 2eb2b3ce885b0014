/*
 * Holds the settings of a SAP HANA function's return parameter for a property grid and turns them
 * into SQL text. The parameter is either a single SQL type, with a name, a data type and optional
 * length, precision and scale, or a table type, which is a list of columns. PropertyFilter decides
 * which properties the grid shows, using ParameterDataType and the chosen DataType, and stores the
 * results in the flags that the *Visible getters return. The setters of ParameterName,
 * ParameterDataType, TableTypeColumns and DataType raise OnPropertiesUpdated, while Length,
 * Precision and Scale change silently. ParameterSQL reads the current state when called, so it
 * reflects whatever was set last.
 */
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui;
using Quest.Toad.SAP;
using Quest.Toad.SAPHana.Doe.Common.Column;
using Quest.Toad.SAPHana.Doe.SAPHana.Parameter;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Function {
    /// <summary>
    /// Implements IEditable. Editable always reports true and ignores assignments.
    /// </summary>
    public sealed class FunctionReturnParameterProperties : GlobalizedObject, IEditable {
        // GUI variables
        private string _parameterName;
        /// <summary>
        /// Stays null until DataType is first read, which then fills in a default, or until it is
        /// assigned.
        /// </summary>
        private ITrl dataType;

        // a non visual variables
        private ITrl trl;
        /// <summary>
        /// Taken from the trl at construction and used only to build the data type list.
        /// </summary>
        private Db.IConnection connection;
        private int length;
        private int precision;
        private int scale;
        /// <summary>
        /// These three flags are set to true by the DataType setter but are cleared only when
        /// PropertyFilter recomputes them.
        /// </summary>
        private bool lengthVisible;
        private bool precisionVisible;
        private bool scaleVisible;
        /// <summary>
        /// Until this is assigned a different value, the three flags below keep their false
        /// defaults, unless PropertyFilter runs first.
        /// </summary>
        private ParameterDataType parameterDataType;
        private bool nameOfParameterVisible;
        private bool ttyVisible;
        private bool dataTypeVisible;
        private ColumnCollection tableTypeColumns = new ColumnCollection();
        public FunctionReturnParameterProperties(ITrl trl)
        {
            this.trl = trl;
            this.connection = trl.Connection;
            // Seeds the collection with one column, so a table type starts with one editable
            // column instead of an empty list.
            this.tableTypeColumns.Add(new ColumnProperties(trl));
        }
        [Browsable(false)]
        public ITrl Trl
        {
            get { return trl; }
        }
        [GlobalizedName("Name of Parameter")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Name of parameter.")]
        [DisplayName("Parameter Name")]
        public string ParameterName
        {
            get
            {
                return _parameterName;
            }
            set
            {
                _parameterName = value;
                OnPropertiesUpdated(this, new EventArgs());
            }
        }

        [Browsable(false)]
        public string ParameterNameGrid
        {
            get
            {
                // Grid text for the name column: the real name for an SQL type, a placeholder for
                // a table type, and an empty string for any other enum value.
                switch (ParameterDataType)
                {
                    case ParameterDataType.SQL_TYPE: return ParameterName;
                    case ParameterDataType.TABLE_TYPE: return "[empty]";
                }
                return string.Empty;
            }
        }

        [Browsable(false)]
        public bool NameOfParameterVisible
        {
            get { return nameOfParameterVisible; }
        }

        [GlobalizedName("Type of Parameter")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Type of parameter.")]
        [DisplayName("Parameter type")]
        public ParameterDataType ParameterDataType
        {
            get
            {
                return parameterDataType;
            }
            set
            {
                // Assigning the current value again does nothing and raises no event.
                if (parameterDataType != value)
                {
                    parameterDataType = value;
                    // An SQL type shows the name and data type, and any other type shows the table
                    // columns. PropertyFilter applies the same rule again when the grid asks.
                    nameOfParameterVisible = (parameterDataType == ParameterDataType.SQL_TYPE);
                    dataTypeVisible = (parameterDataType == ParameterDataType.SQL_TYPE);
                    ttyVisible = (parameterDataType != ParameterDataType.SQL_TYPE);
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [Browsable(false)]
        public string ParameterDataTypeGrid
        {
            get
            {
                ParameterDataType v = ParameterDataType;
                switch (v)
                {
                    case ParameterDataType.SQL_TYPE: return "Sql Type";
                    case ParameterDataType.TABLE_TYPE: return "Table Type";
                    // Any enum value not listed falls back to its own member name.
                    default: return ParameterDataType.ToString();
                }
            }
        }

        [GlobalizedName("Table type columns")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Table type columns.")]
        [DisplayName("Table type columns")]
        [TypeConverter(typeof(ColumnCollectionConverter))]
        [Editor(typeof(TableTypeColumnEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ColumnCollection TableTypeColumns
        {
            get
            {
                return tableTypeColumns;
            }
            set
            {
                // Replaces the whole collection reference and then notifies listeners.
                tableTypeColumns = value;
                OnPropertiesUpdated(this, new EventArgs());
            }
        }

        [Browsable(false)]
        public bool TTYVisible
        {
            get { return ttyVisible; }
        }

        [TrlEditor("DataTypeList", TrlDisplayType.ActiveRowsOnly)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Data Type")]
        [GlobalizedCategory(" General")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [GlobalizedDescription("The column data type.")]
        public ITrl DataType
        {
            get
            {
                // On first read this picks the first entry of a freshly built data type list as
                // the default. It assumes that list has at least one entry.
                if (dataType == null)
                {
                    DataTypeListTrl dataTypeList = (DataTypeListTrl)DataTypeList;
                    dataType = dataTypeList.GetTrls()[0];
                }
                return dataType;
            }
            set
            {
                if (dataType != value)
                {
                    dataType = value;
                    // The value is cast to DataTypeTrl, so any other ITrl assigned here will
                    // throw. The flags can only turn on in this setter.
                    if (((DataTypeTrl)dataType).VariableLength)
                    {
                        lengthVisible = true;
                    }
                    if (((DataTypeTrl)dataType).Precision.HasValue)
                    {
                        precisionVisible = true;
                    }
                    if (((DataTypeTrl)dataType).Scale.HasValue)
                    {
                        scaleVisible = true;
                    }
                    // Raised only when the value actually changed.
                    OnPropertiesUpdated(this, new System.EventArgs());
                }
            }

        }

        [Browsable(false)]
        public bool DataTypeVisible
        {
            get { return dataTypeVisible; }
        }
        [Browsable(false)]
        public ITrl DataTypeList
        {
            get
            {
                // Each read builds a new list from the parser's schema and the stored connection.
                // It is not cached.
                return new DataTypeListTrl(trl.Parser.Schema, connection);
            }
        }
        [Browsable(false)]
        public string TypeColumns
        {
            get
            {
                ParameterDataType v = ParameterDataType;
                switch (v)
                {
                    // Reading DataType here can trigger the lazy default, so this never returns
                    // null for an SQL type.
                    case ParameterDataType.SQL_TYPE: return this.DataType.Name;
                    // For a table type, the columns are rendered through the collection's own
                    // string conversion.
                    case ParameterDataType.TABLE_TYPE: return ColumnCollection.ConvertToString(tableTypeColumns);
                }
                return string.Empty;
            }
        }

        [GlobalizedName("Length")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(5)]
        [GlobalizedDescription("The length of the column.")]
        public int Length
        {
            get
            {
                return length;
            }
            set
            {
                // No update event is raised, so listeners only see this value when something else
                // triggers a refresh. The same holds for Precision and Scale.
                this.length = value;
            }
        }

        [Browsable(false)]
        public bool LengthVisible
        {
            get
            {
                return lengthVisible;
            }
        }

        [GlobalizedName("Precision")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(6)]
        [GlobalizedDescription("The precision of the column.")]
        public int Precision
        {
            get
            {
                return precision;
            }
            set
            {
                precision = value;
            }
        }

        [Browsable(false)]
        public bool PrecisionVisible
        {
            get
            {
                return precisionVisible;
            }
        }

        [GlobalizedName("Scale")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(7)]
        [GlobalizedDescription("The scale of the column.")]
        public int Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        [Browsable(false)]
        public bool ScaleVisible
        {
            get
            {
                return scaleVisible;
            }
        }

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            // Called for each property descriptor the grid considers. The return value decides
            // visibility, and it is also cached in the matching *Visible flag.
            switch (oProp.Name)
            {
                case "Length":
                    // Length is shown only for a built-in type that has variable length. A user
                    // type hides it.
                    lengthVisible = this.LengthRequiredDataType();
                    return lengthVisible;
                case "Precision":
                    // Precision and scale are shown when the selected built-in type defines them,
                    // as computed by the helpers below.
                    precisionVisible = this.PrecisionRequiredDataType();
                    return precisionVisible;
                case "Scale":
                    scaleVisible = this.ScaleRequiredDataType();
                    return scaleVisible;
                case "ParameterName":
                    nameOfParameterVisible = (parameterDataType == ParameterDataType.SQL_TYPE);
                    return nameOfParameterVisible;
                case "DataType":
                    dataTypeVisible = (parameterDataType == ParameterDataType.SQL_TYPE);
                    return dataTypeVisible;
                case "TableTypeColumns":
                    ttyVisible = (parameterDataType != ParameterDataType.SQL_TYPE);
                    return ttyVisible;
            }
            // Properties not listed here are always shown.
            return true;
        }

        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            // ParameterDataType is always read-only in the grid. Other properties defer to the
            // base rule.
            if (oProp.Name.Equals("ParameterDataType")) return true;
            return base.ForceReadOnly(oProp);
        }

        private bool LengthRequiredDataType()
        {
            // Uses the DataType getter, so it may pick the default type if none has been chosen
            // yet.
            DataTypeTrl userTypeTrl = (DataTypeTrl)this.DataType;
            return (userTypeTrl.IsUserType == false && userTypeTrl.VariableLength == true);
        }

        private bool PrecisionRequiredDataType()
        {
            DataTypeTrl dataTypeTrl = (DataTypeTrl)this.DataType;
            // User types never expose precision or scale, whatever the underlying type reports.
            if (dataTypeTrl.IsUserType) return false;
            return dataTypeTrl.Precision.HasValue;
        }

        private bool ScaleRequiredDataType()
        {
            DataTypeTrl dataTypeTrl = (DataTypeTrl)this.DataType;
            if (dataTypeTrl.IsUserType) return false;
            return dataTypeTrl.Scale.HasValue;
        }

        public string ParameterSQL()
        {
            // Builds the text in order: name and space for an SQL type, then "TABLE(" for a table
            // type, then the type or the columns, then ")" for a table type.
            string sql = string.Empty;
            if (ParameterDataType == ParameterDataType.SQL_TYPE)
            {
                sql += this.ParameterName + " ";
            }
            if (ParameterDataType == ParameterDataType.TABLE_TYPE) sql += "TABLE(";
            if (ParameterDataType == ParameterDataType.SQL_TYPE)
            {
                string dataType = this.DataType.Name;
                // The matched type names get a size suffix. For example, decimal with precision 10
                // and scale 2 becomes "decimal(10,2)", and varchar with length 20 becomes
                // "varchar(20)". Any other name is appended without a suffix.
                if (dataType.Equals("decimal", StringComparison.InvariantCultureIgnoreCase))
                    dataType += "(" + precision.ToString() + "," + scale.ToString() + ")";
                else if (dataType.Equals("varchar", StringComparison.InvariantCultureIgnoreCase))
                    dataType += "(" + length.ToString() + ")";
                else if (dataType.Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase))
                    dataType += "(" + length.ToString() + ")";
                else if (dataType.Equals("alphanum", StringComparison.InvariantCultureIgnoreCase))
                    dataType += "(" + length.ToString() + ")";
                else if (dataType.Equals("shorttext", StringComparison.InvariantCultureIgnoreCase))
                    dataType += "(" + length.ToString() + ")";
                else if (dataType.Equals("float", StringComparison.InvariantCultureIgnoreCase))
                    dataType += "(" + length.ToString() + ")";
                // Example: name "r" and type varchar with length 20 give "r varchar(20)".
                sql += dataType;
            }
            else if (ParameterDataType == ParameterDataType.TABLE_TYPE)
            {
                // Columns are joined with commas and no trailing comma. Two columns A and B give
                // "TABLE(" + A + "," + B + ")", where each part is that column's ToString.
                for (int i = 0; i < tableTypeColumns.Count; i++)
                {
                    ColumnProperties cp = tableTypeColumns[i];
                    sql += cp.ToString();
                    if (i + 1 < tableTypeColumns.Count)
                    {
                        sql += ",";
                    }
                }
            }
            // Closes the bracket opened for the table type. Any other enum value produces an empty
            // string.
            if (ParameterDataType == ParameterDataType.TABLE_TYPE) sql += ")";

            return sql;
        }

        [Browsable(false)]
        public bool Editable
        {
            get { return true; }
            // Assignments are ignored, so the object stays editable.
            set { }
        }
    }
}
