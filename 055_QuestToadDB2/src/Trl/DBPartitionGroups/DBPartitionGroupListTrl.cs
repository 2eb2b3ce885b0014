/*
 * Lists every database partition group for the object tree, with an optional filter, and turns
 * each result row into a DBPartitionGroupSQLTrl. Init builds the shared list query: one version
 * for DB2 8.1 and one for 9.0 that adds OWNER. Each query also computes a MULTYPART flag, and
 * CreateTrl copies it onto the child node it creates. Through ForTSType, CreateTrl can limit the
 * children to the temporary group IBMTEMPGROUP or leave it out. The class also declares the extra
 * grid columns, help topic, icons and filter type for the list.
 */
using System;
using System.Collections.Generic;

using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.DBPartitionGroups
{
    sealed internal class DBPartitionGroupListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlHelpTopic
    {
        /// <summary>
        /// Stays ForTSType.NA (value 0) unless the constructor that takes a ForTSType is used, so
        /// the other constructors never filter rows.
        /// </summary>
        private readonly ForTSType tsType;
        private static Sql sqlDBPartitionGroups;

        public static void Init()
        {
            // Unlike DBPartitionGroupDependencyTrl.Init, this has no null guard, so each call
            // builds and registers the statements again.
            sqlDBPartitionGroups = new Sql(typeof(DBPartitionGroupListTrl),
              "ShowDBPartitionGroups",
              "All database partition groups",
              @"SELECT
          SYSIBM.RTRIM(DBPGNAME),
          PMAP_ID,
          REDISTRIBUTE_PMAP_ID,
          CREATE_TIME,
          SYSIBM.RTRIM(DEFINER) AS DEFINER,
          REMARKS,
          CASE WHEN (SELECT COUNT(*) FROM SYSCAT.DBPARTITIONGROUPDEF def WHERE def.DBPGNAME = SYSCAT.DBPARTITIONGROUPS.DBPGNAME) > 1 THEN 1 ELSE 0 END AS MULTYPART
        FROM SYSCAT.DBPARTITIONGROUPS
            {{Filter}} 
           ORDER BY 1 FOR FETCH ONLY WITH UR",
             "DB2", "8.1");

            // The DB2 9.0 variant puts OWNER second, so every column after the name moves one
            // place to the right compared with the 8.1 query. MULTYPART is 1 when
            // SYSCAT.DBPARTITIONGROUPDEF has more than one row for the group, and 0 otherwise.
            sqlDBPartitionGroups.Add(
              @"SELECT
          SYSIBM.RTRIM(DBPGNAME),
          SYSIBM.RTRIM(OWNER) AS OWNER,
          PMAP_ID,
          REDISTRIBUTE_PMAP_ID,
          CREATE_TIME,
          SYSIBM.RTRIM(DEFINER) AS DEFINER,
          REMARKS,
          CASE WHEN (SELECT COUNT(*) FROM SYSCAT.DBPARTITIONGROUPDEF def WHERE def.DBPGNAME = SYSCAT.DBPARTITIONGROUPS.DBPGNAME) > 1 THEN 1 ELSE 0 END AS MULTYPART
        FROM SYSCAT.DBPARTITIONGROUPS
            {{Filter}} 
           ORDER BY 1 FOR FETCH ONLY WITH UR",
              "DB2", "9.0");
        }


        public DBPartitionGroupListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlDBPartitionGroups;
        }

        public DBPartitionGroupListTrl(string trl, ForTSType type, IConnection conn)
                    : this(trl, new TrlParser(trl), conn)
        {
            tsType = type;
        }

        public DBPartitionGroupListTrl(string trl, IConnection conn)
          : this(trl, new TrlParser(trl), conn)
        {
        }

        public override string Name
        {
            get
            {
                return DB2Captions.DatabasePartitionGroup;
            }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            TrlParser parser = new TrlParser(this);
            // TrimEnd with an empty array removes trailing white space.
            parser.DatabaseObject = row[0].ToString().TrimEnd(new char[] { });
            // Schema is set to a fixed value because partition groups are not in a schema;
            // InSchema is false.
            parser.Schema = "QUEST_SCHEMA_PLACE_HOLDER";

            // Example: with SystemTemp, the row IBMTEMPGROUP gets a node and every other group
            // returns null; with Other it is the reverse; with NA every row gets a node.
            if (tsType == ForTSType.NA ||
              (tsType == ForTSType.Other && parser.DatabaseObject != "IBMTEMPGROUP") ||
              (tsType == ForTSType.SystemTemp && parser.DatabaseObject == "IBMTEMPGROUP"))
            {
                DBPartitionGroupSQLTrl dBPartitionGroupSQLTrl = new DBPartitionGroupSQLTrl(parser.ToString(), Connection);
                // MULTYPART is read by column name, so it works for both query versions even
                // though its position differs.
                dBPartitionGroupSQLTrl.MultiPartitioned = (Convert.ToInt32(row["MULTYPART"]) == 1);
                return dBPartitionGroupSQLTrl;
            }

            return null;
        }

        protected override object EncapsulateData(Object data)
        {
            return new FilterLiveCache(this, data);
        }

        public int ImageIndex
        {
            get
            {
                return 489;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        public int StateImageIndex => -1;



        //----------------------------------------------------------------
        // Column Header stuff to show in extra columns for the grid view
        //

        public bool InSchema
        {
            get
            {
                return false;
            }
        }

        public String ParentDescription
        {
            get
            {
                return null;
            }
        }

        public String SubFolder
        {
            get
            {
                return null;
            }
        }

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // A new list is built on each get. The second argument is a positional column
                // name, "1" to "5", matching the positional naming used elsewhere for query
                // results.
                List<TrlExtraColumn> list = new List<TrlExtraColumn>();
                list.Add(new SimpleExtraColumn(Global.GetString("Map Id"), "1", false));
                list.Add(new SimpleExtraColumn(Global.GetString("Redistribution Map Id"), "2", false));
                list.Add(new SimpleExtraColumn(Global.GetString("Created"), "3", false));
                list.Add(new SimpleExtraColumn(GlobalString.Creator, "4", false));
                list.Add(new SimpleExtraColumn(GlobalString.Remarks, "5", false));

                return list;
            }
        }

        //----------------------------------------------------------------
        // Help
        //
        public string HelpTopic
        {
            get
            {
                return "65";
            }
        }

        public string HelpFile
        {
            get
            {
                return "TS90.chm";
            }
        }

        public override Type FilterInfoType
        {
            get
            {
                return typeof(DBPartitionGroupFilterInfo);
            }
        }

        /// <summary>
        /// Both queries hold a {{Filter}} token and have no WHERE clause of their own, so this
        /// keyword is what can start a filter condition there.
        /// </summary>
        protected override string FilterString { get { return "WHERE"; } }

        /// <summary>
        /// Chooses which rows CreateTrl turns into nodes, based on the group name IBMTEMPGROUP. NA
        /// means every group is kept.
        /// </summary>
        public enum ForTSType
        {
            NA = 0,
            SystemTemp = 1,
            Other = 2
        }
    }
}
