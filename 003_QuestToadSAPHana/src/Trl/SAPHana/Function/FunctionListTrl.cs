/*
 * Lists the functions of one schema as tree entries. Init registers a single query on the shared
 * static ListFunctions statement. Each instance points its Sql at that statement, with the schema
 * as its only parameter. The base query machinery runs the query and hands every result row to
 * CreateTrl, which turns the row into a FunctionTrl carrying schema, function name and owner. The
 * remaining members supply fixed captions and image indexes for display.
 */
using System.Collections.Generic;
using System.Text;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Function
{
    using System;
    using Quest.FastData;
    using Quest.Toad.Db;
    using Quest.Toad.SAPHana.Trl.Base;
    using Quest.Toad.SAPHana.Util;
    using Quest.Toad.Trl;

    public sealed class FunctionListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType
    {
        /// <summary>
        /// Shared by all instances, so its text exists only after Init has added it; one registered
        /// statement serves every schema.
        /// </summary>
        public static readonly Sql ListFunctions = new Sql(typeof(FunctionListTrl), "ListFunctions", "List available functions in a schema or database.");
        public FunctionListTrl(string schema, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(FunctionListTrl), schema, null, null, null, conn), conn)
        {
            this.Sql = ListFunctions;
            // The single value fills the one {{StringQuote(?)}} placeholder in the query's where
            // clause.
            this.Parameters = new object[] { schema };
        }

        public static void Init()
        {
            StringBuilder sb = new StringBuilder();
            // The left join keeps functions that have no FUNCTION row in OWNERSHIP, leaving their
            // owner_name null; results are sorted by function name.
            sb.Append(@"select f.schema_name,f.function_name,f.function_type,o.owner_name 
                  from functions f 
                  left join ownership o on o.object_type='FUNCTION' and f.schema_name = o.schema_name 
                  and f.function_name = o.object_name
                  where f.schema_name = {{StringQuote(?)}} order by f.function_name asc");

            ListFunctions.Add(sb.ToString(), "SAP Hana", "1.0.0");
        }

        #region BaseSqlTrl overrides

        protected override ITrl CreateTrl(FastRow row)
        {
            FunctionTrl functionTrl = null;
            string rowSchemaName = string.Empty;
            string rowFunctionName = string.Empty;
            string rowOwner = string.Empty;

            // Each column is read only when non-null, so a missing value leaves an empty string
            // rather than failing on ToString.
            if (row["schema_name"] != null)
                rowSchemaName = row["schema_name"].ToString();

            if (row["function_name"] != null)
                rowFunctionName = row["function_name"].ToString();

            if (row["owner_name"] != null)
                rowOwner = row["owner_name"].ToString();

            functionTrl = new FunctionTrl(rowSchemaName, rowFunctionName, rowOwner, null, this.Connection);
            return functionTrl;
        }

        public override String Description
        {
            get { return "List of Functions"; }
        }

        public override string Name
        {
            get { return "Functions"; }
        }
        #endregion

        #region ITrlContainer Members

        public bool InSchema
        {
            get { return true; }
        }
        #endregion

        #region ITrlImages Members

        public string ParentDescription
        {
            get { return null; }
        }
        #endregion

        #region ITrlType Members

        public string SubFolder
        {
            get { return null; }
        }
        #endregion

        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return (int)ToadImages.UdfF;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return (int)ToadImages.UdfF;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }
        #endregion

    }
}
