/*
 * Lists the objects of one schema, or of all schemas when the parsed schema is empty, and turns
 * each result row into a child item. The single query parameter is the schema, or null when the
 * schema is empty. After each query the first two columns are normalised to blanks. CreateTrl
 * builds each child path from the row's name, and in the all-schemas case also from the row's
 * schema column.
 */
using System;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl
{
    /// <summary>
    /// Base class for lists of objects within a schema.
    /// </summary>
    public abstract class DB2BaseSubSchemaObjectListTrl : DB2BaseObjectListTrl, ITrlTypeExtended, ITrlType
    {
        protected DB2BaseSubSchemaObjectListTrl(string name, int imageIndex, string helpTopic, string trl, IConnection connection) : base(name, imageIndex, helpTopic, trl, connection)
        {
            QueryDone += DB2BaseSubSchemaObjectListTrl_QueryDone;
        }

        private void DB2BaseSubSchemaObjectListTrl_QueryDone(object sender, EventArgs e)
        {
            // Leaves the table alone when the sender yields no table. The blank-for-empty pass on
            // columns 0 and 1 runs inside a load-data bracket and only when there are rows.
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
            {
                return;
            }

            dt.BeginLoadData();

            if (dt.Rows.Count > 0)
            {
                TrlUtil.SetBlankInsteadOfEmpty(dt, new int[] { 0, 1 });
            }

            dt.EndLoadData();
        }

        public override object[] Parameters
        {
            get
            {
                // An empty schema becomes null, so the query gets a null parameter rather than an
                // empty string. The setter rejects every assignment.
                return new object[] { (Parser.Schema == string.Empty ? null : Parser.Schema) };
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        protected override string FilterString
        {
            // A non-empty schema means the SQL already has a WHERE clause for the schema parameter,
            // so the filter is appended with AND.
            get { return !string.IsNullOrEmpty(Parser.Schema) ? "AND" : "WHERE"; }
        }


        public override bool InSchema { get { return true; } }

        #region ITrlType Members

        public bool AvailableInSchema(string schema)
        {
            return true;
        }

        public bool SupportsAllSchemas
        {
            get { return true; }
        }

        public bool SupportsColumnCategories
        {
            get { return false; }
        }

        #endregion

        protected override ITrl CreateTrl(FastRow row)
        {
            return CreateTrl(row, null);
        }

       
        protected ITrl CreateTrl(FastRow row, string trlExtra)
        {
            if (row == null)
            {
                throw new System.ArgumentNullException("row");
            }

            // trlExtra may be null or empty. Otherwise it must begin with a slash, so that it
            // joins the path as a further segment.
            if (!string.IsNullOrEmpty(trlExtra) && !trlExtra.StartsWith("/"))
            {
                throw new System.ArgumentException("trlExtra must start with \"/\" symbol", trlExtra);
            }

            ITrl result;

            string name = TrlParser.Encode(row[0]);
            // With no schema, the second column is taken as the schema, trimmed at the end, and
            // the child shows its schema. For example, Location "L" and row ("T1", "S1  ") give
            // "L/S1/T1" plus any extra, assuming Encode leaves these names unchanged.
            if (string.IsNullOrEmpty(Parser.Schema))
            {
                result = TrlScheme.CreateTrl(Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()) + "/" + name + trlExtra, Connection);
                (result as ObjectTrl).ShowSchema = true;
            }
            else
            {
                result = TrlScheme.CreateTrl(Location + "/" + name + trlExtra, Connection);
            }
            // A VALID value of N or NO, in any case and ignoring surrounding spaces, marks the
            // child invalid. Any other value leaves the flag untouched.
            if ((result is ObjectTrl) && row.Table.Columns.Contains("VALID"))
            {
                ObjectTrl objTrl = result as ObjectTrl;
                string val = (row["VALID"].ToString().ToUpper().Trim());
                if (val == "N" || val == "NO")
                    objTrl.Invalid = true;

            }

            return result;
        }

        /// <summary>
        /// Combines the location for a given type.
        /// </summary>
        /// <param name="typeTrlPath">The typeTrlPath.</param>
        /// <param name="type">The type.</param>
        /// <param name="schema">The schema.</param>
        protected static string CombineLocation(string typeTrlPath, string type, string schema)
        {
            // Only a null schema picks the two-argument overload; an empty string still goes to
            // the three-argument one.
            if (schema != null)
                return TrlUtil.CombineLocation(typeTrlPath, type, schema);
            else
                return TrlUtil.CombineLocation(typeTrlPath, type);
        }
    }
}
