/*
 * Builds the Postgres scheme definition and its type-list TRL, which reshapes the list of
 * browsable object types that the base list produces. GetPostgresDefinition builds a new instance
 * while holding a lock on the shared static dictionary. CreateTypeTrl passes the connection's type
 * TRL path to the nested PostgresTypeListTrl. The nested list replaces the entry whose parser type
 * is "DATABASE" with a Postgres schema list. It then appends index, materialized view and sequence
 * lists, each at the same location plus a type keyword.
 */
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Odbc;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.NativeOdbc;
using static Quest.Toad.NativeOdbc.OdbcAPI;
using Quest.Toad.Odbc.Scheme.ProcedureList;
using Quest.Toad.Postgres.LiveCache;
using Quest.Toad.Postgres.Trl.Columns;
using Quest.Toad.Postgres.Trl.Functions;
using Quest.Toad.Postgres.Trl.Indexes;
using Quest.Toad.Postgres.Trl.MaterializedViews;
using Quest.Toad.Postgres.Trl.Schema;
using Quest.Toad.Postgres.Trl.Sequences;
using Quest.Toad.Postgres.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres.Trl
{
	public class PostgresSchemeDefinition : SchemeDefinition
    {
        private readonly List<TypeTrlDefinition> types = new List<TypeTrlDefinition>();
        private readonly Dictionary<string, TypeTrlDefinition> typeMap = new Dictionary<string, TypeTrlDefinition>();
        private readonly Dictionary<string, DataDefinition> sqlDictionary = new Dictionary<string, DataDefinition>();
        private static readonly Dictionary<string, SchemeDefinition> definitions = new Dictionary<string, SchemeDefinition>();

        protected PostgresSchemeDefinition(Connection connection):
            base(connection)
        {
        }

        /// <summary>
        /// Each call returns a new instance, and the lock on the static dictionary makes concurrent
        /// calls construct one at a time.
        /// </summary>
        public static PostgresSchemeDefinition GetPostgresDefinition(Connection connection)
        {
            lock (definitions)
            {
                return new PostgresSchemeDefinition(connection);
            }
        }

        public override ITrl CreateTypeTrl(IConnection connection)
        {
            return new PostgresTypeListTrl(this, connection.TypeTrlPath, connection);
        }

		
        #region type list trl

        public class PostgresTypeListTrl : SchemeDefinition.TypeListTrl
        {
            public PostgresTypeListTrl(SchemeDefinition scheme, string path, IConnection connection) :
                base(scheme, path, connection)
            {
            }

            /// <summary>
            /// Starts from the base collection and edits it in place, so the returned collection is
            /// the base one plus the Postgres entries.
            /// </summary>
            public override TrlCollection GetTrls()
            {
                TrlCollection trls = base.GetTrls();

                ITrl schemaListTrl = null;
                // Only the first entry whose parser type is DATABASE is taken, and the loop stops
                // there.
                foreach (ITrl trl in trls)
                {
                    ITrlParser parser = trl.Parser;
                    if (parser.Type == "DATABASE")
                    {
                        schemaListTrl = trl;
                        break;
                    }
                }

                // The schema list is added only when a DATABASE entry was found and removed, so a
                // base list without one gets no schema list.
                if (schemaListTrl != null)
                {
                    trls.Remove(schemaListTrl);
                    trls.Add(new PgSchemaListTrl(this.Location + "DATABASE", this.Connection));
                }

                // These three lists are appended on every call, after any existing entries; for
                // example, a location ending in "/" yields ".../INDEX".
                var uri = this.Location + "INDEX";
                trls.Add(new IndexListTrl(uri, this.Connection));

                uri = this.Location + "MATERIALIZEDVIEW";
                trls.Add(new MaterializedViewListTrl(uri, this.Connection));

                uri = this.Location + "SEQUENCE";
                trls.Add(new SequenceListTrl(uri, this.Connection));

                return trls;
            }
        }

        #endregion
    }
}
