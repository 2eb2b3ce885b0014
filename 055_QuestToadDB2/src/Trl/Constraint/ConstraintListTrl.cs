/*
 * Lists the constraints on a DB2 connection, either for one schema or across all schemas, and
 * turns each result row into a child ConstraintTrl. Init must run before any instance is built,
 * because it fills the two shared static Sql objects with an LUW ("DB2") text and a z/OS
 * ("DB2ZOS") text each. The constructor picks one of the two by whether the trl names a schema.
 * The rows of the chosen Sql, with filter text placed at {{Filter}}, are mapped by CreateTrl to a
 * trl path plus a subfolder. The remaining members report filter, column and display settings for
 * the list.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Parsing;
using Quest.Toad.DB2.Trl.TableSpace;
using Quest.Toad.DB2.Trl.Trigger;
using Quest.Toad.Db;
using Quest.Toad.UserControls;
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Trl;
using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.DB2.Trl.VersionHistory;
using System.Linq;
using System.Linq.Expressions;
using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2.Trl.Constraint
{
    public sealed class ConstraintListTrl : DB2FilteredSqlTrl, ITrlTypeExtended, ITrlHasColumnList, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Per-schema query; on both platforms its only bind parameter is the schema name.
        /// </summary>
        static Sql sqlConstraintsList;
        /// <summary>
        /// All-schemas query; it takes no parameters and also returns an Enforced column, which
        /// CreateTrl reads when present.
        /// </summary>
        static Sql sqlAllConstraintsList;

        public static void Init()
        {
            sqlConstraintsList = new Sql(typeof(ConstraintListTrl), "ListConstraints", "List Constraints");
            // LUW text: joins TabConst to Tables to get table status and type, and splits
            // Const_Checked into its first and second characters as FKChecked and CheckChecked.
            // The leading columns are at the positions CreateTrl reads: 0 name, 1 schema, 2 table,
            // 3 type.
            sqlConstraintsList.Add(@"select {{Count(Start)}} ConstName, c.TabSchema, c.TabName, c.Type,
         t.Status, substr(Const_Checked, 1, 1) as FKChecked, substr(Const_Checked, 2, 1) as CheckChecked,
         c.Remarks, t.type as tableType {{Count(End)}} 
  from Syscat.TabConst c, Syscat.Tables t 
 where c.TabSchema = ? 
   and c.TabSchema = t.TabSchema and c.TabName = t.TabName
{{Filter}} 
{{Count(Start)}} order by ConstName {{Count(End)}} 
   for fetch only with UR", "DB2", "8.1");

            sqlAllConstraintsList = new Sql(typeof(ConstraintListTrl), "ListAllConstraints", "List All Constraints");
            sqlAllConstraintsList.Add(@"select {{Count(Start)}} ConstName, c.TabSchema, c.TabName, c.Type,
         t.Status, substr(Const_Checked, 1, 1) as FKChecked, substr(Const_Checked, 2, 1) as CheckChecked,
         c.Remarks, t.type as tableType, c.Enforced as Enforced  {{Count(End)}} 
   from Syscat.TabConst c, Syscat.Tables t   
  where c.TabSchema = t.TabSchema and c.TabName = t.TabName
{{Filter}} 
{{Count(Start)}} order by ConstName {{Count(End)}} 
   for fetch only with UR", "DB2", "8.1");

            // z/OS text: the Param CTE casts the single schema argument once so three CTEs can
            // reuse it. The union merges keys from SysTabConst, foreign keys from SysRels tagged
            // 'F', and checks from SysChecks tagged 'K'. Each branch has its own {{Filter}} with
            // no where before it, and no TableType column is returned.
            sqlConstraintsList.Add(@"
with Param (Owner) as 
(
   select cast(? as varchar(128))
     from Sysibm.SysDummy1
),
PKU (ConstName, TabOwner, TabName, Type) as
(
   select ConstName, SYSIBM.RTRIM(TbCreator), TbName, Type 
     from SysIBM.SysTabConst, Param P
    where TbCreator = P.Owner
),
FK (ConstName, TabOwner, TabName, Type) as
(
   select SYSIBM.RTRIM(RelName), SYSIBM.RTRIM(Creator), TbName, 'F' 
     from SysIBM.SysRels, Param P
    where Creator = P.Owner
),
Check (ConstName, TabOwner, TabName, Type) as
(
   select CheckName, SYSIBM.RTRIM(TbOwner), TbName, 'K'
     from SysIBM.SysChecks, Param P
    where TbOwner = P.Owner
)
select ConstName, TabOwner, TabName, Type
  from PKU {{Filter}}
union
select ConstName, TabOwner, TabName, Type
  from FK {{Filter}}
union
select ConstName, TabOwner, TabName, Type
  from Check {{Filter}}
order by ConstName 
   for fetch only with UR", "DB2ZOS", "8.1");

            // z/OS all-schemas text: merges the same three catalogs into one CTE, filling Enforced
            // only from SysRels and with '' for the others, so a single {{Filter}} applies to the
            // combined rows.
            sqlAllConstraintsList.Add(@"
with Constraints (ConstName, TabOwner, TabName, Type,Enforced) as
(select ConstName, SYSIBM.RTRIM(TbCreator), TbName, Type,'' as Enforced
  from SysIBM.SysTabConst
union
select SYSIBM.RTRIM(RelName), SYSIBM.RTRIM(Creator), TbName, 'F' ,Enforced
  from SysIBM.SysRels
union 
select CheckName, SYSIBM.RTRIM(TbOwner), TbName, 'K' ,'' as Enforced
  from SysIBM.SysChecks)
select {{Count(Start)}} ConstName, TabOwner, TabName, Type, Enforced {{Count(End)}}
  from Constraints
{{Filter}}
{{Count(Start)}} order by ConstName {{Count(End)}} 
   for fetch only with UR", "DB2ZOS", "8.1");
        }

        /// <summary>
        /// With a schema, that schema becomes the lone bind parameter and appears in the
        /// description; without one, the all-schemas query runs with no parameters.
        /// </summary>
        public ConstraintListTrl(string trl, TrlParser parser, Quest.Toad.Db.IConnection conn)
            : base(trl, conn)
        {
            if (Parser.Schema != null)
            {
                this.Parameters = new object[] { parser.Schema };
                this.Sql = sqlConstraintsList;
                this.Description = Global.GetString("{0} {1}", GlobalString.Constraints, parser.Schema);
            }
            else
            {
                this.Sql = sqlAllConstraintsList;
                this.Description = GlobalString.Constraints;
            }
        }

        /// <summary>
        /// Overload that parses the trl itself before delegating.
        /// </summary>
        public ConstraintListTrl(string trl, Quest.Toad.Db.IConnection conn) : this(trl, new TrlParser(trl), conn) { }

        /// <summary>
        /// Builds the child path from fixed row positions: 0 constraint name, 1 schema, 2 table, 3
        /// type code. For example, primary key PK1 on SALES.ORDERS read with no schema gives
        /// TypeTrl + CONSTRAINT/SALES/PK1/ORDERS/P/T, with each segment passed through
        /// TrlParser.Encode, and the subfolder Primary Keys.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            ConstraintTrl trl;

            string constraintType = string.Empty;
            string subFolderName = string.Empty;
            string sdummy = row[3].ToString();
            switch (sdummy)
            {
                case "P":
                    subFolderName = "Primary Keys";
                    constraintType = "KEYPRIMARY";
                    break;
                case "F":
                    subFolderName = "Foreign Keys";
                    constraintType = "KEYFOREIGN";
                    break;
                case "U":
                    subFolderName = "Unique Constraints";
                    constraintType = "KEYUNIQUE";
                    break;
                case "K":
                    subFolderName = "Check Constraints";
                    constraintType = "CHECK";
                    break;
                case "I":
                    subFolderName = "Check Constraints";
                    constraintType = "CHECK";
                    break;
            }

            // With no schema in the list's trl, the schema comes from column 1 of each row and the
            // values are right-trimmed; ShowSchema is set because rows from many schemas share one
            // list.
            if (Parser.Schema == null)
            {
                // The last segment is N only on an LUW connection whose table type is N, otherwise
                // T; IsLuw is tested first, so the TABLETYPE column, which the z/OS queries do not
                // return, is never read on z/OS.
                trl = new ConstraintTrl(Connection.TypeTrl + "CONSTRAINT/" +
                    TrlParser.Encode(row[1].ToString().TrimEnd()) + "/" +
                    TrlParser.Encode(row[0].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[2].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[3].ToString().TrimEnd()) + "/" +
                            (Connection.IsLuw() && (string)row["TABLETYPE"] == "N" ? "N" : "T"), Connection);

                trl.ShowSchema = true;
            }

            else
            {
                // The per-schema path takes the schema from the parsed trl rather than from a row
                // column.
                trl = new ConstraintTrl(Connection.TypeTrl + "CONSTRAINT/" + Parser.Schema + "/" +
                        TrlParser.Encode(row[0].ToString()) + "/" + TrlParser.Encode(row[2].ToString()) + "/" + TrlParser.Encode(row[3].ToString()) + "/" + (Connection.IsLuw() && (string)row["TABLETYPE"] == "N" ? "N" : "T"), Connection);
            }
            trl.SubFolder = subFolderName;

            // Enforced is set only for unique and foreign keys, and only when the result has an
            // ENFORCED column, which only the all-schemas queries select; values other than Y or N
            // leave it unchanged.
            if (trl.ConstraintType == SQLObject.UniqueConstraint || trl.ConstraintType == SQLObject.ForeignKey)
            {
                if (row.Table.Columns.Contains("ENFORCED"))
                {
                    if (row["ENFORCED"].ToString() == "Y")
                    {
                        trl.Enforced = true;
                    }
                    if (row["ENFORCED"].ToString() == "N")
                    {
                        trl.Enforced = false;
                    }
                }
            }
            return trl;
        }

        public override string Name
        {
            get { return GlobalString.Constraints; }
        }

        /// <summary>
        /// Wraps fetched data in a FilterLiveCache bound to this list.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        protected override string FilterString
        {
            get
            {
                // The z/OS per-schema branches and the z/OS all-schemas select have no where
                // clause before {{Filter}}, so the filter text must open one; other types keep the
                // base value.
                if (Connection.Type == "DB2ZOS")
                {
                    return "WHERE";
                }
                return base.FilterString;
            }
        }

        public override Type FilterInfoType
        {
            get
            {
                // Picks the filter info class per connection type, falling back to the base value
                // for any other type.
                if (Connection.Type == "DB2")
                {
                    return typeof(ConstraintFilterInfoLUW);
                }
                else if (Connection.Type == "DB2ZOS")
                {
                    return typeof(ConstraintFilterInfo);
                }

                return base.FilterInfoType;
            }
        }


        public int ImageIndex
        {
            get { return 83; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public bool Sources
        {
            get { return true; }
        }

        public string Caption
        {
            get { return Name; }
        }

        public string DeeperTrlLocation
        {
            get { return null; }
        }

        public string HelpTopic
        {
            get { return "7"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        public bool HasColumnList
        {
            get { return true; }
        }

        public bool AvailableInSchema(string schema)
        {
            return true;
        }

        public bool SupportsAllSchemas
        {
            get { return true; }
        }

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        /// <summary>
        /// The list itself has no subfolder; each child gets its subfolder from CreateTrl.
        /// </summary>
        public string SubFolder
        {
            get { return null; }

        }

        public bool SupportsColumnCategories
        {
            get { return false; }
        }
        /// <summary>
        /// Offers optional columns keyed "1" to "7", in line with the positions after ConstName in
        /// the LUW query, and "1" to "3" (owner, table, type) for z/OS, whose per-schema text
        /// returns no more than that. Any other connection type gets an empty list.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> list = new List<TrlExtraColumn>();

                if (Connection.Type == "DB2")
                {
                    list.Add(new SimpleExtraColumn(DB2Captions.TableSchema, "1", false));
                    list.Add(new SimpleExtraColumn(DB2Captions.TableName, "2", true));
                    list.Add(new SimpleExtraColumn(DB2Captions.Type, "3", false));
                    list.Add(new SimpleExtraColumn(DB2Captions.TableStatus, "4", false));
                    list.Add(new SimpleExtraColumn(DB2Captions.FKChecked, "5", false));
                    list.Add(new SimpleExtraColumn(DB2Captions.CheckChecked, "6", false));
                    list.Add(new SimpleExtraColumn(DB2Captions.Remarks, "7", false));
                }
                else if (Connection.Type == "DB2ZOS")
                {
                    list.Add(new SimpleExtraColumn(DB2Captions.TableOwner, "1", false));
                    list.Add(new SimpleExtraColumn(DB2Captions.TableName, "2", true));
                    list.Add(new SimpleExtraColumn(DB2Captions.Type, "3", false));
                }
                return list;
            }
        }

    }
}
