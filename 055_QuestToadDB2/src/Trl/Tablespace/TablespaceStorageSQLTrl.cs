/*
 * Shows the partition storage rows of one DB2 for z/OS tablespace from SYSIBM.SYSTABLEPART. Init
 * builds the shared Sql once, and the constructor binds the tablespace and database names from the
 * TRL string, refusing any connection type other than DB2ZOS. After the rows are read,
 * ReplaceRowValue hides columns that do not apply, judging by the first row. It hides the
 * partitioning-index and limit-key columns when the partition number is 0, and whichever of
 * storage group name or catalog name does not fit the storage type. Captions are localized through
 * Global.GetString.
 */
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.Dov;

namespace Quest.Toad.DB2.Trl.Tablespace {
    using Quest.Toad.Db;
    using Quest.Toad.Exceptions;
    using Quest.Toad.Util;

    /// <summary>
    /// Tablespace Partition
    /// </summary>
    public sealed class TablespaceStorageSQLTrl : DB2BaseSqlTrl, ITrlHelpTopic {
        /// <summary>
        /// This is null until Init runs and is shared by every instance.
        /// </summary>
        private static Sql sqlTablespacePartition;

        public static void Init() {
            // Only a DB2ZOS 8.1 text is registered, matching the provider check in the
            // constructor.
            TablespaceStorageSQLTrl.sqlTablespacePartition = new Sql(
                typeof(TablespaceStorageSQLTrl), "TablespacePartition", "Tablespace Partition", TablespaceStorageSQLTrl.strTablespacePartition_ZOS,
                "DB2ZOS", "8.1");
        }

        public TablespaceStorageSQLTrl(string trl, IConnection conn) : base(trl, conn) {
            Sql = TablespaceStorageSQLTrl.sqlTablespacePartition;
            TrlParser parser = new TrlParser(trl);
            Name = DB2Captions.Storage;
            // Any provider type other than DB2ZOS throws BaseException, so no instance is built
            // for any other type.
            switch(conn.Type) {
                case "DB2ZOS":
                    // The first value binds TSNAME and the second, parser.Schema, binds DBNAME.
                    this.Parameters = new object[] { parser.DatabaseObject, parser.Schema }; break;
                default: throw new BaseException("Wrong DB2 provider type");
            }
        }

        protected override System.Windows.Forms.Control GetControl(System.Windows.Forms.Control previous) {
           // The control comes from BasePropertyViewControl.CheckControl, given this instance and
           // the previous control; Trl is then set to this instance.
           var control = BasePropertyViewControl.CheckControl(this, previous);

            control.Trl = this;
            return control;
        }

        /// <summary>
        /// Each key must match a column alias in strTablespacePartition_ZOS exactly, since captions
        /// are looked up by name.
        /// </summary>
        protected override void SetColumnCaptions(Quest.FastData.FastTable table) {
            TrlUtil.SetColumnCaption(table, "TSNAME", Global.GetString("Tablespace Name"));
            TrlUtil.SetColumnCaption(table, "DBNAME", Global.GetString("Database"));
            TrlUtil.SetColumnCaption(table, "PARTITION", Global.GetString("Partition"));
            TrlUtil.SetColumnCaption(table, "IXNAME", Global.GetString("Partitioning Index Name"));
            TrlUtil.SetColumnCaption(table, "IXCREATOR", Global.GetString("Partitioning Index Creator"));
            TrlUtil.SetColumnCaption(table, "PQTY", Global.GetString("Primary Quantity (4kb)"));
            TrlUtil.SetColumnCaption(table, "SQTY", Global.GetString("Secondary Quantity (4kb)"));
            TrlUtil.SetColumnCaption(table, "STORTYPE", Global.GetString("Storage Type"));
            TrlUtil.SetColumnCaption(table, "STORNAME", Global.GetString("Storage Group Name"));
            TrlUtil.SetColumnCaption(table, "VCATNAME", Global.GetString("Catalog Name"));
            TrlUtil.SetColumnCaption(table, "CARD", Global.GetString("Number of Rows"));
            TrlUtil.SetColumnCaption(table, "AVGROWLEN", Global.GetString("Average Row Length"));
            TrlUtil.SetColumnCaption(table, "FARINDREF", Global.GetString("Rows Relocated Far from Original"));
            TrlUtil.SetColumnCaption(table, "NEARINDREF", Global.GetString("Rows Relocated Near Original"));
            TrlUtil.SetColumnCaption(table, "PERCACTIVE", Global.GetString("Percentage of Space Occupied by Active Tables"));
            TrlUtil.SetColumnCaption(table, "PERCDROP", Global.GetString("Percentage of Space Occupied by Dropped Tables"));
            TrlUtil.SetColumnCaption(table, "LIMITKEY", Global.GetString("High Value Key"));
            TrlUtil.SetColumnCaption(table, "SPACE", Global.GetString("Space"));
            TrlUtil.SetColumnCaption(table, "LIMITKEY_INTERNAL", Global.GetString("High Value Key Internal"));
            TrlUtil.SetColumnCaption(table, "FREEPAGE", Global.GetString("Free Page"));
            TrlUtil.SetColumnCaption(table, "PCTFREE", Global.GetString("Percent Free"));
            TrlUtil.SetColumnCaption(table, "COMPRESS", Global.GetString("Compress"));
            TrlUtil.SetColumnCaption(table, "PAGESAVE", Global.GetString("Pages Saved"));
            TrlUtil.SetColumnCaption(table, "GBPCACHE", Global.GetString("Group Bufferpool Cache"));
            TrlUtil.SetColumnCaption(table, "TRACKMOD", Global.GetString("Track Modifications"));
            TrlUtil.SetColumnCaption(table, "CHECKFLAG", Global.GetString("Check Flag"));
            TrlUtil.SetColumnCaption(table, "CHECKRID5B", Global.GetString("Check RID5B"));
            TrlUtil.SetColumnCaption(table, "EPOCH", Global.GetString("Epoch"));
            TrlUtil.SetColumnCaption(table, "SECQTYI", Global.GetString("Secondary Quantity I (4kb)"));
            TrlUtil.SetColumnCaption(table, "IPREFIX", Global.GetString("IPrefix"));
            TrlUtil.SetColumnCaption(table, "DSNUM", Global.GetString("Number of Datasets"));
            TrlUtil.SetColumnCaption(table, "EXTENTS", Global.GetString("Number of Dataset Extents"));
            TrlUtil.SetColumnCaption(table, "LOGICAL_PART", Global.GetString("Logical Part"));
            TrlUtil.SetColumnCaption(table, "CREATED_DATETIME", Global.GetString("Created At"));
            TrlUtil.SetColumnCaption(table, "STATS_DATETIME", Global.GetString("Last Runstats"));
            TrlUtil.SetColumnCaption(table, "ALTERED_DATETIME", Global.GetString("Last Alter"));
            TrlUtil.SetColumnCaption(table, "OLDEST_VERSION", Global.GetString("Oldest Version"));
        }

