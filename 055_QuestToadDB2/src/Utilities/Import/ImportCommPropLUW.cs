/*
 * Holds the option set for a DB2 LUW import command and exposes it to a property grid, grouped by
 * category attributes. Setters keep linked options consistent: a positive commit count clears
 * automatic commits, turning automatic commits on zeroes the count, a positive compound count
 * moves INSERT_UPDATE to INSERT, and some import modes clear write access or force the IXF file
 * type. The ImpFileType and ImportMode setters call into MainImport, so it must be assigned before
 * either is set through its property. Schema and tablespace choices are held as ITrl objects kept
 * out of XML, each paired with a string property that carries the name. PropertyFilter decides
 * which options are shown from file type, import mode and server version, and ForceReadOnly
 * queries the chosen tablespace to lock the index and long-data tablespace fields.
 */
using System.ComponentModel;
using System.Data.Common;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Utilities;
using Quest.Toad.DB2.Trl.Tablespace;

namespace Quest.Toad.DB2.Utilities.Import
{
  /// <summary>
  /// The setters below update each other, so the order of assignment can change the final state.
  /// Example: with mode INSERT_UPDATE, setting CompoundCount to 5 and then ImportMode to
  /// INSERT_UPDATE ends with count 0 and mode INSERT_UPDATE. The reverse order ends with mode
  /// INSERT and count 5.
  /// </summary>
  internal class ImportCommPropLUW : Quest.Toad.DB2.Utilities.Base.DB2BaseUtilObject
  {
    #region Enums
    /// <summary>
    /// Choices for the row change timestamp option; the grid shows each member by its
    /// GlobalizedName text. The property that uses it is shown only for server version 9.5 or
    /// later.
    /// </summary>
    public enum RowChangeTimestampEnum
    {
      [GlobalizedName("None")]
      GenerateNone,
      [GlobalizedName("Ignore")]
      GenerateIgnore,
      [GlobalizedName("Missing")]
      GenerateMissing
    }
    #endregion Enums

    #region private_fields
    /// <summary>
    /// Backing field for ImpFileType. Writing it directly would skip the parent notification in the
    /// setter, so code in this class goes through the property, as the ImportMode setter does.
    /// </summary>
    private ImportObjPropLUW.ImpFileTypeEnum impFileType;
    /// <summary>
    /// Parent import object. The ImpFileType and ImportMode setters dereference it, so while it is
    /// null those setters throw NullReferenceException.
    /// </summary>
    private ImportLUW mainImport;
    /// <summary>
    /// Zero whenever automatic commits have just been turned on. See CommitCount and
    /// AutomaticCommits for how the two are kept apart.
    /// </summary>
    private short commitCount; 
    private short compoundCount;
    private bool automaticCommits;
    /// <summary>
    /// Starts as INSERT. A field initializer does not run the ImportMode setter, so constructing
    /// the object neither calls MainImport nor touches AllowWriteAccess or CompoundCount.
    /// </summary>
    private ImportObjPropLUW.ImpModeEnum importMode = ImportObjPropLUW.ImpModeEnum.INSERT;
    /// <summary>
    /// True by default, unlike the other boolean options here, which start as false.
    /// </summary>
    private bool noDataNoDefaults = true;
    private bool removeTrailingBlanks;
    private bool removeTrailingNulls;
    private ImportObjPropLUW.StringDelimiterEnum stringDelimiter;
    #endregion private_fields

    #region properties
    // DB2 general
    [Browsable( false )]
    public ImportLUW MainImport { get => mainImport; set => mainImport = value; }
    /// <summary>
    /// Written by ForceReadOnly as a side effect each time it evaluates TablespaceForIndexes or
    /// TablespaceForLongData, so it holds the result of the latest such check.
    /// </summary>
    [Browsable( false )]
    public bool ReadOnlyTableSpace { get; set; }

