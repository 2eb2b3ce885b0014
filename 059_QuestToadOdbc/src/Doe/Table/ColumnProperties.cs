/*
 * Holds the editable settings of one table column for a property grid: name, data type, size
 * modifiers, default value, not-null and primary-key flags. The data type decides which size
 * fields show: PropertyFilter asks the current DataTypeTrl whether length, precision, secondary
 * precision or scale are needed and stores the answers in the visibility flags. The constructor
 * reads the connection's ODBC database type, hiding Not Null for Excel and Impala; Impala also
 * hides the default value and reports zero length for STRING. Name, type, not-null and primary key
 * raise OnPropertiesUpdated only when the value really changes, and Clone copies the whole state
 * into a new instance.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Odbc.Trl.DataTypes;

namespace Quest.Toad.Odbc.Doe.Table
{
	#region ColumnProperties

	public sealed class ColumnProperties : FilteredObject, ICloneable
	{
		#region members

		private readonly IConnection connection;
		private readonly ITrl trl;
		private string name;
		private ITrl dataType;
		private bool notNull;
		private readonly bool unique;
        /// <summary>
        /// Zero means the column is not a primary key; PropertyFilter shows a Unique property only
        /// while it is zero.
        /// </summary>
        private int primaryKey = 0;
		private int length;
		private int precision;
		/// <summary>
		/// Not passed through the private constructor, so Clone copies it separately.
		/// </summary>
		private int secondaryPrecision = 4; //Default
		private int scale;
		private string defaultValue;
		/// <summary>
		/// These flags are raised by the DataType setter and recomputed by PropertyFilter each time
		/// the grid filters properties.
		/// </summary>
		private bool lengthVisible;
		private bool precisionVisible;
		private bool secondaryPrecisionVisible;
		private bool scaleVisible;
		private readonly string checkExpression;
		private bool isImpala;
		/// <summary>
		/// Cleared for Excel and Impala connections; copied by Clone after construction.
		/// </summary>
		private bool notnullVisible = true;
		private string pkName;
		#endregion

		#region Constructor

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="trl"></param>
		public ColumnProperties(ITrl trl)
		{
			this.trl = trl;
			connection = trl.Connection;

			TrlParser parser = new TrlParser(trl.Connection.SchemaTrl);
			parser.Schema = trl.Parser.Schema;

			// For Excel, Not Null is hidden and the constructor returns early, so isImpala stays
			// false.
			if(trl.Connection is OdbcToadConnection && ((OdbcToadConnection)trl.Connection).OdbcDBType.Equals("Excel",StringComparison.InvariantCultureIgnoreCase))
			{
				notnullVisible = false;
				return;
			}
			
			if(trl.Connection is OdbcToadConnection && ((OdbcToadConnection)trl.Connection).OdbcDBType.Equals("Impala", StringComparison.InvariantCultureIgnoreCase))
			{
				notnullVisible = false;
				isImpala = true;
			}

		}

		#endregion

		#region Public Properties

		[GlobalizedName("Column Name")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(1)]
		[GlobalizedDescription("The name of the column.")]
		public string ColumnName
		{
			get
			{
				return name;
			}
			set
			{
				if (name != value)
				{
					name = value;
					// Raised only on a real change, with null event arguments, where the other
					// setters pass a new EventArgs.
					OnPropertiesUpdated(this, null);
				}
			}
		}

		[TrlEditor("DataTypeList",TrlDisplayType.DropDown)]
		[Required(typeof(TrlEditor))] [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("Data Type")]
		[GlobalizedCategory(" General")]
		[PropertyChange(true)]
		[PropertyOrder(2)]
		[GlobalizedDescription("The column data type.")]
		public ITrl DataType
		{
			get
			{
				// With no type chosen yet, the first entry of the data type list becomes the
				// column's type and is kept.
				if (dataType==null)
				{
					DataTypeListTrl dtValues = (DataTypeListTrl)DataTypeList;
					dataType = dtValues.GetTrls()[0];
				}

				return dataType;
			}
			set
			{
				if (dataType != value)
				{
					dataType = value;

					// The value must be a DataTypeTrl. This setter only turns visibility flags on;
					// they are turned off again when PropertyFilter re-evaluates the type.
					if (((DataTypeTrl)dataType).RequiresLengthModifier())
					{
						lengthVisible = true;
					}

					if (((DataTypeTrl)dataType).RequiresPrecisionModifier())
					{
						precisionVisible = true;
						// Secondary precision also shows when the type name contains "interval" in
						// any case, e.g. "INTERVAL DAY TO SECOND".
						if (((DataTypeTrl)dataType).Name.IndexOf("interval", StringComparison.InvariantCultureIgnoreCase) >= 0)
							secondaryPrecisionVisible = true;
					}

					if (((DataTypeTrl)dataType).RequiresScaleModifier())
					{
						scaleVisible = true;
					}

					OnPropertiesUpdated(this, new EventArgs());
				}
			}
		}

		[Browsable(false)]
		public ITrl DataTypeList
		{
			get
			{
				TrlParser parser = new TrlParser(connection.SchemaTrl);
				// Built anew on each call from the base path plus "/DATATYPES" through the
				// connection's scheme; nothing is cached.
				return trl.Connection.Scheme.ImplementTrl(parser.BaseTrl + "/DATATYPES", connection);
			}
		}

		[System.ComponentModel.Browsable(false)]
		[GlobalizedName("Primary Key")]
		[GlobalizedCategory(" General")]
		[GlobalizedDescription("The column is a primary key.")]
		public int PrimaryKey
		{
			get
			{
				return primaryKey;
			}
			set
			{
				if (primaryKey != value)
				{
					primaryKey = value;
					OnPropertiesUpdated(this, new EventArgs());
				}
			}
		}

		[GlobalizedName("Length")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(3)]
		[GlobalizedDescription("The length of the column.")]
		public int Length
		{
			get
			{
				// Reads the field rather than DataType, and the name test is case-sensitive, so
				// only an Impala type named exactly "STRING" reports zero, whatever length is
				// stored.
				if (isImpala && dataType.Name.Equals("STRING"))
				{
					return 0;
				}
				return length;
			}
			// The size, default value and key name setters store the value without raising
			// OnPropertiesUpdated.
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

        [GlobalizedName("Precision")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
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

        [GlobalizedName("SecondaryPrecision")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("The secondary precision of the column.  Default is 4.")]
        public int SecondaryPrecision
        {
            get
            {
                return secondaryPrecision;
            }
            set
            {
                secondaryPrecision = value;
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
        [Browsable(false)]
        public bool SecondaryPrecisionVisible
        {
            get
            {
                return secondaryPrecisionVisible;
            }
        }

        [GlobalizedName("Scale")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(4)]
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

		[GlobalizedName("Default Value")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(6)]
		[GlobalizedDescription("The default value of the column.")]
		public string DefaultValue
		{
			get
			{
				return defaultValue;
			}
			set
			{
				defaultValue = value;
			}
		}

		[GlobalizedName("Not Null")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(2)]
		[GlobalizedDescription("The column does not allow null values.")]
		public bool NotNull
		{
			get
			{
				return notNull;
			}
			set
			{
				if (notNull != value)
				{
					notNull = value;
					OnPropertiesUpdated(this, new EventArgs());
				}
			}
		}

		[Browsable(false)]
		public bool PrimaryKeyAvailable
		{
			get
			{
				DataTypeTrl trl = DataType as DataTypeTrl;
				// A data type that is not a DataTypeTrl allows a primary key.
				return trl == null ? true : trl.PrimaryKeyAvailable;
			}
		}

		[Browsable(false)]
		public string PKName
		{
			get
			{
				return pkName;
			}
			set
			{
				pkName = value;
			}
		}

		#endregion

		#region FilteredObject Implementation
		/// <summary>
		/// Called by FilteredObject once per property to decide whether the grid shows it. Size
		/// fields are recomputed from the current type, so changing a type can hide them again;
		/// Unique shows only for a non-key column; DefaultValue is hidden for Impala; any other
		/// property is shown.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case "Length":
					lengthVisible = LengthRequiredDataType();
					return lengthVisible;
				case "Precision":
					precisionVisible = PrecisionRequiredDataType();
					return precisionVisible;
				case "SecondaryPrecision":
					secondaryPrecisionVisible = SecondaryPrecisionRequiredDataType();
					return secondaryPrecisionVisible;
                case "Scale":
					scaleVisible = ScaleRequiredDataType();
					return scaleVisible;
				case "NotNull":
					return notnullVisible;
				case "Unique":
					return primaryKey == 0;
				case "DefaultValue":
					return !isImpala;

				default:
					return true;
			}
		}

		/// <summary>
		/// Returns false for every property, so none is forced read-only.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			string propertyName = property.Name;
			// no forcary readonly 
			return false;
		}

		/// <summary>
		/// These helpers go through the DataType getter, so a column with no type first gets the
		/// list's first type before being asked about modifiers.
		/// </summary>
		private bool LengthRequiredDataType()
		{
			DataTypeTrl trl = (DataTypeTrl)DataType;
			bool result = trl.RequiresLengthModifier();
			return result;
		}

		private bool PrecisionRequiredDataType()
		{
			DataTypeTrl trl = (DataTypeTrl)DataType;
			bool result = trl.RequiresPrecisionModifier();
			return result;
		}

        private bool SecondaryPrecisionRequiredDataType()
        {
            DataTypeTrl trl = (DataTypeTrl)DataType;
            bool result = trl.RequiresSecondaryPrecisionModifier();
            return result;
        }

        private bool ScaleRequiredDataType()
		{
			DataTypeTrl trl = (DataTypeTrl)DataType;
			bool result = trl.RequiresScaleModifier();
			return result;
		}

		#endregion

		#region Private Helper Methods

		/// <summary>
		/// Used by Clone; copies the given values as they are and does not inspect the connection
		/// again.
		/// </summary>
		private ColumnProperties(IConnection connection, ITrl trl, string name, ITrl dataType, bool notNull, bool unique,
								 int primaryKey, int length, int precision, int scale, string defaultValue, bool lengthVisible,
								 bool precisionVisible, bool secondaryPrecisionVisible, bool scaleVisible, string checkExpression, string pkName)
		{
			this.connection = connection;
			this.trl = trl;
			this.name = name;
			this.dataType = dataType;
			this.notNull = notNull;
			this.unique = unique;
            this.primaryKey = primaryKey;
			this.length = length;
			this.precision = precision;
			this.scale = scale;
			this.defaultValue = defaultValue;
			this.lengthVisible = lengthVisible;
			this.precisionVisible = precisionVisible;
			this.secondaryPrecisionVisible = secondaryPrecisionVisible;
			this.scaleVisible = scaleVisible;
			this.checkExpression = checkExpression;
			this.pkName = pkName;
		}

		#endregion

		#region ICloneable Implementation

		/// <summary>
		/// The clone shares the connection, trl and data type references with the original; the
		/// other fields are copied values.
		/// </summary>
		public object Clone()
		{
			// secondaryPrecision, Not Null visibility and the Impala flag are copied after construction.
			ColumnProperties clone = new ColumnProperties(connection, trl, name, dataType, notNull, unique, primaryKey, length,
				precision, scale, defaultValue, lengthVisible, precisionVisible, secondaryPrecisionVisible, scaleVisible, checkExpression, pkName);
			clone.secondaryPrecision = secondaryPrecision;
			clone.notnullVisible = notnullVisible;
			clone.isImpala = isImpala;
			return clone;
		}

		#endregion
	}

	#endregion
}
