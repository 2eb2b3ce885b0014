/*
 * Models a DB2 cursor type for a property-grid editor: its schema, optional module, name, comment,
 * publish flag and the kind of result set it returns. The result-set kind, together with the
 * anchor class, decides which of four schema/name pairs the filter lets through (row type, row
 * variable, table/view and cursor variable). On alter, every property except Comment and Published
 * is forced read-only. The name lists offered by the editors are built on demand as catalog
 * queries scoped to the chosen schema. Clone rebuilds an instance through a private constructor,
 * then copies the result-set kind, anchor class and alter flag.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.CursorType;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Quest.Toad.DB2.Doe.CursorType
{

  [XmlRoot(ElementName = "CursorType")]
  public sealed class CursorTypeProperties : BaseObjectProperties, ICloneable
  {
    #region Storage

    /// <summary>
    /// Set only by the catalog constructor and by Clone; ForceReadOnly reads it.
    /// </summary>
    private bool _isAlter;
    private ITrl _rowTypeBaseSchemaTrl;
    private ITrl _rowVariableBaseSchemaTrl;
    private ITrl _tableViewBaseSchemaTrl;
    private ITrl _cursorVariableBaseSchemaTrl;
    /// <summary>
    /// Created lazily by DummyTrl and reused after that.
    /// </summary>
    private BaseTrl _dummyTrl;

    #endregion Storage

    /// <summary>
    /// This form leaves Connection and the four schema nodes unset; only the result-set kind gets a
    /// value.
    /// </summary>
    public CursorTypeProperties()
    {
      CursorResultSetType = ResultSetType.Generic;
    }

    /// <summary>
    /// Runs the connection constructor first, so all four schema nodes start at the connection's
    /// last-used schema before the catalog values are copied in.
    /// </summary>
    public CursorTypeProperties(CursorTypePropertyTrl trl, bool bAlter)
      : this(trl.Connection)
    {
      Connection          = trl.Connection;
      this.Schema           = trl.CursorTypeSchema;
      this.Module = trl.Parser.TryGetNotEmptyExtra(0);
      Name                = trl.CursorTypeName;
      BaseObjectType      = trl.BaseType;
      BaseObjectSchema    = trl.BaseSchema;
      BaseObjectName      = trl.BaseName;
      Comment             = trl.Comment;
      Published = trl.Published;
      // Anchored takes precedence over a base type. With Anchored true the kind is AnchoredRowType
      // even if BaseType is set. With Anchored false and a non-empty BaseType it is RowType.
      // Otherwise it is Generic.
      if (trl.Anchored)
      {
        Anchored = true;
        CursorResultSetType = ResultSetType.AnchoredRowType;
      }
      else if (!string.IsNullOrEmpty(trl.BaseType))
      {
        Anchored = false;
        CursorResultSetType = ResultSetType.RowType;
      }
      else
      {
        Anchored = false;
        CursorResultSetType = ResultSetType.Generic;
      }
      _isAlter = bAlter;
    }

    public CursorTypeProperties(IConnection connection)
    {
      CursorResultSetType = ResultSetType.Generic;

      Connection = connection;
      ITrl baseTrl = connection.SchemaTrl;
      // All four schema nodes point at the same location, made from the schema list location plus
      // the encoded last schema. Each is a separate object, so each editor pair can change
      // independently, and each name starts as null.
      _rowTypeBaseSchemaTrl = new SchemaTrl(baseTrl.Location + @"/" + TrlParser.Encode(connection.LastSchema), connection);
      RowTypeBaseName = null;
      _rowVariableBaseSchemaTrl = new SchemaTrl(baseTrl.Location + @"/" + TrlParser.Encode(connection.LastSchema), connection);
      RowVariableBaseName = null;
      _tableViewBaseSchemaTrl = new SchemaTrl(baseTrl.Location + @"/" + TrlParser.Encode(connection.LastSchema), connection);
      TableViewBaseName = null;
      _cursorVariableBaseSchemaTrl = new SchemaTrl(baseTrl.Location + @"/" + TrlParser.Encode(connection.LastSchema), connection);
      CursorVariableBaseName = null;
    }

    /// <summary>
    /// Called only by Clone. Unlike the public constructors, it places the schema nodes under the
    /// object's own Schema rather than the connection's last schema. It also gives every name the
    /// shared placeholder from DummyTrl instead of null.
    /// </summary>
    private CursorTypeProperties(IConnection connection, string pSchema, string module, string pName, string pBaseSchema, string pBaseName, string pBaseObjectType, bool pAnchored, string pComment, bool publish)
    {
      CursorResultSetType = ResultSetType.Generic;

      // Connection must be assigned before DummyTrl is read below, because that getter builds its
      // node from Connection.TypeTrl.
      Connection              = connection;
      Name                    = pName;
      this.Schema             = pSchema;
      this.Module             = module;
      BaseObjectType          = pBaseObjectType;
      BaseObjectSchema        = pBaseSchema;
      BaseObjectName          = pBaseName;
      Anchored                = pAnchored;
      Comment                 = pComment;
      this.Published = publish;

      TrlParser trlParser = new TrlParser(connection.SchemaTrl);
      // Starts from the parser's base path, so the result ends in /SCHEMA/ followed by the encoded
      // Schema, e.g. .../SCHEMA/APP for schema APP.
      string baseTrl = trlParser.BaseTrl + @"/" + TrlParser.Encode("SCHEMA") + @"/" + TrlParser.Encode(this.Schema);
     
      _rowTypeBaseSchemaTrl          = new SchemaTrl(baseTrl, connection);
      RowTypeBaseName                = DummyTrl;
      _rowVariableBaseSchemaTrl      = new SchemaTrl(baseTrl, connection);
      RowVariableBaseName            = DummyTrl;
      _tableViewBaseSchemaTrl        = new SchemaTrl(baseTrl, connection);
      TableViewBaseName              = DummyTrl;
      _cursorVariableBaseSchemaTrl   = new SchemaTrl(baseTrl, connection);
      CursorVariableBaseName         = DummyTrl;
    }

    /// <summary>
    /// Besides deciding which properties pass, evaluating BaseObjectClass writes Anchored: Generic
    /// and RowType clear it, and AnchoredRowType sets it. Running the filter can therefore change
    /// the Anchored value that Clone later passes on.
    /// </summary>
    protected override bool PropertyFilter(PropertyDescriptor property)
    {
      switch (property.Name)
      {
        case "BaseObjectClass":
          switch (CursorResultSetType)
          {
            case ResultSetType.Generic:
            case ResultSetType.RowType:
              Anchored = false;
              return false;

            case ResultSetType.AnchoredRowType:
              Anchored = true;
              return true;

            default:
              return false;
          }
        // The row-type pair passes only for RowType. Each anchored pair needs AnchoredRowType plus
        // the matching BaseObjectClass; e.g. AnchoredRowType with RowOfTableView lets only the
        // table/view schema and name through.
        case "RowTypeBaseSchema":
          return (CursorResultSetType == ResultSetType.RowType) ? true : false;
        case "RowTypeBaseName":
          return (CursorResultSetType == ResultSetType.RowType) ? true : false;
        case "RowVariableBaseSchema":
          return ((CursorResultSetType == ResultSetType.AnchoredRowType) && (BaseObjectClass == BaseObjectClasses.RowOfRowType)) ? true : false;
        case "RowVariableBaseName":
          return ((CursorResultSetType == ResultSetType.AnchoredRowType) && (BaseObjectClass == BaseObjectClasses.RowOfRowType)) ? true : false;
        case "TableViewBaseSchema":
          return ((CursorResultSetType == ResultSetType.AnchoredRowType) && (BaseObjectClass == BaseObjectClasses.RowOfTableView)) ? true : false;
        case "TableViewBaseName":
          return ((CursorResultSetType == ResultSetType.AnchoredRowType) && (BaseObjectClass == BaseObjectClasses.RowOfTableView)) ? true : false;
        case "CursorVariableBaseSchema":
          return ((CursorResultSetType == ResultSetType.AnchoredRowType) && (BaseObjectClass == BaseObjectClasses.RowOfCursorType)) ? true : false;
        case "CursorVariableBaseName":
          return ((CursorResultSetType == ResultSetType.AnchoredRowType) && (BaseObjectClass == BaseObjectClasses.RowOfCursorType)) ? true : false;
        // Comment and Published exclude each other: with no Module only Comment passes, and with a
        // Module only Published does.
        case "Comment":
          return string.IsNullOrEmpty(Module);
        case "Published":
          return !string.IsNullOrEmpty(this.Module);
        default:
          return true;
      }
    }

    protected override bool ForceReadOnly(PropertyDescriptor property)
    {
      // When altering, every property except Comment and Published is read-only; when not
      // altering, nothing is forced read-only.
      return (_isAlter && ((property.Name != "Comment") && (property.Name != "Published"))) ? true : false;
    }

    [GlobalizedName("Type"), GlobalizedCategory(" Anchor Data Type")]
    [PropertyChange(true)]
    [PropertyOrder(5)]
    public BaseObjectClasses BaseObjectClass { get; set; }

    [GlobalizedName("Schema"), GlobalizedCategory(" Row Type")]
    [PropertyChange(true)]
    [PropertyOrder(6)]
    [TrlEditor("SchemaList", TrlDisplayType.Brief)]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [GlobalizedDescription("Schema of the row type.")]
    [XmlIgnore]
    public ITrl RowTypeBaseSchema
    {
      get { return _rowTypeBaseSchemaTrl; }
      // A node at a different location replaces the old one and clears the name chosen under it. A
      // node with the same location is ignored, keeping both the current node and the name.
      set
      {
        if (_rowTypeBaseSchemaTrl.Location != value.Location)
        {
          _rowTypeBaseSchemaTrl = value;
          RowTypeBaseName = null;
        }
      }
    }

    [GlobalizedName("Name"), GlobalizedCategory(" Row Type")]
    [PropertyOrder(7)]
    [TrlEditor("RowTypeBaseSchema", TrlDisplayType.Brief, "ROWTYPE")]
    [Required(typeof(TrlEditor))]
    [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [GlobalizedDescription("Name of the returned row type.")]
    [XmlIgnore]
    public ITrl RowTypeBaseName { get; set; }

    [GlobalizedName("Schema"), GlobalizedCategory(" Row Variable")]
    [PropertyChange(true)]
    [PropertyOrder(6)]
    [TrlEditor("SchemaList", TrlDisplayType.Brief)]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [GlobalizedDescription("Schema of the anchored row variable.")]
    [XmlIgnore]
    public ITrl RowVariableBaseSchema
    {
      get { return _rowVariableBaseSchemaTrl; }
      set
      {
        // Same rule as RowTypeBaseSchema: the name is cleared only when the location actually
        // changes.
        if (_rowVariableBaseSchemaTrl.Location != value.Location)
        {
          _rowVariableBaseSchemaTrl = value;
          RowVariableBaseName = null;
        }
      }
    }

    [GlobalizedName("Name"), GlobalizedCategory(" Row Variable")]
    [PropertyOrder(7)]
    [TrlEditor("RowTypeVariableList", TrlDisplayType.Brief)]
    [Required(typeof(TrlEditor))]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [GlobalizedDescription("Name of the anchored row variable.")]
    [XmlIgnore]
    public ITrl RowVariableBaseName { get; set; }

    [GlobalizedName("Schema"), GlobalizedCategory(" Table/View Object")]
    [PropertyChange(true)]
    [PropertyOrder(6)]
    [TrlEditor("SchemaList", TrlDisplayType.Brief)]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [GlobalizedDescription("Schema of the anchored row object.")]
    [XmlIgnore]
    public ITrl TableViewBaseSchema
    {
      get { return _tableViewBaseSchemaTrl; }
      set
      {
        // Same location check and name reset as the other schema properties.
        if (_tableViewBaseSchemaTrl.Location != value.Location)
        {
          _tableViewBaseSchemaTrl = value;
          TableViewBaseName = null;
        }
      }
    }

    [GlobalizedName("Name"), GlobalizedCategory(" Table/View Object")]
    [PropertyOrder(7)]
    [TrlEditor("TableViewObjectList", TrlDisplayType.Brief)]
    [Required(typeof(TrlEditor))]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [GlobalizedDescription("Name of the anchored row object.")]
    [XmlIgnore]
    public ITrl TableViewBaseName { get; set; }

    [GlobalizedName("Schema"), GlobalizedCategory(" Cursor Variable")]
    [PropertyChange(true)]
    [PropertyOrder(6)]
    [TrlEditor("SchemaList", TrlDisplayType.Brief)]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [GlobalizedDescription("Schema of the anchored row cursor variable.")]
    [XmlIgnore]
    public ITrl CursorVariableBaseSchema
    {
      get { return _cursorVariableBaseSchemaTrl; }
      set
      {
        // Same location check and name reset as the other schema properties.
        if (_cursorVariableBaseSchemaTrl.Location != value.Location)
        {
          _cursorVariableBaseSchemaTrl = value;
          CursorVariableBaseName = null;
        }
      }
    }

    [GlobalizedName("Name"), GlobalizedCategory(" Cursor Variable")]
    [PropertyOrder(7)]
    [TrlEditor("CursorTypeVariableList", TrlDisplayType.Brief)]
    [Required(typeof(TrlEditor))]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [GlobalizedDescription("Name of the anchored row cursor variable.")]
    [XmlIgnore]
    public ITrl CursorVariableBaseName { get; set; }

    [GlobalizedName("Comment"), GlobalizedCategory("Miscellaneous")]
    [PropertyOrder(10)]
    public string Comment { get; set; }

    [GlobalizedName("Published"), GlobalizedCategory("Miscellaneous")]
    [PropertyOrder(11)]
    public bool Published { get; set; }

    public object Clone()
    {
      // The private constructor cannot carry the result-set kind, anchor class or alter flag, so
      // they are copied afterwards. The schema nodes are rebuilt from Schema rather than copied,
      // and each name becomes the placeholder node.
      CursorTypeProperties clone = new CursorTypeProperties(Connection, Schema, Module, Name, BaseObjectSchema, BaseObjectName, BaseObjectType, Anchored, Comment, Published);
      clone.CursorResultSetType = CursorResultSetType;
      clone.BaseObjectClass = BaseObjectClass;
      clone._isAlter = _isAlter;
      return clone;
    }

    [Browsable(false)]        public string Schema                   { get; set; }
    [Browsable(false)]        public string Module                   { get; set; }
    [Browsable(false)]        public string Name                     { get; set; }
    [Browsable(false)]        public bool   Anchored                 { get; set; }
    [Browsable(false)]        public string GlobalVarType            { get; set; }
    [Browsable(false)]        public string BaseObjectType           { get; set; }
    [Browsable(false)]        public string BaseObjectSchema         { get; set; }
    [Browsable(false)]        public string BaseObjectName           { get; set; }
    [Browsable(false)]        public ResultSetType CursorResultSetType { get; set; }
    /// <summary>
    /// The TrlEditor on TableViewBaseName names this property. Each read builds a new query node,
    /// or returns null when no schema node is set.
    /// </summary>
    [Browsable(false)]
    public ITrl TableViewObjectList
    {
      get
      {
        return (TableViewBaseSchema != null) ? CreateTableViewTrl(null) : null;
      }
    }
    /// <summary>
    /// The TrlEditor on RowVariableBaseName names this property; it returns null when no schema
    /// node is set.
    /// </summary>
    [Browsable(false)]
    public ITrl RowTypeVariableList
    {
      get
      {
        return (RowVariableBaseSchema != null) ? CreateRowTypeTrl(null) : null;
      }
    }
    /// <summary>
    /// The TrlEditor on CursorVariableBaseName names this property; it returns null when no schema
    /// node is set.
    /// </summary>
    [Browsable(false)]
    public ITrl CursorTypeVariableList
    {
      get
      {
        return (CursorVariableBaseSchema != null) ? CreateCursorTypeTrl(null) : null;
      }
    }
    /// <summary>
    /// Supplies the schema choices named by the TrlEditor on all four schema properties.
    /// </summary>
    [Browsable(false)]
    [XmlIgnore]
    public ITrl SchemaList
    {
      get { return Connection.SchemaTrl; }
    }
    [Browsable(false)]
    [XmlIgnore]
    public BaseTrl DummyTrl
    {
      // Built once from the base path of the connection's type node and then cached, so every name
      // placeholder set by the private constructor is the same object.
      get
      {
        if (_dummyTrl == null)
        {
          TrlParser trlParser = new TrlParser(Connection.TypeTrl);
          _dummyTrl = new BaseTrl(trlParser.BaseTrl);
        }

        return _dummyTrl;
      }
    }

    /// <summary>
    /// Lists variables in the row-variable schema whose data type is either METATYPE S with type
    /// name ROW, or METATYPE F. Single quotes in the schema name are doubled for the SQL literal,
    /// e.g. O'NEIL becomes O''NEIL, and a null name becomes an empty string.
    /// </summary>
    public ITrl CreateRowTypeTrl(string baseName)
    {
      string stmt = string.Format
      (
        @"SELECT VARNAME FROM SYSCAT.VARIABLES V, SYSCAT.DATATYPES D
                                      WHERE VARSCHEMA = '{0}' AND V.TYPESCHEMA = D.TYPESCHEMA AND V.TYPENAME = D.TYPENAME
                                      AND ((D.METATYPE = 'S' AND D.TYPENAME = 'ROW') OR (D.METATYPE = 'F')) 
                                      ORDER BY VARNAME 
                                      FOR FETCH ONLY WITH UR"
        , (RowVariableBaseSchema.Name ?? string.Empty).Replace("'", "''")
      );

      string trl;

      // The location is the type node location plus ROWTYPEVARIABLELIST/ and the schema name, with
      // /baseName appended when given; e.g. schema APP and baseName X give
      // ...ROWTYPEVARIABLELIST/APP/X. Within this class only null is passed.
      if (string.IsNullOrEmpty(baseName))
        trl = Connection.TypeTrl.Location + @"ROWTYPEVARIABLELIST/" + RowVariableBaseSchema.Name;
      else
        trl = Connection.TypeTrl.Location + @"ROWTYPEVARIABLELIST/" + RowVariableBaseSchema.Name + @"/" + baseName;

      SqlTrl sqlTrl = new SqlTrl(trl, Connection);
      // The cache is invalidated before the statement is assigned, so results stored earlier under
      // the same location are not reused for the current schema.
      sqlTrl.InvalidateCache();
      sqlTrl.Statement = stmt;

      return sqlTrl;
    }

    /// <summary>
    /// Same steps as CreateRowTypeTrl, but it lists variables whose data type has METATYPE C, under
    /// a CURSORTYPEVARIABLELIST location in the cursor-variable schema.
    /// </summary>
    public ITrl CreateCursorTypeTrl(string baseName)
    {
      string stmt = string.Format
      (
        @"SELECT VARNAME FROM SYSCAT.VARIABLES V, SYSCAT.DATATYPES D
                                      WHERE VARSCHEMA = '{0}' AND V.TYPESCHEMA = D.TYPESCHEMA AND V.TYPENAME = D.TYPENAME
                                      AND (D.METATYPE = 'C') 
                                      ORDER BY VARNAME 
                                      FOR FETCH ONLY WITH UR"
        , (CursorVariableBaseSchema.Name ?? string.Empty).Replace("'", "''")
      );

      string trl;

      if (string.IsNullOrEmpty(baseName))
        trl = Connection.TypeTrl.Location + @"CURSORTYPEVARIABLELIST/" + CursorVariableBaseSchema.Name;
      else
        trl = Connection.TypeTrl.Location + @"CURSORTYPEVARIABLELIST/" + CursorVariableBaseSchema.Name + @"/" + baseName;

      SqlTrl sqlTrl = new SqlTrl(trl, Connection);
      sqlTrl.InvalidateCache();
      sqlTrl.Statement = stmt;

      return sqlTrl;
    }

    /// <summary>
    /// Lists table and view names (TYPE T or V) in the table/view schema, under a
    /// TABLEVIEWOBJECTLIST location, with the same quote doubling and optional baseName suffix.
    /// </summary>
    public ITrl CreateTableViewTrl(string baseName)
    {
      string stmt = string.Format
      (
        @"SELECT TABNAME FROM SYSCAT.TABLES 
                                            WHERE TABSCHEMA = '{0}' AND TYPE IN ('T', 'V')
                                            ORDER BY TABNAME 
                                            FOR FETCH ONLY WITH UR"
        , (TableViewBaseSchema.Name ?? string.Empty).Replace("'", "''")
      );

      string trl;

      if (string.IsNullOrEmpty(baseName))
        trl = Connection.TypeTrl.Location + @"TABLEVIEWOBJECTLIST/" + TableViewBaseSchema.Name;
      else
        trl = Connection.TypeTrl.Location + @"TABLEVIEWOBJECTLIST/" + TableViewBaseSchema.Name + @"/" + baseName;

      SqlTrl sqlTrl = new SqlTrl(trl, Connection);
      sqlTrl.InvalidateCache();
      sqlTrl.Statement = stmt;

      return sqlTrl;
    }
  }
}
