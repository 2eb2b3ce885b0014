/*
 * Holds the general options of one repair object for a property grid: repair type, object type,
 * SHRLEVEL, logging, set status, locate options and output. The constructor that takes a
 * RepairObjProp copies its Mode, Connection and DatabaseVersion, and that parent then sets
 * ObjectNode to itself. The index list and the partition check cast ObjectNode to RepairObjProp.
 * PropertyFilter decides which options appear from the mode, repair type, object type and locate
 * table option. The methods named in EnumFilter attributes trim the choices each drop-down offers.
 */
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Templates;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using static Quest.Toad.DB2.Utilities.Repair.Repair;

namespace Quest.Toad.DB2.Utilities.Repair
{
  public class RepairObjGeneralProp : DB2BaseUtilObject
  {
    /// <summary>
    /// Holds the index chosen for a key locate; m_indexName keeps that index's name.
    /// </summary>
    private global::Quest.Toad.Trl.ITrl m_keyIndexTrl;
    private string m_indexName;
    private SqlTrl m_IxListTrl;
    /// <summary>
    /// Static, so the fallback index query is built by the first instance and shared by all later
    /// ones.
    /// </summary>
    private static Sql m_IxListSQL;

    /// <summary>
    /// holds reference to current Repair mode
    /// </summary>
    [Browsable(false)]
    private Repair.Mode Mode { get; set; }

