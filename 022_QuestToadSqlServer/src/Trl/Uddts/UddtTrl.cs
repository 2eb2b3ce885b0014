/*
 * Node of a user-defined data type; its builders put the database in the TRL's Schema part, the
 * name as the object and the owner in Extra[1] (a null owner leaves Extra unset).
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Uddts
{
    /// <summary>The node of a user-defined data type (TRL type UDDT).</summary>
    public class UddtTrl : SqlObjectTrl
    {
        public const string TrlType = "UDDT";

        public UddtTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static string GetUddtTrlLocation(IConnection conn, string database, string owner, string name)
        {
            // The "UDDT" literal here and below matches TrlType, so a change to one needs the
            // others.
            return GetObjectTrlLocation(conn, "UDDT", database, owner, name);
        }

        public static UddtTrl GetUddtTrl(IConnection conn, string database, string owner, string name)
        {
            return new UddtTrl(GetObjectTrlLocation(conn, "UDDT", database, owner, name), conn);
        }
    }
}
