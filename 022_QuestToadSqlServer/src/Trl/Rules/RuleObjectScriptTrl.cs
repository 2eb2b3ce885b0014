using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Rules
{
    /// <summary>Script tab of a rule: its CREATE RULE text as the server keeps it.</summary>
    public sealed class RuleObjectScriptTrl : ModuleScriptTrl
    {
        public RuleObjectScriptTrl(string trlPath, IConnection conn)
            : base(trlPath, conn, null)
        {
        }

        public override ITrl BaseTrl
        {
            get { return RuleTrl.GetRuleTrl(Connection, Parser.Schema, Owner, Parser.DatabaseObject); }
        }

        /// <summary>The script tab of the rule at the location.</summary>
        public static RuleObjectScriptTrl GetRuleObjectScriptTrl(string baseTrlLocation, IConnection connection)
        {
            return new RuleObjectScriptTrl(GetObjectScriptTrlLocation(baseTrlLocation), connection);
        }
    }
}
