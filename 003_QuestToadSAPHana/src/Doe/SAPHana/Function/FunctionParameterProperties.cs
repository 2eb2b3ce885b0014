/*
 * Holds the settings of one function parameter for a property grid and turns them into parameter
 * SQL text. The grid reads the globalized properties, and PropertyFilter chooses which ones
 * appear: DataType for SQL_TYPE, TableType for TABLE_TYPE, and Length, Precision and Scale only
 * when the selected data type uses them. Both type lists are built from the schema of the trl
 * passed to the constructor, over that trl's connection. ParameterSQL then reads the same state to
 * build the name, the quoted type and an optional size suffix.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;

using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;

using Quest.Toad.SAPHana.Doe.SAPHana.Parameter;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl.SAPHana;
using Quest.Toad.SAPHana.Util;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Function
{
	#region Function Parameter Property
	/// <summary>
	/// Shown to the grid through GlobalizedObject; setting ParameterName or changing DataType
	/// raises OnPropertiesUpdated so listeners can refresh.
	/// </summary>
	public sealed class FunctionParameterProperties : GlobalizedObject
	{
		private string _parameterName = null;
		/// <summary>
		/// Selected table type; stays null until TableType is read or set.
		/// </summary>
		private ITrl tableType = null;
		/// <summary>
		/// Selected data type; loaded on first read of DataType.
		/// </summary>
		private ITrl dataType = null;
		/// <summary>
		/// Source of the schema name and the connection used by both type lists and by quoting.
		/// </summary>
		private ITrl trl = null;
		private IConnection connection;
		private int length;
		private int precision;
		private int scale;
		/// <summary>
		/// The three visibility flags are recomputed by PropertyFilter, so they reflect the data
		/// type as of the last filter pass.
		/// </summary>
		private bool lengthVisible;
		private bool precisionVisible;
		private bool scaleVisible;
		/// <summary>
		/// Cached table types, loaded once on the first read of TableTypeList.
		/// </summary>
		private TrlCollection tableList = null;
		/// <summary>
		/// Starts as SQL_TYPE, so a new parameter shows DataType and hides TableType.
		/// </summary>
		private ParameterDataType m_ParameterDataType = ParameterDataType.SQL_TYPE;

		/// <summary>
		/// The trl must not be null, because its Connection is read at once.
		/// </summary>
		public FunctionParameterProperties( ITrl trl )
		{
			this.trl = trl;
			this.connection = trl.Connection;
		}

		 [TrlEditor("TableTypeList", TrlDisplayType.ObjectNameType)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName(@"Table Type")]
        [GlobalizedCategory(@" General")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        [GlobalizedDescription(@"Table type.")]
        public ITrl TableType
        {
            get
            {
                // With nothing chosen yet, the first table type in the schema becomes the default,
                // and it is stored in the field. When the schema has no table types the property
                // stays null.
                if(tableType == null && TableTypeList != null && TableTypeList.GetTrls().Count > 0)
                {
                    tableType = TableTypeList.GetTrls()[0];
                }
                return tableType;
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
        public TrlCollection TableTypeList
        {
            get
            {
                
							// The lookup runs only on the first read; later reads return the same
							// collection, even an empty one.
							if( tableList == null )
							{
								tableList = new TrlCollection();
								// The schema appears twice because the constructor is given the
								// schema and a query argument taken from the same value.
								ITrl tableListTrl = new TableTypeListTrl( this.trl.Parser.Schema, connection, TableTypeListTrl.ListTableTypesBySchema, this.trl.Parser.Schema);
								if( tableListTrl != null && tableListTrl.GetTrls().Count > 0 )
								{
									tableList.AddRange( tableListTrl.GetTrls() );
								}
							}
						
                return tableList;
            }
        }
        
         [GlobalizedName(@"Parameter Data Type")]
        [GlobalizedCategory(@" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription(@"Parameter Data Type.")]
        [PropertyChange(true)]
        public ParameterDataType ParameterDataType
        {
            get
            {
                return m_ParameterDataType;
            }
            set
            {
                m_ParameterDataType = value;
            }
        }
        /// <summary>
        /// Label text for a grid column: the two known kinds get fixed text, and any other value
        /// falls back to the enum name.
        /// </summary>
        [Browsable(false)]
        public string ParameterDataTypeGrid
        {
            get
            {
                ParameterDataType paraType = ParameterDataType;
                switch (paraType)
                {
                    case ParameterDataType.SQL_TYPE:
                        return "Sql Type";
                    case ParameterDataType.TABLE_TYPE:
                        return "Table Type";
                    default:
                        return ParameterDataType.ToString();
                }
            }
        }
        
         [GlobalizedName(@"Name of Parameter")]
        [GlobalizedCategory(@" General")]
        [PropertyOrder(1)]
        [GlobalizedDescription(@"Name of parameter.")]
        [DisplayName( "Parameter Name" )]
        public string ParameterName
        {
            get
            {
                return _parameterName;
            }
            set
            {
                _parameterName = value;
                // Raised on every assignment, even when the new name equals the old one.
                OnPropertiesUpdated(this, new EventArgs());
            }
        }
        [TrlEditor("DataTypeList", TrlDisplayType.NameType)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName(@"Data Type")]
        [GlobalizedCategory(@" General")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription(@"The column data type.")]
        public ITrl DataType
        {
            get
            {
                // On the first read, the first entry of a freshly built DataTypeListTrl becomes
                // the default; this requires that list to be non-empty.
                if (dataType == null)
                {
										DataTypeListTrl dataTypeList = (DataTypeListTrl)DataTypeList;
										dataType = dataTypeList.GetTrls()[0];
                }
                return dataType;
            }
            set
            {
                // Flags are only switched on here, never off. The next PropertyFilter pass sets
                // them to their real values.
                if (dataType != value)
                {
                    dataType = value;
                    // The cast requires each assigned value to be a DataTypeTrl.
                    if (((DataTypeTrl)dataType).VariableLength)
                        lengthVisible = true;
                    if (((DataTypeTrl)dataType).Precision.HasValue)
                        precisionVisible = true;
                    if (((DataTypeTrl)dataType).Scale.HasValue)
                        scaleVisible = true;
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }
        
         [Browsable(false)]
        public string DataTypeGrid
        {
            get
            {
                ParameterDataType paraType = ParameterDataType;
                switch (paraType)
                {
                    // Reading DataType here can trigger the lazy load of the default type.
                    case ParameterDataType.SQL_TYPE:
                        {
                            return DataType.Name;
                        }
                    case ParameterDataType.TABLE_TYPE:
                        {
                            // TableType may return null when the schema has no table types, in
                            // which case the column shows an empty string.
                            if (TableType != null)
                                return TrlScheme.ObjectName(TableType);
                            else
                                return string.Empty;
                        }
                    default:
                        return string.Empty;
                }
            }
        }
        
         [Browsable(false)]
        public ITrl DataTypeList
        {
            get
            {				
                // A new list object is built on every read, and nothing is cached.
                return new DataTypeListTrl(this.trl.Parser.Schema, connection);
            }
        }
        
         [GlobalizedName(@"Length")]
        [GlobalizedCategory(@" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription(@"The length of the column.")]
        public int Length
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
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
        
         [GlobalizedName(@"Precision")]
        [GlobalizedCategory(@" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription(@"The precision of the column.")]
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
        
         [GlobalizedName(@"Scale")]
        [GlobalizedCategory(@" General")]
        [PropertyOrder(4)]
        [GlobalizedDescription(@"The scale of the column.")]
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

        /// <summary>
        /// Decides whether the grid shows each property; any name not listed here is always shown.
        /// For the three size properties it also stores the result in the matching flag, so
        /// LengthVisible and the other flags follow the current data type.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            string name = oProp.Name;
            switch (name)
            {
                case "Length":
                    // For example, a built-in variable-length type gives true, while any user type
                    // gives false.
                    lengthVisible = LengthRequiredDataType();
                    return lengthVisible;
                case "Precision":
                    precisionVisible = PrecisionRequiredDataType();
                    return precisionVisible;
                case "Scale":
                    scaleVisible = ScaleRequiredDataType();
                    return scaleVisible;
                case "DataType":
										// DataType and TableType are mutually exclusive, depending
										// on the parameter kind.
										return ParameterDataType == ParameterDataType.SQL_TYPE;
                case "TableType":
										return ParameterDataType == ParameterDataType.TABLE_TYPE;
            }
            return true;
        }

        private bool LengthRequiredDataType()
        {
            DataTypeTrl dataTypeTrl = (DataTypeTrl)DataType;
            // Length applies only to built-in, variable-length types.
            return !dataTypeTrl.IsUserType && dataTypeTrl.VariableLength;
        }
        private bool PrecisionRequiredDataType()
        {
            DataTypeTrl dataTypeTrl = (DataTypeTrl)DataType;
            // User types never expose precision, whatever the Precision value says.
            if (dataTypeTrl.IsUserType)
                return false;
            return dataTypeTrl.Precision.HasValue;
        }
        private bool ScaleRequiredDataType()
        {
            DataTypeTrl dataTypeTrl = (DataTypeTrl)DataType;
            // As with precision, user types never show scale.
            if (dataTypeTrl.IsUserType)
                return false;
            return dataTypeTrl.Scale.HasValue;
        }


        /// <summary>
        /// Builds "name type" plus an optional size suffix. For an SQL type, the type is the quoted
        /// data type name. For a table type, it is the quoted schema and the quoted object name
        /// joined by a dot. Any other kind leaves the type empty, so the result is just the name
        /// followed by a space.
        /// </summary>
        public string ParameterSQL()
        {
            string strtype = string.Empty;
            if (this.ParameterDataType == ParameterDataType.SQL_TYPE)
            {
                strtype = QuotedUtil.Quote(connection, this.DataType.Name, true);
            }
            else if (this.ParameterDataType == ParameterDataType.TABLE_TYPE)
            {
                if (TableType != null)
                {
                    // The schema is read through the field; the TableType read in the check above
                    // has already filled that field.
                    strtype = string.Format("{0}.{1}", QuotedUtil.Quote(connection, tableType.Parser.Schema, true), QuotedUtil.Quote(connection, TableType.Parser.DatabaseObject, true));
                }
            }
            // ParameterName is not quoted, so it is used exactly as entered.
            var str = this.ParameterName + " " + strtype;
            // The suffix depends on the quoted type text matching, ignoring case. For example, if
            // that text is decimal, with precision 10 and scale 2, the result is "p1
            // decimal(10,2)". Text that matches none of the names gets no suffix.
            if ("decimal".Equals(strtype, StringComparison.InvariantCultureIgnoreCase))
            {
                // Writes the stored fields directly, whether or not the grid shows these
                // properties.
                str = str + "(" + precision + "," + scale + ")";
            }
            else if ("varchar".Equals(strtype, StringComparison.InvariantCultureIgnoreCase))
            {
                // With length 20 and a type text of varchar, the result is "p1 varchar(20)".
                str = str + "(" + length + ")";
            }
            else if ("nvarchar".Equals(strtype, StringComparison.InvariantCultureIgnoreCase))
            {
                str = str + "(" + length + ")";
            }
            else if ("alphanum".Equals(strtype, StringComparison.InvariantCultureIgnoreCase))
            {
                str = str + "(" + length + ")";
            }
            else if ("shorttext".Equals(strtype, StringComparison.InvariantCultureIgnoreCase))
            {
                str = str + "(" + length + ")";
            }
            else if ("float".Equals(strtype, StringComparison.InvariantCultureIgnoreCase))
            {

                // float takes its single argument from Length, not from Precision.
                str = str + "(" + length + ")";
            }
			return str;
        }
	}
	#endregion
}
