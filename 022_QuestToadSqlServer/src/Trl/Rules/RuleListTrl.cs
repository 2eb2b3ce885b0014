/*
 * Lists a database's rules as child nodes. The constructor asks the base list for sys.objects rows
 * of type R. CreateTrl then turns each row's Owner and Name into a RuleTrl in the database that
 * Parser.Schema holds.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.Rules
{
    /// <summary>The rules of a database (sys.objects of type 'R').</summary>
    public sealed class RuleListTrl : LhsListInSchemaSqlTrl, ITrlWithDatabaseAsSchema
    {
        public RuleListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // The code arrives with doubled quotes, which is how a quote is written inside a T-SQL
            // N'...' literal. To list several codes, separate them with commas, as
            // StoredProcListTrl does.
            ListSysObjects("''R''");
        }

        public override string Name
        {
            get { return Global.GetString("Rules"); }
            // Assignments are dropped, so the node always shows the localized "Rules" text.
            set { }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            return RuleTrl.GetRuleTrl(Connection, Parser.Schema, (string)row["Owner"], (string)row["Name"]);
        }

        public static RuleListTrl GetRuleListTrl(IConnection conn, string database)
        {
            // The database goes into the parser's Schema slot, and CreateTrl later reads it back
            // from there.
            return new RuleListTrl(new TrlParser(conn.TypeTrl) { Type = RuleTrl.TrlType, Schema = database }.Trl, conn);
        }
    }
}
