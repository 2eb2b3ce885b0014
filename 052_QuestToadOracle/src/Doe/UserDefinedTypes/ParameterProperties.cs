/*
 * Holds the settings of one parameter of a MethodProperties method for a property grid: name,
 * parameter type, built-in datatype, nested schema and object, and mode. Setters store a value
 * only when it differs, then raise OnPropertiesUpdated. PropertyFilter shows the datatype pair
 * only for OracleBuiltInDatatype, and Schema and NestedType only for NestedObject or Ref. Editor
 * getters push the owning type's Trl and the chosen schema into static editor fields. They reach
 * these through MethodProperties, TypeRecordAttributes and MainTypeAttributes.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using Quest.Toad.Oracle.Doe.UserDefinedTypes.Editors;
using Quest.Toad.Oracle.Doe.UserDefinedTypes.Enums;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.UserDefinedTypes
{


	public sealed class ParameterProperties : GlobalizedObject
	{

		/// <summary>
		/// Parent method; the Trl, Schema and NestedType getters need its TypeRecordAttributes and
		/// MainTypeAttributes to be set.
		/// </summary>
		private MethodProperties _methodProperties;
		private EnumObjectTypeAttributeType _typeOfType;

		/// <summary>
		/// Localized mode labels; ParameterModeString returns them and parses input against them.
		/// </summary>
		public static string InStr
		{
			get { return Global.GetString("In"); }
		}
		public static string OutStr
		{
			get { return Global.GetString("Out"); }
		}
		public static string InOutStr
		{
			get { return Global.GetString("In Out"); }
		}



		private string _name = "";
		private EnumBuiltInDatatype _dataType = EnumBuiltInDatatype.VARCHAR2;
		private string _nestedSchema = "";
		private string _nestedType = "";
		private EnumParameterMode _parameterMode;



		public ParameterProperties(MethodProperties methodProperties)
		{
			_methodProperties = methodProperties;
		}

		[Browsable(false)]
		public MethodProperties MethodProperties
		{
			get { return _methodProperties; }
		}

		[Browsable(false)]
		public ITrl Trl
		{
			get { return MethodProperties.TypeRecordAttributes.MainTypeAttributes.Trl; }
		}



		/// <summary>
		/// Hidden from the grid; MethodProperties sets it when it builds the ORDER_ parameter.
		/// </summary>
		[Browsable(false)]
		public string Name
		{
			get { return _name; }
			set
			{
				if (_name != value)
				{
					_name = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(10)]
		[GlobalizedCategory("Parameter properties")]
		[GlobalizedName("Parameter Type")]
		public EnumObjectTypeAttributeType ParameterType
		{
			get { return _typeOfType; }
			set
			{
				if (value != _typeOfType)
				{
					_typeOfType = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Hidden; edited through DataTypeBrowsable, which wraps this value.
		/// </summary>
		[Browsable(false)] 
		[PropertyOrder(20)]
		[GlobalizedCategory("Parameter properties")]
		[GlobalizedName("Type")]
		public EnumBuiltInDatatype DataType
		{
			get
			{ return _dataType; }
			set
			{
				if (value != _dataType)
				{
					_dataType = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Wraps DataType in a ColumnDataType for the sorted drop-down. A set whose ObjectValue is
		/// not a ColumnDataType is ignored; otherwise it goes through DataType so notification
		/// still fires.
		/// </summary>
		[PropertyOrder(21)]
		[GlobalizedCategory("Parameter properties")]
		[GlobalizedName("Type")]
		[Editor(typeof(SortedDropDownEditor), typeof(UITypeEditor))]
		public EditorData DataTypeBrowsable
		{
			get
			{
				EditorData retval = new EditorData();
				ColumnDataType datatype = new ColumnDataType(DataType);
				retval.ToStringValue = datatype.ToString();
				retval.ObjectValue = datatype;
				retval.ValuesList = ColumnDataType.DataTypesObjectListForUDT;
				return retval;
			}
			set
			{
				ColumnDataType type = value.ObjectValue as ColumnDataType;
				if (type != null)
				{
					DataType = type.DataTypeEnum;
				}
			}
		}

		[PropertyOrder(60)]
		[GlobalizedCategory("Parameter properties")]
		[GlobalizedName("Schema")]
		[Editor(typeof(SchemaListEditor), typeof(UITypeEditor))]
		public string Schema
		{
			get
			{
                // Set on every read so the schema editor lists schemas through the owning type's
                // Trl.
                SchemaListEditor.Trl = MethodProperties.TypeRecordAttributes.MainTypeAttributes.Trl;
				return _nestedSchema;
			}
			set
			{
				if (_nestedSchema != value)
				{
					_nestedSchema = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(70)]
		[GlobalizedCategory("Parameter properties")]
		[GlobalizedName("Object")]
		[Editor(typeof(NestedObjectsEditor), typeof(UITypeEditor))]
		public string NestedType
		{
			get
			{
				NestedObjectsEditor.Trl = MethodProperties.TypeRecordAttributes.MainTypeAttributes.Trl;
				// Owner comes from the Schema getter, which also sets SchemaListEditor.Trl, so the
				// object list belongs to the chosen schema.
				NestedObjectsEditor.Owner = Schema;
                  
				return _nestedType;
			}
			set
			{
				if (_nestedType != value)
				{
					_nestedType = value;
					notifyAboutChanges();
				}
			}
		}



		/// <summary>
		/// Hidden; read and written as text through ParameterModeString.
		/// </summary>
		[Browsable(false)]
		[PropertyOrder(100)]
		[GlobalizedCategory("Parameter properties")]
		[GlobalizedName("Mode")]
		public EnumParameterMode ParameterMode
		{
			get
			{
				return _parameterMode;
			}
			set
			{
				if (_parameterMode != value)
				{
					_parameterMode = value;
					notifyAboutChanges();
				}
			}
		}


		[Browsable(false)]
		public string ParameterModeString
		{
			get
			{
				// InOut and Out get their own labels; any other mode, In included, maps to InStr.
				switch(_parameterMode)
				{
					case EnumParameterMode.InOut:
						return InOutStr;
					case EnumParameterMode.Out:
						return OutStr;
					default:
						return InStr;
				}
			}
			set
			{
				// Both sides are trimmed and compared ignoring case, and InOut is tested before
				// Out. Text that matches neither, even an empty string, sets In. The value must
				// not be null, since Trim is called on it.
				if (string.Compare(value.Trim(), InOutStr.Trim(), true) == 0)
				{
					ParameterMode = EnumParameterMode.InOut;
				}
				else if (string.Compare(value.Trim(), OutStr.Trim(), true) == 0)
				{
					ParameterMode = EnumParameterMode.Out;
				}
				else
				{
					ParameterMode = EnumParameterMode.In;
				}
			}
		}


		private void notifyAboutChanges()
		{
			OnPropertiesUpdated(this, null);
		}

		/// <summary>
		/// Visibility rules: ParameterType always shows. The datatype pair needs
		/// OracleBuiltInDatatype, and Schema and NestedType need NestedObject or Ref. Example: a
		/// Ref parameter shows Schema and NestedType and hides DataTypeBrowsable. Other names stay
		/// visible.
		/// </summary>
		private bool calculatePropertyVisible(string propertyName)
		{
			bool retval = true;
			bool typed = (ParameterType == EnumObjectTypeAttributeType.NestedObject || ParameterType == EnumObjectTypeAttributeType.Ref);
			switch (propertyName)
			{
				case "ParameterType":
					retval = true;
					break;
				case "DataType":
				case "DataTypeBrowsable":
					retval = (ParameterType == EnumObjectTypeAttributeType.OracleBuiltInDatatype);
					break;
				case "Schema":
					retval = (typed);
					break;
				case "NestedType":
					retval = (typed);
					break;
			}
			return retval;
		}

		/// <summary>
		/// Answers the base class's filter with the visibility rule for the descriptor's name.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			return calculatePropertyVisible(oProp.Name);
		}





	}
}
