/*
 * Holds the editable state of one routine parameter for a property grid and turns it into SQL
 * text. Each instance is tied to a procedure form, which supplies the procedure kind and the
 * connection. The connection's version sets flags that decide which data types and property rows
 * are offered. Setting the type through paramDatatype or DatatypeTrl re-derives length, precision
 * and unit, and the default-value setters all lead into BuildDefaultValue; most setters then raise
 * PropertiesUpdated and CommonUpdated. For XML, GetObjectProperties copies the live Trl objects
 * into plain location strings, whose setters rebuild the Trl objects on load; parameters sort by
 * ordinal.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

using Quest.FastData;
using Quest.Toad.Data;
using Quest.Toad.DB2;
namespace Quest.Toad.DB2.Doe.Procedure
{
	using GlobalizedProperties = Quest.Toad.GlobalizedProperties;

	/// <summary>
	/// Serializable, and comparable through CompareTo by ordinal alone, so a list of parameters can
	/// be sorted into ordinal order.
	/// </summary>
	[Serializable]
	public sealed class ParameterProperties : GlobalizedProperties.GlobalizedObject, IComparable
	{
		#region private variables

		/// <summary>
		/// Procedure kind copied from the owning procedure properties; it picks which type list
		/// ParamTypeList and GetParamTypes use, and for SOURCED it makes name and direction
		/// read-only.
		/// </summary>
		private ProcedureProperties.ProcedureTypeEnum m_procType;
		private string m_OriginalName;

		private string m_Name;
		private string m_Datatype;
		private Toad.DB2.Doe.SubroutineZOS.ParmDirEnum m_Mode;
		/// <summary>
		/// Default type and system default both start at None, so BuildDefaultValue yields an empty
		/// string until the user picks a default.
		/// </summary>
		private ParameterDefaultTypeEnum m_DefaultType = ParameterDefaultTypeEnum.None;
		private DB2.Doe.Table.ColumnSystemDefaultEnum m_SystemDefault = DB2.Doe.Table.ColumnSystemDefaultEnum.None;
		private string m_UserDefault;
		private string m_DefaultValue;
		/// <summary>
		/// Length and precision are coupled per type: the precision setter rewrites length for
		/// TIMESTAMP, DECFLOAT, the decimal types and others, and the length setter copies into
		/// precision for DECIMAL, NUMBER and NUMERIC.
		/// </summary>
		private long m_Length;
		private long m_Precision;
		private long m_Scale;
		private int m_Ordinal;
		private string m_Unit;
		private SelectTypeControl.LOBUnits m_LobUnit;
		private bool m_ForBitData;
		/// <summary>
		/// Text written in place of a schema or name not chosen yet, both in the default value and
		/// in generated SQL.
		/// </summary>
		private static string unknownValue = "???";

		/// <summary>
		/// Live Trl objects for the chosen data type and for the schema and name of each
		/// user-defined kind; their public properties carry XmlIgnore, so the location strings
		/// below carry them in XML instead.
		/// </summary>
		private Toad.Trl.ITrl datatypeTrl;
		private Toad.Trl.ITrl distinctTypeSchemaTrl;
		private Toad.Trl.ITrl distinctTypeNameTrl;
		private Toad.Trl.ITrl arrayTypeSchemaTrl;
		private Toad.Trl.ITrl arrayTypeNameTrl;
		private Toad.Trl.ITrl cursorTypeSchemaTrl;
		private Toad.Trl.ITrl cursorTypeNameTrl;
		private Toad.Trl.ITrl rowTypeSchemaTrl;
		private Toad.Trl.ITrl rowTypeNameTrl;
		/// <summary>
		/// Created in SetDefaults only when the connection passes the V97 check, or assigned
		/// through AnchoredTypeXML; RebuildAnchoredType requires it to be present.
		/// </summary>
		private AnchoredTypeProperties anchoredType;
		private Toad.Trl.ITrl globalVariableSchemaTrl;
		private Toad.Trl.ITrl globalVariableNameTrl;

		/// <summary>
		/// Connection for every Trl lookup; while it is null, SetDefaults does nothing and
		/// OnCommonUpdated calls no handler.
		/// </summary>
		private Quest.Toad.Db.IConnection m_conn;

		/// <summary>
		/// Readonly, so only a constructor sets it; the transient constructor leaves it null when
		/// no procedure form is loading a template.
		/// </summary>
		private readonly ProcedureForm m_procedureForm;
		private ProcedureProperties m_procedureProperties;

		private bool m_IsNew;

		/// <summary>
		/// Version flags recomputed by the Connection setter; all are false while there is no
		/// connection.
		/// </summary>
		private bool m_IsV9;
		private bool m_IsV97;
		private bool m_IsV95;

		/// <summary>
		/// Serialized Trl locations, filled from the live Trls by GetObjectProperties and turned
		/// back into Trl objects by the matching setters when loading.
		/// </summary>
		private string m_datatypeTrlLocation;
		private string m_distinctTypeSchemaTrlLocation;
		private string m_distinctTypeNameTrlLocation;
		private string m_arrayTypeSchemaTrlLocation;
		private string m_arrayTypeNameTrlLocation;
		private string m_cursorTypeSchemaTrlLocation;
		private string m_cursorTypeNameTrlLocation;
		private string m_rowTypeSchemaTrlLocation;
		private string m_rowTypeNameTrlLocation;
		private string m_globalVariableSchemaTrlLocation;
		private string m_globalVariableNameTrlLocation;

		#endregion private variables

		#region enums

		/// <summary>
		/// Source of an Input parameter's default value; the GlobalizedName attributes give the
		/// text shown in the grid.
		/// </summary>
		public enum ParameterDefaultTypeEnum
		{
			[GlobalizedProperties.GlobalizedName("None")]
			None,
			[GlobalizedProperties.GlobalizedName("Global Variable")]
			GlobalVariableDefault,
			[GlobalizedProperties.GlobalizedName("User Default")]
			UserDefault,
			[GlobalizedProperties.GlobalizedName("System Default")]
			SysDefault
		}

		#endregion enums

		#region events

		/// <summary>
		/// Static key under which CommonUpdated handlers are stored in the base class's Events
		/// list, shared by every instance.
		/// </summary>
		private static readonly object commonUpdatedEvent = new object();

		#endregion events

		#region ctors

		/// <summary>
		/// Order matters: ProcType and Connection must be set before SetDefaults, which builds the
		/// type list from the procedure kind and reads the version flags the Connection setter
		/// computes.
		/// </summary>
		public ParameterProperties(ProcedureForm form, bool bNew)
		{
			m_procedureForm = form;
			m_procedureProperties = m_procedureForm.Properties;

			m_procType = m_procedureProperties.ProcType;
			// Assigning through the property rather than the field also computes the version
			// flags.
			this.Connection = m_procedureForm.Connection;
			m_IsNew = bNew;
			this.SetDefaults();
		}

		//transient constructor
		public ParameterProperties()
		{
			//NOT for form, only for loading templates
			m_IsNew = true;

			// Borrows the connection of the first open procedure form that is loading a template.
			// ProcedureProperties stays null, so SetDefaults leaves the ordinal at zero;
			// m_procType keeps its default value; with no such form the connection stays null and
			// SetDefaults does nothing.
			List<DB2BaseDoeForm> forms = DB2BaseDoeForm.CurrentForms;
			foreach (DB2BaseDoeForm doe in forms)
			{
				if (doe is ProcedureForm && doe.LoadingTemplate)
				{
					m_procedureForm = (ProcedureForm)doe;
					Connection = m_procedureForm.Connection;
					break;
				}
			}

			this.SetDefaults();
		}

		#endregion ctors

		#region private functions

		/// <summary>
		/// Seeds the five schema Trls with the connection's last-used schema, gives a new parameter
		/// an INTEGER type of length 4 and the next ordinal, then selects the matching type Trl.
		/// Without a connection every step is skipped.
		/// </summary>
		private void SetDefaults()
		{
			if (m_conn != null)
			{
				// Every schema picker starts at the same location: the connection's schema Trl
				// location, a slash, and the encoded last schema name.
				string schemaPlaceholderLocation = m_conn.SchemaTrl.Location + "/" + Toad.Trl.TrlParser.Encode(m_conn.LastSchema);

				distinctTypeSchemaTrl = new Toad.DB2.Trl.Schema.SchemaTrl(schemaPlaceholderLocation, m_conn);
				arrayTypeSchemaTrl = new Toad.DB2.Trl.Schema.SchemaTrl(schemaPlaceholderLocation, m_conn);
				cursorTypeSchemaTrl = new Toad.DB2.Trl.Schema.SchemaTrl(schemaPlaceholderLocation, m_conn);
				rowTypeSchemaTrl = new Toad.DB2.Trl.Schema.SchemaTrl(schemaPlaceholderLocation, m_conn);
				globalVariableSchemaTrl = new Toad.DB2.Trl.Schema.SchemaTrl(schemaPlaceholderLocation, m_conn);

				if (m_IsNew)
				{
					m_Name = "";
					m_Datatype = "INTEGER";
					m_Length = 4;
					m_ForBitData = false;

					if (m_procedureProperties != null)
					{
						// The ordinal is the count before this parameter joins the list, so with
						// three existing parameters a new one gets ordinal 3 and sorts last under
						// CompareTo.
						m_Ordinal = m_procedureProperties.Parameters.Count;
					}
				}

				// Picks the type Trl by exact, case-sensitive name and assigns it through
				// DatatypeTrl, whose setter may rewrite length and precision and raises the update
				// events.
				Toad.Trl.TrlCollection trls = this.GetParamTypes();

				foreach (Toad.Trl.ITrl trl in trls)
				{
					if (trl.Name == m_Datatype)
					{
						this.DatatypeTrl = trl;
						break;
					}
				}
				
				// Same V97 condition under which PropertyFilter shows the AnchoredType row.
				if (m_IsV97)
				{
					this.anchoredType = new AnchoredTypeProperties(m_conn);
				}
			}
		}

		#endregion private functions

		#region public properties

		[Browsable(false)]
		[XmlIgnore]
		public Quest.Toad.Db.IConnection Connection
		{
			get { return m_conn; }
			// All three flags are cleared first, so assigning null leaves every version-gated type
			// and property row turned off.
			set
			{
				m_conn = value;

				m_IsV9 = m_IsV95 = m_IsV97 = false;

				if (m_conn != null)
				{
					m_IsV9 = m_conn.Version >= Constants.Versions.V9;
					m_IsV97 = m_conn.Version >= Constants.Versions.V97;
					m_IsV95 = m_conn.Version >= Constants.Versions.V95;
				}
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public bool IsNew
		{
			get { return m_IsNew; }
			set { m_IsNew = value; }
		}

		#region parameter properties

		[Browsable(false)]
		[XmlIgnore]
		public ProcedureProperties ProcedureProperties
		{
			get { return m_procedureProperties; }
			set { m_procedureProperties = value; }
		}

		/// <summary>
		/// Not marked XmlIgnore, unlike the connection and the owning properties, so a loaded
		/// parameter keeps its procedure kind.
		/// </summary>
		[Browsable(false)]
		public ProcedureProperties.ProcedureTypeEnum ProcType
		{
			get { return m_procType; }
			set { m_procType = value; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public string originalparamName
		{
			get { return m_OriginalName; }
			set { m_OriginalName = value; }
		}

		/// <summary>
		/// Always returned, unlike the other location properties. The setter rebuilds the type Trl
		/// only when none is held or its Location differs, so writing back the current Trl's own
		/// location changes nothing.
		/// </summary>
		[Browsable(false)]
		public string DatatypeTrlLocation
		{
			get { return m_datatypeTrlLocation; }
			set
			{
				m_datatypeTrlLocation = value;
				if (this.DatatypeTrl == null || this.DatatypeTrl.Location != m_datatypeTrlLocation)
				{
					this.DatatypeTrl = this.RebuildDataTypeTrl(m_datatypeTrlLocation);
				}
			}
		}

		/// <summary>
		/// Returns null unless the datatype is DISTINCT TYPE (compared case-insensitively), so only
		/// the active kind's location is written out. The setter goes through DistinctTypeSchema,
		/// which clears the chosen distinct type, so on load the name location has to be applied
		/// after this one.
		/// </summary>
		[Browsable(false)]
		public string DistinctTypeSchemaTrlLocation
		{
			get
			{
				if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "DISTINCT TYPE")
				{
					return null;
				}

				return m_distinctTypeSchemaTrlLocation;
			}
			set
			{
				m_distinctTypeSchemaTrlLocation = value;
				if (this.DistinctTypeSchema == null || this.DistinctTypeSchema.Location != m_distinctTypeSchemaTrlLocation)
				{
					this.DistinctTypeSchema = this.RebuildSchemaTrl(m_distinctTypeSchemaTrlLocation);
				}
			}
		}

		/// <summary>
		/// Rebuilds a distinct type Trl from the type, schema and object parts of the location via
		/// RebuildObjectTrl; an empty location or a missing connection gives null.
		/// </summary>
		[Browsable(false)]
		public string DistinctTypeNameTrlLocation
		{
			get
			{
				if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "DISTINCT TYPE")
				{
					return null;
				}

				return m_distinctTypeNameTrlLocation;
			}
			set
			{
				m_distinctTypeNameTrlLocation = value;
				if (this.DistinctType == null || this.DistinctType.Location != m_distinctTypeNameTrlLocation)
				{
					this.DistinctType = this.RebuildObjectTrl(m_distinctTypeNameTrlLocation, RebuildType.UDDT);
				}
			}
		}

		/// <summary>
		/// Same pattern as the distinct type pair, keyed on ARRAY TYPE; a rebuilt schema also
		/// clears the array type name.
		/// </summary>
		[Browsable(false)]
		public string ArrayTypeSchemaTrlLocation
		{
			get
			{
				if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "ARRAY TYPE")
				{
					return null;
				}

				return m_arrayTypeSchemaTrlLocation;
			}
			set
			{
				m_arrayTypeSchemaTrlLocation = value;
				if (this.ArrayTypeSchema == null || this.ArrayTypeSchema.Location != m_arrayTypeSchemaTrlLocation)
				{
					this.ArrayTypeSchema = this.RebuildSchemaTrl(m_arrayTypeSchemaTrlLocation);
				}
			}
		}

		/// <summary>
		/// Rebuilt as an array type Trl through RebuildObjectTrl.
		/// </summary>
		[Browsable(false)]
		public string ArrayTypeNameTrlLocation
		{
			get
			{
				if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "ARRAY TYPE")
				{
					return null;
				}

				return m_arrayTypeNameTrlLocation;
			}
			set
			{
				m_arrayTypeNameTrlLocation = value;
				if (this.ArrayTypeName == null || this.ArrayTypeName.Location != m_arrayTypeNameTrlLocation)
				{
					this.ArrayTypeName = this.RebuildObjectTrl(m_arrayTypeNameTrlLocation, RebuildType.Array);
				}
			}
		}

		/// <summary>
		/// Same pattern keyed on CURSOR TYPE; a rebuilt schema clears the cursor type name.
		/// </summary>
		[Browsable(false)]
		public string CursorTypeSchemaTrlLocation
		{
			get
			{
				if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "CURSOR TYPE")
				{
					return null;
				}

				return m_cursorTypeSchemaTrlLocation;
			}
			set
			{
				m_cursorTypeSchemaTrlLocation = value;
				if (this.CursorTypeSchema == null || this.CursorTypeSchema.Location != m_cursorTypeSchemaTrlLocation)
				{
					this.CursorTypeSchema = this.RebuildSchemaTrl(m_cursorTypeSchemaTrlLocation);
				}
			}
		}

		/// <summary>
		/// Rebuilt as a cursor type Trl through RebuildObjectTrl.
		/// </summary>
		[Browsable(false)]
		public string CursorTypeNameTrlLocation
		{
			get
			{
				if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "CURSOR TYPE")
				{
					return null;
				}

				return m_cursorTypeNameTrlLocation;
			}
			set
			{
				m_cursorTypeNameTrlLocation = value;
				if (this.CursorTypeName == null || this.CursorTypeName.Location != m_cursorTypeNameTrlLocation)
				{
					this.CursorTypeName = this.RebuildObjectTrl(m_cursorTypeNameTrlLocation, RebuildType.Cursor);
				}
			}
		}

		/// <summary>
		/// Same pattern keyed on ROW TYPE; a rebuilt schema clears the row type name.
		/// </summary>
		[Browsable(false)]
		public string RowTypeSchemaTrlLocation
		{
			get
			{
				if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "ROW TYPE")
				{
					return null;
				}

				return m_rowTypeSchemaTrlLocation;
			}
			set
			{
				m_rowTypeSchemaTrlLocation = value;
				if (this.RowTypeSchema == null || this.RowTypeSchema.Location != m_rowTypeSchemaTrlLocation)
				{
					this.RowTypeSchema = this.RebuildSchemaTrl(m_rowTypeSchemaTrlLocation);
				}
			}
		}

		/// <summary>
		/// Rebuilt as a row type Trl through RebuildObjectTrl.
		/// </summary>
		[Browsable(false)]
		public string RowTypeNameTrlLocation
		{
			get
			{
				if (m_Datatype == null || m_Datatype.ToUpperInvariant() != "ROW TYPE")
				{
					return null;
				}

				return m_rowTypeNameTrlLocation;
			}
			set
			{
				m_rowTypeNameTrlLocation = value;
				if (this.RowTypeName == null || this.RowTypeName.Location != m_rowTypeNameTrlLocation)
				{
					this.RowTypeName = this.RebuildObjectTrl(m_rowTypeNameTrlLocation, RebuildType.Row);
				}
			}
		}

		/// <summary>
		/// Keyed on the default type rather than the datatype: null unless the default is a global
		/// variable.
		/// </summary>
		[Browsable(false)]
		public string GlobalVariableSchemaTrlLocation
		{
			get
			{
				if (m_DefaultType != ParameterDefaultTypeEnum.GlobalVariableDefault)
				{
					return null;
				}

				return m_globalVariableSchemaTrlLocation;
			}
			set
			{
				m_globalVariableSchemaTrlLocation = value;
				if (this.GlobalVariableSchema == null || this.GlobalVariableSchema.Location != m_globalVariableSchemaTrlLocation)
				{
					this.GlobalVariableSchema = this.RebuildSchemaTrl(m_globalVariableSchemaTrlLocation);
				}
			}
		}

		/// <summary>
		/// Rebuilt as a global variable Trl through RebuildObjectTrl.
		/// </summary>
		[Browsable(false)]
		public string GlobalVariableNameTrlLocation
		{
			get
			{
				if (m_DefaultType != ParameterDefaultTypeEnum.GlobalVariableDefault)
				{
					return null;
				}

				return m_globalVariableNameTrlLocation;
			}
			set
			{
				m_globalVariableNameTrlLocation = value;
				if (this.GlobalVariableName == null || this.GlobalVariableName.Location != m_globalVariableNameTrlLocation)
				{
					this.GlobalVariableName = this.RebuildObjectTrl(m_globalVariableNameTrlLocation, RebuildType.GlobalVariable);
				}
			}
		}

		/// <summary>
		/// Any direction other than Input clears the default type and system default and rebuilds
		/// the default value, which then comes out empty; switching back to Input does not restore
		/// them.
		/// </summary>
		[GlobalizedProperties.GlobalizedName("Direction")]
		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.PropertyOrder(0)]
		[GlobalizedProperties.PropertyChange(true)]
		public Toad.DB2.Doe.SubroutineZOS.ParmDirEnum paramMode
		{
			get { return m_Mode; }
			set
			{
				m_Mode = value;
				if (m_Mode != Toad.DB2.Doe.SubroutineZOS.ParmDirEnum.Input)
				{
					m_DefaultType = ParameterDefaultTypeEnum.None;
					m_SystemDefault = Toad.DB2.Doe.Table.ColumnSystemDefaultEnum.None;
					BuildDefaultValue();
				}
			}
		}

		/// <summary>
		/// Raises only CommonUpdated.
		/// </summary>
		[GlobalizedProperties.GlobalizedName("Name")]
		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.PropertyOrder(1)]
		[GlobalizedProperties.PropertyChange(true)]
		public string paramName
		{
			get { return m_Name; }
			set
			{
				m_Name = value;
				this.OnCommonUpdated(this, null);
			}
		}

		[Browsable(false)]
		[GlobalizedProperties.PropertyChange(true)]
		[XmlIgnore]
		public string paramDatatype
		{
			get { return m_Datatype; }
			// Does nothing when the value is unchanged. Otherwise the name is stored first and
			// then matched exactly against the current type list; with no match DatatypeTrl keeps
			// its previous value.
			set
			{
				if (m_Datatype != value)
				{
					m_Datatype = value;

					Toad.Trl.TrlCollection trls = this.GetParamTypes();

					foreach (Toad.Trl.ITrl trl in trls)
					{
						if (trl.Name == m_Datatype)
						{
							this.DatatypeTrl = trl;
							break;
						}
					}
					this.OnCommonUpdated(this, null);
				}
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl ParamTypeList
		{
			// Builds a new list Trl on every read, chosen by procedure kind: PLSQL and SOURCED get
			// their own list classes, every other kind the general list with table-like types left
			// out. Each location is the connection's type Trl location plus a kind-specific
			// suffix.
			get
			{
				if (m_procType == ProcedureProperties.ProcedureTypeEnum.PLSQL)
				{
					return new Toad.DB2.Trl.Subroutine.SubroutinePLSQLParamTypeListTrl(m_conn.TypeTrl.Location + "PLSQLPARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", m_conn);
				}
				else if (m_procType == ProcedureProperties.ProcedureTypeEnum.SOURCED)
				{
					return new Toad.DB2.Trl.Subroutine.SubroutineFederatedParamTypeListTrl(m_conn.TypeTrl.Location + "FEDERATEDPARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", m_conn);
				}
				else
				{
					Toad.DB2.Trl.Subroutine.SubroutineParamTypeListTrl paraTypelistTrl = new Toad.DB2.Trl.Subroutine.SubroutineParamTypeListTrl(m_conn.TypeTrl.Location + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", m_conn);
					paraTypelistTrl.IncludeTableLike = false;

					// Only SQLPL and EXTERNAL change the inclusion flags; any other kind keeps the
					// general list's own settings apart from table-like types.
					switch (m_procType)
					{
						case ProcedureProperties.ProcedureTypeEnum.SQLPL:
							{
								// SQLPL always allows distinct types; boolean, cursor, array,
								// cursor type, row type and anchored types also need the V97
								// check.
								paraTypelistTrl.IncludeDistinctType = true;

								if (m_IsV97)
								{
									paraTypelistTrl.IncludeBoolean = true;
									paraTypelistTrl.IncludeCursor = true;
									paraTypelistTrl.IncludeArrayType = true;
									paraTypelistTrl.IncludeCursorType = true;
									paraTypelistTrl.IncludeRowType = true;
									paraTypelistTrl.IncludeAnchoredType = true;
								}
								break;
							}
						case ProcedureProperties.ProcedureTypeEnum.EXTERNAL:
							{
								paraTypelistTrl.IncludeDistinctType = false;
								// Array types need the V95 check and, when procedure properties
								// are known, both JAVA language and JAVA parameter style; with no
								// procedure properties they are allowed.
								if (m_IsV95)
								{
									//ARRAY_TYPE is only support for DB2 Version 9.5 or later, on for JAVA procedure.
									if (m_procedureProperties == null || (m_procedureProperties.ProcLanguage == Doe.Procedure.ProcedureProperties.Language.JAVA && m_procedureProperties.ParamStyleType == Doe.Procedure.ProcedureProperties.ParamStyle.JAVA))
									{
										paraTypelistTrl.IncludeArrayType = true;
									}
								}
								break;
							}
					}

					return paraTypelistTrl;
				}
			}
		}

		[GlobalizedProperties.GlobalizedName("Type")]
		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.PropertyOrder(2)]
		[GlobalizedProperties.PropertyChange(true)]
		[GlobalizedProperties.TrlEditor("ParamTypeList", GlobalizedProperties.TrlDisplayType.Name, null, null, true)]
		[Editor(typeof(GlobalizedProperties.TrlEditor), typeof(UITypeEditor))]
		[XmlIgnore]
		public Toad.Trl.ITrl DatatypeTrl
		{
			get { return datatypeTrl; }
			// Accepts only SubroutineParamTypeTrl values; null, any other Trl class, or a Trl at
			// the current Location is ignored and raises no event.
			set
			{
				Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl trl = value as Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl;
				if (trl != null && (datatypeTrl == null || datatypeTrl.Location != trl.Location))
				{
					// When the old and new types differ in DTLengthType, length, precision and LOB
					// unit are reset, so a size measured one way is not carried into a type
					// measured another way.
					if (datatypeTrl != null && ((Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl)datatypeTrl).DTLengthType != trl.DTLengthType)
					{
						m_Length = 0;
						m_Precision = 0;
						m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
					}

					// The field is assigned before paramPrecision is called below, because that
					// setter checks the new type's precision support and switches on the new
					// m_Datatype.
					datatypeTrl = value;
					m_Datatype = datatypeTrl.Name;

					// PrecisionBased types take the type's default precision through
					// paramPrecision, which clamps it and derives the length; LengthBased types
					// take the default length as is.
					if (trl.DTLengthType == Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.LengthType.PrecisionBased)
					{
						this.paramPrecision = trl.DTPrecision;
					}
					else if (trl.DTLengthType == Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.LengthType.LengthBased)
					{
						m_Length = trl.DTLength;
					}
					else if (trl.DTLengthType != Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.LengthType.NA)
					{
						if (trl.SupportsAttribute(Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.attribPrecision) && m_Precision == 0)
						{
							this.paramPrecision = trl.DTPrecision;
						}
						else if (trl.SupportsAttribute(Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.attribLength) && m_Length == 0)
						{
							m_Length = trl.DTLength;
							m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
							if (trl.SupportsAttribute(Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.attribUnit))
							{
								Toad.DB2.Doe.Function.FunctionForm.XlateLength((int)m_Length, out m_Length, out m_LobUnit);
							}
						}
					}

					this.OnPropertiesUpdated(this, null);
					this.OnCommonUpdated(this, null);
				}
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl SchemaList
		{
			// Source list for the schema pickers named by the TrlEditor attributes below.
			get { return m_conn.SchemaTrl; }
		}

		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.GlobalizedName("Distinct type schema")]
		[GlobalizedProperties.PropertyChange(true)]
		[GlobalizedProperties.PropertyOrder(3)]
		[GlobalizedProperties.TrlEditor("SchemaList")]
		[Editor(typeof(GlobalizedProperties.TrlEditor), typeof(UITypeEditor))]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl DistinctTypeSchema
		{
			get { return distinctTypeSchemaTrl; }
			set
			{
				// A null on either side or a different Location counts as a change; each change
				// clears the chosen distinct type so a name from the old schema is not kept.
				if (distinctTypeSchemaTrl == null || value == null || distinctTypeSchemaTrl.Location != value.Location)
				{
					distinctTypeSchemaTrl = value;
					distinctTypeNameTrl = null;
					this.BuildColumnSQL();
					this.OnPropertiesUpdated(this, null);
					this.OnCommonUpdated(this, null);
				}
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl DistinctTypeList
		{
			get
			{
				if (distinctTypeSchemaTrl == null)
				{
					return null;
				}
				else
				{
					// Reparses the schema Trl: its schema name sits in the object slot, so it is
					// moved into the schema slot, the object cleared and the type set to
					// SUBROUTINEPARAMDT, giving the distinct types of that schema.
					Toad.Trl.TrlParser parser = new Toad.Trl.TrlParser(distinctTypeSchemaTrl);
					parser.Type = "SUBROUTINEPARAMDT";
					parser.Schema = parser.DatabaseObject;
					parser.DatabaseObject = null;
					return new Toad.DB2.Trl.Subroutine.SubroutineParamTypeDTListTrl(parser.Trl, m_conn);
				}
			}
		}

		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.GlobalizedName("Distinct type name")]
		[GlobalizedProperties.PropertyOrder(4)]
		[GlobalizedProperties.TrlEditor("DistinctTypeList", GlobalizedProperties.TrlDisplayType.Name, false)]
		[GlobalizedProperties.Required(typeof(GlobalizedProperties.TrlEditor))]
		[Editor(typeof(GlobalizedProperties.RequiredEditor), typeof(UITypeEditor))]
		[XmlIgnore]
		public Toad.Trl.ITrl DistinctType
		{
			get
			{
				// Returns DummyTrl when the datatype is not DISTINCT TYPE, the chosen Trl when one
				// is set and not equal to DummyTrl, and null otherwise, so only a distinct-type
				// parameter with no name chosen reads as null.
				if (m_Datatype.ToUpperInvariant() != "DISTINCT TYPE")
				{
					return DummyTrl;
				}

				if (distinctTypeNameTrl != null && !distinctTypeNameTrl.Equals(DummyTrl))
				{
					return distinctTypeNameTrl;
				}
				else
				{
					return null;
				}
			}
			// Reads the chosen type's PROPERTIES table. When row zero names a SYSIBM source ending
			// in LOB, the parameter type's Supports is replaced by a dictionary holding only the
			// locator attribute, so PropertyFilter, which tests Supports keys, then hides the
			// size, precision and scale rows.
			set
			{
				distinctTypeNameTrl = value;
				// The locator option is only kept while the chosen distinct type is LOB-based.
				Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.DropLocator(datatypeTrl);
				if (distinctTypeNameTrl != null)
				{
					Toad.DB2.Trl.DistinctType.DistinctTypePropertyTrl propertyTrl = new Toad.DB2.Trl.DistinctType.DistinctTypePropertyTrl(distinctTypeNameTrl.Location + "/PROPERTIES", m_conn);
					FastTable table = propertyTrl.FastTable;
					if (table != null && table.Rows.Count >= 1)
					{
						int indexSchema;
						if ((indexSchema = table.Columns.IndexOf("SOURCESCHEMA")) >= 0)
						{
							int indexName;
							if ((indexName = table.Columns.IndexOf("SOURCENAME")) >= 0)
							{
								// Values are trimmed at the end before comparing, so trailing
								// blanks in the table values do not defeat the match.
								string sourceSchemaValue = table.Rows[0][indexSchema].ToString().TrimEnd();
								string sourceNameValue = table.Rows[0][indexName].ToString().TrimEnd();
								if (sourceSchemaValue == "SYSIBM" && sourceNameValue.EndsWith("LOB"))
								{
									Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl paramTypeTrl = datatypeTrl as Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl;
									if (paramTypeTrl != null)
									{
										paramTypeTrl.Supports = new StringDictionary();
										paramTypeTrl.Supports.Add(Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.attribAslocator, null);
									}
								}
							}
						}
					}
				}

				this.BuildColumnSQL();
				this.OnPropertiesUpdated(this, null);
				this.OnCommonUpdated(this, null);
			}
		}

		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.GlobalizedName("Array type schema")]
		[GlobalizedProperties.PropertyChange(true)]
		[GlobalizedProperties.PropertyOrder(5)]
		[GlobalizedProperties.TrlEditor("SchemaList")]
		[Editor(typeof(GlobalizedProperties.TrlEditor), typeof(UITypeEditor))]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl ArrayTypeSchema
		{
			get { return arrayTypeSchemaTrl; }
			set
			{
				// Same rule as DistinctTypeSchema: a changed or null schema clears the chosen
				// array type.
				if (arrayTypeSchemaTrl == null || value == null || arrayTypeSchemaTrl.Location != value.Location)
				{
					arrayTypeSchemaTrl = value;
					arrayTypeNameTrl = null;
					this.BuildColumnSQL();
					this.OnPropertiesUpdated(this, null);
					this.OnCommonUpdated(this, null);
				}
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl ArrayTypeList
		{
			get
			{
				// Unlike DistinctTypeList, the list is built from the connection and the moved
				// schema name alone.
				if (arrayTypeSchemaTrl == null)
				{
					return null;
				}
				else
				{
					Toad.Trl.TrlParser parser = new Toad.Trl.TrlParser(arrayTypeSchemaTrl);
					parser.Type = "ARRAYTYPE";
					parser.Schema = parser.DatabaseObject;
					parser.DatabaseObject = null;
					return new Toad.DB2.Trl.ArrayType.ArrayTypeListTrl(m_conn, parser.Schema);
				}
			}
		}

		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.GlobalizedName("Array type name")]
		[GlobalizedProperties.PropertyOrder(6)]
		[GlobalizedProperties.TrlEditor("ArrayTypeList", GlobalizedProperties.TrlDisplayType.Name, false)]
		[GlobalizedProperties.Required(typeof(GlobalizedProperties.TrlEditor))]
		[Editor(typeof(GlobalizedProperties.RequiredEditor), typeof(UITypeEditor))]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl ArrayTypeName
		{
			get
			{
				// Same three-way result as DistinctType, keyed on ARRAY TYPE; the setter has no
				// change check and always rebuilds.
				if (m_Datatype.ToUpperInvariant() != "ARRAY TYPE")
				{
					return DummyTrl;
				}

				if (arrayTypeNameTrl != null && !arrayTypeNameTrl.Equals(DummyTrl))
				{
					return arrayTypeNameTrl;
				}
				else
				{
					return null;
				}
			}
			set
			{
				arrayTypeNameTrl = value;
				this.BuildColumnSQL();
				this.OnPropertiesUpdated(this, null);
				this.OnCommonUpdated(this, null);
			}
		}

		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.GlobalizedName("Cursor type schema")]
		[GlobalizedProperties.PropertyChange(true)]
		[GlobalizedProperties.PropertyOrder(7)]
		[GlobalizedProperties.TrlEditor("SchemaList")]
		[Editor(typeof(GlobalizedProperties.TrlEditor), typeof(UITypeEditor))]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl CursorTypeSchema
		{
			get { return cursorTypeSchemaTrl; }
			set
			{
				// Same rule as DistinctTypeSchema: a changed or null schema clears the chosen
				// cursor type.
				if (cursorTypeSchemaTrl == null || value == null || cursorTypeSchemaTrl.Location != value.Location)
				{
					cursorTypeSchemaTrl = value;
					cursorTypeNameTrl = null;
					this.BuildColumnSQL();
					this.OnPropertiesUpdated(this, null);
					this.OnCommonUpdated(this, null);
				}
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl CursorTypeList
		{
			get
			{
				// Built from the connection and the schema name moved out of the object slot, as
				// for array types.
				if (cursorTypeSchemaTrl == null)
				{
					return null;
				}
				else
				{
					Toad.Trl.TrlParser parser = new Toad.Trl.TrlParser(cursorTypeSchemaTrl);
					parser.Type = "CURSORTYPE";
					parser.Schema = parser.DatabaseObject;
					parser.DatabaseObject = null;
					return new Toad.DB2.Trl.CursorType.CursorTypeListTrl(m_conn, parser.Schema);
				}
			}
		}

		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.GlobalizedName("Cursor type name")]
		[GlobalizedProperties.PropertyOrder(8)]
		[GlobalizedProperties.TrlEditor("CursorTypeList", GlobalizedProperties.TrlDisplayType.Name, false)]
		[GlobalizedProperties.Required(typeof(GlobalizedProperties.TrlEditor))]
		[Editor(typeof(GlobalizedProperties.RequiredEditor), typeof(UITypeEditor))]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl CursorTypeName
		{
			get
			{
				// Same three-way result as DistinctType, keyed on CURSOR TYPE.
				if (m_Datatype.ToUpperInvariant() != "CURSOR TYPE")
				{
					return DummyTrl;
				}

				if (cursorTypeNameTrl != null && !cursorTypeNameTrl.Equals(DummyTrl))
				{
					return cursorTypeNameTrl;
				}
				else
				{
					return null;
				}
			}
			set
			{
				cursorTypeNameTrl = value;
				this.BuildColumnSQL();
				this.OnPropertiesUpdated(this, null);
				this.OnCommonUpdated(this, null);
			}
		}

		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.GlobalizedName("Row type schema")]
		[GlobalizedProperties.PropertyChange(true)]
		[GlobalizedProperties.PropertyOrder(9)]
		[GlobalizedProperties.TrlEditor("SchemaList")]
		[Editor(typeof(GlobalizedProperties.TrlEditor), typeof(UITypeEditor))]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl RowTypeSchema
		{
			get { return rowTypeSchemaTrl; }
			set
			{
				// Same rule as DistinctTypeSchema: a changed or null schema clears the chosen row
				// type.
				if (rowTypeSchemaTrl == null || value == null || rowTypeSchemaTrl.Location != value.Location)
				{
					rowTypeSchemaTrl = value;
					rowTypeNameTrl = null;
					this.BuildColumnSQL();
					this.OnPropertiesUpdated(this, null);
					this.OnCommonUpdated(this, null);
				}
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl RowTypeList
		{
			get
			{
				// Built from the connection and the schema name moved out of the object slot, as
				// for array types.
				if (rowTypeSchemaTrl == null)
				{
					return null;
				}
				else
				{
					Toad.Trl.TrlParser parser = new Toad.Trl.TrlParser(rowTypeSchemaTrl);
					parser.Type = "ROWTYPE";
					parser.Schema = parser.DatabaseObject;
					parser.DatabaseObject = null;
					return new Toad.DB2.Trl.RowType.RowTypeListTrl(m_conn, parser.Schema);
				}
			}
		}

		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.GlobalizedName("Row type name")]
		[GlobalizedProperties.PropertyOrder(10)]
		[GlobalizedProperties.TrlEditor("RowTypeList", GlobalizedProperties.TrlDisplayType.Name, false)]
		[GlobalizedProperties.Required(typeof(GlobalizedProperties.TrlEditor))]
		[Editor(typeof(GlobalizedProperties.RequiredEditor), typeof(UITypeEditor))]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl RowTypeName
		{
			get
			{
				// Same three-way result as DistinctType, keyed on ROW TYPE.
				if (m_Datatype.ToUpperInvariant() != "ROW TYPE")
				{
					return DummyTrl;
				}

				if (rowTypeNameTrl != null && !rowTypeNameTrl.Equals(DummyTrl))
				{
					return rowTypeNameTrl;
				}
				else
				{
					return null;
				}
			}
			set
			{
				rowTypeNameTrl = value;
				this.BuildColumnSQL();
				this.OnPropertiesUpdated(this, null);
				this.OnCommonUpdated(this, null);
			}
		}

		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.GlobalizedName("Anchored type")]
		[GlobalizedProperties.PropertyOrder(11)]
		[XmlIgnore]
		public AnchoredTypeProperties AnchoredType
		{
			// Null unless the datatype is ANCHORED TYPE; otherwise the object itself is returned,
			// so changes made through it apply to this parameter.
			get
			{
				if (m_Datatype.ToUpperInvariant() != "ANCHORED TYPE")
				{
					return null;
				}

				return anchoredType;
			}
		}

		[Browsable(false)]
		public AnchoredTypeProperties AnchoredTypeXML
		{
			// new added for XMLSerializer.
			get
			{
				// Serialized form of AnchoredType: the getter writes it only for ANCHORED TYPE
				// parameters, and the setter stores whatever the serializer supplies, replacing
				// any instance made in SetDefaults.
				if (m_Datatype.ToUpperInvariant() != "ANCHORED TYPE")
				{
					return null;
				}

				return anchoredType;
			}
			set
			{
				anchoredType = value;
			}
		}

		[GlobalizedProperties.GlobalizedName("For bit data")]
		[GlobalizedProperties.GlobalizedCategory("\t\tCommon")]
		[GlobalizedProperties.PropertyOrder(12)]
		public bool paramBitData
		{
			// Reads true only for CHARACTER, VARCHAR or CHAR with the flag set; on any other type
			// the setter ignores the value, and a flag set earlier reads false once the type
			// becomes, for example, INTEGER.
			get { return (m_Datatype.ToUpperInvariant() == "CHARACTER" || m_Datatype.ToUpperInvariant() == "VARCHAR" || m_Datatype.ToUpperInvariant() == "CHAR") && m_ForBitData; }
			set
			{
				if (m_Datatype.ToUpperInvariant() == "CHARACTER" || m_Datatype.ToUpperInvariant() == "VARCHAR" || m_Datatype.ToUpperInvariant() == "CHAR")
				{
					m_ForBitData = value;
					this.OnCommonUpdated(this, null);
				}
			}
		}

		/// <summary>
		/// Restores the type and, for the four user-defined kinds, the schema and name Trls from
		/// plain names. It writes the fields directly, bypassing the setters, so length and
		/// precision stay as they are, names are not cleared and only one PropertiesUpdated event
		/// fires. If no type has exactly that name, the previous type Trl stays.
		/// </summary>
		public void RebuildTypeTrls(Toad.Trl.TrlParser parser, string DataTypeValue, string SchemaValue, string TypeValue)
		{
			Toad.Trl.TrlCollection trls = this.GetParamTypes();
			foreach (Toad.Trl.ITrl trl in trls)
			{
				if (trl.Name == DataTypeValue)
				{
					this.datatypeTrl = trl;
					break;
				}
			}

			// Only the four user-defined kinds have extra Trls to restore; any other type name
			// just sets the type Trl.
			switch (DataTypeValue.ToUpperInvariant())
			{
				case "DISTINCT TYPE":
					{
						// An empty schema falls back to the name of the schema Trl already held,
						// which SetDefaults seeded with the connection's last schema.
						if (string.IsNullOrEmpty(SchemaValue))
						{
							SchemaValue = this.DistinctTypeSchema.Name;
						}
						this.distinctTypeSchemaTrl = new Quest.Toad.DB2.Trl.Schema.SchemaTrl(m_conn.SchemaTrl.Location + "/" + Quest.Toad.Trl.TrlParser.Encode(SchemaValue.TrimEnd()), m_conn);

						// Name locations join the parser's base Trl, the encoded type keyword,
						// schema and name, each trimmed at the end; an empty name leaves no type
						// chosen.
						if (string.IsNullOrEmpty(TypeValue))
						{
							this.distinctTypeNameTrl = null;
						}
						else
						{
							this.distinctTypeNameTrl = new Quest.Toad.DB2.Trl.DistinctType.DistinctTypeTrl(parser.BaseTrl + "/" + Quest.Toad.Trl.TrlParser.Encode("DISTINCTTYPE") + "/" + Quest.Toad.Trl.TrlParser.Encode(SchemaValue.TrimEnd()) + "/" + Quest.Toad.Trl.TrlParser.Encode(TypeValue.TrimEnd()), m_conn);
						}
						break;
					}
				case "ARRAY TYPE":
					{
						if (string.IsNullOrEmpty(SchemaValue))
						{
							SchemaValue = this.ArrayTypeSchema.Name;
						}
						this.arrayTypeSchemaTrl = new Quest.Toad.DB2.Trl.Schema.SchemaTrl(m_conn.SchemaTrl.Location + "/" + Quest.Toad.Trl.TrlParser.Encode(SchemaValue.TrimEnd()), m_conn);

						if (string.IsNullOrEmpty(TypeValue))
						{
							this.arrayTypeNameTrl = null;
						}
						else
						{
							this.arrayTypeNameTrl = new Quest.Toad.DB2.Trl.ArrayType.ArrayTypeTrl(parser.BaseTrl + "/" + Quest.Toad.Trl.TrlParser.Encode("ARRAYTYPE") + "/" + Quest.Toad.Trl.TrlParser.Encode(SchemaValue.TrimEnd()) + "/" + Quest.Toad.Trl.TrlParser.Encode(TypeValue.TrimEnd()), m_conn);
						}
						break;
					}
				case "CURSOR TYPE":
					{
						if (string.IsNullOrEmpty(SchemaValue))
						{
							SchemaValue = this.CursorTypeSchema.Name;

						}
						this.cursorTypeSchemaTrl = new Quest.Toad.DB2.Trl.Schema.SchemaTrl(m_conn.SchemaTrl.Location + "/" + Quest.Toad.Trl.TrlParser.Encode(SchemaValue.TrimEnd()), m_conn);

						if (string.IsNullOrEmpty(TypeValue))
						{
							this.cursorTypeNameTrl = null;
						}
						else
						{
							this.cursorTypeNameTrl = new Quest.Toad.DB2.Trl.CursorType.CursorTypeTrl(parser.BaseTrl + "/" + Quest.Toad.Trl.TrlParser.Encode("CURSORTYPE") + "/" + Quest.Toad.Trl.TrlParser.Encode(SchemaValue.TrimEnd()) + "/" + Quest.Toad.Trl.TrlParser.Encode(TypeValue.TrimEnd()), m_conn);
						}
						break;
					}
				case "ROW TYPE":
					{
						if (string.IsNullOrEmpty(SchemaValue))
						{
							SchemaValue = this.RowTypeSchema.Name;
						}
						this.rowTypeSchemaTrl = new Quest.Toad.DB2.Trl.Schema.SchemaTrl(m_conn.SchemaTrl.Location + "/" + Quest.Toad.Trl.TrlParser.Encode(SchemaValue.TrimEnd()), m_conn);

						if (string.IsNullOrEmpty(TypeValue))
						{
							this.rowTypeNameTrl = null;
						}
						else
						{
							this.rowTypeNameTrl = new Quest.Toad.DB2.Trl.RowType.RowTypeTrl(parser.BaseTrl + "/" + Quest.Toad.Trl.TrlParser.Encode("ROWTYPE") + "/" + Quest.Toad.Trl.TrlParser.Encode(SchemaValue.TrimEnd()) + "/" + Quest.Toad.Trl.TrlParser.Encode(TypeValue.TrimEnd()), m_conn);
						}
						break;
					}
			}

			// Raised once after all fields are set; CommonUpdated is not raised here.
			this.OnPropertiesUpdated(this, new EventArgs());
		}

		/// <summary>
		/// Rebuilds the anchored type from a schema, an optional context and a name by trying
		/// anchor kinds in turn, re-reading TypeListTrl after each change of AnchorTo or schema. It
		/// requires anchoredType to exist, which SetDefaults creates only under the V97 check.
		/// </summary>
		public void RebuildAnchoredType(string typeSchema, string typeContext, string typeName, bool isRow)
		{
			// Cleared first, so a search that finds nothing leaves TypeTrl null rather than
			// keeping the previous anchor.
			this.anchoredType.TypeTrl = null;
			this.anchoredType.TypeSchema = new Toad.DB2.Trl.Schema.SchemaTrl(m_conn.SchemaTrl.Location + "/" + Toad.Trl.TrlParser.Encode(typeSchema), m_conn);

			Toad.Trl.ITrlList listTrl;
			if (!isRow)
			{
				// With a context, the context names a table or view in typeSchema and typeName is
				// its column.
				if (!String.IsNullOrEmpty(typeContext))
				{
					this.anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
					listTrl = this.anchoredType.TypeListTrl as Toad.Trl.ITrlList;
					this.anchoredType.TypeTrl = this.FindAnchoredTrl(listTrl, typeContext);
					if (this.anchoredType.TypeTrl != null)
					{
						listTrl = this.anchoredType.TypeTrl as Toad.Trl.ITrlList;
						if (listTrl != null)
						{
							this.anchoredType.TypeColumnTrl = FindAnchoredTrl(listTrl, typeName);
						}
					}
				}
				else
				{
					// Without a context, typeName is first tried as a global variable in
					// typeSchema.
					this.anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.GlobalVariableValue;
					listTrl = this.anchoredType.TypeListTrl as Toad.Trl.ITrlList;
					this.anchoredType.TypeTrl = this.FindAnchoredTrl(listTrl, typeName);
					// If no such variable exists, typeSchema is reread as a table or view name in
					// the procedure's own schema and typeName as its column; this path requires
					// ProcedureProperties to be set.
					if (this.anchoredType.TypeTrl == null)
					{
						this.anchoredType.TypeSchema = new Toad.DB2.Trl.Schema.SchemaTrl(m_conn.SchemaTrl.Location + "/" + Toad.Trl.TrlParser.Encode(m_procedureProperties.Schema), m_conn);
						this.anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
						listTrl = this.anchoredType.TypeListTrl as Toad.Trl.ITrlList;
						this.anchoredType.TypeTrl = this.FindAnchoredTrl(listTrl, typeSchema);
						if (this.anchoredType.TypeTrl != null)
						{
							listTrl = this.anchoredType.TypeTrl as Toad.Trl.ITrlList;
							if (listTrl != null)
							{
								this.anchoredType.TypeColumnTrl = FindAnchoredTrl(listTrl, typeName);
							}
						}
					}
				}
			}
			else
			{
				// A row anchor tries typeName first as a table or view, then as a global variable
				// cursor row type; if neither matches, TypeTrl stays null.
				this.anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue;
				listTrl = this.anchoredType.TypeListTrl as Toad.Trl.ITrlList;
				if (listTrl != null)
				{
					this.anchoredType.TypeTrl = this.FindAnchoredTrl(listTrl, typeName);
				}

				if (this.anchoredType.TypeTrl == null)
				{
					this.anchoredType.AnchorTo = AnchoredTypeProperties.AnchoredTypeEnum.GVCursorRowType;
					listTrl = this.anchoredType.TypeListTrl as Toad.Trl.ITrlList;
					this.anchoredType.TypeTrl = this.FindAnchoredTrl(listTrl, typeName);
				}
			}
		}

		/// <summary>
		/// Linear scan returning the first entry whose object name equals typeName exactly
		/// (case-sensitive), or null when none does.
		/// </summary>
		private Toad.Trl.ITrl FindAnchoredTrl(Toad.Trl.ITrlList listTrl, string typeName)
		{
			Toad.Trl.ITrl trl = null;
			foreach (Toad.Trl.ITrl anchorTrl in listTrl.GetTrls())
			{
				if (anchorTrl.Parser.DatabaseObject == typeName)
				{
					trl = anchorTrl;
					break;
				}
			}

			return trl;
		}

		[Browsable(false)]
		[XmlIgnore]
		public Toad.Trl.BaseTrl DummyTrl
		{
			// A new placeholder Trl at the connection's type Trl path on each read; the name
			// getters return it for inactive kinds and compare against it with Equals.
			get { return new Toad.Trl.BaseTrl(m_conn.TypeTrlPath); }
		}

		#endregion parameter properties

		[Browsable(false)]
		public int paramOrdinal
		{
			// Sort key for CompareTo; hidden from the grid.
			get { return m_Ordinal; }
			set { m_Ordinal = value; }
		}

		#region paramtype properties

		[GlobalizedProperties.GlobalizedName("Length")]
		[GlobalizedProperties.GlobalizedCategory("\t\tSize")]
		[GlobalizedProperties.PropertyOrder(1)]
		public long paramSize
		{
			// Reads zero when there is no type Trl or it lacks the length attribute, even if a
			// length is stored.
			get
			{
				Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl paramTypeTrl = this.datatypeTrl as Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl;
				if (paramTypeTrl != null && paramTypeTrl.SupportsAttribute(Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.attribLength))
				{
					return this.m_Length;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				m_Length = value;
				// For the decimal types the length is copied into precision unclamped: setting 40
				// gives precision 40, where paramPrecision would clamp it to 31.
				switch (m_Datatype.ToUpperInvariant())
				{
					case "DECIMAL":
					case "NUMBER":
					case "NUMERIC":
						{
							m_Precision = m_Length;
							break;
						}
					default:
						{
							// do nothing
							break;
						}
				}
				this.OnCommonUpdated(this, null);
			}
		}

		[GlobalizedProperties.GlobalizedName("Precision")]
		[GlobalizedProperties.GlobalizedCategory("\t\tSize")]
		[GlobalizedProperties.PropertyOrder(2)]
		public long paramPrecision
		{
			get { return m_Precision; }
			set
			{
				// The value is ignored unless there is no type Trl or the type supports precision;
				// once accepted, the length is recomputed from it.
				Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl paramTypeTrl = this.datatypeTrl as Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl;
				if (paramTypeTrl == null || paramTypeTrl.SupportsAttribute(Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.attribPrecision))
				{
					m_Precision = value;
					switch (m_Datatype.ToUpperInvariant())
					{
						// Clamped to 0 through 12; length is 7 plus half the precision rounded up:
						// precision 6 gives 7 + 7/2 = 10, precision 12 gives 13, precision 0 gives
						// 7.
						case "TIMESTAMP":
							{
								if (m_Precision < 0)
								{
									m_Precision = 0;
								}

								if (m_Precision > 12)
								{
									m_Precision = 12;
								}

								m_Length = 7 + (m_Precision + 1) / 2;
								break;
							}
						// Snaps to one of two forms: 16 or below becomes precision 16 with length
						// 8; anything larger, such as 20, becomes precision 34 with length 16.
						case "DECFLOAT":
							{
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
							}
						case "DECIMAL":
						case "NUMBER":
						case "NUMERIC":
							{
								// Clamped to 1 through 31 and mirrored into length: 0 becomes 1,
								// 40 becomes 31.
								if (m_Precision <= 0)
								{
									m_Precision = 1;
								}

								if (m_Precision > 31)
								{
									m_Precision = 31;
								}

								m_Length = m_Precision;
								break;
							}
						default:
							{
								// Every other type simply copies precision into length.
								m_Length = m_Precision;
								break;
							}
					}
					this.OnCommonUpdated(this, null);
				}
			}
		}

		[GlobalizedProperties.GlobalizedName("Scale")]
		[GlobalizedProperties.GlobalizedCategory("\t\tSize")]
		[GlobalizedProperties.PropertyOrder(3)]
		public long paramScale
		{
			get { return m_Scale; }
			set
			{
				m_Scale = value;
				// For the decimal types the scale is capped at the current precision: with
				// precision 5, a scale of 7 is stored as 5; other types store it unchanged.
				switch (m_Datatype.ToUpperInvariant())
				{
					case "DECIMAL":
					case "NUMBER":
					case "NUMERIC":
						{
							if (m_Scale > m_Precision)
							{
								m_Scale = m_Precision;
							}
							break;
						}
					default:
						{
							// do nothing
							break;
						}
				}
				this.OnCommonUpdated(this, null);
			}
		}

		[Browsable(false)]
		public string paramUnit
		{
			get
			{
				// For types ending in LOB, the name of the current lobUnit value; otherwise an
				// empty string.
				if (m_Datatype.ToUpperInvariant().EndsWith("LOB"))
				{
					return (lobUnit.ToString());
				}
				else
				{
					return "";
				}
			}
			set
			{
				if (m_Datatype.ToUpperInvariant().EndsWith("LOB"))
				{
					m_Unit = value;
				}
				else
				{
					m_Unit = string.Empty;
				}
			}
		}

		[GlobalizedProperties.GlobalizedName("Unit")]
		[GlobalizedProperties.GlobalizedCategory("\t\tSize")]
		[GlobalizedProperties.PropertyOrder(4)]
		public SelectTypeControl.LOBUnits lobUnit
		{
			// BuildColumnSQL turns KBytes, MBytes and GBytes into the suffixes K, M and G; Bytes
			// adds no suffix.
			get { return m_LobUnit; }
			set
			{
				m_LobUnit = value;
				this.OnCommonUpdated(this, null);
			}
		}

		#endregion paramtype properties

		#region default type properties

		[GlobalizedProperties.GlobalizedName("Default value type")]
		[GlobalizedProperties.GlobalizedCategory("\tDefault")]
		[GlobalizedProperties.PropertyOrder(1)]
		[GlobalizedProperties.PropertyChange(true)]
		public ParameterDefaultTypeEnum paramDefaultType
		{
			get { return m_DefaultType; }
			set
			{
				m_DefaultType = value;
				// Choosing SysDefault while the system default is None switches it to Null, so it
				// is not left at None; every assignment rebuilds the default value.
				if (m_DefaultType == ParameterDefaultTypeEnum.SysDefault && m_SystemDefault == Toad.DB2.Doe.Table.ColumnSystemDefaultEnum.None)
				{
					m_SystemDefault = DB2.Doe.Table.ColumnSystemDefaultEnum.Null;
				}
				this.BuildDefaultValue();
			}
		}

		/// <summary>
		/// Named in the EnumFilter attribute on paramSystemDefault; returns false only for None
		/// while the default type is SysDefault, dropping that choice from the list, and true in
		/// every other case.
		/// </summary>
		public bool FilterSystemDefault(Toad.DB2.Doe.Table.ColumnSystemDefaultEnum systemDefault)
		{
			if (systemDefault == Toad.DB2.Doe.Table.ColumnSystemDefaultEnum.None && m_DefaultType == ParameterDefaultTypeEnum.SysDefault)
			{
				return false;
			}

			return true;
		}

		[TypeConverter(typeof(DB2.GlobalizedProperties.EnumFilteredConverter))]
		[DB2.GlobalizedProperties.EnumFilter("FilterSystemDefault")]
		[GlobalizedProperties.GlobalizedName("System default")]
		[GlobalizedProperties.GlobalizedCategory("\tDefault")]
		[GlobalizedProperties.PropertyOrder(2)]
		[GlobalizedProperties.PropertyChange(true)]
		public Toad.DB2.Doe.Table.ColumnSystemDefaultEnum paramSystemDefault
		{
			get { return m_SystemDefault; }
			set
			{
				m_SystemDefault = value;
				this.BuildDefaultValue();
			}
		}

		[GlobalizedProperties.Required(null)]
		[Editor(typeof(GlobalizedProperties.RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedProperties.GlobalizedName("User default")]
		[GlobalizedProperties.GlobalizedCategory("\tDefault")]
		[GlobalizedProperties.PropertyOrder(3)]
		[GlobalizedProperties.PropertyChange(true)]
		public string paramUserDefault
		{
			get
			{
				// An empty or null user default reads as null while UserDefault is the chosen
				// type, and as an empty string otherwise.
				if (m_UserDefault == null || m_UserDefault == "")
				{
					if (m_DefaultType == ParameterDefaultTypeEnum.UserDefault)
					{
						return null;
					}
					else
					{
						return "";
					}
				}
				else
				{
					return m_UserDefault;
				}
			}
			set
			{
				m_UserDefault = value;
				this.BuildDefaultValue();
			}
		}

		[GlobalizedProperties.GlobalizedName("Global variable schema")]
		[GlobalizedProperties.GlobalizedCategory("\tDefault")]
		[GlobalizedProperties.PropertyOrder(4)]
		[GlobalizedProperties.PropertyChange(true)]
		[GlobalizedProperties.TrlEditor("SchemaList")]
		[Editor(typeof(GlobalizedProperties.TrlEditor), typeof(UITypeEditor))]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl GlobalVariableSchema
		{
			get { return globalVariableSchemaTrl; }
			set
			{
				// Unlike the type schema setters it compares with Equals rather than Location, and
				// it refreshes the default value instead of the column SQL; a change clears the
				// chosen variable.
				if (globalVariableSchemaTrl == null || value == null || !globalVariableSchemaTrl.Equals(value))
				{
					globalVariableSchemaTrl = value;
					globalVariableNameTrl = null;
					BuildDefaultValue();
				}
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl GVTypeList
		{
			get
			{
				if (globalVariableSchemaTrl == null)
				{
					return null;
				}
				else
				{
					// Same reparse as DistinctTypeList with type GLOBALVARIABLE, listing the
					// global variables of the chosen schema.
					Toad.Trl.TrlParser parser = new Toad.Trl.TrlParser(globalVariableSchemaTrl);
					parser.Type = "GLOBALVARIABLE";
					parser.Schema = parser.DatabaseObject;
					parser.DatabaseObject = null;
					return new Toad.DB2.Trl.GlobalVariable.GlobalVariableListTrl(parser.Trl, m_conn);
				}
			}
		}

		[GlobalizedProperties.GlobalizedName("Global variable name")]
		[GlobalizedProperties.GlobalizedCategory("\tDefault")]
		[GlobalizedProperties.PropertyOrder(5)]
		[GlobalizedProperties.TrlEditor("GVTypeList", GlobalizedProperties.TrlDisplayType.Name, false)]
		[GlobalizedProperties.Required(typeof(GlobalizedProperties.TrlEditor))]
		[Editor(typeof(GlobalizedProperties.RequiredEditor), typeof(UITypeEditor))]
		[XmlIgnore]
		public Quest.Toad.Trl.ITrl GlobalVariableName
		{
			get
			{
				// Returns DummyTrl unless the default type is a global variable; then the chosen
				// Trl, or null when none is set or it equals DummyTrl.
				if (m_DefaultType != ParameterDefaultTypeEnum.GlobalVariableDefault)
				{
					return DummyTrl;
				}
				else
				{
					if (globalVariableNameTrl != null && !globalVariableNameTrl.Equals(DummyTrl))
					{
						return globalVariableNameTrl;
					}
					else
					{
						return null;
					}
				}
			}
			set
			{
				// Every assignment rebuilds the default value.
				globalVariableNameTrl = value;
				BuildDefaultValue();
			}
		}

		#endregion default type properties

		#region read only properties

		[Browsable(false)]
		[XmlIgnore]
		public string paramDefaultValue
		{
			// Computed by BuildDefaultValue. Assigning goes to paramUserDefault, which sets the
			// user text but not the default type, so the stored value follows only for an Input
			// parameter whose default type is UserDefault.
			get { return m_DefaultValue; }
			set { this.paramUserDefault = value; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public string paramColumnSQL
		{
			// Rebuilt on every read.
			get { return this.BuildColumnSQL(); }
		}
		#endregion read only properties

		#endregion public properties

		#region events

		[Browsable(false)]
		public event EventHandler CommonUpdated
		{
			// Handlers live in the base class's Events list under commonUpdatedEvent and are
			// called by OnCommonUpdated.
			add { base.Events.AddHandler(commonUpdatedEvent, value); }
			remove { base.Events.RemoveHandler(commonUpdatedEvent, value); }
		}

		#endregion events

		#region public functions

		/// <summary>
		/// Finds the type in the current list whose object name matches the object part of the
		/// stored location; null without a connection, for an empty location, or when nothing
		/// matches.
		/// </summary>
		private Toad.Trl.ITrl RebuildDataTypeTrl(string templateLocation)
		{
			if (m_conn == null || string.IsNullOrEmpty(templateLocation))
			{
				return null;
			}

			Toad.Trl.TrlParser parser = new Toad.Trl.TrlParser(templateLocation);
			Toad.Trl.TrlCollection trls = this.GetParamTypes();

			foreach (Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl trl in trls)
			{
				if (parser.DatabaseObject == trl.Parser.DatabaseObject)
				{
					return trl;
				}
			}

			return null;
		}

		/// <summary>
		/// Keeps only the schema name from the stored location's object part and rebuilds it under
		/// the current connection's schema Trl location; null for an empty location, no connection,
		/// or no object part.
		/// </summary>
		private Toad.Trl.ITrl RebuildSchemaTrl(string templateLocation)
		{
			if (string.IsNullOrEmpty(templateLocation) || m_conn == null)
			{
				return null;
			}

			Toad.Trl.TrlParser parser = new Toad.Trl.TrlParser(templateLocation);
			if (parser.DatabaseObject == null)
			{
				return null;
			}

			string location = m_conn.SchemaTrl.Location + "/" + Toad.Trl.TrlParser.Encode(parser.DatabaseObject);
			return new Toad.DB2.Trl.Schema.SchemaTrl(location, m_conn);
		}

		/// <summary>
		/// Selects which Trl class RebuildObjectTrl creates.
		/// </summary>
		private enum RebuildType
		{
			UDDT,
			Array,
			Cursor,
			Row,
			GlobalVariable
		}

		/// <summary>
		/// Re-roots a stored object location on the current connection: its type Trl path followed
		/// by the parsed type, encoded schema and encoded object name; null for an empty location,
		/// no connection, or no object part.
		/// </summary>
		private Toad.Trl.ITrl RebuildObjectTrl(string templateLocation, RebuildType trlType)
		{
			if (string.IsNullOrEmpty(templateLocation) || m_conn == null)
			{
				return null;
			}

			Toad.Trl.TrlParser parser = new Toad.Trl.TrlParser(templateLocation);
			if (parser.DatabaseObject == null)
			{
				return null;
			}

			string location = m_conn.TypeTrlPath + parser.Type + "/" + Toad.Trl.TrlParser.Encode(parser.Schema) + "/" + Toad.Trl.TrlParser.Encode(parser.DatabaseObject);
			switch (trlType)
			{
				case RebuildType.UDDT:
					{
						return new Toad.DB2.Trl.DistinctType.DistinctTypeTrl(location, m_conn);
					}
				case RebuildType.Array:
					{
						return new Toad.DB2.Trl.ArrayType.ArrayTypeTrl(location, m_conn);
					}
				case RebuildType.Cursor:
					{
						return new Toad.DB2.Trl.CursorType.CursorTypeTrl(location, m_conn);
					}
				case RebuildType.Row:
					{
						return new Toad.DB2.Trl.RowType.RowTypeTrl(location, m_conn);
					}
				case RebuildType.GlobalVariable:
					{
						return new Toad.DB2.Trl.GlobalVariable.GlobalVariableTrl(location, m_conn);
					}
				default:
					{
						return null;
					}
			}
		}

		/// <summary>
		/// Recomputes the default text from direction and default type, then calls
		/// OnPropertiesUpdated and OnCommonUpdated on every call, even when the result is empty.
		/// </summary>
		private void BuildDefaultValue()
		{
			m_DefaultValue = "";
			// Only Input parameters get a default; any other direction leaves an empty string.
			if (m_Mode == Toad.DB2.Doe.SubroutineZOS.ParmDirEnum.Input)
			{
				switch (m_DefaultType)
				{
					case ParameterDefaultTypeEnum.SysDefault:
						{
							if (m_SystemDefault != Toad.DB2.Doe.Table.ColumnSystemDefaultEnum.None)
							{
								// The text is the GlobalizedName of the enum field whose name
								// matches the current value, found by reflection; with no such
								// attribute it stays empty.
								foreach (System.Reflection.FieldInfo fi in m_SystemDefault.GetType().GetFields())
								{
									if (fi.IsStatic && !fi.IsSpecialName && fi.Name == m_SystemDefault.ToString())
									{
										foreach (Attribute attribute in fi.GetCustomAttributes(true))
										{
											GlobalizedProperties.GlobalizedNameAttribute nameAttribute = attribute as GlobalizedProperties.GlobalizedNameAttribute;
											if (nameAttribute != null)
											{
												m_DefaultValue = nameAttribute.Value;
												break;
											}
										}
									}
								}
							}
							break;
						}
					case ParameterDefaultTypeEnum.UserDefault:
						{
							// The user text is taken as is, so it can be null.
							m_DefaultValue = m_UserDefault;
							break;
						}
					case ParameterDefaultTypeEnum.GlobalVariableDefault:
						{
							// Written as schema.name with ??? for a missing part: schema SALES
							// with no variable chosen yields SALES.???.
							if (globalVariableSchemaTrl == null)
							{
								m_DefaultValue = unknownValue;
							}
							else
							{
								m_DefaultValue = globalVariableSchemaTrl.Name + ".";
								if (globalVariableNameTrl == null)
								{
									m_DefaultValue = m_DefaultValue + unknownValue;
								}
								else
								{
									m_DefaultValue = m_DefaultValue + globalVariableNameTrl.Name;
								}
							}
							break;
						}
				}
			}
			this.OnPropertiesUpdated(this, null);
			this.OnCommonUpdated(this, null);
		}

		/// <summary>
		/// Returns the entries of ParamTypeList cast to the list class that ParamTypeList builds
		/// for the same procedure kind; the two switches must stay in step or the cast throws.
		/// </summary>
		private Quest.Toad.Trl.TrlCollection GetParamTypes()
		{
			Quest.Toad.Trl.TrlCollection trls = new Toad.Trl.TrlCollection();

			switch (m_procType)
			{
				case ProcedureProperties.ProcedureTypeEnum.PLSQL:
					{
						trls = ((Toad.DB2.Trl.Subroutine.SubroutinePLSQLParamTypeListTrl)ParamTypeList).GetTrls();
						break;
					}
				case ProcedureProperties.ProcedureTypeEnum.SOURCED:
					{
						trls = ((Toad.DB2.Trl.Subroutine.SubroutineFederatedParamTypeListTrl)ParamTypeList).GetTrls();
						break;
					}
				default:
					{
						trls = ((Toad.DB2.Trl.Subroutine.SubroutineParamTypeListTrl)ParamTypeList).GetTrls();
						break;
					}
			}

			return trls;
		}

		private void OnCommonUpdated(object sender, EventArgs args)
		{
			// Without a connection, as for a transient instance that found no form, no handler is
			// called.
			if (m_conn == null)
			{
				return;
			}

			EventHandler localEvent = (EventHandler)Events[commonUpdatedEvent];

			// Is event wired up?
			if (localEvent != null)
			{
				// Yes, call it
				localEvent(sender, args);
			}
		}

		#endregion public functions

		#region overrides

		/// <summary>
		/// Only for SOURCED procedures are direction and name locked; every other property, and
		/// every property of other kinds, stays editable here.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			if (m_procType != ProcedureProperties.ProcedureTypeEnum.SOURCED)
			{ return false; }

			switch (property.Name)
			{
				case "paramMode":
				case "paramName":
					{ return true; }
				default:
					{ return false; }
			}
		}

		/// <summary>
		/// Grid hook that delegates to the string overload, which can also be called by property
		/// name.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			return this.PropertyFilter(property.Name);
		}

		/// <summary>
		/// Returns whether a named property row is shown, judged from type, direction, procedure
		/// kind and version flags; names not listed are always shown.
		/// </summary>
		public bool PropertyFilter(string propertyName)
		{
			Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl paramTypeTrl = this.datatypeTrl as Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl;
			string dataType = m_Datatype.ToUpperInvariant();

			// True when defaults apply: V97 check passed, direction Input, procedure neither PLSQL
			// nor SOURCED, and a type that is DISTINCT TYPE or does not end in " TYPE"; INTEGER
			// qualifies, ARRAY TYPE does not.
			bool isNotOBParam = m_IsV97 && paramMode == DB2.Doe.SubroutineZOS.ParmDirEnum.Input && m_procType != ProcedureProperties.ProcedureTypeEnum.PLSQL && m_procType != ProcedureProperties.ProcedureTypeEnum.SOURCED && (dataType == "DISTINCT TYPE" || !dataType.EndsWith(" TYPE"));

			switch (propertyName)
			{
				case "lobUnit":
					{
						return (dataType.EndsWith("LOB"));
					}
				// Size rows follow the type's Supports keys directly, so the locator-only
				// dictionary set by the DistinctType setter hides them.
				case "paramPrecision":
					{
						return paramTypeTrl != null && paramTypeTrl.Supports.ContainsKey(Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.attribPrecision);
					}
				case "paramScale":
					{
						return paramTypeTrl != null && paramTypeTrl.Supports.ContainsKey(Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.attribScale);
					}
				case "paramSize":
					{
						return (paramTypeTrl != null && paramTypeTrl.Supports.ContainsKey(Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.attribLength));
					}
				// Shown only for CHARACTER and VARCHAR, though the getter also accepts CHAR.
				case "paramBitData":
					{
						return (dataType == "CHARACTER" || dataType == "VARCHAR");
					}
				case "paramDefaultType":
					{
						return isNotOBParam;
					}
				case "paramSystemDefault":
					{
						return isNotOBParam && paramDefaultType == ParameterDefaultTypeEnum.SysDefault;
					}
				case "paramUserDefault":
					{
						return isNotOBParam && paramDefaultType == ParameterDefaultTypeEnum.UserDefault;
					}
				case "GlobalVariableSchema":
				case "GlobalVariableName":
					{
						return isNotOBParam && paramDefaultType == ParameterDefaultTypeEnum.GlobalVariableDefault;
					}
				// The user-defined kinds other than distinct types also need the V97 check.
				case "AnchoredType":
					{
						return m_IsV97 && dataType == "ANCHORED TYPE";
					}
				case "ArrayTypeSchema":
				case "ArrayTypeName":
					{
						return m_IsV97 && dataType == "ARRAY TYPE";
					}
				case "RowTypeSchema":
				case "RowTypeName":
					{
						return m_IsV97 && dataType == "ROW TYPE";
					}
				case "CursorTypeSchema":
				case "CursorTypeName":
					{
						return m_IsV97 && dataType == "CURSOR TYPE";
					}
				case "DistinctTypeSchema":
				case "DistinctType":
					{
						return (dataType == "DISTINCT TYPE");
					}
				default:
					{
						return true;
					}
			}
		}
		#endregion overrides

		#region public functions

		/// <summary>
		/// Renders the type as written in a parameter declaration, starting from the upper-cased
		/// type name and adding size, precision or a qualified type name; unlisted types such as
		/// INTEGER stay bare. BLOB of length 2 in MBytes gives BLOB(2M), VARCHAR 20 with bit data
		/// gives VARCHAR(20) for bit data, DECIMAL 10 and 2 gives DECIMAL(10, 2).
		/// </summary>
		public string BuildColumnSQL()
		{
			string column = string.Empty;
			string unit = string.Empty;
			switch (m_LobUnit)
			{
				case SelectTypeControl.LOBUnits.KBytes:
					unit = "K";
					break;
				case SelectTypeControl.LOBUnits.MBytes:
					unit = "M";
					break;
				case SelectTypeControl.LOBUnits.GBytes:
					unit = "G";
					break;
			}

			column = paramDatatype.ToUpperInvariant();

			switch (paramDatatype.ToUpperInvariant())
			{
				case "BLOB":
				case "CLOB":
				case "DBCLOB":
					{
						column += "(" + paramSize.ToString() + unit + ")";
						break;
					}
				case "CHARACTER":
				case "VARCHAR":
					{
						column += "(" + paramSize.ToString() + ")";
						if (paramBitData)
						{
							column += " for bit data";
						}
						break;
					}
				case "DECFLOAT":
					{
						column += "(" + paramPrecision.ToString() + ")";
						break;
					}
				case "DECIMAL":
				case "NUMBER":
				case "NUMERIC":
					{
						column += "(" + paramPrecision.ToString() + ", " + paramScale.ToString() + ")";
						break;
					}
				case "FLOAT":
				case "GRAPHIC":
				case "CHARACTER VARYING":
				case "LONG RAW":
				case "LONG VARCHAR":
				case "NCHAR":
				case "NCLOB":
				case "NVARCHAR2":
				case "RAW":
				case "VARCHAR2":
				case "VARGRAPHIC":
					{
						column += "(" + paramSize.ToString() + ")";
						break;
					}
				case "TIMESTAMP":
					{
						Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl timestampTypeTrl = this.datatypeTrl as Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl;
						// Precision 6 yields plain TIMESTAMP; any other positive precision is
						// added, and precision 0 only when the type supports precision, giving
						// TIMESTAMP(0).
						if (paramPrecision != 6 && (paramPrecision > 0 || (timestampTypeTrl != null && timestampTypeTrl.SupportsAttribute(Toad.DB2.Trl.Subroutine.SubroutineParamTypeTrl.attribPrecision))))
						{
							column += "(" + paramPrecision.ToString() + ")";
						}
						break;
					}
				// Uses the anchored type's own text, keeping the plain type name when there is
				// none.
				case "ANCHORED TYPE":
					{
						if (this.AnchoredType != null)
						{
							column = this.AnchoredType.ToString();
						}
						break;
					}
				// User-defined kinds render as schema.name without quoting, with ??? while no name
				// is chosen.
				case "ARRAY TYPE":
					{
						if (this.ArrayTypeName == null)
						{
							column = this.ArrayTypeSchema.Name + "." + unknownValue;
						}
						else
						{
							column = this.ArrayTypeSchema.Name + "." +
								this.ArrayTypeName.Name;
						}
						break;
					}
				case "CURSOR TYPE":
					{
						if (this.CursorTypeName == null)
						{
							column = this.CursorTypeSchema.Name + "." + unknownValue;
						}
						else
						{
							column = this.CursorTypeSchema.Name + "." +
								this.CursorTypeName.Name;
						}
						break;
					}
				case "ROW TYPE":
					{
						if (this.RowTypeName == null)
						{
							column = this.RowTypeSchema.Name + "." + unknownValue;
						}
						else
						{
							column = this.RowTypeSchema.Name + "." +
								this.RowTypeName.Name;
						}
						break;
					}
				case "DISTINCT TYPE":
					{
						if (this.DistinctType == null)
						{
							column = this.DistinctTypeSchema.Name + "." + unknownValue;
						}
						else
						{
							column = this.DistinctTypeSchema.Name + "." + this.DistinctType.Name;
						}
						break;
					}
			}

			return (column);
		}

		/// <summary>
		/// Like BuildColumnSQL, but user-defined kinds get schema and name double-quoted through
		/// DoubleQuote, and any other type yields only its upper-cased name, so VARCHAR rather than
		/// VARCHAR(20).
		/// </summary>
		public string BuildExtra()
		{
			string extra = "";
			switch (m_Datatype.ToUpperInvariant())
			{
				case "ANCHORED TYPE":
					{
						extra = this.AnchoredType.ToString();
						break;
					}
				case "ARRAY TYPE":
					{
						extra = Toad.DB2.DB2TrlParser.DoubleQuote(this.ArrayTypeSchema.Name) + ".";
						if (this.ArrayTypeName == null)
						{
							extra = extra + unknownValue;
						}
						else
						{
							extra = extra +
								Toad.DB2.DB2TrlParser.DoubleQuote(this.ArrayTypeName.Name);
						}
						break;
					}
				case "CURSOR TYPE":
					{
						extra = Toad.DB2.DB2TrlParser.DoubleQuote(this.CursorTypeSchema.Name) + ".";
						if (this.CursorTypeName == null)
						{
							extra = extra + unknownValue;
						}
						else
						{
							extra = extra +
								Toad.DB2.DB2TrlParser.DoubleQuote(this.CursorTypeName.Name);
						}
						break;
					}
				case "ROW TYPE":
					{
						extra = Toad.DB2.DB2TrlParser.DoubleQuote(this.RowTypeSchema.Name) + ".";
						if (this.RowTypeName == null)
						{
							extra = extra + unknownValue;
						}
						else
						{
							extra = extra +
								Toad.DB2.DB2TrlParser.DoubleQuote(this.RowTypeName.Name);
						}
						break;
					}
				case "DISTINCT TYPE":
					{
						extra = Toad.DB2.DB2TrlParser.DoubleQuote(this.DistinctTypeSchema.Name) + ".";
						if (this.DistinctType == null)
						{
							extra = extra + unknownValue;
						}
						else
						{
							extra = extra +
								Toad.DB2.DB2TrlParser.DoubleQuote(this.DistinctType.Name);
						}
						break;
					}
				default:
					{
						extra = this.m_Datatype.ToUpperInvariant();
						break;
					}
			}

			return extra;
		}

		/// <summary>
		/// Copies each live Trl's Location into its serialized location string, skipping nulls and
		/// values equal to DummyTrl, and does the same for the anchored type's three Trls. Each
		/// setter then finds a Trl already at that Location, so nothing is rebuilt and no name is
		/// cleared.
		/// </summary>
		public void GetObjectProperties()
		{
			Toad.Trl.BaseTrl trl = this.DummyTrl;
			if (DatatypeTrl != null && !DatatypeTrl.Equals(trl))
			{
				DatatypeTrlLocation = DatatypeTrl.Location;
			}
			if (DistinctTypeSchema != null && !DistinctTypeSchema.Equals(trl))
			{
				DistinctTypeSchemaTrlLocation = DistinctTypeSchema.Location;
			}
			if (DistinctType != null && !DistinctType.Equals(trl))
			{
				DistinctTypeNameTrlLocation = DistinctType.Location;
			}
			if (ArrayTypeSchema != null && !ArrayTypeSchema.Equals(trl))
			{
				ArrayTypeSchemaTrlLocation = ArrayTypeSchema.Location;
			}
			if (ArrayTypeName != null && !ArrayTypeName.Equals(trl))
			{
				ArrayTypeNameTrlLocation = ArrayTypeName.Location;
			}
			if (CursorTypeSchema != null && !CursorTypeSchema.Equals(trl))
			{
				CursorTypeSchemaTrlLocation = CursorTypeSchema.Location;
			}
			if (CursorTypeName != null && !CursorTypeName.Equals(trl))
			{
				CursorTypeNameTrlLocation = CursorTypeName.Location;
			}
			if (RowTypeSchema != null && !RowTypeSchema.Equals(trl))
			{
				RowTypeSchemaTrlLocation = RowTypeSchema.Location;
			}
			if (RowTypeName != null && !RowTypeName.Equals(trl))
			{
				RowTypeNameTrlLocation = RowTypeName.Location;
			}
			if (GlobalVariableSchema != null && !GlobalVariableSchema.Equals(trl))
			{
				GlobalVariableSchemaTrlLocation = GlobalVariableSchema.Location;
			}
			if (GlobalVariableName != null && !GlobalVariableName.Equals(trl))
			{
				GlobalVariableNameTrlLocation = GlobalVariableName.Location;
			}
			if (AnchoredType != null)
			{
				AnchoredTypeProperties type = AnchoredType;
				if (type.TypeSchema != null && !type.TypeSchema.Equals(trl))
				{
					type.TypeSchemaTrlLocation = type.TypeSchema.Location;
				}
				if (type.TypeTrl != null && !type.TypeTrl.Equals(trl))
				{
					type.TypeTrlLocation = type.TypeTrl.Location;
				}
				if (type.TypeColumnTrl != null && !type.TypeColumnTrl.Equals(trl))
				{
					type.TypeColumnTrlLocation = type.TypeColumnTrl.Location;
				}
			}
		}

		#endregion public functions

		#region IComparable Members

		/// <summary>
		/// Orders by ordinal alone; null or an object of any other type throws
		/// InvalidCastException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (!(obj is ParameterProperties))
				throw new InvalidCastException("Sorting failed");

			ParameterProperties otherParams = (ParameterProperties)obj;

			return this.m_Ordinal.CompareTo(otherParams.m_Ordinal);
		}

		#endregion IComparable Members
	}
}
