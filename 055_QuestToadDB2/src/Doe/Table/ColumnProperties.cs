using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Quest.Toad.DB2.Trl.TableColumns;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl;
using Quest.Toad.GlobalizedProperties;
using System.Xml.Serialization;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.Db;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Trl.Schema;

namespace Quest.Toad.DB2.Doe.Table
{
	/// <summary>
	/// Container class for a column properties
	/// </summary>
	[DebuggerDisplay("{Name} {DataType}")]
	public class ColumnProperties : BaseColumnProperties
	{
		/// <summary>
		/// Sentinel datatype name that marks a structured-type column; DatatypeTrl, DataType and
		/// DataTypeDisplay compare against it.
		/// </summary>
		protected const string _structuredType = "<Structured type>";
		private const string _referencedType = "<Referenced>";

		#region Internal Fields
		/// <summary>
		/// The leading tabs and spaces only order the property grid categories; more tabs sort a
		/// category earlier, so Scope comes before Options and Options before General.
		/// </summary>
		private const string ScopeCategory = "\t\t\t Scope";
		private const string GeneralCategory = "\t General";
		private const string OptionsCategory = "\t\t Options";

		private ITrl _structTypeSchemaTrl;
		private ITrl _structTypeNameTrl;
		private ITrl _refTypeSchemaTrl;
		private ITrl _refTypeNameTrl;
		private string _row_change_timestamp;

		#endregion Internal Fields

		#region Public Constructors

		public ColumnProperties()
		{
		}

		public ColumnProperties(IConnection connection, string schema, bool isAlter, bool isNewColumn)
			: base(connection, schema, isAlter, isNewColumn)
		{
			// A new column starts visible with no row-change timestamp; the "None" string is the
			// value the RowChangeTimestamp getter and PropertyFilter test for.
			Hidden = false;
			RowChangeTimestamp = "None";

			TrlParser schemaList = new TrlParser(connection.SchemaTrl);
			// The schema list path is built with the same encoding the TRL parser uses, so both
			// type-schema pickers start at the column's own schema.
			string trlPath = schemaList.BaseTrl + "/" + TrlParser.Encode("SCHEMA") + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(schema);

			_structTypeSchemaTrl = new SchemaTrl(trlPath, connection);
			// The name starts as a placeholder rather than null, because DataType reports an empty
			// type while the name is null.
			_structTypeNameTrl = DummyTrl;

			_refTypeSchemaTrl = new SchemaTrl(trlPath, connection);
			_refTypeNameTrl = DummyTrl;
		}

		#endregion Public Constructors

		#region Public Properties

		/// <summary>
		/// Specifies whether the column is not null(true) or nullable(false)
		/// </summary>
		[GlobalizedName("Not null")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(5)]
		public override bool IsNotNulls
		{
			get
			{
				// A DB2SECURITYLABEL column is always reported as not null, whatever value was
				// stored.
				if (IsDB2SECURITYLABEL())
				{
					return true;
				}

				return base.IsNotNulls;
			}
			set
			{
				base.IsNotNulls = value;
			}
		}

		/// <summary>
		/// Specifies the schema for user-defined type column
		/// </summary>
		[GlobalizedName("Type Schema")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(3)]
		[PropertyChange(true)]
		public virtual string TypeSchema { get; set; }

