/*
 * Holds the editable settings of one function parameter for a property grid, and renders them as
 * SQL type text. The datatype is kept both as a name string and as a TRL picked from a type list.
 * That list's contents depend on the function kind and the connection's version. Picking a type
 * seeds length, precision and unit, and the schema and name TRL pairs for distinct, structured,
 * array, cursor, row and global-variable types are kept in step, with a new schema clearing its
 * name. TRLs are excluded from XML and saved as location strings whose setters rebuild them
 * against the current connection; GetObjectProperties copies the live TRLs into those strings.
 * Nearly every setter ends in OnCommonUpdated, which does nothing until a connection is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Collections.Specialized;
using System.Xml.Serialization;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.UI;

using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2.Trl.ArrayType;
using Quest.Toad.DB2.Trl.CursorType;
using Quest.Toad.DB2.Trl.RowType;
using Quest.Toad.DB2.Trl.GlobalVariable;
using Quest.Toad.DB2.Doe.Procedure;
using Quest.Toad.DB2.Doe.Table;

namespace Quest.Toad.DB2.Doe.Function {
	public sealed class ParameterProperties : GlobalizedObject, IComparable {
		#region Fields

		/// <summary>
		/// Selected entry from the parameter type list. Most size and locator logic reads its
		/// length type and its Supports attributes, so it must come from GetParamTypes rather than
		/// be built by hand.
		/// </summary>
		ITrl datatypeTrl = null;
		/// <summary>
		/// Each schema TRL is paired with a name TRL. The schema setters null the paired name, so a
		/// name chosen under one schema never survives a schema change.
		/// </summary>
		ITrl distinctTypeSchemaTrl = null, distinctTypeNameTrl = null;
		ITrl structuredTypeSchemaTrl = null, structuredTypeNameTrl = null;
		ITrl arrayTypeSchemaTrl = null, arrayTypeNameTrl = null;
		ITrl cursorTypeSchemaTrl = null, cursorTypeNameTrl = null;
		ITrl rowTypeSchemaTrl = null, rowTypeNameTrl = null;
		ITrl globalVariableSchemaTrl = null, globalVariableNameTrl = null;
		/// <summary>
		/// Created by SetDefaults only when the connection reports at least V97, so on older
		/// connections it stays null unless AnchoredTypeXML is deserialized.
		/// </summary>
		AnchoredTypeProperties anchoredType = null;
		
		IConnection m_conn = null;
        /// <summary>
        /// Readonly, yet either constructor may leave it null: the parameterless one finds no form
        /// unless a FunctionForm is loading a template. PropertyFilter reads its ShowDirection for
        /// paramMode.
        /// </summary>
        private readonly FunctionForm m_functionForm = null;
		/// <summary>
		/// Null when built by the parameterless constructor. ParamTypeList and AsLocatorAllowed
		/// take a different branch in that case, and SetDefaults leaves the ordinal at 0.
		/// </summary>
		private FunctionProperties m_functionProperties = null;
		FunctionProperties.FunctionTypeEnum m_functionType;
		bool m_IsNew = false;
		/// <summary>
		/// Recomputed by the Connection setter each time a connection is assigned. It gates the
		/// version-only types, the default-value properties and the anchored type.
		/// </summary>
		bool m_IsV97 = false;

		/// <summary>
		/// Static key object under which CommonUpdated handlers are stored in the base Events list.
		/// Every instance shares the same key, but each instance has its own list.
		/// </summary>
		static private readonly object commonUpdatedEvent = new object ();

		/// <summary>
		/// Starts as Input. BuildDefaultValue produces a default only in this mode, and the
		/// paramMode setter clears default settings for any other mode.
		/// </summary>
		Quest.Toad.DB2.Doe.SubroutineZOS.ParmDirEnum m_Mode = Quest.Toad.DB2.Doe.SubroutineZOS.ParmDirEnum.Input;
		string m_Name = null;
		string m_Datatype = null;
		ParameterDefaultTypeEnum m_DefaultType = ParameterDefaultTypeEnum.None;
		string m_UserDefault = null;
		string m_DefaultValue = null;
		ColumnSystemDefaultEnum m_SystemDefault = ColumnSystemDefaultEnum.None;
		/// <summary>
		/// Length is also the byte size in LOB units, and precision drives length for the decimal,
		/// timestamp and decfloat families; see the paramPrecision setter for how each is derived.
		/// </summary>
		long m_Length = 0, m_Precision = 0, m_Scale = 0;
		/// <summary>
		/// Position used only by CompareTo for sorting. A new parameter takes the count of existing
		/// parameters, so with three present it gets 3 and sorts after indexes 0 to 2.
		/// </summary>
		int m_Ordinal = 0;
		bool m_ForBitData = false;
		string m_Unit = null;
		SelectTypeControl.LOBUnits m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
		bool m_AsLocator = false;

		// children should store control path (no traditional constructors).
		String m_datatypeTrlLocation = null;
		/// <summary>
		/// These strings are the serialized form of the TRLs, which are all XmlIgnore. Each setter
		/// rebuilds its TRL from the string, and each getter returns null unless the datatype uses
		/// that TRL.
		/// </summary>
		String m_distinctTypeSchemaTrlLocation = null;
		String m_distinctTypeNameTrlLocation = null;
		String m_structuredTypeSchemaTrlLocation = null;
		String m_structuredTypeNameTrlLocation = null;
		String m_arrayTypeSchemaTrlLocation = null;
		String m_arrayTypeNameTrlLocation = null;
		String m_cursorTypeSchemaTrlLocation = null;
		String m_cursorTypeNameTrlLocation = null;
		String m_rowTypeSchemaTrlLocation = null;
		String m_rowTypeNameTrlLocation = null;
		String m_globalVariableSchemaTrlLocation = null;
		String m_globalVariableNameTrlLocation = null;

		#endregion Fields


		#region Constructors

		/// <summary>
		/// Form-backed constructor. The function properties and kind are read from the form before
		/// Connection is assigned. Connection is set before SetDefaults, so m_IsV97 is already
		/// known when SetDefaults decides whether to create the anchored type.
		/// </summary>
		public ParameterProperties (FunctionForm form, bool bNew) {
			m_functionForm = form;
			m_functionProperties = m_functionForm.Properties;
			m_functionType = m_functionProperties.FunctionType;

			Connection = m_functionForm.Connection;
			m_IsNew = bNew;

			SetDefaults ();
		}


		/// <summary>
		/// A public parameterless constructor, which XmlSerializer needs. The first open
		/// FunctionForm that is loading a template provides the form and connection. If none is
		/// found, the connection stays null, SetDefaults does nothing, and change events stay
		/// silent.
		/// </summary>
		public ParameterProperties () {
			m_IsNew = true;
			List<DB2BaseDoeForm> formList = DB2BaseDoeForm.CurrentForms;
			foreach (DB2BaseDoeForm formLoop in formList)
				if (formLoop is FunctionForm && formLoop.LoadingTemplate) {
					m_functionForm = (FunctionForm)formLoop;
					Connection = m_functionForm.Connection;
					break;
				}

			SetDefaults ();
		}


		/// <summary>
		/// Everything here needs a connection, so without one the instance keeps its field
		/// initializers. The five type-schema TRLs all start at the connection's last-used schema.
		/// The global-variable schema is not set here.
		/// </summary>
		private void SetDefaults () {
			if (m_conn != null) {
				// The schema location is the connection's schema TRL location, a slash, and the
				// encoded schema name. The same string is given to five separate SchemaTrl
				// objects, so each pair can change independently later.
				string schemaBase = m_conn.SchemaTrl.Location + "/" + TrlParser.Encode (m_conn.LastSchema);
				distinctTypeSchemaTrl = new SchemaTrl (schemaBase, m_conn);
				structuredTypeSchemaTrl = new SchemaTrl (schemaBase, m_conn);
				arrayTypeSchemaTrl = new SchemaTrl (schemaBase, m_conn);
				cursorTypeSchemaTrl = new SchemaTrl (schemaBase, m_conn);
				rowTypeSchemaTrl = new SchemaTrl (schemaBase, m_conn);

				// A new parameter starts as an unnamed INTEGER of length 4. The ordinal equals the
				// current parameter count, so it sorts after the existing ones.
				if (m_IsNew) {
					m_Name = string.Empty;
					m_Datatype = "INTEGER";
					m_Length = 4;
					m_ForBitData = false;
					if (m_functionProperties != null)
						m_Ordinal = m_functionProperties.Parameters.Count;
				}

				// Binds the TRL whose name equals the datatype string, going through the
				// DatatypeTrl setter so the type's length or precision is seeded. If no entry
				// matches, the TRL stays null.
				foreach (ITrl trlSearch in GetParamTypes ())
					if (trlSearch.Name == m_Datatype) {
						this.DatatypeTrl = trlSearch;
						break;
					}

				if (m_IsV97) {
					anchoredType = new AnchoredTypeProperties (m_conn);
				}
			}
		}

		#endregion Constructors


		#region Properties

		[Browsable(false)]
		[XmlIgnore]
		public Quest.Toad.Db.IConnection Connection {
			get { return m_conn; }
			// Setting the connection also sets the version flag. A null connection resets the flag
			// to false rather than keeping the previous value.
			set {
				m_conn = value;

				m_IsV97 = false;
				if (m_conn != null)
					m_IsV97 = m_conn.Version >= Constants.Versions.V97;
			}
		}

		
		[Browsable (false)]
		[XmlIgnore]
		public bool IsNew {
			get { return m_IsNew; }
			set { m_IsNew = value; }
		}


		[Browsable (false)]
		[XmlIgnore]
		public FunctionProperties FunctionProperties {
			get { return m_functionProperties; }
			set { m_functionProperties = value; }
		}


		[Browsable (false)]
		public FunctionProperties.FunctionTypeEnum FunctionType {
			get { return m_functionType; }
			set { m_functionType = value; }
		}


		[Browsable (false)]
		[XmlIgnore]
		public string originalparamName { get; set; }


		#region Parameter datatype Trl locations

		[Browsable (false)]
		public string DatatypeTrlLocation {
			get { return m_datatypeTrlLocation; }
			set {
				m_datatypeTrlLocation = value;
				if (DatatypeTrl == null || DatatypeTrl.Location != m_datatypeTrlLocation)
					DatatypeTrl = RebuildDataTypeTrl (m_datatypeTrlLocation);
			}
		}

		[Browsable (false)]
		public string DistinctTypeSchemaTrlLocation {
			get {
				// Returning null unless the datatype is DISTINCT TYPE keeps this element out of
				// the XML for other types, because XmlSerializer omits null strings by default.
				if (m_Datatype == null || m_Datatype.ToUpperInvariant () != "DISTINCT TYPE")
					return null;

				return m_distinctTypeSchemaTrlLocation;
			}
			set {
				m_distinctTypeSchemaTrlLocation = value;
				// Rebuilt through the DistinctTypeSchema setter, which also clears the paired name
				// TRL. When XML is read, the schema location therefore has to be set before the
				// name location, or the name would be wiped.
				if (DistinctTypeSchema == null || DistinctTypeSchema.Location != m_distinctTypeSchemaTrlLocation)
					DistinctTypeSchema = RebuildSchemaTrl (m_distinctTypeSchemaTrlLocation);
			}
		}

		[Browsable (false)]
		public string DistinctTypeNameTrlLocation {
			get {
				if (m_Datatype == null || m_Datatype.ToUpperInvariant () != "DISTINCT TYPE")
					return null;

				return m_distinctTypeNameTrlLocation;
			}
			set {
				m_distinctTypeNameTrlLocation = value;
				if (DistinctType == null || DistinctType.Location != m_distinctTypeNameTrlLocation)
					DistinctType = RebuildObjectTrl (m_distinctTypeNameTrlLocation, RebuildType.UDDT);
			}
		}


		[Browsable (false)]
		public string StructuredTypeSchemaTrlLocation {
			get {
				if (m_Datatype == null)
					return null;

				string datatypeCheck = m_Datatype.ToUpperInvariant ();
				// Structured types and REFERENCE share one schema/name pair: REFERENCE renders as
				// REF(schema.name) over the same structured type.
				if (datatypeCheck != "STRUCTURED TYPE" && datatypeCheck != "REFERENCE")
					return null;

				return m_structuredTypeSchemaTrlLocation;
			}
			set {
				m_structuredTypeSchemaTrlLocation = value;
				if (StructuredTypeSchema == null || StructuredTypeSchema.Location != m_structuredTypeSchemaTrlLocation)
					StructuredTypeSchema = RebuildSchemaTrl (m_structuredTypeSchemaTrlLocation);
			}
		}

		[Browsable (false)]
		public string StructuredTypeNameTrlLocation {
			get {
				if (m_Datatype == null)
					return null;

				string datatypeCheck = m_Datatype.ToUpperInvariant ();
				if (datatypeCheck != "STRUCTURED TYPE" && datatypeCheck != "REFERENCE")
					return null;

				return m_structuredTypeNameTrlLocation;
			}
			set {
				m_structuredTypeNameTrlLocation = value;
				if (StructuredType == null || StructuredType.Location != m_structuredTypeNameTrlLocation)
					StructuredType = RebuildObjectTrl (m_structuredTypeNameTrlLocation, RebuildType.StructuredType);
			}
		}


		[Browsable (false)]
		public string ArrayTypeSchemaTrlLocation {
			get {
				if (m_Datatype == null || m_Datatype.ToUpperInvariant () != "ARRAY TYPE")
					return null;

				return m_arrayTypeSchemaTrlLocation;
			}
			set {
				m_arrayTypeSchemaTrlLocation = value;
				if (ArrayTypeSchema == null || ArrayTypeSchema.Location != m_arrayTypeSchemaTrlLocation)
					ArrayTypeSchema = RebuildSchemaTrl (m_arrayTypeSchemaTrlLocation);
			}
		}

		[Browsable (false)]
		public string ArrayTypeNameTrlLocation {
			get {
				if (m_Datatype == null || m_Datatype.ToUpperInvariant () != "ARRAY TYPE")
					return null;

				return m_arrayTypeNameTrlLocation;
			}
			set {
				m_arrayTypeNameTrlLocation = value;
				if (ArrayTypeName == null || ArrayTypeName.Location != m_arrayTypeNameTrlLocation)
					ArrayTypeName = RebuildObjectTrl (m_arrayTypeNameTrlLocation, RebuildType.Array);
			}
		}


		[Browsable (false)]
		public string CursorTypeSchemaTrlLocation {
			get {
				if (m_Datatype == null || m_Datatype.ToUpperInvariant () != "CURSOR TYPE")
					return null;

				return m_cursorTypeSchemaTrlLocation;
			}
			set {
				m_cursorTypeSchemaTrlLocation = value;
				if (CursorTypeSchema == null || CursorTypeSchema.Location != m_cursorTypeSchemaTrlLocation)
					CursorTypeSchema = RebuildSchemaTrl (m_cursorTypeSchemaTrlLocation);
			}
		}

		[Browsable (false)]
		public string CursorTypeNameTrlLocation {
			get {
				if (m_Datatype == null || m_Datatype.ToUpperInvariant () != "CURSOR TYPE")
					return null;

				return m_cursorTypeNameTrlLocation;
			}
			set {
				m_cursorTypeNameTrlLocation = value;
				if (CursorTypeName == null || CursorTypeName.Location != m_cursorTypeNameTrlLocation)
					CursorTypeName = RebuildObjectTrl (m_cursorTypeNameTrlLocation, RebuildType.Cursor);
			}
		}


		[Browsable (false)]
		public string RowTypeSchemaTrlLocation {
			get {
				if (m_Datatype == null || m_Datatype.ToUpperInvariant () != "ROW TYPE")
					return null;

				return m_rowTypeSchemaTrlLocation;
			}
			set {
				m_rowTypeSchemaTrlLocation = value;
				if (RowTypeSchema == null || RowTypeSchema.Location != m_rowTypeSchemaTrlLocation)
					RowTypeSchema = RebuildSchemaTrl (m_rowTypeSchemaTrlLocation);
			}
		}

		[Browsable (false)]
		public string RowTypeNameTrlLocation {
			get {
				if (m_Datatype == null || m_Datatype.ToUpperInvariant () != "ROW TYPE")
					return null;

				return m_rowTypeNameTrlLocation;
			}
			set {
				m_rowTypeNameTrlLocation = value;
				if (RowTypeName == null || RowTypeName.Location != m_rowTypeNameTrlLocation)
					RowTypeName = RebuildObjectTrl (m_rowTypeNameTrlLocation, RebuildType.Row);
			}
		}


		[Browsable (false)]
		public string GlobalVariableSchemaTrlLocation {
			get {
				// The global-variable locations depend on the default type, not the datatype. They
				// are serialized only while the default is a global variable.
				if (m_DefaultType != ParameterDefaultTypeEnum.GlobalVariableDefault)
					return null;

				return m_globalVariableSchemaTrlLocation;
			}
			set {
				m_globalVariableSchemaTrlLocation = value;
				// The comparison uses Location here, while the GlobalVariableSchema setter itself
				// compares with Equals.
				if (GlobalVariableSchema == null || GlobalVariableSchema.Location != m_globalVariableSchemaTrlLocation)
					GlobalVariableSchema = RebuildSchemaTrl (m_globalVariableSchemaTrlLocation);
			}
		}

		[Browsable (false)]
		public string GlobalVariableNameTrlLocation {
			get {
				if (m_DefaultType != ParameterDefaultTypeEnum.GlobalVariableDefault)
					return null;

				return m_globalVariableNameTrlLocation;
			}
			set {
				m_globalVariableNameTrlLocation = value;
				if (GlobalVariableName == null || GlobalVariableName.Location != m_globalVariableNameTrlLocation)
					GlobalVariableName = RebuildObjectTrl (m_globalVariableNameTrlLocation, RebuildType.GlobalVariable);
			}
		}

		#endregion Parameter datatype Trl locations

		#region Common

		/// <summary>
		/// Gets or sets the parameter mode.
		/// </summary>
		/// <value>parameter mode.</value>
		[GlobalizedName ("Direction")]
		[GlobalizedCategory ("\t\tCommon")]
		[PropertyOrder (0)]
		[PropertyChange (true)]
		public Quest.Toad.DB2.Doe.SubroutineZOS.ParmDirEnum paramMode {
			// Any mode other than Input cannot carry a default. The default type and system
			// default are reset to None, and BuildDefaultValue then leaves the default value empty
			// and raises the change events.
			get { return m_Mode; }
			set {
				m_Mode = value;

				if (m_Mode != Quest.Toad.DB2.Doe.SubroutineZOS.ParmDirEnum.Input) {
					m_DefaultType = ParameterDefaultTypeEnum.None;
					m_SystemDefault = ColumnSystemDefaultEnum.None;
					BuildDefaultValue ();
				}
			}
		}


		/// <summary>
		/// Gets or sets the parameter name.
		/// </summary>
		/// <value>parameter name.</value>
		[GlobalizedName ("Name")]
		[GlobalizedCategory ("\t\tCommon")]
		[PropertyOrder (1)]
		[PropertyChange (true)]
		public string paramName {
			get { return m_Name; }
			// Only the field and the event are touched. Name validation and uniqueness are not
			// checked here.
			set { m_Name = value; OnCommonUpdated (this, null); }
		}


		/// <summary>
		/// Gets or sets the parameter datatype.
		/// </summary>
		/// <value>parameter datatype.</value>
		[Browsable (false)]
		[PropertyChange (true)]
		[XmlIgnore]
		public string paramDatatype {
			get { return m_Datatype; }
			// Acts only on a real change. The new string is stored first, and then the first list
			// entry with the same name is bound through DatatypeTrl. If no entry matches, the
			// string changes but the old TRL stays bound.
			set {
				if (m_Datatype != value) {
					m_Datatype = value;

					foreach (ITrl trlSearch in GetParamTypes ())
						if (trlSearch.Name == m_Datatype) {
							this.DatatypeTrl = trlSearch;
							break;
						}

					OnCommonUpdated (this, null);
				}
			}
		}

		/// <summary>
		/// Gets a list of DB2 column types.
		/// </summary>
		/// <value>A list of DB2 column types.</value>
		[Browsable (false)]
		[XmlIgnore]
		public ITrl ParamTypeList {
			// A new list TRL is built on every read, so each call to GetParamTypes rebuilds it.
			// PLSQL functions use a separate list type and skip all of the include flags below.
			get {
				if (m_functionType == Quest.Toad.DB2.Doe.Function.FunctionProperties.FunctionTypeEnum.PLSQL)
					return new SubroutinePLSQLParamTypeListTrl (m_conn.TypeTrl.Location + "PLSQLPARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", m_conn);

				SubroutineParamTypeListTrl typeListTrl = new SubroutineParamTypeListTrl (m_conn.TypeTrl.Location + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", m_conn);
				typeListTrl.IncludeTableLike = false;

				// With no function properties, as when loading a template, a broad set of types is
				// offered. The version-only kinds are added when the connection is at least V97.
				if (m_functionProperties == null) {
					typeListTrl.IncludeDistinctType = true;
					typeListTrl.IncludeStructuredType = true;
					if (m_IsV97) {
						typeListTrl.IncludeBoolean = true;
						typeListTrl.IncludeCursor = true;
						typeListTrl.IncludeNationalTypes = true;

						typeListTrl.IncludeArrayType = true;
						typeListTrl.IncludeCursorType = true;
						typeListTrl.IncludeRowType = true;
						typeListTrl.IncludeAnchoredType = true;
					}
				}
				else {
					typeListTrl.IncludeNationalTypes = true;
					typeListTrl.IncludeDistinctType = true;
					typeListTrl.IncludeStructuredType = true;
					// REF types are offered for every function kind except Sourced and Template.
					if (m_functionType != FunctionProperties.FunctionTypeEnum.Sourced && m_functionType != FunctionProperties.FunctionTypeEnum.Template)
						typeListTrl.IncludeRefType = true;

					// XML is excluded for OLEDB functions and for connections below V97. For
					// example, a non-OLEDB function on a V97 connection keeps XML.
					if (m_functionProperties.FuncLanguage == FunctionProperties.Language.OLEDB || !m_IsV97)
						typeListTrl.ExcludeXML = true;

					// Boolean, cursor, array, cursor type, row type and anchored type are offered
					// only to SQL scalar, table and row functions, and only on V97 or later.
					if (m_IsV97)
						if (m_functionType == FunctionProperties.FunctionTypeEnum.SQL_Scalar || m_functionType == FunctionProperties.FunctionTypeEnum.SQL_Table || m_functionType == FunctionProperties.FunctionTypeEnum.SQL_Row) {
							typeListTrl.IncludeBoolean = true;
							typeListTrl.IncludeCursor = true;
							typeListTrl.IncludeArrayType = true;
							typeListTrl.IncludeCursorType = true;
							typeListTrl.IncludeRowType = true;
							typeListTrl.IncludeAnchoredType = true;
						}
				}

				return typeListTrl;
			}
		}

		/// <summary>
		/// Gets or sets the TRL associated with the parameter type.
		/// </summary>
		/// <value>A TRL object indicating the parameter type.</value>
		[GlobalizedName ("Type")]
		[GlobalizedCategory ("\t\tCommon")]
		[PropertyOrder (2)]
		[PropertyChange (true)]
		[TrlEditor ("ParamTypeList", TrlDisplayType.All, null, null, true)]
		[Editor (typeof (TrlEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[GlobalizedDescription ("Type of parameter.")]
		[XmlIgnore]
		public ITrl DatatypeTrl {
			get { return datatypeTrl; }
			set {
				// Any value that is not a SubroutineParamTypeTrl is ignored, and so is null. A TRL
				// at the same location is also a no-op, so sizes and events are untouched when the
				// type is re-selected.
				SubroutineParamTypeTrl paramTrl = value as SubroutineParamTypeTrl;
				if (paramTrl != null) {
					if (datatypeTrl == null || datatypeTrl.Location != paramTrl.Location) {
						// if length type isn't the same, just zero them out
						if (datatypeTrl != null && ((SubroutineParamTypeTrl)datatypeTrl).DTLengthType != paramTrl.DTLengthType) {
							m_Length = 0;
							m_Precision = 0;
							m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
						}

						// The TRL and the name string must be set before paramPrecision runs. That
						// setter checks the new type's Supports and switches on m_Datatype to
						// clamp the value and derive a length.
						datatypeTrl = value;
						m_Datatype = value.Name;
						// For a precision-based type the default precision goes through the
						// clamping setter, which also sets the length; for a length-based type the
						// default length is copied as is.
						if (paramTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
							paramPrecision = paramTrl.DTPrecision;
						else if (paramTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.LengthBased) {
							m_Length = paramTrl.DTLength;
						}
						else if (paramTrl.DTLengthType != SubroutineParamTypeTrl.LengthType.NA) {
							// For other types with sizes, the type's default precision or length
							// is applied only where the current value is 0. A size kept from a
							// type with the same length type survives the switch.
							if (paramTrl.SupportsAttribute (SubroutineParamTypeTrl.attribPrecision) && m_Precision == 0)
								paramPrecision = paramTrl.DTPrecision;
							else if (paramTrl.SupportsAttribute (SubroutineParamTypeTrl.attribLength) && m_Length == 0) {
								m_Length = paramTrl.DTLength;
								m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
								// When the type takes a unit, the byte length is handed to
								// FunctionForm.XlateLength, which writes both the length and the
								// LOB unit back through its out parameters.
								if (paramTrl.SupportsAttribute (SubroutineParamTypeTrl.attribUnit))
									FunctionForm.XlateLength ((int)m_Length, out m_Length, out m_LobUnit);
							}
						}

						OnPropertiesUpdated (this, null);
						OnCommonUpdated (this, null);
					}
				}
			}
		}

		/// <summary>
		/// Gets a list of distinct type schemas.
		/// </summary>
		/// <value>A list of source type schemas.</value>
		[Browsable (false)]
		[XmlIgnore]
		public ITrl SchemaList { get { return m_conn.SchemaTrl; } }

		/// <summary>
		/// Gets or sets the TRL associated with the distinct schema.
		/// </summary>
		/// <value>A TRL object indicating the method schema.</value>
		[GlobalizedCategory ("\t\tCommon")]
		[GlobalizedName ("Type schema")]
		[PropertyChange (true)]
		[PropertyOrder (3)]
		[TrlEditor ("SchemaList", TrlDisplayType.All)]
		[Editor (typeof (TrlEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[GlobalizedDescription ("Schema of the parameter type.")]
		[XmlIgnore]
		public ITrl DistinctTypeSchema {
			get { return distinctTypeSchemaTrl; }
			set {
				// Either side being null always counts as a change. Otherwise a new schema is
				// taken only when its location differs, and the type name is cleared so it must be
				// chosen again under the new schema.
				if (distinctTypeSchemaTrl == null || value == null || distinctTypeSchemaTrl.Location != value.Location) {
					distinctTypeSchemaTrl = value;
					distinctTypeNameTrl = null;
					BuildParameterSQL ();

					OnPropertiesUpdated (this, null);
					OnCommonUpdated (this, null);
				}
			}
		}

		/// <summary>
		/// Gets a list of parameter distinct types.
		/// </summary>
		/// <value>A list of distinct types.</value>
		[XmlIgnore]
		[Browsable (false)]
		public ITrl DistinctTypeList {
			get {
				if(distinctTypeSchemaTrl == null)
					return null;

				// The schema TRL's object part holds the schema name. It is moved into the Schema
				// slot, the object is cleared, and the type is set, which turns the path into one
				// that lists that schema's types.
				TrlParser tp = new TrlParser (distinctTypeSchemaTrl);
				tp.Type = "SUBROUTINEPARAMDT";
				tp.Schema = tp.DatabaseObject;
				tp.DatabaseObject = null;
				return new SubroutineParamTypeDTListTrl (tp.Trl, m_conn);
			}
		}

		/// <summary>
		/// Gets or sets the distinct type name.
		/// </summary>
		/// <value>A TRL object indicating the distinct type name.</value>
		[GlobalizedCategory ("\t\tCommon")]
		[GlobalizedName ("Distinct type name")]
		[PropertyOrder (4)]
		[TrlEditor ("DistinctTypeList", TrlDisplayType.All, "DISTINCTTYPE", null, false)]
		[Required (typeof (TrlEditor))]
		[Editor (typeof (RequiredEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[GlobalizedDescription ("Name of the parameter Distinct Type.")]
		[XmlIgnore]
		public ITrl DistinctType {
			get {
				// For other datatypes this returns DummyTrl rather than null, so the
				// required-value editor does not flag an unused field. Null means a distinct type
				// was expected but none was chosen, which BuildParameterSQL renders as schema.???.
				if (m_Datatype.ToUpperInvariant () != "DISTINCT TYPE")
					return DummyTrl;

				if (distinctTypeNameTrl != null && !distinctTypeNameTrl.Equals (DummyTrl))
					return distinctTypeNameTrl;

				return null;
			}
			set {
				distinctTypeNameTrl = value;
				// The locator option is only kept while the chosen distinct type is LOB-based.
				SubroutineParamTypeTrl.DropLocator (datatypeTrl);
				if (distinctTypeNameTrl != null) {
					int schemaIndex, nameIndex;

					// The chosen distinct type's PROPERTIES row gives its source type. The
					// SOURCESCHEMA and SOURCENAME columns are looked up by name, and only the
					// first row is read.
					DistinctTypePropertyTrl tempTrl = new DistinctTypePropertyTrl (distinctTypeNameTrl.Location + "/PROPERTIES", m_conn);
					FastData.FastTable table = tempTrl.FastTable;
					if (table != null && table.Rows.Count >= 1 && (schemaIndex = table.Columns.IndexOf ("SOURCESCHEMA")) >= 0
						&& (nameIndex = table.Columns.IndexOf ("SOURCENAME")) >= 0) {
						string schema = table.Rows[0][schemaIndex].ToString ().TrimEnd ();
						string name = table.Rows[0][nameIndex].ToString ().TrimEnd ();

						// After TrimEnd, a source such as SYSIBM with name BLOB or CLOB matches.
						// The type TRL's Supports is then replaced by a new dictionary holding
						// only the as-locator key, which asLocator, PropertyFilter and
						// BuildParameterSQL check.
						if (schema == "SYSIBM" && name.EndsWith ("LOB")) {
							SubroutineParamTypeTrl paramTypeTrl = datatypeTrl as SubroutineParamTypeTrl;
							if (paramTypeTrl != null) {
								paramTypeTrl.Supports = new StringDictionary ();
								paramTypeTrl.Supports.Add (SubroutineParamTypeTrl.attribAslocator, null);
							}
						}
					}
				}

				BuildParameterSQL ();
				OnPropertiesUpdated (this, null);
				OnCommonUpdated (this, null);
			}
		}


		/// <summary>
		/// Gets or sets the TRL associated with the structured schema.
		/// </summary>
		/// <value>A TRL object indicating the method schema.</value>
		[GlobalizedCategory ("\t\tCommon")]
		[GlobalizedName ("Structured type schema")]
		[PropertyChange (true)]
		[PropertyOrder (5)]
		[TrlEditor ("SchemaList", TrlDisplayType.All)]
		[Editor (typeof (TrlEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[XmlIgnore]
		public ITrl StructuredTypeSchema {
			get { return structuredTypeSchemaTrl; }
			set {
				if (structuredTypeSchemaTrl == null || value == null || structuredTypeSchemaTrl.Location != value.Location) {
					structuredTypeSchemaTrl = value;
					structuredTypeNameTrl = null;
					BuildParameterSQL ();

					OnPropertiesUpdated (this, null);
					OnCommonUpdated (this, null);
				}
			}
		}

		/// <summary>
		/// Gets a list of parameter Structured types.
		/// </summary>
		/// <value>A list of structured types.</value>
		[XmlIgnore]
		[Browsable (false)]
		public ITrl StructuredTypeList {
			get {
				if (structuredTypeSchemaTrl == null)
					return null;

				TrlParser tp = new TrlParser (structuredTypeSchemaTrl);
				tp.Type = "STRUCTUREDTYPE";
				tp.Schema = tp.DatabaseObject;
				tp.DatabaseObject = null;
				return new StructuredTypeListTrl (tp.Trl, m_conn);
			}
		}

		/// <summary>
		/// Gets or sets the structured type name.
		/// </summary>
		/// <value>A TRL object indicating the structure type name.</value>
		[GlobalizedCategory ("\t\tCommon")]
		[GlobalizedName ("Structured type name")]
		[PropertyOrder (6)]
		[TrlEditor ("StructuredTypeList", TrlDisplayType.All, false)]
		[Required (typeof (TrlEditor))]
		[Editor (typeof (RequiredEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[GlobalizedDescription ("Name of the parameter Structured Type.")]
		[XmlIgnore]
		public ITrl StructuredType {
			get {
				string datatypeCheck = m_Datatype.ToUpperInvariant ();
				if (datatypeCheck != "STRUCTURED TYPE" && datatypeCheck != "REFERENCE")
					return DummyTrl;

				if (structuredTypeNameTrl != null && !structuredTypeNameTrl.Equals (DummyTrl))
					return structuredTypeNameTrl;

				return null;
			}
			set {
				// Unlike the schema setters, the name setters always act, even for an equal value,
				// and each rebuilds the SQL and raises both events.
				structuredTypeNameTrl = value;

				BuildParameterSQL ();
				OnPropertiesUpdated (this, null);
				OnCommonUpdated (this, null);
			}
		}


		/// <summary>
		/// Gets or sets the TRL associated with the array schema.
		/// </summary>
		/// <value>A TRL object indicating the method schema.</value>
		[GlobalizedCategory ("\t\tCommon")]
		[GlobalizedName ("Array type schema")]
		[PropertyChange (true)]
		[PropertyOrder (7)]
		[TrlEditor ("SchemaList", TrlDisplayType.All)]
		[Editor (typeof (TrlEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[XmlIgnore]
		public ITrl ArrayTypeSchema {
			get { return arrayTypeSchemaTrl; }
			set {
				if (arrayTypeSchemaTrl == null || value == null || arrayTypeSchemaTrl.Location != value.Location) {
					arrayTypeSchemaTrl = value;
					arrayTypeNameTrl = null;
					BuildParameterSQL ();

					OnPropertiesUpdated (this, null);
					OnCommonUpdated (this, null);
				}
			}
		}

		/// <summary>
		/// Gets a list of parameter array types.
		/// </summary>
		/// <value>A list of array types.</value>
		[XmlIgnore]
		[Browsable (false)]
		public ITrl ArrayTypeList {
			get {
				if (arrayTypeSchemaTrl == null)
					return null;

				// Same schema-to-list conversion as DistinctTypeList. Array, cursor and row lists,
				// however, are built from the connection and the bare schema name instead of a TRL
				// path.
				TrlParser parser = new TrlParser (arrayTypeSchemaTrl);
				parser.Type = "ARRAYTYPE";
				parser.Schema = parser.DatabaseObject;
				parser.DatabaseObject = null;
				return new ArrayTypeListTrl (m_conn, parser.Schema);
			}
		}

		/// <summary>
		/// Gets or sets the array type name.
		/// </summary>
		/// <value>A TRL object indicating the array type name.</value>
		[GlobalizedCategory ("\t\tCommon")]
		[GlobalizedName ("Array type name")]
		[PropertyOrder (8)]
		[TrlEditor ("ArrayTypeList", TrlDisplayType.All, false)]
		[Required (typeof (TrlEditor))]
		[Editor (typeof (RequiredEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[XmlIgnore]
		public ITrl ArrayTypeName {
			get {
				if (m_Datatype.ToUpperInvariant () != "ARRAY TYPE")
					return DummyTrl;

				if (arrayTypeNameTrl != null && !arrayTypeNameTrl.Equals (DummyTrl))
					return arrayTypeNameTrl;

				return null;
			}
			set {
				arrayTypeNameTrl = value;

				BuildParameterSQL ();
				OnPropertiesUpdated (this, null);
				OnCommonUpdated (this, null);
			}
		}


		/// <summary>
		/// Gets or sets the TRL associated with the cursor schema.
		/// </summary>
		/// <value>A TRL object indicating the method schema.</value>
		[GlobalizedCategory ("\t\tCommon")]
		[GlobalizedName ("Cursor type schema")]
		[PropertyChange (true)]
		[PropertyOrder (9)]
		[TrlEditor ("SchemaList", TrlDisplayType.All)]
		[Editor (typeof (TrlEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[XmlIgnore]
		public ITrl CursorTypeSchema {
			get { return cursorTypeSchemaTrl; }
			set {
				if (cursorTypeSchemaTrl == null || value == null || cursorTypeSchemaTrl.Location != value.Location) {
					cursorTypeSchemaTrl = value;
					cursorTypeNameTrl = null;
					BuildParameterSQL ();

					OnPropertiesUpdated (this, null);
					OnCommonUpdated (this, null);
				}
			}
		}

		/// <summary>
		/// Gets a list of parameter cursor types.
		/// </summary>
		/// <value>A list of cursor types.</value>
		[XmlIgnore]
		[Browsable (false)]
		public ITrl CursorTypeList {
			get {
				if (cursorTypeSchemaTrl == null)
					return null;

				TrlParser parser = new TrlParser (cursorTypeSchemaTrl);
				parser.Type = "CURSORTYPE";
				parser.Schema = parser.DatabaseObject;
				parser.DatabaseObject = null;
				return new CursorTypeListTrl (m_conn, parser.Schema);
			}
		}

		/// <summary>
		/// Gets or sets the cursor type name.
		/// </summary>
		/// <value>A TRL object indicating the cursor type name.</value>
		[GlobalizedCategory ("\t\tCommon")]
		[GlobalizedName ("Cursor type name")]
		[PropertyOrder (10)]
		[TrlEditor ("CursorTypeList", TrlDisplayType.All, false)]
		[Required (typeof (TrlEditor))]
		[Editor (typeof (RequiredEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[XmlIgnore]
		public ITrl CursorTypeName {
			get {
				if (m_Datatype.ToUpperInvariant () != "CURSOR TYPE")
					return DummyTrl;

				if (cursorTypeNameTrl != null && !cursorTypeNameTrl.Equals (DummyTrl))
					return cursorTypeNameTrl;

				return null;
			}
			set {
				cursorTypeNameTrl = value;

				BuildParameterSQL ();
				OnPropertiesUpdated (this, null);
				OnCommonUpdated (this, null);
			}
		}


		/// <summary>
		/// Gets or sets the TRL associated with the row schema.
		/// </summary>
		/// <value>A TRL object indicating the method schema.</value>
		[GlobalizedCategory ("\t\tCommon")]
		[GlobalizedName ("Row type schema")]
		[PropertyChange (true)]
		[PropertyOrder (11)]
		[TrlEditor ("SchemaList", TrlDisplayType.All)]
		[Editor (typeof (TrlEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[XmlIgnore]
		public ITrl RowTypeSchema {
			get { return rowTypeSchemaTrl; }
			set {
				if (rowTypeSchemaTrl == null || value == null || rowTypeSchemaTrl.Location != value.Location) {
					rowTypeSchemaTrl = value;
					rowTypeNameTrl = null;
					BuildParameterSQL ();

					OnPropertiesUpdated (this, null);
					OnCommonUpdated (this, null);
				}
			}
		}

		/// <summary>
		/// Gets a list of parameter row types.
		/// </summary>
		/// <value>A list of row types.</value>
		[XmlIgnore]
		[Browsable (false)]
		public ITrl RowTypeList {
			get {
				if (rowTypeSchemaTrl == null)
					return null;

				TrlParser parser = new TrlParser (rowTypeSchemaTrl);
				parser.Type = "ROWTYPE";
				parser.Schema = parser.DatabaseObject;
				parser.DatabaseObject = null;
				return new RowTypeListTrl (m_conn, parser.Schema);
			}
		}

		/// <summary>
		/// Gets or sets the row type name.
		/// </summary>
		/// <value>A TRL object indicating the row type name.</value>
		[GlobalizedCategory ("\t\tCommon")]
		[GlobalizedName ("Row type name")]
		[PropertyOrder (12)]
		[TrlEditor ("RowTypeList", TrlDisplayType.All, false)]
		[Required (typeof (TrlEditor))]
		[Editor (typeof (RequiredEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[XmlIgnore]
		public ITrl RowTypeName {
			get {
				// This reads "ROW TYPE", as the location properties do.
				if (m_Datatype.ToUpperInvariant () != "ROW TYPE")
					return DummyTrl;

				if (rowTypeNameTrl != null && !rowTypeNameTrl.Equals (DummyTrl))
					return rowTypeNameTrl;

				return null;
			}
			set {
				rowTypeNameTrl = value;

				BuildParameterSQL ();
				OnPropertiesUpdated (this, null);
				OnCommonUpdated (this, null);
			}
		}


		/// <summary>
		/// Gets or sets the anchored type properties.
		/// </summary>
		/// <value>Properties for the anchored type.</value>
		[GlobalizedCategory ("\t\tCommon")]
		[GlobalizedName ("Anchored type")]
		[PropertyOrder (13)]
		[XmlIgnore]
		public AnchoredTypeProperties AnchoredType { get { return anchoredType; } }

		[Browsable (false)]
		public AnchoredTypeProperties AnchoredTypeXML {
			get {
				// Serialized form of the anchored type. It is null for every other datatype, so
				// the element is left out of the XML.
				if (m_Datatype.ToUpperInvariant () != "ANCHORED TYPE")
					return null;

				return anchoredType;
			}
			set { anchoredType = value; }
		}


		/// <summary>
		/// Gets or sets a flag indicating if the datatype is FOR BIT DATA.
		/// </summary>
		[GlobalizedName ("For bit data")]
		[GlobalizedCategory ("\t\tCommon")]
		[PropertyOrder (14)]
		public bool paramBitData {
			// Only CHARACTER, VARCHAR and CHAR carry the flag. For any other type the getter
			// reports false and the setter is ignored, even though m_ForBitData may still hold an
			// earlier true.
			get { return (m_Datatype.ToUpperInvariant () == "CHARACTER" || m_Datatype.ToUpperInvariant () == "VARCHAR" || m_Datatype.ToUpperInvariant () == "CHAR") && m_ForBitData; }
			set {
				if (m_Datatype.ToUpperInvariant () == "CHARACTER" || m_Datatype.ToUpperInvariant () == "VARCHAR" || m_Datatype.ToUpperInvariant () == "CHAR") {
					m_ForBitData = value;
					OnCommonUpdated (this, null);
				}
			}
		}


		/// <summary>
		/// Gets or sets a flag indicating if AS LOCATOR is allowed.
		/// </summary>
		[GlobalizedName ("As locator")]
		[GlobalizedCategory ("\t\tCommon")]
		[PropertyOrder (15)]
		public bool asLocator {
			get {
				// AsLocatorAllowed is checked first. After that, LOB types use the stored flag
				// directly, and a distinct type uses it only when the bound type TRL supports the
				// as-locator attribute.
				if (AsLocatorAllowed() == false)
					return false;

				if (m_Datatype.ToUpperInvariant ().EndsWith ("LOB"))
					return m_AsLocator;
				if (m_Datatype.ToUpperInvariant () != "DISTINCT TYPE")
					return false;

				SubroutineParamTypeTrl paramTypeTrl = datatypeTrl as SubroutineParamTypeTrl;
				return paramTypeTrl != null && paramTypeTrl.Supports.ContainsKey (SubroutineParamTypeTrl.attribAslocator) && m_AsLocator;
			}
			set {
				// The setter is ignored unless the datatype is a LOB, or a distinct type whose
				// type TRL supports the as-locator attribute. It does not consult
				// AsLocatorAllowed; the getter does.
				if (m_Datatype.ToUpperInvariant ().EndsWith ("LOB")) {
					m_AsLocator = value;
					OnCommonUpdated (this, null);
				}
				else if (m_Datatype.ToUpperInvariant () == "DISTINCT TYPE") {
					SubroutineParamTypeTrl paramTypeTrl = datatypeTrl as SubroutineParamTypeTrl;
					if (paramTypeTrl != null && paramTypeTrl.Supports.ContainsKey (SubroutineParamTypeTrl.attribAslocator)) {
						m_AsLocator = value;
						OnCommonUpdated (this, null);
					}
				}
			}
		}

		/// <summary>
		/// Restores the type TRLs from saved text. The datatype field is assigned directly rather
		/// than through DatatypeTrl, so no size seeding or events happen during the search. A
		/// single OnPropertiesUpdated call is raised at the end.
		/// </summary>
		public void RebuildTypeTrls (TrlParser parser, string DataTypeValue, string SchemaValue, string TypeValue) {
			// Must find the datatypeTrl based on the datatype name because the xml value does not match the TRL
			foreach (ITrl trlSearch in GetParamTypes ())
				if (trlSearch.Name == DataTypeValue) {
					datatypeTrl = trlSearch;
					break;
				}

			switch (DataTypeValue.ToUpperInvariant ()) {
				case "DISTINCT TYPE":
					// An empty saved schema falls back to the name of the schema TRL already
					// present, normally the last-used schema set by SetDefaults. This fallback
					// needs that TRL to exist.
					if (string.IsNullOrEmpty (SchemaValue))
						SchemaValue = DistinctTypeSchema.Name;
					// Saved names are trimmed of trailing blanks and encoded. A saved schema S
					// with type T gives the name path parser.BaseTrl/DISTINCTTYPE/S/T, and an
					// empty type name leaves the name TRL null.
					distinctTypeSchemaTrl = new SchemaTrl (m_conn.SchemaTrl.Location + "/" + TrlParser.Encode (SchemaValue.TrimEnd ()), m_conn);
					if (string.IsNullOrEmpty (TypeValue))
						distinctTypeNameTrl = null;
					else
						distinctTypeNameTrl = new DistinctTypeTrl (parser.BaseTrl + "/" + TrlParser.Encode ("DISTINCTTYPE") + "/" + TrlParser.Encode (SchemaValue.TrimEnd ()) + "/" + TrlParser.Encode (TypeValue.TrimEnd ()), m_conn);
					break;
					case "STRUCTURED TYPE":
				case "REFERENCE":
					if (string.IsNullOrEmpty (SchemaValue))
						SchemaValue = StructuredTypeSchema.Name;
					structuredTypeSchemaTrl = new SchemaTrl (m_conn.SchemaTrl.Location + "/" + TrlParser.Encode (SchemaValue.TrimEnd ()), m_conn);
					if (string.IsNullOrEmpty (TypeValue))
						structuredTypeNameTrl = null;
					else
						structuredTypeNameTrl = new StructuredTypeTrl (parser.BaseTrl + "/" + TrlParser.Encode ("STRUCTUREDTYPE") + "/" + TrlParser.Encode (SchemaValue.TrimEnd ()) + "/" + TrlParser.Encode (TypeValue.TrimEnd ()), m_conn);
					break;
				case "ARRAY TYPE":
					if (string.IsNullOrEmpty (SchemaValue))
						SchemaValue = ArrayTypeSchema.Name;
					arrayTypeSchemaTrl = new SchemaTrl (m_conn.SchemaTrl.Location + "/" + TrlParser.Encode (SchemaValue.TrimEnd ()), m_conn);
					if (string.IsNullOrEmpty (TypeValue))
						arrayTypeNameTrl = null;
					else
						arrayTypeNameTrl = new ArrayTypeTrl (parser.BaseTrl + "/" + TrlParser.Encode ("ARRAYTYPE") + "/" + TrlParser.Encode (SchemaValue.TrimEnd ()) + "/" + TrlParser.Encode (TypeValue.TrimEnd ()), m_conn);
					break;
				case "CURSOR TYPE":
					if (string.IsNullOrEmpty (SchemaValue))
						SchemaValue = CursorTypeSchema.Name;
					cursorTypeSchemaTrl = new SchemaTrl (m_conn.SchemaTrl.Location + "/" + TrlParser.Encode (SchemaValue.TrimEnd ()), m_conn);
					if (string.IsNullOrEmpty (TypeValue))
						cursorTypeNameTrl = null;
					else
						cursorTypeNameTrl = new CursorTypeTrl (parser.BaseTrl + "/" + TrlParser.Encode ("CURSORTYPE") + "/" + TrlParser.Encode (SchemaValue.TrimEnd ()) + "/" + TrlParser.Encode (TypeValue.TrimEnd ()), m_conn);
					break;
				case "ROW TYPE":
					if (string.IsNullOrEmpty (SchemaValue))
						SchemaValue = RowTypeSchema.Name;
					rowTypeSchemaTrl = new SchemaTrl (m_conn.SchemaTrl.Location + "/" + TrlParser.Encode (SchemaValue.TrimEnd ()), m_conn);
					if (string.IsNullOrEmpty (TypeValue))
						rowTypeNameTrl = null;
					else
						rowTypeNameTrl = new RowTypeTrl (parser.BaseTrl + "/" + TrlParser.Encode ("ROWTYPE") + "/" + TrlParser.Encode (SchemaValue.TrimEnd ()) + "/" + TrlParser.Encode (TypeValue.TrimEnd ()), m_conn);
					break;
			}

			OnPropertiesUpdated (this, new EventArgs ());
		}

		/// <summary>
		/// Restores an anchored type from its saved parts, choosing what it is anchored to from
		/// whether a context or row flag is present. TypeListTrl is read again after each AnchorTo
		/// or TypeSchema change rather than reused, because those two settings decide which list is
		/// searched.
		/// </summary>
		public void RebuildAnchoredType (string typeSchema, string typeContext, string typeName, bool isRow) {
			anchoredType.TypeTrl = null;
			anchoredType.TypeSchema = new SchemaTrl (m_conn.SchemaTrl.Location + "/" + TrlParser.Encode (typeSchema), m_conn);

			ITrlList childTrlList;
			if (isRow == false) {
				// Given a context, the anchor is a table or view column. The context is looked up
				// as the table or view, and the name as a column inside it.
				if (string.IsNullOrEmpty (typeContext) == false) {
					anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
					childTrlList = anchoredType.TypeListTrl as ITrlList;
					anchoredType.TypeTrl = FindAnchoredTrl (childTrlList, typeContext);
					if (anchoredType.TypeTrl != null) {
						childTrlList = anchoredType.TypeTrl as ITrlList;
						if (childTrlList != null)
							anchoredType.TypeColumnTrl = FindAnchoredTrl (childTrlList, typeName);
					}
				}
				else {
					// Without a context, the name is first tried as a global variable in the saved
					// schema.
					anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.GlobalVariableValue;
					childTrlList = anchoredType.TypeListTrl as ITrlList;
					anchoredType.TypeTrl = FindAnchoredTrl (childTrlList, typeName);

					// If no global variable matches, the saved schema is treated as a table or
					// view name in the function's own schema, and the type name as its column.
					if (anchoredType.TypeTrl == null) {
						anchoredType.TypeSchema = new SchemaTrl (m_conn.SchemaTrl.Location + "/" + TrlParser.Encode (m_functionProperties.Schema), m_conn);
						anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
						childTrlList = anchoredType.TypeListTrl as ITrlList;
						anchoredType.TypeTrl = FindAnchoredTrl (childTrlList, typeSchema);
						if (anchoredType.TypeTrl != null) {
							childTrlList = anchoredType.TypeTrl as ITrlList;
							if (childTrlList != null)
								anchoredType.TypeColumnTrl = FindAnchoredTrl (childTrlList, typeName);
						}
					}
				}
			}
			else{
				// A row anchor first looks for a table or view with the given name. If none is
				// found, it looks for a cursor-row global variable of that name.
				anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
				childTrlList = anchoredType.TypeListTrl as ITrlList;
				if (childTrlList != null)
					anchoredType.TypeTrl = FindAnchoredTrl (childTrlList, typeName);

				if (anchoredType.TypeTrl == null) {
					anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.GVCursorRowType;
					childTrlList = anchoredType.TypeListTrl as ITrlList;
					anchoredType.TypeTrl = FindAnchoredTrl (childTrlList, typeName);
				}
			}
		}

		/// <summary>
		/// Returns the first child whose database-object name equals the wanted name exactly, case
		/// included, or null when none does.
		/// </summary>
		private ITrl FindAnchoredTrl (ITrlList listTrl, string typeName) {
			ITrl findTrl = null;
			foreach (ITrl trlLoop in listTrl.GetTrls ())
				if (trlLoop.Parser.DatabaseObject == typeName) {
					findTrl = trlLoop;
					break;
				}

			return findTrl;
		}

		[Browsable (false)]
		[XmlIgnore]
		public BaseTrl DummyTrl { get { return new BaseTrl (m_conn.TypeTrlPath); } }

		/// <summary>
		/// Gets or sets the parameter ordinal number.
		/// used to enable sorting
		/// </summary>
		/// <value>parameter ordinal number.</value>
		[Browsable (false)]
		public int paramOrdinal {
			get { return m_Ordinal; }
			set { m_Ordinal = value; }
		}

		#endregion Common


		#region Size

		/// <summary>
		/// Gets or sets the parameter length.
		/// 0 - 4000
		/// </summary>
		/// <value>parameter length.</value>
		[GlobalizedName ("Length")]
		[GlobalizedCategory ("\t\tSize")]
		[PropertyChange (true)]
		[PropertyOrder (1)]
		public long paramSize {
			// Reports 0 when the bound type has no length attribute, so BuildParameterSQL writes,
			// for example, VARCHAR(0) if no type TRL is bound.
			get {
				SubroutineParamTypeTrl paramTypeTrl = datatypeTrl as SubroutineParamTypeTrl;
				if (paramTypeTrl == null || !paramTypeTrl.SupportsAttribute (SubroutineParamTypeTrl.attribLength))
					return 0;

				// LOB's length is too messy to deal with here.  If we add a length property to all LOB's
				// then using that doesn't work with the procedures because they dont have a length for LOB's
				// So they he get fudged in the Select Type control if a length/unit isn't there
				return m_Length;
			}
			set {
				m_Length = value;

				// For the decimal family, length and precision mirror each other, so setting size
				// 10 on DECIMAL also makes the precision 10. No clamping happens on this path.
				switch (m_Datatype.ToUpperInvariant ()) {
					case "DECIMAL":
					case "NUMERIC":
					case "NUMBER":
						m_Precision = m_Length;
						break;
				}

				OnCommonUpdated (this, null);
			}
		}

		/// <summary>
		/// Gets or sets the parameter precision.
		/// 1 - 31
		/// </summary>
		/// <value>parameter precision.</value>
		[GlobalizedName ("Precision")]
		[GlobalizedCategory ("\t\tSize")]
		[PropertyOrder (2)]
		public long paramPrecision {
			get { return m_Precision; }
			set {
				// Ignored when the bound type lacks a precision attribute. With no type bound, the
				// value is accepted.
				SubroutineParamTypeTrl paramTypeTrl = datatypeTrl as SubroutineParamTypeTrl;
				if (paramTypeTrl != null && !paramTypeTrl.SupportsAttribute (SubroutineParamTypeTrl.attribPrecision))
					return;

				m_Precision = value;
				switch (m_Datatype.ToUpperInvariant ()) {
					case "DECIMAL":
					case "NUMERIC":
					case "NUMBER":
						// Decimal precision is clamped to 1 through 31 and copied into length. For
						// example, 0 becomes 1 and 40 becomes 31.
						if (m_Precision <= 0)
							m_Precision = 1;
						else if (m_Precision > 31)
							m_Precision = 31;
						m_Length = m_Precision;
						break;

					case "TIMESTAMP":
						// Timestamp precision is clamped to 0 through 12. Length is then 7 + (p +
						// 1) / 2 with integer division, so 6 gives 10, 0 gives 7 and 12 gives 13.
						if (m_Precision < 0)
							m_Precision = 0;
						else if (m_Precision > 12)
							m_Precision = 12;
						m_Length = 7 + (m_Precision + 1) / 2;
						break;

					case "DECFLOAT":
						// Decfloat allows only two sizes. Any value up to 16 becomes precision 16
						// with length 8, and anything above becomes 34 with length 16.
						if (m_Precision <= 16) {
							m_Precision = 16;
							m_Length = 8;
						}
						else {
							m_Precision = 34;
							m_Length = 16;
						}
						break;
					default:
						m_Length = m_Precision;
						break;
				}

				OnCommonUpdated (this, null);
			}
		}

		/// <summary>
		/// Gets or sets the parameter scale.
		/// 0 - less than precision
		/// </summary>
		/// <value>parameter scale.</value>
		[GlobalizedName ("Scale")]
		[GlobalizedCategory ("\t\tSize")]
		[PropertyChange (true)]
		[PropertyOrder (3)]
		public long paramScale {
			get { return m_Scale; }
			set {
				m_Scale = value;

				// Decimal scale is capped at the current precision, so precision 5 with scale 9
				// stores 5. Negative values are not raised.
				switch (m_Datatype.ToUpperInvariant ()) {
					case "DECIMAL":
					case "NUMERIC":
					case "NUMBER":
						if (m_Scale > m_Precision)
							m_Scale = m_Precision;
						break;
				}

				OnCommonUpdated (this, null);
			}
		}
		
		/// <summary>
		/// Gets or sets the length unit.
		/// </summary>
		/// <value>procedure unit.</value>
		[Browsable (false)]
		[XmlIgnore]
		public string paramUnit {
			get {
				// The getter derives the unit text from lobUnit for LOB types and returns empty
				// otherwise. The setter's m_Unit is not read by the getter.
				if (m_Datatype.ToUpperInvariant ().EndsWith ("LOB"))
					return lobUnit.ToString ();
				else
					return string.Empty;
			}
			set {
				if (m_Datatype.ToUpperInvariant ().EndsWith ("LOB"))
					m_Unit = value;
				else
					m_Unit = string.Empty;
			}
		}
		/// <summary>
		/// Gets or sets the unit when the datatype is a LOB.
		/// </summary>
		[GlobalizedName ("Unit")]
		[GlobalizedCategory ("\t\tSize")]
		[PropertyOrder (4)]
		public SelectTypeControl.LOBUnits lobUnit {
			get { return m_LobUnit; }
			set {
				m_LobUnit = value;
				OnCommonUpdated (this, null);
			}
		}
		

		#endregion Size

		#region Default

		/// <summary>
		/// Gets or sets the default type.
		/// </summary>
		/// <value> This property is the default type.</value>
		[GlobalizedName ("Default value type")]
		[GlobalizedCategory ("\tDefault")]
		[PropertyOrder (1)]
		[PropertyChange (true)]
		public ParameterDefaultTypeEnum paramDefaultType {
			get { return m_DefaultType; }
			set {
				m_DefaultType = value;

				// Choosing a system default while the system default is still None switches it to
				// Null. FilterSystemDefault hides None in that case, so the dropdown would
				// otherwise have no valid selection.
				if (m_DefaultType == ParameterDefaultTypeEnum.SysDefault && m_SystemDefault == ColumnSystemDefaultEnum.None)
					m_SystemDefault = ColumnSystemDefaultEnum.Null;

				BuildDefaultValue ();
			}
		}

		/// <summary>
		/// Named in the EnumFilter attribute on paramSystemDefault. Returning false hides that enum
		/// value from the dropdown, and this happens only for None while the default type is
		/// SysDefault.
		/// </summary>
		public bool FilterSystemDefault (ColumnSystemDefaultEnum systemDefault) {
			if (systemDefault == ColumnSystemDefaultEnum.None && m_DefaultType == ParameterDefaultTypeEnum.SysDefault)
				return false;

			return true;
		}

		/// <summary>
		/// Gets or sets the system default.
		/// </summary>
		/// <value> This property is the system default.</value>
		[TypeConverter (typeof (Quest.Toad.DB2.GlobalizedProperties.EnumFilteredConverter))]
		[DB2.GlobalizedProperties.EnumFilter ("FilterSystemDefault")]
		[GlobalizedName ("System default")]
		[GlobalizedCategory ("\tDefault")]
		[PropertyOrder (2)]
		[PropertyChange (true)]
		public ColumnSystemDefaultEnum paramSystemDefault {
			get { return m_SystemDefault; }
			set {
				m_SystemDefault = value;
				BuildDefaultValue ();
			}
		}

		/// <summary>
		/// Gets or sets the column user default.
		/// </summary>
		/// <value> This property is the column user default.</value>
		[Required (null)]
		[Editor (typeof (RequiredEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[GlobalizedName ("User default")]
		[GlobalizedCategory ("\tDefault")]
		[PropertyOrder (3)]
		[PropertyChange (true)]
		public string paramUserDefault {
			get {
				// An empty user default is reported as null while the default type is UserDefault,
				// so the required-value editor flags it. Otherwise empty is reported as an empty
				// string.
				if (string.IsNullOrEmpty (m_UserDefault))
					if (m_DefaultType == ParameterDefaultTypeEnum.UserDefault)
						return null;
					else
						return string.Empty;

				return m_UserDefault;
			}
			set {
				m_UserDefault = value;

				BuildDefaultValue ();
			}
		}

		/// <summary>
		/// Gets or sets the TRL associated with the schema globalVariable.
		/// </summary>
		/// <value>A TRL object indicating the globalVariable schema.</value>
		[GlobalizedName ("Global variable schema")]
		[GlobalizedCategory ("\tDefault")]
		[PropertyOrder (4)]
		[PropertyChange (true)]
		[TrlEditor ("SchemaList", TrlDisplayType.All)]
		[Editor (typeof (TrlEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[XmlIgnore]
		public ITrl GlobalVariableSchema {
			get { return globalVariableSchemaTrl; }
			set {
				// Uses Equals rather than a Location comparison. Any change clears the chosen
				// variable name and rebuilds the default text.
				if (globalVariableSchemaTrl == null || value == null || !globalVariableSchemaTrl.Equals (value)) {
					globalVariableSchemaTrl = value;
					globalVariableNameTrl = null;
					BuildDefaultValue ();
				}
			}
		}

		/// <summary>
		/// Gets a list of GLOBALVARIABLEs to choose from.
		/// </summary>
		[XmlIgnore]
		[Browsable (false)]
		public ITrl GVTypeList {
			get {
				if (globalVariableSchemaTrl == null)
					return null;

				TrlParser tp = new TrlParser (globalVariableSchemaTrl);
				tp.Type = "GLOBALVARIABLE";
				tp.Schema = tp.DatabaseObject;
				tp.DatabaseObject = null;
				return new GlobalVariableListTrl (tp.Trl, m_conn);
			}
		}

		/// <summary>
		/// Gets or sets the TRL associated with the globalVariable name.
		/// </summary>
		/// <value> A TRL object indicating the column value name.</value>
		[GlobalizedName ("Global variable name")]
		[GlobalizedCategory ("\tDefault")]
		[PropertyOrder (5)]
		[TrlEditor ("GVTypeList", TrlDisplayType.All, false)]
		[Required (typeof (TrlEditor))]
		[Editor (typeof (RequiredEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[XmlIgnore]
		public ITrl GlobalVariableName {
			get {
				if (m_DefaultType != ParameterDefaultTypeEnum.GlobalVariableDefault)
					return DummyTrl;

				if (globalVariableNameTrl != null && !globalVariableNameTrl.Equals (DummyTrl))
					return globalVariableNameTrl;

				return null;
			}
			set {
				globalVariableNameTrl = value;
				BuildDefaultValue ();
			}
		}


		/// <summary>
		/// Gets or sets the column default value.
		/// Used for Xml serialization
		/// </summary>
		/// <value> This property is the column default value.</value>
		[Browsable (false)]
		[XmlIgnore]
		public string paramDefaultValue {
			get { return m_DefaultValue; }
			// The getter returns the text built by BuildDefaultValue. The setter stores incoming
			// text as the user default, which becomes the default value only while the default
			// type is UserDefault.
			set { paramUserDefault = value; }
		}

		#endregion Default

		#region Sql

		/// <summary>
		/// Gets the column SQL.
		/// </summary>
		/// <value>column SQL.</value>
		[Browsable (false)]
		[XmlIgnore]
		public string paramColumnSQL { get { return BuildParameterSQL (); } }

		#endregion Sql

		#endregion Properties


		#region Events

		/// <summary>
		/// Common changed
		/// </summary>
		[Browsable (false)]
		public event EventHandler CommonUpdated {
			// Handlers are kept in the base Events list under the shared static key, so adding the
			// same delegate twice calls it twice.
			add { base.Events.AddHandler (commonUpdatedEvent, value); }
			remove { base.Events.RemoveHandler (commonUpdatedEvent, value); }
		}

		#endregion Events


		#region Methods

		#region Rebuild Trl Methods

		/// <summary>
		/// Syncs the datatype trl with the datatype name.
		/// </summary>
		private ITrl RebuildDataTypeTrl (string templateLocation) {
			// Matches by the database-object part of the saved location, not by the full location.
			// The TRL from the current type list is returned, so it carries that list's Supports
			// data.
			if (m_conn == null || string.IsNullOrEmpty (templateLocation))
				return null;

			TrlParser tp = new TrlParser (templateLocation);
			foreach (SubroutineParamTypeTrl datatypeTrlSearch in GetParamTypes ())
				if (tp.DatabaseObject == datatypeTrlSearch.Parser.DatabaseObject)
					return datatypeTrlSearch;

			return null;
		}


		private ITrl RebuildSchemaTrl (string templateLocation) {
			if (string.IsNullOrEmpty (templateLocation) || m_conn == null)
				return null;

			TrlParser schemaTp = new TrlParser (templateLocation);
			// A location with no object part yields null. Otherwise a fresh schema TRL is built
			// under the connection's schema root, so saved paths from another connection resolve
			// against this one.
			if (schemaTp.DatabaseObject == null)
				return null;

			string schemaLocation = m_conn.SchemaTrl.Location + "/" + TrlParser.Encode (schemaTp.DatabaseObject);
			return new SchemaTrl (schemaLocation, m_conn);
		}


		private enum RebuildType {
			UDDT,
			StructuredType,
			Array,
			Cursor,
			Row,
			GlobalVariable
		}

		private ITrl RebuildObjectTrl (string templateLocation, RebuildType trlType) {
			if (string.IsNullOrEmpty (templateLocation) || m_conn == null)
				return null;

			TrlParser parser = new TrlParser (templateLocation);
			if (parser.DatabaseObject == null)
				return null;

			// The path is rebuilt as the connection's type path plus the saved type, schema and
			// object. For example, type ARRAYTYPE, schema S and name A give TypeTrlPath +
			// ARRAYTYPE/S/A; the enum only chooses which TRL class wraps it.
			string objectLocation = m_conn.TypeTrlPath + parser.Type + "/" + TrlParser.Encode (parser.Schema) + "/" + TrlParser.Encode (parser.DatabaseObject);
			switch (trlType) {
				case RebuildType.UDDT:
					return new DistinctTypeTrl (objectLocation, m_conn);

				case RebuildType.Array:
					return new ArrayTypeTrl (objectLocation, m_conn);

				case RebuildType.Cursor:
					return new CursorTypeTrl (objectLocation, m_conn);

				case RebuildType.Row:
					return new RowTypeTrl (objectLocation, m_conn);

				case RebuildType.StructuredType:
					return new StructuredTypeTrl (objectLocation, m_conn);

				case RebuildType.GlobalVariable:
					return new GlobalVariableTrl (objectLocation, m_conn);

				default:
					return null;
			}
		}

		#endregion Rebuild Trl Methods

		#region Default Value

		/// <summary>
		/// Builds the default value.
		/// </summary>
		private void BuildDefaultValue () {
			// The default value is cleared on every call, so a non-Input mode, a None default type
			// or a None system default all end with an empty string.
			m_DefaultValue = string.Empty;

			if (m_Mode == Quest.Toad.DB2.Doe.SubroutineZOS.ParmDirEnum.Input) {
				switch (m_DefaultType) {
					case ParameterDefaultTypeEnum.SysDefault:
						if(m_SystemDefault == ColumnSystemDefaultEnum.None)
							break;

						//Get the attribute for the system default value
						FieldInfo[] fi = m_SystemDefault.GetType ().GetFields ();
						foreach (FieldInfo fiLoop in fi) {
							if (fiLoop.IsStatic && fiLoop.IsSpecialName == false) {
								if (fiLoop.Name == m_SystemDefault.ToString ()) {
									foreach (Attribute attribLoop in fiLoop.GetCustomAttributes (true)) {
										GlobalizedNameAttribute nameAttrib = attribLoop as GlobalizedNameAttribute;
										if (nameAttrib != null) {
											m_DefaultValue = nameAttrib.Value;
											break;
										}
									}
								}
							}
						}
						break;

					case ParameterDefaultTypeEnum.UserDefault:
						m_DefaultValue = m_UserDefault;
						break;

					case ParameterDefaultTypeEnum.GlobalVariableDefault:
						// Global-variable defaults render as schema.name, with ??? for any part
						// not yet chosen. For example, schema MYS with no variable picked gives
						// MYS.???.
						if (globalVariableSchemaTrl == null)
							m_DefaultValue = unknownValue;
						else {
							m_DefaultValue = globalVariableSchemaTrl.Name + ".";
							if (globalVariableNameTrl == null)
								m_DefaultValue += unknownValue;
							else
								m_DefaultValue += globalVariableNameTrl.Name;
						}
						break;
				}
			}

			// Change events are raised even when nothing was built, so the grid refreshes after
			// every default-related edit.
			OnPropertiesUpdated (this, null);
			OnCommonUpdated (this, null);
		}

		#endregion Default Value

		#region Type Helpers

		/// <summary>
		/// Gets the list of parameter types for this instance.
		/// </summary>
		/// <returns></returns>
		private TrlCollection GetParamTypes () {
			// The cast must match the list type that ParamTypeList builds for the same function
			// kind; the PLSQL list and the general list are separate types.
			if (m_functionType == Quest.Toad.DB2.Doe.Function.FunctionProperties.FunctionTypeEnum.PLSQL)
				return ((SubroutinePLSQLParamTypeListTrl)ParamTypeList).GetTrls ();
			else
				return ((SubroutineParamTypeListTrl)ParamTypeList).GetTrls ();
		}

		#endregion Type Helpers

		#region Event Helpers

		/// <summary>
		/// Raises the CommonUpdated event.
		/// </summary>
		private void OnCommonUpdated (object sender, EventArgs args) {
			// Without a connection no handler runs, so edits made while the object is built
			// without a form raise no CommonUpdated.
			if (m_conn == null)
				return;

			EventHandler handler = (EventHandler)base.Events[commonUpdatedEvent];
			if (handler != null)
				handler (sender, args);
		}

		#endregion Event Helpers

		/// <summary>
		/// The grid's descriptor check is routed to the public name-based overload, so both paths
		/// apply the same rules.
		/// </summary>
		protected override bool PropertyFilter (PropertyDescriptor property) { return PropertyFilter (property.Name); }

		/// <summary>
		/// Property filter
		/// </summary>
		/// <param name="propertyName"> Property name. </param>
		/// <returns> True - if this property should be presented, False otherwise. </returns>
		public bool PropertyFilter (string propertyName) {
			SubroutineParamTypeTrl typeTrl = datatypeTrl as SubroutineParamTypeTrl;
			string datatypeCheck = m_Datatype.ToUpperInvariant ();
			// A parameter may take a default only on V97, in Input mode, and when its type is
			// DISTINCT TYPE or does not end in " TYPE". For example, INTEGER and REFERENCE
			// qualify, while ARRAY TYPE and ANCHORED TYPE do not.
			bool isUserType = m_IsV97 && paramMode == SubroutineZOS.ParmDirEnum.Input && (datatypeCheck == "DISTINCT TYPE" || datatypeCheck.EndsWith (" TYPE") == false);

			switch (propertyName) {
				case "paramMode": return m_functionForm.ShowDirection;
				case "lobUnit": return datatypeCheck.EndsWith ("LOB");
				case "asLocator":
					if (AsLocatorAllowed() == false)
						return false;
					if (datatypeCheck.EndsWith ("LOB"))
						return true;
					if (datatypeCheck != "DISTINCT TYPE")
						return false;

					if (typeTrl != null && typeTrl.Supports.ContainsKey (SubroutineParamTypeTrl.attribAslocator))
						return true;
					return false;

				// Size fields are shown only when the bound type's Supports dictionary lists the
				// matching attribute; with no bound type they are hidden.
				case "paramPrecision": return typeTrl != null && typeTrl.Supports.ContainsKey (SubroutineParamTypeTrl.attribPrecision);
				case "paramScale": return typeTrl != null && typeTrl.Supports.ContainsKey (SubroutineParamTypeTrl.attribScale);
				case "paramSize": return typeTrl != null && typeTrl.Supports.ContainsKey (SubroutineParamTypeTrl.attribLength);
				// Only CHARACTER and VARCHAR show the bit-data option in the grid.
				case "paramBitData": return datatypeCheck == "CHARACTER" || datatypeCheck == "VARCHAR";

				case "paramDefaultType": return isUserType;
				case "paramSystemDefault": return isUserType && paramDefaultType == ParameterDefaultTypeEnum.SysDefault;
				case "paramUserDefault": return isUserType && paramDefaultType == ParameterDefaultTypeEnum.UserDefault;
				case "GlobalVariableSchema":
				case "GlobalVariableName":
					return isUserType && paramDefaultType == ParameterDefaultTypeEnum.GlobalVariableDefault;

				case "AnchoredType": return m_IsV97 && datatypeCheck == "ANCHORED TYPE";
				case "DistinctTypeSchema":
				case "DistinctType":
					return datatypeCheck == "DISTINCT TYPE";
				case "StructuredTypeSchema":
				case "StructuredType":
					return (datatypeCheck == "STRUCTURED TYPE" || datatypeCheck == "REFERENCE");
				case "ArrayTypeSchema":
				case "ArrayTypeName":
					return m_IsV97 && datatypeCheck == "ARRAY TYPE";
				case "RowTypeSchema":
				case "RowTypeName":
					return m_IsV97 && datatypeCheck == "ROW TYPE";
				case "CursorTypeSchema":
				case "CursorTypeName":
					return m_IsV97 && datatypeCheck == "CURSOR TYPE";

				// Any property not named above is always shown.
				default:
					return true;
			}
		}

		/// <summary>
		/// Generates the SQL to represent this object's TYPE.
		/// </summary>
		/// <returns> A string build from the member data. </returns>
		public string BuildParameterSQL () {
			// The local lobUnit holds the unit suffix and hides the property of the same name.
			// Bytes, or any unit not listed, gives no suffix.
			string columnSQL = string.Empty, lobUnit = string.Empty;

			switch (m_LobUnit) {
				case SelectTypeControl.LOBUnits.KBytes: lobUnit = "K"; break;
				case SelectTypeControl.LOBUnits.MBytes: lobUnit = "M"; break;
				case SelectTypeControl.LOBUnits.GBytes: lobUnit = "G"; break;
			}


			// Normalize the datatype data first
			columnSQL = m_Datatype.ToUpperInvariant ();


			switch (m_Datatype.ToUpperInvariant ()) {
				// LOB types
				case "BLOB":
				case "CLOB":
				case "DBCLOB":
				case "NCLOB":
					// A LOB renders as name, size and unit, so a BLOB of 2 in KBytes gives
					// BLOB(2K). The locator clause is added only when AsLocatorAllowed holds and
					// the flag is set.
					columnSQL += "(" + paramSize.ToString () + lobUnit + ")";
					if (AsLocatorAllowed() && m_AsLocator)
						columnSQL += " as locator";
					break;

				// Descendant types for CHAR
				case "CHARACTER":
				case "VARCHAR":
					// VARCHAR of 100 with bit data gives VARCHAR(100) for bit data. Size is read
					// through paramSize, so it is 0 when the type lacks a length attribute.
					columnSQL += "(" + paramSize.ToString () + ")";
					if (paramBitData)
						columnSQL += " for bit data";
					break;

				// Descendant types for DECFLOAT
				case "DECFLOAT":
					columnSQL += "(" + paramPrecision.ToString () + ")";
					break;

				// Descendant types for DECIMAL
				case "DECIMAL":
				case "NUMERIC":
				case "NUMBER":
					// Precision and scale are joined with a comma and space, so precision 10 and
					// scale 2 give DECIMAL(10, 2).
					columnSQL += "(" + paramPrecision.ToString () + ", " + paramScale.ToString () + ")";
					break;

				// Descendant types for CHARACTER
				case "CHARACTER VARYING":
				case "GRAPHIC":		// Same as CHAR
				case "VARGRAPHIC":	// Same as VARCHAR
				case "LONG VARCHAR":
				case "LONG RAW":
				case "RAW":
				case "VARCHAR2":
				case "NVARCHAR":
				case "NVARCHAR2":
				case "FLOAT":
				case "NCHAR":
					columnSQL += "(" + paramSize.ToString () + ")";
					break;

				case "TIMESTAMP":
					// Precision 6 writes bare TIMESTAMP, and 0 does too where the type takes no
					// precision; for example 9 gives TIMESTAMP(9).
					SubroutineParamTypeTrl tsParam = datatypeTrl as SubroutineParamTypeTrl;
					if (paramPrecision != 6 && (paramPrecision > 0 || (tsParam != null && tsParam.SupportsAttribute (SubroutineParamTypeTrl.attribPrecision))))
						columnSQL += "(" + paramPrecision.ToString () + ")";
					break;


				case "DISTINCT TYPE":
					// User-defined types render as schema.name from the paired TRLs. An unchosen
					// name becomes ??? as in S.???, and the schema TRL must be set.
					if (DistinctType == null)
						columnSQL = DistinctTypeSchema.Name + "." + unknownValue;
					else
						columnSQL = DistinctTypeSchema.Name + "." + DistinctType.Name;

					SubroutineParamTypeTrl paramTypeTrl = datatypeTrl as SubroutineParamTypeTrl;
					if (paramTypeTrl != null && paramTypeTrl.Supports.ContainsKey (SubroutineParamTypeTrl.attribAslocator) && AsLocatorAllowed() && m_AsLocator)
						columnSQL += " as locator";
					break;

				case "STRUCTURED TYPE":
					if (StructuredType == null)
						columnSQL = StructuredTypeSchema.Name + "." + unknownValue;
					else
						columnSQL = StructuredTypeSchema.Name + "." + StructuredType.Name;
					break;
				case "REFERENCE":
					columnSQL = "REF(";
					if (StructuredType == null)
						columnSQL += StructuredTypeSchema.Name + "." + unknownValue;
					else
						columnSQL += StructuredTypeSchema.Name + "." + StructuredType.Name;
					columnSQL += ")";
					break;

				case "ANCHORED TYPE":
					// The anchored type's own ToString supplies the text. Without an anchored type
					// the uppercased name ANCHORED TYPE is left as is.
					if (AnchoredType == null)
						break;

					columnSQL = AnchoredType.ToString ();
					break;

				case "ARRAY TYPE":
					if (ArrayTypeName == null)
						columnSQL = ArrayTypeSchema.Name + "." + unknownValue;
					else
						columnSQL = ArrayTypeSchema.Name + "." + ArrayTypeName.Name;
					break;

				case "CURSOR TYPE":
					if (CursorTypeName == null)
						columnSQL = CursorTypeSchema.Name + "." + unknownValue;
					else
						columnSQL = CursorTypeSchema.Name + "." + CursorTypeName.Name;
					break;

				case "ROW TYPE":
					if (RowTypeName == null)
						columnSQL = RowTypeSchema.Name + "." + unknownValue;
					else
						columnSQL = RowTypeSchema.Name + "." + RowTypeName.Name;
					break;

				// Types with no size, such as INTEGER or DATE, render as their uppercased name
				// alone.
				default:
					// no length or other requirements are met
					break;
			}

			return columnSQL;
		}

		/// <summary>
		/// Build the EXTRA field for userdefined types.
		/// </summary>
		/// <returns> String to save to the EXTRA column. </returns>
		public string BuildExtra () {
			// Builds the saved type text for user-defined types. Each schema and name part goes
			// through DB2TrlParser.DoubleQuote and no size is included; built-in types fall
			// through to their uppercased name.
			string extra = string.Empty;

			switch (m_Datatype.ToUpperInvariant()) {
				case "DISTINCT TYPE":
					extra = DB2TrlParser.DoubleQuote (DistinctTypeSchema.Name) + ".";
					if (DistinctType == null)
						extra += unknownValue;
					else
						extra += DB2TrlParser.DoubleQuote (DistinctType.Name);
					break;
				case "STRUCTURED TYPE":
					extra = DB2TrlParser.DoubleQuote (StructuredTypeSchema.Name) + ".";
					if (StructuredType == null)
						extra += unknownValue;
					else
						extra += DB2TrlParser.DoubleQuote (StructuredType.Name);
					break;

				case "REFERENCE":
					extra = "REF(" + DB2TrlParser.DoubleQuote (StructuredTypeSchema.Name) + ".";
					if (StructuredType == null)
						extra += unknownValue;
					else
						extra += DB2TrlParser.DoubleQuote (StructuredType.Name);
					extra += ")";
					break;

				case "ANCHORED TYPE":
					extra += AnchoredType.ToString ();
					break;

				case "ARRAY TYPE":
					extra = DB2TrlParser.DoubleQuote (ArrayTypeSchema.Name) + ".";
					if (ArrayTypeName == null)
						extra += unknownValue;
					else
						extra += DB2TrlParser.DoubleQuote (ArrayTypeName.Name);
					break;
				case "CURSOR TYPE":
					extra = DB2TrlParser.DoubleQuote (CursorTypeSchema.Name) + ".";
					if (CursorTypeName == null)
						extra += unknownValue;
					else
						extra += DB2TrlParser.DoubleQuote (CursorTypeName.Name);
					break;

				case "ROW TYPE":
					extra = DB2TrlParser.DoubleQuote (RowTypeSchema.Name) + ".";
					if (RowTypeName == null)
						extra += unknownValue;
					else
						extra += DB2TrlParser.DoubleQuote (RowTypeName.Name);
					break;

				default:
					extra = m_Datatype.ToUpperInvariant();
					break;
			}

			return extra;
		}
		#region Compare

		/// <summary>
		/// Orders parameters by ordinal alone. Any argument that is not a ParameterProperties, null
		/// included, throws InvalidCastException.
		/// </summary>
		public int CompareTo (object obj) {
			if (obj is ParameterProperties == false)
				throw new InvalidCastException ("Sorting failed");
			ParameterProperties compareWith = (ParameterProperties)obj;
			return m_Ordinal.CompareTo (compareWith.m_Ordinal);
		}

		#endregion Compare

		/// <summary>
		/// Written wherever a schema or type name is still unchosen, in SQL text, saved text and
		/// global-variable defaults.
		/// </summary>
		private static string unknownValue = "???";

		/// <summary>
		/// Indicates if the AS LOCATOR clause is allowed.
		/// </summary>
		/// <returns>True if AS LOCATOR is allowed.</returns>
		public bool AsLocatorAllowed() {
			// The locator clause is allowed only for external scalar and table functions that have
			// function properties, are not both fenced and NO SQL, and are not OLEDB.
			if (m_functionType != FunctionProperties.FunctionTypeEnum.External_Scalar && m_functionType != FunctionProperties.FunctionTypeEnum.External_Table)
				return false;

			if (m_functionProperties == null)
				return false;

			if (m_functionProperties.Fenced && m_functionProperties.SQLData == FunctionProperties.DataAccessClass.NO_SQL)
				return false;

			if (m_functionProperties.FuncLanguage == FunctionProperties.Language.OLEDB)
				return false;

			return true;
		}

		/// <summary>
		/// Gets the properties, except Trls, from the existing objects.
		/// </summary>
		public void GetObjectProperties() {
			// Set the TRLs again, incase the ID was changed after creation
			string dummyPath = DummyTrl.Location;

			// Each live TRL's location is copied into its serialized string. A getter that
			// returned DummyTrl for an unused type is skipped by the path comparison, and because
			// each setter compares locations, the live TRL is normally kept.
			if (DatatypeTrl != null && DatatypeTrl.Location != dummyPath)
				DatatypeTrlLocation = DatatypeTrl.Location;

			if (DistinctTypeSchema != null && DistinctTypeSchema.Location != dummyPath)
				DistinctTypeSchemaTrlLocation = DistinctTypeSchema.Location;
			if (DistinctType != null && DistinctType.Location != dummyPath)
				DistinctTypeNameTrlLocation = DistinctType.Location;

			if (StructuredTypeSchema != null && StructuredTypeSchema.Location != dummyPath)
				StructuredTypeSchemaTrlLocation = StructuredTypeSchema.Location;
			if (StructuredType != null && StructuredType.Location != dummyPath)
				StructuredTypeNameTrlLocation = StructuredType.Location;

			if (ArrayTypeSchema != null && ArrayTypeSchema.Location != dummyPath)
				ArrayTypeSchemaTrlLocation = ArrayTypeSchema.Location;
			if (ArrayTypeName != null && ArrayTypeName.Location != dummyPath)
				ArrayTypeNameTrlLocation = ArrayTypeName.Location;

			if (CursorTypeSchema != null && CursorTypeSchema.Location != dummyPath)
				CursorTypeSchemaTrlLocation = CursorTypeSchema.Location;
			if (CursorTypeName != null && CursorTypeName.Location != dummyPath)
				CursorTypeNameTrlLocation = CursorTypeName.Location;

			if (RowTypeSchema != null && RowTypeSchema.Location != dummyPath)
				RowTypeSchemaTrlLocation = RowTypeSchema.Location;
			if (RowTypeName != null && RowTypeName.Location != dummyPath)
				RowTypeNameTrlLocation = RowTypeName.Location;

			// The anchored type's schema, object and column TRLs are copied into its own location
			// strings by the same rule.
			if (AnchoredType != null) {
				if (AnchoredType.TypeSchema != null && AnchoredType.TypeSchema.Location != dummyPath)
					AnchoredType.TypeSchemaTrlLocation = AnchoredType.TypeSchema.Location;
				if (AnchoredType.TypeTrl != null && AnchoredType.TypeTrl.Location != dummyPath)
					AnchoredType.TypeTrlLocation = AnchoredType.TypeTrl.Location;
				if (AnchoredType.TypeColumnTrl != null && AnchoredType.TypeColumnTrl.Location != dummyPath)
					AnchoredType.TypeColumnTrlLocation = AnchoredType.TypeColumnTrl.Location;
			}
		}

		#endregion Methods

		#region Enums

		/// <summary>
		/// How a parameter's default is supplied. The GlobalizedName attributes give the labels for
		/// each choice, and PropertyFilter and BuildDefaultValue switch on these values.
		/// </summary>
		public enum ParameterDefaultTypeEnum {
			[GlobalizedName ("None")]
			None = 0,
			[GlobalizedName ("Global Variable")]
			GlobalVariableDefault = 1,
			[GlobalizedName ("User Default")]
			UserDefault = 2,
			[GlobalizedName ("System Default")]
			SysDefault = 3,
		}

		#endregion Enums
	}
}
