/*
 * Lists a database's user groups and turns each result row into a GroupTrl that carries the
 * database name, the group name, the numeric id and this list's connection. The constructor
 * attaches the static ListGroups query, Init adds the query text, and CreateTrl reads each row by
 * position, so the select order in Init and the indices in CreateTrl must change together. Fetched
 * data is wrapped in a DBObjectLiveCache bound to this list.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Trl;
using Quest.Toad.Trl.TABS;
using Quest.Toad.Util;
using Quest.Toad.Trl.TABS.Body;
using Quest.Toad.Trl.TABS.Edit;
using Quest.Toad.Trl.TABS.ObjectUtilities;
using Quest.Toad.Controls;
using Quest.Toad.Trl.TABS.DBDevelopment;
using Quest.Toad.Db;
using Quest.Toad.Trl.TABS.PlugInObjects;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Trl.TABS.TableObjects;
using Quest.Toad.Util.Profiling;
using Quest.Toad.Trl.TABS.BusRules;
using Quest.Toad.SAP.Trl.Base;

namespace Quest.Toad.SAP.Trl.ASE.Group
{
    public sealed class GroupListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType
    {
        /// <summary>
        /// Database name handed to every GroupTrl built from the rows.
        /// </summary>
        private readonly string _database;
        public GroupListTrl(string database, IConnection conn)
            :
            base(TrlStrings.CreateNewStringTrl(typeof(GroupListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            // ListGroups holds no query text until Init adds it, so Init must run before this list
            // loads.
            Sql = ListGroups;
        }        

        protected override ITrl CreateTrl(FastRow row)
        {
            // A null name column gives an empty group name instead of an exception.
            string gpName = string.Empty;
            if (row[0] != null)
            {
                gpName = row[0].ToString();
            }
            // row[1] is the uid the query selects second; int.Parse throws if its text is not an
            // integer.
            return new GroupTrl(_database, gpName, int.Parse(row[1].ToString()), null, Connection);
        }

        private static readonly Sql ListGroups = new Sql(typeof(GroupListTrl), "GroupList", "Gets a list of groups or roles");

        public static void Init()
        {
            // Keeps sysusers rows whose uid equals their gid and whose uid is not a role id in
            // sysroles.lrid, sorted by name, and registers the text for ASE from 11.0.0.
            ListGroups.Add("select name, uid from sysusers where uid = gid and uid not in (select lrid from sysroles) order by name asc", "ASE", "11.0.0");
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return 104;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return 104;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }
        #endregion

        #region ITrlDescription Members

        public override string Description
        {
            get
            {
                return Global.GetString("List of Groups");
            }
        }

        public override string Name
        {
            get
            {
                return Global.GetString("Groups");
            }
        }
        #endregion

        #region ITrlType Members

        public bool InSchema
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a description for loading indicator
        /// </summary>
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
        #endregion

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
