/*
 * Represents one security policy in the explorer. It provides the property, component, dependency
 * and script-history child nodes, and an unqualified DROP statement.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
    public sealed class SecurityPolicyTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
    {
        public SecurityPolicyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 737;
        }

        /// <summary>
        /// Each child location appends its own suffix to this node's location, where the policy
        /// name is the database object.
        /// </summary>
        protected internal override TrlCollection CreateTlrCollection()
        {
            return new TrlCollection
                       {
                           new SecurityPolicyPropertyTrl(Location + "/PROPERTIES", Connection),
                           new SecurityPolicyComponentsTrl(Location + "/COMPONENTS",Connection),
                           new SecurityPolicyDependencyTrl(Location + "/DEPENDENCY", Connection),
                           DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
                       };
        }

        public override bool InSchema
        {
            // Policies are database-wide, not schema objects.
            get { return false; }
        }

        public string GetDropSql(object options)
        {
            // Only the trimmed, double-quoted policy name is used, followed by the configured
            // statement terminator.
            return "DROP SECURITY POLICY " + DB2TrlParser.DoubleQuote(Name.Trim()) + DB2Settings.Instance.StatementTerminator;
        }
    }
}
