/*
 * Represents a single Postgres schema in the browser tree. GetTrls takes the generic children from
 * the base schema node and appends Postgres-only list nodes for indexes, materialized views and
 * sequences. GetTableListTrl makes the base use the Postgres table list.
 */
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Odbc.Scheme.SchemaList;
using Quest.Toad.Postgres.Trl.Indexes;
using Quest.Toad.Postgres.Trl.MaterializedViews;
using Quest.Toad.Postgres.Trl.Sequences;
using Quest.Toad.Postgres.Trl.Tables;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Trl;

namespace Quest.Toad.Postgres.Trl.Schema
{
    /// <summary>
    /// This is the schema definition for a Postgres database.
    /// </summary>
    internal sealed class PgSchemaTrl : SchemaTrl
    {
        public PgSchemaTrl(string trl, string schemaName, IConnection conn) : base(trl, schemaName, conn)
        {
            string name = Name;
        }

        #region ITrlBase Members

        public override string Description
        {
            get
            {
                return "Schema " + Name;
            }
        }

        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            // The clone is rebuilt from location, name and connection, so any child nodes already
            // produced are not carried over.
            PgSchemaTrl clone = new PgSchemaTrl(Location, Name, Connection);
            return clone;
        }

        #endregion

        public override TrlCollection GetTrls()
        {
            TrlCollection childTrls = base.GetTrls();

            // One parser is reused for all three children. Only Type changes between ToString
            // calls, so each child shares this schema's location except for its type segment.
            TrlParser tp = new TrlParser(Location);
            tp.Type = "INDEX";
            IndexListTrl t = new IndexListTrl(tp.ToString(), Connection);
            // The children are appended in the order INDEX, MATERIALIZEDVIEW, SEQUENCE, after
            // every child from the base.
            childTrls.Add(t);

            tp.Type = "MATERIALIZEDVIEW";
            MaterializedViewListTrl mvl = new MaterializedViewListTrl(tp.ToString(), Connection);
            childTrls.Add(mvl);
            
            tp.Type = "SEQUENCE";
            SequenceListTrl s = new SequenceListTrl(tp.ToString(), Connection);
            childTrls.Add(s);

            return childTrls;
        }

        /// <summary>
        /// The base calls this hook to get its table list child, so tables in this schema are
        /// served by the Postgres TableListTrl.
        /// </summary>
        protected override ITrl GetTableListTrl(string trl, IConnection conn)
        {
            return new Tables.TableListTrl(trl, conn);
        }
    }
}
