/*
 * Describes one table column for a property grid: its name, a data type picked from the schema's
 * data type list, and its length, precision and scale. The grid's property filter shows or hides
 * Length, Precision and Scale according to what the current DataTypeTrl reports. The DataType
 * setter raises OnPropertiesUpdated when the type changes. DisplayString and ToString render the
 * column as name, type and size suffix, and ColumnCollection.ConvertToString joins DisplayString
 * results with commas.
 */
using System;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAPHana.Doe.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;

namespace Quest.Toad.SAPHana.Doe.Common.Column
{
	public sealed class ColumnProperties : GlobalizedObject
	{
		#region fields
		private ITrl dataType;
		private ITrl trl;
		private IConnection connection;
		private int length;
		private int precision;
		private int scale;
		
		/// <summary>
		/// These flags only cache the last answer: PropertyFilter recomputes them, while the
		/// DataType setter can only turn them on.
		/// </summary>
		private bool lengthVisible = false;
		private bool precisionVisible = false;
		private bool scaleVisible = false;
		#endregion

		public ColumnProperties(ITrl trl)
		{
			this.trl = trl;
			// The connection is taken from the given ITrl once, and DataTypeList uses it together
			// with that ITrl's parser schema.
			this.connection = trl.Connection;
		}

		#region Properties
		[GlobalizedName("Name of column")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(1)]
		[GlobalizedDescription("Name of column.")]
		[DisplayName("Column Name")]
		public string ColumnName { get; set; }

		[TrlEditor("DataTypeList", TrlDisplayType.NameOnly)]
		[Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("Data Type")]
		[GlobalizedCategory(" General")]
		[PropertyChange(true)]
		[PropertyOrder(2)]
		[GlobalizedDescription("The column data type.")]
		public ITrl DataType
		{
			get
			{
				// With no type set, the first entry of the schema's data type list is used and
				// kept, so a new column has a type before the user picks one.
				if (dataType == null)
				{
					DataTypeListTrl dataTypeList = (DataTypeListTrl)this.DataTypeList;
					dataType = ((List<ITrl>)dataTypeList.GetTrls())[0];
				}
				return dataType;
			}
			set
			{
				// Only a different reference counts as a change. Flags are set to true when the
				// new type needs them but are not reset here; PropertyFilter does that the next
				// time it runs.
				if (dataType != value)
				{
					//datatype changed
					dataType = value;
					if (((DataTypeTrl)(dataType)).VariableLength == true)
					{
						lengthVisible = true;
					}
					if (((DataTypeTrl)(dataType)).Precision != null)
					{
						precisionVisible = true;
					}
					if (((DataTypeTrl)(dataType)).Scale != null)
					{
						scaleVisible = true;
					}
					this.OnPropertiesUpdated(this, new System.EventArgs());

				}
			}
		}

		[Browsable(false)]
		public ITrl DataTypeList
		{
			get
			{
				// A new list object is built on every read, so DataType's default queries it
				// afresh when first needed.
				return new DataTypeListTrl(this.trl.Parser.Schema, this.connection);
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
			get { return lengthVisible; }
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

		[Browsable(false)]
		public bool PrecisionVisible
		{
			get { return precisionVisible; }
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
			get { return scaleVisible; }
		}

		#endregion

		/// <summary>
		/// Length, Precision and Scale pass only when the current type needs them, and their flags
		/// are updated to that answer; every other property passes.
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
				default:
					return true;
			}
		}

		private bool LengthRequiredDataType()
		{
			DataTypeTrl dataType = this.DataType as DataTypeTrl;
			// User-defined types never get a length, and built-in types get one only when they are
			// variable length.
			if (dataType.IsUserType || ((DataTypeTrl)(dataType)).VariableLength == false)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		private bool PrecisionRequiredDataType()
		{
			DataTypeTrl dataType = this.DataType as DataTypeTrl;
			if (dataType.IsUserType)
			{
				return false;
			}
			return dataType.Precision != null;
		}

		private bool ScaleRequiredDataType()
		{
			DataTypeTrl dataType = this.DataType as DataTypeTrl;
			if (dataType.IsUserType)
			{
				return false;
			}
			return dataType.Scale != null;
		}

		/// <summary>
		/// For example, column PRICE of type decimal with precision 10 and scale 2 gives "PRICE
		/// decimal(10,2)", and NAME as nvarchar with length 50 gives "NAME nvarchar(50)". Other
		/// types get no suffix. Type names are compared ignoring case but printed as the type
		/// reports them.
		/// </summary>
		public string DisplayString()
		{
			string dt = DataType.Name;
			string sql = ColumnName + " " + dt;
			if (dt.Equals("decimal", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + precision.ToString() + "," + scale.ToString() + ")";
			}
			else if (dt.Equals("varchar", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + length.ToString() + ")";
			}
			else if (dt.Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + length.ToString() + ")";
			}
			else if (dt.Equals("alphanum", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + length.ToString() + ")";
			}
			else if (dt.Equals("shorttext", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + length.ToString() + ")";
			}
			else if (dt.Equals("float", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + length.ToString() + ")";
			}
			
			return sql;
		}

		/// <summary>
		/// Builds the same text as DisplayString.
		/// </summary>
		public override string ToString()
		{
			string dt = DataType.Name;
			string sql = ColumnName + " " + dt;
			if (dt.Equals("decimal", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + precision.ToString() + "," + scale.ToString() + ")";
			}
			else if (dt.Equals("varchar", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + length.ToString() + ")";
			}
			else if (dt.Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + length.ToString() + ")";
			}
			else if (dt.Equals("alphanum", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + length.ToString() + ")";
			}
			else if (dt.Equals("shorttext", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + length.ToString() + ")";
			}
			else if (dt.Equals("float", StringComparison.InvariantCultureIgnoreCase))
			{
				sql = sql + "(" + length.ToString() + ")";
			}

			return sql;
		}
	}
}
