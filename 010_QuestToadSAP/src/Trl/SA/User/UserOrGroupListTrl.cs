/*
 * Lists the users and groups of one database as UserOrGroupTrl nodes. Init registers the query,
 * the constructor selects it, and the base class runs it and passes each row to CreateTrl.
 * CreateTrl reads the name and the group flag and stores the flag in a UserOrGroupData.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Base;
using Quest.Toad.Util;
using System.Text;

namespace Quest.Toad.SAP.Trl.SA.User {
    public sealed class UserOrGroupListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ISupportScheduleJob {
        private readonly string _database;

        public UserOrGroupListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(UserOrGroupListTrl), database, null, null, null, conn),conn) {

            _database = database;
            Sql = CommonSql.ListUsersOrGroups;
        }

        protected override ITrl CreateTrl(FastRow row) {
            string owner = string.Empty;
            string grouptext = string.Empty;
            if (row[0] != null) owner = row[0].ToString();
            if (row[1] != null) grouptext = row[1].ToString();
            // The flag counts as a group unless it is empty or exactly N: Y gives a group, N gives
            // a user, and a null from the left join gives a user; the test is case sensitive, so n
            // counts as a group.
            bool group = !string.IsNullOrEmpty(grouptext) && grouptext.Equals("N") == false;
            UserOrGroupData userData = new UserOrGroupData() { IsGroup = group };
            return new UserOrGroupTrl(_database, owner, userData, Connection);
        }
        public static void Init() {
            var sqlSB = new System.Text.StringBuilder();
            // The left join keeps names missing from SYSUSERLIST, and their is_group then comes
            // back null.
            sqlSB.AppendLine(@"select distinct u.name , g.user_group as is_group 
                      from 
                      sysusers u left join SYSUSERLIST g
                      on u.name = g.name ");

            Toad.Db.CommonSql.ListUsersOrGroups.Add(sqlSB.ToString(), "IQ", "12.7.0");
            Toad.Db.CommonSql.ListUsersOrGroups.Add(sqlSB.ToString(), "SQLAnywhere", "9.0.0");
        }

        #region ITrlImages
        public int ImageIndex {
            get { return 114; }
        }

        public int SelectedImageIndex {
            get { return 114; }
        }

        public int StateImageIndex {
            get { return -1; }
        }
        #endregion

        #region ITrl Members
        public override string Description {
            get { return Global.GetString("List of Users and Groups"); }
        }

        public override string Name {
            get { return Global.GetString("Users and Groups"); }
        }
        #endregion

        public bool InSchema { get { return true; } }
        public string ParentDescription { get { return null; } }
        public string SubFolder { get { return null; } }
        /// <summary>
        /// Wraps the fetched data in a DBObjectLiveCache tied to this node.
        /// </summary>
        protected override object EncapsulateData(object data) {
            return new DBObjectLiveCache(this, data);
        }
        public bool IsSupportScheduleJob() {
            return true;
        }
    }
}
