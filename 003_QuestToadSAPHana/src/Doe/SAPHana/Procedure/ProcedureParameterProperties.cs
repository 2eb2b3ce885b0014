/*
 * Models one procedure parameter for a property grid, plus a collection that turns the parameters
 * into the parenthesised parameter list of a procedure definition. Each parameter loads its SQL
 * type list and table type list on first use, through its trl's connection and schema. It defaults
 * SqlType and TableType to the first entry found. PropertyFilter shows or hides fields by the
 * chosen direction and data type. For Length, Precision and Scale it also records visibility flags
 * that ParameterSql later reads, so the generated SQL depends on the grid having filtered the
 * properties or on SqlType having been set. The collection names unnamed parameters param_N as
 * they are inserted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAPHana.Doe.SAPHana.Parameter;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Procedure
{
    /// <summary>
    ///  Represents the properties object of a Procedure's Parameter.
    ///  There are getters/setter's for each property in this class
    ///  and the Appropriate attributes for each property.
    /// </summary>
    public class ProcedureParameterProperties : GlobalizedObject
    {

    #region Properties

        /// <summary>
        /// Created on the first read of DataTypeList and reused afterwards.
        /// </summary>
        private ITrl _dataTypeList;
        private ITrl tableType = null;
        private ITrl sqlType = null;
        private readonly ITrl trl;
        private readonly IConnection connection;
        private int length;
        private int precision;
        private int scale;
        /// <summary>
        /// These three flags are set by the SqlType setter and refreshed by PropertyFilter, and
        /// ParameterSql reads them. The setter only turns them on; only PropertyFilter can turn
        /// them off again.
        /// </summary>
        private bool lengthVisible = false;
        private bool precisionVisible = false;
        private bool scaleVisible = false;
        private Parameter.ParameterInOut m_ParameterInOut;
        private Parameter.ParameterDataType m_ParameterDataType;
        /// <summary>
        /// Filled once, on the first read of TableTypeList, with the schema's table types and then
        /// its tables.
        /// </summary>
        private TrlCollection _tableList;

        /// <summary>
        /// ProcedureParameterProperties constructor
        /// </summary>
        public ProcedureParameterProperties(ITrl trl)
    {
            this.trl = trl;
            connection = trl.Connection;
    }

        /// <summary>
        /// Gets/Sets the value of ProcedureParameterProperties's property
        /// </summary>
        [GlobalizedName("Name of Parameter")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Name of parameter.")]
        [DisplayName("Parameter Name")]
        public string ParameterName { get; set; }

        /// <summary>
        /// Gets/Sets the value of ProcedureParameterProperties's ParameterInOut property
        /// </summary>
        [GlobalizedName("Parameter InOut Type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(2)]
        [GlobalizedDescription("A procedure parameter with associated data type..")]
        [PropertyChange(true)]
        public ParameterInOut ParameterInOut
        {
            get { return m_ParameterInOut; }
            set
            {
                m_ParameterInOut = value;
                // INOUT forces an SQL type. PropertyFilter also hides ParameterDataType for INOUT,
                // so the grid cannot switch it back while the direction stays INOUT.
                if (value == ParameterInOut.INOUT)
                {
                    ParameterDataType = ParameterDataType.SQL_TYPE;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the value of ProcedureParameterProperties's ParameterDataType property
        /// </summary>
        [GlobalizedName("Parameter Data Type")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Parameter Data Type.")]
        [PropertyChange(true)]
        public ParameterDataType ParameterDataType
        {
            get { return m_ParameterDataType; }
            set { m_ParameterDataType = value; }
        }
        [Browsable(false)]
        public string ParameterDataTypeGrid
        {
            get
            {
                var result = ParameterDataType;
                switch (result)
                {
                    // Two values get readable labels; any other value shows its enum name.
                    case ParameterDataType.SQL_TYPE:
                        return "Sql Type";
                    case ParameterDataType.TABLE_TYPE:
                        return "Table Type";
                    default:
                        return ParameterDataType.ToString();
                }
            }
        }
        [Browsable(false)]
        public string DataType
        {
            get
            {
                var result = string.Empty;
                // The table type is used only for a TABLE_TYPE parameter that is not INOUT. Every
                // other case takes the SQL type's name. An unset table type or SQL type yields an
                // empty string.
                if (ParameterDataType == ParameterDataType.TABLE_TYPE && ParameterInOut != ParameterInOut.INOUT)
                {
                    if (TableType != null)
                        result = TrlScheme.ObjectName(TableType);
                }
                else
                    result = SqlType == null ? string.Empty : SqlType.Name;
                return result;
            }
        }

        /// <summary>
        /// Gets/Sets the value of ProcedureParameterProperties's property
        /// </summary>
        [TrlEditor("DataTypeList", TrlDisplayType.Normal)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("Sql Type")]
        [GlobalizedCategory(" General")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [GlobalizedDescription("The parameter sql type.")]
        public ITrl SqlType
        {
            get
            {
                // The first read picks the first entry of the data type list, or null when that
                // list is empty.
                if (this.sqlType == null)
                {
                    // DataTypeList is virtual, so an override must still return a DataTypeListTrl
                    // for this cast to succeed.
                    DataTypeListTrl dataTypeListTrl = (DataTypeListTrl)DataTypeList;
                    TrlCollection dataTypeTrlCollection = dataTypeListTrl.GetTrls() ;
                    this.sqlType = dataTypeTrlCollection.Count > 0 ? dataTypeTrlCollection[0] : null;
                }
                return this.sqlType;
            }
            set
            {
                // Only a real change updates the flags and raises OnPropertiesUpdated, so
                // assigning the current type again does nothing.
                if (this.sqlType != value)
                {
                    this.sqlType = value;
                    // Any value assigned here must be a DataTypeTrl for these casts to succeed.
                    if (((DataTypeTrl)this.sqlType).VariableLength)
                    {
                        this.lengthVisible = true;
                    }
                    if (((DataTypeTrl)this.sqlType).Precision.HasValue)
                    {
                        this.precisionVisible = true;
                    }
                    if (((DataTypeTrl)this.sqlType).Scale.HasValue)
                    {
                        this.scaleVisible = true;
                    }
                    // Raised after the flags change, so listeners see the new type together with
                    // its flags.
                    this.OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        [Browsable(false)]
        public virtual ITrl DataTypeList
        {
            get
            {
                if (_dataTypeList == null)
                {
                    // The list is built from the parameter's schema and connection, using the data
                    // type query from InitSql.
                    _dataTypeList = new DataTypeListTrl(trl.Parser.Schema, connection,
                        InitSql.ListRowDataTypes);
                }
                return _dataTypeList;
            }
        }
        [Browsable(false)]
        public string Schema => trl.Parser.Schema;

        /// <summary>
        /// Gets/Sets the value of ProcedureParameterProperties's property
        /// </summary>
        [TrlEditor("TableTypeList", TrlDisplayType.MultiColumnSqlEditor)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("Table Type")]
        [GlobalizedCategory(" General")]
        [PropertyChange(true)]
        [PropertyOrder(5)]
        [GlobalizedDescription("Table type.")]
        public ITrl TableType
        {
            get
            {
                // Defaults to the first table type or table found. It stays null when neither
                // exists, and it is looked up again on each read while null.
                if (tableType == null)
                {
                    if (TableTypeList != null && TableTypeList.GetTrls().Count > 0)
                        tableType = TableTypeList.GetTrls()[0];
                }
                return this.tableType;
            }
            set
            {
                if (tableType != value)
                {
                    tableType = value;
                }
            }
        }

        [Browsable(false)]
        public virtual TrlCollection TableTypeList
        {
            get
            {
                if (_tableList == null)
                {
                    // Table types are added before tables, so the default TableType is a table
                    // type whenever the schema has one.
                    _tableList = new TrlCollection();
                    // The table type query takes the schema as its single argument.
                    ITrl tableTypes = new TableTypeListTrl(trl.Parser.Schema, connection,
                        TableTypeListTrl.ListTableTypesBySchema,
                        new object[] {trl.Parser.Schema});

                    ITrl tableSource = new TableListTrl(trl.Parser.Schema, connection);
                    if (tableTypes != null && tableTypes.GetTrls().Count > 0)
                        _tableList.AddRange(tableTypes.GetTrls());

                    if (tableSource != null && tableSource.GetTrls().Count > 0)
                        _tableList.AddRange(tableSource.GetTrls());
                }
                return _tableList;
            }
        }


        /// <summary>
        /// Gets/Sets the value of ProcedureParameterProperties's property
        /// </summary>
        [GlobalizedName("Length")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(5)]
        [GlobalizedDescription("The length of the column.")]
        public int Length
        {
            get
            {
                return this.length;
            }
            set
            {
                this.length = value;
            }
        }
        [Browsable(false)]
        public bool LengthVisible => this.lengthVisible;

        /// <summary>
        /// Gets/Sets the value of ProcedureParameterProperties's property
        /// </summary>
        [GlobalizedName("Precision")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(6)]
        [GlobalizedDescription("The precision of the column.")]
        public int Precision
        {
            get
            {
                return this.precision;
            }
            set
            {
                this.precision = value;
            }
        }

        [Browsable(false)]
        public bool PrecisionVisible => this.precisionVisible;

        /// <summary>
        /// Gets/Sets the value of ProcedureParameterProperties's property
        /// </summary>
        [GlobalizedName("Scale")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(6)]
        [GlobalizedDescription("The scale of the column.")]
        public int Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }

        [Browsable(false)]
        public bool ScaleVisible => this.scaleVisible;

        /// <summary>
        /// Runs for each property the grid asks about. For Length, Precision and Scale it also
        /// stores the answer in the flags that ParameterSql uses.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {

                case "Length":
                    lengthVisible = LengthRequiredDataType();
                    return lengthVisible;
                case "Precision":
                    precisionVisible = PrecisionRequiredDataType();
                    return precisionVisible;
                case "Scale":
                    scaleVisible = ScaleRequiredDataType();
                    return scaleVisible;
                // ParameterDataType decides which one of SqlType and TableType is shown.
                case "SqlType":
                    return ParameterDataType == ParameterDataType.SQL_TYPE;
                case "TableType":
                    return ParameterDataType == ParameterDataType.TABLE_TYPE;
                case "ParameterDataType":
                    return !(ParameterInOut == ParameterInOut.INOUT);
            }

            return true;
        }

        /// <summary>
        /// Reads SqlType, which can trigger loading the data type list. A user type never asks for
        /// a length.
        /// </summary>
        private bool LengthRequiredDataType()
        {
            var datatypeTrl = ((DataTypeTrl)SqlType);
            return !datatypeTrl.IsUserType && datatypeTrl.VariableLength;
        }

        /// <summary>
        /// A user type never shows precision; any other type shows it when its DataTypeTrl reports
        /// a precision value.
        /// </summary>
        private bool PrecisionRequiredDataType()
        {
            var datatypeTrl = ((DataTypeTrl)SqlType);
            if (datatypeTrl.IsUserType)
            {
                return false;
            }
            return datatypeTrl.Precision.HasValue;
        }

        /// <summary>
        /// Same rule as for precision, applied to the scale value.
        /// </summary>
        private bool ScaleRequiredDataType()
        {
            var datatypeTrl = ((DataTypeTrl)SqlType);
            if (datatypeTrl.IsUserType)
            {
                return false;
            }
            return datatypeTrl.Scale.HasValue;
        }

    #endregion
    }

    /// <summary>
    /// Observable list of parameters that fills in missing names on insert and renders the whole
    /// list as parameter SQL.
    /// </summary>
    public class ProcedureParameterCollection : ObservableCollection<ProcedureParameterProperties>
    {
        protected override void InsertItem(int index, ProcedureParameterProperties item)
        {
            // Only null or empty names are replaced; a supplied name is kept even if it matches
            // another parameter's.
            if (string.IsNullOrEmpty(item.ParameterName))
            {
                item.ParameterName = GetNewParameterName();
            }
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Counts up from 1 and restarts the scan after each match, until no parameter has that
        /// name. Example: with param_1 and param_3 present, 1 matches and becomes 2, the rescan
        /// finds no param_2, and param_2 is returned.
        /// </summary>
        protected virtual string GetNewParameterName()
        {
            int nameNumber = 1;
            bool duplicate = true;
            while (duplicate)
            {
                duplicate = false;
                foreach (ProcedureParameterProperties property in this)
                {
                    if (property.ParameterName == String.Format("param_{0}", nameNumber))
                    {
                        nameNumber = nameNumber + 1;
                        duplicate = true;
                        break;
                    }
                }
            }
            return String.Format("param_{0}", nameNumber);
        }

        public string ParameterSql
        {
            get
            {
                string schemaSql = string.Empty;
                // An empty collection yields an empty string, not "()".
                if (this.Count > 0)
                {
                    schemaSql += "(";
                    string parameterName;
                    string dataType;
                    foreach (ProcedureParameterProperties item in this)
                    {
                        parameterName = item.ParameterName;
                        dataType = item.DataType;
                        // The direction is written as its enum member name, followed by a space.
                        schemaSql += Enum.GetName(typeof(ParameterInOut),  item.ParameterInOut) + " ";
                        // Same table type rule as DataType, so size suffixes are written only for
                        // SQL types.
                        bool isTableType = item.ParameterDataType == ParameterDataType.TABLE_TYPE && item.ParameterInOut != ParameterInOut.INOUT;
                        // Length takes priority; precision is written only together with scale.
                        // Example: with both precision and scale flags set and no length flag,
                        // Precision 10 and Scale 2 give "name type(10,2)". With only the precision
                        // flag set, no suffix is written.
                        if (item.LengthVisible && !isTableType)
                        {
                            schemaSql = schemaSql + parameterName + " " + dataType + "(" + item.Length + ")";
                        }
                        else if (item.PrecisionVisible && item.ScaleVisible && !isTableType)
                        {
                            schemaSql = schemaSql + parameterName + " " + dataType + "(" + item.Precision + "," + item.Scale + ")";
                        }
                        else
                        {
                            schemaSql = schemaSql + parameterName + " " + dataType;
                        }
                        schemaSql += ",";
                    }
                    // Every entry ends with a comma, so the last one is trimmed before closing.
                    // Example: entries "A," and "B," become "(A,B)".
                    schemaSql = schemaSql.TrimEnd(',') + ")";
                }
                return schemaSql;
            }
        }
        public ProcedureParameterCollection()
        {

        }
    }
}
