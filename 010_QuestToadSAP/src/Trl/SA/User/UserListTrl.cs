/*
 * Lists the users of one database as UserTrl nodes. Init registers the SYSUSER query in
 * CommonSql.ListUsers, the constructor selects that query, and the base class runs it and hands
 * each row to CreateTrl. Children are produced only when the connection's current database matches
 * the one given to the constructor.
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
    public sealed class UserListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ISupportScheduleJob {
        private readonly string _database;

        public UserListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(UserListTrl), database, null, null, null, conn),conn) {

            _database = database;
            Sql = CommonSql.ListUsers;
        }

        protected override ITrl CreateTrl(FastRow row) {
            string owner = string.Empty;
            if (row[0] != null) owner = row[0].ToString();
            UserData userData = new UserData();
            return new UserTrl(_database, owner, userData, Connection);
        }

        /// <summary>
        /// Registers the same statement twice, once per provider key, so both dialects read user
        /// names from SYSUSER.
        /// </summary>
        public static void Init() {
            var sqlSB = new System.Text.StringBuilder();
            sqlSB.AppendLine("select distinct u.user_name from SYSUSER u order by 1");
            Toad.Db.CommonSql.ListUsers.Add(sqlSB.ToString(), "IQ", "12.7.0");
            Toad.Db.CommonSql.ListUsers.Add(sqlSB.ToString(), "SQLAnywhere", "9.0.0");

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
            get { return Global.GetString("List of Users"); }
        }

        /// <summary>
        /// Compares database names ignoring case, so SALES matches sales; any other database yields
        /// an empty collection without running the query.
        /// </summary>
        public override TrlCollection GetTrls() {
            if (Connection.ConnectOptions.Database.ToLower() == _database.ToLower())
                return base.GetTrls();
            else
                return new TrlCollection();
        }

        public override string Name {
            get { return Global.GetString("Users"); }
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