    public RepairObjGeneralProp()
    {
      // The query returns CREATOR.NAME for each index on tables in the database and tablespace
      // given as its two parameters, ordered by creator and name.
      if (m_IxListSQL == null)
        m_IxListSQL = new Sql(typeof(SqlTrl), "ListIndexes", "ListIndexes", "SELECT SYSIBM.RTRIM(IX.CREATOR) || '.' || SYSIBM.RTRIM(IX.NAME) FROM SYSIBM.SYSINDEXES IX RIGHT OUTER JOIN SYSIBM.SYSTABLES TB ON TB.CREATOR = IX.TBCREATOR AND TB.NAME = IX.TBNAME WHERE TB.DBNAME = ? AND TB.TSNAME = ? AND IX.CREATOR IS NOT NULL AND IX.NAME IS NOT NULL ORDER BY IX.CREATOR, IX.NAME FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

      // Set explicitly to No to match its DefaultValue attribute.
      ShrLevelChange = YesNoEnum.No;
    }


    public RepairObjGeneralProp(RepairObjProp parent) :this()
    {
      Mode = parent.Mode;
      Connection = parent.Connection;
      DatabaseVersion = parent.DatabaseVersion;
      // Tablespace is not offered as object type in index mode, so the initial choice becomes
      // Index.
      if (Mode == Repair.Mode.Index)
        RepairObjectType = RepairObjectTypeEnum.Index;
    }

    #region Properties

    [Browsable(false)]
    public object ObjectNode { get; set; }

    #region Category: Function

    [GlobalizedCategory("\t Function")]
    [GlobalizedName("Repair type")]
    [DefaultValue(RepairTypeEnum.ObjectSet)]
    [PropertyChange(true)]
    [PropertyOrder(1)]
    [TypeConverter(typeof(EnumFilteredConverter))]
    [EnumFilter("FilterRepairType")]
    public RepairTypeEnum RepairType { get; set; }

    [GlobalizedCategory("\t\t Catalog")]
    [GlobalizedName("Catalog Test")]
    [DefaultValue(NoYesEnum.No)]
    [PropertyChange(true)]
    [PropertyOrder(13)]
    [TypeConverter(typeof(EnumFilteredConverter))]
    public NoYesEnum CatalogTest { get; set; }

    [GlobalizedCategory("\t Function")]
    [GlobalizedName("DBD function")]
    [DefaultValue(RepairDbdTypeEnum.Diagnose)]
    [PropertyChange(true)]
    [PropertyOrder(1)]
    public RepairDbdTypeEnum RepairDbdType { get; set; }

    [GlobalizedCategory("\t Function")]
    [GlobalizedName("Repair object")]
    [DefaultValue(RepairObjectTypeEnum.Tablespace)]
    [PropertyChange(true)]
    [PropertyOrder(2)]
    [TypeConverter(typeof(EnumFilteredConverter))]
    [EnumFilter("FilterRepairObject")]
    public RepairObjectTypeEnum RepairObjectType { get; set; }

    [GlobalizedCategory("\t Function")]
    [GlobalizedName("SHRLEVEL change")]
    [DefaultValue(YesNoEnum.No)]
    [PropertyChange(true)]
    [PropertyOrder(8)]
    public YesNoEnum ShrLevelChange { get; set; }

    [GlobalizedCategory("\t Function")]
    [GlobalizedName("Logging")]
    [DefaultValue(YesNoEnum.Yes)]
    [PropertyChange(true)]
    [PropertyOrder(9)]
    public YesNoEnum Logging { get; set; }

    [GlobalizedCategory("\t\t Set Option")]
    [GlobalizedName("Status")]
    [DefaultValue(RepairSetStatusEnum.NOCOPYPEND)]
    [PropertyChange(true)]
    [PropertyOrder(10)]
    [TypeConverter(typeof(EnumFilteredConverter))]
    [EnumFilter("FilterSetStatus")]
    public RepairSetStatusEnum SetStatus { get; set; }

    [GlobalizedCategory("\t\t Locate Options")]
    [GlobalizedName("Table option")]
    [DefaultValue(RepairObjLocateTableOptionEnum.Page)]
    [PropertyChange(true)]
    [PropertyOrder(10)]
    public RepairObjLocateTableOptionEnum LocateTableOption { get; set; }

    [GlobalizedCategory("\t\t Locate Options")]
    [GlobalizedName("Part number")]
    [DefaultValue(null)]
    [PropertyChange(true)]
    [PropertyOrder(11)]
    public string PartNumber { get; set; }

    [GlobalizedCategory("\t\t Locate Options")]
    [GlobalizedName("Page number")]
    [DefaultValue(null)]
    [PropertyChange(true)]
    [PropertyOrder(12)]
    public string PageNumber { get; set; }

    [GlobalizedCategory("\t\t Locate Options")]
    [GlobalizedName("RID")]
    [DefaultValue(null)]
    [PropertyChange(true)]
    [PropertyOrder(11)]
    public string RidNumber { get; set; }

    [GlobalizedCategory("\t\t Locate Options")]
    [GlobalizedName("Key")]
    [DefaultValue(0)]
    [PropertyChange(true)]
    [PropertyOrder(11)]
    public string Key { get; set; }

    [GlobalizedCategory("\t\t Locate Options")]
    [GlobalizedName("Index name")]
    [TrlEditor("IndexList", TrlDisplayType.Output)]
    [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
    [PropertyOrder(12)]
    public ITrl Index
    {
      get { return m_keyIndexTrl; }
      set
      {
        // A null assignment is ignored, so the previous index and name are kept.
        if (value == null)
          return;

        m_indexName = value.Name;
        m_keyIndexTrl = value;
      }
    }

    [GlobalizedCategory("\t\t Output")]
    [GlobalizedName("OUTDDN")]
    [DefaultValue(null)]
    [PropertyChange(true)]
    [PropertyEditorType(typeof(TemplateSelectionControl))]
    [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
    [PropertyOrder(10)]
    public string OutDDN { get; set; }

    #endregion

    /// <summary>
    /// On the first read, builds the list at the connection type's location plus REPAIR/INDEXES and
    /// passes the parent's database and tablespace as parameters. Later reads overwrite those two
    /// parameters and invalidate the cache, so the list follows the current parent. ObjectNode must
    /// be a RepairObjProp, and Connection must be set.
    /// </summary>
    [Browsable(false)]
    public SqlTrl IndexList
    {
      get
      {
        var ti = Connection.TypeTrl;
        string trlName = ti.Location + @"REPAIR/INDEXES";

        if (m_IxListTrl == null)
        {
          m_IxListTrl = new SqlTrl(trlName, Connection);
          m_IxListTrl.Parameters = new object[] { ((RepairObjProp)ObjectNode).Database, ((RepairObjProp)ObjectNode).TablespaceName };
          // When the new list has no Sql, the static fallback query is assigned.
          if (m_IxListTrl.Sql == null)
            m_IxListTrl.Sql = m_IxListSQL;
          // Replaces this object's own null Database and the parent's null TablespaceName with
          // empty strings; the parameter array was filled before this step.
          if (Database == null)
            Database = "";
          if (((RepairObjProp)ObjectNode).TablespaceName == null)
            ((RepairObjProp)ObjectNode).TablespaceName = "";

          m_IxListTrl.Description = Global.GetString("Indexes {0}", ((RepairObjProp)ObjectNode).Database, ((RepairObjProp)ObjectNode).TablespaceName);
        }
        else
        {
          ((object[])m_IxListTrl.Parameters)[0] = ((RepairObjProp)ObjectNode).Database;
          ((object[])m_IxListTrl.Parameters)[1] = ((RepairObjProp)ObjectNode).TablespaceName;
          // Drops cached rows so the next display uses the updated parameters.
          m_IxListTrl.InvalidateCache();
        }
        return m_IxListTrl;
      }
    }
    #endregion

    #region Property Filter

    protected override bool PropertyFilter(PropertyDescriptor oProp)
    {
      return PropertyFilter(oProp.Name);
    }

    private bool PropertyFilter(string name)
    {
      switch(name)
      {
        // RepairType and RepairDbdType exclude each other: database mode shows only the DBD
        // function, and every other mode shows only the repair type.
        case "RepairType":
          return Mode != Repair.Mode.Database;
        case "RepairDbdType":
          return Mode == Repair.Mode.Database;
        case "RepairObjectType":
          // Outside database mode, object type shows for ObjectSet, LevelId and Versions, and for
          // ObjectLocate only in index mode; ObjectLocate in tablespace mode hides it.
          if (Mode == Repair.Mode.Database || 
            (RepairType != RepairTypeEnum.ObjectSet && 
            RepairType != RepairTypeEnum.LevelId && 
            RepairType != RepairTypeEnum.Versions &&
            (RepairType != RepairTypeEnum.ObjectLocate || Mode != Repair.Mode.Index)))
            return false;
          break;
        case "Logging":
          // Logging shows for ObjectSet or ObjectLocate, and always in database mode.
          if ((RepairType != RepairTypeEnum.ObjectSet && 
            RepairType != RepairTypeEnum.ObjectLocate) && 
            Mode != Repair.Mode.Database)
            return false;
          break;
        case "SetStatus":
          if (RepairType != RepairTypeEnum.ObjectSet || Mode == Repair.Mode.Database)
            return false;
          break;
        case "ShrLevelChange":
          if (RepairType != RepairTypeEnum.ObjectLocate)
            return false;
          break;
        case "LocateTableOption":
          if (RepairType != RepairTypeEnum.ObjectLocate ||
            RepairObjectType != RepairObjectTypeEnum.Tablespace)
            return false;
          break;
        case "PartNumber":
        case "PageNumber":
          // PartNumber also needs a parent with more than one partition or an IxType of P;
          // PageNumber skips this check.
          if (name == "PartNumber" && ((RepairObjProp)ObjectNode).HasPartitions == false && ((RepairObjProp)ObjectNode).IxType != "P")
            return false;
          // Both need ObjectLocate together with either a tablespace using the Page option, an
          // index, or an index space.
          if (RepairType != RepairTypeEnum.ObjectLocate ||
            (RepairObjectType != RepairObjectTypeEnum.Tablespace ||
              LocateTableOption != RepairObjLocateTableOptionEnum.Page) &&
              RepairObjectType != RepairObjectTypeEnum.Index &&
              RepairObjectType != RepairObjectTypeEnum.Indexspace)
            return false;
          break;
        case "RidNumber":
          // The RID number needs ObjectLocate on a tablespace with the Rid option.
          if (RepairType != RepairTypeEnum.ObjectLocate ||
            RepairObjectType != RepairObjectTypeEnum.Tablespace ||
            LocateTableOption != RepairObjLocateTableOptionEnum.Rid)
            return false;
          break;
        case "Key":
        case "Index":
          // Key and Index need ObjectLocate on a tablespace with the Key option, so each locate
          // table option shows only its own input.
          if (RepairType != RepairTypeEnum.ObjectLocate ||
            RepairObjectType != RepairObjectTypeEnum.Tablespace ||
            LocateTableOption != RepairObjLocateTableOptionEnum.Key)
            return false;
          break;
        case "OutDDN":
          return Mode == Repair.Mode.Database;
        case "CatalogTest":
          // Catalog Test needs the Catalog repair type and a known version with major 11 or more;
          // with no DatabaseVersion it stays hidden.
          return DatabaseVersion != null && RepairType == RepairTypeEnum.Catalog && DatabaseVersion.Major >= 11;
      }

      // Unlisted properties, and cases that passed their checks, are shown.
      return true;
    }

    #endregion

    #region Enum filter methods

    public bool FilterRepairObject(RepairObjectTypeEnum func)
    {
      // In index mode, Tablespace is removed from the object choices.
      if (func == RepairObjectTypeEnum.Tablespace && Mode == Repair.Mode.Index)
        return false;
      return true;
    }

    [Browsable(false)]
    public DatabaseVersion DatabaseVersion { get; set; }

    public bool FilterRepairType(RepairTypeEnum type)
    {
      // Catalog is offered unless a known version has major below 11, so with no version set it
      // stays in the list even though CatalogTest is then hidden.
      if (DatabaseVersion != null && type == RepairTypeEnum.Catalog && DatabaseVersion.Major < 11)
        return false;
      return true;
    }

    public bool FilterSetStatus(RepairSetStatusEnum status)
    {
      // NOAUXCHKP and NOAUXWARN are offered only for tablespaces; NORBDPEND, RBDPEND and PSRBDPEND
      // only for indexes and index spaces; every other status is always offered.
      switch (status)
      {
        case RepairSetStatusEnum.NOAUXCHKP:
        case RepairSetStatusEnum.NOAUXWARN:
          if (RepairObjectType != RepairObjectTypeEnum.Tablespace)
            return false;
          break;
        case RepairSetStatusEnum.NORBDPEND:
        case RepairSetStatusEnum.RBDPEND:
        case RepairSetStatusEnum.PSRBDPEND:
          if (RepairObjectType != RepairObjectTypeEnum.Index &&
            RepairObjectType != RepairObjectTypeEnum.Indexspace)
            return false;
          break;
      }
      return true;
    }

    #endregion
  }
}