    // Source Type Options
    private ITrl m_schemaTrl;
    /// <summary>
    /// Source-side schema choice. XmlIgnore keeps it out of XML, and SchemaName carries its name
    /// instead. The TrlEditor attribute names RegularSchemaList, the property defined below.
    /// </summary>
    [TrlEditor( "RegularSchemaList" )]
    [Required( typeof( TrlEditor ) )]
    [Editor( typeof( TrlEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Index schema name" )]
    [PropertyChange( true )]
    [XmlIgnore]
    public ITrl SchemaTrl
    {
      get { return m_schemaTrl; }
      set { m_schemaTrl = value; }
    }

    /// <summary>
    /// Use this property rather than SchemaTrl property for serialization.
    /// </summary>
    private string m_schemaName;
    [Browsable(false)]
    public string SchemaName
    {
      // The name is read from the current SchemaTrl. A null Trl yields the stored string, or an
      // empty string when none was stored.
      get
      {
        if (m_schemaTrl != null)
          return m_schemaTrl.Name;
        else
          return m_schemaName ?? string.Empty;
      }
      // The stored string is read back only while SchemaTrl is null. For example, setting "A"
      // while SchemaTrl names "B" still reads "B".
      set
      { 
        m_schemaName = value; 
      }
    }

    [Browsable(false)]
    public ITrl RegularSchemaList
    {
      get
      {
        // Returns the connection's schema Trl on each read; nothing is cached in this class.
        return Connection.SchemaTrl;
      }
    }

    [GlobalizedCategory( " Import on Columns" )]
    [GlobalizedName( "Generated columns" )]
    public ColGeneratedEnum ColumnGenerated { get; set; }

    /// <summary>
    /// Any value other than Default hides CompoundCount, and the filter then forces CompoundCount
    /// to 0.
    /// </summary>
    [GlobalizedCategory( " Import on Columns" )]
    [GlobalizedName( "Identity columns" )]
    [PropertyChange( true )]
    public ImportObjPropLUW.ColIdentityEnum ColumnIdentity { get; set; }

    [GlobalizedCategory( " Import on Columns" )]
    [GlobalizedName( "No default if target column is missing" )]
    public bool NoTargetNoDefaults { get; set; }

    [GlobalizedCategory( " Import on Columns" )]
    [GlobalizedName( "No default if data is missing" )]
    public bool NoDataNoDefaults { get => noDataNoDefaults; set => noDataNoDefaults = value; }

    [GlobalizedCategory( " Source and Message Files" )]
    [GlobalizedName( "Source file type" )]
    [PropertyChange( true )]
    public ImportObjPropLUW.ImpFileTypeEnum ImpFileType
    {
      get
        {
          return this.impFileType;
        }
      set{ 
            // a method in parent to change file extension in dialog
            mainImport.UpdateFileExtension(value);
          // Stored only after the parent call. A parent that reads ImpFileType during
          // UpdateFileExtension still sees the previous type, and if that call throws, the old
          // type is kept.
          this.impFileType = value;
        }
    }

    [Editor( typeof( FilteredFileNameEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
    [GlobalizedCategory( " Source and Message Files" )]
    [GlobalizedName( "Security labels in the input source file " )]
    public ImportObjPropLUW.SecurityLabelEnum SecurityLabel { get; set; }

    [GlobalizedCategory( " Command Parameters" )]
    [GlobalizedName( "Commit count" )]
    [PropertyOrder( 1 )]
    [PropertyChange( true )]
    public short CommitCount
    {
      get
      {
        return this.commitCount;
      }
      set
      {
        // When the user sets a row in the
        // Commit count field to a value other
        // than 0, automatic commits are turned off. 
        // Likewise, if the user sets a value of 0
        // for the Commit count, automatic commits 
        // are turned on.
        if ( value > 0 )
        {
          this.AutomaticCommits = false;
        }
        // Only a positive value changes AutomaticCommits; zero or a negative value is stored
        // without touching it. Passing false to AutomaticCommits does not call back here, because
        // that setter acts only on true, so there is no loop.
        this.commitCount = value;
      }
    }

    [GlobalizedCategory( " Command Parameters" )]
    [GlobalizedName( "Row count" )]
    [PropertyOrder( 2 )]
    public short RowCount { get; set; }

    [GlobalizedCategory( " Command Parameters" )]
    [GlobalizedName( "Restart count" )]
    [PropertyOrder( 3 )]
    public short RestartCount { get; set; }

    [GlobalizedCategory( " Command Parameters" )]
    [GlobalizedName( "Compound count" )]
    [PropertyOrder( 4 )]
    public short CompoundCount
    {
      get
      {
        return this.compoundCount;
      }
      set
      {
        // If the Compound count is a value other 
        // than 0 and you have chosen to insert and update data, 
        // the grayed box becomes an editable box, 
        // and the option button automatically changes to INSERT.
        if ( value > 0 && this.ImportMode == ImportObjPropLUW.ImpModeEnum.INSERT_UPDATE )
        {
          this.ImportMode = ImportObjPropLUW.ImpModeEnum.INSERT;
        }
        // Setting ImportMode to INSERT above runs that setter, which calls
        // MainImport.UpdateImportMode. It does not reset this count, since it zeroes CompoundCount
        // only for INSERT_UPDATE. Example: in mode INSERT_UPDATE, setting 5 gives mode INSERT and
        // count 5; setting 0 leaves the mode alone.
        this.compoundCount = value;
      }
    }

    [GlobalizedCategory( " Command Parameters" )]
    [GlobalizedName( "Warning count" )]
    [PropertyOrder( 5 )]
    public short WarningCount { get; set; }

    [GlobalizedCategory( " Command Parameters" )]
    [GlobalizedName( "Import mode" )]
    [PropertyChange( true )]
    [PropertyOrder( 6 )]
    public ImportObjPropLUW.ImpModeEnum ImportMode
    {
      get
      {
        return this.importMode;
      }
      set
      {
        // When you choose create, replace, or replace and 
        // create as your import mode, 
        // the Allow Write Access check box is automatically 
        // unchecked and becomes inactive.
        if ( (value == ImportObjPropLUW.ImpModeEnum.CREATE) || (value == ImportObjPropLUW.ImpModeEnum.REPLACE) ||
             (value == ImportObjPropLUW.ImpModeEnum.REPLACE_CREATE) )
        {
          this.AllowWriteAccess = false;
        }
        // When you set import mode to INSERT_UPDATE then set compound count to 0. 
        if( value == ImportObjPropLUW.ImpModeEnum.INSERT_UPDATE)
        {
          // CompoundCount's setter with 0 leaves the mode untouched, so this does not re-enter
          // ImportMode.
          CompoundCount = 0;
        }
        // Import modes CREATE and REPLACE_CREATE need the IXF source file type
        if ((value == ImportObjPropLUW.ImpModeEnum.CREATE) || (value == ImportObjPropLUW.ImpModeEnum.REPLACE_CREATE))
        {
          // Going through the property rather than the field also makes the parent update the file
          // extension.
          this.ImpFileType = ImportObjPropLUW.ImpFileTypeEnum.IXF;
        }
        // a method in parent to change LOGFILE file name in dialog
        MainImport.UpdateImportMode(value);
        // The steps above run before this assignment, so while MainImport.UpdateImportMode
        // executes, ImportMode still returns the previous mode. Example: CREATE clears
        // AllowWriteAccess, sets IXF (calling UpdateFileExtension), calls UpdateImportMode and
        // then stores CREATE. REPLACE only clears AllowWriteAccess before the parent call.
        this.importMode = value;
      }
    }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Ignore column length checking" )]
    public bool IgnoreColumnLengthChecking { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Import data with code page mismatch" )]
    public bool ImportCodePageData { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Drop existing indexes defined on table" )]
    public bool DropIndexes { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Custom date format" )]
    public ImportObjPropLUW.DateFormatEnum DateFormat { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Custom time format" )]
    public ImportObjPropLUW.TimeFormatEnum TimeFormat { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Custom timestamp format" )]
    public ImportObjPropLUW.TimeStampFormatEnum TimeStampFormat { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Codepage" )]
    public string Codepage { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Set decimal point position from column definition" )]
    public bool SetDecimalPointPosition { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Ignore end of file character" )]
    public bool IgnoreEndOfFileCharacter { get; set; }
    
    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Use graphic code page" )]
    public bool UseGraphicCodePage { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Remove trailing blanks from variable length fields" )]
    public bool RemoveTrailingBlanks
    {
      get
      {
        return this.removeTrailingBlanks;
      }
      set
      {
        if ( true == value )
        {
          // Removing blanks and removing nulls exclude each other, so turning one on turns the
          // other off. The nested call passes false, which skips this branch in the other setter,
          // so the pair never recurses.
          RemoveTrailingNulls = false;
        }
        this.removeTrailingBlanks = value;
      }
    }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Remove trailing nulls from variable length fields" )]
    public bool RemoveTrailingNulls
    {
      get
      {
        return this.removeTrailingNulls;
      }
      set
      {
        if ( true == value )
        {
          // Mirror of RemoveTrailingBlanks: turning nulls on clears blanks. Setting either to
          // false leaves the other unchanged, so both may be off, but these setters never leave
          // both on.
          RemoveTrailingBlanks = false;
        }
        this.removeTrailingNulls = value;
      }
    }


    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Null indicator" )]
    public string NullIndicator { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Record length" )]
    public int RecordLength { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Prefix positive decimal values with blank" )]
    public bool PrefixPositiveDecimalValues { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Import date values in ISO format" )]
    public bool ImportDateValuesInISO { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Ignore double character delimiters" )]
    public bool IgnoreDoubleCharacterDelimiters { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "No character delimiters" )]
    public bool NoCharacterDelimiters { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Character delimiter priority" )]
    public bool CharacterDelimiterPriority { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Preserve leading and trailing blanks" )]
    public bool PreserveLeadingAndTrailing { get; set; }

    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "String delimiter" )]
    public ImportObjPropLUW.StringDelimiterEnum StringDelimiter 
    {
      get
      {
        return this.stringDelimiter;
      }
      set
      {
        this.stringDelimiter = value;
      }
    }

    /// <summary>
    /// Starts at the Eight member. Like StringDelimiter, the property only stores the value and
    /// adds no rule.
    /// </summary>
    private ImportObjPropLUW.ColumnDelimiterEnum columnDelimiter = ImportObjPropLUW.ColumnDelimiterEnum.Eight;
    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Column delimiter" )]
    public ImportObjPropLUW.ColumnDelimiterEnum ColumnDelimiter
    {
      get
      {
        return this.columnDelimiter;
      }
      set
      {
        this.columnDelimiter = value;
      }
    }

    /// <summary>
    /// Starts at the Eighteen member; the property only stores the value.
    /// </summary>
    private ImportObjPropLUW.DecimalPointEnum decimalPoint = ImportObjPropLUW.DecimalPointEnum.Eighteen;
    [GlobalizedCategory( " Source Type Options" )]
    [GlobalizedName( "Decimal point" )]
    public ImportObjPropLUW.DecimalPointEnum DecimalPoint
    {
      get
      {
        return this.decimalPoint;
      }
      set
      {
        this.decimalPoint = value;
      }
    }

    /// <summary>
    /// The ImportMode setter clears this for CREATE, REPLACE and REPLACE_CREATE, and the filter
    /// shows it only in INSERT and INSERT_UPDATE modes.
    /// </summary>
    [GlobalizedCategory( " Import Options" )]
    [GlobalizedName( "Allow write access" )]
    [PropertyChange( true )]
    public bool AllowWriteAccess { get; set; }

    [GlobalizedCategory( " Import Options" )]
    [GlobalizedName( "Automatic commits" )]
    [PropertyChange( true )]
    public bool AutomaticCommits
    {
      get
      {
        return this.automaticCommits;
      }
      set
      {
        if ( true == value )
        {
          // Turning automatic commits on zeroes CommitCount. That setter reacts only to positive
          // values, so it does not switch automatic commits back off. Turning them off leaves
          // CommitCount as it was.
          this.CommitCount = 0;
        }
        this.automaticCommits = value;
      }
    }

    [GlobalizedCategory( " Import Options" )]
    [GlobalizedName( "No timeout" )]
    [PropertyChange( true )]
    public bool NoTimeout { get; set; }

    [GlobalizedCategory( " Import Options" )]
    [GlobalizedName( "No row warnings" )]
    [PropertyChange( true )]
    public bool NoRowWarnings { get; set; }

    [GlobalizedCategory( " Import Options" )]
    [GlobalizedName( "Row change timestamp" )]
    [PropertyChange( true )]
    public RowChangeTimestampEnum RowChangeTimestamp { get; set; }

    [GlobalizedCategory( " Import Options" )]
    [GlobalizedName( "Include hidden column" )]
    [PropertyChange( true )]
    public bool IncludeHiddenColumns { get; set; }

    /// <summary>
    /// Schema for a table built by import mode CREATE, shown only in that mode. SchemaNameNew
    /// carries its name for XML.
    /// </summary>
    ITrl m_schemaTrlNew;
    [TrlEditor( "RegularSchemaListNew" )]
    [Required( typeof( TrlEditor ) )]
    [Editor( typeof( TrlEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
    [GlobalizedCategory( " New Table Specification" )]
    [GlobalizedName( "Schema" )]
    [PropertyChange( true )]
    [PropertyOrder( 1 )]
    [XmlIgnore]
    public ITrl SchemaNew
    {
      get { return m_schemaTrlNew; }
      set { m_schemaTrlNew = value; }
    }

    /// <summary>
    /// Use this property rather than SchemaNew property for serialization.
    /// </summary>
    private string m_schemaNameNew;
    [Browsable(false)]
    public string SchemaNameNew
    {
      // Same as SchemaName: the name comes from SchemaNew, or from the stored string when none
      // is chosen.
      get
      {
        if (m_schemaTrlNew != null)
          return m_schemaTrlNew.Name;
        else
          return m_schemaNameNew ?? string.Empty;
      }
      set
      {
        // Read back only while SchemaNew is null; otherwise the getter returns the Trl's name.
        m_schemaNameNew = value;
      }
    }

    /// <summary>
    /// Same source as RegularSchemaList. Its name matches the TrlEditor attribute on SchemaNew.
    /// </summary>
    [Browsable(false)]
    public ITrl RegularSchemaListNew
    {
      get
      {
        return Connection.SchemaTrl;
      }
    }

    /// <summary>
    /// Main tablespace for a table made by CREATE. Its Location is what ForceReadOnly queries to
    /// decide whether the index and long-data tablespace fields are locked.
    /// </summary>
    private ITrl m_tablespaceTrl;
    [TrlEditor("RegularTablespaceList")]
    [Required( typeof( TrlEditor ) )]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [GlobalizedName( "Tablespace" )]
    [GlobalizedCategory(" New Table Specification")]
    [PropertyChange( true )]
    [PropertyOrder( 2 )]
    [XmlIgnore]
    public ITrl Tablespace
    {
      get { return m_tablespaceTrl; }
      set { m_tablespaceTrl = value; }
    }

    /// <summary>
    /// Use this property rather than Tablespace property for serialization.
    /// </summary>
    private string m_tablespaceName;
    [Browsable(false)]
    public string TablespaceName
    {
      // The name comes from Tablespace, or from the stored string when none is chosen.
      get
      {
        if (m_tablespaceTrl != null)
          return m_tablespaceTrl.Name;
        else
          return m_tablespaceName ?? string.Empty;
      }
      set
      {
        m_tablespaceName = value;
      }
    }

    [Browsable(false)]
    public ITrl RegularTablespaceList
    {
      get
      {
        // A new TablespaceRegularListTrl is built on every read, from the type Trl's Location plus
        // a fixed path suffix and the current connection; nothing is cached. A null TypeTrl makes
        // this throw NullReferenceException.
        ITrl Typetrl = this.Connection.TypeTrl;
        string loc = Typetrl.Location + "TABLESPACELIST/QUEST_SCHEMA_PLACE_HOLDER";
        TablespaceRegularListTrl RegularTablespaceList = new TablespaceRegularListTrl(
                                                              loc, this.Connection );
        return RegularTablespaceList;
      }
    }

    /// <summary>
    /// Tablespace for the indexes of a table made by CREATE. ForceReadOnly locks it unless
    /// Tablespace is chosen and its type is not System.
    /// </summary>
    private ITrl m_tablespaceForIndexesTrl;
    [TrlEditor("RegularLargeDMSTablespaceList")]
    [Required( typeof( TrlEditor ) )]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [GlobalizedName( "Tablespace for indexes" )]
    [GlobalizedCategory( " New Table Specification" )]
    [PropertyOrder( 3 )]
    [XmlIgnore]
    public ITrl TablespaceForIndexes
    {
      get { return m_tablespaceForIndexesTrl; }
      set { m_tablespaceForIndexesTrl = value;  }
    }

    /// <summary>
    /// Use this property rather than TablespaceForIndexes property for serialization.
    /// </summary>
    private string m_indexTablespace;
    [Browsable(false)]
    public string IndexTablespace
    {
      // The name comes from TablespaceForIndexes, or from the stored string when none is chosen.
      get
      {
        if (m_tablespaceForIndexesTrl != null)
          return m_tablespaceForIndexesTrl.Name;
        else
          return m_indexTablespace ?? string.Empty;
      }
      set
      {
        m_indexTablespace = value;
      }
    }

    [Browsable(false)]
    public ITrl RegularLargeDMSTablespaceList
    {
      get
      {
        // Built the same way and at the same location as RegularTablespaceList, but as a
        // TablespaceDMSRegularLargeListTrl, with a new instance on each read.
        ITrl Typetrl = this.Connection.TypeTrl;
        string loc = Typetrl.Location + "TABLESPACELIST/QUEST_SCHEMA_PLACE_HOLDER";
        TablespaceDMSRegularLargeListTrl RegularTablespaceList = new TablespaceDMSRegularLargeListTrl(
                                                              loc, this.Connection );
        return RegularTablespaceList;
      }
    }

    /// <summary>
    /// Tablespace for long data of a table made by CREATE. It follows the same read-only rule as
    /// TablespaceForIndexes.
    /// </summary>
    private ITrl m_tablespaceForLongDataTrl;
    [TrlEditor("LargeDMSTablespaceList")]
    [Required( typeof( TrlEditor ) )]
    [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [GlobalizedName( "Tablespace for long data" )]
    [GlobalizedCategory( " New Table Specification" )]
    [PropertyOrder( 4 )]
    [XmlIgnore]
    public ITrl TablespaceForLongData
    {
      get { return m_tablespaceForLongDataTrl; }
      set { m_tablespaceForLongDataTrl = value; }
    }

    /// <summary>
    /// Use this property rather than TablespaceForLongData property for serialization.
    /// </summary>
    private string m_longTablespace;
    [Browsable(false)]
    public string LongTablespace
    {
      // The name comes from TablespaceForLongData, or from the stored string when none is chosen.
      get
      {
        if (m_tablespaceForLongDataTrl != null)
          return m_tablespaceForLongDataTrl.Name;
        else
          return m_longTablespace ?? string.Empty;
      }
      set
      {
        m_longTablespace = value;
      }
    }

    /// <summary>
    /// Lit for Long DMS table space
    /// </summary>
    [Browsable(false)]
    public ITrl LargeDMSTablespaceList
    {
      get
      {
        // Same location again, this time wrapped in a TablespaceDMSLargeListTrl, with a new
        // instance on each read.
        ITrl Typetrl = this.Connection.TypeTrl;
        string loc = Typetrl.Location + "TABLESPACELIST/QUEST_SCHEMA_PLACE_HOLDER";
        TablespaceDMSLargeListTrl DMSTablespaceList = new TablespaceDMSLargeListTrl(
                                                              loc, this.Connection );
        return DMSTablespaceList;
      }
    }
    #endregion properties

    /// <summary>
    /// Change the properties to read only with in make.
    /// </summary>
    protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProp)
    {
      // Only TablespaceForIndexes and TablespaceForLongData can be locked; every other property
      // gets false. For those two, a missing Tablespace, a query with no rows, or a first row
      // whose TBSPACETYPE reads System locks the field, and any other type unlocks it. Each call
      // runs a new query and copies the answer into ReadOnlyTableSpace.
      bool bReadOnly = false;

      switch ( oProp.Name )
      {
          // using the create table/schema and change to read only if selected table space is system space.
        case "TablespaceForIndexes":
        case "TablespaceForLongData":
          if(Tablespace != null)
          {
            TablespacePropertySQLTrl trl = new TablespacePropertySQLTrl(Tablespace.Location, this.Connection);
            if ( trl.FastTable.Rows.Count > 0 )
            {
              // TrimEnd with an empty array strips trailing white space, so a padded "System  "
              // still matches. The comparison is case-sensitive.
              if ( ((FastTable)trl.Data).Rows[0]["TBSPACETYPE"].ToString().TrimEnd( new char[] { } ) == "System")
              {
                bReadOnly = true;
                this.ReadOnlyTableSpace = true;
              }
              else
              {
                bReadOnly = false;
                this.ReadOnlyTableSpace = false;
              }
            }
            else
            {
              // A tablespace with no row is treated like a System one: the field stays locked.
              bReadOnly = true;
              this.ReadOnlyTableSpace = true;
            }
          }
          else
          {
            // With no main tablespace chosen, both dependent fields stay locked.
            bReadOnly = true;
            this.ReadOnlyTableSpace = true;
          }
          
          break;
        default:
          bReadOnly = false;
          break;
      }

      return bReadOnly;
    }

    /// <summary>
    /// Filter hiding the Properties
    /// </summary>
    protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
    {
      // Passes only the property name to the overload below, which holds all the visibility rules.
      return PropertyFilter(oProp.Name);
    }

    private bool PropertyFilter(string name)
    {
      // True means the property is shown. Any name not listed in the switch keeps this default and
      // stays visible.
      bool Dependencies = true;

      switch (name)
      {
        case "IncludeHiddenColumns":
          // Shown for server version 9.7 or later: 9.7 and 10.0 pass, 9.5 does not. This case
          // returns directly and skips Dependencies.
          if ((this.Connection.Version.Major > 9) || ((this.Connection.Version.Major == 9) && (this.Connection.Version.Minor >= 7) ))
            return true;
          else
            return false;

        case "AllowWriteAccess":
          // Shown only in INSERT and INSERT_UPDATE modes.
          Dependencies = ImportMode == ImportObjPropLUW.ImpModeEnum.INSERT
          || ImportMode == ImportObjPropLUW.ImpModeEnum.INSERT_UPDATE;
          break;

        case "CompoundCount":
          // Evaluating the filter writes state. When the count is about to be hidden, it is set to
          // 0 through the property, so a value left over from an earlier mode or identity setting
          // does not persist. The setter with 0 changes nothing else.
          if (ImportMode == ImportObjPropLUW.ImpModeEnum.INSERT_UPDATE
          || ColumnIdentity != ImportObjPropLUW.ColIdentityEnum.Default)
          {
            CompoundCount = 0;
          }
          // CompoundCount is shown only when the mode is not INSERT_UPDATE and ColumnIdentity is
          // Default. With any other identity setting it is hidden and, per the step above, held at 0.
          Dependencies = ImportMode != ImportObjPropLUW.ImpModeEnum.INSERT_UPDATE
          && ColumnIdentity == ImportObjPropLUW.ColIdentityEnum.Default;
          break;

        case "Schema":
          // File-type rules compare the enum's ToString output with member names such as IXF, ASC
          // and DEL. Renaming an ImpFileTypeEnum member would change which options appear, with no
          // compile error.
          Dependencies = ImpFileType.ToString() == "IXF";
          break;

        case "IgnoreColumnLengthChecking":
          Dependencies = ImpFileType.ToString() == "IXF" || ImpFileType.ToString() == "ASC";
          break;

        case "ImportCodePageData":
          Dependencies = ImpFileType.ToString() == "IXF";
          break;

        case "DropIndexes":
          Dependencies = ImpFileType.ToString() == "IXF";
          break;

        case "DateFormat":
          // Date, time and timestamp formats, code page, decimal point position, end-of-file and
          // graphic code page options apply only to DEL and ASC files.
          Dependencies = ImpFileType.ToString() == "DEL" || ImpFileType.ToString() == "ASC";
          break;

        case "TimeFormat":
          Dependencies = ImpFileType.ToString() == "DEL" || ImpFileType.ToString() == "ASC";
          break;

        case "TimeStampFormat":
          Dependencies = ImpFileType.ToString() == "DEL" || ImpFileType.ToString() == "ASC";
          break;

        case "Codepage":
          Dependencies = ImpFileType.ToString() == "DEL" || ImpFileType.ToString() == "ASC";
          break;

        case "SetDecimalPointPosition":
          Dependencies = ImpFileType.ToString() == "DEL" || ImpFileType.ToString() == "ASC";
          break;

        case "IgnoreEndOfFileCharacter":
          Dependencies = ImpFileType.ToString() == "DEL" || ImpFileType.ToString() == "ASC";
          break;

        case "UseGraphicCodePage":
          Dependencies = ImpFileType.ToString() == "DEL" || ImpFileType.ToString() == "ASC";
          break;

        case "RemoveTrailingBlanks":
          // The options from here through RecordLength are shown only for ASC files.
          Dependencies = ImpFileType.ToString() == "ASC";
          break;

        case "RemoveTrailingNulls":
          Dependencies = ImpFileType.ToString() == "ASC";
          break;

        case "NullIndicator":
          Dependencies = ImpFileType.ToString() == "ASC";
          break;

        case "RecordLength":
          Dependencies = ImpFileType.ToString() == "ASC";
          break;

        case "PrefixPositiveDecimalValues":
          // The options from here through DecimalPoint are shown only for DEL files.
          Dependencies = ImpFileType.ToString() == "DEL";
          break;

        case "ImportDateValuesInISO":
          Dependencies = ImpFileType.ToString() == "DEL";
          break;

        case "IgnoreDoubleCharacterDelimiters":
          Dependencies = ImpFileType.ToString() == "DEL";
          break;

        case "NoCharacterDelimiters":
          Dependencies = ImpFileType.ToString() == "DEL";
          break;

        case "CharacterDelimiterPriority":
          Dependencies = ImpFileType.ToString() == "DEL";
          break;

        case "PreserveLeadingAndTrailing":
          Dependencies = ImpFileType.ToString() == "DEL";
          break;

        case "StringDelimiter":
          Dependencies = ImpFileType.ToString() == "DEL";
          break;

        case "ColumnDelimiter":
          Dependencies = ImpFileType.ToString() == "DEL";
          break;

        case "DecimalPoint":
          Dependencies = ImpFileType.ToString() == "DEL";
          break;
     
        #region Hide stuff for import mode CREATE
        case "SchemaNew":
          // The new-table fields are shown only for CREATE; REPLACE_CREATE hides them.
          Dependencies = ImportMode == ImportObjPropLUW.ImpModeEnum.CREATE;
          break;

        case "Tablespace":
          Dependencies = ImportMode == ImportObjPropLUW.ImpModeEnum.CREATE;
          break;

        case "TablespaceForIndexes":
          Dependencies = ImportMode == ImportObjPropLUW.ImpModeEnum.CREATE;
          break;

        case "TablespaceForLongData":
          Dependencies = ImportMode == ImportObjPropLUW.ImpModeEnum.CREATE;
          break;
        #endregion Hide stuff for import mode CREATE
        case "RowChangeTimestamp":
          // Shown for server version 9.5 or later: 9.5 and 10.1 pass, 9.1 does not. Like
          // IncludeHiddenColumns, this case returns without using Dependencies.
          if ((this.Connection.Version.Major > 9) || ((this.Connection.Version.Major == 9) && (this.Connection.Version.Minor >= 5)))
            return true;
          else
            return false;
      }
      return Dependencies;
    }

  }
}
