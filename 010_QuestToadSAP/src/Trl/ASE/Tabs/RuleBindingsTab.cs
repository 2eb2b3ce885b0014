/*
 * Sets up a Rule Bindings tab from either a rule node or a table node. Each overload uses its own
 * location suffix, SQL and parameters. Both use CreateControl, which binds a grid view to the
 * node.
 */
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    class RuleBindingsTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            var result = BaseGridViewControl.CheckControl(trl, oldControl);
            result.Trl = trl;
            return (result);
        }

        public static ITrl CreateTrl(Trl.ASE.Rule.RuleTrl objectTrl, Db.IConnection conn)
        {
            var result = new SybaseShowTrl(objectTrl.Location + "/RULEBINDINGS", conn, CreateControl) {Name = Global.GetString("Rule Bindings")};
            result.Sql = InitSql.RuleBindingsSql;
            var parser = new SybaseTrlParser(objectTrl);
            // The rule's ID is read from the extra data that SybaseTrlParser extracts from the
            // rule node.
            var ruleApplication = parser.ExtraData<RuleData>();
            // The same rule ID is passed twice, once for each parameter that RuleBindingsSql
            // takes.
            result.Parameters = new object[] {ruleApplication.ID, ruleApplication.ID};
            return (result);
        }

        public static ITrl CreateTrl(Trl.ASE.Table.TableTrl objectTrl, Db.IConnection conn)
        {
            var result = new SybaseShowTrl(objectTrl.Location + "/RULEBINDINGSTABLE", conn, CreateControl) { Name = Global.GetString("Rule Bindings") };
            result.Sql = InitSql.RulesForTableSql;
            // The table's rules are looked up by the table name together with the first extra
            // value from the node's parser.
            result.Parameters = new object[]{objectTrl.Name, objectTrl.Parser.Extra[0]};
            return (result);
        }
    }
}
