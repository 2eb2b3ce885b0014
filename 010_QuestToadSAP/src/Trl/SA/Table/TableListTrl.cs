/*
 * Lists the tables of one database: Init registers the catalog query, the constructor points Sql
 * at that query set, and CreateTrl turns each result row into a TableTrl. Each row's name, owner
 * and remarks go into the table node, and an owner found in the connection's filter marks the node
 * as a system object. Every column after the first becomes an extra column value. The extra column
 * definitions live in one list shared across rows and are exposed through ExtraColumnsAvailable,
 * which builds them from FastTable when no row has done so yet.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.SA.Table
{
    public sealed class TableListTrl : Toad.SAP.Trl.Base.BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlHasColumnList, ITrlExtraColumnsAvailable, ITrlListSource, ISupportScheduleJob
    {
        /// <summary>
        /// The database name is kept for each TableTrl made later, and the extra column list starts
        /// empty and fills as rows are read.
        /// </summary>
        public TableListTrl(string database, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof (TableListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = CommonSql.ListTables;
            extraColumnsAvailable = new List<TrlExtraColumn>();
        }

        /// <summary>
        /// Reads cells by position as the list query returns them: 0 is name, 1 is owner and 3 is
        /// remarks. A null cell leaves the empty string, so a table with no sysremark row gets
        /// empty comments.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string name = string.Empty;
            string owner = string.Empty;
            string comments = string.Empty;

            if (row[0] != null)
            {
                name = row[0].ToString();
            }
            if (row[1] != null)
            {
                owner = row[1].ToString();
            }
            if (row[3] != null)
            {
                comments = row[3].ToString();
            }
            TableData data = new TableData()
            {
                Comments = comments
            };

            var res = new TableTrl(_database, name, owner, data, Connection);

            // The cast expects the connection's options to be a SybaseConnectMediator; any owner
            // listed in its Filter marks the table as a system object.
            if (((SybaseConnectMediator)Connection.ConnectOptions).Filter.Contains(owner))
            {
                res.SystemObject = true;
            }

            var extraColumnValues = new List<TrlExtraColumnValue>();
            // Starts at 1 so the name column is not an extra column; for the list query this gives
            // owner, type, remarks and count, keyed "1" to "4". Definitions are matched by
            // caption, so the first row creates them and later rows reuse them. Only the column at
            // index 1 gets true as the third argument.
            for (var i = 1; i != row.Table.Columns.Count; i++)
            {
                var col = extraColumnsAvailable.FirstOrDefault(x => x.Caption == row.Table.Columns[i].ColumnName);
                if (col == null)
                {
                    col = new SimpleExtraColumn(row.Table.Columns[i].ColumnName, (i).ToString(), i == 1);
                    extraColumnsAvailable.Add(col);
                }
                extraColumnValues.Add(new TrlExtraColumnValue(col, row.ItemArray[i]));
            }

            res.SetExtraColumns(extraColumnValues);

            return res;
        }

        /// <summary>
        /// Registers the same query text under two keys. The left outer join keeps tables that have
        /// no remark, and creator 0 or 3 reports type 'S' while any other creator reports 'U'.
        /// </summary>
        public static void Init()
        {
            CommonSql.ListTables.Add(
                "select table_name as name, user_name(creator) as owner, case when creator in (0, 3) then 'S' else 'U' end as type, sr.remarks, st.count from systab st left outer join sysremark sr on (st.object_id = sr.object_id) where table_type in (1, 3, 4) order by name",
                "SQLAnywhere", "9.0.0");
            CommonSql.ListTables.Add(
                "select table_name as name, user_name(creator) as owner, case when creator in (0, 3) then 'S' else 'U' end as type, sr.remarks, st.count from systab st left outer join sysremark sr on (st.object_id = sr.object_id) where table_type in (1, 3, 4) order by name",
                "IQ", "12.7.0");
        }

        public int ImageIndex
        {
            get { return 111; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public override string Description
        {
            get
            {
                return Global.GetString("List of Tables");
            }
        }

        public override string Name
        {
            get
            {
                return Global.GetString("Tables");
            }
        }

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get
            {
                return null;
            }
        }

        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        private readonly string _database;

        public bool HasColumnList
        {
            get { return true; }
        }

        /// <summary>
        /// Shared by CreateTrl and ExtraColumnsAvailable, so each caption gets one definition,
        /// whichever path meets it first.
        /// </summary>
        private List<TrlExtraColumn> extraColumnsAvailable;
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            // Returns a new list, so adding or removing items on the result leaves the shared list
            // unchanged. If no row has been read yet but FastTable has columns, definitions are
            // made from its columns from index 1 on, and all of them get false as the third
            // argument, unlike in CreateTrl.
            get
            {
                var res = new List<TrlExtraColumn>();

                if (extraColumnsAvailable.Count == 0 && FastTable != null && FastTable.Columns.Count > 0)
                {
                    for (var i = 1; i != FastTable.Columns.Count; i++)
                    {
                        var col = extraColumnsAvailable.FirstOrDefault(x => x.Caption == FastTable.Columns[i].ColumnName);
                        if (col == null)
                        {
                            col = new SimpleExtraColumn(FastTable.Columns[i].ColumnName, (i).ToString(), false);

                            extraColumnsAvailable.Add(col);
                        }


                    }
                }
                res.AddRange(extraColumnsAvailable);

                return res;
            }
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

        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }
}
