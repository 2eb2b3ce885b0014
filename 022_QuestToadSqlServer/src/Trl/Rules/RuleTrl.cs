/*
 * Builds the TRL location of one rule from connection, database, owner and name under type RULE.
 * The static helpers return either that location text or a node constructed on it.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Rules
{
    /// <summary>The node of a rule (TRL type RULE).</summary>
    public class RuleTrl : SqlObjectTrl
    {
        public const string TrlType = "RULE";

        public RuleTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static string GetRuleTrlLocation(IConnection conn, string database, string owner, string name)
        {
            // This is the same text that GetRuleTrl passes to the constructor.
            return GetObjectTrlLocation(conn, "RULE", database, owner, name);
        }

        public static RuleTrl GetRuleTrl(IConnection conn, string database, string owner, string name)
        {
            return new RuleTrl(GetObjectTrlLocation(conn, "RULE", database, owner, name), conn);
        }
    }
}
