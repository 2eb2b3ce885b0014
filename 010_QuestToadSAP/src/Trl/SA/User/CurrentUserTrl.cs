/*
 * Lists the connected user as tree nodes: the constructor picks the current-user query, the base
 * class runs it, and CreateTrl turns each result row into a UserOrGroupTrl.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Base;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.User {
    public sealed class CurrentUserTrl : SqlTrl {
        #region ITrl Members
        public CurrentUserTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(CurrentUserTrl), null, null, null, null, conn), conn) {
            Sql = InitSql.GrabCurrentUser;
        }

        /// <summary>
        /// A null column becomes an empty string; the first column goes to UserOrGroupTrl's
        /// database argument and the second to its user-name argument, with null data, so the node
        /// shows the user image.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row) {
            string owner1 = string.Empty; string group = string.Empty;
            if (row[0] != null) owner1 = row[0].ToString();
            if (row[1] != null) group = row[1].ToString();
            return new UserOrGroupTrl(owner1, group, null, Connection);
        }

        public override string Description {
            get { return Global.GetString("List of Users"); }
        }

        public override string Name {
            get { return Global.GetString("Users"); }
        }
        #endregion
    }
}
