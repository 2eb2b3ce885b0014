/*
 * Holds one table type column (name, data type, length, precision, scale) for display in a
 * property grid. The data type decides which size fields are shown, and ParameterSQL renders the
 * column's type clause. The DataType setter marks the size fields visible, while PropertyFilter
 * recomputes their visibility each time the grid asks. The constructor takes the Trl that supplies
 * the schema and connection used to list data types.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl;
using Sap.Data.Hana;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Function {
    public sealed class TableTypeColumnProperties : GlobalizedObject {
        #region Properties
        ITrl dataType;
        ITrl trl;
        IConnection connection;
        int length;
        int precision;
        int scale;

        [PropertyOrder(1)]
        [GlobalizedDescription("Name of parameter.")]
        [GlobalizedName("Name of Parameter")]
        [GlobalizedCategory(" General")]
        [DisplayName("Parameter Name")]
        public string ParameterName { get; set; }

        [TrlEditor("DataTypeList", TrlDisplayType.SchemaType), Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [PropertyOrder(2)]
        [PropertyChange(true)]
        [GlobalizedDescription("The column data type.")]
        [GlobalizedName("Data Type")]
        [GlobalizedCategory(" General")]
        public ITrl DataType {
            // Until a type is set, the getter stores and returns the first entry of a freshly
            // built type list, which therefore must not be empty.
            get {
                if (this.dataType == null) {
                    DataTypeListTrl p = (DataTypeListTrl)this.DataTypeList;
                    this.dataType = p.GetTrls()[0];
                }
                return this.dataType; 
            }
            // The value must be a DataTypeTrl, or the casts below throw. The flags here are only
            // ever switched on, and PropertyFilter later overwrites them.
            set {
                if (this.dataType != value) {
                    this.dataType = value;

                    if (((DataTypeTrl)dataType).VariableLength) { //指明是否存在长度项:VARCHAR
                        lengthVisible = true;
                    }

                    if (((DataTypeTrl)dataType).Precision.HasValue) {//指明是否存在精确度项:CHAR
                        precisionVisible = true;
                    }

                    if (((DataTypeTrl)dataType).Scale.HasValue) {//指明是否存在精度项:DECIMAL
                        scaleVisible = true;
                    }

                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Each read builds a new list from the schema and connection of the constructor's Trl.
        /// </summary>
        [Browsable(false)]
        public ITrl DataTypeList { get { return new DataTypeListTrl(trl.Parser.Schema, connection); } }


        [PropertyOrder(3)]
        [GlobalizedDescription("The length of the column.")]
        [GlobalizedName("Length")]
        [GlobalizedCategory(" General")]
        public int Length { get { return this.length; } set { this.length = value; } }

        bool lengthVisible = false;
        [Browsable(false)]
        public bool LengthVisible {
            get {
                return lengthVisible;
            }
        }

        [PropertyOrder(3)]
        [GlobalizedDescription("The precision of the column.")]
        [GlobalizedName("Precision")]
        [GlobalizedCategory(" General")]
        public int Precision { get { return this.precision; } set { this.precision = value; } }

        bool precisionVisible = false;
        [Browsable(false)]
        public bool PrecisionVisible {
            get {
                return precisionVisible;
            }
        }

        [PropertyOrder(4)]
        [GlobalizedDescription("The scale of the column.")]
        [GlobalizedName("Scale")]
        [GlobalizedCategory(" General")]
        public int Scale { get { return this.scale; } set { this.scale = value; } }

        bool scaleVisible = false;
        [Browsable(false)]
        public bool ScaleVisible {
            get {
                return scaleVisible;
            }
        }

        
        /// <summary>
        /// Decides whether a property appears in the grid. Length, Precision and Scale are shown
        /// only when the current data type needs them; every other property passes.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp) {
           
            switch (oProp.Name) {
                case "Length":
                    lengthVisible = LengthRequiredDataType();
                    return lengthVisible;
                case "Precision":
                    precisionVisible = PrecisionRequiredDataType();
                    return precisionVisible;
                case "Scale":
                    scaleVisible = ScaleRequiredDataType();
                    return scaleVisible;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// User types never show sizes. For built-in types, Length shows for variable-length types,
        /// and Precision and Scale show when the type defines them.
        /// </summary>
        private bool LengthRequiredDataType() {
            DataTypeTrl type = (DataTypeTrl)this.DataType;
            return !type.IsUserType && type.VariableLength;
        }

        private bool PrecisionRequiredDataType() {
            DataTypeTrl type = (DataTypeTrl)this.DataType;
            if (type.IsUserType) {
                return false;
            }
            return type.Precision != null;
        }

        private bool ScaleRequiredDataType() {
            DataTypeTrl type = (DataTypeTrl)this.DataType;
            if (type.IsUserType) {
                return false;
            }
            return type.Scale != null;
        }

        #endregion

        #region Consturctor
        /// <summary>
        /// trl must not be null, since its Connection is read immediately.
        /// </summary>
        public TableTypeColumnProperties(ITrl trl) {
            this.trl = trl;
            this.connection = trl.Connection;
        }
        #endregion

        /// <summary>
        /// The type name is matched ignoring case, but its original spelling is kept. For example,
        /// DECIMAL with precision 10 and scale 2 gives "DECIMAL(10,2)", VARCHAR with length 10
        /// gives "VARCHAR(10)", and any type not listed, such as INTEGER, is returned bare.
        /// </summary>
        public string ParameterSQL() {
            string dataTypeName = this.DataType.Name;
            string parameter = dataTypeName;

            if (dataTypeName.Equals("DECIMAL", StringComparison.InvariantCultureIgnoreCase)) {
                parameter += "(" + precision.ToString() + "," + scale.ToString() + ")";
            }
            else if (dataTypeName.Equals("VARCHAR", StringComparison.InvariantCultureIgnoreCase)) {
                parameter += "(" + length.ToString() + ")";
            }
            else if (dataTypeName.Equals("NVARCHAR", StringComparison.InvariantCultureIgnoreCase)) {
                parameter += "(" + length.ToString() + ")";
            }
            else if (dataTypeName.Equals("ALPHANUM", StringComparison.InvariantCultureIgnoreCase)) {
                parameter += "(" + length.ToString() + ")";
            }
            else if (dataTypeName.Equals("SHORTTEXT", StringComparison.InvariantCultureIgnoreCase)) {
                parameter += "(" + length.ToString() + ")";
            }
            else if (dataTypeName.Equals("FLOAT", StringComparison.InvariantCultureIgnoreCase)) {
                parameter += "(" + length.ToString() + ")";
            }
            return parameter;
        }
    }
}
