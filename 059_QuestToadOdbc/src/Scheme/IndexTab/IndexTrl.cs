/*
 * Represents one index under a table and builds its DROP INDEX statement. The connection is asked
 * whether it is Informix. If so, the qualifier is the trl's first extra part, used as is.
 * Otherwise the schema is qualified and the scheme handler decides whether the schema and the
 * index name need quoting.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.IndexTab
{
    internal sealed class IndexTrl : BaseTrl, ITrlDrop
    {
        /// <summary>
        /// Holds the constructor's first argument as given and exposes it as NonUnique.
        /// </summary>
        private bool _nonUnique;

        public IndexTrl(bool unique, string trl, string indexName, IConnection conn) : 
            base(TrlStrings.CreateNewStringTrl(typeof(IndexTrl), trl, indexName, null), conn)
        {
            _nonUnique = unique;
        }

        public bool NonUnique
        {
            get => _nonUnique;
            set => _nonUnique = value;
        }

        public override string Description
        {
            get => Global.GetString("Index {0}", Name);
            // The description is always derived from the name, so setting it throws.
            set => throw new NotSupportedException("Directly setting IndexTrl.Description is not supported.");
        }

        /// <summary>
        /// Each read builds a new table trl from this index's location.
        /// </summary>
        public TableList.TableTrl Table => new TableList.TableTrl(base.Location, null, null, base.Connection);

        public string GetDropSql(object options)
        {
            bool isInformix;
            // The connection is borrowed only to read IsInformix and is released in finally
            // without a rollback.
            var con = (NativeOdbcConnection) Connection.Db(ConnectionType.NonPooled);
            try
            {
                isInformix = con.IsInformix;
            }
            finally
            {
                Connection.Release(con);
            }
            var scheme = TrlScheme.SchemeHandler(TrlParser.GetScheme(this));
            var drop = new StringBuilder();
            drop.Append("DROP INDEX ");
            // For Informix the qualifier is Parser.Extra[0] with no quoting, so the trl must carry
            // an extra part.
            if (isInformix)
                drop.Append(Parser.Extra[0]);
            else if (scheme.NeedsQuoteInSql(Connection, Parser.Schema))
                drop.Append(scheme.Quote(Connection, Parser.Schema, true));
            else
                drop.Append(Parser.Schema);

            drop.Append(".");
            // For example, with schema S and an index name that needs quoting, the result is "DROP
            // INDEX S." followed by the quoted name from the scheme.
            if (scheme.NeedsQuoteInSql(Connection, Name))
                drop.Append(scheme.Quote(Connection, Name, true));
            else
                drop.Append(Name);
            return drop.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
    }
}
