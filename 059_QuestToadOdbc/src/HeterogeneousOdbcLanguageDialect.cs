/*
 * Adapts the heterogeneous language dialect to ODBC connections flagged as heterogeneous hubs. It
 * resolves names through the connection's quoting scheme and owners through the parser's extra
 * parts.
 */
using Quest.Toad.CodeInsight;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Xml;

namespace Quest.Toad.Odbc
{
    public class HeterogeneousOdbcLanguageDialect : HeterogeneousLanguageDialect
    {
        public HeterogeneousOdbcLanguageDialect(XmlDocument doc) : base(doc)
        {
        }

        protected override string UnquotedName(IConnection connection, string s)
        {
            return QuotingScheme(connection).Unquote(connection, s, true);
        }

        protected override bool IsHubConnection(IConnection connection)
        {
            return (connection.Capabilities.Heterogeneous);
        }

        public override string GetOwner(ITrl trl)
        {
            // On a hub, the owner is the first extra part parsed from the TRL; otherwise the base
            // rule applies.
            if (IsHubConnection(trl.Connection) && trl.Parser.Extra != null && trl.Parser.Extra.Length >= 1)
            {
                return trl.Parser.Extra[0];
            }
            return base.GetOwner(trl);
        }

        public override ITrl OwnerTrl(IConnection connection, string schema)
        {
            if (IsHubConnection(connection))
            {
                // A hub owner becomes a TRL of TypeTrl + "USER/" + the encoded, unquoted schema,
                // or null when the connection has no owner concept.
                return (connection.Capabilities.HasOwner ? TrlScheme.CreateTrl(connection.TypeTrl + "USER/" + TrlParser.Encode(UnquotedName(
                    connection, schema)), connection) : null);
            }
            return base.OwnerTrl(connection, schema);
        }
    }
}
