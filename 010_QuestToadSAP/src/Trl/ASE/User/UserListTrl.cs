/*
 * Lists the users of one database as browser nodes. The static `Init` registers the list query
 * under `CommonSql.ListUsers`, and the constructor selects that query. The base SQL node runs it
 * and calls `CreateTrl` for every row. Each row becomes a `UserTrl` that carries the login name
 * and a `UserData` with the group. The node also supplies its icon indexes and its schema
 * placement through `ITrlImages` and `ITrlType`.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.User
{
    public sealed class UserListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType
    {
        /// <summary>
        /// Kept so that each child `UserTrl` is created in the same database as this list.
        /// </summary>
        private readonly string _database;

        public UserListTrl(string database, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(UserListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = CommonSql.ListUsers;
        }

        
        /// <summary>
        /// Columns 0 and 1 are read by position (user name and login name), while the group is read
        /// by the column name `GroupName`. Any null value becomes an empty string. For a row ("u1",
        /// null, "g1"), this yields a `UserTrl` named "u1" with an empty login name and `UserGroup`
        /// set to "g1".
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string name = string.Empty;
            string loginName = string.Empty;
            string GroupName = string.Empty;
            if (row[0] != null)
                name = row[0].ToString();
            if (row[1] != null)
                loginName = row[1].ToString();
            if (row["GroupName"] != null)
                GroupName = row["GroupName"].ToString();
            var ud = new UserData { UserGroup = GroupName };
            var userTrl = new UserTrl(_database, name, ud, Connection);
            userTrl.LoginName = loginName;
            return userTrl;
        }

        /// <summary>
        /// Must run before the constructor is used, or `CommonSql.ListUsers` has no ASE text to
        /// select. The query left-joins the server login and the group row, so users with no
        /// matching login or group still appear with null names. The condition `su.uid &lt;&gt;
        /// su.gid` excludes rows whose uid equals their own gid, and the results are sorted by user
        /// name.
        /// </summary>
        public static void Init()
        {
            CommonSql.ListUsers.Add("select \r\n                                su.name,\r\n                                sl.name loginName ,\r\n                                sg.name GroupName\r\n                                from sysusers su \r\n                                left join master.dbo.syslogins sl on sl.suid=su.suid \r\n                                left join sysusers sg on su.gid = sg.uid\r\n                                where su.uid <> su.gid order by su.name asc", "ASE", "11.0.0");
        }

        #region base class overrides
        /// <summary>
        /// The normal and selected indexes return the same constant, so selecting the node does not
        /// change its icon.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return 114;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return 114;
            }
        }

        /// <summary>
        /// -1 is returned for the state image.
        /// </summary>
        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }

        public override string Description
        {
            get
            {
                return Global.GetString("List of Users");
            }
        }

        public override string Name
        {
            get
            {
                return Global.GetString("Users");
            }
        }

        public bool InSchema
        {
            get
            {
                return true;
            }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get
            {
                return null;
            }
        }
        #endregion
        /// <summary>
        /// Results are kept in a `DBObjectLiveCache`, whereas `CurrentUserTrl` uses an
        /// `UncachedCache`.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

    }
}
