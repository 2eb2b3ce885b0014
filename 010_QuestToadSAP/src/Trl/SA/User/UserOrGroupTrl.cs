/*
 * Represents one user or group as a tree node with permission tabs, create DDL and drop SQL. The
 * constructor casts its data to UserOrGroupData, and that object decides the image and whether the
 * DDL adds a group grant. GetTrls places the info and permission tabs ahead of the base children,
 * and every permission property builds a new tab on each read.
 */
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Collections.Generic;

namespace Quest.Toad.SAP.Trl.SA.User {
    public sealed class UserOrGroupTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop {
        public UserOrGroupTrl(string database, string userName, object userData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(UserOrGroupTrl), database, userName, null, userData, conn),conn) {

            // Throws InvalidCastException for any other data type; null passes through, and
            // ImageIndex and GetTrlSource both handle a null UserData.
            UserData = (UserOrGroupData)userData;
        }

        public UserOrGroupData UserData { get; set; }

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
        /// Each insert goes to index 0, so the final order is user info, dbspace, procedure and
        /// function, view, table, then the permission tab on Sybase providers, then the base
        /// children.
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
            get {
                // Null data is treated as a user and gets image 114; a group gets 104.
                var isgroup = UserData != null && UserData.IsGroup;
                if (isgroup) {
                    return 104;
                } else {
                    return 114;
                }
            }
        }

        public override string Description {
            get { return Global.GetString("User - ") + Parser.DatabaseObject; }
        }

        public override List<TrlExtraColumnValue> ExtraColumns {
            get { return null; }
        }

        protected override string GetTrlSource() {
            // The name is quoted; a group is then granted group status, as the group node does.
            if (UserData != null && UserData.IsGroup) {
                // For group g1 this yields create user "g1", a newline, then grant group to "g1".
                return string.Format("create user \"{0}\"{1}grant group to \"{0}\"", Name, System.Environment.NewLine);
            }
            return string.Format("create user \"{0}\"", Name);
        }

        /// <summary>
        /// Sybase providers get their drop text from AseSqlBuilder.DropUser; other providers get a
        /// plain drop user statement with the name unquoted and a trailing newline.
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