		/// <summary>
		/// Specifies the datatype for this column
		/// </summary>
		[GlobalizedCategory(GeneralCategory)]
		[GlobalizedName("Type")]
		[PropertyChange(true)]
		[PropertyOrder(2)]
		[TrlEditor("ColumnTypeList", TrlDisplayType.Name, null, null, true)]
		[Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[XmlIgnore]
		public override ITrl DatatypeTrl
		{
			get { return base.DatatypeTrl; }
			set
			{
				// Re-selecting the same type returns early so the type-name selections below are
				// not reset.
				if (base.DatatypeTrl == value)
				{
					return;
				}

				base.DatatypeTrl = value;

				if (_datatypeTrl.Name == _structuredType)
				{
					ColDatatype = ColumnDatatypeEnum.Structured;

					// Any non-structured name left over from a previous type is dropped, which
					// forces the user to pick a structured type.
					if ((_structTypeNameTrl != null) && !(_structTypeNameTrl is StructuredTypeTrl))
						_structTypeNameTrl = null;
				}
				else if (_structTypeNameTrl == null)
				{
					// Leaving the structured kind restores the placeholder so DataType does not
					// return an empty string for a null name.
					_structTypeNameTrl = DummyTrl;
				}

				if (_datatypeTrl.Name == _referencedType)
				{
					ColDatatype = ColumnDatatypeEnum.Referenced;

					if ((_refTypeNameTrl != null) && !(_refTypeNameTrl is ReferencedTypeTrl))
						_refTypeNameTrl = null;
				}
				else if (_refTypeNameTrl == null)
				{
					_refTypeNameTrl = DummyTrl;
				}
			}
		}

		/// <summary>
		/// Specifies the length of data stored on the database to contain large object descriptor for the column
		/// </summary>
		[GlobalizedCategory(GeneralCategory)]
		[GlobalizedName("Inline length")]
		[PropertyOrder(5)]
		public virtual int InlineLength { get; set; }

		/// <summary>
		/// Schema of the structured type for this column
		/// </summary>
		[GlobalizedCategory(GeneralCategory)]
		[GlobalizedName("Type Schema")]
		[PropertyChange(true)]
		[PropertyOrder(3)]
		[TrlEditor("SchemaList", TrlDisplayType.Name)]
		[Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[GlobalizedDescription("Schema of the returned column structured Type.")]
		[XmlIgnore]
		public ITrl StructuredTypeSchema
		{
			get
			{
				return _structTypeSchemaTrl;
			}
			set
			{
				// Changing the schema clears the type name, because a name chosen in the old
				// schema would not exist in the new one. A null value throws here.
				if (_structTypeSchemaTrl.Location != value.Location)
				{
					_structTypeSchemaTrl = value;
					_structTypeNameTrl = null;
				}
			}
		}

		/// <summary>
		/// Structured type name
		/// </summary>
		[GlobalizedCategory(GeneralCategory)]
		[GlobalizedName("Type Name")]
		[PropertyOrder(4)]
		[TrlEditor("StructuredTypeSchema", TrlDisplayType.Name, "STRUCTUREDTYPE", null, false)]
		[Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[GlobalizedDescription("Name of the returned column structured Type.")]
		[XmlIgnore]
		public ITrl StructuredTypeName
		{
			get
			{
				return _structTypeNameTrl;
			}
			set
			{
				_structTypeNameTrl = value;

				if (_structTypeNameTrl != null)
				{
					// The type's properties are read to seed the inline length; on no rows, or no
					// INLINE_LENGTH column, the current value is kept.
					StructuredTypePropertyTrl structTypePropTrl = new StructuredTypePropertyTrl(_structTypeNameTrl.Location + "/PROPERTIES", Connection);
					var fTable = structTypePropTrl.FastTable;
					FastData.FastTable st = fTable;
					if (st != null && st.Rows.Count >= 1 && st.Columns.IndexOf("INLINE_LENGTH") > -1)
					{
						FastData.FastRow row = st.Rows[0];
						// Column index 15 is assumed to hold INLINE_LENGTH; only the presence of
						// that column name is checked above. A non-numeric value throws.
						string sLen = row[15].ToString();
						int len = Convert.ToInt32(sLen);
						// The length is clamped to at least 292: a stored 100 becomes 292, while
						// 500 stays 500.
						InlineLength = len > 292 ? len : 292; // 292 is the minimum inline length

						// Recording the attribute makes SupportsInlineLength true, so the property
						// stays shown once it has been seeded.
						if (!_typeAttrs.Contains("INLINELENGTH"))
							_typeAttrs.Add("INLINELENGTH");
					}
				}
			}
		}

		/// <summary>
		/// Schema from which the referenced type is taken
		/// </summary>
		[GlobalizedCategory(GeneralCategory)]
		[GlobalizedName("Type Schema")]
		[PropertyChange(true)]
		[PropertyOrder(3)]
		[TrlEditor("SchemaList", TrlDisplayType.Name)]
		[Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[GlobalizedDescription("Schema of the returned column referenced Type.")]
		[XmlIgnore]
		public ITrl ReferencedTypeSchema
		{
			get
			{
				return _refTypeSchemaTrl;
			}
			set
			{
				// As with the structured schema, a schema change invalidates the chosen referenced
				// type name.
				if (_refTypeSchemaTrl.Location != value.Location)
				{
					_refTypeSchemaTrl = value;
					_refTypeNameTrl = null;
				}
			}
		}

		/// <summary>
		/// Name of the referenced type
		/// </summary>
		[GlobalizedCategory(GeneralCategory)]
		[GlobalizedName("Type Name")]
		[PropertyOrder(4)]
		[TrlEditor("ReferencedTypeList", TrlDisplayType.Name)]
		[Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[GlobalizedDescription("Name of the returned column referenced type")]
		[XmlIgnore]
		public ITrl ReferencedTypeName
		{
			get
			{
				return _refTypeNameTrl;
			}
			set
			{
				_refTypeNameTrl = value;
			}
		}

		/// <summary>
		/// Specifies whether the column is visible(false) or invisible(true)
		/// </summary>
		[GlobalizedName("Implicitly hidden")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(8)]
		public bool Hidden { get; set; }

		/// <summary>
		/// Specifies if the column value should be stored in a compact (true) or standard format (false). Valid only for LOB or XML columns
		/// </summary>
		[GlobalizedName("Compact")]
		[GlobalizedCategory(OptionsCategory)]
		[PropertyChange(true)]
		[PropertyOrder(1)]
		public bool IsCompact { get; set; }

		/// <summary>
		/// Specifies whether activities that affect the large object are recorded in the database log (true) or not (false)
		/// </summary>
		[GlobalizedName("Logged")]
		[GlobalizedCategory(OptionsCategory)]
		[PropertyChange(true)]
		[PropertyOrder(2)]
		public bool IsLogged { get; set; }

		/// <summary>
		/// Specifies how database manager generates data for a column
		/// </summary>
		[GlobalizedName("Data generation")]
		[GlobalizedCategory(OptionsCategory)]
		[PropertyChange(true)]
		[PropertyOrder(3)]
		public override ColumnDataEnum ColumnDataEnum
		{
			get
			{
				if (IsDB2SECURITYLABEL())
				{
					return ColumnDataEnum.None;
				}

				return base.ColumnDataEnum;
			}
			set
			{
				base.ColumnDataEnum = value;
			}
		}

		/// <summary>
		/// Specifies whether the column is referenced
		/// </summary>
		[GlobalizedName("Referenced")]
		[GlobalizedCategory(OptionsCategory)]
		[PropertyChange(true)]
		[PropertyOrder(3)]
		public BoolOptionValues IsReferenced { get; set; }

		/// <summary>
		/// Type of database generated value for the column
		/// </summary>
		[GlobalizedName("Generate Type")]
		[GlobalizedCategory(OptionsCategory)]
		[PropertyChange(true)]
		[PropertyOrder(3)]
		public override ColumnGeneratedTypeEnum ColumnGeneratedType
		{
			get
			{
				// Only TIMESTAMP columns keep the stored choice; for every other type
				// GeneratedAlways is reported, and ForceReadOnly locks the property.
				if (DataType != "TIMESTAMP")
				{
					return ColumnGeneratedTypeEnum.GeneratedAlways;
				}
				return base.ColumnGeneratedType;
			}
			set
			{
				base.ColumnGeneratedType = value;
				// The getter is read back here, so on a non-TIMESTAMP column this test sees
				// GeneratedAlways and the row-change default is not applied.
				if (ColumnGeneratedType == ColumnGeneratedTypeEnum.GeneratedByDefault)
				{
					RowChangeTimestamp = "AS ROW CHANGE";
				}
			}
		}

		/// <summary>
		/// Gets or sets the RCT type.
		/// </summary>
		[TypeConverter(typeof(GenerateTypeStringListConverter))]
		[GlobalizedName("Row type")]
		[GlobalizedCategory(OptionsCategory)]
		[PropertyChange(true)]
		[PropertyOrder(6)]
		public string RowChangeTimestamp
		{
			get
			{
				// The stored value is hidden for non-TIMESTAMP types, so switching the type back
				// to TIMESTAMP brings back the earlier choice.
				if (DataType != "TIMESTAMP")
				{
					return "None";
				}
				return _row_change_timestamp;
			}
			set { _row_change_timestamp = value; }
		}

		/// <summary>
		/// Expression for the generated column as GENERATED ALWAYS AS
		/// </summary>
		[GlobalizedName("Generated always as")]
		[GlobalizedCategory(OptionsCategory)]
		[PropertyOrder(7)]
		public string GeneratedAlwaysAs { get; set; }

		/// <summary>
		/// Specifies the schema of the table in the scoped reference of type it belongs to
		/// </summary>
		[GlobalizedName("Table schema")]
		[GlobalizedCategory(ScopeCategory)]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		public string ScopeSchema { get; set; }

		/// <summary>
		/// Specifies the name of the table in the scoped reference
		/// </summary>
		[GlobalizedName("Table name")]
		[GlobalizedCategory(ScopeCategory)]
		[PropertyOrder(2)]
		[PropertyChange(true)]
		public string ScopeTable { get; set; }

		/// <summary>
		/// Specifies whether the table column has the default compression system value.
		/// </summary>
		[GlobalizedName("Compress system default")]
		public virtual bool DefaultCompression { get; set; }

		public override bool StringAttributeSupported
		{
			get
			{
				// True only on DB2 10.5 build 4 or later; 10.5.3 returns false, and 10.6 or 11.x
				// return true.
				return Connection.Type == "DB2" &&
					(Connection.Version.Major > 10 ||
					 (Connection.Version.Major == 10 &&
					  (Connection.Version.Minor > 5 || (Connection.Version.Minor == 5 && Connection.Version.Build >= 4))));
			}
		}

		#endregion Public Properties

		#region Protected Properties

		/// <summary>
		/// Displays the user defined types in a format that distinguishes them from built-in datatypes
		/// </summary>
		[Browsable(false)]
		public override string DataTypeDisplay
		{
			get
			{
				string returnValue = base.DataTypeDisplay;

				// User-defined types show their qualified name from DataType instead of the base
				// display text.
				if (_datatypeTrl.Name == _structuredType || _datatypeTrl.Name == _referencedType)
				{
					return DataType;
				}

				return returnValue;
			}
		}

		/// <summary>
		/// Gets the column datatype
		/// </summary>
		[Browsable(false)]
		[PropertyChange(true)]
		[XmlIgnore]
		public override string DataType
		{
			get
			{
				string returnValue = base.DataType;

				if (_datatypeTrl.Name == _structuredType)
				{
					if (_structTypeNameTrl == null)
					{
						// A structured type with no name chosen yields an empty type string.
						return string.Empty;
					}

					// A placeholder name that is not a StructuredTypeTrl is shown as "???". The
					// leading space in the returned string is part of the result.
					string structTypeName = (_structTypeNameTrl is StructuredTypeTrl) ? _structTypeNameTrl.Parser.DatabaseObject : "???";
					return " " + _structTypeSchemaTrl.Parser.DatabaseObject + "." + structTypeName;
				}
				else if (_datatypeTrl.Name == _referencedType)
				{
					if (_refTypeNameTrl == null)
					{
						return string.Empty;
					}

					string refTypeName = _refTypeNameTrl.Parser.DatabaseObject;
					return " " + _refTypeSchemaTrl.Parser.DatabaseObject + "." + refTypeName;
				}

				return returnValue;
			}
			set { base.DataType = value; }
		}

		/// <summary>
		/// Gets the referenced type list of the selected referenced type schema
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public ITrl ReferencedTypeList
		{
			get 
			{
				// The list of referenced types is rebuilt on every read from the currently
				// selected referenced schema.
				string location = Connection.TypeTrlPath + "REFERENCEDTYPE/" + TrlParser.Encode(_refTypeSchemaTrl.Parser.DatabaseObject);
				return new ReferencedTypeTrl(location, Connection);
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public DBTypeOptions TypeOptions
		{
			get;
			set;
		}

		[Browsable(false)]
		[XmlIgnore]
		public bool DimSelected
		{
			get;
			set;
		}

		#endregion Protected Properties

		#region Protected Methods

		/// <summary>
		/// Forces to ReadOnly attribute of the property descriptor that go through this filter 
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case nameof(ColumnGeneratedType):
					if (DataType != "TIMESTAMP")
						return true;
					else
						return false;
			}
			return false;
		}

		/// <summary>
		/// This is the property filter that will display the proper data element in the property grid.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case "StructuredTypeSchema":
				case "StructuredTypeName":
					return (ColDatatype == ColumnDatatypeEnum.Structured);
				case "ReferencedTypeSchema":
				case "ReferencedTypeName":
				case "TrlRefType":
					return (ColDatatype == ColumnDatatypeEnum.Referenced);
				case "ColumnDataEnum":
					return (IsDB2SECURITYLABEL() == false);
				case "GeneratedAlwaysAs":
					// A generated TIMESTAMP column that has a row-change type takes its value from
					// that type, so no expression is offered.
					if (ColumnDataEnum == ColumnDataEnum.Generated && DataType == "TIMESTAMP" && RowChangeTimestamp != "None")
						return false;
					return (ColumnDataEnum == ColumnDataEnum.Generated);
				case "RowChangeTimestamp":
					// The row-change option is offered only from version 9.5, for generated
					// TIMESTAMP columns.
					return Connection.Version >= Constants.Versions.V95 && ColumnDataEnum == ColumnDataEnum.Generated && DataType == "TIMESTAMP";
				case "Hidden":
					// From version 10 the option is always shown; on 9.5 it is shown only for
					// row-change timestamp columns.
					return Connection.Version >= Constants.Versions.V10 || (Connection.Version >= Constants.Versions.V95 && RowChangeTimestamp == "AS ROW CHANGE" && ColumnDataEnum == ColumnDataEnum.Generated && DataType == "TIMESTAMP");
				case "IsCompact":
				case "IsLogged":
					return DataType == "BLOB" || DataType == "CLOB" || DataType == "DBCLOB";
				case "IsReferenced":
					return (int)IsReferenced != 0;
				case "TypeSchema":
					return !string.IsNullOrEmpty(TypeSchema);
				case "ScopeSchema":
				case "ScopeTable":
					return ColDatatype == ColumnDatatypeEnum.Referenced;
				case "Distribution":
					// Large-object, long and XML types are kept out of the distribution key
					// choice.
					return _datatype != "BLOB" && _datatype != "CLOB" && _datatype != "DBCLOB" && 
						_datatype != "LONG VARCHAR" && _datatype != "LONG VARGRAPHIC" && _datatype != "XML";
				case "InlineLength":
					return this.SupportsInlineLength();
			}
			return base.PropertyFilter(property);
		}

		public bool SupportsInlineLength()
		{
			// For a distinct type, inline length applies only when its source type is a LOB or
			// XML; a name that is not a DistinctTypeTrl yields false.
			if (ColDatatype == ColumnDatatypeEnum.UDDT)
			{
				DistinctTypeTrl uddt = DistinctTypeName as DistinctTypeTrl;
				if (uddt != null)
				{
					DataTypeInd dt = CNS2Loader.GetLuwType(uddt.SourceTypeID);
					if (dt == DataTypeInd.BLOB || dt == DataTypeInd.CLOB || dt == DataTypeInd.DBCLOB || dt == DataTypeInd.XML)
						return true;
				}
				return false;
			}
			if (ColDatatype == ColumnDatatypeEnum.Structured)
			{
				return true;
			}
			return _typeAttrs.Contains("INLINELENGTH");
		}

		/// <summary>
		/// Handle datatype specific string units.
		/// </summary>
		public override bool FilterStringUnit(ColumnStringUnitEnum val)
		{
			// A string unit is allowed only if the column's type lists it among its supported
			// units; unit names are matched by enum member name.
			var dt = CNS2Datatype.SwitchType(this.DataType);
			CNS2Datatype.StringUnitInd[] types = null;
			if (CNS2Datatype.StringUnitSupported(dt, out types))
			{
				// map
				CNS2Datatype.StringUnitInd sindVal;
				if (Enum.TryParse(val.ToString(), out sindVal))
				{
					return types.Contains(sindVal);
				}
			}
			return false;
		}

		#endregion Protected Methods

		#region Helper Methods

		private bool IsDB2SECURITYLABEL()
		{
			return DataType == "DB2SECURITYLABEL";
		}

		/// <summary>
		/// Returns column name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		#endregion Helper Methods
	}
}
