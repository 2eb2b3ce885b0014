/*
 * Holds the editable description of one column returned by a subroutine, for display in a property
 * grid, and renders it as a column declaration string. Type choices are Trl tree nodes reached
 * through the connection. The datatype node decides which size, encoding and locator properties
 * PropertyFilter shows, and choosing "Distinct Type" brings in schema and name nodes. The type and
 * size setters keep length, precision and scale consistent with each other and raise
 * CommonUpdated, which fires only once a connection is set. An instance made by the parameterless
 * constructor needs InitColumnProperties before any connection-based member is read, and Clone
 * rebuilds every Trl node against the same connection.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Db;
using System.Xml.Serialization;
using Quest.FastData;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Schema;
using System.Collections.Specialized;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
  public sealed class ColumnProperties : FilteredObject, ICloneable
  {
    #region Declarations

    /// <summary>
    /// Key for the CommonUpdated handlers in the inherited Events collection. It is static, so all
    /// instances share one key while each instance keeps its own handler list.
    /// </summary>
    private static readonly object commonUpdatedEvent = new object();

    #endregion
    #region Fields

    /// <summary>
    /// The associated PropertyObject instance.
    /// </summary>
    private SubroutineZOSProperties owner;
    /// <summary>
    /// The database connection to use.
    /// </summary>
    private IConnection connection;
    // common
    private string originalName = string.Empty;
    /// <summary>
    /// ToString compares this with originalName to decide whether the name is written through
    /// DoubleQuote or as typed.
    /// </summary>
    private string name = string.Empty;
    /// <summary>
    /// For DECIMAL and DECFLOAT types the Precision setter rewrites this field, so it is not always
    /// the value the user typed.
    /// </summary>
    private int length;
    private int precision;
    private int scale;
    /// <summary>
    /// Unit for length. getDTExtra prints it only when it is not Bytes and the type supports the
    /// unit attribute.
    /// </summary>
    private SizeTypeEnum sizeType;
    // subroutine parameters
    private CCSIDEnum colCCSID;
    /// <summary>
    /// The DistinctType setter can force this to false when the chosen distinct type is not
    /// LOB-based.
    /// </summary>
    private bool asLocator;
    // type trees
    private ITrl datatypeTrl; // SubroutineParamTypeTrl
    private ITrl distinctTypeSchemaTrl; // SchemaTrl
    private ITrl distinctTypeNameTrl; // DistinctTypeTrl or DummyTrl
    /// <summary>
    /// Built lazily by DummyTrl. It fills the distinct type name slot when the datatype is not a
    /// distinct type.
    /// </summary>
    private BaseTrl dummyTrl;
    // tag
    private object tag;

    #endregion
    #region Properties

    [Browsable(false), XmlIgnore]
    public SubroutineZOSProperties Owner
    {
      get { return owner; }
      set { owner = value; }
    }

    [Browsable(false), XmlIgnore]
    public BaseTrl DummyTrl
    {
      get
      {
        // Built once per instance from the root of the connection's type tree. It needs the
        // connection, so it cannot be read before InitColumnProperties or the clone constructor
        // has run.
        if (dummyTrl == null)
        {
          TrlParser oParser = new TrlParser(connection.TypeTrl);
          dummyTrl = new BaseTrl(oParser.BaseTrl);
        }
        return dummyTrl;
      }
    }

    [Browsable(false), XmlIgnore]
    public string OriginalName
    {
      get { return originalName; }
      set { originalName = value; }
    }

    [Browsable(false), XmlIgnore]
    public ITrl DatatypeContext
    {
      // A new list node is built on every read and rooted at PARAMETERTYPES under a placeholder
      // schema path, so callers never share one list instance.
      get
      {
        // Inhibit TABLE LIKE
        SubroutineParamTypeListTrl c = new SubroutineParamTypeListTrl(connection.TypeTrl.Location + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", connection);
        c.IncludeTableLike = false;
        return c;
      }
    }

    [Browsable(false), XmlIgnore]
    public object Tag
    {
      get { return tag; }
      set { tag = value; }
    }

    [Browsable(false), XmlIgnore]
    public string Datatype
    {
      // Unquoted type name plus the short-form size suffix, for example " DECIMAL(10, 2)" with its
      // leading space. Equals compares columns by this string, so CCSID, subtype and locator do
      // not affect equality.
      get
      {
        string s = getDTName(false);
        s += getDTExtra(true);
        return s;
      }
    }

    [Browsable(false)]
    public event EventHandler CommonUpdated
    {
      add { Events.AddHandler(commonUpdatedEvent, value); }
      remove { Events.RemoveHandler(commonUpdatedEvent, value); }
    }

    [GlobalizedCategory("\tCommon")]
    [GlobalizedName("Name")]
    [PropertyOrder(1)]
    [GlobalizedDescription("Name of returned table column."), Quest.Toad.GlobalizedProperties.Required, Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
    public string Name
    {
      get { return name; }
      // Every assignment raises CommonUpdated, even when the value is unchanged.
      set { name = value; OnCommonUpdated(this, null); }
    }

    [GlobalizedCategory("\tCommon")]
    [GlobalizedName("Type")]
    [GlobalizedDescription("Type of returned table column.")]
    [TrlEditor("DatatypeContext", TrlDisplayType.None, null, null, true), Editor(typeof(TrlEditor), typeof(UITypeEditor)), PropertyChange(true)]
    [PropertyOrder(3)]
    [XmlIgnore]
    public ITrl DatatypeTrl
    {
      get { return datatypeTrl; }
      set
      {
        // Any value that is not a SubroutineParamTypeTrl is ignored: the type stays as it was and
        // no event is raised.
        if (value is SubroutineParamTypeTrl)
        {
          // Ignore length & precision if not of the right type (LOB case primarily).
          if (datatypeTrl != null && (datatypeTrl as SubroutineParamTypeTrl).DTLengthType != (value as SubroutineParamTypeTrl).DTLengthType)
          {
            // When the new type sizes itself differently (for example length-based after
            // precision-based), stale sizes are cleared so the defaults below take effect.
            length = 0; precision = 0; sizeType = SizeTypeEnum.Bytes;
          }

          datatypeTrl = value;

          // Apply actual defaults to the properties, then retrieve and display what's been set.
          SubroutineParamTypeTrl tdata = datatypeTrl as SubroutineParamTypeTrl;
          if (tdata.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
          {
            // Assigned through the Precision setter, so DECIMAL clamping and length mirroring run.
            // That setter also raises its own CommonUpdated.
            Precision = tdata.DTPrecision;
          }
          else if (tdata.DTLengthType == SubroutineParamTypeTrl.LengthType.LengthBased)
          {
            // Written to the field directly, which skips the Length setter and its event; one
            // event is raised at the end instead.
            length = tdata.DTLength;
          }
          else if (tdata.DTLengthType != SubroutineParamTypeTrl.LengthType.NA)
          {
            // NA unused for subroutines, only types are "length", "precision", and "none".
            if (tdata.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision) && Precision == 0)
            {
              Precision = tdata.DTPrecision;
            }
            else if (tdata.SupportsAttribute(SubroutineParamTypeTrl.attribLength) && Length == 0)
            {
              length = tdata.DTLength;
              sizeType = SizeTypeEnum.Bytes;
              if (tdata.SupportsAttribute(SubroutineParamTypeTrl.attribUnit))
              {
                // Passes the byte default just stored to XlateLength, which writes both length and
                // sizeType back into the fields.
                SubroutineZOSProperties.XlateLength(Length, out length, out sizeType);
              }
            }
          }

          // For "Distinct Type", the placeholder name node is dropped so that only a real
          // DistinctTypeTrl counts as chosen. For any other type, an empty name slot receives the
          // placeholder.
          if (datatypeTrl.Name == "Distinct Type")
          {
            if (distinctTypeNameTrl != null && !(distinctTypeNameTrl is DistinctTypeTrl))
            {
              distinctTypeNameTrl = null;
            }
          }
          else
          {
            if (distinctTypeNameTrl == null)
            {
              distinctTypeNameTrl = DummyTrl;
            }
          }
          OnCommonUpdated(this, null);
        }
      }
    }

    [Browsable(false)]
    public string DatatypeLocation { get; set; }

    [Browsable(false), XmlIgnore]
    public ITrl SchemaList
    {
      get { return connection.SchemaTrl; }
    }

    [GlobalizedCategory("\tCommon")]
    [GlobalizedName("Distinct type schema")]
    [GlobalizedDescription("Schema of the returned column Distinct Type.")]
    [TrlEditor("SchemaList", TrlDisplayType.None), Editor(typeof(TrlEditor), typeof(UITypeEditor)), PropertyChange(true)]
    [PropertyOrder(4)]
    [XmlIgnore]
    public ITrl DistinctTypeSchema
    {
      get { return distinctTypeSchemaTrl; }
      set
      {
        // Reacts only when the location differs. The chosen name is cleared because it belonged to
        // the previous schema.
        if (distinctTypeSchemaTrl.Location != value.Location)
        {
          distinctTypeSchemaTrl = value;
          distinctTypeNameTrl = null;
          OnCommonUpdated(this, null);
        }
      }
    }

    [Browsable(false)]
    public string DistinctTypeSchemaLocation
    {
      get
      {
        // Null when no schema node is set, so serializers can tell "none" from an empty location.
        if (distinctTypeSchemaTrl == null)
        {
          return null;
        }
        else
        {
          return distinctTypeSchemaTrl.Location;
        }
      }
    }

    [GlobalizedCategory("\tCommon")]
    [GlobalizedName("Distinct type name")]
    [GlobalizedDescription("Name of the returned column Distinct Type."), Quest.Toad.GlobalizedProperties.Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
    [TrlEditor("DistinctTypeSchema", TrlDisplayType.None, "DISTINCTTYPE", null, false)]
    [PropertyOrder(5)]
    [XmlIgnore]
    public ITrl DistinctType
    {
      get { return distinctTypeNameTrl; }
      set
      {
        // Assigning null skips the lookup, so lobBased stays false and the locator check below
        // still runs.
        distinctTypeNameTrl = value;
        bool lobBased = false;
        if (distinctTypeNameTrl != null)
        {
          // Get the source type of this DT, chance to add AS LOCATOR
          int i;
          // Reads the distinct type's PROPERTIES node. Only the first row's SOURCETYPEID is used,
          // and it is mapped to a built-in type name through DBUtil.
          DistinctTypePropertyTrl o = new DistinctTypePropertyTrl(distinctTypeNameTrl.Location + "/PROPERTIES", connection);
          FastTable t = o.FastTable; // caching
          // The lookup is skipped when the table is missing, has no rows or lacks the SOURCETYPEID
          // column; in each of these cases the type counts as not LOB-based.
          if (t != null && t.Rows.Count >= 1 && (i = t.Columns.IndexOf("SOURCETYPEID")) >= 0)
          {
            string srcTypeName = DBUtil.GetDB2ZOSBuiltInDT((int)t.Rows[0][i], 0);
            // Support only the 3 LOB types for now
            if (srcTypeName.Length >= 3 && srcTypeName.Substring(srcTypeName.Length - 3) == "LOB")
            {
              SubroutineParamTypeTrl si = datatypeTrl as SubroutineParamTypeTrl;
              if (si != null)
              {
                // This will add the AS LOCATOR checkbox to the Properties window, only in this one case
                si.Supports = new StringDictionary();
                si.Supports.Add(SubroutineParamTypeTrl.attribAslocator, null);
                lobBased = true;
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

    [Browsable(false)]
    public string DistinctTypeNameLocation
    {
      get
      {
        if (distinctTypeNameTrl == null)
        {
          return null;
        }
        else
        {
          return distinctTypeNameTrl.Location;
        }
      }
    }

    [GlobalizedCategory("\tCommon")]
    [GlobalizedName("Subtype")]
    [GlobalizedDescription("Character subtype of returned table column.")]
    [PropertyOrder(6)]
    public SubTypeEnum SubType { get; set; }

    [GlobalizedCategory("\tCommon")]
    [GlobalizedName("CCSID")]
    [GlobalizedDescription("Character encoding of returned table column.")]
    [PropertyOrder(5)]
    public CCSIDEnum ParamCCSID
    {
      get { return colCCSID; }
      set { colCCSID = value; }
    }

    [GlobalizedCategory("\tCommon")]
    [GlobalizedName("As locator")]
    [GlobalizedDescription("Whether or not the large object column is returned as a locator.")]
    [PropertyOrder(6)]
    public bool AsLocator
    {
      get { return asLocator; }
      set { asLocator = value; }
    }

    [GlobalizedCategory("\tSize")]
    [GlobalizedName("Length")]
    [GlobalizedDescription("Column type length value.")]
    [PropertyOrder(1)]
    public int Length
    {
      get { return length; }
      set
      {
        // Stored first. For DECIMAL it is copied into precision without the 1..31 clamp the
        // Precision setter applies. With no type chosen yet, nothing else happens and no event is
        // raised.
        length = value;

        // Typically only for DECIMAL with scale, where:
        // length -> precision
        // scale -> scale
        // But it seems in this case, length remains untouched
        if (datatypeTrl != null)
        {
          if ((datatypeTrl as SubroutineParamTypeTrl).DTName.StartsWith("DECIMAL"))
          {
            precision = length;
          }
          OnCommonUpdated(this, null);
        }
      }
    }

    [GlobalizedCategory("\tSize")]
    [GlobalizedName("Size type")]
    [GlobalizedDescription("Large object column length unit (K, M, or G).")]
    [PropertyOrder(2)]
    public SizeTypeEnum SizeType
    {
      get { return sizeType; }
      set { sizeType = value; OnCommonUpdated(this, null); }
    }

    [GlobalizedCategory("\tSize")]
    [GlobalizedName("Precision")]
    [GlobalizedDescription("Column type precision value.")]
    [PropertyOrder(3)]
    public int Precision
    {
      get { return precision; }
      set
      {
        precision = value;

        if (datatypeTrl != null)
        {
          String tDTName = (datatypeTrl as SubroutineParamTypeTrl).Name;

          // For DECIMAL, length is aligned to precision. (DB2 treats -1 as unspecified.)
          // For DECFLOAT, different sizes correspond to different precisions.
          // Otherwise, precision is recorded in length (even where the Trl only supports precision).
          if (tDTName.StartsWith("DECFLOAT"))
          {
            // DECFLOAT maps precision to storage length: 16 gives 8 and 34 gives 16. Any other
            // precision leaves length as it was.
            if (precision == 16)
            {
              length = 8;
            }
            else if (precision == 34)
            {
              length = 16;
            }
          }
          else if (tDTName.StartsWith("DECIMAL"))
          {
            // Clamped to 1..31 before mirroring. For example 0 becomes 1 and 40 becomes 31, and
            // length then becomes 31 as well.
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
            // Any other type keeps length equal to precision, so getDTExtra prints the same number
            // whichever attribute the type supports.
            length = precision;
          }

          OnCommonUpdated(this, null);
        }
      }
    }

    [GlobalizedCategory("\tSize")]
    [GlobalizedName("Scale")]
    [GlobalizedDescription("Column type scale value.")]
    [PropertyOrder(4)]
    public int Scale
    {
      get { return scale; }
      set
      {
        scale = value;

        if (datatypeTrl != null)
        {
          String tDTName = (datatypeTrl as SubroutineParamTypeTrl).Name;

          // For DECIMAL the scale may not exceed precision. With precision 5, setting scale 7
          // stores 5.
          if (tDTName.StartsWith("DECIMAL") && scale > precision)
          {
            scale = precision;
          }
          OnCommonUpdated(this, null);
        }
      }
    }

    #endregion
    #region Methods

    #region Constructors

    /// <summary>
    /// Leaves connection and owner null. OnCommonUpdated stays silent until InitColumnProperties is
    /// called.
    /// </summary>
    public ColumnProperties()
    {
      // Required for XML deserialization
    }

    public ColumnProperties(SubroutineZOSProperties owner, IConnection connection)
    {
      InitColumnProperties(owner, connection);
    }

    public void InitColumnProperties(SubroutineZOSProperties owner, IConnection connection)
    {
      // Base
      this.owner = owner;
      // The connection must be set before the loop, because DatatypeContext, DummyTrl and the
      // event all depend on it.
      this.connection = connection;
      // INTEGER becomes the default type through the DatatypeTrl setter, so its defaults are
      // applied and CommonUpdated fires. If no node is named INTEGER, datatypeTrl stays null.
      foreach (ITrl t in (DatatypeContext as SubroutineParamTypeListTrl).GetTrls())
      {
        if (t.Name == "INTEGER")
        {
          DatatypeTrl = t;
          break;
        }
      }
      // The owner's schema is encoded with TrlParser.Encode before it is appended as a path
      // segment under the schema list location.
      string strSchemaListTrlLocation = connection.SchemaTrl.Location + "/" + TrlParser.Encode(owner.Schema);
      distinctTypeSchemaTrl = new SchemaTrl(strSchemaListTrlLocation, connection);
      distinctTypeNameTrl = DummyTrl;
    }

    /// <summary>
    /// Builds fresh Trl nodes from the locations of the source's nodes. Owner is not set. A
    /// distinct type name is carried over only if it is a real DistinctTypeTrl, so a placeholder
    /// becomes null in the copy.
    /// </summary>
    private ColumnProperties(IConnection connection, string originalName, string name, int length, int precision, int scale, SizeTypeEnum sizeType, SubTypeEnum subType, CCSIDEnum colCCSID, bool asLocator, ITrl datatypeTrl, ITrl distinctTypeSchemaTrl, ITrl distinctTypeNameTrl, object tag)
    {
      // Base
      this.connection = connection;
      // Common
      this.originalName = originalName;
      this.name = name;
      this.length = length;
      this.precision = precision;
      this.scale = scale;
      this.sizeType = sizeType;
      this.SubType = subType;
      // RoutineParameter
      this.colCCSID = colCCSID;
      this.asLocator = asLocator;
      if (datatypeTrl != null)
      {
        // The new type node is given the source node's Supports, which keeps any locator support
        // the DistinctType setter added.
        this.datatypeTrl = new SubroutineParamTypeTrl((datatypeTrl as SubroutineParamTypeTrl).Supports, datatypeTrl.Location, connection);
      }
      if (distinctTypeSchemaTrl != null)
      {
        this.distinctTypeSchemaTrl = new SchemaTrl(distinctTypeSchemaTrl.Location, connection);
      }
      if (distinctTypeNameTrl != null && distinctTypeNameTrl is DistinctTypeTrl)
      {
        this.distinctTypeNameTrl = new DistinctTypeTrl(distinctTypeNameTrl.Location, connection);
      } 
      // Tag
      this.tag = tag;
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// The copy has the same connection but no owner and no subscribers to CommonUpdated.
    /// </summary>
    public object Clone()
    {
      return new ColumnProperties(connection, originalName, name, length, precision, scale, sizeType, this.SubType, colCCSID, asLocator, datatypeTrl, distinctTypeSchemaTrl, distinctTypeNameTrl, tag);
    }

    object ICloneable.Clone()
    {
      return Clone();
    }

    #endregion
    #region Event Notifiers

    /// <summary>
    /// Returns early when no connection is set, so nothing is raised before initialization.
    /// </summary>
    private void OnCommonUpdated(object sender, EventArgs args)
    {
      if (connection == null)
      {
        return;
      }
      EventHandler handler = (EventHandler)Events[commonUpdatedEvent];
      if (handler != null)
      {
        handler(sender, args);
      }
    }

    #endregion
    #region PropertyGrid Assistants

    /// <summary>
    /// Returns true to show a property. Any name not listed is always shown, and the listed names
    /// follow the current type node's attributes, so datatypeTrl must be set.
    /// </summary>
    private bool PropertyFilter(string name)
    {
      SubroutineParamTypeTrl dataTrl = datatypeTrl as SubroutineParamTypeTrl; // The child type

      switch (name)
      {
        case "DistinctTypeSchema":
        case "DistinctType":
          return (datatypeTrl.Name == "Distinct Type"); // Distinct
        case "Length":
          return dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength);
        case "SizeType":
          return dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit);
        case "Precision":
          return dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision);
        case "Scale":
          return dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribScale);
        case "ParamCCSID":
          return dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribCCSID);
        case "SubType":
          return dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribSubtype);
        case "AsLocator":
          return dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribAslocator);
      }
      return true;
    }

    /// <summary>
    /// Defines if a property is visible (depending on other properties values)
    /// </summary>
    /// <param name="oProp">Property which needs to be checked</param>
    /// <returns>true if the property is shown, false otherwise</returns>
    protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
    {
      return PropertyFilter(oProp.Name);
    }

    protected override bool ForceReadOnly(PropertyDescriptor property)
    {
      // No property is forced read-only, whatever the base class would decide.
      return false;
    }

    #endregion

    #region Override Methods

    /// <summary>
    /// Returns the type name with a leading space. For a distinct type it returns "schema.name",
    /// using "???" until a real DistinctTypeTrl is chosen, and an empty string when there is no
    /// schema node.
    /// </summary>
    private string getDTName(bool quoted)
    {
      string dtName;
      // Name
      if ((datatypeTrl as SubroutineParamTypeTrl).Name != "Distinct Type")
        dtName = " " + (datatypeTrl as SubroutineParamTypeTrl).Name;
      else
      {
        if (distinctTypeSchemaTrl == null)
        {
          dtName = string.Empty;
        }
        else
        {
          string disTypeName = (distinctTypeNameTrl == null || !(distinctTypeNameTrl is DistinctTypeTrl)) ? "???" : distinctTypeNameTrl.Name;
          if (quoted)
          {
            dtName = " " + DB2TrlParser.DoubleQuote(distinctTypeSchemaTrl.Name) + "." + DB2TrlParser.DoubleQuote(disTypeName);
          }
          else
          {
            dtName = " " + distinctTypeSchemaTrl.Name + "." + disTypeName;
          }
        }
      }
      return dtName;
    }

    /// <summary>
    /// Length is preferred over precision when both are supported and positive. A type with
    /// precision and scale but no length, and precision 10 with scale 2, gives "(10, 2)". The short
    /// form leaves out FOR ... DATA, CCSID and AS LOCATOR.
    /// </summary>
    private string getDTExtra(bool bShortForm)
    {
      string s = string.Empty;
      SubroutineParamTypeTrl dataTrl = datatypeTrl as SubroutineParamTypeTrl; // The child type

      // Length vs. precision
      if (dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength) && Length > 0)
      {
        s += "(" + Length.ToString();
        if (dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit) && sizeType != SizeTypeEnum.Bytes)
          s += sizeType.ToString();
        s += ")";
      }
      else if (dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision) && Precision > 0)
      {
        s += "(" + Precision.ToString();
        if (dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribScale) && Precision >= 0)
        {
          s += ", " + Scale.ToString();
        }
        s += ")";
      }

      if (!bShortForm)
      {
        // Adds the subtype clause only when the type supports a subtype and the subtype is not
        // Bytes. For example a subtype named Mixed gives " FOR Mixed DATA".
        if (dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribSubtype) && SubType != SubTypeEnum.Bytes)
          s += " FOR " + SubType.ToString() + " DATA";
        if (dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribCCSID) && ParamCCSID != CCSIDEnum.Default)
          s += " CCSID " + ParamCCSID.ToString(); // override -- not for database columns
        if (dataTrl.SupportsAttribute(SubroutineParamTypeTrl.attribAslocator) && asLocator)
          s += " AS LOCATOR";
      }
      return s;
    }

    public override bool Equals(object obj)
    {
      // Two columns are equal when their Name and short-form Datatype strings match. Any other
      // object type is never equal.
      ColumnProperties col = obj as ColumnProperties;
      if (col != null)
      {
        if (col.Name != Name)
          return (false);
        if (col.Datatype != Datatype)
          return (false);

        return (true);
      }

      return (false);
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// Builds the full declaration. The name is passed through DoubleQuote when it still equals
    /// originalName and is otherwise written as typed. The type follows in quoted form, then the
    /// long-form extras. An empty name leaves just the type text.
    /// </summary>
    public override string ToString()
    {
      string s = string.Empty; // column declaration

      if (name != null && name != string.Empty)
      {
        if (name == originalName)
          s += DB2TrlParser.DoubleQuote(name);
        else
          s += name;
      }
      s += getDTName(true);
      s += getDTExtra(false);

      return s;
    }

    #endregion

    #endregion
  } // ColumnProperties
}
