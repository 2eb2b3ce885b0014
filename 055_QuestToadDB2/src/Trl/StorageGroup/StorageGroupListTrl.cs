/*
 * Lists the storage groups of a connection as a filterable list and makes a StorageGroupTrl node
 * for each row. Init fills one shared query with a DB2ZOS text over SysIbm.SysStoGroup and a DB2
 * text over syscat.stogroups, each with a {{Filter}} slot. FilterString gives WHERE as the keyword
 * for that slot, and FilterInfoType names StorageGroupFilterInfo. Each result row passes through
 * CreateTrl, which also flags system storage groups. ExtraColumnsAvailable offers the columns
 * after the name, identified by their position in the active query.
 */
using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.StorageGroup
{
    public sealed class StorageGroupListTrl : DB2FilteredSqlTrl, ITrlType, ITrlImages, ITrlHelpTopic, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Fixed in the constructor and returned for both the normal and the selected icon.
        /// </summary>
        private readonly int imageIndex;

        static Sql sqlStorageGroups;
        /// <summary>
        /// Takes the shared query, so Init must have run before any list is built.
        /// </summary>
        public StorageGroupListTrl(string trl, Quest.Toad.Trl.TrlParser parser, Quest.Toad.Db.IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlStorageGroups;
            imageIndex = 480;

        }

        public StorageGroupListTrl(string trl, Quest.Toad.Db.IConnection conn)
            : this(trl, new Quest.Toad.Trl.TrlParser(trl), conn)
        {
        }

        public static void Init()
        {
            sqlStorageGroups = new Sql(typeof(StorageGroupListTrl), "StorageGroups", "Storage Groups", @"SELECT SysIbm.RTrim (Name) as NAME, sysibm.rtrim(creator)as CREATOR, SysIbm.RTrim(VCATNAME)as VCATNAME, 
            SPACEF, SysIbm.RTrim(CREATEDBY) as CREATEDBY,
            STATSTIME, CREATEDTS, ALTEREDTS
          FROM SysIbm.SysStoGroup 
            {{Filter}} 
           ORDER BY 1 FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

            // The DB2 text wraps the catalog read in a subselect. A filter inserted at {{Filter}}
            // can then refer to the aliased columns such as name and owner, which a WHERE at the
            // same level could not see.
            sqlStorageGroups.Add(@"select name, owner, defaultsg, overhead, devicereadrate, datatag, create_time, remarks from 
                (SELECT sysibm.rtrim(sgname) as name, sysibm.rtrim(owner) as owner, defaultsg, 
                  overhead, devicereadrate, datatag, create_time, remarks
                FROM syscat.stogroups)
                {{Filter}} 
                ORDER BY 1 FOR FETCH ONLY WITH UR", "DB2", "10");
        }

        public override string Name
        {
            get
            {
                return DB2Captions.StorageGroups;
            }
        }

        /// <summary>
        /// Builds the child node for one row. Column 0 is the storage group name, which replaces
        /// the object part of this list's location.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            var p = new TrlParser(this);
            p.DatabaseObject = row[0].ToString();
            // Storage groups are not in a schema and the query returns no schema column, so the
            // schema part is set to a fixed string.
            p.Schema = "QUEST_SCHEMA_PLACE_HOLDER";
            var sgtrl = new StorageGroupTrl(p.ToString(), Connection);

            // && binds tighter than ||, so this reads as (DB2 and the owner is a system schema) or
            // (DB2ZOS and the name is SYSDEFLT). row["OWNER"] is read only on DB2, whose query is
            // the one with an OWNER column.
            if (Connection.Type == "DB2" && SchemaTrl.SystemSchemas.Contains(row["OWNER"].ToString())
                || Connection.Type == "DB2ZOS" && p.DatabaseObject == "SYSDEFLT")
                sgtrl.SystemObject = true;

            return sgtrl;
        }

        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        #region IDB2Trl Members

        public bool InSchema
        {
            get { return false; }
        }

        #endregion

        #region ITrl Members

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        #endregion

        #region ITrlImages Members
        public int ImageIndex
        {
            get { return imageIndex; }
        }

        public int SelectedImageIndex
        {
            get { return imageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return "91"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        #endregion

        public override Type FilterInfoType
        {
            get { return typeof(StorageGroupFilterInfo); }
        }

        protected override string FilterString
        {
            get { return "WHERE"; }
        }

        /// <summary>
        /// Indexes are positions in the active query, counting the name as 0. For DB2ZOS, "3" is
        /// SPACEF and "7" is ALTEREDTS; for DB2, "2" is defaultsg and "7" is remarks. Changing
        /// either SELECT list means renumbering here.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                var result = new List<TrlExtraColumn>();

                switch (Connection.Type)
                {
                    case "DB2ZOS":
                        result.Add(new SimpleExtraColumn(GlobalString.Creator, "1"));
                        result.Add(new SimpleExtraColumn(Global.GetString("VCat Name"), "2"));
                        result.Add(new SimpleExtraColumn(Global.GetString("Space"), "3"));
                        result.Add(new SimpleExtraColumn(DB2Captions.CreatedBy, "4"));
                        result.Add(new SimpleExtraColumn(DB2Captions.StatisticsTime, "5"));
                        result.Add(new SimpleExtraColumn(DB2Captions.Created, "6"));
                        result.Add(new SimpleExtraColumn(DB2Captions.Altered, "7"));
                        break;
                    default:
                        result.Add(new SimpleExtraColumn(DB2Captions.Owner, "1"));
                        result.Add(new SimpleExtraColumn(DB2Captions.Default, "2"));
                        result.Add(new SimpleExtraColumn(Global.GetString("Overhead"), "3"));
                        result.Add(new SimpleExtraColumn(Global.GetString("Device Read Rate"), "4"));
                        result.Add(new SimpleExtraColumn(Global.GetString("Data Tag"), "5"));
                        result.Add(new SimpleExtraColumn(DB2Captions.CreationTime, "6"));
                        result.Add(new SimpleExtraColumn(DB2Captions.Remarks, "7"));
                        break;
                }

                return result;
            }
        }

    }
}
