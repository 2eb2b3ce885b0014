/*
 * Builds the node of one view. Its location comes from connection, database, owner and name under
 * TRL type VIEW.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Views
{
    /// <summary>The node of a view (TRL type VIEW).</summary>
    public class ViewTrl : SqlObjectTrl
    {
        public const string TrlType = "VIEW";

        public ViewTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static ViewTrl GetViewTrl(IConnection conn, string database, string owner, string name)
        {
            return new ViewTrl(GetObjectTrlLocation(conn, "VIEW", database, owner, name), conn);
        }
    }
}
