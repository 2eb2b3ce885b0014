/*
 * Holds the settings edited in a table space create or alter form and shown in a property grid.
 * Attributes set each property's caption, category and order, and PropertyFilter hides properties
 * by server version, management method and data type. Setting EditorForm copies the form's
 * connection and sets the version flags, and the lists of partition groups, storage groups and
 * bufferpools are built from that connection, so the form must be set before those lists are read.
 * Every PropertiesUpdated event runs CheckPropertyValues, which corrects auto-resize and fills in
 * a default partition group and bufferpool. Choosing a partition group prunes container partitions
 * so they stay inside that group.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml.Serialization;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.DB2.Trl.DBPartitionGroups;
using Quest.Toad.DB2.Trl.StorageGroup;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;
using Quest.Toad.GlobalizedProperties;


namespace Quest.Toad.DB2.Doe.Tablespace
{
	/// <summary>
	/// GlobalizedProperties Editor Class for Table Space Editor
	/// </summary>
	[XmlRoot(ElementName = "Tablespace")]
  public sealed class TablespaceProperties : BaseObjectProperties, ICloneable
	{
    /// <summary>
    /// Subscribes CheckPropertyValues to PropertiesUpdated and creates the empty stripe-set map
    /// that Available, ContainerCount and CheckContainers iterate without a null check.
    /// </summary>
    public TablespaceProperties()
    {
      PropertiesUpdated += new EventHandler(tablespace_PropertiesUpdated);
      m_stripeSets = new SortedList< string, List<ContainerProperties> >();
      m_maxSize = GlobalString.None;
    }


    /// <summary>
    /// Chains to the parameterless constructor first, so the handler and stripe-set map exist
    /// before the form is assigned.
    /// </summary>
    public TablespaceProperties(TablespaceEditorForm owner, bool isAlter) : 
      this()
    {
      EditorForm = owner;
      IsAlter = isAlter;
      // This test must follow the EditorForm assignment, because that setter is what sets
      // m_isV950; on 9.5 or later servers file system caching starts off instead of on.
      if (m_isV950)
      {
        m_fsCaching = false;
      }
    }


    /// <summary>
    /// Only the name is copied from the TRL; every other property keeps its field default.
    /// </summary>
    public TablespaceProperties(TablespaceEditorForm owner, TablespaceTrl trl, bool isAlter) : 
      this( owner, isAlter)
    {
      Name = trl.Name;
    }


    /// <summary>
    /// Editor form
    /// </summary>
    [BrowsableAttribute(false), XmlIgnore()]
    public TablespaceEditorForm EditorForm
    {
      get{ return m_editorForm; }
      // All four flags are cleared first, so a null form leaves them false and a new form never
      // keeps flags from an earlier one.
      set
      {
        m_editorForm = value;
        m_isV817 = false;
        m_isV819 = false;
        m_isV910 = false;
        m_isV950 = false;

        if ( m_editorForm != null )
        {
          Connection = m_editorForm.Connection;
          // The tiers are cumulative, highest version first, so each newer tier also sets every
          // older flag. For example, a 9.1 server sets V817, V819 and V910 and leaves V950 false,
          // and an 8.2.2 server sets V819 only if the snapshot functions exist.
          if ( Connection.Version >= Constants.Versions.V95 )
          {
            m_isV817 = true;
            m_isV819 = true;
            m_isV910 = true;
            m_isV950 = true;
          }
          else if ( Connection.Version >= new DatabaseVersion( 9, 0 ) )
          {
            m_isV817 = true;
            m_isV819 = true;
            m_isV910 = true;
          }
          else if ( Connection.Version >= new DatabaseVersion( 8, 2, 2 ) && TablespaceContainerSQLTrl.HasSnapGetFunctions( Connection ) )
          {
            m_isV817 = true;
            m_isV819 = true;
          }
          else if ( Connection.Version >= new DatabaseVersion( 8, 2, 0 ) )
          {
            m_isV817 = true;
          }
        }
      }
    }


    /// <summary>
    /// Indicates whether the table space is being altered or being created
    /// </summary>
    [BrowsableAttribute(false), XmlIgnore()]
    public bool IsAlter
    {
      get{ return m_isAlter; }
      set{ m_isAlter = value; }
    }


    [BrowsableAttribute(false), XmlIgnore()]
    public bool IsV817
    {
      get{ return m_isV817; }
      set{ m_isV817 = value; }
    }


    [BrowsableAttribute(false), XmlIgnore()]
    public bool IsV819
    {
      get{ return m_isV819; }
      set{ m_isV819 = value; }
    }


    [BrowsableAttribute(false), XmlIgnore()]
    public bool IsV910
    {
      get{ return m_isV910; }
      set{ m_isV910 = value; }
    }


    [BrowsableAttribute(false), XmlIgnore()]
    public bool IsV950
    {
      get{ return m_isV950; }
      set{ m_isV950 = value; }
    }


    /// <summary>
    /// Node numbers in database partition group referenced by editor
    /// </summary>
    [BrowsableAttribute(false), XmlIgnore()]
    public TrlCollection Partitions
    {
      get
      {
        // A new collection is built on each read, so callers may change the result freely; with no
        // partition group it comes back empty.
        TrlCollection partitions = new TrlCollection();
        if ( m_partitionGroup != null )
        {
          // The partition group name is encoded before it goes into the TRL path.
          TrlCollection collection = new DBPartitionGroupPartitionTrl( Connection.TypeTrl.Location + @"DBPARTITIONGROUP/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode( m_partitionGroup.Name ) + "/PARTITIONS", Connection ).GetTrls();
          // IBMTEMPGROUP can report no partitions of its own; in that case every node in the node
          // list, read from the NODENUM column, is offered instead.
          if ( collection.Count <= 0 && m_partitionGroup.Name.Equals( "IBMTEMPGROUP" ) )
          {
            DBPartitionGroupNodeTrl partitionNodes = new DBPartitionGroupNodeTrl( Connection.TypeTrl.Location + @"DBPARTITIONNODES", Connection );
            foreach ( FastData.FastRow row in partitionNodes.FastTable )
            {
              partitions.Add( new BaseTrl( Connection.TypeTrlPath + "QUEST_SCHEMA_PLACE_HOLDER/PARTITION/" + row[ "NODENUM" ], Connection) );
            }
          }
          else
          {
            foreach ( ITrl trl in collection )
            {
              partitions.Add( new BaseTrl( Connection.TypeTrlPath + "QUEST_SCHEMA_PLACE_HOLDER/PARTITION/" + trl.Name, Connection) );
            }
          }
        }
        return partitions;
      }
    }


    /// <summary>
    /// Node numbers in database partition group which are available for use by table space
    /// </summary>
    [BrowsableAttribute(false), XmlIgnore()]
    public TrlCollection Available
    {
      get
      {
        // Partitions returns a fresh collection, so the removals below never touch shared state.
        TrlCollection available = Partitions;
        foreach ( List<ContainerProperties> stripeSet in m_stripeSets.Values )
        {
          foreach ( ContainerProperties container in stripeSet )
          {
            // Each partition used by a container removes at most one entry, matched by name. The
            // break also leaves the inner loop at once, before the modified collection is
            // enumerated again.
            foreach ( ITrl containerPart in container.Partitions.PartitionList )
            {
              foreach ( ITrl part in available )
              {
                if ( containerPart.Name == part.Name )
                {
                  available.Remove( part );
                  break;
                }
              }
            }
          }
        }
        return available;
      }
    }


    /// <summary>
    /// Total number of containers in all stripe sets
    /// </summary>
    [BrowsableAttribute(false), XmlIgnore()]
    public int ContainerCount
    {
      // Sums the containers across all stripe sets, giving 0 when there are none.
      get
      {
        int count = 0;
        foreach ( List<ContainerProperties> stripeSet in m_stripeSets.Values )
        {
          count += stripeSet.Count;
        }
        return count;
      }
    }


    /// <summary>
    /// Current table space name
    /// </summary>
    [BrowsableAttribute(false)]
    public string Name{ get; set; }


    [BrowsableAttribute(false), XmlIgnore()]
    public SortedList< string, List<ContainerProperties> > StripeSets
    {
      get
      {
        // The live map is returned, not a copy, so changes made through it affect this object.
        return m_stripeSets;
      }
      set
      {
        // A null value here would make Available, ContainerCount and CheckContainers fail, because
        // they iterate the map directly.
        m_stripeSets = value;
      }
    }


    [BrowsableAttribute(false)]
    public List<ContainerProperties> Containers{ get; set; }


    [GlobalizedNameAttribute("Type of data in table space")]
    [GlobalizedCategoryAttribute(" General")]
    [PropertyChange(true)]
    [PropertyOrder(1)]
    [GlobalizedDescriptionAttribute("Type of data which is to be contained in the table space.")]
    public TSType TSDataType
    {
      get{ return m_TSDataType; }
      set
      {
        // Work runs only on a real change, so assigning the same type does not clear the chosen
        // partition group.
        if ( m_TSDataType != value )
        {
          ( (DBPartitionGroupListTrl)PartitionGroupList ).InvalidateCache();
          // Moving into or out of SYSTEM_TEMPORARY changes which partition groups
          // PartitionGroupList offers, so the current group and its location are dropped.
          // CheckPropertyValues then picks a new default.
          if ( value == TSType.SYSTEM_TEMPORARY || m_TSDataType == TSType.SYSTEM_TEMPORARY )
          {
            m_TSDataType = value;
            m_partitionGroup = null;
            m_partitionGroupLocation = String.Empty;
            // On a V819 server with automatic storage, auto-resize is turned back on and its
            // increase and maximum sizes are reset.
            if ( m_isV819 && m_managedByAuto == TSManagedByAuto.AUTOMATIC )
            {
              m_autoResize = true;
              m_increaseSize = String.Empty;
              m_maxSize = GlobalString.None;
            }
          }
          else
          {
            m_TSDataType = value;
          }
          if ( m_editorForm != null )
          {
            TablespaceEditorForm.ContainerType cont = m_editorForm.CurrentContainerType;
            // The space calculator is shown only for STANDARD or LARGE data in a non-system
            // container.
            if ( ( m_TSDataType == TSType.STANDARD || m_TSDataType == TSType.LARGE )
              && ( cont != TablespaceEditorForm.ContainerType.System ) )
            {
              m_editorForm.ShowSpaceCalculator = true;
            }
            else
            {
              m_editorForm.ShowSpaceCalculator = false;
            }
          }
        }
      }
    }


    [GlobalizedNameAttribute("Managed by")]
    [GlobalizedCategoryAttribute(" General")]
    [PropertyChange(true)]
    [PropertyOrder(20)]
    [GlobalizedDescriptionAttribute("Method by which the table space is to be managed.")]
    public TSManagedBy ManagedBy
    {
      get{ return m_managedBy; }
      set
      {
        if ( m_managedBy != value )
        {
          // The form's container type is kept in step with the management method; a value other
          // than SYSTEM or DATABASE leaves it unchanged.
          if ( m_editorForm != null )
          {
            switch( value )
            {
              case TSManagedBy.SYSTEM:
                m_editorForm.CurrentContainerType = TablespaceEditorForm.ContainerType.System;
                break;
              case TSManagedBy.DATABASE:
                m_editorForm.CurrentContainerType = TablespaceEditorForm.ContainerType.Database;
                break;
            }
          }
          m_managedBy = value;
        }
      }
    }


    /// <summary>
    /// This is shown in place of ManagedBy on V819 servers (see PropertyFilter), and it adds the
    /// AUTOMATIC option.
    /// </summary>
    [GlobalizedNameAttribute("Managed by")]
    [GlobalizedCategoryAttribute(" General")]
    [PropertyChange(true)]
    [PropertyOrder(30)]
    [GlobalizedDescriptionAttribute("Method by which the table space is to be managed.")]
    public TSManagedByAuto ManagedByAuto
    {
      get{ return m_managedByAuto; }
      set
      {
        if ( m_managedByAuto != value )
        {
          if ( m_editorForm != null )
          {
            switch( value )
            {
              case TSManagedByAuto.SYSTEM:
                m_editorForm.CurrentContainerType = TablespaceEditorForm.ContainerType.System;
                break;
              case TSManagedByAuto.DATABASE:
                m_editorForm.CurrentContainerType = TablespaceEditorForm.ContainerType.Database;
                break;
              case TSManagedByAuto.AUTOMATIC:
                m_editorForm.CurrentContainerType = TablespaceEditorForm.ContainerType.Automatic;
                break;
            }
          }
          m_managedByAuto = value;
          // Choosing AUTOMATIC turns auto-resize on for regular data and off for user or system
          // temporary data. Switching to another method leaves m_autoResize as it was, and
          // CheckPropertyValues corrects it later.
          if ( m_managedByAuto == TSManagedByAuto.AUTOMATIC )
          {
            if ( m_TSDataType != TSType.USER_TEMPORARY && m_TSDataType != TSType.SYSTEM_TEMPORARY )
            {
              m_autoResize = true;
            }
            else
            {
              m_autoResize = false;
            }
          }
        }
      }
    }


    /// <summary>
    /// The editor draws its choices from StorageGroupList and takes its stop list from
    /// DefaultStopList, both named in this attribute.
    /// </summary>
    [TrlEditor( "StorageGroupList", TrlDisplayType.ShortObjectNameLinks, false, true, "DefaultStopList" )]
    [Editor( typeof( TrlEditor ), typeof( UITypeEditor ) )]
    [GlobalizedNameAttribute("Storage group")]
    [GlobalizedCategoryAttribute(" General")]
    [PropertyOrder(35)]
    public ITrl StorageGroup
    {
      get;
      set;
    }


    [BrowsableAttribute(false), XmlIgnore()]
    public ITrl StorageGroupList
    {
      // A new list TRL is built on each read from the current connection, so Connection must be
      // set first.
      get{ return new StorageGroupListTrl( Connection.TypeTrl.Location + @"STOGROUP/QUEST_SCHEMA_PLACE_HOLDER", Connection ); }
    }


    [BrowsableAttribute( false )]
    public List<string> DefaultStopList
    {
      get 
      { 
        // When altering, the stop list holds "Default"; when creating, null is returned.
        if ( IsAlter )
        {
          return new List<string>( new string[] { "Default" } ); 
        }
        return null;
      }
    }


    [BrowsableAttribute(false), XmlIgnore()]
    public ITrl PartitionGroupList
    {
      get
      {
        DBPartitionGroupListTrl.ForTSType tsType = DBPartitionGroupListTrl.ForTSType.Other;

        // A SYSTEM_TEMPORARY table space asks for partition groups suitable for system temporary
        // data; every other type uses the Other filter.
        if ( m_TSDataType == TSType.SYSTEM_TEMPORARY )
        {
          tsType = DBPartitionGroupListTrl.ForTSType.SystemTemp;
        }

        return new DBPartitionGroupListTrl( Connection.TypeTrl.Location + @"DBPARTITIONGROUP/QUEST_SCHEMA_PLACE_HOLDER", tsType, Connection );
      }
    }


    [BrowsableAttribute(false)]
    public string PartitionGroupLocation
    {
      get{ return m_partitionGroupLocation; }
      // Serialized in place of PartitionGroup, which is marked XmlIgnore, so only the location
      // string is saved.
      set{ m_partitionGroupLocation = value; }
    }


    [TrlEditor( "PartitionGroupList", TrlDisplayType.ShortObjectNameLinks, true )]
    [Editor( typeof( TrlEditor ), typeof( UITypeEditor ) )]
    [GlobalizedNameAttribute("Database partition group")]
    [GlobalizedCategoryAttribute(" General")]
    [PropertyOrder(40)]
    [GlobalizedDescriptionAttribute("Name of the database partition group for the table space.")]
    [XmlIgnore()]
    public ITrl PartitionGroup
    {
      get{ return m_partitionGroup; }
      set
      {
        // Compared by reference, so a different object for the same group still counts as a change
        // and triggers the container check.
        if ( m_partitionGroup != value )
        {
          m_partitionGroup = value;
          m_partitionGroupLocation = String.Empty;
          // Setting null clears the location but leaves container partitions as they are; only a
          // real group starts CheckContainers.
          if ( m_partitionGroup != null )
          {
            m_partitionGroupLocation = m_partitionGroup.Location;
            CheckContainers();
          }
        }
      }
    }


    [GlobalizedNameAttribute("Dropped table recovery")]
    [GlobalizedCategoryAttribute(" General")]
    [PropertyOrder(50)]
    [GlobalizedDescriptionAttribute("Whether or not dropped tables in this table space can be recovered.")]
    public bool TableRecovery
    {
      get{ return m_tableRecovery; }
      set{ m_tableRecovery = value; }
    }


    [GlobalizedNameAttribute("File system caching")]
    [GlobalizedCategoryAttribute(" General")]
    [PropertyOrder(60)]
    [GlobalizedDescriptionAttribute("Whether or not to cache I/O at the file system level.")]
    public bool FSCaching
    {
      get{ return m_fsCaching; }
      set{ m_fsCaching = value; }
    }


    [GlobalizedNameAttribute("Switch online")]
    [GlobalizedCategoryAttribute(" General")]
    [PropertyOrder(70)]
    [GlobalizedDescriptionAttribute("Whether or not to bring online currently offline tables if their containers are now available.")]
    public bool SwitchOnline
    {
      get;
      set;
    }


    [GlobalizedNameAttribute("Data tag")]
    [GlobalizedCategoryAttribute(" General")]
    [PropertyOrder(75)]
    [GlobalizedDescriptionAttribute("A tag for the data in the table space")]
    [TypeConverter( typeof( DataTagConverter ) )]
    public int DataTag
    {
      // The displayed value comes through DataTagConverter; the field starts at -2.
      get { return _dataTag; }
      set { _dataTag = value; }
    }


    [GlobalizedNameAttribute("Comment")]
    [GlobalizedCategoryAttribute(" General")]
    [PropertyOrder(80)]
    [GlobalizedDescriptionAttribute("Table space comment text.")]
    public string Comment
    {
      get;
      set;
    }


    [GlobalizedNameAttribute("Page size")]
    [GlobalizedCategoryAttribute(" Size Options")]
    [PropertyChange(true)]
    [PropertyOrder(1)]
    [GlobalizedDescriptionAttribute("Size of pages to be used for this table space.")]
    public TSPageSize PageSize
    {
      get{ return m_pageSize; }
      set
      {
        // A bufferpool is tied to one page size, so a new page size clears the current pool.
        // CheckPropertyValues then picks a pool matching the new size.
        if ( m_pageSize != value )
        {
          m_pageSize = value;
          BufferPool = null;
        }
      }
    }


    [BrowsableAttribute(false), XmlIgnore()]
    public ITrl BufferPoolList
    {
      get
      {
        // The page size is turned into bytes, which is the unit the catalog query compares
        // PAGESIZE against.
        int pageSize = XlatePageSize( m_pageSize );

        // The SqlTrl is built once per instance. Later reads only rebind the page size and
        // invalidate the cache, so the list follows a changed PageSize.
        if ( m_bufferPoolListTrl == null )
        {
          string trl = Connection.TypeTrl.Location + @"BUFFERFORPAGESIZE/QUEST_SCHEMA_PLACE_HOLDER";
          m_bufferPoolListTrl = new SqlTrl( trl, Connection );
          m_bufferPoolListTrl.Parameters = new Object[]{ pageSize };
          // The statement is held in a static field, so it is created on the first read by any
          // instance and shared by all of them.
          if ( m_bufferPoolSql == null )
          {
            m_bufferPoolSql = new Sql( typeof( SqlTrl ), "ListBufferpoolsForPageSize", "List Bufferpools for Page Size", 
              "SELECT DISTINCT BPNAME, BUFFERPOOLID FROM SYSCAT.BUFFERPOOLS WHERE PAGESIZE = ? ORDER BY BPNAME FOR FETCH ONLY WITH UR", 
              "DB2", "8.1" );
          }
          m_bufferPoolListTrl.Sql = m_bufferPoolSql;
          m_bufferPoolListTrl.Description = DB2Captions.BufferPools;
        }
        else
        {
          ( (object[])m_bufferPoolListTrl.Parameters )[0] = pageSize;
          m_bufferPoolListTrl.InvalidateCache();
        }

        return m_bufferPoolListTrl;
      }
    }


    [BrowsableAttribute(false)]
    public string BufferPoolLocation
    {
      get{ return m_bufferpoolLocation; }
      set{ m_bufferpoolLocation = value; }
    }


    [TrlEditor( "BufferPoolList", TrlDisplayType.ShortObjectNameLinks, true )]
    [Editor( typeof( TrlEditor ), typeof( UITypeEditor ) )]
    [GlobalizedNameAttribute("Bufferpool")]
    [GlobalizedCategoryAttribute(" Size Options")]
    [PropertyOrder(2)]
    [GlobalizedDescriptionAttribute("Bufferpool to be used for tables defined in this table space.")]
    [XmlIgnore()]
    public ITrl BufferPool
    {
      get{ return m_bufferpool; }
      // No equality check here, so every assignment, null included, resets BufferPoolLocation,
      // which is the value kept when serialized.
      set
      {
        m_bufferpool = value;
        m_bufferpoolLocation = String.Empty;
        if ( m_bufferpool != null )
        {
          m_bufferpoolLocation = m_bufferpool.Location;
        }
      }
    }


    [PropertyEditorType( typeof( ExtentSizePropertyControl ) )]
    [Editor( typeof( ModalPropertyEditor ), typeof( UITypeEditor ) )]
    [GlobalizedNameAttribute("Extent size")]
    [GlobalizedCategoryAttribute(" Size Options")]
    [PropertyOrder(3)]
    [GlobalizedDescriptionAttribute("Number of page size pages written per container.")]
    public string ExtentSize
    {
      get;
      set;
    }


    [PropertyEditorType( typeof( PrefetchSizePropertyControl ) )]
    [Editor( typeof( ModalPropertyEditor ), typeof( UITypeEditor ) )]
    [GlobalizedNameAttribute("Prefetch size")]
    [GlobalizedCategoryAttribute(" Size Options")]
    [PropertyOrder(4)]
    [GlobalizedDescriptionAttribute("Amount of query data fetched prior to being referenced.")]
    public string PrefetchSize
    {
      get;
      set;
    }


    [GlobalizedNameAttribute("Transfer rate")]
    [GlobalizedCategoryAttribute("I/O Cost Parameters")]
    [PropertyOrder(1)]
    [GlobalizedDescriptionAttribute("Average time to transfer one page into memory in ms.")]
    public decimal TransferRate
    {
      get;
      set;
    }


    [GlobalizedNameAttribute("Overhead")]
    [GlobalizedCategoryAttribute("I/O Cost Parameters")]
    [PropertyOrder(2)]
    [GlobalizedDescriptionAttribute("Average disk controller and hardware overhead in ms.")]
    public decimal Overhead
    {
      get;
      set;
    }


    [GlobalizedNameAttribute("Automatically resize")]
    [GlobalizedCategoryAttribute("Resize Options")]
    [PropertyChange(true)]
    [PropertyOrder(1)]
    [GlobalizedDescriptionAttribute("Automatically resize table space when necessary.")]
    public bool AutoResize
    {
      get{ return m_autoResize; }
      set{ m_autoResize = value; }
    }


    [PropertyEditorType( typeof( IncreaseSizePropertyControl ) )]
    [Editor( typeof( ModalPropertyEditor ), typeof( UITypeEditor ) )]
    [GlobalizedNameAttribute("Increase size by")]
    [GlobalizedCategoryAttribute("Resize Options")]
    [PropertyOrder(3)]
    [GlobalizedDescriptionAttribute("Amount by which to increase the table space size when necessary.")]
    public string IncreaseSize
    {
      get{ return m_increaseSize; }
      set{ m_increaseSize = value; }
    }


    [PropertyEditorType( typeof( MaxSizePropertyControl ) )]
    [Editor( typeof( ModalPropertyEditor ), typeof( UITypeEditor ) )]
    [GlobalizedNameAttribute("Maximum size")]
    [GlobalizedCategoryAttribute("Resize Options")]
    [PropertyOrder(3)]
    [GlobalizedDescriptionAttribute("Maximum size to which table space may be automatically resized.")]
    public string MaxSize
    {
      get{ return m_maxSize; }
      set{ m_maxSize = value; }
    }


    /// <summary>
    /// Maps the page-size enum to bytes, for example _16KB gives 16384. Any value not listed falls
    /// back to 4096.
    /// </summary>
    public static int XlatePageSize( TSPageSize pageSize )
    {
      int pageSizeNum = 4096;
      switch( pageSize )
      {
        case TSPageSize._4KB:
          pageSizeNum = 4096;
          break;
        case TSPageSize._8KB:
          pageSizeNum = 8192;
          break;
        case TSPageSize._16KB:
          pageSizeNum = 16384;
          break;
        case TSPageSize._32KB:
          pageSizeNum = 32768;
          break;
      }
      return pageSizeNum;
    }


    /// <summary>
    /// Converts size text to bytes. Null or empty text gives -1. For example, "10M" finds 'M' at
    /// index 2, parses "10" and returns 10 * 1048576 = 10485760. Text with no unit letter is
    /// counted in pages, so "100" with _8KB gives 100 * 8192 = 819200.
    /// </summary>
    public static long XlateSizeText( string strSizeText, TSPageSize pageSize )
    {
      long size = -1;
      long unit = 1;
      if ( !String.IsNullOrEmpty( strSizeText ) )
      {	
        string strSize;
        int i;
        // Only uppercase K, M and G count, and anything after the letter is ignored, so "10MB"
        // reads as "10" megabytes.
        if ( ( i = strSizeText.IndexOfAny( charsKMG ) ) >= 0 )
        {
          strSize = strSizeText.Substring( 0, i );
          switch ( strSizeText[ i ] )
          {
            case 'K':
              unit = 1024;
              break;
            case 'M':
              unit = 1024 * 1024;
              break;
            case 'G':
              unit = 1024 * 1024 * 1024;
              break;
          }
        }
        else
        {
          strSize = strSizeText;
          unit = XlatePageSize( pageSize );
        }
        // When parsing fails, TryParse sets size to 0, so bad text returns 0 rather than -1.
        Int64.TryParse( strSize, out size );
        // Only positive values are scaled; zero and negative numbers come back unchanged.
        if ( size > 0 )
        {
          size *= unit;
        }
      }

      return size;
    }


    /// <summary>
    /// Returns whether a property is shown in the grid. The answer is worked out on each call, so
    /// changing the data type or management method changes which rows appear.
    /// </summary>
    protected override bool PropertyFilter( PropertyDescriptor property )
		{
      switch( property.Name )
      { 
        case "StorageGroup":
          // Storage groups are offered only on version 10 or later servers with AUTOMATIC
          // management.
          return Connection.Version >= Constants.Versions.V10 && ManagedByAuto == TSManagedByAuto.AUTOMATIC;
        // Exactly one of ManagedBy and ManagedByAuto is shown, chosen by the V819 flag.
        case "ManagedBy":
          return m_isV819 == false;
        case "ManagedByAuto":
          return m_isV819;
        case "DataTag":
          // The data tag is hidden for temporary table spaces and on servers older than version
          // 10.
          return Connection.Version >= Constants.Versions.V10 && TSDataType != TSType.SYSTEM_TEMPORARY && TSDataType != TSType.USER_TEMPORARY;
        case "FSCaching":
          return m_isV819;
        case "SwitchOnline":
          return IsAlter;
        case "AutoResize":
          // Auto-resize is shown for DATABASE management, or for AUTOMATIC management with
          // non-temporary data. SYSTEM management and servers older than V819 never show it.
          if ( !m_isV819 )
          {
            return false;
          }
          if ( ManagedByAuto == TSManagedByAuto.AUTOMATIC )
          {
            return TSDataType != TSType.USER_TEMPORARY && TSDataType != TSType.SYSTEM_TEMPORARY;
          }
          else if ( ManagedByAuto == TSManagedByAuto.DATABASE )
          {
            return true;
          }
          return false;
        case "InitialSize":
          return m_isV819 && ManagedByAuto == TSManagedByAuto.AUTOMATIC && TSDataType != TSType.USER_TEMPORARY && TSDataType != TSType.SYSTEM_TEMPORARY;
        case "IncreaseSize":
        case "MaxSize":
          // The increase and maximum sizes are shown only while AutoResize is on, and never for
          // temporary data under AUTOMATIC management.
          return m_isV819 && AutoResize && ( ManagedByAuto != TSManagedByAuto.AUTOMATIC || ( TSDataType != TSType.USER_TEMPORARY && TSDataType != TSType.SYSTEM_TEMPORARY ) );
        default:
          return true;
      }
		}


    protected override bool ForceReadOnly( PropertyDescriptor property )
    {
      // No property is forced read-only here, whether creating or altering.
      return false;
    }


    /// <summary>
    /// Runs after each PropertiesUpdated event, through the subscription made in the constructor.
    /// </summary>
    public void tablespace_PropertiesUpdated( object sender, EventArgs e )
    {
      CheckPropertyValues();
    }


    public void CheckPropertyValues()
    {
      // Forces auto-resize off where PropertyFilter hides it: SYSTEM management, or temporary data
      // under AUTOMATIC. On servers older than V819 the value is left alone.
      if ( m_isV819 )
      {
        if ( ManagedByAuto == TSManagedByAuto.SYSTEM )
        {
          m_autoResize = false;
        }
        else if ( ( TSDataType == TSType.USER_TEMPORARY || TSDataType == TSType.SYSTEM_TEMPORARY ) && ( ManagedByAuto == TSManagedByAuto.AUTOMATIC ) )
        {
          m_autoResize = false;
        }
      }

      // When no partition group is set, the first group in the list is used unless IBMTEMPGROUP
      // (for system temporary) or IBMDEFAULTGROUP (for other types) is found. An empty list leaves
      // the group null.
      if ( m_partitionGroup == null )
      {
        ITrlList partitionGroupListTrl = PartitionGroupList as ITrlList;
        if ( partitionGroupListTrl != null )
        {
          TrlCollection partitionGroupList = partitionGroupListTrl.GetTrls();
          if ( partitionGroupList.Count > 0 )
          {
            // default to IBMTEMPGROUP or IBMDEFAULTGROUP
            ITrl partitionGroup = partitionGroupList[0];
            foreach ( ITrl trl in partitionGroupList )
            {
              if ( ( m_TSDataType == TSType.SYSTEM_TEMPORARY && trl.Name == "IBMTEMPGROUP" ) ||
                ( m_TSDataType != TSType.SYSTEM_TEMPORARY && trl.Name == "IBMDEFAULTGROUP" ) )
              {
                partitionGroup = trl;
                break;
              }
            }
            // Assigned through the property, not the field, so the location is stored and the
            // containers are checked against the new group.
            PartitionGroup = partitionGroup;
          }
        }
      }
      // Picks IBMDEFAULTBP if the list for the current page size holds it, otherwise the first
      // pool; an empty list leaves the pool null.
      if ( m_bufferpool == null )
      {
        ITrlList bufferPoolListTrl = BufferPoolList as ITrlList;
        if ( bufferPoolListTrl != null )
        {
          TrlCollection bufferPoolList = bufferPoolListTrl.GetTrls();
          if ( bufferPoolList.Count > 0 )
          {
            // default to IBMDEFAULTBP
            ITrl bufferPool = bufferPoolList[0];
            foreach ( ITrl trl in bufferPoolList )
            {
              if ( trl.Name == "IBMDEFAULTBP" )
              {
                bufferPool = trl;
                break;
              }
            }
            BufferPool = bufferPool;
          }
        }
      }
    }


    public object Clone()
    {
      return null;
    }


    /// <summary>
    /// Makes each container's partitions fit the current partition group. For example, if the group
    /// has partitions 0 and 1 and a container lists 0 and 2, then 2 is removed and the container is
    /// notified.
    /// </summary>
    private void CheckContainers()
    {
      TrlCollection available = Partitions;
      foreach ( List<ContainerProperties> stripeSet in m_stripeSets.Values )
      {
        foreach ( ContainerProperties container in stripeSet )
        {
          if ( container.Partitions != null )
          {
            bool propUpdated = false;
            TrlCollection partitions = container.Partitions.PartitionList;
            // When altering, the container's original partitions are added back first if they are
            // missing, and they then face the same group check as the others.
            if ( IsAlter )
            {
              foreach ( ITrl origPartition in container.Partitions.OrigPartitionList )
              {
                if ( !partitions.Contains( origPartition ) )
                {
                  container.Partitions.Add( origPartition.Name );
                  propUpdated = true;
                }
              }
            }

            int i = 0;
            // The index moves on only when an entry is kept, because RemoveAt shifts the later
            // entries down into position i.
            while ( i < partitions.Count )
            {
              if ( available.Contains( partitions[i] ) )
              {
                i++;
              }
              else
              {
                partitions.RemoveAt( i );
                propUpdated = true;
              }
            }

            // The container is notified only if something changed, either added or removed.
            if ( propUpdated )
            {
              container.OnPropertiesUpdated( null, null );
            }
          }
        }
      }
    }


    /// <summary>
    /// XlateSizeText uses these to find the unit letter in size text.
    /// </summary>
    public static char[] charsKMG = new char[]{ 'K', 'M', 'G' };
    public static char[] charsKM = new char[]{ 'K', 'M' };

    public const char charK = 'K';
    public const char charM = 'M';
    public const char charG = 'G';

    public const string strKB = "KB";
    public const string strMB = "MB";
    public const string strGB = "GB";

    private TablespaceEditorForm m_editorForm;
    private bool m_isAlter = false;
    private bool m_isV817 = false;
    private bool m_isV819 = false;
    private bool m_isV910 = false;
    private bool m_isV950 = false;
    private SqlTrl m_bufferPoolListTrl = null;
    /// <summary>
    /// Shared by every instance and created on the first BufferPoolList read.
    /// </summary>
    private static Sql m_bufferPoolSql = null;

    // Properties
    private TSType m_TSDataType;
    private TSManagedBy m_managedBy;
    private TSManagedByAuto m_managedByAuto;
    private ITrl m_partitionGroup;
    private string m_partitionGroupLocation = String.Empty;
    private bool m_tableRecovery = true;
    /// <summary>
    /// Starts true; the constructor that takes a form turns it off on V950 servers.
    /// </summary>
    private bool m_fsCaching = true;
    private int _dataTag = -2;
    private TSPageSize m_pageSize;
    private ITrl m_bufferpool;
    private string m_bufferpoolLocation = String.Empty;
    private bool m_autoResize;
    private string m_increaseSize;
    /// <summary>
    /// Set to GlobalString.None in the constructor, and reset to it when a type change under
    /// automatic storage turns auto-resize back on.
    /// </summary>
    private string m_maxSize;
    /// <summary>
    /// Maps a stripe-set key to its containers; SortedList keeps the keys in sorted order for
    /// iteration.
    /// </summary>
    private SortedList< string, List<ContainerProperties> > m_stripeSets;
	}
}
