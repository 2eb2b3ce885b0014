/*
 * Lists the tablespaces of a DB2 database and turns each row into a TablespaceTrl. The query text
 * is chosen by server type (DB2 for LUW or DB2ZOS) and version. Init must run before any instance
 * is built, because the constructor copies the static Sql it fills. On each full fetch,
 * CreateAdapter resets the per-fetch state and hooks ProcessNewRow. ProcessNewRow drops repeated
 * names on LUW 9.7+ and rewrites coded column values into localized captions in place. CreateTrl
 * reads those rewritten captions back, so its translators compare against captions rather than the
 * raw catalog codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Tablespace
{
  public class TablespaceListSQLTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlHelpTopic, ITrlExtraColumnsAvailable
  {
    /// <summary>
    /// Both flags stay false for any connection whose Type is not "DB2", so z/OS never takes the
    /// 9.7 paths.
    /// </summary>
    private readonly bool m_IsV9;
    private readonly bool m_IsV97;

    /// <summary>
    /// Position of TBSPACE in the fetched table. It is -1 until ProcessNewRow first looks it up,
    /// and CreateAdapter sets it back to -1 for each fetch.
    /// </summary>
    private int m_iNameIndex = -1;
    /// <summary>
    /// Name of the previous row on LUW 9.7+. ProcessNewRow uses it to drop consecutive repeats, and
    /// CreateAdapter clears it before each fetch.
    /// </summary>
    private string m_currentTS = String.Empty;
    /// <summary>
    /// Maps a column name to its index in the fetched table, holding only the columns present. It
    /// is built on the first processed row and then kept for the life of the instance, because
    /// CreateAdapter does not reset it.
    /// </summary>
    private Dictionary<string, int> rowReplace;

    /// <summary>
    /// These type captions appear both in LUW_TypeSubst and in XlateDataType's comparisons, so the
    /// two stay in step if a caption changes.
    /// </summary>
    private static readonly string TSTypeRegular      = Global.GetString("Regular");
    private static readonly string TSTypeLarge        = Global.GetString("Large");
    private static readonly string TSTypeSystemTemp   = Global.GetString("System temporary");
    private static readonly string TSTypeUserTemp     = Global.GetString("User temporary");

    /// <summary>
    /// These managed-by captions are shared in the same way by LUW_ManagedSubst and XlateManagedBy.
    /// </summary>
    private static readonly string TSMgmtAuto         = Global.GetString("Automatic");
    private static readonly string TSMgmtDMS          = Global.GetString("Database");
    private static readonly string TSMgmtSystem       = Global.GetString("System");

    /// <summary>
    /// Each ...Values array is parallel to its ...Subst array: code i becomes caption i, so both
    /// must keep the same order and length.
    /// </summary>
    private static readonly string[] YesNoValues      = new string[] { "Y", "N" };
    private static readonly string[] YesNoSubst       = new string[] { Quest.Toad.DB2.Common.GlobalString.Yes, Quest.Toad.DB2.Common.GlobalString.No };

    /// <summary>
    /// z/OS STATUS codes. For example, "P" is shown as the Check Pending caption.
    /// </summary>
    private static readonly string[] ZOS_StatusValues = new string[] { "A", "C", "T", "P", "S" };
    private static readonly string[] ZOS_StatusSubst  = new string[] { Global.GetString("Available"),
                                                                        Global.GetString("Partitioning Index Needed"),
                                                                        Global.GetString("Table Needed"),
                                                                        Global.GetString("Check Pending"),
                                                                        Global.GetString("Check Pending (smaller scope)") };

    private static readonly string[] ZOS_LockValues   = new string[] { "A", "L", "P", "R", "S", "T", "X" };
    private static readonly string[] ZOS_LockSubst    = new string[] { Global.GetString("Any"),
                                                                        "LOB",
                                                                        Global.GetString("Page"),
                                                                        Global.GetString("Row"),
                                                                        Quest.Toad.DB2.Common.GlobalString.TableSpace,
                                                                        Quest.Toad.DB2.Common.GlobalString.Table,
                                                                        Global.GetString("Implicit XML Table space") };

    private static readonly string[] ZOS_EncodeValues = new string[] { "E", "A", "U" };
    private static readonly string[] ZOS_EncodeSubst  = new string[] { "EBCDIC", "ASCII", "UNICODE" };

    /// <summary>
    /// Captions written into the z/OS TYPE column by ProcessNewRow. ZOS_XML is also compared in
    /// CreateTrl and used there as a subfolder name.
    /// </summary>
    private static readonly string ZOS_Segmented      = Global.GetString("Segmented");
    private static readonly string ZOS_Partitioned    = Global.GetString("Partitioned");
    private static readonly string ZOS_Simple         = Global.GetString("Simple");
    private static readonly string ZOS_XML            = Global.GetString("XML implicit");
    private static readonly string ZOS_LOB            = Global.GetString("LOB");
    private static readonly string ZOS_PBG_UTS        = Global.GetString("Universal growth partitioned");
    private static readonly string ZOS_PBR_UTS        = Global.GetString("Universal range partitioned");

    private static readonly string[] LUW_TypeValues   = new string[] { "A", "L", "T", "U" };
    private static readonly string[] LUW_TypeSubst    = new string[] { TSTypeRegular, TSTypeLarge, TSTypeSystemTemp, TSTypeUserTemp };

    private static readonly string[] LUW_ManagedValues = new string[] { "A", "D", "S" };
    private static readonly string[] LUW_ManagedSubst  = new string[] { TSMgmtAuto, TSMgmtDMS, TSMgmtSystem};

    /// <summary>
    /// The codes are the strings "0" and "1" because the 9.7 and 10 queries wrap
    /// RECLAIMABLE_SPACE_ENABLED in CHAR().
    /// </summary>
    private static readonly string[] LUW_ReclaimableValues = new string[] { "0", "1" };
    private static readonly string[] LUW_ReclaimableSubst  = new string[] { Quest.Toad.DB2.Common.GlobalString.No, Quest.Toad.DB2.Common.GlobalString.Yes };

    /// <summary>
    /// The base LUW text reads syscat.tablespaces and joins distinct buffer pool name and ID pairs
    /// to get BPNAME. None of the texts has its own WHERE, so the {{Filter}} slot starts that
    /// clause.
    /// </summary>
    private static string strTableSpaces = @"select {{Count(Start)}} 
        t.TBSPACE,             
        t.DEFINER,      
        t.CREATE_TIME,  
        t.TBSPACEID, 
        t.TBSPACETYPE, 
        t.DATATYPE,     
        t.EXTENTSIZE,   
        t.PREFETCHSIZE, 
        t.OVERHEAD,     
        t.TRANSFERRATE, 
        t.PAGESIZE,     
        t.DBPGNAME, 
        t.NGNAME, 
        t.DROP_RECOVERY,
        t.BUFFERPOOLID, 
        b.BPNAME,
        t.REMARKS    
        {{Count(End)}}
      from syscat.tablespaces t
      {{Count(Start)}}
		  join (select distinct BPNAME, BUFFERPOOLID from syscat.bufferpools) b
        on b.BUFFERPOOLID = t.BUFFERPOOLID
      {{Count(End)}}
      {{Filter}}
      {{Count(Start)}} order by TBSPACE {{Count(End)}}
      for fetch only with UR";

    /// <summary>
    /// Adds a left join to SYSIBMADM.SNAPTBSP and reports a tablespace using automatic storage as
    /// type 'A'. A tablespace with no snapshot row gets a null TBSP_USING_AUTO_STORAGE, falls to
    /// the else branch and keeps its catalog type.
    /// </summary>
    private static string strTableSpacesV91 = @"select {{Count(Start)}} 
        t.TBSPACE,             
        t.DEFINER,      
        t.CREATE_TIME,  
        t.TBSPACEID, 
        case s.TBSP_USING_AUTO_STORAGE
          when 1 then 'A'
          else t.TBSPACETYPE
        end as TBSPACETYPE, 
        t.DATATYPE,     
        t.EXTENTSIZE,   
        t.PREFETCHSIZE, 
        t.OVERHEAD,     
        t.TRANSFERRATE, 
        t.PAGESIZE,     
        t.DBPGNAME, 
        t.NGNAME, 
        t.DROP_RECOVERY,
        t.BUFFERPOOLID, 
        b.BPNAME,
        t.REMARKS    
        {{Count(End)}}
      from syscat.tablespaces t
      {{Count(Start)}}
		join (select distinct BPNAME, BUFFERPOOLID from syscat.bufferpools) b
          on b.BUFFERPOOLID = t.BUFFERPOOLID
        left outer join SYSIBMADM.SNAPTBSP s
          on s.TBSP_ID = t.TBSPACEID
      {{Count(End)}}
      {{Filter}}
      {{Count(Start)}} order by TBSPACE {{Count(End)}}
      for fetch only with UR";

    /// <summary>
    /// Same text as the 9.1 version except for select distinct.
    /// </summary>
    private static string strTableSpacesV95 = @"select distinct {{Count(Start)}} 
        t.TBSPACE,             
        t.DEFINER,      
        t.CREATE_TIME,  
        t.TBSPACEID, 
        case s.TBSP_USING_AUTO_STORAGE
          when 1 then 'A'
          else t.TBSPACETYPE
        end as TBSPACETYPE, 
        t.DATATYPE,     
        t.EXTENTSIZE,   
        t.PREFETCHSIZE, 
        t.OVERHEAD,     
        t.TRANSFERRATE, 
        t.PAGESIZE,     
        t.DBPGNAME, 
        t.NGNAME, 
        t.DROP_RECOVERY,
        t.BUFFERPOOLID, 
        b.BPNAME,
        t.REMARKS    
        {{Count(End)}}
      from syscat.tablespaces t
      {{Count(Start)}}
		join (select distinct BPNAME, BUFFERPOOLID from syscat.bufferpools) b
          on b.BUFFERPOOLID = t.BUFFERPOOLID
        left outer join SYSIBMADM.SNAPTBSP s
          on s.TBSP_ID = t.TBSPACEID
      {{Count(End)}}
      {{Filter}}
      {{Count(Start)}} order by TBSPACE {{Count(End)}}
      for fetch only with UR";

    /// <summary>
    /// Swaps the snapshot view for SYSPROC.MON_GET_TABLESPACE and adds TBSP_STATE and
    /// RECLAIMABLE_SPACE_ENABLED before REMARKS. The join can return several rows for one
    /// tablespace. Because the rows are ordered by TBSPACE, repeats arrive next to each other,
    /// which is what ProcessNewRow relies on to drop them.
    /// </summary>
    private static string strTableSpacesV97 = @"select {{Count(Start)}} 
        t.TBSPACE,             
        t.DEFINER,      
        t.CREATE_TIME,  
        t.TBSPACEID, 
        case s.TBSP_USING_AUTO_STORAGE
          when 1 then 'A'
          else t.TBSPACETYPE
        end as TBSPACETYPE,
        t.DATATYPE,     
        t.EXTENTSIZE,   
        t.PREFETCHSIZE, 
        t.OVERHEAD,     
        t.TRANSFERRATE, 
        t.PAGESIZE,     
        t.DBPGNAME,  
        t.NGNAME, 
        t.DROP_RECOVERY,
        t.BUFFERPOOLID, 
        b.BPNAME,
        s.TBSP_STATE,
        CHAR(s.RECLAIMABLE_SPACE_ENABLED) as RECLAIMABLE_SPACE_ENABLED,
        t.REMARKS    
        {{Count(End)}}
      from SYSCAT.TABLESPACES t
      {{Count(Start)}}
		  join (select distinct BPNAME, BUFFERPOOLID from syscat.bufferpools) b
        on b.BUFFERPOOLID = t.BUFFERPOOLID
      left outer join TABLE (SYSPROC.MON_GET_TABLESPACE(?, -2)) as s
      on t.TBSPACEID = s.TBSP_ID 
      {{Count(End)}}  
      {{Filter}}
      {{Count(Start)}} order by TBSPACE {{Count(End)}}
      for fetch only with UR";

    /// <summary>
    /// Adds SGNAME right after BPNAME, which moves TBSP_STATE, RECLAIMABLE_SPACE_ENABLED and
    /// REMARKS up by one position. ExtraColumnsAvailable numbers them 17 to 19 here instead of 16
    /// to 18.
    /// </summary>
    private static string strTableSpacesV10 = @"select {{Count(Start)}} 
        t.TBSPACE,             
        t.DEFINER,      
        t.CREATE_TIME,  
        t.TBSPACEID, 
        case s.TBSP_USING_AUTO_STORAGE
          when 1 then 'A'
          else t.TBSPACETYPE
        end as TBSPACETYPE,
        t.DATATYPE,     
        t.EXTENTSIZE,   
        t.PREFETCHSIZE, 
        t.OVERHEAD,     
        t.TRANSFERRATE, 
        t.PAGESIZE,     
        t.DBPGNAME,  
        t.NGNAME, 
        t.DROP_RECOVERY,
        t.BUFFERPOOLID,
        b.BPNAME,
        t.SGNAME,
        s.TBSP_STATE,
        CHAR(s.RECLAIMABLE_SPACE_ENABLED) as RECLAIMABLE_SPACE_ENABLED,
        t.REMARKS    
        {{Count(End)}}
      from SYSCAT.TABLESPACES t
      {{Count(Start)}}
		  join (select distinct BPNAME, BUFFERPOOLID from syscat.bufferpools) b
        on b.BUFFERPOOLID = t.BUFFERPOOLID
      left outer join TABLE (SYSPROC.MON_GET_TABLESPACE(?, -2)) as s
      on t.TBSPACEID = s.TBSP_ID 
      {{Count(End)}}  
      {{Filter}}
      {{Count(Start)}} order by TBSPACE {{Count(End)}}
      for fetch only with UR";

    /// <summary>
    /// The z/OS text has no joins, and RTRIM removes padding from the names. Column order matters:
    /// CreateTrl reads row[1] as DbName, and ExtraColumnsAvailable refers to columns by position.
    /// </summary>
    private static string strTableSpaces_zOS = @"select {{Count(Start)}} SYSIBM.RTRIM(Name) as Name, SYSIBM.RTRIM(DbName) as DbName, 
            SYSIBM.RTRIM(CREATOR) as CREATOR, DBID, OBID, PSID, TYPE, BPOOL, STATUS, PGSIZE,
            PARTITIONS, NTABLES, NACTIVE, SEGSIZE, DSSIZE, ENCODING_SCHEME,
                SBCS_CCSID, DBCS_CCSID, MIXED_CCSID, MAXROWS, LOCKRULE, LOCKMAX,
                CLOSERULE, ERASERULE, LOG, SYSIBM.RTRIM(CREATEDBY) as CREATEDBY, OLDEST_VERSION,
                CURRENT_VERSION, IMPLICIT {{Count(End)}}
      from sysibm.systablespace 
        {{Filter}} 
      {{Count(Start)}} order by Name {{Count(End)}}
      for fetch only with UR";

    /// <summary>
    /// Shared by all instances. It stays null until Init runs.
    /// </summary>
    private static Sql sqlTablespaces;

    public TablespaceListSQLTrl(TrlParser parser, IConnection conn)
      : base(parser, conn)
    {
      // If Init has not run yet, this assigns null.
      Sql = sqlTablespaces;

      // Version flags are read only for LUW connections.
      if (Connection.Type == "DB2")
      {
        m_IsV9 = (Connection.Version >= Constants.Versions.V9);
        m_IsV97 = (Connection.Version >= Constants.Versions.V97);
      }

      // On V9 and later the query gets one parameter, DBNull. In the 9.7 and 10 texts it binds to
      // the first argument of MON_GET_TABLESPACE.
      if (m_IsV9)
        Parameters = new object[] { DBNull.Value };
    }

    public TablespaceListSQLTrl(string trl, IConnection conn)
      : this(new TrlParser(trl), conn)
    {
    }

    public static void Init()
    {
      // Registers the 8.1 LUW text and then adds the other texts, each keyed by a server type and
      // a version string.
      sqlTablespaces = new Sql(typeof (TablespaceListSQLTrl), "ShowTablespaces", "All database tablespaces",
                               strTableSpaces, "DB2", "8.1");
      sqlTablespaces.Add(strTableSpacesV91, "DB2", "9.1");
      sqlTablespaces.Add(strTableSpacesV95, "DB2", "9.5");
      sqlTablespaces.Add(strTableSpacesV97, "DB2", "9.7");
      sqlTablespaces.Add(strTableSpacesV10, "DB2", "10");

      // z/OS has a single text, keyed to version 8.1.
      sqlTablespaces.Add(strTableSpaces_zOS, "DB2ZOS", "8.1");
    }

    public override string Name
    {
      get { return DB.DB2Captions.Tablespaces; }
    }

    /// <summary>
    /// Builds the child object for one fetched row. It runs on rows that ProcessNewRow has already
    /// rewritten, so columns hold captions rather than codes.
    /// </summary>
    protected override ITrl CreateTrl(FastRow row)
    {
      TrlParser parser = new TrlParser(this);
      // On z/OS the tablespace is qualified by its database, row[1] (DbName). LUW tablespaces have
      // no schema, so a fixed placeholder is used instead.
      if (Connection.Type == "DB2ZOS")
        parser.Schema = row[1].ToString().TrimEnd();
      else  // just need a placeholder compatible with double-click, we'll never show this
        parser.Schema = "QUEST_SCHEMA_PLACE_HOLDER";
      // row[0] is the tablespace name in both the LUW and z/OS texts.
      parser.DatabaseObject = row[0].ToString().TrimEnd();
      TablespaceTrl tsTrl = new TablespaceTrl(parser.ToString(), Connection);

      if (Connection.Type == "DB2")
      {
        // DATATYPE and TBSPACETYPE already hold captions, for example "L" has become the Large
        // caption, which XlateDataType maps to Large.
        tsTrl.TSDataType = XlateDataType(row["DATATYPE"].ToString());
        tsTrl.TSManagedBy = XlateManagedBy(row["TBSPACETYPE"].ToString());
        tsTrl.TSDPGName = row["DBPGNAME"].ToString();
        // The m_IsV97 check comes first so the RECLAIMABLE_SPACE_ENABLED column, present only in
        // the 9.7 and 10 texts, is never read on older servers. The comparison works because
        // ProcessNewRow turned "1" into GlobalString.Yes.
        tsTrl.ReclaimableStorage = m_IsV97 && row["RECLAIMABLE_SPACE_ENABLED"].ToString() == GlobalString.Yes;
        if (m_IsV97)
          tsTrl.TSState = row["TBSP_STATE"].ToString();
      }
      else if (Connection.Type == "DB2ZOS")
      {
        // TYPE was rewritten from "P" to ZOS_XML, so XML tablespaces are matched by that caption.
        // IMPLICIT is not in rowReplace and keeps its raw "Y".
        if (Equals(row["TYPE"], ZOS_XML))
          tsTrl.SubFolder = ZOS_XML;
        else if (Equals(row["IMPLICIT"], "Y"))
          tsTrl.SubFolder = "Implicit";
      }

      return tsTrl;
    }

    /// <summary>
    /// Maps the translated DATATYPE caption to the enum. Any value that matches none of the four
    /// captions gives Unknown.
    /// </summary>
    private TablespaceTrl.DataType XlateDataType(string dataType)
    {
      if (dataType == TSTypeRegular)
        return TablespaceTrl.DataType.Regular;
      if (dataType == TSTypeLarge)
        return TablespaceTrl.DataType.Large;
      if (dataType == TSTypeSystemTemp)
        return TablespaceTrl.DataType.SystemTemporary;
      if (dataType == TSTypeUserTemp)
        return TablespaceTrl.DataType.UserTemporary;
      return TablespaceTrl.DataType.Unknown;
    }

    /// <summary>
    /// Maps the translated TBSPACETYPE caption to the enum. 'A' exists only because the 9.1+
    /// queries produce it for automatic storage, and a value matching no caption gives NA.
    /// </summary>
    private TablespaceTrl.ManagedBy XlateManagedBy(string managedBy)
    {
      if (managedBy == TSMgmtAuto)
        return TablespaceTrl.ManagedBy.Automatic;
      if (managedBy == TSMgmtDMS)
        return TablespaceTrl.ManagedBy.Database;
      if (managedBy == TSMgmtSystem)
        return TablespaceTrl.ManagedBy.System;
      return TablespaceTrl.ManagedBy.NA;
    }

    /// <summary>
    /// Wraps the fetched data in a FilterLiveCache tied to this object.
    /// </summary>
    protected override object EncapsulateData(object data)
    {
      return new FilterLiveCache(this, data);
    }

    /// <summary>
    /// The keyword placed before filter conditions. It must be WHERE because none of the query
    /// texts has a where clause of its own.
    /// </summary>
    protected override string FilterString
    {
      get { return "WHERE"; }
    }

    /// <summary>
    /// Every tablespace row shows the same tablespace image, and the selected image is the same
    /// one.
    /// </summary>
    public int ImageIndex
    {
      get
      {
        return (int) Common.DB2Images.Tablespace;
      }
    }

    public int SelectedImageIndex
    {
      get
      {
        return ImageIndex;
      }
    }

    public int StateImageIndex
    {
      get
      {
        return -1;
      }
    }

    public bool InSchema
    {
      get { return false; }
    }

    public string ParentDescription
    {
      get { return null;  }
    }

    public string SubFolder
    {
      get { return null; }
    }

    /// <summary>
    /// The help topic and help file are fixed values.
    /// </summary>
    public string HelpTopic
    {
      get { return "121"; }       
    }

    public string HelpFile
    {
      get { return "TS90.chm"; }
    }

    /// <summary>
    /// Picks the filter settings type by server type, and falls back to the base type for any other
    /// connection.
    /// </summary>
    public override Type FilterInfoType
    {
      get
      {
        if (Connection.Type == "DB2ZOS")
          return typeof (TablespaceFilterInfo);
        if (Connection.Type == "DB2")
          return typeof (TablespaceFilterInfoLUW);
        return base.FilterInfoType;
      }
    }
    #region ITrlExtraColumnsAvailable Members

    /// <summary>
    /// The string in each column is the column's position in the select list, with the name at 0.
    /// Gaps are deliberate: LUW position 12 (NGNAME) is not offered, and neither are the z/OS
    /// version and IMPLICIT columns after 25. If the query texts change, these numbers must change
    /// with them.
    /// </summary>
    public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
    {
      get
      {
        List<TrlExtraColumn> cols = new List<TrlExtraColumn>();

        if (Connection.Type == "DB2")
        {
          cols.Add(new SimpleExtraColumn(DB2Captions.Definer, "1", false));
          cols.Add(new SimpleExtraColumn(DB2Captions.Created, "2", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Tablespace ID"), "3", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Managed By"), "4", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Data Type"), "5", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Extent Size"), "6", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Prefetch Size"), "7", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Overhead"), "8", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Transfer Rate"), "9", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Page Size"), "10", false));
          cols.Add(new SimpleExtraColumn(DB2Captions.DatabasePartitionGroup, "11", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Drop Recovery"), "13", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Bufferpool ID"), "14", false));
          cols.Add(new SimpleExtraColumn(DB2Captions.BufferPool, "15", false));
          // The tail of the list depends on version. On 10, SGNAME is at 16 and REMARKS at 19. On
          // 9.7, TBSP_STATE is at 16 and REMARKS at 18. Before 9.7, REMARKS follows BPNAME at 16.
          if (Connection.Version >= Constants.Versions.V10)
          {
            cols.Add(new SimpleExtraColumn(DB2Captions.StorageGroup, "16", false));
            cols.Add(new SimpleExtraColumn(DB2Captions.State, "17", false));
            cols.Add(new SimpleExtraColumn(Global.GetString("Reclaimable Storage"), "18", false));
            cols.Add(new SimpleExtraColumn(DB2Captions.Remarks, "19", false));
          }
          else if (Connection.Version >= Constants.Versions.V97)
          {
            cols.Add(new SimpleExtraColumn(DB2Captions.State, "16", false));
            cols.Add(new SimpleExtraColumn(Global.GetString("Reclaimable Storage"), "17", false));
            cols.Add(new SimpleExtraColumn(DB2Captions.Remarks, "18", false));
          }
          else
            cols.Add(new SimpleExtraColumn(DB2Captions.Remarks, "16", false));
        }
        else
        {
          // Any connection type other than "DB2" gets the z/OS column list, with positions
          // following strTableSpaces_zOS.
          cols.Add(new SimpleExtraColumn(Global.GetString("Database"), "1", true));
          cols.Add(new SimpleExtraColumn(DB2Captions.Creator, "2", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("DBID"), "3", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("OBID"), "4", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("PSID"), "5", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Type"), "6", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Bufferpool"), "7", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Status"), "8", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Page Size"), "9", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Partitions"), "10", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Tables"), "11", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Pages"), "12", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Segment Size"), "13", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Dataset/Partition Size"), "14", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Encoding Scheme"), "15", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("SBCS CCSID"), "16", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("DBCS CCSID"), "17", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("MIXED CCSID"), "18", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Maximum Rows"), "19", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Lock Size"), "20", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Maximum Locks"), "21", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Close Rule"), "22", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Erase Rule"), "23", false));
          cols.Add(new SimpleExtraColumn(Global.GetString("Log Changes"), "24", false));
          cols.Add(new SimpleExtraColumn(DB2Captions.CreatedBy, "25", false));
        }

        return cols;
      }
    }

    #endregion  

    /// <summary>
    /// Resets the duplicate tracking so a new fetch does not compare its first row with the
    /// previous fetch's last row.
    /// </summary>
    protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
    {
      m_iNameIndex = -1;
      m_currentTS = String.Empty;

      ToadDataAdapter adapter = base.CreateAdapter(connection, filterInfo, countOnly);
      // Count-only adapters get no row handler, so counts skip deduplication and translation.
      if (!countOnly)
        adapter.PrePostProcess += ProcessNewRow;

      return adapter;
    }

    /// <summary>
    /// Called for each fetched row before it is stored. It edits args.Data in place, and for an LUW
    /// 9.7+ repeat it sets args.Data to null and stops.
    /// </summary>
    private void ProcessNewRow(object sender, ToadDataAdapter.PrePostProcessArgs args)
    {
      FastTable tbl = args.Table;
      object[] row = args.Data;

      int idx;

      if (Connection.Type == "DB2" && m_IsV97)
      {
        // The TBSPACE index is looked up once per fetch and reused for later rows.
        if (m_iNameIndex < 0)
          m_iNameIndex = tbl.Columns.IndexOf("TBSPACE");
        string strNewName = row[m_iNameIndex].ToString().TrimEnd();
        // An all-blank name becomes " " so it cannot equal the initial empty m_currentTS. Without
        // this, a first row with a blank name would be dropped.
        if (strNewName == String.Empty)
          strNewName = " ";
        // Because rows are ordered by name, a repeat of the previous name is a duplicate from the
        // monitor join.
        if (strNewName == m_currentTS)
        {
          args.Data = null;
          return;
        }
        m_currentTS = strNewName;
      }

      // Inefficient during the first pass, but allows us to remove rows from display at DB2 version to version..
      if (rowReplace == null)
      {
        // Only the columns that exist in this version's query are recorded. For example,
        // RECLAIMABLE_SPACE_ENABLED is added only for 9.7 and later, so its translation below is
        // skipped on older servers.
        rowReplace = new Dictionary<string, int>();
        if (Connection.Type == "DB2")
        {
          if ((idx = tbl.Columns.IndexOf("DATATYPE")) >= 0)
            rowReplace.Add("DATATYPE", idx);
          if ((idx = tbl.Columns.IndexOf("DROP_RECOVERY")) >= 0)
            rowReplace.Add("DROP_RECOVERY", idx);
          if ((idx = tbl.Columns.IndexOf("TBSPACETYPE")) >= 0)
            rowReplace.Add("TBSPACETYPE", idx);
          if ((idx = tbl.Columns.IndexOf("RECLAIMABLE_SPACE_ENABLED")) >= 0)
            rowReplace.Add("RECLAIMABLE_SPACE_ENABLED", idx);
        }
        else
        {
          // z/OS coded columns. SEGSIZE and PARTITIONS are recorded only as inputs for deciding
          // TYPE, not for rewriting.
          if ((idx = tbl.Columns.IndexOf("STATUS")) >= 0)
            rowReplace.Add("STATUS", idx);
          if ((idx = tbl.Columns.IndexOf("LOCKRULE")) >= 0)
            rowReplace.Add("LOCKRULE", idx);
          if ((idx = tbl.Columns.IndexOf("CLOSERULE")) >= 0)
            rowReplace.Add("CLOSERULE", idx);
          if ((idx = tbl.Columns.IndexOf("ERASERULE")) >= 0)
            rowReplace.Add("ERASERULE", idx);
          if ((idx = tbl.Columns.IndexOf("LOG")) >= 0)
            rowReplace.Add("LOG", idx);
          if ((idx = tbl.Columns.IndexOf("ENCODING_SCHEME")) >= 0)
            rowReplace.Add("ENCODING_SCHEME", idx);
          if ((idx = tbl.Columns.IndexOf("TYPE")) >= 0)
            rowReplace.Add("TYPE", idx);
          if ((idx = tbl.Columns.IndexOf("SEGSIZE")) >= 0)
            rowReplace.Add("SEGSIZE", idx);
          if ((idx = tbl.Columns.IndexOf("PARTITIONS")) >= 0)
            rowReplace.Add("PARTITIONS", idx);
        }
      }

      // Each value is right-trimmed before lookup so padded codes still match.
      if (Connection.Type == "DB2")
      {
        if (rowReplace.TryGetValue("DATATYPE", out idx))
          row[idx] = DBUtil.ReplaceColumnValue(row[idx].ToString().TrimEnd(), LUW_TypeValues, LUW_TypeSubst);

        if (rowReplace.TryGetValue("DROP_RECOVERY", out idx))
          row[idx] = DBUtil.ReplaceColumnValue(row[idx].ToString().TrimEnd(), YesNoValues, YesNoSubst);

        if (rowReplace.TryGetValue("TBSPACETYPE", out idx))
          row[idx] = DBUtil.ReplaceColumnValue(row[idx].ToString().TrimEnd(), LUW_ManagedValues, LUW_ManagedSubst);

        if (rowReplace.TryGetValue("RECLAIMABLE_SPACE_ENABLED", out idx))
          row[idx] = DBUtil.ReplaceColumnValue(row[idx].ToString().TrimEnd(), LUW_ReclaimableValues, LUW_ReclaimableSubst);
      }
      else
      {
        if (rowReplace.TryGetValue("STATUS", out idx))
          row[idx] = DBUtil.ReplaceColumnValue(row[idx].ToString().TrimEnd(), ZOS_StatusValues, ZOS_StatusSubst);

        if (rowReplace.TryGetValue("LOCKRULE", out idx))
          row[idx] = DBUtil.ReplaceColumnValue(row[idx].ToString().TrimEnd(), ZOS_LockValues, ZOS_LockSubst);

        if (rowReplace.TryGetValue("CLOSERULE", out idx))
          row[idx] = DBUtil.ReplaceColumnValue(row[idx].ToString().TrimEnd(), YesNoValues, YesNoSubst);

        if (rowReplace.TryGetValue("ERASERULE", out idx))
          row[idx] = DBUtil.ReplaceColumnValue(row[idx].ToString().TrimEnd(), YesNoValues, YesNoSubst);

        if (rowReplace.TryGetValue("LOG", out idx))
          row[idx] = DBUtil.ReplaceColumnValue(row[idx].ToString().TrimEnd(), YesNoValues, YesNoSubst);

        if (rowReplace.TryGetValue("ENCODING_SCHEME", out idx))
          row[idx] = DBUtil.ReplaceColumnValue(row[idx].ToString().TrimEnd(), ZOS_EncodeValues, ZOS_EncodeSubst);


        // TYPE is compared without trimming. "O", "G", "R" and "P" map straight to captions. Any
        // other value falls through to a size test: for example, SEGSIZE 4 gives Segmented;
        // SEGSIZE 0 with PARTITIONS 3 gives Partitioned; both 0 gives Simple. SEGSIZE is tested
        // first, so a tablespace with both nonzero shows as Segmented.
        if (rowReplace.TryGetValue("TYPE", out idx))
        {
          int iSegIndex;
          int iPartIndex;
          if (row[idx].ToString() == "O")
            row[idx] = ZOS_LOB;
          else if (row[idx].ToString() == "G")
            row[idx] = ZOS_PBG_UTS;
          else if (row[idx].ToString() == "R")
            row[idx] = ZOS_PBR_UTS;
          else if (row[idx].ToString() == "P")
            row[idx] = ZOS_XML;
          else if (rowReplace.TryGetValue("SEGSIZE", out iSegIndex) && row[iSegIndex].ToString() != "0")
            row[idx] = ZOS_Segmented;
          else if (rowReplace.TryGetValue("PARTITIONS", out iPartIndex) && row[iPartIndex].ToString() != "0")
            row[idx] = ZOS_Partitioned;
          else
            row[idx] = ZOS_Simple;
        }
      }
    }
  }
}
