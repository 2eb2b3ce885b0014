/*
 * Forms the top node of a connection. Its caption is the connection's text, and each call to
 * GetTrls builds four new children in a fixed order: databases, logins, Agent jobs and
 * availability types. Each child gets its location from its own static helper, and all of them
 * share this node's connection.
 */
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Trl.Availability;
using Quest.Toad.SqlServer.Trl.Databases;
using Quest.Toad.SqlServer.Trl.Jobs;
using Quest.Toad.SqlServer.Trl.Logins;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>The server node of a connection: its databases, logins, Agent jobs and Always On availability.</summary>
    public sealed class SqlServerRootTrl : BaseTrl, ITrlList
    {
        public SqlServerRootTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public override string Name
        {
            // Without a connection the raw location is shown. The getter never reads base.Name, so
            // a value given to the setter does not change what this getter returns.
            get { return Connection == null ? Location : Connection.ToString(); }
            set { base.Name = value; }
        }

        public override TrlCollection GetTrls()
        {
            // A new collection and new child nodes are made on every call, and nothing is cached
            // here. The order of the entries is the order the children are listed in.
            return new TrlCollection
            {
                DatabaseListTrl.GetDatabaseListTrl(Connection),
                LoginListTrl.GetLoginListTrl(Connection),
                JobListTrl.GetJobListTrl(Connection),
                new AvailabiltyTypeListTrl(AvailabiltyTypeListTrl.GetTrlLocation(Connection), Connection)
            };
        }
    }
}
