/*
 * Holds one routine parameter as a set of property-grid values and renders it as a DB2 parameter
 * declaration such as a direction, name, type, size and options. Type choices are TRL objects
 * bound to a connection, and the choices offered depend on the owning routine's kind. Setting a
 * common property can change dependent values, such as length, precision, the locator flag or
 * table-like selections, and then goes through OnCommonUpdated. OnCommonUpdated fills unused
 * selections with placeholders and raises CommonUpdated. An instance must be given an owner and a
 * connection, through the two-argument constructor or InitParameterProperties, before its
 * type-dependent members are used.
 */
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.View;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using System.Xml.Serialization;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public sealed class ParameterProperties : FilteredObject, ICloneable
	{
		/// <summary>
		/// Key under which CommonUpdated handlers are stored in the inherited Events list; being
		/// static, it is the same key for every instance.
		/// </summary>
		private static readonly object commonUpdatedEvent = new object();

		// we need to maintain original parameter name so we know when to escape it with double quotes; that is, when to escape it with double quotes so that if its altered, we don't escape it with double quotes
		private string originalName = string.Empty;

		// non-trl properties

		private SubroutineZOSProperties owner;

		[Browsable(false)]
		[XmlIgnore()]
		public SubroutineZOSProperties Owner
		{
			get { return owner; }
			set { owner = value; }
		}

		/// <summary>
		/// Set only by InitParameterProperties or the copying constructor; while it is null,
		/// OnCommonUpdated returns before raising any event.
		/// </summary>
		private IConnection connection;

		/// <summary>
		/// A fresh TRL built by parsing the connection's type TRL, used to fill type, schema, table
		/// and view slots that no real selection applies to. It needs a connection.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		public BaseTrl DummyTrl
		{
			get
			{
				TrlParser trlParser = new TrlParser(connection.TypeTrl);
				return new BaseTrl(trlParser.BaseTrl);
			}
		}

		[Browsable(false)]
		[XmlIgnore()]
		public string OriginalName
		{
			get { return originalName; }
			set { originalName = value; }
		}

		/// <summary>
		/// Builds the list of parameter types offered in the Type editor, shaped by the owner's
		/// routine kind. For an SQL scalar function, table-like types are left out, while array
		/// types and ROWID are included. For a native SQL procedure, array and table-like types are
		/// included but ROWID is not. For an external SQL procedure, distinct types are left out.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		public ITrl DatatypeContext
		{
			get
			{
				SpecificTypeEnum specificType = owner.SpecificType;
				SubroutineParamTypeListTrl result = new SubroutineParamTypeListTrl(connection.TypeTrl.Location + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", connection);
				if (specificType == SpecificTypeEnum.ExternalSQLProcedure) result.IncludeDistinctType = false;
				if (specificType == SpecificTypeEnum.NativeSQLProcedure) result.IncludeArrayType = true;
				if (specificType != SpecificTypeEnum.SQLScalarFunction)
				{
					result.IncludeTableLike = true;
				}
				else
				{
					result.IncludeTableLike = false;
					result.IncludeArrayType = true;
				}
				if (specificType == SpecificTypeEnum.ExternalProcedure ||
					specificType == SpecificTypeEnum.ExternalScalarFunction ||
					specificType == SpecificTypeEnum.ExternalTableFunction ||
					specificType == SpecificTypeEnum.SQLScalarFunction)
				{
					result.IncludeRowID = true;
				}
				else
				{
					result.IncludeRowID = false;
				}
				return result;
			}
		}

		/// <summary>
		/// Arbitrary caller data; Clone hands the same reference to the copy.
		/// </summary>
		private object tag = null;

		[Browsable(false)]
		[XmlIgnore()]
		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		/// <summary>
		/// Column definitions that a TABLE LIKE parameter is expanded into; when this is non-null,
		/// they replace the creator.table text in the generated declaration.
		/// </summary>
		private List<ParameterProperties> tableColumns = null;
		[Browsable(false)]
		[XmlIgnore()]
		public string Datatype
		{
			// Produces the type text used by Equals, without the name or options. With two
			// columns, INTEGER and a VARCHAR whose length is 0, it gives " TABLE LIKE ( INTEGER,
			// VARCHAR(20))", assuming INTEGER carries no size attribute.
			get
			{
				string result = getDTName(false);
				if (tableColumns != null && tableColumns.Count > 0)
				{
					bool bFirst = true;
					result += " (";
					foreach (ParameterProperties pp in tableColumns)
					{
						if (!bFirst) result += ",";
						result += pp.getDTName(false);
						result += pp.getDTExtra(true);
						bFirst = false;
					}
					result += ")";
				}
				else
				{
					// An empty column list is reset to null, so that later code treats it as
					// having no columns.
					tableColumns = null;
					result += getDTExtra(true);
				}
				return result;
			}
		}

		/// <summary>
		/// Marks this instance as a column of a TABLE LIKE parameter; AsString then writes no
		/// direction keyword.
		/// </summary>
		private bool tableColumn;
		[Browsable(false)]
		public bool TableColumn
		{
			get { return tableColumn; }
			set { tableColumn = value; }
		}

		private int tableColNo;
		[Browsable(false)]
		public int TableColNo
		{
			get { return tableColNo; }
			set { tableColNo = value; }
		}

		[Browsable(false)]
		public List<ParameterProperties> TableColumns
		{
			get { return tableColumns; }
			set { tableColumns = value; }
		}

		/// <summary>
		/// The CommonUpdated is raised whenever 1 or more of the common properties 
		/// (direction, name, and datatype) is updated.
		/// </summary>
		[Browsable(false)]
		public event EventHandler CommonUpdated
		{
			// Handlers live in the inherited event list under commonUpdatedEvent and are invoked
			// by OnCommonUpdated.
			add { base.Events.AddHandler(commonUpdatedEvent, value); }
			remove { base.Events.RemoveHandler(commonUpdatedEvent, value); }
		}

		#region TRL properties

		//
		// Common (TRL) properties
		//

		private ParmDirEnum direction;
		[GlobalizedCategory("\tCommon")]
		[GlobalizedName("Direction")]
		[PropertyOrderAttribute(1)]
		[GlobalizedDescription("Direction of procedure parameter.")]
		public ParmDirEnum Direction
		{
			get { return direction; }
			set { direction = value; OnCommonUpdated(this, null); }
		}

		/// <summary>
		/// Compared with originalName in AsString to decide whether the name is written through
		/// DoubleQuote.
		/// </summary>
		private string name = string.Empty;
		[GlobalizedCategory("\tCommon")]
		[GlobalizedName("Name")]
		[PropertyOrderAttribute(2)]
		[GlobalizedDescription("Name of this parameter.")]
		public string Name
		{
			get { return name; }
			set { name = value; OnCommonUpdated(this, null); }
		}

		private ITrl datatypeTrl;
		/// <summary>
		/// Only the Type editor changes this value, and it must always be a SubroutineParamTypeTrl
		/// because many members cast it to that type.
		/// </summary>
		[GlobalizedCategory("\tCommon")]
		[GlobalizedName("Type")]
		[PropertyChange(true)]
		[PropertyOrderAttribute(3)]
		[TrlEditor("DatatypeContext", TrlDisplayType.List, null, null, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedDescription("Type of this parameter.")]
		[XmlIgnore()]
		public ITrl DatatypeTrl
		{
			get { return datatypeTrl; }
			set
			{
				// A value that is not a SubroutineParamTypeTrl, null included, is ignored
				// entirely, with no change and no event.
				SubroutineParamTypeTrl paramtypetrl = value as SubroutineParamTypeTrl;
				if (paramtypetrl != null)
				{
					// When the new type sizes differently from the old one, for example going from
					// a length-based type to a precision-based one, the old length, precision and
					// unit are discarded so they don't carry over.
					if (datatypeTrl != null && ((SubroutineParamTypeTrl)datatypeTrl).DTLengthType != ((SubroutineParamTypeTrl)value).DTLengthType)
					{
						length = 0;
						precision = 0;
						sizeType = SizeTypeEnum.Bytes;
					}

					datatypeTrl = value;

					// Seeds the size from the type's defaults. Precision goes through its setter
					// so that length follows it, while length is only taken when none has been
					// kept.
					if (paramtypetrl.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
					{
						Precision = paramtypetrl.DTPrecision;
					}
					else if (paramtypetrl.DTLengthType == SubroutineParamTypeTrl.LengthType.Length)
					{
						if (length == 0)
							length = paramtypetrl.DTLength;
					}
					else if (paramtypetrl.DTLengthType != SubroutineParamTypeTrl.LengthType.NA)
					{
						// For types that are neither length-based nor precision-based, an
						// attribute the type supports is filled in only if it is still 0.
						// Precision is checked first.
						if (paramtypetrl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision) && precision == 0)
						{
							Precision = paramtypetrl.DTPrecision;
						}
						else if (paramtypetrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength) && length == 0)
						{
							length = paramtypetrl.DTLength;
							sizeType = SizeTypeEnum.Bytes;
							// For types that have a unit attribute, the byte length is converted
							// into a length and a unit by XlateLength.
							if (paramtypetrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit))
								SubroutineZOSProperties.XlateLength(length, out length, out sizeType);
						}
					}

					// A built-in type still needs a non-null distinct-type name, so a placeholder
					// is put in when the slot is empty.
					if (datatypeTrl.Name != "Distinct Type" && datatypeTrl.Name != "Array Type")
					{
						if (distinctTypeNameTrl == null)
						{
							distinctTypeNameTrl = DummyTrl;
						}
					}
					// Raised last, so handlers see the new type together with its seeded size.
					OnCommonUpdated(this, null);
				}
			}
		}

		private string datatypeLocation;
		[Browsable(false)]
		public string DatatypeLocation
		{
			get { return datatypeLocation; }
			set { datatypeLocation = value; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public ITrl SchemaList
		{
			get
			{
				return connection.SchemaTrl;
			}
		}

		// this is used when the user selects one of the other than built-in datatypes from the parameter property grid
		private ITrl distinctTypeSchemaTrl;
		[GlobalizedCategory("\tCommon")]
		[GlobalizedName("Distinct type schema")]
		[PropertyChange(true)]
		[PropertyOrderAttribute(4)]
		[TrlEditor("SchemaList", TrlDisplayType.List)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedDescription("Schema of the returned column Distinct Type.")]
		[XmlIgnore()]
		public ITrl DistinctTypeSchema
		{
			get { return distinctTypeSchemaTrl; }
			set
			{
				// A change is detected by comparing locations. Picking another schema drops the
				// chosen type name, because that name belonged to the old schema.
				if (distinctTypeSchemaTrl.Location != value.Location)
				{
					distinctTypeSchemaTrl = value;
					distinctTypeNameTrl = null;
	 				OnCommonUpdated(this, null);
				}
			}
		}

		/// <summary>
		/// Shares the distinct-type schema field, so distinct and array types use a single schema
		/// slot; PropertyFilter shows only one of the pair, depending on the type.
		/// </summary>
		[GlobalizedCategory("\tCommon")]
		[GlobalizedName("Array type schema")]
		[PropertyChange(true)]
		[PropertyOrderAttribute(4)]
		[TrlEditor("SchemaList", TrlDisplayType.List)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedDescription("Schema of the returned column Distinct Type.")]
		[XmlIgnore()]
		public ITrl ArrayTypeSchema
		{
			get { return distinctTypeSchemaTrl; }
			set
			{
				if (distinctTypeSchemaTrl.Location != value.Location)
				{
					distinctTypeSchemaTrl = value;
					distinctTypeNameTrl = null;
					OnCommonUpdated(this, null);
				}
			}
		}

		private string distinctTypeSchemaLocation;
		[Browsable(false)]
		public string DistinctTypeSchemaLocation
		{
			get { return distinctTypeSchemaLocation; }
			set { distinctTypeSchemaLocation = value; }
		}

		private string arrayTypeSchemaLocation;
		[Browsable(false)]
		public string ArrayTypeSchemaLocation
		{
			get { return arrayTypeSchemaLocation; }
			set { arrayTypeSchemaLocation = value; }
		}

		private ITrl distinctTypeNameTrl;
		[GlobalizedCategory("\tCommon")]
		[GlobalizedName("Distinct type name")]
		[PropertyOrderAttribute(5)]
		[TrlEditor("DistinctTypeSchema", TrlDisplayType.List, "DISTINCTTYPE")]
		[Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedDescription("Name of the returned column Distinct Type.")]
		[XmlIgnore()]
		public ITrl DistinctType
		{
			get { return distinctTypeNameTrl; }
			set
			{
				// Looks up the chosen distinct type's properties, maps the SOURCETYPEID of the
				// first row to a built-in type name, and tests whether that name ends in "LOB".
				distinctTypeNameTrl = value;
				bool lobBased = false;
				if (distinctTypeNameTrl != null)
				{
					DistinctTypePropertyTrl distinctTypePropertiesTrl = new DistinctTypePropertyTrl(distinctTypeNameTrl.Location + "/PROPERTIES", connection);
					Quest.FastData.FastTable ftb = distinctTypePropertiesTrl.FastTable;
					if (ftb != null && ftb.Rows.Count >= 1)
					{
						int index = ftb.Columns.IndexOf("SOURCETYPEID");
						if (index >= 0)
						{
							// The source type ID is assumed to be stored as an int, because of the
							// direct cast.
							string sourcetype = Quest.Toad.DB2.DB.DBUtil.GetDB2ZOSBuiltInDT((int)ftb.Rows[0][index], 0);
							if (sourcetype.Length >= 3 && sourcetype.Substring(sourcetype.Length - 3) == "LOB")
							{
								SubroutineParamTypeTrl subroutinetrl = datatypeTrl as SubroutineParamTypeTrl;
								if (subroutinetrl != null)
								{
									// For a LOB-based source type, the parameter type's Supports
									// set is replaced by one that holds only the locator
									// attribute. PropertyFilter then hides length, precision,
									// scale, CCSID and subtype, and AsString emits only AS LOCATOR
									// as an option.
									subroutinetrl.Supports = new System.Collections.Specialized.StringDictionary();
									subroutinetrl.Supports.Add(SubroutineParamTypeTrl.attribAslocator, null);
									lobBased = true;
								}
							}
						}
					}

				}
				// The locator option is only kept while the chosen distinct type is LOB-based.
				if (!lobBased && SubroutineParamTypeTrl.DropLocator(datatypeTrl))
					asLocator = false;
				OnCommonUpdated(this, null);
			}
		}

		/// <summary>
		/// Shares distinctTypeNameTrl with DistinctType. Unlike DistinctType, it does no lookup and
		/// does not change the locator option.
		/// </summary>
		[GlobalizedCategory("\tCommon")]
		[GlobalizedName("Array type name")]
		[PropertyOrderAttribute(6)]
		[TrlEditor("DistinctTypeSchema", TrlDisplayType.List, "ARRAYTYPE")]
		[Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedDescription("Name of the returned column Array Type.")]
		[XmlIgnore()]
		public ITrl ArrayType
		{
			get { return distinctTypeNameTrl; }
			set
			{
				distinctTypeNameTrl = value;
				OnCommonUpdated(this, null);
			}
		}

		private string distinctTypeNameLocation;
		[Browsable(false)]
		public string DistinctTypeNameLocation
		{
			get { return distinctTypeNameLocation; }
			set { distinctTypeNameLocation = value; }
		}

		private string arrayTypeNameLocation;
		[Browsable(false)]
		public string ArrayTypeNameLocation
		{
			get { return arrayTypeNameLocation; }
			set { arrayTypeNameLocation = value; }
		}

		// these are used only when datatype is TABLE LIKE
		private ITrl tableLikeCreator;
		[TrlEditor("SchemaList", TrlDisplayType.List)]
		[Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("Table like creator")]
		[GlobalizedCategory(" General")]
		[PropertyChange(true)]
		[PropertyOrderAttribute(6)]
		[GlobalizedDescription("'Table Like' parameter template table or view creator value.")]
		[XmlIgnore()]
		public ITrl TableLikeCreator
		{
			get { return tableLikeCreator; }
			set
			{
				// Choosing another creator clears the table, the view and the expanded columns,
				// because all of them depended on the old creator. The first assignment is always
				// taken, because no creator existed to compare against.
				if (tableLikeCreator == null || tableLikeCreator.Location != value.Location)
				{
					tableLikeCreator = value;
					tableLikeTableName = null;
					tableLikeViewName = null;
					tableColumns = null;
					OnCommonUpdated(this, null);
				}
			}
		}

		private string tableLikeCreatorLocation;
		[Browsable(false)]
		public string TableLikeCreatorLocation
		{
			get { return tableLikeCreatorLocation; }
			set { tableLikeCreatorLocation = value; }
		}
		
		private ITrl tableLikeTableName;
		[TrlEditor("TableLikeCreator", TrlDisplayType.List, "TABLE")]
		[Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("Table like table name")]
		[GlobalizedCategory(" General")]
		[PropertyChange(true)]
		[PropertyOrderAttribute(7)]
		[GlobalizedDescription("'Table Like' parameter template table name value.")]
		[XmlIgnore()]
		public ITrl TableLikeTableName
		{
			get { return tableLikeTableName; }
			set
			{
				// Assigns the value first. A non-null table then clears the view, because a TABLE
				// LIKE parameter uses either a table or a view, never both. Any expanded columns
				// are dropped because they came from the previous template.
				if ((tableLikeTableName = value) != null)
				{
					tableLikeViewName = null;
				}
				tableColumns = null;
				OnCommonUpdated(this, null);
			}
		}

		private string tableLikeTableLocation;
		[Browsable(false)]
		public string TableLikeTableLocation
		{
			get { return tableLikeTableLocation; }
			set { tableLikeTableLocation = value; }
		}
		
		private ITrl tableLikeViewName;
		[TrlEditor("TableLikeCreator", TrlDisplayType.List, "VIEW")]
		[Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("Table like view name")]
		[GlobalizedCategory(" General")]
		[PropertyChange(true)]
		[PropertyOrderAttribute(8)]
		[GlobalizedDescription("'Table Like' parameter template view name value.")]
		[XmlIgnore()]
		public ITrl TableLikeViewName
		{
			get { return tableLikeViewName; }
			set
			{
				// Mirrors TableLikeTableName, so choosing a view clears the table and the expanded
				// columns.
				if ((tableLikeViewName = value) != null)
				{
					tableLikeTableName = null;
				}
				tableColumns = null;
				OnCommonUpdated(this, null);
			}
		}

		private string tableLikeViewLocation;
		[Browsable(false)]
		public string TableLikeViewLocation
		{
			get { return tableLikeViewLocation; }
			set { tableLikeViewLocation = value; }
		}

		private SubTypeEnum subType;
		[GlobalizedCategory("\tCommon")]
		[GlobalizedName("Subtype")]
		[PropertyOrderAttribute(9)]
		[GlobalizedDescription("Character subtype of this parameter.")]
		public SubTypeEnum SubType
		{
			get { return subType; }
			set { subType = value; }
		}

		private CCSIDEnum paramCCSID;
		[GlobalizedCategory("\tCommon")]
		[GlobalizedName("CCSID")]
		[PropertyOrderAttribute(10)]
		[GlobalizedDescription("Character encoding of this parameter.")]
		public CCSIDEnum ParamCCSID
		{
			get { return paramCCSID; }
			set { paramCCSID = value; }
		}

		private bool asLocator;
		[GlobalizedCategory("\tCommon")]
		[GlobalizedName("As locator")]
		[PropertyOrderAttribute(11)]
		[GlobalizedDescription("Whether or not the large object parameter or transition table is passed as a locator.")]
		public bool AsLocator
		{
			get { return asLocator; }
			set { asLocator = value; }
		}

		//
		// Size (TRL) properties
		//

		private int length;
		[GlobalizedCategory("\tSize")]
		[GlobalizedName("Length")]
		[PropertyOrderAttribute(1)]
		[GlobalizedDescription("Parameter type length value.")]
		public int Length
		{
			get 
			{
				// A VARCHAR whose length is still 0 reports 20. That value is also what getDTExtra
				// writes, so the declaration becomes VARCHAR(20).
				if (length == 0 && ((SubroutineParamTypeTrl)this.DatatypeTrl).DTName == "VARCHAR")
					return 20;
				else
					return length;
			}
			set 
			{
				length = value;
				if (datatypeTrl != null)
				{
					// For DECIMAL, the length set here is also copied into precision, so a length
					// of 9 makes the precision 9 as well. The event is raised only once a type
					// exists.
					if (((SubroutineParamTypeTrl)datatypeTrl).DTName.StartsWith("DECIMAL"))
					{
						// for DECIMAL datatype, if there is a need set the length, and then we update the precision so they are the same
						precision = length;
					}	
					OnCommonUpdated(this, null);
				}
			}
		}

		private SizeTypeEnum sizeType;
		[GlobalizedCategory("\tSize")]
		[GlobalizedName("Size type")]
		[PropertyOrderAttribute(2)]
		[GlobalizedDescription("Large object parameter length unit (K, M, or G).")]
		public SizeTypeEnum SizeType
		{
			get { return sizeType; }
			set { sizeType = value; OnCommonUpdated(this, null); }
		}

		private int precision;
		[GlobalizedCategory("\tSize")]
		[GlobalizedName("Precision")]
		[PropertyOrderAttribute(3)]
		[GlobalizedDescription("Parameter type precision value.")]
		public int Precision
		{
			get {return precision;}
			set
			{
				precision = value;
				if (datatypeTrl != null)
				{
					string dtname = ((SubroutineParamTypeTrl)datatypeTrl).Name;
					// For DECFLOAT, a precision of 16 gives a length of 8 and a precision of 34
					// gives a length of 16, while any other precision leaves the length unchanged.
					// For DECIMAL, the precision is clamped to the range 1 to 31 and copied to
					// length, so 40 becomes 31 and 0 becomes 1. Every other type copies precision
					// to length without a check.
					if (dtname.StartsWith("DECFLOAT"))
					{
						if (precision == 16)
						{
							length = 8;
						}
						else if (precision == 34)
						{
							length = 16;
						}
					}
					else if (dtname.StartsWith("DECIMAL"))
					{
						if (precision <= 0)
						{
							precision = 1;
						}
						else if (precision > 31)
						{
							precision = 31;
						}

						length = precision;
					}
					else
					{
						length = precision;
					}

					OnCommonUpdated(this, null);
				}
			}
		}

		private int scale;
		[GlobalizedCategory("\tSize")]
		[GlobalizedName("Scale")]
		[PropertyOrderAttribute(4)]
		[GlobalizedDescription("Parameter type scale value.")]
		public int Scale
		{
			get { return scale; }
			set 
			{
				scale = value;
				if (datatypeTrl != null)
				{
					string dtname = ((SubroutineParamTypeTrl)datatypeTrl).Name;
					// For DECIMAL, scale may not exceed precision, so a scale of 7 set against a
					// precision of 5 is stored as 5. The check uses the current precision, so
					// precision should be set before scale.
					if (dtname.StartsWith("DECIMAL") && scale > precision)
					{
						scale = precision;
					}
					
					OnCommonUpdated(this, null);
				}
			}
		}

		#endregion

		/// <summary>
		/// Keeps the table-like slots consistent with the current type and then raises
		/// CommonUpdated. It needs datatypeTrl to be set once a connection exists.
		/// </summary>
		private void OnCommonUpdated(object sender, EventArgs args)
		{
			if (connection == null)
				return;

			// For TABLE LIKE, a slot holding a TRL of the wrong kind, such as a placeholder, is
			// cleared. Then, whichever of table or view was chosen, the other slot gets a
			// placeholder so that it stays non-null but is no real selection.
			if (datatypeTrl.Name == "TABLE LIKE")
			{
				if (tableLikeCreator != null && !(tableLikeCreator is Toad.DB2.Trl.Schema.SchemaTrl))
					tableLikeCreator = null;
				if (tableLikeTableName != null && !(tableLikeTableName is TableTrl))
					tableLikeTableName = null;
				if (tableLikeViewName != null && !(tableLikeViewName is ViewTrl))
					tableLikeViewName = null;

				if (tableLikeTableName != null)
					tableLikeViewName = DummyTrl;
				else if (tableLikeViewName != null)
					tableLikeTableName = DummyTrl;
			}
			else
			{
				// For any other type, empty table-like slots get placeholders, so the getters
				// never return null to the grid.
				if (tableLikeCreator == null)
					tableLikeCreator = DummyTrl;
				if (tableLikeTableName == null)
					tableLikeTableName = DummyTrl;
				if (tableLikeViewName == null)
					tableLikeViewName = DummyTrl;
			}

			EventHandler handler = (EventHandler)base.Events[commonUpdatedEvent];
			if (handler != null)
				handler(sender, args);
		}

		#region Ctors

		/// <summary>
		/// Leaves owner and connection unset; InitParameterProperties must be called before
		/// anything that reads them.
		/// </summary>
		public ParameterProperties()
		{
		}

		// constructor 
		public ParameterProperties(SubroutineZOSProperties owner, IConnection connection)
		{
			InitParameterProperties(owner, connection);
		}

		public void InitParameterProperties(SubroutineZOSProperties owner, IConnection connection)
		{
			// Owner and connection must be assigned first, because DatatypeContext and the
			// DatatypeTrl setter below both read them.
			this.owner = owner;
			this.connection = connection;

			// The default type is INTEGER, set through the DatatypeTrl setter so that its size
			// defaults are applied. If the list has no INTEGER, the type stays null.
			foreach (ITrl it in ((SubroutineParamTypeListTrl)DatatypeContext).GetTrls())
			{
				if (it.Name == "INTEGER")
				{
					DatatypeTrl = it;
					break;
				}
			}

			// The distinct-type schema and the table-like creator both start at the owner's
			// schema, each in its own SchemaTrl instance.
			string location = connection.SchemaTrl.Location + "/" + TrlParser.Encode(owner.Schema);
			distinctTypeSchemaTrl = new Toad.DB2.Trl.Schema.SchemaTrl(location, connection);
			distinctTypeNameTrl = DummyTrl;

			tableLikeCreator = new Toad.DB2.Trl.Schema.SchemaTrl(location, connection);
			tableLikeTableName = DummyTrl;
			tableLikeViewName = DummyTrl;

			if (owner != null)
			{
				// A new parameter takes its CCSID from the first existing parameter whose type
				// supports CCSID, so that parameters added later match earlier ones.
				foreach (ParameterProperties parm in owner.ParamProperties)
				{
					SubroutineParamTypeTrl spt = parm.DatatypeTrl as SubroutineParamTypeTrl;
					if (spt != null && spt.SupportsAttribute(SubroutineParamTypeTrl.attribCCSID))
					{
						this.paramCCSID = parm.paramCCSID;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Copying constructor used only by Clone. Owner is not passed, so a copy has no owner
		/// until one is assigned, and AsString and PropertyFilter read the owner.
		/// </summary>
		private ParameterProperties(IConnection connection,   //common
			string originalName,
			string name,
			ParmDirEnum direction,
			int length,  //Size
			int precision,
			int scale,
			SizeTypeEnum sizeType,
			SubTypeEnum subType,
			CCSIDEnum paramCCSID,
			bool asLocator,
			bool tableColumn,
			int tableColNo,
			ITrl datatypeTrl,
			ITrl distinctTypeSchemaTrl,
			ITrl distinctTypeNameTrl,
			ITrl tableLikeCreator,
			ITrl tableLikeTableName,
			ITrl tableLikeViewName,
			object tag,
			List<ParameterProperties> tableColumns)
		{
			this.connection = connection;

			//common
			this.originalName = originalName;
			this.name = name;
			this.direction = direction;

			//size
			this.length = length;
			this.precision = precision;
			this.scale = scale;
			this.sizeType = sizeType;

			this.subType = subType;
			this.paramCCSID = paramCCSID;
			this.asLocator = asLocator;
			this.tableColumn = tableColumn;
			this.tableColNo = tableColNo;

			// Each TRL is rebuilt from its location on the same connection rather than shared. The
			// type copy keeps the source's Supports set. Table-like slots that hold placeholders
			// are left null, and OnCommonUpdated fills them on the next update.
			if( datatypeTrl!= null )
				this.datatypeTrl = new SubroutineParamTypeTrl(((SubroutineParamTypeTrl)datatypeTrl).Supports, datatypeTrl.Location, connection); // Make a copy; otherwise, ??? may show up in the PropertyGrid if the old copy gets destroyed
			if (distinctTypeSchemaTrl != null)
				this.distinctTypeSchemaTrl = new Toad.DB2.Trl.Schema.SchemaTrl(distinctTypeSchemaTrl.Location, connection); // Make a copy; otherwise, ??? may show up in the PropertyGrid if the old copy gets destroyed
			if (distinctTypeNameTrl != null)
			{
				// Real distinct types are copied and a chosen array type name is kept. A placeholder
				// leaves the copy's name null.
				if (distinctTypeNameTrl is DistinctTypeTrl)
					this.distinctTypeNameTrl = new DistinctTypeTrl(distinctTypeNameTrl.Location, connection); // Make a copy; otherwise, ??? may show up in the PropertyGrid if the old copy gets destroyed
				else if (distinctTypeNameTrl is Toad.DB2.Trl.ArrayType.ArrayTypeTrl)
					this.distinctTypeNameTrl = new Toad.DB2.Trl.ArrayType.ArrayTypeTrl(distinctTypeNameTrl.Location, connection);
			}

			if (tableLikeCreator != null && tableLikeCreator is Toad.DB2.Trl.Schema.SchemaTrl)
				this.tableLikeCreator = new Toad.DB2.Trl.Schema.SchemaTrl(tableLikeCreator.Location, connection); // Make a copy; otherwise, ??? may show up in the PropertyGrid if the old copy gets destroyed
			if (tableLikeTableName != null && tableLikeTableName is TableTrl)
				this.tableLikeTableName = new TableTrl(tableLikeTableName.Location, connection); // Make a copy; otherwise, ??? may show up in the PropertyGrid if the old copy gets destroyed
			if (tableLikeViewName != null && tableLikeViewName is ViewTrl)
				this.tableLikeViewName = new ViewTrl(tableLikeViewName.Location, connection); // Make a copy; otherwise, ??? may show up in the PropertyGrid if the old copy gets destroyed
			
			this.tag = tag;
			// Columns are cloned one by one, so editing a copy's columns does not alter the
			// source.
			if (tableColumns != null)
			{
				this.tableColumns = new List<ParameterProperties>();
				foreach (ParameterProperties pp in tableColumns)
				{
					this.tableColumns.Add((ParameterProperties)pp.Clone());
				}
			}
		}

		#region Cloneability

		public object Clone()
		{
			// Passes the current field values, not the property getters, so a VARCHAR whose length
			// is 0 stays 0 in the copy.
			return new ParameterProperties(
				connection,   //common
				originalName,
				name,
				direction,
				length,  //Size
				precision,
				scale,
				sizeType,
				subType,
				paramCCSID,
				asLocator,
				tableColumn,
				tableColNo,
				datatypeTrl,
				distinctTypeSchemaTrl,
				distinctTypeNameTrl,
				tableLikeCreator,
				tableLikeTableName,
				tableLikeViewName,
				tag,
				tableColumns);
		}
		object System.ICloneable.Clone()
		{
			return Clone();
		}

		#endregion

		#endregion

		/// <summary>
		/// Two parameters are equal when their name, their Datatype text and their direction match.
		/// </summary>
		public override bool Equals(object obj)
		{
			ParameterProperties other = obj as ParameterProperties;
			if (other != null)
			{
				if (other.Name != this.Name)
					return false;
				if (other.Datatype != this.Datatype)
					return false;  // This is string, not Trl, so that we can solve problem where user switches between VARCHAR(1) and CHAR(1), should be treated as same datatype
				if (other.Direction != this.Direction)
					return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// the default ToString routine will build a
		/// datatype declaration string for parameter
		/// include length, decimals, sizetype etc
		/// </summary>
		/// <returns>DB2 DDL procedure parameter string</returns>
		public override string ToString()
		{
			return AsString(false);
		}

		/// <summary>
		/// routine is to build a datatype declaration
		/// string for parameter
		/// </summary>
		/// <param name="bShortForm">
		/// if specified, string returned will NOT
		/// include other datatype information like length,
		/// decimals, sizetype etc
		/// </param>
		public string AsString(bool bShortForm)
		{
			// Builds the declaration in the following order: the direction keyword, the name, the
			// type name, any TABLE LIKE column list, and then the size and options.
			string result;

			// IN, OUT or INOUT is written only for the three procedure kinds and never for a table
			// column. Functions get no direction.
			if (owner.SpecificType == SpecificTypeEnum.ExternalProcedure || owner.SpecificType == SpecificTypeEnum.ExternalSQLProcedure || owner.SpecificType == SpecificTypeEnum.NativeSQLProcedure)
			{
				if (!tableColumn)
				{
					switch (direction)
					{
						case ParmDirEnum.Input:
							result = "IN ";
							break;
						case ParmDirEnum.Output:
							result = "OUT ";
							break;
						case ParmDirEnum.InOut:
							result = "INOUT ";
							break;
						default:
							result = string.Empty;
							break;
					}
				}
				else
				{
					result = string.Empty;
				}
			}
			else
			{
				result = string.Empty;
			}
			
			// The short form leaves out the name. There is no separator after the name because
			// getDTName starts with a space, so "IN " + name + " INTEGER" reads "IN P1 INTEGER".
			if (!bShortForm && name != null && name != string.Empty)
			{
				if (name == originalName)
				{
					result += DB2TrlParser.DoubleQuote(name);
				}
				else
				{
					result += name;
				}
			}

			result += getDTName(true);

			// Each column is written with its own ToString, which means a full declaration that
			// includes its name and options.
			if (((SubroutineParamTypeTrl)this.DatatypeTrl).Name == "TABLE LIKE" && tableColumns != null)
			{
				bool bFirst = true;
				result += " (";
				foreach (ParameterProperties pp in tableColumns)
				{
					if (!bFirst) result += ",";
					result += pp.ToString();
					bFirst = false;
				}
				result += ")";
			}
			// Size and options come after any column list.
			result += getDTExtra(bShortForm);

			return result;
		}

		/// <summary>
		/// Returns the type name with a leading space. For distinct and array types, this is "
		/// schema.name", with "???" standing in when no name is chosen and an empty string when
		/// there is no schema. The quoted flag passes each part through DoubleQuote.
		/// </summary>
		private string getDTName(bool quoted)
		{
			string result;
			string bar;
			if (((SubroutineParamTypeTrl)datatypeTrl).Name == "Distinct Type" || 
				((SubroutineParamTypeTrl)datatypeTrl).Name == "Array Type")
			{
				if (distinctTypeNameTrl == null || distinctTypeNameTrl == null)
				{
					bar = "???";
				}
				else
				{
					bar = distinctTypeNameTrl.Name;
				}

				if (distinctTypeSchemaTrl == null)
					result = string.Empty;
				else if (quoted)
					result = " " + DB2TrlParser.DoubleQuote(distinctTypeSchemaTrl.Name) + "." + DB2TrlParser.DoubleQuote(bar);
				else
					result = " " + distinctTypeSchemaTrl.Name + "." + bar;
			}
			else
			{
				result = " " + ((SubroutineParamTypeTrl)datatypeTrl).Name;

				// For TABLE LIKE without expanded columns, the template is appended as
				// creator.table. A view is used only when no real table is chosen, and "???" is
				// used when neither is chosen.
				if (((SubroutineParamTypeTrl)datatypeTrl).Name == "TABLE LIKE" && 
					tableColumns == null && 
					tableLikeCreator != null)
				{
					result += " ";
					if (tableLikeTableName != null && tableLikeTableName is TableTrl)
					{
						bar = tableLikeTableName.Name;
					}
					else if (tableLikeViewName != null && tableLikeViewName is ViewTrl)
					{
						bar = tableLikeViewName.Name;
					}
					else
					{
						bar = "???";
					}

					if (quoted)
						result += DB2TrlParser.DoubleQuote(tableLikeCreator.Name) + "." + DB2TrlParser.DoubleQuote(bar);
					else
						result += tableLikeCreator.Name + "." + bar;
				}
			}
			return result;
		}

		/// <summary>
		/// Size comes first. A supported, positive length gives "(n)" plus the unit's enum name
		/// when the unit isn't bytes; otherwise a supported, positive precision gives "(p, s)" when
		/// scale is supported. The long form then adds subtype, CCSID and AS LOCATOR, each only
		/// when the type supports it and the value is not the default.
		/// </summary>
		private string getDTExtra(bool bShortForm)
		{
			string result = string.Empty;

			SubroutineParamTypeTrl spt = this.DatatypeTrl as SubroutineParamTypeTrl;
			// Length is read through its getter, so a VARCHAR whose length is 0 is written as 20.
			if (spt.SupportsAttribute(SubroutineParamTypeTrl.attribLength) && this.Length > 0)
			{
				result += "(" + this.Length;
				if (spt.SupportsAttribute(SubroutineParamTypeTrl.attribUnit) && this.sizeType != SizeTypeEnum.Bytes)
				{
					result += this.sizeType;
				}
				result += ")";
			}
			else if (spt.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision) && this.Precision > 0)
			{
				result += "(" + this.Precision;

				if (spt.SupportsAttribute(SubroutineParamTypeTrl.attribScale) && this.Precision >= 0)
				{
					result += ", " + this.Scale;
				}
				result += ")";
			}

			if (!bShortForm)
			{
				if (spt.SupportsAttribute(SubroutineParamTypeTrl.attribSubtype) && this.SubType != SubTypeEnum.Default)
				{
					result += " FOR " + this.SubType + " DATA";
				}

				if (spt.SupportsAttribute(SubroutineParamTypeTrl.attribCCSID) && this.ParamCCSID != CCSIDEnum.Default)
				{
					result += " CCSID " + this.ParamCCSID;
				}

				if (spt.SupportsAttribute(SubroutineParamTypeTrl.attribAslocator) && this.AsLocator)
				{
					result += " AS LOCATOR";
				}
			}
			return result;
		}

		/// <summary>
		/// Decides, for each property name, whether it applies to the current type and routine. A
		/// property that doesn't apply gets false. Names not listed, such as Name, always get true.
		/// </summary>
		private bool PropertyFilter(string name)
		{
			#region Determine prop visibility

			SubroutineParamTypeTrl spt = this.datatypeTrl as SubroutineParamTypeTrl;

			switch (name)
			{
				case "DistinctTypeSchema":
				case "DistinctType":
					if( this.datatypeTrl.Name != "Distinct Type" )
						return false;
					break;
				case "ArrayTypeSchema":
				case "ArrayType":
					if( this.datatypeTrl.Name != "Array Type" )
						return false;
					break;
				// Direction applies only when the owner is a procedure.
				case "Direction":
					if( owner.SubroutineType != SubroutineTrl.Type.Procedure )
						return false;
					break;
				case "Length":
					if( !spt.SupportsAttribute(SubroutineParamTypeTrl.attribLength) )
						return false;
					break;
				case "SizeType":
					if( !spt.SupportsAttribute(SubroutineParamTypeTrl.attribUnit) )
						return false;
					break;
				case "Precision":
					if( !spt.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision) )
						return false;
					break;
				case "Scale":
					if( !spt.SupportsAttribute(SubroutineParamTypeTrl.attribScale) )
						return false;
					break;
				case "ParamCCSID":
					if( !spt.SupportsAttribute(SubroutineParamTypeTrl.attribCCSID) )
						return false;
					break;
				case "SubType":
					if( !spt.SupportsAttribute(SubroutineParamTypeTrl.attribSubtype) )
						return false;
					break;
				// The locator option is excluded for SQL scalar functions, even when the type
				// supports it.
				case "AsLocator":
					if( this.owner.SpecificType == SpecificTypeEnum.SQLScalarFunction )
						return false;
					if( !spt.SupportsAttribute(SubroutineParamTypeTrl.attribAslocator) )
						return false;
					break;
				case "TableLikeCreator":
					if( this.datatypeTrl.Name != "TABLE LIKE" || this.owner.IsAlter )
						return false;
					break;
				// Table-like fields are excluded when altering. Once a real view is chosen, the
				// table field no longer applies, and the reverse holds for the view field.
				case "TableLikeTableName":
					if( this.datatypeTrl.Name != "TABLE LIKE" || this.owner.IsAlter )
						return false;
					if ( tableLikeViewName != null && tableLikeViewName as ViewTrl != null )
						return false;
					break;
				case "TableLikeViewName":
					if( this.datatypeTrl.Name != "TABLE LIKE" || this.owner.IsAlter )
						return false;
					if ( tableLikeTableName != null && tableLikeTableName as TableTrl != null )
						return false;
					break;
				default :
					break;
			}

			return true;

			#endregion // Determine prop visibility
		}

		protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
		{
			return this.PropertyFilter(oProp.Name);
		}

		/// <summary>
		/// Besides deciding read-only state, this forces asLocator on for a TABLE LIKE type each
		/// time the grid asks about AsLocator.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			if (property.Name == "AsLocator" && this.datatypeTrl.Name == "TABLE LIKE")
			{
				this.asLocator = true;
				return true;
			}
			else if (property.Name == "TableLikeTableName" || property.Name == "TableLikeViewName")
			{
				// The table and view names stay read-only until a creator is chosen, because their
				// editors list the creator's contents.
				if (this.tableLikeCreator == null)
					return true;
			}

			return false;
		}
	}
}
