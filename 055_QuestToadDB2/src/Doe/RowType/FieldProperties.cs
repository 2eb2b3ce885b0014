/*
 * Holds the editable definition of one field of a DB2 row type and turns it into the type text
 * used in SQL. The public constructor takes a connection, loads defaults or the current type
 * through GetFields, and resolves the type against the connection's field-type list. Setting the
 * type, precision, length or scale re-derives dependent sizes. The setters raise CommonUpdated,
 * and the property-updated notice goes out when the type or distinct type changes. PropertyFilter
 * and ForceReadOnly decide which properties apply and whether they can be edited. BuildColumnSQL
 * and BuildExtra read the stored values, and Clone copies them onto fresh type objects bound to
 * the same connection.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.ComponentModel;
using Quest.Toad.DB2.Trl.RowType;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Schema;

namespace Quest.Toad.DB2.Doe.RowType
{
	public sealed class FieldProperties : Toad.GlobalizedProperties.GlobalizedObject, ICloneable, IComparable
	{
		/// <summary>
		/// Conn must be set before GetFields, because FieldTypeList, DummyTrl and the DatatypeTrl
		/// setter all use it. The distinct-type schema starts at the connection's last-used schema,
		/// and the distinct type name starts as the DummyTrl placeholder.
		/// </summary>
		public FieldProperties(Toad.Db.IConnection connection, bool bNew, bool bAlter)
		{
			m_IsNew = bNew;
			Conn = connection;

			if (this.datatypeTrl != null)
			{
				this.datatypeTrl = new RowTypeFieldTypeTrl(((RowTypeFieldTypeTrl)this.datatypeTrl).Supports, this.datatypeTrl.Location, connection);
			}
			string location = Conn.SchemaTrl.Location + "/" + Toad.Trl.TrlParser.Encode(Conn.LastSchema);
			distinctTypeSchemaTrl = new SchemaTrl(location, Conn);
			distinctTypeNameTrl = DummyTrl;

			GetFields();

			isAlter = bAlter;
		}

		/// <summary>
		/// Builds a name-only instance with no connection, so OnCommonUpdated does nothing and any
		/// member that reaches Conn cannot be used on it.
		/// </summary>
		public FieldProperties(string fieldName)
		{
			m_Name = fieldName;
		}

		[Browsable(false)]
		public string originalFieldName
		{
			get { return this.m_OriginalName; }
			set { this.m_OriginalName = value; }
		}

		[
		Browsable(false),
		Toad.GlobalizedProperties.PropertyChange(true),
		System.Xml.Serialization.XmlIgnore
		]
		public RowTypeProperties RowTypeProperty { get; set; }

		[
		Toad.GlobalizedProperties.GlobalizedName("Name"),
		Toad.GlobalizedProperties.GlobalizedCategory("\tCommon"),
		Toad.GlobalizedProperties.PropertyOrder(0),
		Toad.GlobalizedProperties.PropertyChange(true),
		]
		public string fieldName
		{
			get { return this.m_Name; }
			// Nothing here is validated, and an empty or duplicate name is stored unchanged.
			set
			{
				this.m_Name = value;
				OnCommonUpdated(this, null);
			}
		}

		[
		Browsable(false),
		Toad.GlobalizedProperties.PropertyChange(true),
		System.Xml.Serialization.XmlIgnore
		]
		public string fieldDatatype
		{
			get { return m_Datatype; 
			}
			// Looks up the new name in a freshly queried field-type list and routes a match
			// through DatatypeTrl so sizes are re-derived. If no entry matches, only the name
			// changes and the previous type object stays.
			set
			{
				if (m_Datatype != value)
				{
					m_Datatype = value;
					foreach (Toad.Trl.ITrl trlLocal in ((RowTypeFieldTypeListTrl)this.FieldTypeList).GetTrls())
					{
						if (trlLocal.Name == m_Datatype)
						{
							this.DatatypeTrl = trlLocal;
							break;
						}
					}
					OnCommonUpdated(this, null);
				}
			}
		}

		[
		Browsable(false),
		System.Xml.Serialization.XmlIgnore
		]
		public Toad.Trl.ITrl FieldTypeList
		{
			get
			{
				// A new list object is built on every get, so each read queries the type list
				// again.
				RowTypeFieldTypeListTrl trl = new RowTypeFieldTypeListTrl(this.Conn.TypeTrl.Location + "FIELDTYPES/QUEST_SCHEMA_PLACE_HOLDER", this.Conn);
				return trl;
			}
		}

		[
		Toad.GlobalizedProperties.GlobalizedName("Type"),
		Toad.GlobalizedProperties.GlobalizedCategory("\tCommon"),
		Toad.GlobalizedProperties.PropertyOrder(1),
		Toad.GlobalizedProperties.PropertyChange(true),
		Toad.GlobalizedProperties.TrlEditor("FieldTypeList", Toad.GlobalizedProperties.TrlDisplayType.Selected, null, null, true),
		Editor(typeof(Toad.GlobalizedProperties.TrlEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Toad.GlobalizedProperties.GlobalizedDescription("Type of field."),
		System.Xml.Serialization.XmlIgnore
		]
		public Toad.Trl.ITrl DatatypeTrl
		{
			get { return datatypeTrl; }
			// Acts only on a RowTypeFieldTypeTrl whose location differs from the current one. Any
			// other value, or the same type again, is ignored without raising events.
			set
			{
				RowTypeFieldTypeTrl trl = value as RowTypeFieldTypeTrl;
				if (trl != null)
				{
					if ((this.datatypeTrl == null) || (this.datatypeTrl.Location != trl.Location))
					{
						// When the new type sizes by a different kind of length, values from the
						// old type would not make sense, so length, precision and unit are reset
						// first.
						if (datatypeTrl != null && ((RowTypeFieldTypeTrl)datatypeTrl).DTLengthType != trl.DTLengthType)
						{
							m_Length = 0;
							m_Precision = 0;
							m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
						}

						// m_Datatype must be set before fieldPrecision is assigned below, because
						// the precision setter clamps by the type name.
						datatypeTrl = value;
						m_Datatype = value.Name;
						if (trl.DTLengthType == RowTypeFieldTypeTrl.LengthType.PrecisionBased)
						{
							fieldPrecision = trl.DTPrecision;
						}
						else if (trl.DTLengthType == RowTypeFieldTypeTrl.LengthType.LengthBased)
						{
							m_Length = trl.DTLength;
						}
						else if (trl.DTLengthType != RowTypeFieldTypeTrl.LengthType.NA)
						{
							// For types that are neither purely precision- nor length-based, a
							// default is filled in only when the matching value is still zero, so
							// a value the user already entered survives the switch.
							if (trl.SupportsAttribute(RowTypeFieldTypeTrl.attribPrecision) && m_Precision == 0)
							{
								fieldPrecision = trl.DTPrecision;
							}
							else if (trl.SupportsAttribute(RowTypeFieldTypeTrl.attribLength) && m_Length == 0)
							{
								m_Length = trl.DTLength;
								m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
								if (trl.SupportsAttribute(RowTypeFieldTypeTrl.attribUnit))
								{
									// For types with a unit attribute, the default byte length is
									// converted by XlateLength into a length and unit pair.
									Function.FunctionForm.XlateLength((int)m_Length, out m_Length, out m_LobUnit);
								}
							}
						}

						if (datatypeTrl.Name == "Distinct Type")
						{
							// The placeholder is not a DistinctTypeTrl, so it is cleared to null
							// and the required editor then asks for a real distinct type. Leaving
							// any other type restores the placeholder.
							if (distinctTypeNameTrl != null && (distinctTypeNameTrl as DistinctTypeTrl) == null)
							{
								distinctTypeNameTrl = null;
							}
						}
						else if (distinctTypeNameTrl == null)
						{
							distinctTypeNameTrl = DummyTrl;
						}
						this.OnPropertiesUpdated(this, null);
						OnCommonUpdated(this, null);
					}
				}
			}
		}

		[
		Browsable(false),
		System.Xml.Serialization.XmlIgnore
		]
		public Toad.Trl.ITrl SchemaList
		{
			get
			{
				// Browsing of schemas under Schemas node
				return Conn.SchemaTrl;
			}
		}

		[
		Toad.GlobalizedProperties.GlobalizedCategory("\tCommon"),
		Toad.GlobalizedProperties.GlobalizedName("Distinct type schema"),
		Toad.GlobalizedProperties.PropertyChange(true),
		Toad.GlobalizedProperties.PropertyOrder(2),
		Toad.GlobalizedProperties.TrlEditor("SchemaList", Toad.GlobalizedProperties.TrlDisplayType.Selected),
		Editor(typeof(Toad.GlobalizedProperties.TrlEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Toad.GlobalizedProperties.GlobalizedDescription("Schema of the field Distinct Type."),
		System.Xml.Serialization.XmlIgnore
		]
		public Toad.Trl.ITrl DistinctTypeSchema
		{
			get
			{
				return distinctTypeSchemaTrl;
			}
			set
			{
				// Only a change of location counts. A different schema clears the chosen distinct
				// type, because that name belonged to the old schema.
				if (distinctTypeSchemaTrl.Location != value.Location)
				{
					distinctTypeSchemaTrl = value;
					distinctTypeNameTrl = null;
					BuildColumnSQL();
					this.OnPropertiesUpdated(this, null);
					OnCommonUpdated(this, null);
				}
			}
		}

		[
		Toad.GlobalizedProperties.GlobalizedCategory("\tCommon"),
		Toad.GlobalizedProperties.GlobalizedName("Distinct type name"),
		Toad.GlobalizedProperties.PropertyOrder(3),
		Toad.GlobalizedProperties.TrlEditor("DistinctTypeSchema", Toad.GlobalizedProperties.TrlDisplayType.Selected, "DISTINCTTYPE", null, false),
		Toad.GlobalizedProperties.Required(typeof(Toad.GlobalizedProperties.TrlEditor)),
		Editor(typeof(Toad.GlobalizedProperties.RequiredEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Toad.GlobalizedProperties.GlobalizedDescription("Name of the field Distinct Type."),
		System.Xml.Serialization.XmlIgnore
		]
		public Toad.Trl.ITrl DistinctType
		{
			get
			{
				return distinctTypeNameTrl;
			}
			set
			{
				// Null is accepted. It skips the lookup, and BuildColumnSQL then writes "???" as
				// the type name.
				distinctTypeNameTrl = value;

				if (distinctTypeNameTrl != null)
				{
					int criterionNumber;
					int nameColumnIndex;

					DistinctTypePropertyTrl trl = new DistinctTypePropertyTrl(this.distinctTypeNameTrl.Location + "/PROPERTIES", Conn);
					var tmpFastTable = trl.FastTable;
					/*
					 * default case --> DISTINCT TYPES defined by user Or by predefined types
					 * -------------------------------------
					 * | Lable| SOURCESCHEMA | SOURCENAME |
					 * -------------------------------------
					 * |VALUE |   string     | string     |
					 * -------------------------------------
					 */

					var fastTable = tmpFastTable;
					// Reads the first row of the distinct type's properties to find the type it is
					// based on.
					if (fastTable != null && fastTable.Rows.Count >= 1)
					{
						if ((criterionNumber = fastTable.Columns.IndexOf("SOURCESCHEMA")) >= 0)
						{
							if ((nameColumnIndex = fastTable.Columns.IndexOf("SOURCENAME")) >= 0)
							{
								string schemaName = fastTable.Rows[0][criterionNumber].ToString().TrimEnd(new char[] { });
								string distinctTypeName = fastTable.Rows[0][nameColumnIndex].ToString().TrimEnd(new char[] { });
								// For a distinct type based on a SYSIBM type whose name ends in
								// LOB, the current type's Supports is replaced with an empty
								// dictionary, so PropertyFilter hides size, precision and scale.
								if (schemaName == "SYSIBM" && distinctTypeName.EndsWith("LOB"))
								{
									RowTypeFieldTypeTrl idTrl = this.datatypeTrl as RowTypeFieldTypeTrl;
									if (idTrl != null)
									{
										idTrl.Supports = new System.Collections.Specialized.StringDictionary();
									}
								}
							}
						}
					}
				}
				BuildColumnSQL();
				OnPropertiesUpdated(this, null);
				OnCommonUpdated(this, null);
			}
		}

		[Browsable(false)]
		public void RebuildSchemaUDDT(string DataTypeValue, string SchemaValue, string UDDTValue)
		{
			// Selects the type by its name through the DatatypeTrl setter, so sizes and the
			// placeholder are handled as for a user choice.
			foreach (Toad.Trl.ITrl trlLocal in ((RowTypeFieldTypeListTrl)this.FieldTypeList).GetTrls())
			{
				if (trlLocal.Name == DataTypeValue)
				{
					this.DatatypeTrl = trlLocal;
					break;
				}
			}
			if (DataTypeValue.ToUpperInvariant() == "DISTINCT TYPE")
			{
				// An empty schema falls back to the name of the schema already selected.
				if (string.IsNullOrEmpty(SchemaValue))
				{
					SchemaValue = this.DistinctTypeSchema.Name;
				}
				// Writes the field directly instead of going through the DistinctTypeSchema
				// setter, so the distinct type is not cleared before it is assigned on the next
				// line.
				this.distinctTypeSchemaTrl = new SchemaTrl(Conn.SchemaTrl.Location + "/" + Toad.Trl.TrlParser.Encode(SchemaValue.TrimEnd(new char[] { })), Conn);
				this.DistinctType = new DistinctTypeTrl(Conn.TypeTrlPath + Toad.Trl.TrlParser.Encode("DISTINCTTYPE") + "/" + Toad.Trl.TrlParser.Encode(SchemaValue.TrimEnd(new char[] { })) + "/" + Toad.Trl.TrlParser.Encode(UDDTValue.TrimEnd(new char[] { })), Conn);
			}

		}

		[
		Browsable(false),
		System.Xml.Serialization.XmlIgnore
		]
		public Toad.Trl.BaseTrl DummyTrl
		{
			get
			{
				// Built lazily from the base of the connection's type path and then reused. It
				// stands in as the distinct type name while the type is not a distinct type.
				if (dummyTrl == null)
				{
					Toad.Trl.TrlParser trlParserLocal = new Toad.Trl.TrlParser(Conn.TypeTrl);
					dummyTrl = new Toad.Trl.BaseTrl(trlParserLocal.BaseTrl);
				}

				return dummyTrl;
			}
		}

		[Browsable(false)]
		[
		Toad.GlobalizedProperties.GlobalizedName("Panel ID"),
		Toad.GlobalizedProperties.GlobalizedCategory("\tCommon"),
		Toad.GlobalizedProperties.PropertyOrder(11)
		]
		public int fieldPlaneID
		{
			get { return this.m_PlaneID; }
			set { this.m_PlaneID = value; }
		}

		[Browsable(false)]
		public int fieldOrdinal
		{
			get { return this.m_Ordinal; }
			set { this.m_Ordinal = value; }
		}

		[
		Toad.GlobalizedProperties.GlobalizedName("Length"),
		Toad.GlobalizedProperties.GlobalizedCategory("\tSize"),
		Toad.GlobalizedProperties.PropertyChange(true),
		Toad.GlobalizedProperties.PropertyOrder(1)
		]
		public long fieldSize
		{
			get
			{
				return this.m_Length;
			}
			// For DECIMAL the length also becomes the precision, and precision is not clamped
			// here. Setting 12 on a DECIMAL stores 12 in both.
			set
			{
				m_Length = value;
				if (m_Datatype.ToUpperInvariant().StartsWith("DECIMAL"))
				{
					m_Precision = m_Length;
				}
				OnCommonUpdated(this, null);
			}
		}

		[
		Toad.GlobalizedProperties.GlobalizedName("Precision"),
		Toad.GlobalizedProperties.GlobalizedCategory("\tSize"),
		Toad.GlobalizedProperties.PropertyOrder(2)
		]
		public long fieldPrecision
		{
			get { return m_Precision; }
			// Clamps precision by type and derives the length from it. For TIMESTAMP, precision is
			// kept within 0 to 12 and the length is 7 + (precision + 1) / 2: precision 6 gives 10,
			// 12 gives 13, and -3 becomes 0 with length 7.
			set
			{
				m_Precision = value;
				switch (m_Datatype.ToUpperInvariant())
				{
					case "TIMESTAMP":
						if (m_Precision < 0)
						{
							m_Precision = 0;
						}
						else
						{
							if (m_Precision > 12)
							{
								m_Precision = 12;
							}
						}
						m_Length = 7 + ((m_Precision + 1) / 2);
						break;
					case "DECFLOAT":
						// DECFLOAT allows only two sizes. A precision of 10 becomes 16 with length
						// 8, and 20 becomes 34 with length 16.
						if (m_Precision <= 16)
						{
							m_Precision = 16;
							m_Length = 8;
						}
						else
						{
							m_Precision = 34;
							m_Length = 16;
						}
						break;
					case "DECIMAL":
						// DECIMAL precision is kept within 1 to 31, so 0 becomes 1 and 40 becomes
						// 31. The length then equals the precision.
						if (m_Precision <= 0)
						{
							m_Precision = 1;
						}
						else
						{
							if (m_Precision > 31)
							{
								m_Precision = 31;
							}
						}
						m_Length = m_Precision;
						break;
					default:
						m_Length = m_Precision;
						break;
				}
				OnCommonUpdated(this, null);
			}
		}

		[
		Toad.GlobalizedProperties.GlobalizedName("\tScale"),
		Toad.GlobalizedProperties.GlobalizedCategory("\tSize"),
		Toad.GlobalizedProperties.PropertyChange(true),
		Toad.GlobalizedProperties.PropertyOrder(3)
		]
		public long fieldScale
		{
			get { return this.m_Scale; }
			set
			{
				m_Scale = value;
				// For DECIMAL, scale may not exceed precision: with precision 5, a scale of 9 is
				// stored as 5. Other types keep the scale as given.
				if (m_Datatype.ToUpperInvariant() == "DECIMAL" && m_Scale > m_Precision)
				{
					m_Scale = m_Precision;
				}
				OnCommonUpdated(this, null);
			}
		}

		[Browsable(false)]
		public string fieldUnit
		{
			get
			{
				// The getter reports the LOB unit, not m_Unit. The setter stores into m_Unit only
				// for types ending in LOB and stores an empty string otherwise.
				if (m_Datatype.ToUpperInvariant().EndsWith("LOB"))
				{
					return lobUnit.ToString();
				}
				return string.Empty;
			}
			set { m_Unit = m_Datatype.ToUpperInvariant().EndsWith("LOB") ? value : string.Empty; }
		}

		[
		Toad.GlobalizedProperties.GlobalizedName("Unit"),
		Toad.GlobalizedProperties.GlobalizedCategory("\tSize"),
		Toad.GlobalizedProperties.PropertyOrder(4)
		]
		public SelectTypeControl.LOBUnits lobUnit
		{
			get { return this.m_LobUnit; }
			set
			{
				m_LobUnit = value;
				OnCommonUpdated(this, null);
			}
		}

		[
		Toad.GlobalizedProperties.GlobalizedName("For bit data"),
		Toad.GlobalizedProperties.GlobalizedCategory("\tCommon"),
		Toad.GlobalizedProperties.PropertyOrder(5)
		]
		public bool fieldBitData
		{
			get
			{
				// The flag reads as false for any type other than CHARACTER, VARCHAR or CHAR, even
				// if it was set before the type changed.
				return ((m_Datatype.ToUpperInvariant() == "CHARACTER") ||
						 (m_Datatype.ToUpperInvariant() == "VARCHAR") ||
						 (m_Datatype.ToUpperInvariant() == "CHAR")) && m_ForBitData;
			}
			set
			{
				// The setter ignores writes for other types and raises no event for them.
				if ((m_Datatype.ToUpperInvariant() == "CHARACTER") ||
					(m_Datatype.ToUpperInvariant() == "VARCHAR") ||
					(m_Datatype.ToUpperInvariant() == "CHAR"))
				{
					m_ForBitData = value;
					OnCommonUpdated(this, null);
				}
			}
		}

		[Browsable(false)]
		public string fieldColumnSQL
		{
			// Built fresh on each read from the current values.
			get { return BuildColumnSQL(); }
		}

		[Browsable(false)]
		public event EventHandler CommonUpdated
		{
			add { Events.AddHandler(commonUpdatedEvent, value); }
			remove { Events.RemoveHandler(commonUpdatedEvent, value); }
		}

		private void GetFields()
		{
			// A new field defaults to INTEGER with length 4 and ordinal 1. An existing field keeps
			// whatever type was already stored.
			if (m_IsNew)
			{
				m_Name = string.Empty;
				m_Datatype = "INTEGER";
				m_Length = 4;
				m_ForBitData = false;
				m_Ordinal = 1;
			}
			// Stops at the first type whose name matches exactly. If none matches, DatatypeTrl
			// stays null.
			foreach (Toad.Trl.ITrl trlLocal in ((RowTypeFieldTypeListTrl)this.FieldTypeList).GetTrls())
			{
				if (trlLocal.Name == m_Datatype)
				{
					this.DatatypeTrl = trlLocal;
					return;
				}
			}

		}

		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			// Each listed property name applies only when the current type supports it. LOB units
			// depend on the type name ending in LOB, and size, precision and scale depend on the
			// Supports keys of the current type object. Names not listed return true.
			RowTypeFieldTypeTrl idTrl = this.datatypeTrl as RowTypeFieldTypeTrl;

			switch (property.Name)
			{
				case "lobUnit":
					{
						return m_Datatype.ToUpperInvariant().EndsWith("LOB");
					}

				case "fieldPrecision":
					{
						return (idTrl != null) && idTrl.Supports.ContainsKey(RowTypeFieldTypeTrl.attribPrecision);
					}

				case "fieldScale":
					{
						return (idTrl != null) && idTrl.Supports.ContainsKey(RowTypeFieldTypeTrl.attribScale);
					}

				case "fieldSize":
					{
						return (idTrl != null) && idTrl.Supports.ContainsKey(RowTypeFieldTypeTrl.attribLength);
					}

				case "fieldBitData":
					{
						return (m_Datatype.ToUpperInvariant() == "CHARACTER") || (m_Datatype.ToUpperInvariant() == "VARCHAR");
					}

				case "DistinctTypeSchema":
					{
						return (m_Datatype.ToUpperInvariant() == "DISTINCT TYPE") || (m_Datatype.ToUpperInvariant() == "STRUCTURED TYPE");

					}


				case "DistinctType":
					{
						return m_Datatype.ToUpperInvariant() == "DISTINCT TYPE";
					}

				case "StructuredType":
					{
						return m_Datatype.ToUpperInvariant() == "STRUCTURED TYPE";
					}

			}

			return true;
		}

		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			// In alter mode every property except Comment is forced read-only. Otherwise none is.
			if (isAlter == true)
			{
				if (property.Name == "Comment")
				{
					return (false);
				}

				return (true);
			}

			return (false);
		}

		public string BuildColumnSQL()
		{
			string sResult = string.Empty;
			string sScale = string.Empty;
			// Bytes and any unit not listed add no suffix. For example, a CLOB of size 2 in KBytes
			// gives "CLOB(2K)".
			switch (this.m_LobUnit)
			{
				case SelectTypeControl.LOBUnits.KBytes:
					sScale = "K";
					break;
				case SelectTypeControl.LOBUnits.MBytes:
					sScale = "M";
					break;
				case SelectTypeControl.LOBUnits.GBytes:
					sScale = "G";
					break;
			}
			// Types without a case, such as INTEGER, are written as the bare upper-cased name.
			sResult = m_Datatype.ToUpperInvariant();
			// Write out the definition
			switch (m_Datatype.ToUpperInvariant())
			{
				case "BLOB":
				case "CLOB":
				case "DBCLOB":
					sResult += "(" + fieldSize.ToString() + sScale + ")";
					break;
				case "CHARACTER":
					sResult += "(" + fieldSize.ToString() + ")";
					if (fieldBitData)
					{
						sResult += " for bit data";
					}
					break;
				case "DECFLOAT":
					sResult += "(" + fieldPrecision.ToString() + ")";
					break;
				case "DECIMAL":
					// Precision 10 with scale 2 gives "DECIMAL(10, 2)".
					sResult += "(" + fieldPrecision.ToString() + ", " + fieldScale.ToString() + ")";
					break;
				case "GRAPHIC":
					sResult += "(" + fieldSize.ToString() + ")";
					break;
				case "TIMESTAMP":
					// Precision 6 adds no clause, so a plain TIMESTAMP is written for it.
					if (fieldPrecision >= 0 && fieldPrecision != 6)
					{
						sResult += "(" + fieldPrecision.ToString() + ")";
					}
					break;
				case "VARCHAR":
					sResult += "(" + fieldSize.ToString() + ")";
					if (fieldBitData)
					{
						sResult += " for bit data";
					}
					break;
				case "VARGRAPHIC":
					sResult += "(" + fieldSize.ToString() + ")";
					break;
				case "DISTINCT TYPE":
					{
						// With no distinct type chosen, the name is written as "???", for example
						// "MYSCHEMA.???".
						if (DistinctType == null)
							{
								sResult = DistinctTypeSchema.Name + ".???";
							}
							else
							{
								sResult = DistinctTypeSchema.Name + "." + DistinctType.Name;
							}
						break;
					}
			}
			return sResult;
		}

		public string BuildExtra()
		{
			string sResult = string.Empty;

			// Unlike BuildColumnSQL, the schema and distinct type name are double-quoted here, and
			// other types are returned without any size clause.
			switch (m_Datatype.ToUpperInvariant())
			{
				case "DISTINCT TYPE":
					{
						sResult = DB2TrlParser.DoubleQuote(DistinctTypeSchema.Name) + ".";
						if (DistinctType == null)
						{
							sResult += "???";
						}
						else
						{
							sResult += DB2TrlParser.DoubleQuote(DistinctType.Name);
						}
						break;
					}

				default:
					{
						sResult = m_Datatype.ToUpperInvariant();
						break;
					}
			}

			return sResult;
		}

		private bool AsLocatorAllowed()
		{
			return false;
		}
		private void OnCommonUpdated(object sender, EventArgs args)
		{
			// Instances built without a connection never raise the event.
			if (Conn == null)
			{
				return;
			}

			// Handlers are kept in the inherited Events list under a static key, so all instances
			// share the key but each keeps its own handlers.
			EventHandler handler = (EventHandler)Events[commonUpdatedEvent];
			if (handler != null)
			{
				handler(sender, args);
			}
		}

		public int CompareTo(object obj)
		{
			// Null also fails this check, so comparing with null throws instead of sorting first.
			if(!(obj is FieldProperties))
			{
				throw new System.InvalidCastException("Sorting failed");
			}
			FieldProperties field = (FieldProperties)obj;
			// Orders fields by ordinal only. Equal ordinals compare as 0, so their relative order
			// is left to the sort.
			return this.m_Ordinal.CompareTo(field.m_Ordinal);
		}

		/// <summary>
		/// Copies the stored values without going through the setters, so no clamping or events
		/// happen. Each type object is rebuilt from its location on the given connection, so the
		/// copy keeps no reference to the source's type objects.
		/// </summary>
		private FieldProperties(Toad.Db.IConnection Conn, string originalName, string name, string datatype, long length,
									long precision, long scale, int ordinal, int planeID, string unit,
									SelectTypeControl.LOBUnits lobUnit, bool forBitData,
									bool isNew, Toad.Trl.ITrl datatypeTrl, Toad.Trl.ITrl distinctTypeSchemaTrl, Toad.Trl.ITrl distinctTypeNameTrl)
		{
			this.Conn = Conn;
			this.m_OriginalName = originalName;
			this.m_Name = name;
			this.m_Datatype = datatype;
			this.m_Length = length;
			this.m_Precision = precision;
			this.m_Scale = scale;
			this.m_Ordinal = ordinal;
			this.m_PlaneID = planeID;
			this.m_Unit = unit;
			this.m_LobUnit = lobUnit;
			this.m_ForBitData = forBitData;
			this.m_IsNew = isNew;
			if (datatypeTrl != null)
			{
				this.datatypeTrl = new RowTypeFieldTypeTrl(((RowTypeFieldTypeTrl)datatypeTrl).Supports, datatypeTrl.Location, Conn);
			}
			if (distinctTypeSchemaTrl != null)
			{
				this.distinctTypeSchemaTrl = new SchemaTrl(distinctTypeSchemaTrl.Location, Conn);
			}
			// Only a real DistinctTypeTrl is copied, so a DummyTrl placeholder becomes null in the
			// copy.
			if (distinctTypeNameTrl != null && (distinctTypeNameTrl as DistinctTypeTrl) != null)
			{
				this.distinctTypeNameTrl = new DistinctTypeTrl(distinctTypeNameTrl.Location, Conn);
			}
		}

		#region ICloneable Members

		public object Clone()
		{
			FieldProperties clone = new FieldProperties(this.Conn, this.m_OriginalName, this.m_Name, this.m_Datatype, this.m_Length,
								this.m_Precision, this.m_Scale, this.m_Ordinal, this.m_PlaneID, this.m_Unit,
								this.m_LobUnit, this.m_ForBitData, this.m_IsNew,
								this.datatypeTrl, this.distinctTypeSchemaTrl, this.distinctTypeNameTrl);
			// isAlter is not a parameter of the copying constructor and must be set afterwards.
			// RowTypeProperty and the cached placeholder are not copied.
			clone.isAlter = this.isAlter;
			return clone;
		}

		object System.ICloneable.Clone()
		{
			return Clone();
		}

		#endregion

		/// <summary>
		/// Set by the public constructor and copied by Clone. When true, ForceReadOnly locks every
		/// property except Comment.
		/// </summary>
		private bool isAlter;
		private string m_OriginalName;
		private string m_Name;
		private string m_Datatype;
		/// <summary>
		/// Holds a byte length, a character length, or a value derived from precision, depending on
		/// the current type.
		/// </summary>
		private long m_Length;
		private long m_Precision;
		private long m_Scale;
		private int m_Ordinal;
		private int m_PlaneID;
		private string m_Unit;
		private SelectTypeControl.LOBUnits m_LobUnit;
		private bool m_ForBitData;
		/// <summary>
		/// Only GetFields reads it, to decide whether to load the defaults of a new field.
		/// </summary>
		private readonly bool m_IsNew;
		private Toad.Trl.ITrl datatypeTrl;
		private Toad.Trl.ITrl distinctTypeSchemaTrl;
		private Toad.Trl.ITrl distinctTypeNameTrl;
		/// <summary>
		/// Cache for DummyTrl, created on first use.
		/// </summary>
		private Toad.Trl.BaseTrl dummyTrl;

		private static readonly object commonUpdatedEvent = new object();
		private readonly Toad.Db.IConnection Conn;

	}
}
