/*
 * Holds the editable settings of one method of a user-defined object type for a property grid.
 * These settings are the method kind (function, map function, order function and so on), its
 * return type, the PL/SQL body, the WNDS/WNPS/RNDS/RNPS restriction flags and its list of
 * ParameterProperties. Most setters store a value only when it differs, then raise
 * OnPropertiesUpdated. A change of method kind also invokes the owning type's
 * ImportantChangedDelegate. PropertyFilter hides the return-type, datatype, schema and object
 * properties according to the current method kind and return type. The SchemaType and ObjectType
 * getters push the owning type's Trl and the chosen schema into static editor fields before
 * returning.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using Quest.Toad.Oracle.Doe.UserDefinedTypes.Editors;
using Quest.Toad.Oracle.Doe.UserDefinedTypes.Enums;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.UserDefinedTypes
{


	public sealed class MethodProperties: GlobalizedObject
	{

		private EnumBuiltInDatatype _datatype = EnumBuiltInDatatype.VARCHAR2;
		/// <summary>
		/// Owner passed to the constructor; reached through MainTypeAttributes for the type name,
		/// schema, Trl and the important-change delegate.
		/// </summary>
		private TypeRecordAttributes _typeRecordAttributes;
		
		/// <summary>
		/// Holds ParameterProperties entries; the OrderFunction path clears and refills this same
		/// instance, so holders of ParametersList see the new parameter.
		/// </summary>
		private ArrayList _parametersList;
		private EnumObjectTypeAttributeType _returnType;

		private string _schemaType = "";
		private string _objectType = "";
		private string _sqlBody = "";

		private bool _wnds;
		private bool _wnps;
		private bool _rnds;
		private bool _rnps;
		/// <summary>
		/// While true, switching to OrderFunction neither asks for confirmation nor touches the
		/// parameter list, so setting up an existing method keeps its parameters.
		/// </summary>
		private bool _firstLoad;

		
		private EnumProcedureOrFunction _procedureOrFunction = EnumProcedureOrFunction.Function;
		



		public MethodProperties(TypeRecordAttributes typeRecordAttributes)
		{
			_typeRecordAttributes = typeRecordAttributes;
			_parametersList = new ArrayList();
		}


		[Browsable(false)]
		public TypeRecordAttributes TypeRecordAttributes
		{
			get { return _typeRecordAttributes; }
		}

		[Browsable(false)]
		public bool FirstLoad
		{
			get { return _firstLoad; }
			set { _firstLoad = value; }
		}

		[PropertyOrder(10)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Method Type")]
		public EnumProcedureOrFunction ProcedureOrFunction
		{
			get { return _procedureOrFunction; }
			set
			{
				if (_procedureOrFunction != value)
				{
					// Order functions need a single parameter of the object's own type, so the
					// user is asked before all parameters are replaced. Example: for type EMP in
					// schema HR, answering Yes leaves one parameter named ORDER_EMP, NestedObject,
					// schema HR, type EMP.
					if (value == EnumProcedureOrFunction.OrderFunction)
					{
						if (_firstLoad == true)
						{
							_procedureOrFunction = value;
						}
						else
						{
							DialogResult result = DialogResult.No;
							result = ConfirmationForm.Show(ConfirmationButtons.YesNo,
									Global.GetString("Confirm"),
									Global.GetString("Order functions must have one IN parameter of the same type as the object.  Clear list and create?"));
							// On No the method kind stays unchanged and the list is kept.
							if (result == DialogResult.Yes)
							{
								_procedureOrFunction = value;
								ParametersList.Clear();
								ParameterProperties parameterProperties = new ParameterProperties(this);
								parameterProperties.Name = "ORDER_" + this.TypeRecordAttributes.MainTypeAttributes.TypeName;
								parameterProperties.ParameterType = EnumObjectTypeAttributeType.NestedObject;
								parameterProperties.Schema = this.TypeRecordAttributes.MainTypeAttributes.SchemaName;
								parameterProperties.NestedType = this.TypeRecordAttributes.MainTypeAttributes.TypeName;
								ParametersList.Add(parameterProperties);
							}
						}
					}
					else
					{
						_procedureOrFunction = value;
					}
					// Runs whenever the new value differed from the old one, whichever branch was
					// taken above.
					notifyAboutImportantChanges();
				}
			}
		}

		[PropertyOrder(20)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Return Type")]
		public EnumObjectTypeAttributeType ReturnType
		{
			get { return _returnType; }
			set
			{
				if (_returnType != value)
				{
					_returnType = value;
					notifyAboutChanges();
				}

			}
		}

		/// <summary>
		/// Hidden from the grid; edited through DataTypeBrowsable, which wraps this value.
		/// </summary>
		[Browsable(false)]
		[PropertyOrder(30)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Type")]
		public EnumBuiltInDatatype Datatype
		{
			get
			{ return _datatype; }
			set
			{
				if (_datatype != value)
				{
					_datatype = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Wraps _datatype in a ColumnDataType for a sorted drop-down of DataTypesObjectListForUDT.
		/// A set whose ObjectValue is not a ColumnDataType is ignored; otherwise it goes through
		/// Datatype so the change notification still fires.
		/// </summary>
		[PropertyOrder(31)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Type")]
		[Editor(typeof (SortedDropDownEditor), typeof(UITypeEditor))]
		public EditorData DataTypeBrowsable
		{
			get
			{
				EditorData retval = new EditorData();
				ColumnDataType datatype = new ColumnDataType(_datatype);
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
					Datatype = type.DataTypeEnum;
				}
			}
		}

		[PropertyOrder(40)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Schema")]
		[Editor(typeof(SchemaListEditor), typeof(UITypeEditor))]
		public string SchemaType
		{
			get
			{
				// Set on every read so the schema editor lists schemas through this type's Trl.
				SchemaListEditor.Trl = TypeRecordAttributes.MainTypeAttributes.Trl;
				return _schemaType;
			}
			set
			{
				if (_schemaType != value)
				{
					_schemaType = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(50)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Object")]
		[Editor(typeof(NestedObjectsEditor), typeof(UITypeEditor))]
		public string ObjectType
		{
			get
			{
				// Owner is the chosen schema, so the object list belongs to it; reading SchemaType
				// here also refreshes SchemaListEditor.Trl.
				NestedObjectsEditor.Trl = TypeRecordAttributes.MainTypeAttributes.Trl;
				NestedObjectsEditor.Owner = SchemaType;
				return _objectType;
			}
			set
			{
				if (_objectType != value)
				{
					_objectType = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(55)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Pl/sql block")]
		[Editor(typeof(TypeSqlBodyEditor), typeof(UITypeEditor))]
		public EditorData SqlBodyVisual
		{
			get
			{
				// One-line text for the grid: "\r" is removed and "\n" becomes a space, so
				// "BEGIN\r\n NULL;\r\nEND;" shows as "BEGIN  NULL; END;". ObjectValue keeps the
				// full text for the editor.
				string valueString = SqlBody.Replace("\r", "").Replace('\n', ' ');
				EditorData retval = new EditorData(valueString);
				retval.ObjectValue = SqlBody;
				retval.ToStringValue = valueString;
				return retval;
			}
			// Stores the editor's text through SqlBody, whose setter raises no change
			// notification.
			set { SqlBody = value.ObjectValue.ToString(); }
		}

		[Browsable(false)]
		public string SqlBody
		{
			get { return _sqlBody; }
			set { _sqlBody = value; }
		}

		/// <summary>
		/// Each restriction flag raises OnPropertiesUpdated only on a real change.
		/// </summary>
		[PropertyOrder(60)]
		[GlobalizedCategory("Restrictions")]
		[GlobalizedName("WNDS")]
		public bool WNDS
		{
			get
			{
				return _wnds;
			}
			set
			{
				if (_wnds != value)
				{
					_wnds = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(70)]
		[GlobalizedCategory("Restrictions")]
		[GlobalizedName("WNPS")]
		public bool WNPS
		{
			get
			{
				return _wnps;
			}
			set
			{
				if (_wnps != value)
				{
					_wnps = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(80)]
		[GlobalizedCategory("Restrictions")]
		[GlobalizedName("RNDS")]
		public bool RNDS
		{
			get
			{
				return _rnds;
			}
			set
			{
				if (_rnds != value)
				{
					_rnds = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(90)]
		[GlobalizedCategory("Restrictions")]
		[GlobalizedName("RNPS")]
		public bool RNPS
		{
			get
			{
				return _rnps;
			}
			set
			{
				if (_rnps != value)
				{
					_rnps = value;
					notifyAboutChanges();
				}
			}
		}


		[Browsable(false)]
		public ArrayList ParametersList
		{
			get { return _parametersList; }
		}


		/// <summary>
		/// Raises OnPropertiesUpdated with this object and null arguments.
		/// </summary>
		private void notifyAboutChanges()
		{
			OnPropertiesUpdated(this, null);
		}
		/// <summary>
		/// Used for method-kind changes, which alter which properties are visible, so the owning
		/// type is told as well.
		/// </summary>
		private void notifyAboutImportantChanges()
		{
			OnPropertiesUpdated(this, null);
			TypeRecordAttributes.MainTypeAttributes.ImportantChangedDelegate.Invoke(this, null);
		}

		/// <summary>
		/// ReturnType shows only for Function and MapFunction. The datatype pair also needs an
		/// OracleBuiltInDatatype return. SchemaType and ObjectType need a NestedObject or Ref
		/// return. Any other name, such as the restriction flags or SqlBodyVisual, stays visible.
		/// Example: a MapFunction returning Ref shows SchemaType and ObjectType and hides Datatype;
		/// an OrderFunction hides all four.
		/// </summary>
		private bool calculatePropertyVisible(string propertyName)
		{
			bool retval = true;
			bool method = (ProcedureOrFunction == EnumProcedureOrFunction.Function || ProcedureOrFunction == EnumProcedureOrFunction.MapFunction);
			method = (ProcedureOrFunction == EnumProcedureOrFunction.Function || ProcedureOrFunction == EnumProcedureOrFunction.MapFunction);
			bool typed = (ReturnType == EnumObjectTypeAttributeType.NestedObject || ReturnType == EnumObjectTypeAttributeType.Ref);
			switch (propertyName)
			{
			case "ProcedureOrFunction":
				retval = true;
				break;
			case "ReturnType":
				retval = method;
				break;
			case "Datatype":
			case "DataTypeBrowsable":
				retval = (method && ReturnType == EnumObjectTypeAttributeType.OracleBuiltInDatatype);
				break;
			case "SchemaType":
				retval = (method && typed);
				break;
			case "ObjectType":
				retval = (method && typed);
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

		/// <summary>
		/// Never forces a property to read-only.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			return false;
		}






	}
}
