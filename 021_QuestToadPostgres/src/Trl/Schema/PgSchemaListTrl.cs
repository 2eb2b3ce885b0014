/*
 * Provides the Postgres variant of the generic schema list node. It inherits the listing logic and
 * only overrides GetSchemaTrl, so each schema found becomes a PgSchemaTrl; its Name and
 * Description are fixed English strings.
 */
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.SchemaList;
using Quest.Toad.Trl;

namespace Quest.Toad.Postgres.Trl.Schema
{
    public sealed class PgSchemaListTrl : SchemaListTrl
    {
        private string _database;

        public PgSchemaListTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        /// <summary>
        /// Stores the database name in _database and otherwise behaves like the two-argument
        /// constructor.
        /// </summary>
        public PgSchemaListTrl(string trl, IConnection conn, string database) 
            : this(trl,conn)
        {
            _database = database;
        }
        public override TrlCollection GetTrls()
        {
            TrlCollection l = base.GetTrls();
            return l;
        }
        /// <summary>
        /// The base list calls this hook for each schema it builds, which is where the Postgres
        /// schema node type is chosen.
        /// </summary>
        protected override SchemaTrl GetSchemaTrl(string location, string schema, IConnection conn)
        {
            return new PgSchemaTrl(location, schema, conn);
        }

        #region ITrlBase Members

        public override string Description
        {
            get
            {
                return "List of Schemas";
            }

        }


        public override string Name
        {
            get
            {
                string description = "Schemas";
                return description;
            }
        }
        #endregion
    }
}
