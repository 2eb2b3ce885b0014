/*
 * Represents one user as a tree node with permission tabs, create DDL and drop SQL. It follows the
 * same pattern as UserOrGroupTrl, but always shows the user image, returns an empty extra-column
 * list instead of null, and appears in object lists under its bare name.
 */
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.User {
    public sealed class UserTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop {
        public UserTrl(string database, string userName, object userData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(UserTrl), database, userName, null, userData, conn),conn) {

            // The data has to be a UserData or null; any other type throws InvalidCastException
            // here.
            UserData = (UserData)userData;
        }

        public UserData UserData { get; set; }

        public SybaseShowTrl TablePermissions {
            get { return (SybaseShowTrl)UserInfoTab.CreateTablePermissions(this, Connection); }
        }
        public SybaseShowTrl ViewPermissions {
            get { return (SybaseShowTrl)UserInfoTab.CreateViewPermissions(this, Connection); }
        }
        public SybaseShowTrl ProcedureAndFunctionPermissions {
            get { return (SybaseShowTrl)UserInfoTab.CreateProcedureAnfFunctionPermissions(this, Connection); }
        }
        public SybaseShowTrl DBSpacePermissions {
            get { return (SybaseShowTrl)UserInfoTab.CreateDbspacePermissions(this, Connection); }
        }
        public static void Init() {
        }
        /// <summary>
        /// Inserting each tab at index 0 reverses the call order: user info comes first, then
        /// dbspace, procedure and function, view and table permissions, the permission tab on
        /// Sybase providers, and finally the base children.
        /// </summary>
        public override TrlCollection GetTrls() {
            TrlCollection collection = base.GetTrls();
            if (Connection.Provider is SybaseProvider) {
                collection.Insert(0, PermissionInfoTab.CreateTrl(this, Connection));
            }
            collection.Insert(0, UserInfoTab.CreateTablePermissions(this, Connection));
            collection.Insert(0, UserInfoTab.CreateViewPermissions(this, Connection));
            collection.Insert(0, UserInfoTab.CreateProcedureAnfFunctionPermissions(this, Connection));
            collection.Insert(0, UserInfoTab.CreateDbspacePermissions(this, Connection));
            collection.Insert(0, UserInfoTab.CreateTrl(this, Connection));
            return collection;
        }

        public override int ImageIndex {
            get { return 114; }
        }

        public override string Description {
            get { return Global.GetString("User - ") + Parser.DatabaseObject; }
        }
        /// <summary>
        /// A new empty list is built on every read.
        /// </summary>
        public override System.Collections.Generic.List<TrlExtraColumnValue> ExtraColumns {
            get { return new System.Collections.Generic.List<TrlExtraColumnValue>(); }
        }
        protected override string GetTrlSource() {
            // The name is quoted, and the identified by clause always carries the same fixed text;
            // no password is read from the database.
            return string.Format("create user \"{0}\" identified by '***'", Name);
        }
        public override string ObjectListDescription {
            get { return Name; }
        }
        /// <summary>
        /// Sybase providers build the drop through AseSqlBuilder.DropUser; other providers get drop
        /// user with the bare name and a trailing newline.
        /// </summary>
        public string GetDropSql(object options) {
            var builder = new AseSqlBuilder(Connection) { Batch = false };
            if (Connection.Provider is SybaseProvider) {
                builder.DropUser(Name);
            } else {
                builder.Append(string.Format("drop user {0}\n", Name));
            }
            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options) { return null; }
        public bool IsSupportScheduleJob() {
            return true;
        }
    }
}
