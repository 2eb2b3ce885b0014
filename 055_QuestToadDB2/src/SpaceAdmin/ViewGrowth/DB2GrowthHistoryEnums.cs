
/*
 * Enumerations for growth history charts: the table, index and tablespace metrics that can be
 * charted, a choice of visible chart groups, and three lists of upper-case column-style names for
 * tablespace, table and index snapshots. None sets explicit values, so each counts from 0 in
 * declaration order and inserting a member shifts every later value. The three metric enums carry
 * an EnumTypeConverter attribute, so TypeDescriptor users such as property grids convert them
 * through that converter rather than the default one.
 */
namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    /// <summary>
    /// The thirteen members follow the same order as SH_TABLES from DATA_OBJECT_L_SIZE (7) through
    /// XML_DICTIONARY_SIZE (19).
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(EnumTypeConverter))]
    public enum TbChartableMetric
    {
        Logical,
        Physical,
        IndexLogical,
        IndexPhysical,
        LongLogical,
        LongPhysical,
        LobLogical,
        LobPhysical,
        XmlLogical,
        XmlPhysical,
        Dictionary,
        Reclaimable,
        XmlDictionary
    }

    /// <summary>
    /// Same order as the last three SH_INDEXES members, INDEX_OBJECT_L_SIZE (13) to
    /// RECLAIMABLE_SPACE (15).
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(EnumTypeConverter))]
    public enum IxChartableMetric
    {
        Logical,
        Physical,
        Reclaimable
    }

    /// <summary>
    /// Same order as the last seven SH_TABLESPACES members, TBSP_USED_PAGES (12) to
    /// TBSP_MAX_PAGE_TOP (18).
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(EnumTypeConverter))]
    public enum TsChartableMetric
    {
        Used,
        Free,
        Usable,
        Total,
        PendingFree,
        TopPage,
        MaxTopPage
    }

    /// <summary>
    /// Tablespace_Tables_Indexes joins the first two choices by name; None, declared last, has
    /// value 3.
    /// </summary>
    public enum EChartsVisibility
    {
        Tablespace,
        Tables_Indexes,
        Tablespace_Tables_Indexes,
        // names the DB2 plug-in uses
        None,
    }

    public enum SH_TABLESPACES
    {
        SNAP_TIMESTAMP,
        TBSP_NAME,
        MEMBER,
        TBSP_ID,
        TBSP_TYPE,
        TBSP_USING_AUTO_STORAGE,
        TBSP_AUTO_RESIZE_ENABLED,
        RECLAIMABLE_SPACE_ENABLED,
        AUTO_STORAGE_HYBRID,
        TBSP_CONTENT_TYPE,
        TBSP_PAGE_SIZE,
        TBSP_STATE,
        TBSP_USED_PAGES,
        TBSP_FREE_PAGES,
        TBSP_USABLE_PAGES,
        TBSP_TOTAL_PAGES,
        TBSP_PENDING_FREE_PAGES,
        TBSP_PAGE_TOP,
        TBSP_MAX_PAGE_TOP
    }

    public enum SH_TABLES
    {
        SNAP_TIMESTAMP,
        TBSP_NAME,
        MEMBER,
        TABSCHEMA,
        TABNAME,
        DBPARTITIONNUM,
        DATA_PARTITION_ID,
        DATA_OBJECT_L_SIZE,
        DATA_OBJECT_P_SIZE,
        INDEX_OBJECT_L_SIZE,
        INDEX_OBJECT_P_SIZE,
        LONG_OBJECT_L_SIZE,
        LONG_OBJECT_P_SIZE,
        LOB_OBJECT_L_SIZE,
        LOB_OBJECT_P_SIZE,
        XML_OBJECT_L_SIZE,
        XML_OBJECT_P_SIZE,
        DICTIONARY_SIZE,
        RECLAIMABLE_SPACE,
        XML_DICTIONARY_SIZE
    }

    public enum SH_INDEXES
    {
        SNAP_TIMESTAMP,
        TBSP_NAME,
        MEMBER,
        TABSCHEMA,
        TABNAME,
        DBPARTITIONNUM,
        DATA_PARTITION_ID,
        INDSCHEMA,
        INDNAME,
        COMPRESS_ATTR,
        INDEX_COMPRESSED,
        INDEX_PARTITIONING,
        INDEX_REQUIRES_REBUILD,
        INDEX_OBJECT_L_SIZE,
        INDEX_OBJECT_P_SIZE,
        RECLAIMABLE_SPACE
    }
}
