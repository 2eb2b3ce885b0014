/*
 * Wraps a single query that fetches the current database user and turns its result row into a
 * `UserTrl` node. The constructor stores `InitSql.GrabCurrentUser` as the query. The base SQL node
 * runs it, then calls `CreateTrl` for each row returned. `EncapsulateData` wraps the result in an
 * `UncachedCache` instead of the live cache that the user list uses.
 */
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.User
{
    public sealed class CurrentUserTrl : BaseSybaseSqlTrl
    {
        public CurrentUserTrl(string database, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(CurrentUserTrl), database, null, null, null, conn), conn)
        {
            Sql = InitSql.GrabCurrentUser;
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // The user name defaults to empty, so a null second column still yields a node with an
            // empty name rather than failing.
            string name = string.Empty;

            if (row[1] != null)
                name = row[1].ToString();

            // Column 1, not column 0, supplies the name. The node is placed in `Parser.Schema`,
            // the database this node was built for, and gets no `UserData`.
            return new UserTrl(Parser.Schema, name, null, Connection);
        }

        #region base class overrides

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

        protected override object EncapsulateData(object data)
        {
            return new UncachedCache(this, data);
        }
        #endregion
    }
}
