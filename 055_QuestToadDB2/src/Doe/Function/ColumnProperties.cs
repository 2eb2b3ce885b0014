/*
 * Holds the editable definition of one column in a table function's returned table, shown in a
 * property grid and also XML-serialized for templates. The column type is chosen through Trl
 * objects: a data type, plus a schema and name for distinct, structured or reference types. The
 * setters keep length, precision, scale, unit and locator consistent with that type, and they
 * raise CommonUpdated and PropertiesUpdated. The Trl-valued properties are not serialized;
 * GetObjectProperties copies their locations into string properties, whose setters rebuild the
 * Trls against the current connection on load. PropertyFilter hides what does not apply to the
 * type, BuildColumnSQL renders the type clause, and CompareTo orders columns by ordinal.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Doe.DoeCommon.GenericControls;
using Quest.Toad.DB2.Trl.Subroutine;
using System;
using System.Drawing.Design;

using Quest.Toad;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2.Trl.Schema;
using System.Collections.Specialized;
using Quest.Toad.PlugIn;
using Quest.Toad.PlugIn.Globalized;
using System.Xml.Serialization;
using System.ComponentModel;
using Quest.Toad.DB2;
using Quest.FastData;

namespace Quest.Toad.DB2.Doe.Function
{
  /// <summary>
  /// Properties class for a function output table column information.
  /// </summary>
  public sealed class ColumnProperties : GlobalizedObject, IComparable
  {
    #region Class properties and variables

    /// <summary>
    /// Raw column state. The grid-facing properties below read and write these fields, and several
    /// setters adjust related fields together, such as length from precision or scale capped by
    /// precision.
    /// </summary>
    private string m_Name;
    private string m_Datatype;
    private long m_Length;
    private long m_Precision;
    private long m_Scale;
    private int m_Ordinal;
    private string m_Unit;
    private SelectTypeControl.LOBUnits m_LobUnit;
    private bool m_ForBitData;
    private bool m_AsLocator;

    /// <summary>
    /// Current Trl selections. For distinct and structured types the name Trl may hold the DummyTrl
    /// placeholder instead of a real type.
    /// </summary>
    private ITrl datatypeTrl; 
    private ITrl distinctTypeSchemaTrl;
    private ITrl distinctTypeNameTrl;
    private ITrl structuredTypeSchemaTrl;
    private ITrl structuredTypeNameTrl;
    private IConnection m_conn;
    /// <summary>
    /// Assigned only in the constructors; the parameterless constructor leaves it null when no
    /// FunctionForm is loading a template.
    /// </summary>
    private readonly FunctionForm m_functionForm;
    private FunctionProperties m_functionProperties;
    private bool m_IsNew;
    /// <summary>
    /// Stands in for a missing type name in BuildColumnSQL, e.g. "MYSCHEMA.???".
    /// </summary>
    private static string unknownValue = "???";

    /// <summary>
    /// Serializable string forms of the Trl selections above. They are filled by
    /// GetObjectProperties and turned back into Trls by the matching *TrlLocation setters.
    /// </summary>
    private string m_datatypeTrlLocation;
    private string m_distinctTypeSchemaTrlLocation;
    private string m_distinctTypeNameTrlLocation;
    private string m_structuredTypeSchemaTrlLocation;
    private string m_structuredTypeNameTrlLocation;
    #endregion

    #region  constructors

    /// <summary>
    /// Creates a ColumnProperties object. Sets its variables with default values.
    /// </summary>
    public ColumnProperties(FunctionForm form, bool bNew)
    {
      // The properties and connection must be in place before SetDefaults runs: it does nothing
      // without a connection and uses the function properties for the default ordinal.
      m_functionForm = form;
      m_functionProperties = m_functionForm.Properties;
      this.Connection = m_functionForm.Connection;
      m_IsNew = bNew;
      SetDefaults();
    }

    // parameterless constructor is needed to support xml serialization
    public ColumnProperties()
    {
      // Deserialized columns get their form and connection from the first open FunctionForm that
      // is loading a template. If none qualifies, the connection stays null and SetDefaults leaves
      // everything unset.
      m_IsNew = true;
      foreach (DB2BaseDoeForm form in DB2BaseDoeForm.CurrentForms)
        if (form is FunctionForm && form.LoadingTemplate)
        {
          m_functionForm = (FunctionForm)form;
          this.Connection = form.Connection;
          break;
        }
      SetDefaults();
    }

    /// <summary>
    /// Points both type schemas at the connection's last schema and sets both type names to the
    /// placeholder. For a new column it also seeds INTEGER with length 4 and places the column
    /// last; e.g. with 3 existing columns the ordinal becomes 3.
    /// </summary>
    void SetDefaults()
    {
      if (this.m_conn != null)
      {
        string schemaTrl = this.m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(m_conn.LastSchema);
        distinctTypeSchemaTrl = new SchemaTrl(schemaTrl, this.m_conn);
        structuredTypeSchemaTrl = new SchemaTrl(schemaTrl, this.m_conn);
        distinctTypeNameTrl = this.DummyTrl;
        structuredTypeNameTrl = this.DummyTrl;

        if (m_IsNew)
        {
          m_Name = string.Empty;
          m_Datatype = "INTEGER";
          m_Length = 4;
          m_ForBitData = false;
          if (m_functionProperties != null) m_Ordinal = m_functionProperties.Columns.Count; // default column ordinal to last column in the list
        }

        // Assigning through the DatatypeTrl setter, rather than the field, applies that type's
        // length or precision defaults and syncs m_Datatype.
        foreach (ITrl datatype in ((SubroutineParamTypeListTrl)this.ColumnTypeList).GetTrls())
          if (datatype.Name == this.m_Datatype)
          {
            DatatypeTrl = datatype; // just want to set the default type
            // DO NOT set the Length, since defaults are set in the types themselves and we want to maintain peoples changes
            break;
          }
      }
    }

    #endregion  constructors

    #region  public properties

    [Browsable(false), XmlIgnore]
    public IConnection Connection
    {
      get { return m_conn; }
      set
      {
        m_conn = value;
      }
    }

    [Browsable(false), XmlIgnore]
    public bool IsNew
    {
      get { return m_IsNew; }
      set { m_IsNew = value; }
    }

    [Browsable(false), XmlIgnore]
    public FunctionProperties FunctionProperties
    {
      get
      {
        return m_functionProperties;
      }
      set
      {
        m_functionProperties = value;
      }
    }

    [Browsable(false), XmlIgnore]
    public string originalName { get; set; }

    [Browsable(false)]
    public string DatatypeTrlLocation
    {
      // This and the following location properties are the serialized form of the XmlIgnore Trl
      // properties. Setting one rebuilds the live Trl only when its location differs from the one
      // already held.
      get { return m_datatypeTrlLocation; }
      set
      {
        m_datatypeTrlLocation = value;
        // if the datatypeTrl at hand is not the same as the one we are to rebuild from, the references streams etc, we need to rebuild datatypeTrl
        if (DatatypeTrl == null || DatatypeTrl.Location != m_datatypeTrlLocation)
          DatatypeTrl = RebuildDataTypeTrl(m_datatypeTrlLocation);
      }
    }
    [Browsable(false)]
    public string DistinctTypeSchemaTrlLocation
    {
      get
      {
        // Yields null unless the column is a distinct type, so a schema left over from an earlier
        // type choice is not reported.
        return m_Datatype?.ToUpperInvariant() != "DISTINCT TYPE" ? null : m_distinctTypeSchemaTrlLocation;
      }
      set
      {
        m_distinctTypeSchemaTrlLocation = value;
        // Going through DistinctTypeSchema clears the distinct type name. The name location
        // therefore has to be applied after this one, as GetObjectProperties does.
        if (DistinctTypeSchema == null || DistinctTypeSchema.Location != m_distinctTypeSchemaTrlLocation)
          DistinctTypeSchema = RebuildSchemaTrl(m_distinctTypeSchemaTrlLocation);
      }
    }
    [Browsable(false)]
    public string DistinctTypeNameTrlLocation
    {
      get
      {
        return m_Datatype?.ToUpperInvariant() != "DISTINCT TYPE" ? null : m_distinctTypeNameTrlLocation;
      }
      set
      {
        m_distinctTypeNameTrlLocation = value;
        // if the distinctTypeNameTrl at hand is not the same as the one we are to rebuild from, the references streams etc, we need to rebuild distinctTypeNameTrl
        if (DistinctType == null || DistinctType.Location != m_distinctTypeNameTrlLocation)
          DistinctType = RebuildObjectTrl(m_distinctTypeNameTrlLocation, RebuildType.UDDT);
      }
    }
    [Browsable(false)]
    public string StructuredTypeSchemaTrlLocation
    {
      get
      {
        if (m_Datatype == null)
          return null;
        switch (m_Datatype.ToUpperInvariant())
        {
          case "STRUCTURED TYPE":
          case "REFERENCE":
            break;
          default:
            return null;
        }
        return m_structuredTypeSchemaTrlLocation;
      }
      set
      {
        m_structuredTypeSchemaTrlLocation = value;
        // if the structuredTypeNameTrl at hand is not the same as the one we are to rebuild from, the references streams etc, we need to rebuild structuredTypeNameTrl
        if (StructuredTypeSchema == null || StructuredTypeSchema.Location != m_structuredTypeSchemaTrlLocation)
          StructuredTypeSchema = RebuildSchemaTrl(m_structuredTypeSchemaTrlLocation);
      }
    }
    [Browsable(false)]
    public string StructuredTypeNameTrlLocation
    {
      get
      {
        if (m_Datatype == null)
          return null;
        switch (m_Datatype.ToUpperInvariant())
        {
          case "STRUCTURED TYPE":
          case "REFERENCE":
            break;
          default:
            return null;
        }
        return m_structuredTypeNameTrlLocation;
      }
      set
      {
        m_structuredTypeNameTrlLocation = value;
        // if the structuredTypeNameTrl at hand is not the same as the one we are to rebuild from, the references streams etc, we need to rebuild structuredTypeNameTrl
        if (StructuredType == null || StructuredType.Location != m_structuredTypeNameTrlLocation)
          StructuredType = RebuildObjectTrl(m_structuredTypeNameTrlLocation, RebuildType.StructuredType);
      }
    }

    [GlobalizedName("Name"), GlobalizedCategory("\t\tCommon"), PropertyOrder(0), PropertyChange(true)]
    public string columnName
    {
      get
      {
        return m_Name;
      }
      set
      {
        // Unlike most setters here, the name is stored without validation; only the CommonUpdated
        // notification follows.
        m_Name = value;
        OnCommonUpdated(this, null);
      }
    }
    [Browsable(false), XmlIgnore, PropertyChange(true)]
    public string columnDatatype
    {
      get
      {
        return m_Datatype;
      }
      set
      {
        // Changing the name also swaps DatatypeTrl to the list entry with exactly that name. An
        // unknown name leaves the previous Trl in place while m_Datatype already holds the new
        // text.
        if (this.m_Datatype != value)
        {
          this.m_Datatype = value;
          foreach (ITrl datatype in ((SubroutineParamTypeListTrl)this.ColumnTypeList).GetTrls())
            if (datatype.Name == this.m_Datatype)
            {
              DatatypeTrl = datatype;
              break;
            }
          OnCommonUpdated(this, null);
        }
      }
    }
    [Browsable(false), XmlIgnore]
    public ITrl ColumnTypeList
    {
      get
      {
        // Builds a fresh list Trl on every access from the connection's type Trl location, so it
        // needs a non-null connection.
        SubroutineParamTypeListTrl trl = new SubroutineParamTypeListTrl(m_conn.TypeTrl.Location + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", m_conn);
        trl.IncludeTableLike = false;
        trl.IncludeRefType = true;
        trl.IncludeDistinctType = true;
        trl.IncludeStructuredType = true;
        trl.IncludeNationalTypes = true;
        // For OLEDB functions the XML type is left out of the offered types.
        if (m_functionProperties != null && m_functionProperties.FuncLanguage == FunctionProperties.Language.OLEDB)
          trl.ExcludeXML = true;
        return trl;
      }
    }
    [GlobalizedName("Type"), GlobalizedCategory("\t\tCommon"), PropertyOrder(1), PropertyChange(true)]
    [TrlEditor("ColumnTypeList", TrlDisplayType.Grid), Editor(typeof(TrlEditor), typeof(UITypeEditor))]
    [GlobalizedDescription("Type of returned table column."), XmlIgnore]
    public ITrl DatatypeTrl
    {
      get
      {
        return datatypeTrl;
      }
      set
      {
        // Anything that is not a SubroutineParamTypeTrl, including null, is ignored, as is
        // reselecting a type at the same location.
        SubroutineParamTypeTrl datatype = value as SubroutineParamTypeTrl;
        if (datatype != null)
        {
          if (datatypeTrl == null || datatypeTrl.Location != datatype.Location)
          {
            // Size values are cleared only when the old and new types measure size differently,
            // e.g. length-based to precision-based. Switching between two length-based types keeps
            // the user's length.
            if (datatypeTrl != null && ((SubroutineParamTypeTrl)datatypeTrl).DTLengthType != datatype.DTLengthType)
            {
              m_Length = 0;
              m_Precision = 0;
              m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
            }
            datatypeTrl = value;
            // m_Datatype must be updated before columnPrecision is set below, because that setter
            // clamps by the type name. For example, TIMESTAMP caps precision at 12.
            m_Datatype = value.Name;

            if (datatype.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
              columnPrecision = datatype.DTPrecision;
            else if (datatype.DTLengthType == SubroutineParamTypeTrl.LengthType.LengthBased)
              m_Length = datatype.DTLength;
            else if (datatype.DTLengthType != SubroutineParamTypeTrl.LengthType.NA)
            {
              // For types that are neither purely precision- nor length-based, a default is filled
              // in only when the current value is 0, so an earlier user value survives.
              if (datatype.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision) && m_Precision == 0)
                columnPrecision = datatype.DTPrecision;
              else if (datatype.SupportsAttribute(SubroutineParamTypeTrl.attribLength) && m_Length == 0)
              {
                m_Length = datatype.DTLength; // default for length
                m_LobUnit = SelectTypeControl.LOBUnits.Bytes;
                // if we have a unit we must translate so m_Length shows an understandable value
                if (datatype.SupportsAttribute(SubroutineParamTypeTrl.attribUnit)) FunctionForm.XlateLength((int)m_Length, out m_Length, out m_LobUnit);
              }
            }

            // The casts turn the DummyTrl placeholder into null, since it is a plain BaseTrl.
            // Choosing DISTINCT TYPE therefore leaves the distinct name unset or real while
            // keeping the structured side at a real type or the placeholder, and vice versa. Other
            // types leave both untouched.
            DistinctTypeTrl distinctTypeTrl = distinctTypeNameTrl as DistinctTypeTrl;
            StructuredTypeTrl strucTypeTrl = structuredTypeNameTrl as StructuredTypeTrl;
            switch (this.m_Datatype.ToUpperInvariant())
            {
              case "DISTINCT TYPE":
                distinctTypeNameTrl = distinctTypeTrl;
                structuredTypeNameTrl = strucTypeTrl ?? DummyTrl;
                break;
              case "STRUCTURED TYPE":
              case "REFERENCE":
                structuredTypeNameTrl = strucTypeTrl;
                distinctTypeNameTrl = distinctTypeTrl ?? DummyTrl;
                break;
            }

            OnPropertiesUpdated(this, null);
            OnCommonUpdated(this, null);
          }
        }
      }
    }

    [Browsable(false), XmlIgnore]
    public ITrl SchemaList
    {
      get
      {
        return this.m_conn.SchemaTrl;
      }
    }
    [GlobalizedCategory("\t\tCommon"), GlobalizedName("Type schema")]
    [PropertyChange(true), PropertyOrder(3)]
    [TrlEditor("SchemaList", TrlDisplayType.Grid), Editor(typeof(TrlEditor), typeof(UITypeEditor))]
    [GlobalizedDescription("Schema of the column type."), XmlIgnore]
    public ITrl DistinctTypeSchema
    {
      get
      {
        return distinctTypeSchemaTrl;
      }
      set
      {
        // A null on either side always counts as a change. Any change clears the type name,
        // because a name from the old schema no longer applies.
        if (distinctTypeSchemaTrl == null || value == null || distinctTypeSchemaTrl.Location != value.Location)
        {
          distinctTypeSchemaTrl = value;
          distinctTypeNameTrl = null;
          BuildColumnSQL();
          OnPropertiesUpdated(this, null);
          OnCommonUpdated(this, null);
        }
      }
    }
    [Browsable(false), XmlIgnore]
    public ITrl DistinctTypeList
    {
      get
      {
        if (distinctTypeSchemaTrl == null)
          return null;
        // The resulting list Trl keeps the connection of this column and lists the distinct types
        // of the chosen schema.
        TrlParser parser = new TrlParser(this.distinctTypeSchemaTrl);
        /* Note: The next two lines are odd, but a schema trl references never contains a schema level deeper in it.
         * Therefore we need to fool it perfor (what resembles) a call to 
         * ITrl udtListTrl = new DistinctTypeListTrl(DistinctTypeSchema.Location, m_conn);
         */
        parser.Type = "SUBROUTINEPARAMDT";
        parser.Schema = parser.DatabaseObject;
        parser.DatabaseObject = null;
        return new SubroutineParamTypeDTListTrl(parser.Trl, m_conn);
      }
    }
    [GlobalizedCategory("\t\tCommon"), GlobalizedName("Distinct type name")]
    [PropertyOrder(4)]
    [TrlEditor("DistinctTypeList", TrlDisplayType.Grid, "DISTINCTTYPE"), Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
    [Required(typeof(TrlEditor))]
    [GlobalizedDescription("Name of the column Distinct Type."), XmlIgnore]
    public ITrl DistinctType
    {
      get
      {
        return distinctTypeNameTrl;
      }
      set
      {
        distinctTypeNameTrl = value;
        // The locator option is only kept while the chosen distinct type is LOB-based.
        SubroutineParamTypeTrl.DropLocator(datatypeTrl);

        if (distinctTypeNameTrl != null)
        {
          int iFirstPos, iSecondPos;
          // Reads the distinct type's catalog properties to learn its source type. Only the first
          // row is used, and both the SOURCESCHEMA and SOURCENAME columns must be present.
          DistinctTypePropertyTrl udtPropertyTrl = new DistinctTypePropertyTrl(distinctTypeNameTrl.Location + "/PROPERTIES", m_conn);
          FastTable properties = udtPropertyTrl.FastTable;
          FastTable propertiesTable = properties;
          if (propertiesTable != null && propertiesTable.Rows.Count >= 1 && ((iFirstPos = propertiesTable.Columns.IndexOf("SOURCESCHEMA")) >= 0) && ((iSecondPos = propertiesTable.Columns.IndexOf("SOURCENAME")) >= 0))
          {
            // Trailing blanks are trimmed so the equality and EndsWith checks below match catalog
            // values.
            string sourceSchema = propertiesTable.Rows[0][iFirstPos].ToString().TrimEnd();
            string sourceName = propertiesTable.Rows[0][iSecondPos].ToString().TrimEnd();
            // A built-in source whose name ends in LOB, such as BLOB or CLOB, makes the distinct
            // type locator-capable.
            if (sourceSchema == "SYSIBM" && sourceName.EndsWith("LOB"))
            {
              SubroutineParamTypeTrl param = datatypeTrl as SubroutineParamTypeTrl;
              if (param != null)
              {
                // The data type's Supports is replaced by a dictionary holding only the as-locator
                // attribute. PropertyFilter then offers AS LOCATOR, and no longer offers
                // precision, scale or length, for this column.
                param.Supports = new StringDictionary();
                param.Supports.Add(SubroutineParamTypeTrl.attribAslocator, null);
              }
            }
          }
        }
        // The returned text is discarded here; the call runs the type clause against the new state
        // before observers are notified.
        BuildColumnSQL();
        OnPropertiesUpdated(this, null);
        OnCommonUpdated(this, null);
      }
    }
    [GlobalizedCategory("\t\tCommon"), GlobalizedName("Structured type schema")]
    [PropertyChange(true), PropertyOrder(5)]
    [TrlEditor("SchemaList", TrlDisplayType.Grid), Editor(typeof(TrlEditor), typeof(UITypeEditor))]
    [XmlIgnore]
    public ITrl StructuredTypeSchema
    {
      get
      {
        return structuredTypeSchemaTrl;
      }
      set
      {
        // Mirrors DistinctTypeSchema: any change or null clears the structured type name.
        if (structuredTypeSchemaTrl == null || value == null || structuredTypeSchemaTrl.Location != value.Location)
        {
          structuredTypeSchemaTrl = value;
          structuredTypeNameTrl = null;
          BuildColumnSQL();
          OnPropertiesUpdated(this, null);
          OnCommonUpdated(this, null);
        }
      }
    }
    [Browsable(false), XmlIgnore]
    public ITrl StructuredTypeList
    {
      get
      {
        if (structuredTypeSchemaTrl == null)
          return null;
        TrlParser parser = new TrlParser(this.structuredTypeSchemaTrl);
        /* Note: The next two lines are odd, but a schema trl references never contains a schema level deeper in it.
         * Therefore we need to fool it perfor (what resembles) a call to 
         * ITrl typeListTrl = new StructuredTypeListTrl(StructuredTypeSchema.Location, m_conn);
         */
        parser.Type = "STRUCTUREDTYPE";
        // The DatabaseObject is moved into Schema and then cleared.
        parser.Schema = parser.DatabaseObject; // the returned trl schema node will be what we lookup for and compare with ALL_, where there is no parent node
        parser.DatabaseObject = null;
        return new StructuredTypeListTrl(parser.Trl, m_conn);
      }
    }
    [GlobalizedCategory("\t\tCommon"), GlobalizedName("Structured type name")]
    [PropertyOrder(6)]
    [TrlEditor("StructuredTypeList", TrlDisplayType.Grid, false), Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
    [Required(typeof(TrlEditor))]
    [GlobalizedDescription("Name of the parameter Structured Type."), XmlIgnore]
    public ITrl StructuredType
    {
      get
      {
        return structuredTypeNameTrl;
      }
      set
      {
        // No equality check: every assignment rebuilds the clause and fires both update events.
        structuredTypeNameTrl = value;
        BuildColumnSQL();
        OnPropertiesUpdated(this, null);
        OnCommonUpdated(this, null);
      }
    }

    [GlobalizedName("Is bit data")]
    [GlobalizedCategory("\t\tCommon"), PropertyOrder(7)]
    public bool columnBitData
    {
      get
      {
        // Only CHARACTER, VARCHAR and CHAR report bit data; for any other type a stored true reads
        // as false.
        if ((this.m_Datatype.ToUpperInvariant() == "CHARACTER" || this.m_Datatype.ToUpperInvariant() == "VARCHAR" || this.m_Datatype.ToUpperInvariant() == "CHAR") && this.m_ForBitData)
          return true;

        return false;
      }
      set
      {
        // The flag is ignored for non-character types, so changing type and back can bring back an
        // old true.
        if (this.m_Datatype.ToUpperInvariant() == "CHARACTER" || this.m_Datatype.ToUpperInvariant() == "VARCHAR" || this.m_Datatype.ToUpperInvariant() == "CHAR")
        {
          this.m_ForBitData = value;
          OnCommonUpdated(this, null);
        }
      }
    }

    [GlobalizedName("As locator")]
    [GlobalizedCategory("\t\tCommon"), PropertyOrder(8)]
    public bool asLocator
    {
      get
      {
        // Disallowed locator support hides any stored flag; the setter below still stores it.
        if (!AsLocatorAllowed())
          return false;

        // LOBs
        if (this.m_Datatype.ToUpperInvariant().EndsWith("LOB"))
          return this.m_AsLocator;

        // Distincts
        if (this.m_Datatype.ToUpperInvariant() != "DISTINCT TYPE")
          return false; // only LOBs and Distincts used in table functions has locator. (Structured types does not when outclipped via table functions)
        // A distinct type reports a locator only when its data type Trl was marked locator-capable
        // by the DistinctType setter.
        SubroutineParamTypeTrl distTrlParam = this.datatypeTrl as SubroutineParamTypeTrl;
        return distTrlParam != null
          && distTrlParam.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator)
          && m_AsLocator;
      }
      set
      {
        // LOBs
        if (this.m_Datatype.ToUpperInvariant().EndsWith("LOB"))
        {
          this.m_AsLocator = value;
          OnCommonUpdated(this, null);
          return;
        }

        // Distincts
        if (this.m_Datatype.ToUpperInvariant() != "DISTINCT TYPE")
          return; // only LOBs and Distincts used in table functions has locator. (Structured types does not when outclipped via table functions)
        // The flag is kept for a distinct type only if it is locator-capable; for other non-LOB
        // types the assignment is dropped without an event.
        SubroutineParamTypeTrl distTrlParam = this.datatypeTrl as SubroutineParamTypeTrl;
        if (distTrlParam != null && distTrlParam.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator))
        {
          this.m_AsLocator = value;
          OnCommonUpdated(this, null);
          return;
        }
      }
    }
    #endregion class properties

    #region Trl Rebuilders

    // Called mainly when loading from template or trl store
    public void RebuildTypeTrls(TrlParser parser, string DataTypeValue, string SchemaValue, string TypeValue)
    {
      // we want to use the same object instance, due to the way references are handled
      foreach (ITrl datatype in ((SubroutineParamTypeListTrl)this.ColumnTypeList).GetTrls())
        if (datatype.Name == DataTypeValue)
        {
          // Writes the field directly, bypassing the DatatypeTrl setter, so no size defaults are
          // applied and no per-setter events fire.
          this.datatypeTrl = datatype;
          break;
        }
      switch (DataTypeValue.ToUpperInvariant())
      {
        case "DISTINCT TYPE":
          // An empty schema falls back to the schema currently selected, by default the
          // connection's last schema from SetDefaults.
          if (String.IsNullOrEmpty(SchemaValue))
            SchemaValue = DistinctTypeSchema.Name;
          this.distinctTypeSchemaTrl = new SchemaTrl(this.m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd()), this.m_conn);
          if (String.IsNullOrEmpty(TypeValue))
            this.distinctTypeNameTrl = null;
          else
            this.distinctTypeNameTrl = new DistinctTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("DISTINCTTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd()) + "/" + TrlParser.Encode(TypeValue.TrimEnd()), this.m_conn);
          break;
        case "STRUCTURED TYPE":
        case "REFERENCE":
          if (String.IsNullOrEmpty(SchemaValue))
            SchemaValue = this.StructuredTypeSchema.Name;
          this.structuredTypeSchemaTrl = new SchemaTrl(this.m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(SchemaValue.TrimEnd()), this.m_conn);
          if (String.IsNullOrEmpty(TypeValue))
            this.structuredTypeNameTrl = null;
          else
            this.structuredTypeNameTrl = new StructuredTypeTrl(parser.BaseTrl + "/" + TrlParser.Encode("STRUCTUREDTYPE") + "/" + TrlParser.Encode(SchemaValue.TrimEnd()) + "/" + TrlParser.Encode(TypeValue.TrimEnd()), this.m_conn);
          break;
        default:
          break;
      }
      // A single PropertiesUpdated notification stands for all the fields changed directly above.
      this.OnPropertiesUpdated(this, new EventArgs());
    }
    #endregion

    #region Helpers
    [Browsable(false), XmlIgnore]
    public BaseTrl DummyTrl
    {
      get
      {
        // Returns a new placeholder each call, rooted at the connection's type Trl path. It marks
        // an unused name slot, and GetObjectProperties recognises it by location.
        return new BaseTrl(m_conn.TypeTrlPath);
      }
    }

    #endregion Helpers

    #region additional public properties

    [Browsable(false)]
    public int columnOrdinal
    {
      get
      {
        return m_Ordinal;
      }
      set
      {
        m_Ordinal = value;
      }
    }
    [GlobalizedName("Length"), GlobalizedCategory("\t\tSize"), PropertyOrder(1)]
    public long columnSize
    {
      get
      {
        return m_Length;
      }
      set
      {
        // For DECIMAL types a new length is also taken as precision, without the 1 to 31 clamp
        // that the columnPrecision setter applies.
        m_Length = value;
        if (m_Datatype.ToUpperInvariant().StartsWith("DECIMAL"))
          this.m_Precision = m_Length;
        OnCommonUpdated(this, null);
      }
    }
    [GlobalizedName("Precision"), GlobalizedCategory("\t\tSize"), PropertyOrder(2)]
    public long columnPrecision // from trl file in precision attribute
    {
      get
      {
        return m_Precision;
      }
      set
      {
        this.m_Precision = value;

        // Each type derives length from precision.
        switch (m_Datatype.ToUpperInvariant())
        {
          case "TIMESTAMP":
            if (m_Precision < 0)
              m_Precision = 0;
            else if (m_Precision > 12)
              m_Precision = 12;
            // Length is 7 plus half the precision rounded up; e.g. precision 6 gives 7 + 7/2 = 10,
            // precision 12 gives 13, and precision 0 gives 7.
            m_Length = 7 + (m_Precision + 1) / 2;
            break;
          case "DECFLOAT":
            // DECFLOAT has two sizes only: a precision up to 16 becomes 16 with length 8, anything
            // above becomes 34 with length 16, e.g. 20 becomes 34.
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
            // Precision is forced into 1..31, e.g. 0 becomes 1 and 40 becomes 31, and length
            // mirrors it.
            if (m_Precision <= 0)
              m_Precision = 1;
            // m_Scale validated in scale set
            else if (m_Precision > 31)
              m_Precision = 31;
            m_Length = m_Precision;
            break;
          default:
            // All others, use length as Precision
            m_Length = m_Precision;
            break;
        }

        OnCommonUpdated(this, null);
      }
    }
    [GlobalizedName("\t\tScale"), GlobalizedCategory("\t\tSize"), PropertyOrder(3)]
    public long columnScale
    {
      get
      {
        return m_Scale;
      }
      set
      {
        // Scale uses the current precision, so precision should be set before scale. For example,
        // precision 5 then scale 8 leaves scale 5.
        m_Scale = value;

        // DECIMAL value's Scale cannot exceed the Precision
        if (this.m_Datatype.ToUpperInvariant() == "DECIMAL" && this.m_Scale > this.m_Precision)
          m_Scale = this.m_Precision;

        OnCommonUpdated(this, null);
      }
    }
    [Browsable(false), XmlIgnore]
    public string columnUnit
    {
      get
      {
        // For LOB types the unit text is the enum name of lobUnit; for other types it is empty.
        if (columnDatatype.ToUpperInvariant().EndsWith("LOB"))
          return lobUnit.ToString();
        else
          return string.Empty;
      }
      set
      {
        if (columnDatatype.ToUpperInvariant().EndsWith("LOB"))
          this.m_Unit = value;
        else
          this.m_Unit = string.Empty;
      }
    }
    [GlobalizedName("Unit"), GlobalizedCategory("\t\tSize"), PropertyOrder(4)]
    public SelectTypeControl.LOBUnits lobUnit
    {
      get
      {
        return m_LobUnit;
      }
      set
      {
        m_LobUnit = value;
        OnCommonUpdated(this, null);
      }
    }

    [Browsable(false), XmlIgnore]
    public string columnColumnSQL
    {
      get
      {
        return BuildColumnSQL();
      }
    }

    #endregion  additional public properties

    #region additional public members

    /// <summary>
    /// Key under which CommonUpdated handlers are kept in the Events list.
    /// </summary>
    private static readonly object commonUpdatedEvent = new object();

    [Browsable(false)]
    public event EventHandler CommonUpdated
    {
      add { Events.AddHandler(commonUpdatedEvent, value); }
      remove { Events.RemoveHandler(commonUpdatedEvent, value); }
    }
    #endregion  additional public members
    /// <summary>
    /// Returns false only for external table functions written in OLEDB; with no function
    /// properties it returns true.
    /// </summary>
    public bool AsLocatorAllowed()
    {
      // when external table function with language as OLEDB, long var types (handles as LOBs in ADO.Net) are the only datatypes supported with the AS LARGE binary clause
      if (m_functionProperties != null
          && m_functionProperties.FunctionType == FunctionProperties.FunctionTypeEnum.External_Table
          && m_functionProperties.FuncLanguage == FunctionProperties.Language.OLEDB)
        return false;
      return true;
    }

    #region Private helpers
    /// <summary>
    /// Matches only on the DatabaseObject part of the saved location, so a type saved under another
    /// schema or connection maps onto the entry of the same name in the current list. It returns
    /// null if no entry matches.
    /// </summary>
    private ITrl RebuildDataTypeTrl(string templateLocation)
    {
      if (m_conn == null) return null;
      SubroutineParamTypeListTrl datatypeListTrl = (SubroutineParamTypeListTrl)ColumnTypeList;
      if (String.IsNullOrEmpty(templateLocation) || datatypeListTrl == null) return null;
      TrlParser srcParser = new TrlParser(templateLocation);
      // only comare DatabaseObject and attributes. Schema and Type can be different
      foreach (SubroutineParamTypeTrl tempDatatypeTrl in datatypeListTrl.GetTrls())
      {
        if (srcParser.DatabaseObject == tempDatatypeTrl.Parser.DatabaseObject)
          return tempDatatypeTrl;
      }
      return null;
    }
    /// <summary>
    /// The saved location's DatabaseObject is taken as the schema name and rebuilt under the
    /// current connection's schema Trl.
    /// </summary>
    private ITrl RebuildSchemaTrl(string templateLocation) // SchemaTrl SchemaNode
    {
      if (String.IsNullOrEmpty(templateLocation) || m_conn == null) return null;
      TrlParser srcParser = new TrlParser(templateLocation);
      if (srcParser.DatabaseObject == null) return null;
      // Construct plain trl within schema
      string trlPath = this.m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(srcParser.DatabaseObject);
      return new SchemaTrl(trlPath, m_conn);
    }
    private enum RebuildType { UDDT, StructuredType }
    /// <summary>
    /// Rebuilds the path from the connection's type Trl path plus the saved type, schema and object
    /// parts. A template from another connection thus resolves against the current one.
    /// </summary>
    private ITrl RebuildObjectTrl(string templateLocation, RebuildType trlType) // returns a trl based on the name of the connection
    {
      if (String.IsNullOrEmpty(templateLocation) || m_conn == null) return null;
      TrlParser srcParser = new TrlParser(templateLocation);
      if (srcParser.DatabaseObject == null) return null;
      string trlPath = m_conn.TypeTrlPath + srcParser.Type + "/" + TrlParser.Encode(srcParser.Schema) + "/" + TrlParser.Encode(srcParser.DatabaseObject);

      switch (trlType)
      {
        case RebuildType.UDDT:
          return new DistinctTypeTrl(trlPath, m_conn);
        case RebuildType.StructuredType:
          return new StructuredTypeTrl(trlPath, m_conn);
        default:
          return null;
      }
    }
    private void OnCommonUpdated(object sender, EventArgs args)
    {
      // With no connection the event is suppressed.
      if (this.m_conn == null)
        return;

      EventHandler commonUpdated = (EventHandler)Events[commonUpdatedEvent];
      if (commonUpdated != null)
        commonUpdated(sender, args);
    }
    #endregion

    #region non-static helpers
    /// <summary>
    /// Decides which properties the grid shows for the current type; unnamed properties are always
    /// shown.
    /// </summary>
    protected override bool PropertyFilter(PropertyDescriptor property)
    {
      SubroutineParamTypeTrl param = datatypeTrl as SubroutineParamTypeTrl;
      string datatype = this.m_Datatype.ToUpperInvariant();

      switch (property.Name)
      {
        case "lobUnit":
          return datatype.EndsWith("LOB");
        case "asLocator":
          if (!AsLocatorAllowed())
            return false;
          if (datatype.EndsWith("LOB"))
            return true;
          if (datatype != "DISTINCT TYPE")
            return false; // currently only LOBs and Distincts can be used with AS LOCATOR
          SubroutineParamTypeTrl distTrlParam = this.datatypeTrl as SubroutineParamTypeTrl;
          if (distTrlParam != null
              && distTrlParam.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator))
            return true;
          return false;
        case "columnPrecision":
          // Precision, scale and size are shown only when the chosen data type Trl lists the
          // matching attribute in Supports.
          return param != null && param.Supports.ContainsKey(SubroutineParamTypeTrl.attribPrecision);
        case "columnScale":
          return param != null && param.Supports.ContainsKey(SubroutineParamTypeTrl.attribScale);
        case "columnSize":
          return param != null && param.Supports.ContainsKey(SubroutineParamTypeTrl.attribLength);
        case "columnBitData":
          return (this.m_Datatype.ToUpperInvariant() == "CHARACTER" || this.m_Datatype.ToUpperInvariant() == "VARCHAR");
        case "DistinctTypeSchema":
        case "DistinctType":
          return datatype == "DISTINCT TYPE";
        case "StructuredTypeSchema":
        case "StructuredType":
          return datatype == "STRUCTURED TYPE" || datatype == "REFERENCE";
        default:
          return true;
      }
    }
    public string BuildColumnSQL()
    {
      // Builds the column's type clause. For example: VARCHAR length 100 with bit data gives
      // "VARCHAR(100) for bit data"; CLOB length 2 in KBytes with a locator gives "CLOB(2K) as
      // locator"; DECIMAL 10,2 gives "DECIMAL(10, 2)"; INTEGER gives "INTEGER".
      string retVal = string.Empty;

      string lengthSpecifier = string.Empty;
      // Bytes adds no suffix, so a byte-sized LOB is written with a bare number, e.g.
      // "BLOB(1024)".
      switch (lobUnit)
      {
        case SelectTypeControl.LOBUnits.KBytes:
          lengthSpecifier = "K";
          break;
        case SelectTypeControl.LOBUnits.MBytes:
          lengthSpecifier = "M";
          break;
        case SelectTypeControl.LOBUnits.GBytes:
          lengthSpecifier = "G";
          break;
      }

      retVal = columnDatatype.ToUpperInvariant();
      switch (columnDatatype.ToUpperInvariant())
      {
        case "CHARACTER":
        case "VARCHAR":
          retVal += "(" + columnSize.ToString() + ")";
          if (columnBitData)
            retVal += " for bit data";
          break;
        case "GRAPHIC":
        case "NCHAR":
        case "NVARCHAR":
        case "VARGRAPHIC":
          retVal += "(" + columnSize.ToString() + ")";
          break;
        case "BLOB":
        case "CLOB":
        case "DBCLOB":
        case "NCLOB":
          retVal += "(" + columnSize.ToString() + lengthSpecifier + ")";
          // The raw flag is used here, but only while AsLocatorAllowed holds, matching the
          // asLocator getter.
          if (AsLocatorAllowed() && m_AsLocator)
            retVal += " as locator";
          break;
        case "DECIMAL":
          retVal += "(" + columnPrecision.ToString() + ", " + columnScale.ToString() + ")";
          break;
        case "DECFLOAT":
          retVal += "(" + columnPrecision.ToString() + ")";
          break;
        case "TIMESTAMP":
          // Precision 6 produces bare TIMESTAMP with no precision suffix; precision 0 is written
          // only where the type takes a precision.
          SubroutineParamTypeTrl tsParam = datatypeTrl as SubroutineParamTypeTrl;
          if (this.m_Precision != 6 && (this.m_Precision > 0 || (tsParam != null && tsParam.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision))))
            retVal += "(" + columnPrecision.ToString() + ")";
          // else nothing -- default 6) 
          break;
        case "DISTINCT TYPE":
          // Distinct and structured types replace the type name with schema-qualified text, e.g.
          // "MYSCHEMA.MONEY".
          if (DistinctType == null)
            retVal = DistinctTypeSchema.Name + "." + unknownValue;
          else
            retVal = DistinctTypeSchema.Name + "." + DistinctType.Name;
          SubroutineParamTypeTrl dTypeParam = datatypeTrl as SubroutineParamTypeTrl;
          if (dTypeParam != null
              && dTypeParam.Supports.ContainsKey(SubroutineParamTypeTrl.attribAslocator)
              && AsLocatorAllowed() && m_AsLocator)
            retVal += " as locator";
          break;
        case "STRUCTURED TYPE":
          // setting columnDataType to STRUCTURED TYPE instead of REF(...) to avoid validation where no length etc. are used.
          if (StructuredType == null)
            retVal = StructuredTypeSchema.Name + "." + unknownValue;
          else
            retVal = StructuredTypeSchema.Name + "." + StructuredType.Name;
          break;
        case "REFERENCE":
          // A reference wraps the structured type name, e.g. "REF(MYSCHEMA.ADDR)".
          retVal = "REF(";
          if (StructuredType == null)
            retVal += StructuredTypeSchema.Name + "." + unknownValue;
          else
            retVal += StructuredTypeSchema.Name + "." + StructuredType.Name;
          retVal += ")";
          break;
        default:
          break;
      }

      return retVal;
    }
    public int CompareTo(object obj)
    {
      // Any other object, null included, throws, so mixed lists cannot be sorted.
      if (!(obj is ColumnProperties))
        throw new InvalidCastException("Sorting failed");

      ColumnProperties compareObj = (ColumnProperties)obj;

      // Orders by ordinal alone; equal ordinals compare as equal.
      return this.m_Ordinal.CompareTo(compareObj.m_Ordinal);
    }

    #endregion non-static helpers

    #region non-static public helpers
    /// <summary>
    /// Copies each current Trl location into its string property, skipping nulls and placeholders.
    /// Each setter then finds the matching Trl already in place and skips its rebuild; the schema
    /// locations are set before the name locations, so no names are cleared.
    /// </summary>
    public void GetObjectProperties()
    {
      string dummyLocation = DummyTrl.Location;
      if (DatatypeTrl != null && DatatypeTrl.Location != dummyLocation)
        this.DatatypeTrlLocation = DatatypeTrl.Location;
      if (DistinctTypeSchema != null && DistinctTypeSchema.Location != dummyLocation)
        this.DistinctTypeSchemaTrlLocation = DistinctTypeSchema.Location;
      if (DistinctType != null && DistinctType.Location != dummyLocation)
        this.DistinctTypeNameTrlLocation = DistinctType.Location;
      if (StructuredTypeSchema != null && StructuredTypeSchema.Location != dummyLocation)
        this.StructuredTypeSchemaTrlLocation = StructuredTypeSchema.Location;
      if (StructuredType != null && StructuredType.Location != dummyLocation)
        this.StructuredTypeNameTrlLocation = StructuredType.Location;
    }
    #endregion

  }
}