        /// <summary>
        /// This repeats the constructor's provider check, so it throws BaseException for any type
        /// but DB2ZOS.
        /// </summary>
        protected override void ReplaceRowValue(Quest.FastData.FastTable table) {
            switch(this.Connection.Type) {
                case "DB2ZOS":
                    // Only the first row is inspected, so the column layout chosen for it applies
                    // to every partition row shown.
                    Quest.FastData.FastRow row = table.Rows[0];
                    // The compare is on the string form of PARTITION. A value of exactly "0" hides
                    // the partitioning index name and creator and both limit-key columns, while a
                    // value such as "3" leaves them visible.
                    if(row["PARTITION"].ToString() == "0") {
                        TrlUtil.HideColumn(table, "IXNAME");
                        TrlUtil.HideColumn(table, "IXCREATOR");
                        TrlUtil.HideColumn(table, "LIMITKEY");
                        TrlUtil.HideColumn(table, "LIMITKEY_INTERNAL");
                    }
                    // The query maps STORTYPE 'E' to 'VCAT', so the compare uses the returned
                    // text; VCAT-defined storage has no storage group name to show.
                    if(row["STORTYPE"].ToString() == "VCAT") {
                        TrlUtil.HideColumn(table, "STORNAME");
                    } else {
                        TrlUtil.HideColumn(table, "VCATNAME");
                    }
                    break;
                default: throw new BaseException("Wrong DB2 provider type");
            }
        }

        #region ITrlHelpTopic Members
        public string HelpTopic {
            get {
                return "1003";
            }
        }

        public string HelpFile {
            get {
                return "Toad.chm";
            }
        }
        #endregion


        static string strTablespacePartition_ZOS = @"Select 
          SYSIBM.RTRIM(TSNAME) as TSNAME,
          SYSIBM.RTRIM(DBNAME) as DBNAME,
          PARTITION,
          IXNAME,
          SYSIBM.RTRIM(IXCREATOR) as IXCREATOR,
          PQTY,
          SQTY,
          case STORTYPE
            when 'E' then 'VCAT'
            when 'I' then 'Stogroup'
          end as STORTYPE,
          STORNAME,
          SYSIBM.RTRIM(VCATNAME) as VCATNAME,
          
          LIMITKEY,
          HEX(LIMITKEY_INTERNAL) as LIMITKEY_INTERNAL,
          FREEPAGE,
          PCTFREE,
          case COMPRESS 
            when 'Y' then 'Yes'
            else 'No'
          end as COMPRESS,

          case GBPCACHE
            when 'A' then 'All Pages'
            when 'N' then 'None'
            when 'S' then 'Changed System Pages'
            when '' then 'Changed Pages'
          end as GBPCACHE,
          case TRACKMOD
            when '' then 'Yes'
            when 'N' then 'No'
          end as TRACKMOD,                    
          case CHECKFLAG
            when 'C' then 'Check Pending'
          end as CHECKFLAG,
          HEX(CHECKRID5B) AS CHECKRID5B,
          EPOCH,
          SECQTYI,
          IPREFIX,
          LOGICAL_PART,
          CHAR(DATE(CREATEDTS), ISO) CONCAT ' ' CONCAT CHAR(TIME(CREATEDTS), ISO) AS CREATED_DATETIME,
          CHAR(DATE(ALTEREDTS), ISO) CONCAT ' ' CONCAT CHAR(TIME(ALTEREDTS), ISO) AS ALTERED_DATETIME,
          CHAR(DATE(STATSTIME), ISO) CONCAT ' ' CONCAT CHAR(TIME(STATSTIME), ISO) AS STATS_DATETIME,
          SYSIBM.RTRIM(char(OLDEST_VERSION)) as OLDEST_VERSION
        from SYSIBM.SYSTABLEPART
        where (TSNAME = ? and DBNAME = ?)                
        order by DBNAME, TSNAME, PARTITION
        for fetch only with UR";
    }
}
